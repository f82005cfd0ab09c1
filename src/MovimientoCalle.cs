using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Scrolls the road texture in step with race speed.
/// </summary>
public class MovimientoCalle : MonoBehaviour
{
    public Material material;
    public float actualOffset;
    public float calibracionVelocidad;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        if(!ControlGeneral.singleton.enCarrera){
            return;
        }
        // calibracionVelocidad converts world speed to texture units so letters and road move
        // together.
        actualOffset += Time.deltaTime * (ControlGeneral.singleton.velocidad * calibracionVelocidad);
        material.mainTextureOffset = Vector2.up * actualOffset;
    }
}
