/*
 * Each frame, shows or hides the GodPlan overlays depending on whether god or dragon mode is
 * active. In those modes one of three rules applies: JustGodShow shows only the first overlay.
 * GodShowWhenAsscShow makes all overlays follow the first affected object's layer. Otherwise each
 * overlay mirrors the affected object at its index. Outside those modes all overlays are hidden.
 */
using UnityEngine;

public class GodShow : MonoBehaviour {

	const int InvisbleLayer = 16;
	public GameObject[] affectobj;
	public GameObject[] GodPlan;
	bool shows;
	void Start () {
	
	}
	void OnEnable(){
		shows = false;
		foreach(GameObject overlay in GodPlan){		
			overlay.SetActive(false);
		}
	}
	public bool JustGodShow;
	public bool GodShowWhenAsscShow;
	// Update is called once per frame
	void Update () {
		if(PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE || PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE)
		{
			if(JustGodShow)
			{
				GodPlan[0].gameObject.SetActive(true);
				return;
			}
			else if(GodShowWhenAsscShow)
			{
				if(affectobj.Length > 0)
				{
					if(affectobj[0].gameObject.layer == InvisbleLayer)
					{
						foreach(GameObject overlay in GodPlan){		
							overlay.SetActive(false);
						}
					}else
					{
						foreach(GameObject overlay in GodPlan){		
							overlay.SetActive(true);
						}
					}
				}
				return;
			}
			// GodPlan is indexed by position in affectobj, so it needs at least as many entries;
			// overlay i is shown while object i is on the invisible layer.
			for(int i = 0 ; i < affectobj.Length;i++)
			{
				if(affectobj[i].gameObject.layer == InvisbleLayer)
				{
					GodPlan[i].gameObject.SetActive(true);
				}else
				{
					GodPlan[i].gameObject.SetActive(false);
				}
			}
		}
		else if(PlayerStatusMachine.CurrentEquip != PlayerEquipMode.GOD_MODE && PlayerStatusMachine.CurrentEquip != PlayerEquipMode.DRAGON_MODE)
		{
			if(JustGodShow)
			{
				GodPlan[0].gameObject.SetActive(false);
				return;
			}
			foreach(GameObject overlay in GodPlan){		
				overlay.SetActive(false);
			}

		}
	}
}
