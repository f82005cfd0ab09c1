/*
 * Fuel gauge for a race. While ControlGeneral reports a race, fuel drains by velocidadConsumo per
 * second and the slider shows the remaining fraction; reaching zero calls GameOver. Letters and
 * items change fuel through Penalizar and Premiar, using the reference registered in Start. A
 * self-restarting coroutine checks every three seconds whether to sound the low-fuel alarm.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ControlGasolina : MonoBehaviour
{
    public float gasolinaInicial;
    public float gasolinaActual;
    public float gasolinaPenalizada;
    public float gasolinaPremiada; 
    public Slider slGasolina;
    public float velocidadConsumo = 1;
    public AudioSource alarmaGasolina;
    public Animator animSinTiempo;
    bool yaSono;
    // Start is called before the first frame update
    void Start()
    {
        gasolinaActual = gasolinaInicial;
        ControlGeneral.singleton.controlGasolina = this;
        StartCoroutine(MirarAlarma());
    }

    IEnumerator MirarAlarma(){
        float CG = gasolinaActual/gasolinaInicial;
        // Below 20%, for example 15 of 100, the alarm plays; exactly 20% matches no branch.
        if(CG<0.2f && ControlGeneral.singleton.enCarrera){
            alarmaGasolina.Play();
            animSinTiempo.SetBool("sinTiempo", true);

        }else if (CG<0.2f && !ControlGeneral.singleton.enCarrera){
            animSinTiempo.SetBool("sinTiempo", false);
        }else if (CG>0.2f){
            animSinTiempo.SetBool("sinTiempo", false);
        }
        yield return new WaitForSeconds(3);
        StartCoroutine(MirarAlarma());
    }

    // Update is called once per frame
    void Update()
    {
        if(ControlGeneral.singleton.enCarrera){
            gasolinaActual -= Time.deltaTime * velocidadConsumo;

            if(gasolinaActual <= 0){
                ControlGeneral.singleton.GameOver();
                // Disabling the component stops Update, so GameOver is not called again.
                this.enabled = false;
            }

            float CG = gasolinaActual/gasolinaInicial;
            slGasolina.value = CG;
        }
    }

    public void Penalizar(){
        gasolinaActual -= gasolinaPenalizada;
    }

    public void Premiar(){
        // There is no upper bound, so the fraction can go above 1.
        gasolinaActual += gasolinaPremiada;
    }
}
