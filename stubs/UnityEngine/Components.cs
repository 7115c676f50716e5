// Stand-in for the Unity engine: the built-in components that the scripts use. Not Unity's code;
// nothing is drawn or heard, the components keep the state that the scripts set and read.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class SpriteRenderer : Component
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Pause() => isPlaying = false;
    }

    public class Animator : Behaviour
    {
        Dictionary<string, float> floats = new Dictionary<string, float>();

        public float GetFloat(string name) => floats.TryGetValue(name, out var value) ? value : 0f;
        public void SetFloat(string name, float value) => floats[name] = value;

        /// <summary>No state machine here: the clips a trigger would start are not part of the project.</summary>
        public void SetTrigger(string name) { }

        internal override void Remap(Func<Object, Object> map)
        {
            floats = new Dictionary<string, float>(floats);
            base.Remap(map);
        }
    }

    public class Camera : Behaviour { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera { get; set; }
    }

    public class CanvasGroup : Behaviour
    {
        public float alpha { get; set; } = 1f;
    }
}
