/*
 * Loops an animation clip and each frame copies the camera's rotation, then turns 270 degrees
 * about its own x axis.
 */
using UnityEngine;

public class MagEffect : MonoBehaviour {
    public Animation mageff;
    public AnimationClip magefff;
    public Camera cam;

    void Awake() {
        mageff = GetComponent<Animation>();
        magefff.wrapMode = WrapMode.Loop;
        mageff.Play(magefff.name);
    }

    void Update () {
    transform.rotation = cam.transform.rotation;
    transform.Rotate(Vector3.right*270);
    }
}
