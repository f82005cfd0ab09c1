/*
 * Falling letter. Iniciar sets it and highlights it when the highlight power-up is on and it is
 * the expected letter. It moves down at road speed during a race, and on touching the car it asks
 * ControlGeneral.RevizarLetra. A miss knocks the car down, drops speed to 0, costs fuel and plays
 * error sounds; a catch records the letter.
 */
using UnityEngine;
using UnityEngine.UI;

public class Letras : MonoBehaviour
{
    public Text miTexto;
    public string letra;
    public Image imagen;
    public Sprite imagenResaltado;
    public Sprite imagenSinResaltar;
    public AudioSource miAudio, miAudioError, miAudioError2;
    public GameObject objeto;
    public GameObject prBien;
    public GameObject prMal;
    public bool resaltado;
    /// <summary>
    /// Static, so it is shared by every letter on screen.
    /// </summary>
    public static string ultimaLetraCogida;
    
    public void Iniciar(string _letra){
        miTexto.text = _letra;
        letra = _letra;
        if(ControlGeneral.singleton.resaltar == true && ControlGeneral.singleton.GetLetraActual() == letra){
            imagen.sprite = imagenResaltado;
            resaltado = true;
        }
    }

    // Update is called once per frame
    void Update()
    {
        // Also keeps GetLetraActual from being read after the word is complete, since Correcta
        // clears enCarrera then.
        if(!ControlGeneral.singleton.enCarrera){
            return;
        }
        transform.Translate(Vector3.down * ControlGeneral.singleton.velocidad * Time.deltaTime);
       
        // Drops the highlight once a copy of this letter was caught and the expected letter has
        // moved on.
        if(resaltado == true && ultimaLetraCogida == letra && ControlGeneral.singleton.GetLetraActual() != letra){
            imagen.sprite = imagenSinResaltar;
        }
    }

    void OnTriggerEnter2D(Collider2D otro){
        if(otro.tag == "carro"){
            bool cachar = ControlGeneral.singleton.RevizarLetra(letra);
            if(!cachar){
                otro.gameObject.GetComponent<Animator>().SetTrigger("fall");
                ControlGeneral.singleton.velocidad = 0;
                ControlGeneral.singleton.controlGasolina.Penalizar();
                miAudioError.Play();
                Invoke("SonarArrancar", 0.6f);
                GameObject go = Instantiate(prMal, transform.position, transform.rotation, this.transform);
                Destroy(go, 1);
                
            }else{
                ultimaLetraCogida = letra;
                miAudio.Play();
                GameObject go = Instantiate(prBien, transform.position, transform.rotation, this.transform);
                Destroy(go, 1);
            }
            enabled = false;
            // Disabling the collider stops further triggers for this letter.
            GetComponent<Collider2D>().enabled = false;
        }
        // Runs for any trigger, not only the car: it hides the visual and destroys the object
        // after 2.5 seconds.
        objeto.SetActive(false);
        Destroy(gameObject, 2.5f);
    }

    void SonarArrancar(){
        miAudioError2.Play();

    }
}
