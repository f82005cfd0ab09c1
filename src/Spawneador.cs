/*
 * Every timeSpawn seconds, while racing at cruising speed, spawns a letter at a random position.
 * The check reschedules itself whether or not it spawned.
 */
using UnityEngine;

public class Spawneador : MonoBehaviour
{
    public GameObject letra;
    public float timeSpawn;
    public Transform[] posiciones;
    /// <summary>
    /// Random picks include Ñ, and Range's upper bound is exclusive, so every letter can come up.
    /// </summary>
    private string abc = "ABCDEFGHIJKLMNÑOPQRSTUVWXYZ";
    int instanciaActual;
    public GameObject[] items;
    // Start is called before the first frame update
    void Start()
    {
        Invoke("CrearLetra", timeSpawn);
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    void CrearLetra(){

        if(ControlGeneral.singleton.enCarrera && ControlGeneral.singleton.PuedoSpawnear()){
            instanciaActual ++;
            string nletra;

            // With frecuencia 3, spawns one and two are random and the third is the expected
            // letter, then the count restarts.
            if(instanciaActual < ControlGeneral.singleton.frecuencia){
                nletra = abc[Random.Range(0, abc.Length)].ToString();
            }else {
                nletra = ControlGeneral.singleton.GetLetraActual();
                instanciaActual = 0;
            }


            GameObject go = Instantiate(letra, posiciones[Random.Range(0, posiciones.Length)].position, Quaternion.identity);
            go.GetComponent<Letras>().Iniciar(nletra);
        }
        
        Invoke("CrearLetra", timeSpawn);
    }

    public void SpawnItem(int cual){
        Instantiate(items[cual], posiciones[Random.Range(0, posiciones.Length)].position, Quaternion.identity);
    }
}
