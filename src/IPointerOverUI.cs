/*
 * Answers whether a screen point lies over any UI element by raycasting and returning true on at
 * least one hit. One overload tests only the given canvas's GraphicRaycaster. The other two ask
 * EventSystem.current to raycast through every registered raycaster, either at the mouse position
 * or at caller-given coordinates.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using System.Collections.Generic;

/// <summary>
/// UI点击判断
/// </summary>
public class IPointerOverUI : MonoBehaviour
{
    /// <summary>
    /// A single shared object is built by the static initializer, and callers reach it through
    /// Instance.
    /// </summary>
    static IPointerOverUI instance = new IPointerOverUI();
    public static IPointerOverUI Instance {
        get { return instance; }
    }
    public bool IsPointerOverUIObject(Canvas canvas, Vector2 screenPosition)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = screenPosition;
        // Only graphics under this canvas's raycaster are tested, so UI on other canvases never
        // counts. The canvas needs a GraphicRaycaster component.
        GraphicRaycaster uiRaycaster = canvas.gameObject.GetComponent<GraphicRaycaster>();
        List<RaycastResult> results = new List<RaycastResult>();
        uiRaycaster.Raycast(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
    /// <summary>
    /// 是否点击UI
    /// </summary>
    public bool IsPointerOverUIObject()
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        eventDataCurrentPosition.position = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        List<RaycastResult> results = new List<RaycastResult>();
        // RaycastAll collects hits from every raycaster the event system knows.
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
    /// <summary>
    /// 判断摇杆
    /// </summary>
    public bool IsPointerOverUIObject(float x,float y)
    {
        PointerEventData eventDataCurrentPosition = new PointerEventData(EventSystem.current);
        // Coordinates are screen pixels, like Input.mousePosition.
        eventDataCurrentPosition.position = new Vector2(x, y);
        List<RaycastResult> results = new List<RaycastResult>();
        EventSystem.current.RaycastAll(eventDataCurrentPosition, results);
        return results.Count > 0;
    }
}
