/*
 * Runs the words of one level. Start picks the Configuracion for UINiveles.nivelCargado and shows
 * the definition and blanks of word indice. The one-time hint buttons reveal letters or the
 * synonym, and Iniciar hands the word to ControlGeneral. SiguienteNivel moves to the next word or,
 * after the last one, shows the victory and unlocks the next level in PlayerPrefs.
 */
using UnityEngine;
using UnityEngine.UI;

public class ControlNivel : MonoBehaviour
{
    public Configuracion miConfiguracion;
    public Configuracion[] configuraciones;
    public Text porcentaje, txtPalabra, txtDefinicion, txtSinonimo;
    public GameObject fondoSinonimo;
    public GameObject panel;
    public int indice;
    public static ControlNivel singleton;

    string palabraAyudada;
    /// <summary>
    /// One entry per letter of the current word: the letter at a hint position, otherwise "_".
    /// ControlGeneral reads it to draw hints.
    /// </summary>
    public string[] letrasAyudadas;
    public Text txtNivel, txtNivel2, txtNivel3, txtNivel4;
    public AudioSource audioVictoria;
    public bool usoAyudaLetras;
    public bool yaUsoAyudaLetras, yaUsoMostrarPalabras;

    void Awake(){
        singleton = this;
    }
    // Start is called before the first frame update
    void Start()
    {
        // Levels are numbered from 1, so level 1 uses index 0.
        miConfiguracion = configuraciones[UINiveles.nivelCargado - 1];
        txtNivel.text = "Nivel " + UINiveles.nivelCargado;
        txtNivel2.text = "Nivel " + UINiveles.nivelCargado;
        txtNivel3.text = "Nivel " + UINiveles.nivelCargado;
        txtNivel4.text = "Nivel " + UINiveles.nivelCargado;
        RevelarPalabra();
    }

    void RevelarPalabra(){
        txtDefinicion.text = miConfiguracion.Palabras[indice].definicion;
        txtSinonimo.text = string.Empty;
        fondoSinonimo.SetActive(false);
        int LP = miConfiguracion.Palabras[indice].palabra.Length;
        string palabra = string.Empty, guiones = string.Empty, revisados = string.Empty;
        letrasAyudadas = new string[LP];
        // CASA with ayudas {1,1} gives letrasAyudadas _,A,_,_ and hint text "_ A_ _ "; the
        // revisados check keeps the repeated 1 from adding A twice.
        for(int i=0;i<LP;i++){
            bool ayudada = false;
            letrasAyudadas[i] = "_";
            for(int j=0;j<miConfiguracion.Palabras[indice].ayudas.Length;j++){
                int mostrar = miConfiguracion.Palabras[indice].ayudas[j];

                if(i == mostrar){
                    letrasAyudadas[i] = miConfiguracion.Palabras[indice].palabra[i].ToString();
                }

                // Keeps the positions seen so far as text, each between commas.
                if(i == mostrar && !revisados.Contains("," + mostrar + ",")){
                    revisados += "," + mostrar + ",";
                    palabra += miConfiguracion.Palabras[indice].palabra[i];

                    letrasAyudadas[i] = miConfiguracion.Palabras[indice].palabra[i].ToString();
                    ayudada = true;
                }
            }
            if(!ayudada){
                palabra += "_ ";
            }
            guiones += "_ ";
        }

        palabraAyudada = palabra;
        // Only blanks show until the letter hint is used.
        txtPalabra.text = guiones;
        porcentaje.text = (indice+1) +" / " + miConfiguracion.Palabras.Length;
    }

    public void MostrarAyudasLetras(){
        if(yaUsoAyudaLetras == true){
            return;
        }
        txtPalabra.text = palabraAyudada;
        // Also makes ControlGeneral draw hint letters in color when it redraws the word.
        usoAyudaLetras = true;
        yaUsoAyudaLetras = true;

    }

    public void MostrarSinonimo(){
        if(yaUsoMostrarPalabras == true){
            return;
        }
        fondoSinonimo.SetActive(true);
        txtSinonimo.text = "Sinónimo: " + miConfiguracion.Palabras[indice].sinonimo;
        yaUsoMostrarPalabras = true;
    }

    public void Iniciar(){
        ControlGeneral.singleton.Reiniciar(miConfiguracion.Palabras[indice].palabra);
    }

    public void SiguienteNivel(){
        // Re-enables buttons held by DesactivarTemporalmente.
        DesactivarTemporalmente.reactivar = true;
        indice ++;
        usoAyudaLetras = false;
        yaUsoMostrarPalabras = false;
        yaUsoAyudaLetras = false;
        if(indice < miConfiguracion.Palabras.Length){
             RevelarPalabra();
             panel.SetActive(true);
             panel.GetComponent<UITweenScale_view>().PlayAdelante();
             ControlGeneral.singleton.usoItem = false;
        }else{
            VictoriaNivel.singleton.Ganar();
            // "nivel" holds the highest unlocked level, with a default of 1. Finishing level 3
            // raises a stored 3 to 4 but leaves a stored 5 as it is.
            int poder = PlayerPrefs.GetInt("nivel", 1);
            audioVictoria.Play();
            if(poder <= miConfiguracion.nivel){
                PlayerPrefs.SetInt("nivel", miConfiguracion.nivel + 1);
            }
            
        }

    }
}
