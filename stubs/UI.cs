// Stand-in for Unity's uGUI (UnityEngine.UI, UnityEngine.EventSystems): graphics, slider, button, canvas and screen-rectangle raycasts.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityHost;

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }
    public interface IPointerDownHandler : IEventSystemHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler : IEventSystemHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IPointerExitHandler : IEventSystemHandler { void OnPointerExit(PointerEventData eventData); }

    public class PointerEventData
    {
        public Vector2 position;
        /// <summary>
        /// The event system argument is ignored here. Unity's constructor keeps it as the event's
        /// owning event system.
        /// </summary>
        public PointerEventData(EventSystem eventSystem) { }
    }

    /// <summary>
    /// Carries no fields in this stub. Unity's records the hit GameObject, module, depth and
    /// distance, so here callers can only count hits.
    /// </summary>
    public struct RaycastResult { }

    public class EventSystem : MonoBehaviour
    {
        /// <summary>
        /// Read-only here. Unity's EventSystem.current also has a setter.
        /// </summary>
        public static EventSystem current => Engine.FindAll(typeof(EventSystem)).Cast<EventSystem>().FirstOrDefault(e => e.enabled);

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            // Only enabled GraphicRaycasters are asked, and the list is left unsorted. Unity
            // queries every registered raycaster, physics ones included, and sorts the results.
            foreach (var r in Engine.FindAll(typeof(UI.GraphicRaycaster)).Cast<UI.GraphicRaycaster>().Where(r => r.enabled).ToArray())
                r.Raycast(eventData, raycastResults);
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : MonoBehaviour
    {
        Color colorField = Color.white;
        public virtual Color color { get => colorField; set => colorField = value; }
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fillAmountField = 1;
        public float fillAmount { get => fillAmountField; set => fillAmountField = Mathf.Clamp01(value); }
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    /// <summary>
    /// Empty here, with no onClick event or interactable flag, unlike Unity's Button.
    /// </summary>
    public class Button : MonoBehaviour { }

    public class Slider : MonoBehaviour
    {
        float valueField;
        public float value
        {
            get => valueField;
            // Clamps to 0..1 with no minValue, maxValue or onValueChanged. Unity clamps to the
            // slider's own range and fires the event.
            set => valueField = Mathf.Clamp01(value);
        }
    }

    public class Canvas : Behaviour { }

    // Hits every enabled graphic under its canvas whose screen rectangle (position ± size/2) holds the point.
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : MonoBehaviour
    {
        public void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (!isActiveAndEnabled) return;
            void Walk(Transform t)
            {
                if (!t.go.activeInHierarchy) return;
                foreach (var g in t.go.comps.OfType<Graphic>())
                {
                    // There is no raycastTarget flag, camera or depth test here. Unity skips
                    // graphics whose raycastTarget is off and sorts hits by depth.
                    if (!g.enabled || !(t is RectTransform rt) || !rt.ScreenRect().Contains(eventData.position)) continue;
                    if (g is Image img && !img.IsRaycastLocationValid(eventData.position, null)) continue;
                    resultAppendList.Add(new RaycastResult());
                }
                foreach (var ch in t.children.ToArray()) Walk(ch);
            }
            Walk(transform);
        }
    }
}
