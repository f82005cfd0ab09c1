/*
 * Power-up pickup. With autogastar it takes effect in Start; otherwise it falls at road speed
 * during a race and takes effect when it touches an object tagged "carro". Each type calls a
 * ControlGeneral or ControlGasolina action, and the pickup then destroys itself.
 */
using UnityEngine;

public enum TipoItem{

    letra,
    gaolina,
    noErrores, resaltar
}

public class Item : MonoBehaviour
{
    public TipoItem tipo;
    public bool autogastar = true;
    // Start is called before the first frame update
    void Start()
    {
        if(autogastar){
            UsarItem();
        }
    }

    // Update is called once per frame
    void Update()
    {
        if(!ControlGeneral.singleton.enCarrera){
            return;
        }
        transform.Translate(Vector3.down * ControlGeneral.singleton.velocidad * Time.deltaTime);
        
    }

    void OnTriggerEnter2D(Collider2D otro){
        if(otro.tag == "carro"){
            UsarItem();
        }
    }

    public void UsarItem(){
        if(tipo == TipoItem.gaolina){
            ControlGeneral.singleton.controlGasolina.Premiar();
        }else if(tipo == TipoItem.letra){
            // Catches the expected letter without needing a falling letter.
            ControlGeneral.singleton.AcertarSiguienteLetra();
        }else if(tipo == TipoItem.noErrores){
            ControlGeneral.singleton.ActivarNoErrores();
        }else if(tipo == TipoItem.resaltar){
            ControlGeneral.singleton.ActivarResaltar();
        }
        Destroy(gameObject);
    }
}
