using UnityEngine;
/// <summary>
/// Rigidbody character driven by per-player axes "Horizontal"+indice and "Vertical"+indice, with a
/// 0.2 dead zone. It faces its velocity and sets the Camina or Idle trigger on an optional
/// Animator. Falling below valorMinY+100 lights the Respawn particles; below valorMinY it is moved
/// to the Respawn object.
/// </summary>
public class Playeraux : MonoBehaviour
{
    Rigidbody rb;
    public string indice;
    Animator A;
    public float speed = 1.0f;
    public float rotspeed = 1.0f;
    public float valorMinY = -100f;

    void Start()
    {
        rb = GetComponent<Rigidbody>();
        if (GetComponent<Animator>() != null)
            A = GetComponent<Animator>();
    }

    void FixedUpdate()
    {
        if (Mathf.Abs(Input.GetAxis("Horizontal" + indice)) > 0.2f || Mathf.Abs(Input.GetAxis("Vertical" + indice)) > 0.2f)
        {
            rb.velocity = new Vector3(Input.GetAxis("Horizontal" + indice) * speed, rb.velocity.y,Input.GetAxis("Vertical" + indice) * speed);
            // Velocity includes its vertical part, so falling tilts the facing; one axis past 0.2
            // keeps it non-zero when speed is non-zero.
            transform.rotation = Quaternion.LookRotation(rb.velocity);
            if (A != null)
                A.SetTrigger("Camina");
        }
        else
        {
            // Vertical velocity is kept so gravity still acts while idle.
            rb.velocity = new Vector3(0, rb.velocity.y, 0);
            if (A != null)
                A.SetTrigger("Idle");
        }
    }
    private void Update()
    {
        if (transform.position.y < valorMinY+100)
        {
            GameObject.Find("Respawn").GetComponent<Respaw>().activo = true;
        }
        if (transform.position.y < valorMinY)
        {
            transform.position = GameObject.Find("Respawn").transform.position;
        }
    }
}
