/*
 * Keeps one loader across scenes and destroys later copies. Each scene change runs inside a
 * curtain animation: show, wait 1.2 seconds, load, wait 0.2 seconds, hide.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ControlEscenasLoading : MonoBehaviour
{
    public static ControlEscenasLoading singleton;
    public Animator miAnimator;
    void Awake()
    {   
        if(singleton == null){
            singleton = this;
            DontDestroyOnLoad(gameObject);
        }else{
            DestroyImmediate(gameObject);
        }
    }

    public void CambiarEscena(string escena){
        StartCoroutine(AnimarCarga(escena));
    }

    IEnumerator AnimarCarga(string esc){
        miAnimator.SetBool("visible", true);
        // WaitForSeconds runs on scaled time, so this stalls while Time.timeScale is 0.
        yield return new WaitForSeconds(1.2f);
        SceneManager.LoadScene(esc);
        yield return new WaitForSeconds(0.2f);
        miAnimator.SetBool("visible", false);


    }
}
