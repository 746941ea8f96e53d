/*
 * Enlarges the joystick and swaps its handle to tex1 when a drag starts, then shrinks it back with
 * tex2 when the drag ends. Handlers attach in OnEnable and detach in OnDisable, so a disabled
 * object stops reacting.
 */
using UnityEngine;

public class OnEasyTouchDrag : MonoBehaviour {
	public Texture2D tex1,tex2; 
	private Vector2 lastPosition;

	void OnEnable()
	{
		EasyJoystick.On_JoystickMoveStart += OnJoystickMove;
		EasyJoystick.On_JoystickMoveEnd += OnJoystickMoveEnd;
    }
   
    void OnDisable()
	{
        EasyJoystick.On_JoystickMoveStart -= OnJoystickMove;
        EasyJoystick.On_JoystickMoveEnd -= OnJoystickMoveEnd;
    }
 
    /// <summary>
    /// The events are static, so this changes whichever joystick raised the event, read from
    /// move.joystick.
    /// </summary>
    void OnJoystickMove(MovingJoystick move)
    {
        move.joystick.TouchSize = 50f;
        move.joystick.ZoneRadius = 90f;
        move.joystick.handleTex = tex1;
    }

    void OnJoystickMoveEnd(MovingJoystick move)
    {
        move.joystick.TouchSize = 30f;
        move.joystick.ZoneRadius = 80f;
        move.joystick.handleTex = tex2;
    }
}
