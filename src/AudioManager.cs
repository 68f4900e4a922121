using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public string indice;
    public AudioClip MusicClip;
    public AudioSource MusicSource;
    // Start is called before the first frame update
    void Start()
    {
        MusicSource.clip = MusicClip;
    }

    // Update is called once per frame
    void Update()
    {
        // The "Fire" axis is suffixed with indice, so each instance listens to one player's
        // button.
        if (Input.GetButtonDown("Fire" + indice))
            MusicSource.Play();
    }
}
