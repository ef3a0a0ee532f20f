/*
 * Hides the profile character animation on disable and reselects the selected character on enable.
 */
using UnityEngine;

public class OnDestory : MonoBehaviour {
	public ProfileSelectCharacterAnim pcanim;
	void OnDisable()
	{
		LoadUI.Instance.PcAnim.HideAnim();
	}
	void OnEnable()
	{
		PanelProfile.instance.GetSelectedCharacter().onSelect();
	}

}
