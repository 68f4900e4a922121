using UnityEngine;

public class Audiobola : MonoBehaviour
{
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
        // Plays the clip again each time it ends while the ship has energy.
        if (Nave.totalEnergy > 0 && !MusicSource.isPlaying)
            MusicSource.Play();
    }
}
