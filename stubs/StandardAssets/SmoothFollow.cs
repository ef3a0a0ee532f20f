// Stand-in for the standard asset SmoothFollow: each LateUpdate the camera eases to a point
// behind and above its target and looks at it.
using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;
    public float distance = 10f;
    public float height = 5f;
    public float heightDamping = 2f;
    public float rotationDamping = 3f;

    void LateUpdate()
    {
        if (!target) return;
        float wantedAngle = target.eulerAngles.y, wantedHeight = target.position.y + height;
        Quaternion current = Quaternion.Euler(0, transform.eulerAngles.y, 0);
        Quaternion turned = Quaternion.Slerp(current, Quaternion.Euler(0, wantedAngle, 0), rotationDamping * Time.deltaTime);
        float y = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);
        Vector3 pos = target.position - turned * Vector3.forward * distance;
        pos.y = y;
        transform.position = pos;
        transform.LookAt(target);
    }
}
