using UnityEngine;

public class AudioObject : MonoBehaviour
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
        // Looks up the parent Hamsters every frame; once muerto is set the clip plays again each
        // time it ends.
        if (GetComponentInParent<Hamsters>().muerto && !MusicSource.isPlaying)
            MusicSource.Play();
    }
}
