/*
 * One level word with its definition, synonym and hint positions given as letter indices.
 */
using UnityEngine;

[System.Serializable]
public class PalabraNivel {
   public string palabra;
   [TextArea(3, 10)]
   public string definicion;

   public int[] ayudas;
   public string sinonimo;
}
