// Stands in for Unity's UI graphics (Graphic, MaskableGraphic, Text, Image): holders of what is set;
// nothing is drawn.
using UnityEngine.EventSystems;

namespace UnityEngine.EventSystems
{
    /// <summary>The base of Unity's UI components.</summary>
    public abstract class UIBehaviour : MonoBehaviour
    {
    }
}

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public Color color { get; set; } = Color.white;
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Text : MaskableGraphic
    {
        string shown = "";

        /// <summary>Null is kept as the empty string, as Unity does.</summary>
        public virtual string text
        {
            get { return shown; }
            set { shown = value ?? ""; }
        }
    }

    public class Image : MaskableGraphic
    {
        float fill = 1f;

        public Sprite sprite { get; set; }

        /// <summary>Kept within 0..1.</summary>
        public float fillAmount
        {
            get { return fill; }
            set { fill = Mathf.Clamp(value, 0f, 1f); }
        }
    }
}
