// Stand-in for the Unity engine's UI module (UnityEngine.UI). Not Unity's code; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = new Color(1f, 1f, 1f, 1f);
        public RectTransform rectTransform => GetComponent<RectTransform>();
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
    }

    public class InputField : Selectable
    {
        public string text { get; set; } = "";
    }

    public class Button : Selectable
    {
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            List<Action> calls = new List<Action>();

            public void AddListener(Action call) => calls.Add(call);
            public void Invoke() => calls.ToList().ForEach(call => call());

            // A call on an object of the copied tree goes to its copy, as Unity does with the
            // calls set in the editor.
            internal ButtonClickedEvent Copy(Func<Object, Object> map) => new ButtonClickedEvent
            {
                calls = calls.Select(c => c.Target is Object target
                    ? (Action)Delegate.CreateDelegate(typeof(Action), map(target), c.Method)
                    : c).ToList()
            };
        }

        internal override void Remap(Func<Object, Object> map)
        {
            onClick = onClick.Copy(map);
            base.Remap(map);
        }
    }
}
