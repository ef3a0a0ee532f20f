/*
 * Points the assigned button message at a given transform's object, ignoring nulls.
 */
using UnityEngine;

public class InitUiData : MonoBehaviour {
	public UIButtonMessage UI;

	public void AssiginButtomMessage(Transform traget)
	{
		if(traget != null && UI != null)
		{
			UI.target = traget.gameObject;
		}
	}
}
