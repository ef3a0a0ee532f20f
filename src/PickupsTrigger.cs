/*
 * PowerUPs holds single-bit byte flags, from 2 through 64, that can be combined with bitwise OR.
 * When a collider on the player layer enters, PickupsTrigger flags the current power-up on
 * PowerUpMgr and detaches the item from its point.
 */
using UnityEngine;

/// <summary>
/// constants for PowerUps.
/// </summary>
public class PowerUPs 
{
	public const byte NORMAL_MODE = 1 << 1;	//	Normal
	public const byte GOD_MODE = 1 << 2;
	public const byte HEALTH_MODE = 1 << 3;
	public const byte ARMOR_MODE = 1 << 4;
	public const byte MAGNET_MODE = 1 << 5;
	public const byte NONE_MODE = 1 << 6;
}


public class PickupsTrigger : MonoBehaviour {
    const int InvisibleLayer = 16;
    const int PlayerLayer = 9;

    public PowerUpMgr mPowerMgr;
    public RandomItem item;
    void OnTriggerEnter(Collider other)
    {
		if (other.gameObject.layer == PlayerLayer) 
		{	
			mPowerMgr.EnableCurrentPowerUp();
            item.DeatchPt();
		}
    }
}
