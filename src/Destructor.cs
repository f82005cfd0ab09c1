using UnityEngine;

public class Destructor : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Destroys itself on touching any trigger, whatever its tag.
    /// </summary>
    void OnTriggerEnter2D(Collider2D otro){
        Destroy(gameObject);
    }
}
