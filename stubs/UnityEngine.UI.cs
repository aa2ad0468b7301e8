// Stand-in for Unity's UnityEngine.UI (Button, Text, Image, ScrollRect, LayoutElement,
// AspectRatioFitter, HorizontalLayoutGroup), UnityEngine.Events (UnityAction, UnityEvent) and UnityEngine.CanvasGroup.
// They hold the values the game sets; only ScrollRect and HorizontalLayoutGroup compute anything (see below).
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }

        /// <summary>Calls each listener; an exception is printed and counted (Player.ExceptionCount), the rest still run.</summary>
        public void Invoke()
        {
            foreach (UnityAction listener in listeners.ToArray())
                Player.Call(() => listener());
        }
    }
}

namespace UnityEngine
{
    public class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
    }
}

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        /// <summary>While false, clicks are ignored.</summary>
        public bool interactable = true;

        public UnityEvent onClick { get; } = new UnityEvent();
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public Color color = new Color(50f / 255f, 50f / 255f, 50f / 255f, 1f);
        public int resizeTextMinSize = 10;
        public int resizeTextMaxSize = 40;
    }

    public class Image : MonoBehaviour
    {
        public Color color = Color.white;
        public Sprite sprite;
        public Sprite overrideSprite;
    }

    public class LayoutElement : MonoBehaviour
    {
        public float minWidth = -1f, preferredWidth = -1f, minHeight = -1f, preferredHeight = -1f;
    }

    /// <summary>Holds its settings only; it does not resize anything.</summary>
    public class AspectRatioFitter : MonoBehaviour
    {
        public enum AspectMode { None, WidthControlsHeight, HeightControlsWidth }

        public AspectMode aspectMode;
        public float aspectRatio = 1f;
    }

    /// <summary>
    /// Follows content: horizontalNormalizedPosition = -content.localPosition.x / (content width - own width),
    /// 0 when that width is not positive; setting it moves content.localPosition.x.
    /// </summary>
    public class ScrollRect : MonoBehaviour
    {
        public RectTransform content;

        float ScrollWidth { get { return content.rect.width - ((RectTransform)gameObject.transform).rect.width; } }

        public float horizontalNormalizedPosition
        {
            get { float w = ScrollWidth; return w <= 0f ? 0f : -content.localPosition.x / w; }
            set
            {
                float w = ScrollWidth;
                content.localPosition = new Vector3(w <= 0f ? 0f : -value * w, content.localPosition.y, content.localPosition.z);
            }
        }
    }

    /// <summary>
    /// Each frame (in its Update) places its object's active children side by side: child i among them gets
    /// localPosition.x = i * (own rect width / number of active children).
    /// </summary>
    public class HorizontalLayoutGroup : MonoBehaviour
    {
        void Update()
        {
            RectTransform own = (RectTransform)gameObject.transform;
            List<Transform> active = own.children.Where(c => c.gameObject.activeSelf).ToList();
            if (active.Count == 0) return;
            float width = own.rect.width / active.Count;
            for (int i = 0; i < active.Count; i++)
                active[i].localPosition = new Vector3(i * width, active[i].localPosition.y, active[i].localPosition.z);
        }
    }
}
