// A plain stand-in of the Unity engine, so that the game's scripts run here: the parts with no logic
// of their own here (sound, animation, art, physics bodies, UI). Each keeps what it was last told.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Rigidbody2D : Component { }

    /// <summary>A box of the given size around the object's position.</summary>
    public class Collider2D : Behaviour
    {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Animator : Behaviour
    {
        /// <summary>Every trigger and bool set, in order.</summary>
        public readonly List<string> history = new List<string>();
        /// <summary>Stands in for the animation clips: the object that a trigger shows.</summary>
        public readonly Dictionary<string, GameObject> shows = new Dictionary<string, GameObject>();
        public void SetBool(string name, bool value) => history.Add(name + "=" + value);
        public void SetTrigger(string name)
        {
            history.Add(name);
            if (shows.TryGetValue(name, out var g)) g.SetActive(true);
        }
    }

    public class AudioSource : Behaviour
    {
        public bool isPlaying;
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }
}

namespace UnityEngine.Audio
{
    public class AudioMixer : Object
    {
        public readonly Dictionary<string, float> values = new Dictionary<string, float>();
        public bool SetFloat(string name, float value) { values[name] = value; return true; }
    }

    public class AudioMixerGroup : Object
    {
        public AudioMixer audioMixer = new AudioMixer();
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        UnityAction calls;
        public void AddListener(UnityAction call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Graphic : MonoBehaviour
    {
        public Color color;
    }

    public class Text : Graphic
    {
        public string text;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
    }

    public class Slider : Selectable
    {
        public float value;
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
