/*
 * Hides or shows the player model by moving its body, tool kit and shoes between an invisible
 * layer and visible layers. The result is recorded in PlayerManager.ShowedPlayer, and
 * PlayerManager is looked up on each call.
 */
using UnityEngine;

public class HideAndSHowPlayer : MonoBehaviour
{
		const int InVisibleLayer = 16;
		const int PlayerLayer = 9;
		public Transform PlayerSurface;
		public Transform ToolKit;
		public Transform shoesL;
		public Transform shoesR;
		
		PlayerManager PlayerMgr;
		
		// Use this for initialization
		void Start ()
		{
		
		}
		
		// to hide the model
		public void HidePlayer ()
		{
			PlayerMgr = GameObject.FindWithTag ("GameMgr").GetComponent<PlayerManager> ();	
			// Hiding works only through layers, so the objects stay active.
			PlayerSurface.gameObject.layer = InVisibleLayer;
			ToolKit.gameObject.layer = InVisibleLayer ;
			shoesL.gameObject.layer = InVisibleLayer ;
			shoesR.gameObject.layer = InVisibleLayer ;
			PlayerMgr.ShowedPlayer = false;
		}
		
		public void SetBackPlayerShader()
		{
			// Shader.Find looks the shader up by name at run time, and reading .material gives
			// this renderer its own material instance.
			PlayerSurface.gameObject.GetComponent<SkinnedMeshRenderer>().material.shader = Shader.Find("Transparent/Diffuse");
		}
		
		public void ShowPlayer ()
		{
			PlayerMgr = GameObject.FindWithTag ("GameMgr").GetComponent<PlayerManager> ();	
			// The body goes back to the player layer, while the tool kit and shoes go to layer 0,
			// Unity's Default layer.
			PlayerSurface.gameObject.layer = PlayerLayer;
			ToolKit.gameObject.layer = 0 ;
			shoesL.gameObject.layer = 0 ;
			shoesR.gameObject.layer = 0 ;
			PlayerMgr.ShowedPlayer = true;
		}
}
