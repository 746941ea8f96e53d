// Stand-in for the EasyTouch asset: the EasyJoystick component that the host's stick drives, its move events, and EasyTouch.GestureType.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityHost;

public class EasyTouch : MonoBehaviour
{
    public enum GestureType { }
}

// MovingJoystick is the game's own file (src/), which this assembly cannot name: a joystick event keeps its
// handlers (`+=` / `-=` a method taking a MovingJoystick) and builds the MovingJoystick from the handler's parameter type.
public sealed class JoystickEvent
{
    readonly List<Delegate> handlers = new();
    public static JoystickEvent operator +(JoystickEvent e, Delegate d) { e.handlers.Add(d); return e; }
    public static JoystickEvent operator -(JoystickEvent e, Delegate d) { e.handlers.Remove(d); return e; }
    internal void Clear() => handlers.Clear();

    internal void Raise(EasyJoystick joystick)
    {
        foreach (var h in handlers.ToArray())
            Engine.Safe(() =>
            {
                var move = Activator.CreateInstance(h.Method.GetParameters()[0].ParameterType);
                foreach (var (field, value) in new (string, object)[] { ("name", joystick.name), ("axis", joystick.JoystickAxis), ("rawAxis", joystick.JoystickAxis), ("joystick", joystick) })
                    move.GetType().GetField(field)?.SetValue(move, value);
                h.DynamicInvoke(move);
            }, "EasyJoystick event");
    }
}

public class EasyJoystick : MonoBehaviour
{
    public static JoystickEvent On_JoystickMoveStart = new();
    public static JoystickEvent On_JoystickMoveEnd = new();

    public Vector2 JoystickAxis;
    public float TouchSize = 30;
    public float ZoneRadius = 80;
    public Texture2D handleTex;

    internal static void ClearEvents() { On_JoystickMoveStart.Clear(); On_JoystickMoveEnd.Clear(); }

    // The host's stick: sets the axis; leaving the centre starts a move, coming back ends it.
    public void SetStick(Vector2 axis)
    {
        var was = JoystickAxis;
        JoystickAxis = axis;
        if (was == Vector2.zero && axis != Vector2.zero) On_JoystickMoveStart.Raise(this);
        if (was != Vector2.zero && axis == Vector2.zero) On_JoystickMoveEnd.Raise(this);
    }
}
