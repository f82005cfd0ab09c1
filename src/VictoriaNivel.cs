using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Wins the level: saves the stars earned by errors and the money earned by score, and shows them.
/// </summary>
public class VictoriaNivel : MonoBehaviour
{
    public static VictoriaNivel singleton;
    public GameObject panel;
    public Image imgEstrellas;
    public Sprite[] estrellas;
    public Text txtDinero;
    void Awake(){
        singleton = this;
    }

    public void Ganar(){
        int nivel = ControlNivel.singleton.miConfiguracion.nivel;
        // Three stars less one per error, never fewer than one.
        int estrella = Mathf.Max(3 - ControlGeneral.singleton.errores, 1);
        // Keeps the best stars, so a worse replay does not lower them.
        if(estrella > PlayerPrefs.GetInt("nivel" + nivel, 0)){
            PlayerPrefs.SetInt("nivel" + nivel, estrella);
        }
        int dinero = ControlGeneral.singleton.score;
        PlayerPrefs.SetInt("dinero", PlayerPrefs.GetInt("dinero", 0) + dinero);

        imgEstrellas.sprite = estrellas[estrella];
        txtDinero.text = dinero.ToString();
        panel.SetActive(true);
    }
}
