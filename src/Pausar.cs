/*
 * Sets Time.timeScale to escala. A value of 1 resumes the car sound and time at once; any other
 * value pauses the sound and applies the scale after a zero-second wait, which lands on a later
 * frame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pausar : MonoBehaviour
{
    public float escala;
    public bool accion;
    public AudioSource audioCarro;
    public void Pausa(){
        if(escala == 1){
            audioCarro.Play();
            Time.timeScale = escala;
        }else{
            audioCarro.Pause();
            StartCoroutine(PausarPorCompleto());
        }

    }

    IEnumerator PausarPorCompleto(){
        yield return new WaitForSeconds(0f);
        Time.timeScale = escala;
        
    }
}
