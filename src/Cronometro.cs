/*
 * Countdown bar for timed power-ups: Activar restarts it at t seconds, and Update drains it each
 * frame and hides it at zero.
 */
using UnityEngine;
using UnityEngine.UI;

public class Cronometro : MonoBehaviour
{
    public Slider miSlider;
    public float maximo;
    public float actual;
    public bool activo;
    public static Cronometro singleton;
    void Start()
    {
        // Set in Start, so singleton is null before this runs.
        singleton = this;
    }

    public void Activar(float t){
        print("me Activaron");
        maximo = t;
        actual = t;
        activo = true;
        miSlider.gameObject.SetActive(true);
    }

    public void Desactivar(){
        activo = false;
        miSlider.gameObject.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if(activo==true){
            actual -= Time.deltaTime;
            if(actual<=0){
                Desactivar();
            }
            // With t of 10, after 2.5 seconds the bar shows 0.75.
            miSlider.value = actual / maximo;
        }
    }
}
