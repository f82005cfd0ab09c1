/*
 * Shop entry. It polls the "dinero" balance every second to enable the buy button, and Comprar
 * adds one to "item" plus item and deducts the cost.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemTienda : MonoBehaviour
{
    public int item;
    public Button btnComprar;
    public Text txtCosto;
    public int costo;
    private int dinero;
    // Start is called before the first frame update
    void Start()
    {
        txtCosto.text = costo.ToString("0");
        MyUpdate();
    }

    void MyUpdate(){
        dinero = PlayerPrefs.GetInt("dinero", 0);
        if(costo > dinero){
            btnComprar.interactable = false;
        }else{
            btnComprar.interactable = true;
        }
        Invoke("MyUpdate", 1);
    }

    public void Comprar(){
        // Checks the balance cached by the last poll, so the button state can lag behind the
        // balance by up to a second.
        if(costo > dinero){
            return;
        }
        PlayerPrefs.SetInt("item"+item, PlayerPrefs.GetInt("item"+item, 0) + 1);
        dinero -= costo;
        PlayerPrefs.SetInt("dinero", dinero);

    }
}
