/*
 * Drives a Rigidbody from movementDirection and facingDirection on each physics step. It
 * accelerates toward the wanted walking velocity and spins about the vertical axis toward the look
 * direction.
 */
using UnityEngine;


[RequireComponent(typeof(Rigidbody))]
public class MyMoter : MoveMentMoter {
	
	bool startjump;
	
	public bool isjumpZombie;
	public float walkingSpeed = 50.0f;
	public float walkingSnappyness = 50.0f;
	public float turningSmoothing = 0.3f;
	void FixedUpdate () {
		
		
		//Walk
		Vector3 velocity = (movementDirection * walkingSpeed);
		Vector3 deltaVelocity = (velocity - rigidbody.velocity);
		if (rigidbody.useGravity)
			deltaVelocity.y = 0.0f;
		rigidbody.AddForce((deltaVelocity * walkingSnappyness), ForceMode.Acceleration);
		
		//TurnA
		Vector3 effectiveLookDirection = facingDirection;
		if (effectiveLookDirection == Vector3.zero)
			effectiveLookDirection = movementDirection;
		if (effectiveLookDirection == Vector3.zero)
			rigidbody.angularVelocity = Vector3.zero;
		else {
			float turningForce = MyMoter.AngleAroundAxis(transform.forward, effectiveLookDirection, Vector3.up);
			rigidbody.angularVelocity = (Vector3.up * turningForce) * turningSmoothing;
		}
	}
	static float AngleAroundAxis (Vector3 dirA, Vector3 dirB, Vector3 axis) {
		// Project A and B onto the plane orthogonal target axis
		dirA = dirA - Vector3.Project(dirA, axis);
		dirB = dirB - Vector3.Project(dirB, axis);
		
		// Find (positive) angle between A and B
		float angle = Vector3.Angle(dirA, dirB);
	
		// Return angle multiplied with 1 or -1
		return angle * (Vector3.Dot(axis, Vector3.Cross(dirA, dirB)) < 0 ? -1 : 1);
	}
}
