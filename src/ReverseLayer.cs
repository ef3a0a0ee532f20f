/*
 * On enable, puts each AffectObj on layer 0 if the Target at the same index is on layer 16, and on
 * 16 otherwise; it is skipped unless both arrays are equally long and non-empty.
 */
using UnityEngine;

public class ReverseLayer : MonoBehaviour {
	public Transform[] Target;
	public Transform[] AffectObj;
	int DefaultLayer = 0;
	int InvisibleLayer = 16;
	void OnEnable()
	{
		if(Target.Length == AffectObj.Length && AffectObj.Length > 0)
		{
			for(int i = 0 ;i < AffectObj.Length ; i ++)
			{
				if(Target[i].gameObject.layer == InvisibleLayer)
				{
					AffectObj[i].gameObject.layer = DefaultLayer;
				}
				else
				{
					AffectObj[i].gameObject.layer = InvisibleLayer;
				}
			}
		}
	}

}
