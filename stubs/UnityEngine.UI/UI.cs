// Stand-in for UnityEngine.UI: the graphics (Text, Image) keep what the game sets, the controls (Button,
// Toggle, InputField) keep their listeners and raise their events, and the layout, effect and raycaster
// components are plain behaviours. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : UIBehaviour
    {
        public virtual Color color { get; set; } = Color.white;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public enum Type { Simple, Sliced, Tiled, Filled }
        public enum FillMethod { Horizontal, Vertical, Radial90, Radial180, Radial360 }

        private float fill = 1f;
        public Sprite sprite { get; set; }
        public Type type { get; set; }
        public int fillOrigin { get; set; }
        public FillMethod fillMethod { get; set; }
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
    }

    public class Text : Graphic
    {
        private string current = "";
        public virtual string text { get => current; set => current = value ?? ""; }
    }

    // The control takes the press itself (it only changes how it looks), so a press on it does not go
    // on to the objects above.
    public class Selectable : UIBehaviour, IPointerDownHandler, IPointerUpHandler
    {
        public bool interactable { get; set; } = true;

        // Usable by the player: active, enabled, interactable, and no CanvasGroup above turns that off.
        internal bool Usable
        {
            get
            {
                if (!isActiveAndEnabled || !interactable) return false;
                for (Transform t = transform; t != null; t = t.parent)
                    foreach (CanvasGroup g in t.GetComponents<CanvasGroup>())
                        if (g.enabled && !g.interactable) return false;
                return true;
            }
        }

        void IPointerDownHandler.OnPointerDown(PointerEventData eventData) { }
        void IPointerUpHandler.OnPointerUp(PointerEventData eventData) { }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public UnityEvent onClick { get; set; } = new UnityEvent();

        /// <summary>Taps the button as a player would (EventSystem.Click); true when onClick ran.</summary>
        public bool Press()
        {
            bool usable = Usable;
            return EventSystem.Click(gameObject) && usable;
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { if (Usable) onClick.Invoke(); }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        private bool on;
        public UnityEvent<bool> onValueChanged { get; set; } = new UnityEvent<bool>();
        public bool isOn
        {
            get => on;
            set { if (on == value) return; on = value; onValueChanged.Invoke(value); }
        }

        void IPointerClickHandler.OnPointerClick(PointerEventData eventData) { if (Usable) isOn = !isOn; }
    }

    public class InputField : Selectable
    {
        private string current = "";
        public UnityEvent<string> onValueChanged { get; set; } = new UnityEvent<string>();
        public string text
        {
            get => current;
            set { if (current == (value ?? "")) return; current = value ?? ""; onValueChanged.Invoke(current); }
        }
    }

    public class Dropdown : Selectable
    {
        public class OptionData
        {
            public OptionData(string text) { this.text = text; }
            public string text { get; set; }
        }

        public List<OptionData> options { get; set; } = new List<OptionData>();
        public int value { get; set; }
        public void ClearOptions() { options.Clear(); value = 0; }
        public void AddOptions(List<string> texts) => options.AddRange(texts.ConvertAll(t => new OptionData(t)));
    }

    public class GraphicRaycaster : UIBehaviour { }

    [RequireComponent(typeof(RectTransform))]
    public abstract class LayoutGroup : UIBehaviour { }

    public class GridLayoutGroup : LayoutGroup { }

    public class Outline : UIBehaviour { }

    public interface ILayoutController
    {
        void SetLayoutHorizontal();
        void SetLayoutVertical();
    }

    public interface ILayoutSelfController : ILayoutController { }
}
