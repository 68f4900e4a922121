/*
 * Homing player bullet. Each frame it scans objects tagged Enemigo, locks onto the nearest one
 * within distanciaMinima, and bends its Rigidbody velocity toward that target. It dies after two
 * seconds, on hitting an enemy (leaving an Exp effect) or on hitting a Player.
 */
using UnityEngine;

public class BalaJugador : MonoBehaviour
{
    public GameObject Exp;
    private GameObject[] Enemigos;
    private Transform Objetivo;
    public float distanciaMinima = 2.0f;
    public float auxVel = 0.2f;

    void Start()
    {
        Destroy(this.gameObject, 2f);
    }

    void Update()
    {
        Enemigos = GameObject.FindGameObjectsWithTag("Enemigo");

        foreach (GameObject i in Enemigos)
        {
            if (Vector3.Distance(transform.position, i.transform.position) < distanciaMinima)
            {
                // Objetivo persists across frames, so a locked target is only replaced by a closer
                // enemy that is inside range; it is not dropped when it moves out of range.
                if (Objetivo != null)
                {
                    if (Vector3.Distance(transform.position, i.transform.position) < Vector3.Distance(transform.position, Objetivo.position))
                        Objetivo = i.transform;
                }
                else
                {
                    Objetivo = i.transform;
                }
            }
        }

        if (Objetivo != null)
        {
            // The added velocity scales with the offset: an enemy 1.5 units away at auxVel 0.2
            // adds 0.3 units/s every frame, so the pull accumulates.
            GetComponent<Rigidbody>().velocity += (Objetivo.position - transform.position) * auxVel;
        }

    }
    private void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Enemigo")
        {
            GameObject NewExp = Instantiate(Exp);
            NewExp.transform.position = this.transform.position;
            NewExp.transform.rotation = this.transform.rotation;
            Destroy(this.gameObject);
        }
        if (c.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }
    }
}
