using UnityEngine;

/// <summary>
/// The runner's jump: StartJump rises by jumpHeight and gravity brings the character back down to
/// the road it runs on (the runner's current waypoint), where it stays until the next jump. Nothing
/// jumps while isControllable is off.
/// </summary>
public class ThirdPersonController : MonoBehaviour {
	public float jumpHeight = 0.5f;
	public float gravity = 6.5f;
	public bool isControllable = true;

	private bool jumping;
	private float verticalSpeed;

	public void StartJump()
	{
		if (!isControllable || jumping)
		{
			return;
		}
		jumping = true;
		// The take-off speed that reaches jumpHeight under this gravity.
		verticalSpeed = Mathf.Sqrt(2f * jumpHeight * gravity);
	}

	void Update()
	{
		float ground = Ground();
		Vector3 pos = transform.position;
		if (!jumping && pos.y <= ground)
		{
			verticalSpeed = 0f;
			pos.y = ground;
			transform.position = pos;
			return;
		}
		verticalSpeed -= gravity * Time.deltaTime;
		pos.y += verticalSpeed * Time.deltaTime;
		if (pos.y <= ground && verticalSpeed <= 0f)
		{
			pos.y = ground;
			verticalSpeed = 0f;
			jumping = false;
		}
		transform.position = pos;
	}

	/// <summary>
	/// The height of the road under the runner, or the character's own height off the road.
	/// </summary>
	float Ground()
	{
		PlayerRunner runner = transform.parent != null ? transform.parent.GetComponent<PlayerRunner>() : null;
		Transform road = runner != null ? runner.GetCurrentWayPoint() : null;
		return road != null ? road.position.y : transform.position.y;
	}

	public bool IsJumping()
	{
		return jumping;
	}

	public bool IsGrounded()
	{
		return !jumping && transform.position.y <= Ground();
	}
}
