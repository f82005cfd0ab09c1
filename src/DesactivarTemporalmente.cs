/*
 * Locks a button until the shared static reactivar turns true, which ControlNivel.SiguienteNivel
 * does. The one flag releases every waiting instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class DesactivarTemporalmente : MonoBehaviour
{
    public Button btnBase;
    public static bool reactivar = false;

    public void Desactivar(){
        reactivar = false;
        btnBase.interactable = false;
        StartCoroutine(Reactivar());
    }

    public IEnumerator Reactivar(){
        yield return new WaitUntil(()=>reactivar == true);
        btnBase.interactable = true;
    }
}
