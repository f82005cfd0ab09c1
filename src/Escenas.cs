using UnityEngine;
using UnityEngine.SceneManagement;

public class Escenas : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void CambiarEscen(string nombre){
        // Restores normal time so a scene left while paused still runs the loading animation.
        Time.timeScale = 1;
        ControlEscenasLoading.singleton.CambiarEscena(nombre);
    }

    public void Salir(){
        Application.Quit();
    }
}
