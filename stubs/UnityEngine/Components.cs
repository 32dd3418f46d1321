// Stand-in for the Unity engine's components that the game scripts use (AudioSource, CanvasGroup,
// Canvas, Sprite and the UI's Text, Image, Slider, Button with its UnityEvent). Each tells the renderer
// stand-in what it shows.
namespace UnityEngine
{
    public class AudioSource : Component
    {
        public float volume = 1f;
        public int PlayCount { get; private set; }
        public void Play() => PlayCount++;
        internal override string Show() => $"AudioSource volume={volume:0.##} plays={PlayCount}";
    }

    public class CanvasGroup : Component
    {
        public float alpha = 1f;
        public bool interactable = true, blocksRaycasts = true;
        internal override string Show() => $"CanvasGroup alpha={alpha:0.##} interactable={interactable} blocksRaycasts={blocksRaycasts}";
    }

    public class Canvas : Component { }

    public class Sprite : Object { }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text = "";
        internal override string Show() => $"Text \"{text}\"";
    }

    public class Image : Component
    {
        public Sprite sprite;
        internal override string Show() => "Image sprite=" + (sprite ? sprite.name : "none");
    }

    public class Slider : Component
    {
        public float value;
        internal override string Show() => $"Slider value={value}";
    }

    public class Button : Component
    {
        public UnityEvent onClick = new();
    }

    public class UnityEvent
    {
        private System.Action calls;
        public void AddListener(System.Action call) => calls += call;
        public void Invoke() => calls?.Invoke();
    }
}
