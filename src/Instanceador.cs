using UnityEngine;

/// <summary>
/// Spawns Enemigo prefabs as children of this object at one of six random points, offset sideways
/// along that point's right axis. The interval between spawns shortens as Nave's tiempoRestante
/// falls.
/// </summary>
public class Instanceador : MonoBehaviour
{
    public GameObject Enemigo;
    public float frecuenciaEnemigo = 2f;
    private float frecuenciaInicial;
    private float ultimoEnemigo = 0f;
    public Transform punto1, punto2, punto3, punto4, punto5, punto6;
    public float Xmax = 5.0f;
    private float x;
    void Start()
    {
        frecuenciaInicial = frecuenciaEnemigo;
    }

    // Update is called once per frame
    void Update()
    {
        // At tiempoRestante 500 the interval equals frecuenciaInicial; at 250 it is half a second
        // shorter; at 0 one second shorter.
        frecuenciaEnemigo = frecuenciaInicial - (1 - GameObject.Find("Nave").GetComponent<Nave>().tiempoRestante/500);
        if (Time.time - ultimoEnemigo > frecuenciaEnemigo)
        {
  
            Transform p;
            // The integer Random.Range excludes its upper bound, so only cases 0 to 5 occur.
            switch (Random.Range(0, 6))
            {
                case 0:
                    p = punto1;
                    break;
                case 1:
                    p = punto2;
                    break;
                case 2:
                    p = punto3;
                    break;
                case 3:
                    p = punto4;
                    break;
                case 4:
                    p = punto5;
                    break;
                case 5:
                    p = punto6;
                    break;
                default:
                    p = punto1;
                    break;

            }
            // The float Random.Range includes both ends, so x lies in [-Xmax, Xmax].
            x = Random.Range(-Xmax, Xmax);
            GameObject newEnemigo = Instantiate(Enemigo);
            newEnemigo.transform.rotation = p.rotation;
            newEnemigo.transform.position = p.position + p.right * x;
            newEnemigo.transform.SetParent(this.transform);
            ultimoEnemigo = Time.time;
        }
    }
}
