/*
 * Enemy bullet that removes itself two seconds after spawning, or on hitting an object tagged
 * Enemigo, Player or Nave; only a hit on Nave leaves an Exp effect, placed at the bullet's
 * position and rotation.
 */
using UnityEngine;

public class Bala : MonoBehaviour
{
    public GameObject Exp;
    void Start()
    {
        Destroy(this.gameObject, 2f);
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    private void OnCollisionEnter(Collision c)
    {
        if(c.gameObject.tag == "Enemigo")
        {
            Destroy(this.gameObject);
        }
        if (c.gameObject.tag == "Player")
        {
            Destroy(this.gameObject);
        }
        if (c.gameObject.tag == "Nave")
        {
            GameObject NewExp = Instantiate(Exp);
            NewExp.transform.position = this.transform.position;
            NewExp.transform.rotation = this.transform.rotation;
            Destroy(this.gameObject);
        }
    }
}
