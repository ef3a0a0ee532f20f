/*
 * Holds a player's name and an Id clamped to 0 through 5 on Start.
 */
using UnityEngine;

public class PlayerInfo : MonoBehaviour {

	
	public string Name;
	public int Id=0;
	
	// Use this for initialization
	void Start ()
	
	{
		if (this.Id < 0) {
						this.Id = 0;		
		} else if (this.Id > 5) {
			this.Id = 5;		
		}

	
	}

}
