using UnityEngine;

public class hidewatertriger : MonoBehaviour {
	public GameObject water;
	
	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "Player")
		{
			// Found by tag on each entry, over the inspector value; once hidden it is no longer
			// found, and the one found before is kept.
			water = GameObject.FindGameObjectWithTag("Water") ?? water;
			water.SetActive(false);
		}	
	}
}
