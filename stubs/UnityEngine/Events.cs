// A stand-in for the Unity engine's events and UI, TextMesh Pro's text and the Input System's
// actions: the command loop plays the part of the keyboard, mouse and screen.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.UI
{
    /// <summary>
    /// What the screen prints: a line of text and its colour.
    /// </summary>
    public abstract class Graphic : Component
    {
        public Color color = Color.white;
        public string text = "";
    }

    public class Text : Graphic
    {
    }

    public class Button : Component
    {
        public UnityEvent onClick = new UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.UI.Graphic
    {
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> all = new List<InputAction>();

        /// <summary>
        /// The command loop finds the action by its name.
        /// </summary>
        public InputAction(string name)
        {
            this.name = name;
            all.Add(this);
        }

        public string name { get; }

        public event Action<CallbackContext> performed;

        internal void Perform(object value) => performed?.Invoke(new CallbackContext(value));

        public struct CallbackContext
        {
            private readonly object value;

            internal CallbackContext(object value)
            {
                this.value = value;
            }

            public bool performed => true;

            public T ReadValue<T>() where T : struct => value is T read ? read : default;
        }
    }
}

namespace UnityEngine.InputSystem.UI
{
    /// <summary>
    /// Holds nothing: it lets UI.cs name the namespace.
    /// </summary>
    internal static class Namespace
    {
    }
}
