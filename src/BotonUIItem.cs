/*
 * Shows and spends the stock of one item type, kept in PlayerPrefs under "item" plus cual. Start
 * reads the count into the label and disables the button when the count is below 1, and GastarUno
 * lowers the stored count by one and sets ControlGeneral.usoItem. Through ControlGeneral's
 * actualizarTextos delegate, the button rereads the count whenever a reward is stored and turns
 * itself back on once the count is positive.
 */
using UnityEngine;
using UnityEngine.UI;

public class BotonUIItem : MonoBehaviour
{
    public int cual;
    public Text miTexto;
    public Button miButton;
    // Start is called before the first frame update
    void Start()
    {
        // The Button on the same GameObject replaces whatever was assigned in the inspector.
        miButton = GetComponent<Button>();
        int miValor = PlayerPrefs.GetInt("item"+cual.ToString(), 0);
        miTexto.text = miValor.ToString();
        RevizarInteractable(miValor);

        // Needs ControlGeneral.singleton, which ControlGeneral sets in Awake.
        ControlGeneral.singleton.actualizarTextos += ActualizarTexto;
    }

    public void RevizarInteractable(int c){
        if(c<1){
            miTexto.text = "0";
            miButton.interactable = false;
        }
    }

    public void GastarUno(){
        int miValor = PlayerPrefs.GetInt("item"+cual.ToString(), 0);
        miValor--;
        PlayerPrefs.SetInt("item"+cual.ToString(), miValor);
        RevizarInteractable(miValor);
        miTexto.text = miValor.ToString();

        ControlGeneral.singleton.usoItem = true;
    }

    /// <summary>
    /// Only ever enables the button; disabling is left to RevizarInteractable.
    /// </summary>
    void ActualizarTexto(){
        int miValor = PlayerPrefs.GetInt("item"+cual.ToString(), 0);
        miTexto.text = miValor.ToString();

        if(miValor>0){
            miButton.interactable = true;
        }
    }
}
