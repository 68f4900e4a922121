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
        // Runs every frame while the ship has energy, so the clip restarts each frame rather than
        // playing through.
        if (Nave.totalEnergy > 0)
            MusicSource.Play();
    }
}
