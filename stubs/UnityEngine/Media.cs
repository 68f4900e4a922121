// Stand-in for the Unity engine: no sound, picture or film is made; each part keeps what was asked of it.
namespace UnityEngine
{
    public class Animator : Component
    {
        public string lastTrigger;
        public void SetTrigger(string name) => lastTrigger = name;
    }

    public class AudioClip : Object
    {
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        public int timesPlayed;
        float end = -1;
        /// <summary>
        /// Nothing is heard: Play counts the call and treats the source as playing for the clip's
        /// length in game time.
        /// </summary>
        public void Play() => (timesPlayed, end) = (timesPlayed + 1, Time.time + clip.length);
        public bool isPlaying => Time.time < end;
    }

    public class Camera : Component
    {
        public static Camera main => System.Array.Find(FindObjectsOfType<Camera>(), c => c.tag == "MainCamera");
    }

    public class Texture : Object { }

    public class MovieTexture : Texture
    {
        public float duration;
        float end = -1;
        public void Play() => end = Time.time + duration;
        public bool isPlaying => Time.time < end;
    }

    public class Material
    {
        public Texture mainTexture;
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class MeshRenderer : Renderer { }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Color color;
        public Transform rectTransform => transform;
    }
}
