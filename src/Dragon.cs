using UnityEngine;

/// <summary>
/// A dragon ride, green or black. The road pick-up sets how long the ride lasts as Duration, which
/// is the distance the ride covers before the dragon puts the player down.
/// </summary>
public abstract class Dragon : MonoBehaviour
{
	public int Distance = 1000;

	public float Duration
	{
		get { return Distance; }
		set { Distance = (int)value; }
	}

	public abstract void ResetDragon();
}
