using UnityEngine;

/// <summary>
/// On "Fire"+indice, spawns Bullet at the emitter, tilts it 90 degrees about its left axis, pushes
/// it along this object's forward with Bullet_Forward_Force, and schedules its removal after ten
/// seconds.
/// </summary>
public class Press_Space_to_Fire : MonoBehaviour
{
    public GameObject Bullet_Emitter;
    public GameObject Bullet;
    public float Bullet_Forward_Force;
    public string indice;
    void Start()
    {
        
    }

    void Update()
    {
        if (Input.GetButtonDown("Fire" + indice))
        {
            GameObject Temporary_Bullet_Handler;
            Temporary_Bullet_Handler = Instantiate(Bullet, Bullet_Emitter.transform.position, Bullet_Emitter.transform.rotation);
            Temporary_Bullet_Handler.transform.Rotate(Vector3.left * 90);
            Temporary_Bullet_Handler.GetComponent<Rigidbody>().AddForce(transform.forward * Bullet_Forward_Force);
            Destroy(Temporary_Bullet_Handler, 10.0f);
        }
    }
}
