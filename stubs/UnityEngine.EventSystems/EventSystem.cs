// Stand-in for UnityEngine.EventSystems: UIBehaviour, the pointer and drag handler interfaces, and an
// EventSystem whose Click(GameObject) delivers a player's tap the way the input module does.
using System;
using System.Linq;
using UnityEngine.UI;

namespace UnityEngine.EventSystems
{
    public abstract class UIBehaviour : MonoBehaviour
    {
        protected virtual void OnEnable() { }
        protected virtual void OnDisable() { }
        protected virtual void OnRectTransformDimensionsChange() { }
    }

    public class PointerEventData
    {
        /// <summary>The pointer's movement since the last event, in screen pixels.</summary>
        public Vector2 delta { get; set; }
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }

    public class EventSystem : UIBehaviour
    {
        /// <summary>A player's tap on the object: pointer down goes to the first object from it upwards
        /// that handles it, pointer up to that same object, and click to it when it is also the first
        /// click handler (a Button there runs onClick). False, and nothing is sent, when the object is
        /// not in the scene and active, or a disabled Canvas or GraphicRaycaster, or a CanvasGroup that
        /// does not block raycasts, stands on it or above it.</summary>
        public static bool Click(GameObject go)
        {
            if (!Reaches(go)) return false;
            var data = new PointerEventData();
            GameObject pressed = Receiver<IPointerDownHandler>(go);
            Send<IPointerDownHandler>(pressed, h => h.OnPointerDown(data));
            pressed = pressed ?? Receiver<IPointerClickHandler>(go);
            Send<IPointerUpHandler>(pressed, h => h.OnPointerUp(data));
            if (pressed != null && pressed == Receiver<IPointerClickHandler>(go)) Send<IPointerClickHandler>(pressed, h => h.OnPointerClick(data));
            return true;
        }

        private static bool Reaches(GameObject go)
        {
            if (go == null || !go.InScene || !go.activeInHierarchy) return false;
            for (Transform t = go.transform; t != null; t = t.parent)
                foreach (Behaviour b in t.GetComponents<Behaviour>())
                {
                    if ((b is Canvas || b is GraphicRaycaster) && !b.enabled) return false;
                    if (b is CanvasGroup g && g.enabled && !g.blocksRaycasts) return false;
                }
            return true;
        }

        private static T[] Handlers<T>(GameObject go) => go.GetComponents<T>().Where(h => !(h is Behaviour b) || b.isActiveAndEnabled).ToArray();

        private static GameObject Receiver<T>(GameObject go)
        {
            for (Transform t = go.transform; t != null; t = t.parent)
                if (Handlers<T>(t.gameObject).Length > 0) return t.gameObject;
            return null;
        }

        // Like the engine, a handler's exception is logged and the rest still run.
        private static void Send<T>(GameObject target, Action<T> call)
        {
            if (target == null) return;
            foreach (T handler in Handlers<T>(target))
            {
                try { call(handler); }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    if (EngineLoop.ThrowExceptions) throw;
                }
            }
        }
    }
}
