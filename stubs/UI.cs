// Stand-in for Unity's UnityEngine.Events (UnityEvent, UnityAction) and UnityEngine.UI (Text, Image,
// Button). Plain holders, written for the player, not Unity.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call) { calls.Add(call); }
        public void RemoveListener(UnityAction call) { calls.RemoveAll(c => c == call); }

        // Calls the listeners as they were when it began; one whose script is destroyed is passed over.
        public void Invoke()
        {
            foreach (UnityAction call in calls.ToArray()) {
                if (call.Target is Object o && o == null) continue;
                call();
            }
        }

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.calls = new List<UnityAction>(calls);
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.Events;

    public class Text : Behaviour
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public Color color { get; set; }
    }

    public class Image : Behaviour
    {
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; }
    }

    public class Button : Behaviour
    {
        public class ButtonClickedEvent : UnityEvent { }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();
        public bool interactable { get; set; } = true;

        public void Select() { }
    }
}
