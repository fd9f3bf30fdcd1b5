// Stand-in for the Unity engine's UI (UnityEngine.UI, Events, EventSystems) and TextMesh Pro's text components.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> calls = new List<UnityAction>();
        public void AddListener(UnityAction call) => calls.Add(call);
        /// <summary>What the event system does when the button is clicked.</summary>
        public void Invoke() { foreach (var c in calls.ToArray()) c(); }
    }
}

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour { }

    public class EventTrigger : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public abstract class Graphic : UIBehaviour
    {
        internal static readonly Dictionary<CanvasRenderer, (float from, float to, float duration, float elapsed)> fading = new Dictionary<CanvasRenderer, (float, float, float, float)>();
        Material _material;
        public Color color { get; set; } = Color.white;
        public Material material => _material ?? (_material = new Material());
        public CanvasRenderer canvasRenderer => GetComponent<CanvasRenderer>();

        /// <summary>
        /// ignoreTimeScale is ignored in this stub, where fades advance only when Tick is called;
        /// in Unity it chooses whether the fade runs on unscaled time.
        /// </summary>
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            var cr = canvasRenderer;
            if (duration <= 0) { fading.Remove(cr); cr.alpha = alpha; }
            else fading[cr] = (cr.alpha, alpha, duration, 0);
        }

        internal static void Tick(float dt)
        {
            foreach (var cr in new List<CanvasRenderer>(fading.Keys))
            {
                var f = fading[cr];
                f.elapsed += dt;
                cr.alpha = f.from + (f.to - f.from) * System.Math.Min(1f, f.elapsed / f.duration);
                if (f.elapsed >= f.duration || !cr) fading.Remove(cr); else fading[cr] = f;
            }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
        public Sprite overrideSprite { get; set; }
        public bool preserveAspect { get; set; }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
    }

    public class Selectable : UIBehaviour
    {
        public Image image => GetComponent<Image>();
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick { get; private set; } = new ButtonClickedEvent();

        // Listeners added from code belong to one button: a copy starts with none of them.
        internal override Component CloneFor(GameObject owner)
        {
            var b = (Button)base.CloneFor(owner);
            b.onClick = new ButtonClickedEvent();
            return b;
        }
    }

    public class Mask : UIBehaviour { }
    public class ScrollRect : UIBehaviour { }
    public class VerticalLayoutGroup : UIBehaviour { }
}

namespace TMPro
{
    public enum TextAlignmentOptions { Center = 514 }

    public abstract class TMP_Text : UnityEngine.UI.Graphic
    {
        public TextAlignmentOptions alignment { get; set; }
        public float fontSize { get; set; }
        public string text { get; set; }
    }

    public class TextMeshPro : TMP_Text { }
}
