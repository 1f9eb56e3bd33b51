// STAND-IN for Unity's assets and players of art and sound: Sprite, AudioClip and animator
// controllers are blank placeholders; SpriteRenderer, Animator and AudioSource keep what was set or
// played so the host can show it; Camera maps the screen one to one onto the world.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class AudioClip : Object { }

    public class RuntimeAnimatorController : Object { }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public Color color = Color.white;
        internal bool visible;
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        public List<string> triggers { get; } = new List<string>();

        public void SetTrigger(string name) => triggers.Add(name);
        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out var value) && value;
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool isPlaying { get; private set; }
        public List<AudioClip> played { get; } = new List<AudioClip>();

        public void PlayOneShot(AudioClip clip) => played.Add(clip);
        public void Stop() => isPlaying = false;

        public void Play()
        {
            isPlaying = true;
            played.Add(clip);
        }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect = 16f / 9;
        public static Camera main => FindObjectOfType<Camera>();
        public Vector3 ScreenToWorldPoint(Vector3 position) => position;
    }
}
