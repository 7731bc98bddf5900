// Stand-in for the Unity engine: the UI components that src/ uses.
using System;

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = "";
        public int fontSize = 14;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Button : Behaviour
    {
        /// <summary>
        /// Only adds and invokes listeners, unlike Unity's UnityEvent, which also removes them.
        /// </summary>
        public class ButtonClickedEvent
        {
            private Action listeners;

            public void AddListener(Action call) { listeners += call; }
            public void Invoke() { listeners?.Invoke(); }
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
