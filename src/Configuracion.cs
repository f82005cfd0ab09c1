/*
 * Level asset holding a level number and its words, which ConvertirDesdeTexto builds from the
 * '|'-separated entries in texto.
 */
using UnityEngine;

public class Configuracion : ScriptableObject {
    public int nivel;
    public PalabraNivel[] Palabras;

    [TextArea(3,10)]
    public string texto;

    public void ConvertirDesdeTexto(){
        texto = texto.Replace(" (", "(");
        string[] lineas = texto.Split('|');
        Palabras = new PalabraNivel[lineas.Length];
        for(int i=0; i<lineas.Length; i++){
            string sLinea = lineas[i].Replace("(", "$");
            sLinea = sLinea.Replace(":", string.Empty);
            sLinea = sLinea.Replace(")", "$");
            PalabraNivel nPala = new PalabraNivel();
            // "casa (hogar): lugar" becomes "casa$hogar$ lugar", giving word CASA, synonym hogar
            // and definition " lugar".
            string[] partes = sLinea.Split('$');
            nPala.palabra = partes[0].ToUpper();
            nPala.sinonimo = partes[1];
            nPala.definicion = partes[2];
            // Gets word length / 3 + 1 random indices, and repeats are allowed; CASA gets 2.
            nPala.ayudas = new int[nPala.palabra.Length/3 + 1];
            for(int j=0; j<nPala.ayudas.Length; j++){
                nPala.ayudas[j] = Random.Range(0, nPala.palabra.Length);
            }
            Palabras[i] = nPala;
        }
    }
}
