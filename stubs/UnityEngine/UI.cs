// Stand-in for UnityEngine.UI: each control holds the values the scripts set and read; nothing is drawn.
namespace UnityEngine.UI
{
    public partial class Graphic : MonoBehaviour { public Color color = Color.white; }
    public partial class Text : Graphic
    {
        public virtual string text { get; set; } = "";
    }
    public partial class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }
    public partial class Selectable : MonoBehaviour { public bool interactable = true; }
    public partial class Button : Selectable { }
    public partial class Toggle : Selectable { public bool isOn; }
    public partial class Slider : Selectable { public float value; }
    public partial class Scrollbar : Selectable { public float value = 1f; }
    public partial class ScrollRect : MonoBehaviour { public Scrollbar verticalScrollbar; }
    public partial class InputField : Selectable { public string text = ""; }
    public partial class GridLayoutGroup : MonoBehaviour { public Vector2 cellSize = new Vector2(100, 100); }
    public partial class ContentSizeFitter : MonoBehaviour
    {
        public enum FitMode { Unconstrained, PreferredSize }
        public FitMode horizontalFit;
    }
    public partial class Canvas : Behaviour
    {
        /// <summary>
        /// Empty here, as nothing is laid out; Unity recomputes canvas layouts in this call.
        /// </summary>
        public static void ForceUpdateCanvases() { }
    }
}
