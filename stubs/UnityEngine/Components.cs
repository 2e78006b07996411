// Stand-in for Unity's device and renderer components: they keep the state the scripts set and
// read (sprite, colour, clip, playing, forces) and draw, sound or simulate nothing.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        /// <summary>The clip last started, for the host and the tests.</summary>
        public AudioClip lastPlayed { get; private set; }

        public void Play() { isPlaying = true; lastPlayed = clip; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
        public void PlayOneShot(AudioClip c) { lastPlayed = c; }
    }

    public class Animator : Behaviour
    {
        public string state { get; private set; }
        public void Play(string stateName) { state = stateName; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; } = true;
        public void Stop() { isPlaying = false; }
    }

    public enum ForceMode2D { Force, Impulse }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public void AddForce(Vector2 force, ForceMode2D mode) { velocity = velocity + force; }
    }
}
