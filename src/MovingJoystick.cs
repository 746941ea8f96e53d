using UnityEngine;

/// <summary>
/// Joystick information
/// </summary>
public class MovingJoystick
{
    /// <summary>
    /// name of the joystick
    /// </summary>
    public string name;
 
   /// <summary>
   /// axis [-1,1]
   /// </summary>
    public Vector2 axis;

    /// <summary>
    /// raw axis
    /// </summary>
    public Vector2 rawAxis;
   
    /// <summary>
    /// joystick
    /// </summary>
    public EasyJoystick joystick;

    /// <summary>
    /// return the angle of the joystick direction
    /// </summary>
    public float Axis2Angle(bool inDegree = true)
    {
        float angle = Mathf.Atan2(axis.x, axis.y);
        if (inDegree)
            return angle * Mathf.Rad2Deg;
        else
            return angle;
    }
}
