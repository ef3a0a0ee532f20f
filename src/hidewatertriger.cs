using UnityEngine;

public class hidewatertriger : MonoBehaviour {
	public GameObject water;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// Found by tag on each entry; the inspector value is overwritten.
			water = GameObject.FindGameObjectWithTag("Water");
			water.SetActive(false);
		}	
	}
}
