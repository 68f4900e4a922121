/*
 * Scrolls this mesh's texture horizontally and spins bola_der at a rate that eases toward
 * Nave.totalEnergy. With smooth 0.1 and energy 10, Paso goes 0, 1, 1.9 and so on; microaumento
 * keeps the texture creeping when energy is zero.
 */
using UnityEngine;

public class Escenario : MonoBehaviour
{
    private GameObject bola;
    public float Vel = 0.5f;
    public float microaumento = 0.001f;
    public float Paso = 0;
    public float smooth = 0.1f;
    public float velRot = 0.5f;
    void Start()
    {
        bola = GameObject.Find("bola_der");

    }

    // Update is called once per frame
    void Update()
    {
        Paso = Mathf.Lerp(Paso, Nave.totalEnergy, smooth);
        GetComponent<MeshRenderer>().material.mainTextureOffset = new Vector2(GetComponent<MeshRenderer>().material.mainTextureOffset.x + (Paso * Vel + microaumento) * Time.deltaTime, 0);
        bola.transform.Rotate(0, 0, velRot*Paso*Time.deltaTime);
    }
}
