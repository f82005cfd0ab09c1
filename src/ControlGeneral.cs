/*
 * Central race state shared as a singleton: the current word and position, speed, the race flag
 * and the timed power-up flags. Falling letters report through RevizarLetra, which advances the
 * word in Correcta or counts an error in Incorrecta. Finishing the word ends the race, stores a
 * random item reward and notifies item buttons through actualizarTextos. Reiniciar starts each
 * word, GameOver eases speed to zero and ends the race, and Update eases velocidad toward
 * velocidadObjetivo and sets the engine mixer volume.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Audio;

public class ControlGeneral : MonoBehaviour
{
    public int score;
    public int errores;
    public float velocidad;
    public string palabraActual;
    /// <summary>
    /// Spawneador makes every frecuencia-th letter the expected one.
    /// </summary>
    public int frecuencia;
    public delegate void ActualizarTextos();
    public Animator AnimatorUI;
    public Text txtPalabra;
    public bool enCarrera;
    public float velocidadAceleracion;
    public ControlGasolina controlGasolina;
    public float velocidadObjetivo;
    public bool usoItem;

    public AudioSource audioBien, audioMal;
    [Header("Item Ganado")]
    public Image imgItem;
    public Text txtNombre;
    public string[] nombres;
    public Sprite[] imagenes;
    /// <summary>
    /// Position in palabraActual of the next letter to catch.
    /// </summary>
    int indice;
    public static ControlGeneral singleton;
    public ActualizarTextos actualizarTextos;
    public Image[] imagenesFondo;
    public Color[] coloresImagenesFondo;
    public Text[] textosFondo;
    public Color[] coloresTextosFondo;
    [Header("Mixer")]
    public AudioMixerGroup AudioMix;
    [Header("No Errores")]
    public bool noErrores;
    /// <summary>
    /// Time at which Update ends the race; 0 means no stop is pending.
    /// </summary>
    float tiempoDetener;
    public float tiempoNoErrores = 10;
    [Header("ResaltarLetrasCorrectas")]
    public bool resaltar;
    public float tiemporesaltar = 10;
    [Header("Simular")]
    public bool simularItems;
    public bool borrarPP;
    public int cuantosItems = 5;
    public void CambiarVelocidad(float nVelocidad){
        velocidadObjetivo = nVelocidad;
    }

    public void ActualizartextosItems(){
        if(actualizarTextos != null){
            actualizarTextos();
        }
    }

    void Awake(){
        singleton = this;
        // borrarPP runs after this, so with both flags set the simulated items are wiped too.
        if(simularItems == true){
            for(int i=0;i<6;i++){
                PlayerPrefs.SetInt("item"+i, cuantosItems);
            }
        }
        if(borrarPP == true){
            PlayerPrefs.DeleteAll();
        }
    }
    // Start is called before the first frame update
    void Start()
    {
        indice = 0;
        // The inspector speed becomes the target and the car starts from 0, so it accelerates into
        // the race.
        velocidadObjetivo = velocidad;
        velocidad = 0;
        CrearColores();
    }

    /// <summary>
    /// Records the starting colors by index so that ColorearLoQueNoSeColoreo can restore them.
    /// </summary>
    void CrearColores(){
        int tamaño = imagenesFondo.Length;
        coloresImagenesFondo = new Color[tamaño];
        for(int i=0;i<tamaño;i++){
            coloresImagenesFondo[i] = imagenesFondo[i].color;
        }

        tamaño = textosFondo.Length;
        coloresTextosFondo = new Color[tamaño];
        for(int i=0;i<tamaño;i++){
            coloresTextosFondo[i] = textosFondo[i].color;
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(enCarrera == true && Mathf.Abs(velocidadObjetivo - velocidad) > 0.01f){
            // Moves velocidadAceleracion/100 of the gap per frame; with 5, that is 5% each frame
            // until within 0.01.
            velocidad = Mathf.Lerp(velocidad, velocidadObjetivo, velocidadAceleracion/100);
        }

        // Volume goes from 0 dB at full speed toward -75 dB at a standstill; a zero target counts
        // as a standstill.
        float volumen = velocidadObjetivo == 0 ? -75 : (1-(velocidad/velocidadObjetivo)) * -75;
        volumen = Mathf.Lerp(volumen, 0, -78);

        if(enCarrera == false){
            volumen = -79;
        }

        AudioMix.audioMixer.SetFloat("volumen", volumen);

        if(tiempoDetener != 0 && Time.time > tiempoDetener){
            enCarrera = false;
        }
    }

    public IEnumerator ColorearLoQueNoSeColoreo(){
        yield return new WaitForSeconds(2.5f);
        int tamaño = imagenesFondo.Length;
        for(int i=0;i<tamaño;i++){
            imagenesFondo[i].color = coloresImagenesFondo[i];
        }

        tamaño = textosFondo.Length;
        for(int i=0;i<tamaño;i++){
            textosFondo[i].color = coloresTextosFondo[i];
        }
    }


    public void Correcta(){
        score++;
        indice++;
        print(0);
        // Reached when the last letter of the word is caught.
        if(indice >= palabraActual.Length){
            print(1);
            enCarrera = false;
            AnimatorUI.SetTrigger("victoria");
            audioBien.Play();
            // Picks item 0 to 5, so nombres and imagenes need six entries.
            int item = Random.Range(0, 6);
            print(2);
            StartCoroutine(ColorearLoQueNoSeColoreo());

            print(3);
            txtNombre.text = nombres[item];
            imgItem.sprite = imagenes[item];

            print(4);
            int cantidad = PlayerPrefs.GetInt("item"+item.ToString(), 0);
            cantidad++;
            print(5);
            PlayerPrefs.SetInt("item"+item.ToString(), cantidad);

            ActualizartextosItems();
            print(6);
        }
        // Shows the caught prefix, then " _" for each remaining position, or the hint letter in
        // color once hints were used. For CASA at indice 2 without hints this gives "CA _ _". It
        // reads ControlNivel.letrasAyudadas by position, so that array must be as long as the
        // word.
        txtPalabra.text = palabraActual.Substring(0, indice);
        for(int i=indice;i<palabraActual.Length;i++){
            if(ControlNivel.singleton.letrasAyudadas[i]=="_" || !ControlNivel.singleton.usoAyudaLetras){
                txtPalabra.text += " _";
            }else{
                txtPalabra.text += "<color=#a52a2aff>" + ControlNivel.singleton.letrasAyudadas[i] + "</color>";
            }
            
        }
    }

    public void Incorrecta(){
        // While the shield is on, mistakes are not counted.
        if(!noErrores){
            errores++;
        }
    }

    public void ActivarNoErrores(){
        noErrores = true;
        Cronometro.singleton.Activar(tiempoNoErrores);
        // Cancelling the pending call first makes a second pickup restart the full duration
        // instead of ending at the first pickup's time.
        CancelInvoke("DesactivarNoErrores");
        Invoke("DesactivarNoErrores", tiempoNoErrores);
    }

    public void DesactivarNoErrores(){
        noErrores = false;
    }

    public void ActivarResaltar(){
        resaltar = true;
        Cronometro.singleton.Activar(tiemporesaltar);
        CancelInvoke("DesactivarResaltar");
        Invoke("DesactivarResaltar", tiemporesaltar);
    }

    public void DesactivarResaltar(){
        resaltar = false;
    }

    public string GetLetraActual(){
        // Throws once indice reaches the word length, after the word is complete.
        return palabraActual[indice].ToString();
    }

    public bool RevizarLetra(string _letra){
        if(_letra == palabraActual[indice].ToString()){
            Correcta();
            return true;
        }else{
            Incorrecta();
            // Under the shield a wrong letter reports as caught, so Letras skips its crash
            // penalty.
            return noErrores;
        }
    }

    public void AcertarSiguienteLetra(){
        // Feeds in the expected letter, so it always counts as correct.
        RevizarLetra(GetLetraActual());
    }

    public void Reiniciar(string _palabra){
        palabraActual = _palabra;
        indice = 0;
        enCarrera = true;
        txtPalabra.text = string.Empty;
        // Draws the whole word from position 0 in the same format Correcta uses.
        for(int i=indice;i<palabraActual.Length;i++){
            if(ControlNivel.singleton.letrasAyudadas[i]=="_" || !ControlNivel.singleton.usoAyudaLetras){
                txtPalabra.text += " _";
            }else{
                txtPalabra.text += "<color=#a52a2aff>" + ControlNivel.singleton.letrasAyudadas[i] + "</color>";
            }
        }
    }

    public void GameOver(){
        // Two stops race: Parar after two seconds and tiempoDetener after one, and the earlier one
        // ends the race.
        StartCoroutine(Machetasos.singleton.Parar());
        velocidadObjetivo = 0;
        tiempoDetener = Time.time + 1;

        AnimatorUI.SetTrigger("gameOver");
        audioMal.Play();
    }

    public IEnumerator Detener(){
        yield return new WaitForSeconds(1);
        enCarrera = false;
    }

    public bool PuedoSpawnear(){
        // False while accelerating or after a crash set velocidad to 0, which keeps Spawneador
        // from spawning letters.
        return Mathf.Abs(velocidadObjetivo - velocidad) <0.2f;
    }
}
