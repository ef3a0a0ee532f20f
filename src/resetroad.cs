using UnityEngine;

public class resetroad : MonoBehaviour {

		public Transform[] NeedResetobj;
	// Use this for initialization
	void Start () {
	
	}
	void OnEnable(){
		// so the road will not pooling.E.X. the lava road.
		for (int i=0;i<NeedResetobj.Length;i++){
			if(NeedResetobj[i]!=null){
			NeedResetobj[i].gameObject.SetActive(true);
				}
			}
		
		}
	// Update is called once per frame
	void Update () {
	
	}
}
