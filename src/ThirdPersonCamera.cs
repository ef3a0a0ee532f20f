using UnityEngine;

/// <summary>
/// Keeps the camera behind and above the runner, turning after it with angularSmoothLag (at most
/// angularMaxSpeed degrees a second) and rising or falling with heightSmoothLag. On lava the
/// camera follows the road rather than the runner's lane hops.
/// </summary>
public class ThirdPersonCamera : MonoBehaviour {
	public Transform cameraTransform;
	public float distance = 1.5f;
	public float height = 0.7f;
	public float angularSmoothLag = 0.3f;
	public float angularMaxSpeed = 90f;
	public float heightSmoothLag = 0.3f;
	[HideInInspector]
	public bool lava;

	void Awake()
	{
		if (cameraTransform == null && Camera.main != null)
		{
			cameraTransform = Camera.main.transform;
		}
	}

	Transform Target()
	{
		return lava && transform.parent != null ? transform.parent : transform;
	}

	void LateUpdate()
	{
		if (cameraTransform == null)
		{
			return;
		}
		Transform target = Target();
		float current = cameraTransform.eulerAngles.y;
		float wanted = target.eulerAngles.y;
		float gap = Mathf.Repeat(wanted - current + 180f, 360f) - 180f;
		float turn = angularSmoothLag > 0f ? gap * Mathf.Clamp01(Time.deltaTime / angularSmoothLag) : gap;
		float maxTurn = angularMaxSpeed * Time.deltaTime;
		turn = Mathf.Clamp(turn, -maxTurn, maxTurn);
		float wantedHeight = target.position.y + height;
		float y = cameraTransform.position.y;
		y += heightSmoothLag > 0f ? (wantedHeight - y) * Mathf.Clamp01(Time.deltaTime / heightSmoothLag) : wantedHeight - y;
		Place(target, current + turn, y);
	}

	/// <summary>
	/// Puts the camera straight behind the runner, turned by angle degrees about it.
	/// </summary>
	public void reset(float angle)
	{
		if (cameraTransform == null)
		{
			return;
		}
		Transform target = Target();
		Place(target, target.eulerAngles.y + angle, target.position.y + height);
	}

	void Place(Transform target, float yaw, float y)
	{
		Vector3 pos = target.position - Quaternion.Euler(0f, yaw, 0f) * Vector3.forward * distance;
		pos.y = y;
		cameraTransform.position = pos;
		cameraTransform.LookAt(target.position + Vector3.up * height * 0.5f);
	}
}
