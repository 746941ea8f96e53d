/*
 * Plain mutable record of one touch's state, grouping its identity, position history, gesture
 * measurements, and what it picked under which camera. It has no methods.
 */
using UnityEngine;
using DG.Tweening;

public class Finger
{
    public int fingerId;
    public int tapCount;
    public Vector2 startPosition;
    public Vector2 lastPosition;
    public Vector2 deltaPosition;
    public Vector2 pinch;
    public Vector2 twist;
    public int swipe;
    public float swipeLength;
    public TouchPhase phase;
    public EasyTouch.GestureType gesture;
    public GameObject pickedObject;
    public Camera pickedCamera;
    public bool isGuiCamera;
}
