/*
 * Hides the tutorial once PlayerPrefs "tutorial" is 1. The don't-show-again choice set by
 * CambiarMostrar is saved only when ActualizarPPTuto runs.
 */
using UnityEngine;


public class Tutorial : MonoBehaviour
{
    public bool noVuelveAMostrar;
    void Awake(){
        if(PlayerPrefs.GetInt("tutorial", 0) == 1){
            gameObject.SetActive(false);
        }else{
            gameObject.SetActive(true);
        }
    }

    public void ActualizarPPTuto(){
        if(noVuelveAMostrar){
            PlayerPrefs.SetInt("tutorial", 1);
        }
    }

    public void CambiarMostrar(bool n){
        noVuelveAMostrar = n;
    }
}
