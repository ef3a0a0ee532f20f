/*
 * Runs a camera intro when the player passes through this trigger. On entry the camera is parented
 * to the player and eased toward a point ahead of it. On exit it orbits 180 degrees around the
 * player, then goes back to its saved parent, the third-person camera is enabled and the pause
 * button is shown. The player and camera come from PlayerManager on the first enable and again
 * through the character-change callback registered in Start.
 */
using UnityEngine;

public class starttrigger : MonoBehaviour {
	
        const int PlayerLayer = 9;
        public float camerahight = 8;
        public float cameraback = 6;
        public ThirdPersonCamera blackmanTdCamera;
        public ThirdPersonCamera eastwomanTdCamera2;
        public ThirdPersonCamera westwomanTdCamera3;
    	public ThirdPersonCamera whitemanTdCamera4;
        public Camera mCamera;
        bool mvfront = false;
        bool mvleft = false;
        float timePos;
        private Transform savedCameraParent;
        private ThirdPersonCamera mTdCamera;
        bool lookat = true;
        float startangle;
        public TouchScreen ts;
	    public Transform goUiAnchorButtonPause;
        private Transform player;
        private CharacterInf inf;
        private bool PreparePLayerFinished=false;
    static PlayerChangedNtf cb;
    public PlayerManager playerMgr;

    void Start () {
			cb=new PlayerChangedNtf(CharacterChangedCallBack);
	        playerMgr.RegCharacterChangeNtf(cb);
		}
    void OnEnable() {
			lookat=true;
			mvfront=false;
			mvleft=false;
        if(mCamera!=null&&player!=null){
          mCamera.transform.LookAt(player.position);
          }
			// Looked up only once; later character swaps update player through
			// CharacterChangedCallBack.
			if(PreparePLayerFinished==false){
			if(playerMgr.GetPlayerInfo(playerMgr.CurrentPlayer ,ref inf)){
				player=inf.transform;
				mTdCamera=inf.ThpCam;
				PreparePLayerFinished=true;
			}else{
				Logger.logError("CellMgr|can not get New character's info!");
			}
		}
		}

    // Update is called once per frame
    void Update() {
			 if(PreparePLayerFinished==false){
			return;
			}
			// Once the player dies, the third-person camera is switched off and the intro stops
			// updating.
			if(PlayerStatusMachine.CurrentStatus==PlayerStatuEnums.DIE){
			mTdCamera.enabled=false;
			return;
			}
        if (lookat&&mCamera!=null)
            mCamera.transform.LookAt(player.position);
			
        if (mvfront)
        {
            // timePos restarts each frame, so the lerp factor is deltaTime*2.5, about 0.04 per
            // frame at 60 fps.
            timePos = 0;
            timePos += Time.deltaTime;
            mCamera.transform.position = Vector3.Lerp(mCamera.transform.position, player.position + player.forward * 10 + player.up * 6-player.right*1, timePos * 2.5f);
        }
        if (mvleft)
        {
            if (Mathf.Abs(startangle) < 180)
            {
                // Orbits at 60 degrees per second, but the counter grows by the angle times the
                // player's x scale; at scale 1 the turn takes 3 s, and at scale 2 it stops after
                // 90 degrees.
                float currAngle = Time.deltaTime * -60;
                mCamera.transform.RotateAround(player.position,player.up, currAngle);
                startangle += currAngle*player.localScale.x;
            }
            else
            {
                startangle = 0;
                mvleft = false;
				lookat=false;
                mCamera.transform.parent = savedCameraParent;
				mTdCamera.enabled=true;
					TouchScreen.startCtr=false;
					goUiAnchorButtonPause.gameObject.SetActive(true);
            }

        }
		
    }
    void OnTriggerEnter(Collider other)
    {
		if(other.gameObject.layer==starttrigger.PlayerLayer){
			lookat=true;
            // The parent is saved here and restored when the orbit ends.
            savedCameraParent = mCamera.transform.parent;
            mCamera.transform.parent = player;
            mvfront = true;
        }
    }
    void OnTriggerExit(Collider other)
    { if(other.gameObject.layer==starttrigger.PlayerLayer){
        if (mCamera != null)
        {
            mvleft = true;
			
        }
        mvfront = false;
    }
	}
	void CharacterChangedCallBack(){
			if(playerMgr.GetPlayerInfo(playerMgr.CurrentPlayer ,ref inf)){
				player=inf.transform;
				mTdCamera=inf.ThpCam;
				PreparePLayerFinished=true;
			}else{
				Logger.logError("CellMgr|can not get New character's info!");
			}
	}
}
