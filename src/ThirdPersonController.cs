using UnityEngine;

/// <summary>
/// The runner's jump: StartJump rises by jumpHeight and gravity brings the character back down to
/// the height it jumped from. Nothing jumps while isControllable is off.
/// </summary>
public class ThirdPersonController : MonoBehaviour {
	public float jumpHeight = 0.5f;
	public float gravity = 6.5f;
	public bool isControllable = true;

	private bool jumping;
	private float verticalSpeed;
	private float groundHeight;

	public void StartJump()
	{
		if (!isControllable || jumping)
		{
			return;
		}
		jumping = true;
		groundHeight = transform.localPosition.y;
		// The take-off speed that reaches jumpHeight under this gravity.
		verticalSpeed = Mathf.Sqrt(2f * jumpHeight * gravity);
	}

	void Update()
	{
		if (!jumping)
		{
			return;
		}
		verticalSpeed -= gravity * Time.deltaTime;
		Vector3 pos = transform.localPosition;
		pos.y += verticalSpeed * Time.deltaTime;
		if (pos.y <= groundHeight)
		{
			pos.y = groundHeight;
			jumping = false;
		}
		transform.localPosition = pos;
	}

	public bool IsJumping()
	{
		return jumping;
	}

	public bool IsGrounded()
	{
		return !jumping;
	}
}
