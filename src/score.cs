/*
 * Replays a flying-coin effect for each coin pickup by cycling through FlycoinsArry in order with
 * a queue. AddScoreAnima does nothing outside GameStatesEnum.Game and lowers HitScore by one on
 * each call.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class score : MonoBehaviour {
 
	public GUISkin PointSkin; 
	public GUISkin PointSkinShadow;
	public float Point=1;
	private float GetHitEffect;
	public GameObject ScoreLabel;
	public int HitScore=0;
	public ScoreEffect[] LableArry;
	public Transform[] FlycoinsArry;
	private float targY;
	private float targX;
	private Vector3 PointPosition;
	private Camera mCam;
	private GameObject temp;
	private ScoreEffect Lable;
	private float mtime;
	private Queue<ScoreEffect> mScorelable =new Queue<ScoreEffect>();
	private Queue<Transform> mFlyCoin =new Queue<Transform>();
	public bool sta;
	private Transform mCoin;
	void Awake()
	{
		for(int i =0;i<LableArry.Length;i++)
		{
			mScorelable.Enqueue(LableArry[i]);
		}			
		for(int i =0;i<FlycoinsArry.Length;i++)
		{
			mFlyCoin.Enqueue(FlycoinsArry[i]);
		}
	}
	public void AddScoreAnima()
	{
		if(GameStates.state != GameStatesEnum.Game)
			return;
		mCoin = mFlyCoin.Dequeue();
		// Switching the object off and on again makes OnEnable run again on its components. If
		// FlycoinsArry is empty, the Dequeue above throws.
		mCoin.gameObject.SetActive(false);
		mCoin.gameObject.SetActive(true);
		HitScore--;
		mFlyCoin.Enqueue(mCoin);
			
			
	}
}
