/*
 * Counts one player's presses of "energy"+indice while the collider named bola_der is inside this
 * trigger, and publishes the count every second into the static energy1 or energy2. Their sum
 * becomes Nave.totalEnergy. Leaving the ball zeroes that player's share at once. Entering also
 * stamps Nave.ultimaResta so level progress starts counting.
 */
using UnityEngine;

public class Energia : MonoBehaviour
{
    public string indice;
    public static int energy1 = 0;
    public static int energy2 = 0;
    public int avanzar = 0;
    public bool enbola = false;
    private float tiempoA = 0;
    private void OnTriggerEnter(Collider bola_der)
    {
        if (bola_der.name == "bola_der")
        {
            GameObject.Find("Nave").GetComponent<Nave>().ultimaResta = Time.time;
            tiempoA = Time.time;
            enbola = true;
        }

    }

    private void OnTriggerStay(Collider bola_der)
    {
        if (bola_der.name == "bola_der")
        {
            enbola = true;
        }

    }



    private void OnTriggerExit(Collider bola_der)
    {
        if (bola_der.name == "bola_der")
        {
            enbola = false;
        }

    }
    // Update is called once per frame
    void Update()
    {
        if (enbola)
        {
            // After each one-second window the presses counted, e.g. 5, become this player's
            // energy and the counter restarts, so energy changes only once per second while on the
            // ball.
            if (Time.time - tiempoA < 1)
            {
                if (Input.GetButtonDown("energy" + indice))
                {
                    avanzar++;
                }
            }
            else
            {
                if (indice == "1")
                    energy1 = avanzar;
                else
                    energy2 = avanzar;
                avanzar = 0;
                tiempoA = Time.time;
                Nave.totalEnergy = energy1 + energy2;
            }
        }
        else
        {
            if (indice == "1")
                energy1 = 0;
            else
                energy2 = 0;
            Nave.totalEnergy = energy1 + energy2;
        }
    }
}
