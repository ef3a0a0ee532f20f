/*
 * SkyBoxMgr switches the Skybox material between the default and lava materials, one frame later
 * through a coroutine. Awake assigns lava and then default, so the lava material has been used
 * once before it is needed.
 */
using UnityEngine;
using System.Collections;
//切换天空盒子  在勒口场景切换
public class SkyBoxMgr : MonoBehaviour {
	public Skybox sky;
	public Material skyDefault;
	public Material skyLava;
	int currentskyIndex=0;
	void Awake()
	{
		//预加载
		sky.material =skyLava;
		sky.material = skyDefault;
	}
	public void changeskyBox(SkyType type)
	{
		// Started by name, so the string must match the coroutine's name.
		StartCoroutine("CHangeSKy",type);
	}
	IEnumerator CHangeSKy(SkyType type)
	{
		yield return new WaitForEndOfFrame();
		switch(type)
		{
		case SkyType.DEFAULTSKY:
			sky.material = skyDefault;
			break;
		case SkyType.LAVASKY:
			sky.material = skyLava;
			break;
		default:
			sky.material = skyDefault;
			break;
		}
	}
}
