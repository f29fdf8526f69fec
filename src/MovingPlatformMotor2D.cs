/*
 * Moves a platform in one of two ways. A set velocity is integrated on every physics step. A
 * direct position assignment moves it at once. Either way the prior position is recorded in
 * previousPosition.
 */
using UnityEngine;
using System;

public class MovingPlatformMotor2D : MonoBehaviour
{
    public Action<PlatformerMotor2D> onPlatformerMotorContact;

    bool _velocitySet;
    Vector2 _velocity;
    public Vector2 velocity
    {
        get { return _velocity; }
        set
        {
            // Setting velocity arms FixedUpdate to keep moving the platform.
            _velocitySet = true;
            _velocity = value;
        }
    }

    public Vector2 position
    {
        get { return transform.position; }
        set
        {
            previousPosition = transform.position;
            transform.position = value;
            // Clearing the flag after zeroing velocity stops FixedUpdate until a velocity is set
            // again.
            velocity = Vector2.zero;
            _velocitySet = false;
        }
    }

    public Vector2 previousPosition { get; private set; }


    void FixedUpdate()
    {
        if (_velocitySet)
        {
            previousPosition = transform.position;
            transform.position += (Vector3)velocity * Time.fixedDeltaTime;
        }
    }
}
