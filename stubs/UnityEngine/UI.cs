// Stand-in for UnityEngine.UI: each control holds the values the scripts set and read; nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public partial class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction a) { listeners.Add(a); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { foreach (UnityAction a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.UI
{
    public partial class Graphic : MonoBehaviour { public Color color = Color.white; }
    public partial class Text : Graphic
    {
        public virtual string text { get; set; } = "";
        public int fontSize = 14;
    }
    public partial class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public partial class Selectable : MonoBehaviour { public bool interactable = true; }
    /// <summary>onClick runs its listeners when the host presses the button (Press), only while it is interactable.</summary>
    public partial class Button : Selectable
    {
        public class ButtonClickedEvent : Events.UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
        public void Press() { if (interactable && isActiveAndEnabled) onClick.Invoke(); }
    }
    public partial class Toggle : Selectable { public bool isOn; }
    public partial class Slider : Selectable { public float value, minValue = -80f, maxValue = 0f; }
    public partial class Scrollbar : Selectable { public float value = 1f; }
    public partial class ScrollRect : MonoBehaviour { public Scrollbar verticalScrollbar; public RectTransform content; }
    public partial class InputField : Selectable { public string text = ""; }
    public partial class GridLayoutGroup : MonoBehaviour { public Vector2 cellSize = new Vector2(100, 100); }
    public partial class ContentSizeFitter : MonoBehaviour
    {
        public enum FitMode { Unconstrained, MinSize, PreferredSize }
        public FitMode horizontalFit, verticalFit;
    }
    public partial class Canvas : Behaviour
    {
        public static void ForceUpdateCanvases() { }
    }
}
