using UnityEngine;

/// <summary>
/// Base of the motors: whoever drives the character sets where it should move and face, and the
/// motor (MyMoter) turns that into forces.
/// </summary>
public class MoveMentMoter : MonoBehaviour {
	[HideInInspector]public Vector3 movementDirection;
	[HideInInspector]public Vector3 facingDirection;
}
