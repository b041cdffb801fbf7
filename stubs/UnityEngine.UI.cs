// Stand-in for Unity's UI (UnityEngine.UI, UnityEngine.Events): the members these scripts call.
using System;

namespace UnityEngine.Events
{
    public class UnityEvent
    {
        Action calls;

        public void AddListener(Action call) => calls += call;
        public void RemoveAllListeners() => calls = null;
        public void Invoke() => calls?.Invoke();
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : MonoBehaviour
    {
        string shown = "";

        // As in Unity, a text set to null shows empty.
        public string text { get => shown; set => shown = value ?? ""; }
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();

        internal override Component Clone()
        {
            Button copy = (Button)base.Clone();
            copy.onClick = new UnityEvent();
            return copy;
        }
    }

    public class InputField : MonoBehaviour
    {
        /// <summary>
        /// The selected field, as Unity's event system keeps it; typed text goes to it once activated.
        /// </summary>
        static InputField selected;

        public string text = "";
        public bool isFocused { get; private set; }

        public void Select() => selected = this;
        public void ActivateInputField() => isFocused = selected == this;
    }
}
