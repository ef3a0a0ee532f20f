/*
 * Each frame turns the parent, then itself, toward the camera levelled to this object's height.
 */
using UnityEngine;

public class MyBillBoard : MonoBehaviour
{
    public Transform camT;
    Quaternion direction = new Quaternion();

    void Start()
    {

    }

    void Update()
    {
		Vector3 Mypos=camT.position;
		Mypos.y=transform.position.y;
		transform.parent.LookAt(Mypos);
		transform.LookAt(Mypos);


    }



}
