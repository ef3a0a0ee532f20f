using UnityEngine;

public class GameMgr : MonoBehaviour {
	public CellManager cellManager;
	public Transform drogan;
	public PlayerManager PlayerMgr;
	public DragonTweenCtr DTctr;
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	/// <summary>
	/// Starts the tutorial by playing the dragon's put-down clip.
	/// </summary>
	public void StartAnim()
	{
		DTctr.PutDownPlayrAnim();
	}
}
