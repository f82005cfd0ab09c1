/*
 * Level select button. It shows the stars stored under "nivel" plus its number, and unlocks itself
 * when the stored "nivel" reaches that number. CargarNivel records the number in nivelCargado,
 * which ControlNivel reads in the next scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class UINiveles : MonoBehaviour
{
    public int nivel;
    public Image imagenEstrellas;
    public Sprite[] estrellas;
    public Button miBoton;
    public Text txtNivel;
    public GameObject imCandado;
    public static int nivelCargado = 1;
    void Start()
    {
        int estrella =  PlayerPrefs.GetInt("nivel" + nivel, 0);
        imagenEstrellas.sprite = estrellas[estrella];
        // Defaults to 1, so level 1 starts unlocked.
        int poder = PlayerPrefs.GetInt("nivel", 1);

        if(poder >= nivel){// Desbloqueada
            miBoton.interactable = true;
            imCandado.SetActive(false);
            txtNivel.gameObject.SetActive(true);
        }
        txtNivel.text = nivel.ToString();

    }

    public void CargarNivel(){
        nivelCargado = nivel;
        ControlEscenasLoading.singleton.CambiarEscena("Nivel");
    }
}
