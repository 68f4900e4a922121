using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Plays the MovieTexture on this material with the AudioSource. When the movie stops or either
/// energy button is pressed it starts the FadeOut fade, and loads "Escena 1" once salir is raised.
/// </summary>
public class Video : MonoBehaviour
{
    private Renderer r;
    private MovieTexture m;
    private AudioSource A;
    void Start()
    {
        
        r = GetComponent<Renderer>();
        // The material's main texture must be a MovieTexture for this cast.
        m = (MovieTexture)r.material.mainTexture;
        A = GetComponent<AudioSource>();
        m.Play();
        A.Play();
        
    }

    // Update is called once per frame
    void Update()
    {

        if (!m.isPlaying || Input.GetButtonDown("energy1") || Input.GetButtonDown("energy2"))
            GameObject.Find("FadeOut").GetComponent<Fadeout>().apagar = true;
        if (GameObject.Find("FadeOut").GetComponent<Fadeout>().salir)
            SceneManager.LoadScene("Escena 1");

    }
}
