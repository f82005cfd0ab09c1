/*
 * Parar waits two seconds and then ends the race; GameOver starts it through the singleton set in
 * Awake.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Machetasos : MonoBehaviour
{
    public static Machetasos singleton;
    void Awake(){
        singleton = this;
    }

    public IEnumerator Parar(){
        yield return new WaitForSeconds(2);
        ControlGeneral.singleton.enCarrera = false;
        
    }
}
