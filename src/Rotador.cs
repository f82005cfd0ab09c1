using UnityEngine;

/// <summary>
/// Spins the object at a fixed rate in degrees per second per axis.
/// </summary>
public class Rotador : MonoBehaviour
{
    public Vector3 velRotacion;

    // Update is called once per frame
    void Update()
    {
        transform.Rotate(velRotacion * Time.deltaTime);
    }
}
