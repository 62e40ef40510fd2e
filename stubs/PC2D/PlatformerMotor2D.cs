// Stand-in for PC2D's PlatformerMotor2D, which is not in this repository: MovingPlatformMotor2D's
// onPlatformerMotorContact names the type and nothing here calls its members, so it holds none.
using UnityEngine;

public class PlatformerMotor2D : MonoBehaviour
{
}
