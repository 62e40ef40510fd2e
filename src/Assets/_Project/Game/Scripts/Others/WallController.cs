/*
 * Slides a MovingPlatformMotor2D between the position it had at Start (closed) and that position
 * plus openOffset (open). Each Update points the velocity at the target at speed, then snaps onto
 * the target once it is within one frame's step, so opening 3 units at speed 2 takes about 1.5 s.
 * Start must run before Open or Close, because it resets the target to closed.
 */
using UnityEngine;

public class WallController : MonoBehaviour
{
    public Vector2 openOffset;
    public float speed = 2f;

    private MovingPlatformMotor2D motor;
    private Vector2 closedPosition;
    private Vector2 target;

    void Start()
    {
        motor = GetComponent<MovingPlatformMotor2D>();
        closedPosition = motor.position;
        target = closedPosition;
    }

    public void Open()
    {
        target = closedPosition + openOffset;
    }

    public void Close()
    {
        target = closedPosition;
    }

    void Update()
    {
        Vector2 toTarget = target - motor.position;

        if (toTarget.magnitude <= speed * Time.deltaTime)
        {
            motor.position = target;
        }
        else
        {
            motor.velocity = toTarget.normalized * speed;
        }
    }
}
