/*
 * Patrols the waypoints puntos in a loop, moving at a fixed velMov on its own height while turning
 * toward the current point, and wraps to the first point after the last. When muerto is set (Nave
 * does this), the next physics step launches it up and to its right once, enables Humo and
 * schedules its destruction six seconds later.
 */
using UnityEngine;

public class Hamsters : MonoBehaviour
{
    public Transform[] puntos;
    public float distancia = 0.5f;
    private int indice = 0;
    public float velMov = 1;
    public float velRot = 1;
    private Rigidbody r;
    public GameObject Humo;
    public bool muerto = false;
    private bool lanzado = false;
    // Start is called before the first frame update
    void Start()
    {
        r = GetComponent<Rigidbody>();   
    }

    private void FixedUpdate()
    {
        if (!muerto)
        {
            // puntos must hold at least one Transform; a point counts as reached within distancia.
            if (Vector3.Distance(transform.position, puntos[indice].position) < distancia)
            {
                if (indice < puntos.Length - 1)
                    indice++;
                else
                    indice = 0;
            }
            Vector3 objetivo = new Vector3(puntos[indice].position.x, transform.position.y, puntos[indice].position.z);
            // Normalizing keeps speed at velMov regardless of distance, unlike Enemigo's
            // distance-scaled speed.
            r.velocity = (objetivo - transform.position).normalized * velMov;
            transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(puntos[indice].position - transform.position), velRot);
        }else if (!lanzado)
        {
            r.velocity = (transform.up + transform.right) * velMov*2;
            Destroy(gameObject, 6);
            Humo.SetActive(true);
            lanzado = true;
        }
    }
}
