/*
 * Moves the car between lanes at integer x positions from carrilMinimo to carrilMaximo. The arrow
 * keys shift the target lane by one within those bounds, and Update eases x toward it while
 * tilting the car, only while ControlGeneral reports a race.
 */
using UnityEngine;

public class CarControl : MonoBehaviour
{
    public float velocidad;
    public int carrilMinimo, carrilMaximo;
    public float rotacion;
    int carrilActual, carrilObjetivo;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(ControlGeneral.singleton.enCarrera == false){
            return;
        }

        if(Mathf.Abs(transform.position.x - carrilObjetivo) > 0.05f){
            // Closes 0.01 × velocidad of the remaining gap each frame; with velocidad 5 that is 5%
            // per frame, so the move takes longer at a lower frame rate.
            transform.position = Vector3.Lerp(transform.position, new Vector3(carrilObjetivo, transform.position.y, transform.position.z), 0.01f * velocidad);
            if(transform.position.x - carrilObjetivo>0){
                transform.localEulerAngles = new Vector3(0, 0, rotacion);
            }else{
                transform.localEulerAngles = new Vector3(0, 0, -rotacion);
            }
            
        }else{
            carrilActual = carrilObjetivo;
            transform.localEulerAngles = Vector3.zero;
        }

        if(Input.GetKeyDown(KeyCode.LeftArrow) == true){
            CambiarDeCarril(-1);
        }else if(Input.GetKeyDown(KeyCode.RightArrow) == true){
            CambiarDeCarril(1);
        }
    }

    public void CambiarDeCarril(int direccion){
        // With bounds -1..1 and a target of 1, another +1 stays at 1.
        carrilObjetivo = Mathf.Clamp(carrilObjetivo + direccion, carrilMinimo, carrilMaximo) ;
    }
}
