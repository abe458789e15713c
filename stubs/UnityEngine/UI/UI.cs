// Stand-ins for the engine's UI components and events: plain state that the scripts read and write.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour { }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene { public string name; }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour { public string text = string.Empty; }
    public class Image : Behaviour { public Sprite sprite; public bool raycastTarget = true; }
    public class Button : Behaviour { public Events.UnityEvent onClick = new Events.UnityEvent(); public bool interactable = true; }
    public class InputField : Behaviour { public string text = string.Empty; }
    public class Toggle : Behaviour { public bool isOn; }
    /// <summary>
    /// The value is never clamped here, unlike Unity, which keeps it between the slider's minimum
    /// and maximum.
    /// </summary>
    public class Slider : Behaviour { public float value; }
    public class ScrollRect : Behaviour { public float verticalNormalizedPosition = 1; }
}
