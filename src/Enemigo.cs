/*
 * Enemy ship that steers on its own height toward the Nave position captured at Start and stops
 * within distanciaNave. After entering a ZonaDeGuerra trigger it fires Bala from Cañon every
 * frecuenciaDisparo seconds, but only while stopped. Overlapping another Enemigo switches both
 * into naveAmiga mode, where they slide sideways in opposite directions instead of chasing. Hits
 * from Bala lower resistencia; at zero the hit spawns Explos and the next Update destroys the
 * object.
 */
using UnityEngine;

public class Enemigo : MonoBehaviour
{

    public GameObject Bala;
    public GameObject Explos;
    public Transform Cañon;
    private Rigidbody r;
    private Vector3 Objetivo;
    public float velMov = 0.1f;
    public int resistencia = 3;
    private bool dispara = false;
    private bool naveAmiga = false;
    private bool quieto = false;
    public float velRot = 0.2f;
    public float frecuenciaDisparo = 2f;
    private float ultimoDisparo = 0f;
    public float velocidadDisparo = 0.2f;
    public float distanciaNave = 0.25f;
    public bool direccion = false;
    void Start()
    {
        r = GetComponent<Rigidbody>();
        // Sampled once, so later movement of Nave is not followed.
        Objetivo = GameObject.Find("Nave").transform.position;
    }

    void Update()
    {

        if (!naveAmiga)
        {
            if (Vector3.Distance(transform.position, Objetivo) >= distanciaNave)
            {
                Vector3 newObjetivo = new Vector3(Objetivo.x, transform.position.y, Objetivo.z);
                // Speed grows with distance: a 2-unit offset at velMov 0.1 gives 2 * 0.2 = 0.4
                // units/s. Nave.totalEnergy / 7 is integer division, so energy 6 adds no drift
                // while 10 adds 1 unit/s along -x.
                r.velocity = ((newObjetivo - transform.position) * (Vector3.Distance(transform.position, Objetivo) * velMov))
                    - new Vector3(Nave.totalEnergy / 7, 0, 0);
                transform.rotation = Quaternion.Lerp(transform.rotation, Quaternion.LookRotation(Objetivo - transform.position), velRot);
                quieto = false;
            }
            else
            {
                r.velocity = Vector3.zero;
                quieto = true;
            }
        }
        else
        {
            if (direccion)
                r.velocity = transform.right * velMov * 15;
            else
                r.velocity = -transform.right * velMov * 15;
        }

        if (resistencia <= 0)
        {
            Destroy(this.gameObject);
        }
    }

    private void FixedUpdate()
    {
        if (!naveAmiga)
        {
            if (dispara && quieto)
            {
                // ultimoDisparo starts at 0, so the first shot comes once Time.time passes
                // frecuenciaDisparo and the ship is stopped inside the zone.
                if (Time.time - ultimoDisparo > frecuenciaDisparo)
                {
                    GameObject NewBala = Instantiate(Bala);
                    NewBala.transform.position = Cañon.transform.position;
                    NewBala.transform.rotation = Cañon.transform.rotation;
                    NewBala.GetComponent<Rigidbody>().velocity = transform.forward * velocidadDisparo;
                    ultimoDisparo = Time.time;
                }
            }
        }
    }

    private void OnTriggerStay(Collider c)
    {
        if (c.tag == "ZonaDeGuerra")
        {
            dispara = true;
        }
        if (c.gameObject.tag == "Enemigo")
        {
            naveAmiga = true;
            // Both overlapping enemies run this; whichever runs last sets itself true and the
            // other false, so the pair ends with opposite directions.
            direccion = true;
            c.GetComponent<Enemigo>().direccion = !direccion;
        }
    }

    private void OnCollisionEnter(Collision c)
    {
        if (c.gameObject.tag == "Bala")
        {
            resistencia--;
            if (resistencia <= 0)
            {
                GameObject explosion = Instantiate(Explos);
                explosion.transform.position = this.transform.position;
                explosion.transform.rotation = this.transform.rotation;
            }
        }
    }
    private void OnTriggerExit(Collider c)
    {
        if (c.gameObject.tag == "Enemigo")
        {
            // Leaving the overlap resumes chasing; dispara is only ever set to true, so shooting
            // stays enabled.
            naveAmiga = false;
        }
    }
}
