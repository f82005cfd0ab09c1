/*
 * PlayAdelante starts a coroutine that sets localScale by Lerp each frame on scaled deltaTime,
 * then sets escalaFinal exactly, since the last step's t stays below duracion.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Scales the object from escalaInicial to escalaFinal over duracion seconds.
/// </summary>
public class UITweenScale_view : MonoBehaviour
{
    public Vector3 escalaInicial = Vector3.zero;
    public Vector3 escalaFinal = Vector3.one;
    public float duracion = 0.3f;

    public void PlayAdelante(){
        StartCoroutine(Escalar());
    }

    IEnumerator Escalar(){
        for(float t=0; t<duracion; t+=Time.deltaTime){
            transform.localScale = Vector3.Lerp(escalaInicial, escalaFinal, t/duracion);
            yield return null;
        }
        transform.localScale = escalaFinal;
    }
}
