/*
 * Shows the integer PlayerPrefs value named nombre in this Text, rereading it every second because
 * MyUpdate reschedules itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class CargarPlayerPrefbs : MonoBehaviour
{
    public string nombre;
    public Text miText;
    void Start()
    {
        miText = GetComponent<Text>();
        MyUpdate();
    }

    void MyUpdate(){
        miText.text = PlayerPrefs.GetInt(nombre, 0).ToString("0");
        Invoke("MyUpdate", 1);
    }
}
