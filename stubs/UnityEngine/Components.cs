// Stand-in for the Unity engine's components that the game scripts use: AudioSource, CanvasGroup,
// Canvas and Sprite. Each tells the renderer stand-in what it shows.
using System.Globalization;

namespace UnityEngine
{
    public class AudioSource : Component
    {
        public float volume = 1f;

        // How often Play was called: the stand-in's record of what was heard.
        public int PlayCount { get; private set; }

        public void Play() { PlayCount++; }

        internal override string Show() { return string.Format(CultureInfo.InvariantCulture, "AudioSource volume={0:0.##} plays={1}", volume, PlayCount); }
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;

        internal override string Show() { return string.Format(CultureInfo.InvariantCulture, "CanvasGroup alpha={0:0.##} interactable={1} blocksRaycasts={2}", alpha, interactable, blocksRaycasts); }
    }

    public class Canvas : Component { }

    public class Sprite : Object { }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0, T1>(T0 arg0, T1 arg1);

    public class UnityEvent
    {
        private UnityAction calls;
        public void AddListener(UnityAction call) { calls += call; }
        public void Invoke() { calls?.Invoke(); }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Component
    {
        public string text = "";
        internal override string Show() { return "Text \"" + text + "\""; }
    }

    public class Image : Component
    {
        public Sprite sprite;
        internal override string Show() { return "Image sprite=" + (sprite ? sprite.name : "none"); }
    }

    public class Slider : Component
    {
        public float value;
        internal override string Show() { return "Slider value=" + value.ToString(CultureInfo.InvariantCulture); }
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}
