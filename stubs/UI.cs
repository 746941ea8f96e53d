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

    public class BaseEventData
    {
        protected readonly EventSystem m_EventSystem;
        public BaseEventData(EventSystem eventSystem) { m_EventSystem = eventSystem; }
    }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position;
        public PointerEventData(EventSystem eventSystem) : base(eventSystem) { }
    }

    public struct RaycastResult
    {
        public GameObject gameObject;
        public BaseRaycaster module;
        public int depth;
        public Vector2 screenPosition;
        public bool isValid => module != null && gameObject != null;
    }

    public abstract class UIBehaviour : MonoBehaviour { }

    public abstract class BaseRaycaster : UIBehaviour
    {
        public abstract void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList);
    }

    public class EventSystem : UIBehaviour
    {
        internal static EventSystem currentField;
        public static EventSystem current
        {
            get => Alive(currentField) && currentField.isActiveAndEnabled ? currentField : Engine.FindAll(typeof(EventSystem)).Cast<EventSystem>().FirstOrDefault(e => e.enabled);
            set => currentField = value;
        }

        public void RaycastAll(PointerEventData eventData, List<RaycastResult> raycastResults)
        {
            raycastResults.Clear();
            foreach (var r in Engine.FindAll(typeof(BaseRaycaster)).Cast<BaseRaycaster>().Where(r => r.enabled).ToArray())
                r.Raycast(eventData, raycastResults);
            raycastResults.Sort((a, b) => b.depth.CompareTo(a.depth));
        }
    }
}

namespace UnityEngine.UI
{
    using UnityEngine.EventSystems;

    [RequireComponent(typeof(RectTransform))]
    public class Graphic : UIBehaviour
    {
        Color colorField = Color.white;
        public virtual Color color { get => colorField; set => colorField = value; }
        public bool raycastTarget = true;
        public RectTransform rectTransform => transform as RectTransform;
    }

    public class MaskableGraphic : Graphic { }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
        float fillAmountField = 1;
        public float fillAmount { get => fillAmountField; set => fillAmountField = Mathf.Clamp01(value); }
        public virtual bool IsRaycastLocationValid(Vector2 screenPoint, Camera eventCamera) => true;
    }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Selectable : UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float minValue, maxValue = 1;
        float valueField;
        public float value
        {
            get => valueField;
            set => valueField = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class Canvas : Behaviour { }

    // Hits every raycast-target graphic under its canvas whose screen rectangle (position ± size/2) holds the point.
    [RequireComponent(typeof(Canvas))]
    public class GraphicRaycaster : BaseRaycaster
    {
        public override void Raycast(PointerEventData eventData, List<RaycastResult> resultAppendList)
        {
            if (!isActiveAndEnabled) return;
            int order = 0;
            void Walk(Transform t)
            {
                if (!t.go.activeInHierarchy) return;
                foreach (var g in t.go.comps.OfType<Graphic>())
                {
                    order++;
                    if (!g.enabled || !g.raycastTarget || !(t is RectTransform rt) || !rt.ScreenRect().Contains(eventData.position)) continue;
                    if (g is Image img && !img.IsRaycastLocationValid(eventData.position, null)) continue;
                    resultAppendList.Add(new RaycastResult { gameObject = t.go, module = this, depth = order, screenPosition = eventData.position });
                }
                foreach (var ch in t.children.ToArray()) Walk(ch);
            }
            Walk(transform);
        }
    }
}
