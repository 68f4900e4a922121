using UnityEngine;

public class Respaw : MonoBehaviour
{
    public GameObject particulas;
    public bool activo = false;
    private float ultimoActivo = 0;
    public float tiempoActivacion = 2.0f;

    // Start is called before the first frame update
    void Start()
    {
        particulas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        if (activo)
        {
            // Each activation restarts the timer, so particles stay on tiempoActivacion seconds
            // after the last one.
            ultimoActivo = Time.time;
            particulas.SetActive(true);
            activo = false;
        }
        if (Time.time - ultimoActivo > tiempoActivacion)
        {
            particulas.SetActive(false);
        }
    }
}
