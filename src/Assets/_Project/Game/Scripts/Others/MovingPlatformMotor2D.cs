using System;
using UnityEngine;

public class MovingPlatformMotor2D : MonoBehaviour {

	bool _velocitySet = false;
	Vector2 _velocity;
	//Creo un evento
			//	Este evento le va a pasar como parametro el platformer motor 2d
	public Action<PlatformerMotor2D> onPlatformerMotorContact;

	/// <summary>
	/// Assigning velocity, even zero, makes FixedUpdate move the platform every physics step.
	/// </summary>
	public Vector2 velocity {
		get {
			return _velocity;
		}
		set {
			_velocitySet = true;
			_velocity = value;
		}
	}

	public Vector2 position {
		get {
			return transform.position;
		}
		set {
			// A direct position set stores the old position, clears velocity and stops FixedUpdate
			// movement until velocity is assigned again.
			previousPosition = transform.position;

			transform.position = value;

			velocity = Vector2.zero;
			_velocitySet = false;
		}
	}

	public Vector2 previousPosition { get; private set; }

	void FixedUpdate() {
		if (_velocitySet) {
			//We have to set the Transform's position instead of the Rigidbody
			//2D's position because the physics don't get calculated in the
			//FixedUpdate anymore. Meaning we have to manually move the platform
			//and any sliding objects.

			previousPosition = transform.position;

			transform.position += ((Vector3) velocity) * Time.fixedDeltaTime;
		}
	}
}
