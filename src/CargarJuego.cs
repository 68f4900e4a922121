/*
 * Waits for either energy button, asks the FadeOut object's Fadeout to fade to black, and loads
 * EscenaInicial once that fade raises salir.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
public class CargarJuego : MonoBehaviour
{

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("energy1") || Input.GetButtonDown("energy2"))
        {
            GameObject.Find("FadeOut").GetComponent<Fadeout>().apagar = true;
        }
        if (GameObject.Find("FadeOut").GetComponent<Fadeout>().salir)
            SceneManager.LoadScene("EscenaInicial");
    }
}
