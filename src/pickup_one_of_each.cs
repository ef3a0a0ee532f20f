using UnityEngine;
/// <summary>
/// Has no behaviour; it does not report to the quest manager.
/// </summary>
public class pickup_one_of_each : MonoBehaviour
{

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
		
	}


}
