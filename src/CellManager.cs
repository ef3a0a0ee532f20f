/*
 * Builds an endless runner road from pooled tiles: each tile is turned and moved so its start
 * marker meets the newest tile's end marker, and its waypoints are queued for the runner to pull
 * through GetNextWaypoint. When mGenerateCell is set, Update appends a tile and retires the oldest
 * through a one-step hidden queue, and a timer inserts transition tiles to switch among forest,
 * lava, castle and sky scenes. At T and L tiles a left or right choice picks the branch waypoints
 * and the end marker the road grows from. A coin road with its own queues replaces the main road
 * between EnterIntoForestCoinScence and ExitForestCoinsSence. InitCellMgr must run first, as it
 * fills the pools and lays the start tiles.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Unity calls Awake, then OnEnable, then Start, so the pools and start tiles from InitCellMgr
/// exist before the character-change callback is registered and before Update first runs.
/// </summary>
public class CellManager : MonoBehaviour
{
    void Awake()
    {
        // Clearing this lets initialAllTheSceneCells build the pools on this instance; that method
        // sets it again, so the pools are only instantiated once.
        InitSence = false;
    }
    // Use this for initialization
    void Start ()
    {
        // The tutorial list exists only in tutorial runs; getCell appends to it only when
        // Game.bIsTutorial is set, and destroyAllTempTutoriaCell walks it and then drops it.
        if (Game.bIsTutorial)
        {
            listTutorialCells = new List<GameObject>();
        }

        // The delegate is kept in a static field and registered with the player manager; each
        // character change then runs CharacterChangedCallBack, which is what first sets
        // PreparedPlayerFished and lets Update do work.
        cb = CharacterChangedCallBack;
        playerMgr.RegCharacterChangeNtf(cb);
	}

    void OnEnable()
    {
        InitCellMgr();
    }

    void CharacterChangedCallBack()
    {
        // GetPlayerInfo fills the static inf through ref and returns false when it has no info;
        // only on success is the runner cached and the ready flag raised, so before the first
        // success Update stays idle.
        if (playerMgr.GetPlayerInfo(playerMgr.CurrentPlayer, ref inf))
        {
            playerRunner = inf.Pr;
            PreparedPlayerFished = true;
        }
        else
        {
            Debug.LogError("CellMgr|can not get New character's info!");
        }
    }

	void Update ()
    {
        // Nothing happens until a character has been ready once and the game is in the Game state,
        // so any other state freezes both tile generation and the scene timer.
        if(!PreparedPlayerFished)
        {
            return;
        }
        if(GameStates.state != GameStatesEnum.Game )
        {
            return;
        }

        // On the coin road only its own queues advance; the main road is not extended and the
        // scene timer does not run.
        if (currentSceneType == SceneType.FORESTCOIN)
        { 
            UpdateInventoryCells();  
            return;
        }


        // CannotCreateRoads lets outside code stop main-road growth; ExitForestCoinsSence clears
        // it again.
        if (!CannotCreateRoads)
        {
            UpdateCells();
        }
        // The scene timer runs only outside the tutorial. Once elapsed time reaches the drawn
        // duration, changeSceneType is tried every frame, because it returns early while the head
        // tile is a turn and only a completed switch resets fStartSceneTime. Example: a 31.4 s
        // forest duration switches on the first frame at or past 31.4 s of Game time whose head
        // tile is a normal one.
        if (!ToturialMgr.IsInToturial)
        {
            if (GameStates.state == GameStatesEnum.Game )
            {
                fStartSceneTime += Time.deltaTime;
                if (fCurrentSceneDuration <= fStartSceneTime && !CannotChangeScene)
                {
                    changeSceneType();
                }
            }
        }   
	}
    bool recordcnt=false;
    public void EnterIntoForestCoinScence()
    {
        // Pickups are reset and the wolf ride counters and timers started before any coin tile is
        // placed.
        PickUpMgr.Instance.Resetpickup();

        //统计骑狼次数
        QuestDataMgr.RideOnWolf_Times++;

        //计时开始
        QuestDataMgr.Instance.StartWolfTimeCalc();
        QuestDataMgr.Instance.StartWolfCoinCalc();

        // Player position, rotations, scene type, duration and dictionary are stored here;
        // ExitForestCoinsSence restores the duration and dictionary, and the position and
        // rotations are not read again in this class.
        savedPosition = playerMgr.transform.position;
        savedPlayerRotation = playerMgr.CurrentPlayerinfo.transform.localRotation;
        savedRotation = playerMgr.transform.rotation;
        savedSceneType = currentSceneType;
        savedSceneDuration = fCurrentSceneDuration;
         
            // The coin scene gets its own 20 to 30 s duration from getSceneRandomDuration, which
            // reads currentSceneType and so must follow the assignment above it.
            currentSceneType = SceneType.FORESTCOIN;
            fCurrentSceneDuration = getSceneRandomDuration();
            fStartSceneTime = 0f;
        
        // The swap must come before getCell below: getCell searches currentSceneDictionary first,
        // and its fallback chain covers the forest, sky, castle and lava pools but not the coin
        // pool.
        savedSceneDictionary = currentSceneDictionary;
        currentSceneDictionary = dictionaryFrestCoin;

        // The coin road starts empty; its entry tile is placed at TileCoinstartPosMarker rather
        // than after the main road's head, and becomes both the first route cell and the head that
        // GenerateInventoryRoads grows from.
        m_InventorycellHead = null;
        m_InventoryqueueRouteCells.Clear();
        m_InventoryqueueWaypoints.Clear();
        CellData cellData = CreateRegularCell(getCell(ForestTileCoinEnter), TileCoinstartPosMarker);
        LoadInventoryWaypoints(cellData.goCell);
        m_InventoryqueueRouteCells.Enqueue(cellData);
        m_InventorycellHead = cellData;

        // EnabledForesetCoinsSence makes GetNextWaypoint serve the coin waypoint queue instead of
        // the main one.
        InWolfSence= true;
        playerMgr.Tctr.ActiveNotify(NotifyType.Swap);

        EnabledForesetCoinsSence = true;
    }
    /// <summary>
    /// Brings the runner back in stages: runner enabled at once, camera after 1 s of scaled time,
    /// speed after another 1.5 s, capped at 4.5. Example: 6 is set as 4.5, while 3.2 is kept.
    /// </summary>
    IEnumerator WaitforMinut(float speed)
    {
        playerMgr.CurrentPlayerinfo.Pr.enabled = true;
        yield return new WaitForSeconds(1.0f);
        playerMgr.CurrentPlayerinfo.ThpCam.enabled = true;
        yield return new WaitForSeconds(1.5f);
        if (speed > 4.5)
        {
            speed = 4.5f;
        }
        playerMgr.CurrentPlayerinfo.Pr.speed = speed;
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so the double-tap switch is set 2.5 s of game time later
    /// and waits longer while timeScale is 0.
    /// </summary>
    IEnumerator WaitForDoubleTap(bool EnableTap)
    {
        yield return new WaitForSeconds(2.5f);
        TouchScreen.enableDoubleTap = EnableTap;
    }

    public void ExitForestCoinsSence()
    {
        //计时结束
        QuestDataMgr.Instance.EndWolfTimeCalc();  
        QuestDataMgr.Instance.EndWolfCoinCalc();

        // Speed goes back to the level speed directly, without the 4.5 cap that WaitforMinut
        // applies.
        playerMgr.CurrentPlayerinfo.Pr.speed = PlayerStats.Levelspeed;

        // The exit tile is attached to endMarker1 of the newest coin tile and fetched while the
        // coin dictionary is still current, which is the pool holding ForestTileCoinExit;
        // currentSceneType is still FORESTCOIN, so recycleCell later returns it to that pool.
        TileMarker tileMarker = m_InventorycellHead.goCell.GetComponent<TileMarker>();
        Transform marker = tileMarker.endMarker1.transform;
        CellData exitcelldata = CreateRegularCell(getCell(ForestTileCoinExit), marker);
 
        // Its waypoints go into the main queue, not the coin one, so the runner continues from the
        // exit tile on the main road.
        LoadWaypoints(exitcelldata.goCell);
        
        // The exit tile sits in the coin route queue so it is recycled with the coin road, yet it
        // also becomes m_cellHead, so the next main-road GenerateCell grows from its end marker.
        m_InventoryqueueRouteCells.Enqueue(exitcelldata);
        m_cellHead = exitcelldata; 
        CannotCreateRoads = false;

        // The scene is set to FOREST, not to savedSceneType. Update does not advance
        // fStartSceneTime on the coin road, so the restored duration counts from the 0 set on
        // entry.
        currentSceneType = SceneType.FOREST;
        fCurrentSceneDuration = savedSceneDuration;
        currentSceneDictionary = savedSceneDictionary; 
    }

    /// <summary>
    /// Returns every main-route and hidden cell to its pool, drops the head and forces a garbage
    /// collection. The waypoint queue is left as it is; a cell listed in both queues is pooled once
    /// because recycleCell skips objects already queued.
    /// </summary>
    public void ClearNormalRoads()
    {
        m_cellHead = null;
        foreach (CellData cell in m_queueMainRouteCells)
        {
            recycleCell(cell);
        }

        foreach (CellData cell in HideRoadQueue)
        {
            recycleCell(cell);
        }

        HideRoadQueue.Clear();
        m_queueMainRouteCells.Clear();

        System.GC.Collect();
    }

    /// <summary>
    /// The coin road is torn down later, not now, by a coroutine started by name.
    /// </summary>
    public void ClearWolfRoad(bool showNtf = true)
    {
        StartCoroutine("WaitForRemoveInventoryHeadCell");
    }

    /// <summary>
    /// Counts 3 s of time spent in the Game state only; each yield of a plain number waits one
    /// frame, and frames in other states add nothing. Then the head and all route and hidden coin
    /// cells go back to the coin pool.
    /// </summary>
    private IEnumerator WaitForRemoveInventoryHeadCell()
    {
        float tm = 0;
        while(tm < 3)
        {
            yield return 1;
            if (GameStates.state == GameStatesEnum.Game)
            {
                tm += Time.deltaTime;
            }
        }

        recycleInventoryCell(m_InventorycellHead);
        // With the head cleared, GenerateInventoryRoads must not run again until
        // EnterIntoForestCoinScence sets a new head, since it reads the head's tile.
        m_InventorycellHead = null;

        foreach (CellData cell in m_InventoryqueueRouteCells)
        {
            recycleInventoryCell(cell);
        }

        foreach (CellData cell in HideInventoryRoadQueue)
        {
            recycleInventoryCell(cell);
        }

        HideInventoryRoadQueue.Clear();
        m_InventoryqueueRouteCells.Clear();
        m_InventoryqueueWaypoints.Clear();
    }

    /// <summary>
    /// After the first call mHasinitialCellParameters stays set, so enabling the component again
    /// does nothing, and reset only works once something clears that flag.
    /// </summary>
    public void InitCellMgr()
    {
        if (mHasinitialCellParameters)
        {
            return;
        }
        mHasinitialCellParameters = true;
        initialAllTheSceneCells();
        initialParametersAndStartGame();
    }



    /// <summary>
    /// Shared by every instance and filled through ref by GetPlayerInfo in
    /// CharacterChangedCallBack.
    /// </summary>
    private static CharacterInf inf;
    public Transform GetNextInventoryWayPoint()
    {
        // An empty coin waypoint queue gives null instead of letting Dequeue throw.
        if (m_InventoryqueueWaypoints.Count > 0)
        {
            return m_InventoryqueueWaypoints.Dequeue();
        }
        return null;
    }

    public void ClearWayPoint()
    {
        m_queueWaypoints.Clear();
    }

    public Transform GetToturiaCurrentlWayPoint()
    {
        // Both tutorial waypoint helpers forward to the current runner's own waypoint state.
        return playerMgr.CurrentPlayerinfo.Pr.GetCurrentWayPoint();
    }
    //重置一下startWayPoint 
    public void ResetToturialWayPoint()
    {
        playerMgr.CurrentPlayerinfo.Pr.ResetStartWayPoint();
    }

    /// <summary>
    /// Appends a tutorial waypoint queue to the main queue. The main queue is emptied first only
    /// when NeedClear is set, the tutorial runs, and neither the tutorial lava scene nor
    /// LavaSenceEnabled is active. The source is read with foreach, so its contents stay in it.
    /// </summary>
    public void AssignWaypointToCellMgr(Queue<Transform> mQueue, bool NeedClear = false)
    {
        if (ToturialMgr.Instance.mCurrentToturialSence != ToturialSenceType.LavaSence && LavaSenceEnabled == false)
        {
            if (NeedClear && ToturialMgr.IsInToturial )
            {
                m_queueWaypoints.Clear();
            }
        }


        if (mQueue.Count > 0)
        {
            foreach (Transform wp in mQueue)
            {
                m_queueWaypoints.Enqueue(wp);
            }
        }

        // At the DODGE step with NeedClear, the head tile's own waypoints are appended after the
        // given ones, so the runner continues onto the newest tile.
        if (ToturialMgr.mCurrStep == ToturialStep.DODGE && NeedClear)
        {
            if (m_cellHead != null && m_cellHead.goCell != null)
            {
                TileMarker tileMarker = m_cellHead.goCell.GetComponent<TileMarker>();
                foreach (Transform wp in tileMarker.waypoints)
                {
                    m_queueWaypoints.Enqueue(wp);
                }
            }
            return;
        }        
    }

    /// <summary>
    /// Order of sources: the coin queue while the coin road is on; the main queue when no branch is
    /// chosen; with a branch chosen, main waypoints left while remaindWaypt holds, then the chosen
    /// branch queue of CurrentTurnTilemarker. Null means no waypoint is available now.
    /// </summary>
    public Transform GetNextWaypoint()
    {
        if (currentSceneType == SceneType.FORESTCOIN || EnabledForesetCoinsSence == true)
        {
           return GetNextInventoryWayPoint();
        }

        // With no branch chosen and an empty main queue, control falls through to the final null.
        if (m_queueWaypoints.Count > 0 && PlayerchoseType == ChildRoadType.NONE)
        { 
            return m_queueWaypoints.Dequeue();
        }

        if (PlayerchoseType != ChildRoadType.NONE)
        { 
            // remaindWaypt starts true, so the first branch choice first drains the trunk
            // waypoints left in the main queue; once it is cleared below, this class never sets it
            // again.
            if (remaindWaypt)
            {
                if (m_queueWaypoints.Count > 0)
                {
                    Transform wpRemain = m_queueWaypoints.Dequeue();
                    LastWaypoint = wpRemain;
                   return wpRemain;
                }
            }

            remaindWaypt = false;

            if (PlayerchoseType == ChildRoadType.LEFT)//L
            { 
                if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)
                {
                    Transform wp = CurrentTurnTilemarker.m_queueLWaypoints.Dequeue();
                    LastWaypoint = wp;
                    // When the dequeue leaves one waypoint, both choices reset and later calls
                    // read the main queue. Example: with three left waypoints, two are returned
                    // here and the third stays in the branch queue.
                    if (CurrentTurnTilemarker.m_queueLWaypoints.Count == 1)
                    {
                        CurrentChooseType = ChildRoadType.NONE;
                        PlayerchoseType = ChildRoadType.NONE;
                    }
                    // After the first branch waypoint is handed out, ChooseLeftPath and
                    // ChooseRightPath are ignored.
                    PlayerCanChoose = false;
                    return wp;
                }
                else
                {
                    // An empty branch queue resets both choices and returns null.
                    CurrentChooseType = ChildRoadType.NONE;
                    PlayerchoseType = ChildRoadType.NONE; 
                    return null;
                }
            }

            else if (PlayerchoseType == ChildRoadType.RIGHT)//R
            {
                remaindWaypt = false;
                if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)
                {

                    Transform wp = CurrentTurnTilemarker.m_queueRWaypoints.Dequeue();
                    LastWaypoint = wp;
                    // Same one-left reset rule as the left branch.
                    if (CurrentTurnTilemarker.m_queueRWaypoints.Count == 1)
                    {
                        CurrentChooseType = ChildRoadType.NONE;
                        PlayerchoseType = ChildRoadType.NONE;
                    }
                    PlayerCanChoose = false;
                    return wp;
                }
                else
                {                   
                    CurrentChooseType = ChildRoadType.NONE;
                    PlayerchoseType = ChildRoadType.NONE;

                    return null;
                }
            }
        }
        return null;
    }

    public void EnableLavaBackGround(bool mactive)
    {
        if (mactive)
        {
           return;
        }

    }

    /// <summary>
    /// LastWaypoint is set only on the branch and trunk-remainder paths of GetNextWaypoint, so it
    /// is null until the first branch is taken.
    /// </summary>
    public Transform GetLastWaypointOfRoad()
    {
       return LastWaypoint;
    }

    /// <summary>
    /// Picks a branch at random. Random.Range(0, 2) with int bounds gives 0 or 1: 0 prefers left, 1
    /// right, and an empty preferred side falls back to the other. Returns true only when neither
    /// branch has waypoints; with no turn tile it chooses nothing and returns false.
    /// </summary>
    public bool PlayerForceChooseRoads()
    {
        if (CurrentTurnTilemarker == null)
        {
            return false;
        }

        int randomNo = 1;
        randomNo = UnityEngine.Random.Range(0, 2);
        if (randomNo == 0)
        {
            if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)//L
            {
                PlayerchoseType = ChildRoadType.LEFT;
                return false;
            }
            else if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)//R
            {
                PlayerchoseType = ChildRoadType.RIGHT;
                return false;
            }
            else
            {
                return true;
            }
        }
        else
        {
            if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)//R
            {
                PlayerchoseType = ChildRoadType.RIGHT;
                return false;
            }
            else if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)//L
            {
                PlayerchoseType = ChildRoadType.LEFT;
                return false;
            }
            else
            {
                return true;
            }
        }
    }

    /// <summary>
    /// Moves a choice off an empty branch. The checks run in sequence, so with both queues empty
    /// LEFT ends as LEFT again (LEFT, RIGHT, LEFT). With no choice yet it calls
    /// PlayerForceChooseRoads and ignores its result.
    /// </summary>
    public void AdjustPlayerChooseRigthRoad()
    {
        Debug.LogError("ADJUST------------");
        if (PlayerchoseType == ChildRoadType.LEFT && CurrentTurnTilemarker.m_queueLWaypoints.Count <= 0)
        {
            PlayerchoseType = ChildRoadType.RIGHT;
        }
        if (PlayerchoseType == ChildRoadType.RIGHT && CurrentTurnTilemarker.m_queueRWaypoints.Count <= 0)
        {
            PlayerchoseType = ChildRoadType.LEFT;
        } 
        if(PlayerchoseType == ChildRoadType.NONE)
        {
            PlayerForceChooseRoads();
        }
    }


    /// <summary>
    /// Returns true for a death at a T or L road. It returns false while the runner is elsewhere or
    /// main waypoints remain; once they run out, GOD_MODE and DRAGON_MODE get a branch chosen and
    /// return true only when neither branch has waypoints, and every other mode returns true.
    /// </summary>
    public bool wasDiedAtTheTRoad()
    {
        if (!playerMgr.CurrentPlayerinfo.Pr.IsCurrentRoadTL())
        {
            return false;
        }
       
        if (m_queueWaypoints.Count <= 0)//T路进度
        {
            if (PlayerStatusMachine.CurrentEquip == PlayerEquipMode.GOD_MODE || PlayerStatusMachine.CurrentEquip == PlayerEquipMode.DRAGON_MODE)
            {
                //P 选路中设置false
                PlayerCanChoose = false;

                // An existing choice is only moved onto a non-empty side, and the call returns
                // false.
                if (PlayerchoseType != ChildRoadType.NONE)
                {
                    AdjustPlayerChooseRigthRoad();
                    return false;
                }

                // Same rule as PlayerForceChooseRoads: 0 prefers left, 1 prefers right, and the
                // other side is the fallback.
                int randomNo = 1;
                randomNo = UnityEngine.Random.Range(0, 2);
                if (randomNo == 0)
                {
                    if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)//L
                    {
                        PlayerchoseType = ChildRoadType.LEFT;
                        return false;
                    }
                    else if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)//R
                    {
                        PlayerchoseType = ChildRoadType.RIGHT;
                        return false;
                    }
                    else
                    {
                        // FORCE CHOOSE CRASH
                        return true;
                    }
                }
                else
                {
                    if (CurrentTurnTilemarker.m_queueRWaypoints.Count > 0)//R
                    {
                        PlayerchoseType = ChildRoadType.RIGHT;
                        return false;
                    }
                    else if (CurrentTurnTilemarker.m_queueLWaypoints.Count > 0)//L
                    {
                        PlayerchoseType = ChildRoadType.LEFT;
                        return false;
                    }
                    else
                    {
                        // FORCE CHOOSE CRASH
                        return true;
                    }
                }
            }
            else
            { 
                return true;
            }   
        }
        return false;
    }

    #region load

    /// <summary>
    /// Appends one child branch of a tile to the main waypoint queue: RchildWaypoint when R is
    /// true, the default, otherwise LchildWaypoint; names are logged in debug builds only.
    /// </summary>
    void LoadChildWaypoints(GameObject go, bool R = true)
    { 
            TileMarker tileMarker = go.GetComponent<TileMarker>();
        if (R)
        {
            foreach (Transform t in tileMarker.RchildWaypoint)
            {
                if (Debug.isDebugBuild)
                { 
                    Logger.log("Adding waypoint: " + t.name);
                }
                m_queueWaypoints.Enqueue(t);
            }
        }
        else
        {
            foreach (Transform t in tileMarker.LchildWaypoint)
            {
                if (Debug.isDebugBuild)
                { 
                    Logger.log("Adding waypoint: " + t.name);
                }

                m_queueWaypoints.Enqueue(t);
            }
        } 
    }
    #endregion
    #region Choose path

    /// <summary>
    /// 处理选择按钮
    /// </summary>
    /// <param name="check">Unused.</param>
    public void ChooseLeftPath(bool check=false)
    {
        // Input counts only while PlayerCanChoose is set; GetNextWaypoint and UpdateCells clear it
        // once a branch is committed, so a later tap cannot switch sides.
        if (!PlayerCanChoose)
        {
            return;
        }
        PlayerchoseType = ChildRoadType.LEFT;
    }

    public void ChooseRightPath(bool check = false)
    {
        if (!PlayerCanChoose)
        {
            return;
        }
        PlayerchoseType = ChildRoadType.RIGHT;
    }
    #endregion

    #region CellMgr member methods

    /// <summary>
    /// Does nothing while mHasinitialCellParameters is set. Cells are pooled and queues emptied
    /// before initialParametersAndStartGame lays new start tiles, and the turn and choice state is
    /// cleared after those tiles exist.
    /// </summary>
    public void reset()
    {
        if (mHasinitialCellParameters)
        {
            return;
        }
        resetAllReusableCells();
        m_queueWaypoints.Clear();
        HideRoadQueue.Clear();
        m_cellHead = null;
        hideCell = null;
        m_isT = false;

        initialParametersAndStartGame();
        CurrentTurnTilemarker = null;
        PlayerCanChoose = false;
        PlayerchoseType = ChildRoadType.NONE;
        mHasinitialCellParameters = true;

        IsLavaOut = false;
        InOuthidecell = false;
        WolfIn = false;
        StopTilting = false;
    }

    
    public void resume()
    {
        
    }

    List<GameObject> listTutorialCells;

    /// <summary>
    /// Each entry is the prefab getCell had to instantiate, not the clone, so getCell here hands
    /// out an instance of that prefab, pooled if one is there, and that instance is destroyed; the
    /// list is then cleared and released.
    /// </summary>
    public void destroyAllTempTutoriaCell()
    {
        foreach (var obj in listTutorialCells)
        {
            GameObject go = getCell(obj);

            if (go != null)
            {
                Destroy(go);
            }
        }
        listTutorialCells.Clear();
        listTutorialCells = null;
    }

    void TestCreateStraightToT()
    {
        // Builds the first tile of a run: a StartCell kept from an earlier run is reused,
        // otherwise the start house comes from the pool. The CellData defaults to a Normal FOREST
        // cell.
        CellData firstCell = new CellData();
            if (StartCell != null)
            {
                firstCell.goCell = StartCell;
            }
            else
            {
                firstCell.goCell = getCell(forestTileStartHouse);
            }
        firstCell.goCell.SetActive(true);
        firstCell.goCell.transform.parent = this.transform;
        m_cellHead = firstCell;
        m_queueMainRouteCells.Enqueue(firstCell);
        // StartCell is remembered so the next run starts from the same object and
        // recycleToturialCell can put it back into the forest pool.
        StartCell = firstCell.goCell;
        LoadWaypoints(firstCell.goCell);


        // In the tutorial the tutorial manager lays the following tiles; otherwise one random tile
        // is appended at once.
        if (ToturialMgr.IsInToturial)
        {
            ToturialMgr.Instance.EnterIntoToturial();
        }
        else
        {
            GenerateCell();
        }
        isusingCell = null;
        dequeueCell = null;
    }

    private void LoadInventoryWaypoints(GameObject go)
    {
        // Coin-road loader; LoadWaypoints below is the same but fills the main queue. Both enqueue
        // TileMarker.waypoints in order.
        TileMarker tileMarker = go.GetComponent<TileMarker>();
        foreach (Transform t in tileMarker.waypoints)
        {
            m_InventoryqueueWaypoints.Enqueue(t);
        }
    }

    private void LoadWaypoints(GameObject go)
    {
        TileMarker tileMarker = go.GetComponent<TileMarker>();
        foreach (Transform t in tileMarker.waypoints)
        {
            m_queueWaypoints.Enqueue(t);
        }
    }

    void CreateStartCells()
    {
        TestCreateStraightToT();
    }

    /// <summary>
    /// Handles one mGenerateCell request on the coin road: unless WolfIn is set the oldest coin
    /// cell is retired, then a random coin tile is appended.
    /// </summary>
    void UpdateInventoryCells()
    {
        if (mGenerateCell)
        {
            mGenerateCell = false;

            if (WolfIn == false)
            {
                FlagInventoryCellForRemove();
            }
            GenerateInventoryRoads();
        }
    }

    /// <summary>
    /// Handles one mGenerateCell request on the main road. The flag is cleared before the tutorial
    /// and turn checks, so a request they reject is dropped, not kept for a later frame.
    /// </summary>
    void UpdateCells()
    {
        if ( GameStates.state == GameStatesEnum.Game_Revive)
        {
            return;
        }
        
        // InOuthidecell asks for one extra retirement step independent of mGenerateCell, and
        // IsLavaOut is cleared along with it.
        if (InOuthidecell)
        {
            FlagCellForRemoval();
            if (IsLavaOut == true)
            {
                IsLavaOut = false;
                
            }
            InOuthidecell = false;
        }
        
        if (mGenerateCell)
        {
            mGenerateCell = false;
            if (ToturialMgr.IsInToturial && ToturialMgr.mCurrStep != ToturialStep.DODGE &&ToturialMgr.mCurrStep!= ToturialStep.SWIPR)
            {
                return;
            }

            // After a normal tile the road grows from endMarker1. After a T or L tile nothing is
            // appended until CurrentChooseType names a side.
            if (m_cellHead.cellType == CellType.Normal)//普通路径
            {
                FlagCellForRemoval();
                GenerateCell();
                return;
            }
            TileMarker tileMarker = m_cellHead.goCell.GetComponent<TileMarker>();

            //no reset flag until new road is assigned
            switch (CurrentChooseType)
            {
                // The oldest cell is retired either way, but a tile is appended only when
                // CurrentTurnTilemarker is the head's TileMarker, so the choice belongs to the
                // newest tile. Left grows from endMarker1, right from endMarker2, and the choice
                // is then committed and locked.
                case ChildRoadType.LEFT:
                    FlagCellForRemoval();
                    if (CurrentTurnTilemarker != tileMarker)
                    {
                        break;
                    }
                    GenerateCell(ChildRoadType.LEFT);
                    PlayerchoseType = ChildRoadType.LEFT;
                    PlayerCanChoose = false;
                    break;
                case ChildRoadType.NONE:
                    break;
                case ChildRoadType.RIGHT:
                    FlagCellForRemoval();
                    if (CurrentTurnTilemarker != tileMarker)
                    {
                        break;
                    }
                    GenerateCell(ChildRoadType.RIGHT);
                    PlayerchoseType = ChildRoadType.RIGHT;
                    PlayerCanChoose = false;
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// Turns the tile about Y by the yaw gap between prevCellEnd and its start marker, then moves
    /// it by the position gap, assuming it sits at the origin unrotated, as getCell leaves it.
    /// Example: end yaw 90, start yaw 0 turn it by +90; end at (0,0,50) and turned start at
    /// (0,0,-5) put it at (0,0,55), so the start lands on (0,0,50).
    /// </summary>
    CellData CreateTCell(GameObject goTile, Transform prevCellEnd)
    {
        CellData cell = new CellData(CellType.T, currentSceneType);
        GameObject listcell = goTile; 
        cell.goCell = listcell;

        TileMarker tileMarker = cell.goCell.GetComponent<TileMarker>();
        // Only T cells keep their TileMarker in the CellData.
        cell.tilemarker = tileMarker;

        float angleBsAndPrevCellEnd = prevCellEnd.rotation.eulerAngles.y - tileMarker.startMarker.eulerAngles.y;//&前一个路径模型的结束点 与流水路径一模型开始点的角度值差值
        Vector3 vrotationCell1T = listcell.transform.eulerAngles;
        vrotationCell1T.y += angleBsAndPrevCellEnd;//下一个生成路径模型的旋转角度值
        listcell.transform.eulerAngles = vrotationCell1T;

        Vector3 vOffset = prevCellEnd.position - tileMarker.startMarker.position;//上一个路径的结束点 与当前路径的开始点位置的差值
        listcell.transform.position = Vector3.zero + vOffset;
        listcell.transform.parent = this.transform;
        m_isT = true;

        return cell;
    }

    /// <summary>
    /// Creates the L cell.
    /// </summary>
    /// <returns>The L cell, or null if the tile is not an L tile.</returns>
    /// <param name="goTile">The tile object.</param>
    /// <param name="prevCellEnd">Previous cell end.</param>
    CellData createLCell(GameObject goTile, Transform prevCellEnd)
    {
        // The kind comes from the object name: LL gives TurnLeft, LR gives TurnRight. A clone
        // keeps its prefab name as prefix, so prefab names decide this. Alignment matches
        // CreateTCell, and m_isT is set for L tiles as well.
        CellData cell = null;
        if (goTile.name.StartsWith("LL")) { cell = new CellData(CellType.TurnLeft, currentSceneType);
        }
        else if (goTile.name.StartsWith("LR")) { cell = new CellData(CellType.TurnRight, currentSceneType);
        }
        else
        {
            if (Debug.isDebugBuild)
            {
                Logger.logWarning("This tile is not a L tile,will return null");
            }
            return null;
        }

        GameObject listcell = goTile;
        cell.goCell = listcell;
        TileMarker tileMarker = cell.goCell.GetComponent<TileMarker>();

        float angleBsAndPrevCellEnd = prevCellEnd.rotation.eulerAngles.y - tileMarker.startMarker.eulerAngles.y;//&前一个路径模型的结束点 与流水路径一模型开始点的角度值差值
        Vector3 vrotationCell1T = listcell.transform.eulerAngles;
        vrotationCell1T.y += angleBsAndPrevCellEnd;//下一个生成路径模型的旋转角度值
        listcell.transform.eulerAngles = vrotationCell1T;
        Vector3 vOffset = prevCellEnd.position - tileMarker.startMarker.position;//上一个路径的结束点 与当前路径的开始点位置的差值
        listcell.transform.position = Vector3.zero + vOffset;
        listcell.transform.parent = this.transform;
        m_isT = true;

        return cell;
    }

    /// <summary>
    /// Creates the cell.
    /// </summary>
    /// <param name="goTile">The game object.</param>
    /// <param name="prevCellEnd">Previous cell end.</param>
    CellData CreateRegularCell(GameObject goTile, Transform prevCellEnd)
    {
        // The cell is stamped with the current scene type, which later picks the pool recycleCell
        // returns it to; a null tile is logged and gives null, and alignment matches CreateTCell.
        CellData cell = new CellData(CellType.Normal, currentSceneType);
        GameObject listcell = goTile;

        if (listcell == null)
        {
            Logger.logError("cellModel is null");
        }

        if (goTile == null)
        {
            Debug.LogError("goTile =====null");
           
           return null;
        }

        if (prevCellEnd == null)
        {
            Debug.LogError("prevCellEnd =====null");
        }
        cell.goCell = listcell;

        TileMarker tileMarker = cell.goCell.GetComponent<TileMarker>();

        float angleBsAndPrevCellEnd = prevCellEnd.rotation.eulerAngles.y - tileMarker.startMarker.eulerAngles.y;//&前一个路径模型的结束点 与流水路径一模型开始点的角度值差值
        Vector3 vrotationCell1T = listcell.transform.eulerAngles;
        vrotationCell1T.y += angleBsAndPrevCellEnd;//下一个生成路径模型的旋转角度值
        listcell.transform.eulerAngles = vrotationCell1T;
        Vector3 vOffset = prevCellEnd.position - tileMarker.startMarker.position;//上一个路径的结束点 与当前路径的开始点位置的差值
        listcell.transform.position = Vector3.zero + vOffset;
        listcell.transform.parent = this.transform;
        return cell;
    }

    void FlagInventoryCellForRemove()
    {
        // Retires the oldest coin cell one step late: it leaves the route queue and waits in the
        // hidden queue while the cells hidden before go to their pool. Queue.Peek throws on an
        // empty queue, so the route must hold a cell; a cell already hidden ends the call.
        CellData cell = m_InventoryqueueRouteCells.Peek();


        if (HideInventoryRoadQueue.Contains(cell))
        {
            return;
        }

        CellData oldCell = m_InventoryqueueRouteCells.Dequeue();
        dequeueCell = oldCell.goCell;
        if (HideInventoryRoadQueue.Count != 0)
        {
            foreach (CellData archivedCell in HideInventoryRoadQueue)
            {
                // recycleCell picks the pool from each cell's scene type, FORESTCOIN for tiles
                // built on the coin road.
                recycleCell(archivedCell);
            }
            HideInventoryRoadQueue.Clear();
        }
        HideInventoryRoadQueue.Enqueue(oldCell);
    }

    /// <summary>
    /// Counts 6 s of Game-state time, one frame per yield, then retires two main-road cells.
    /// </summary>
    IEnumerator WaitForDeleteLavaToturialRoad()
    {
        float t = 0f;
        while (t < 6f)
        {
            yield return 1;
            if (GameStates.state == GameStatesEnum.Game)
            {
                t += Time.deltaTime;
            }
        }
        FlagCellForRemoval();
        FlagCellForRemoval();
    }

    /// <summary>
    /// Finds the first main-route cell whose name starts with Toturial and passes it to
    /// recycleToturialCell, which destroys tutorial clones; the entry is not dequeued here.
    /// </summary>
    public void FlagLavatutorialCellForRemoval()
    {
        bool hasTutorial = false;
        foreach (var obj in m_queueMainRouteCells)
        {
            if (obj.goCell.gameObject.name.StartsWith("Toturial"))
            {
                hasTutorial = true;
            }
        }

        if (hasTutorial)
        {
            CellData oldCell = m_queueMainRouteCells.Peek();
            foreach (CellData queuedCell in m_queueMainRouteCells)
            {
                if (queuedCell.goCell.name.StartsWith("Toturial"))
                {
                    oldCell = queuedCell;
                    break;
                }
            }
            if (oldCell.goCell.name.StartsWith("Toturial"))
            {
                recycleToturialCell(oldCell);
            }
        }
    }

    /// <summary>
    /// Retires the oldest main-route cell one step late, like FlagInventoryCellForRemove. A route
    /// of one cell is left alone, so the head always stays.
    /// </summary>
    void FlagCellForRemoval()
    {
       
        if (m_queueMainRouteCells.Count <= 1)
        {

            Debug.LogError("HideRoadQueue cnt=" + HideRoadQueue.Count);
            return;
        }

        // While playing, if the runner is on a hidden cell whose name starts with lava_in_,
        // lava_out_, wolf_in or wolf_Out, the whole step is skipped, so that tile is not recycled
        // under the runner.
        if (GameStates.state == GameStatesEnum.Game )
        {
           
            string name = playerMgr.CurrentPlayerinfo.Pr.GetCurrentRoadName();
            if (name != null)
            {
                if (HideRoadQueue.Count > 0)
                {
                    foreach (var hiddenCell in HideRoadQueue)
                    {
                        if (hiddenCell.goCell.name == name)
                        {
                            if (name.StartsWith("lava_in_") || name.StartsWith("lava_out_") || name.StartsWith("wolf_in") || name.StartsWith("wolf_Out"))
                            {
                                return;
                            }
                        }
                    }
                }
            }
        
        }

        CellData cell = m_queueMainRouteCells.Peek();
        if (HideRoadQueue.Contains(cell))
        {
            return;
        }

        CellData oldCell = m_queueMainRouteCells.Dequeue();
        dequeueCell = oldCell.goCell;
        // Cells hidden earlier are disposed now. In the tutorial lava scene they are left to
        // WaitForDeleteLavaToturialRoad and the hidden queue keeps growing; in other tutorial
        // scenes each goes through recycleToturialCell, destroying tutorial clones, and
        // recycleCell, pooling the rest.
        if (HideRoadQueue.Count != 0)
        {
            if (ToturialMgr.IsInToturial)
            {
                if (ToturialMgr.Instance.mCurrentToturialSence == ToturialSenceType.LavaSence)
                {
                    StartCoroutine("WaitForDeleteLavaToturialRoad");
                }
                else
                {
                    foreach (CellData archivedCell in HideRoadQueue)
                    {
                        recycleToturialCell(archivedCell);
                        recycleCell(archivedCell);
                    }
                    HideRoadQueue.Clear();
                }
            }
            else
            {
                foreach (CellData archivedCell in HideRoadQueue)
                {
                    // Outside the tutorial a hidden cell that is also the head or the next route
                    // cell is not pooled, though it still leaves the hidden queue.
                    if (archivedCell != m_cellHead && archivedCell != m_queueMainRouteCells.Peek())
                    {
                        recycleCell(archivedCell);
                        recycleToturialCell(archivedCell);
                    }
                }
                HideRoadQueue.Clear();
            }

            
        }
        HideRoadQueue.Enqueue(oldCell);
    }

    /// <summary>
    /// Waits 10 s of frame time in any game state, then pools both alternate-route lists. Yielding
    /// a plain number only waits a frame, so its value does not change the wait.
    /// </summary>
    private IEnumerator ClearTCellData()
    {
        float time = 0.0f;
        while(time < 10f)
        {
            time += Time.deltaTime;
            yield return 1/Time.timeScale;
        }
        
        foreach (CellData cell in m_listMainAltRoute1Cells)
        {
            recycleCell(cell);
        }
        
        foreach (CellData cell in m_listMainAltRoute2Cells)
        {
            recycleCell(cell);
        }
        
        this.m_listMainAltRoute1Cells.Clear();
        this.m_listMainAltRoute2Cells.Clear();
    }
    #endregion

    /// <summary>
    /// Appends a random tile after the coin head's endMarker1 and makes it the new head.
    /// getRandomCellData follows currentSceneType, which is FORESTCOIN while on the coin road.
    /// </summary>
    public void GenerateInventoryRoads()
    {
        Transform marker = null;
        GameObject goTile = getRandomCellData();
       
        goTile.SetActive(true);
        
        GameObject cell = m_InventorycellHead.goCell;
        TileMarker tileMarker = cell.GetComponent<TileMarker>();
       marker = tileMarker.endMarker1.transform;

            CellData regularCell = null;
                regularCell = CreateRegularCell(goTile, marker);

            LoadInventoryWaypoints(regularCell.goCell);
            m_InventoryqueueRouteCells.Enqueue(regularCell);
            m_InventorycellHead = regularCell;//惯性路径的头绪路径 刚生成的路径模型
    }

    /// <summary>
    /// Appends a tutorial tile after the head's endMarker1, or endMarker2 when that is null. Its
    /// waypoints go into the tile's own ToturialRoadQueue, not the main queue, and are given to the
    /// tutorial manager for AssignStep except in the tutorial lava scene.
    /// </summary>
    public void GenerateToturialRoads(ToturialType roadType,ToturialSenceType senceType,ToturialStep AssignStep)
    {
        Transform marker = null;
        GameObject goTile = getToturialCellData(roadType, senceType);// 全是prefab;

        GameObject cell = m_cellHead.goCell;
        TileMarker tileMarker = cell.GetComponent<TileMarker>();
        if (tileMarker.endMarker1 != null)
        {
            marker = tileMarker.endMarker1.transform;
        }
        else
        {
            marker = tileMarker.endMarker2.transform;
        }
        CellData regularCell = null;     
        regularCell = CreateRegularCell(goTile, marker);
   
        loadToturialRoadWayPoints(regularCell.goCell);
        m_queueMainRouteCells.Enqueue(regularCell);
        m_cellHead = regularCell;//惯性路径的头绪路径 刚生成的路径模型


        // Outside the lava tutorial scene, any tile but the plain NONE one also retires the oldest
        // cell.
        if (roadType != ToturialType.NONE && senceType != ToturialSenceType.LavaSence)
        {
            FlagCellForRemoval();
        }

        if (ToturialMgr.Instance.mCurrentToturialSence != ToturialSenceType.LavaSence)
        {
            ToturialMgr.Instance.AssiginToturialRoadWaypt(m_cellHead.goCell.GetComponent<TileMarker>().ToturialRoadQueue, AssignStep);
        }
    }
    /// <summary>
    /// Appends a tile's waypoints to its TileMarker's ToturialRoadQueue without clearing that queue
    /// first.
    /// </summary>
    private void loadToturialRoadWayPoints(GameObject obj)
    {
        TileMarker marker = obj.GetComponent<TileMarker>();
        foreach (Transform waypt in marker.waypoints)
        {
            marker.ToturialRoadQueue.Enqueue(waypt);
        }
    }

    /// <summary>
    /// Appends the plain tutorial tile as a transition: its ToturialRoad type is forced to NONE and
    /// the object toggled off and on, its waypoints go to the main queue, and the oldest cell is
    /// retired.
    /// </summary>
    public void GenerateTourialtransitionRoads( ToturialSenceType senceType)
    {
        Transform marker = null;
        GameObject goTile = getToturialCellData(ToturialType.NONE, senceType);// 全是prefab;
        ToturialRoad ToturialRoad = goTile.GetComponent<ToturialRoad>();
        ToturialRoad.type = ToturialType.NONE;
        goTile.SetActive(false);
        goTile.SetActive(true);

        GameObject cell = m_cellHead.goCell;
        TileMarker tileMarker = cell.GetComponent<TileMarker>();

        if (tileMarker.endMarker1 != null)
        {
            marker = tileMarker.endMarker1.transform;
        }
        else
        {
            marker = tileMarker.endMarker2.transform;
        }
        CellData regularCell = null;
        regularCell = CreateRegularCell(goTile, marker);

        LoadWaypoints(regularCell.goCell);
        m_queueMainRouteCells.Enqueue(regularCell);
        m_cellHead = regularCell;//惯性路径的头绪路径 刚生成的路径模型

        FlagCellForRemoval();
    }



    /// <summary>
    /// Appends one random tile for the current scene after the head: NONE and LEFT grow from
    /// endMarker1, RIGHT from endMarker2. The prefab name decides the kind, T for T tiles, LL or LR
    /// for L tiles, others regular; a null result leaves road and head unchanged.
    /// </summary>
    public void GenerateCell(ChildRoadType type = ChildRoadType.NONE)
    {
        GameObject goTile = getRandomCellData();

        GameObject cell = m_cellHead.goCell;//路径根据末尾生成
        TileMarker tileMarker = cell.GetComponent<TileMarker>();

        CellData regularCell = null;
        Transform marker = null;
        switch (type)
        {
            case ChildRoadType.LEFT:
                marker = tileMarker.endMarker1.transform;
                break;
            case ChildRoadType.RIGHT:
                marker = tileMarker.endMarker2.transform;
                break;
            case ChildRoadType.NONE:
                marker = tileMarker.endMarker1.transform;
                break;
            default:
                break;
        }

    if (goTile.name.StartsWith("T")) // 生成T形路
        {
            regularCell = CreateTCell(goTile, marker);
        }
        else if (goTile.name.StartsWith("LL") || goTile.name.StartsWith("LR")) //生成L形路
        {
            regularCell = createLCell(goTile, marker);    
        }

        else//生成一般普通路
        {
            regularCell = CreateRegularCell(goTile, marker);           
        }

        if (regularCell != null)
        { 
            LoadWaypoints(regularCell.goCell);
            m_queueMainRouteCells.Enqueue(regularCell);
            m_cellHead = regularCell;//惯性路径的头绪路径 刚生成的路径模型
        }
    }

    #region other
    #region private method

    void randomlyGenerateCoins(TileMarker tileMarker)
    {
        if (tileMarker == null)
        {
            return;
        }
        int iRandomNumOfCoin = 0;
        // Random.Range(0, 4) with int bounds gives 0 to 3, used directly as the coin count passed
        // to setCoinsActive.
        int len = UnityEngine.Random.Range(0, 4);
        switch (len)
        {
            
            case 0:
                iRandomNumOfCoin = 0;
                break;
            case 1:
                iRandomNumOfCoin = 1;
                break;
            case 2:
                iRandomNumOfCoin = 2;
                break;
            case 3:
                iRandomNumOfCoin = 3;
                break;
            default:
                break;
        }
       
        tileMarker.setCoinsActive(iRandomNumOfCoin);
    }

    /// <summary>
    /// 初始化地图参数
    /// </summary>
    void initialParametersAndStartGame()
    {
        // Every run starts in the forest with a fresh 25 to 40 s duration, and the start tiles are
        // laid before the tutorial is reset.
        currentSceneDictionary = dictionaryForest;
        currentSceneType = SceneType.FOREST;
        fCurrentSceneDuration = getSceneRandomDuration();
        fStartSceneTime = 0.0f;
        CreateStartCells();
        if (ToturialMgr.IsInToturial)
        {
            ToturialMgr.Instance.ResetToturial();
        }
    }

    /// <summary>
    /// 回收有用的Reusable 道路
    /// </summary>
    void resetAllReusableCells()
    {
        // Pools the main road, both alternate routes, the hidden cell, the head and the hidden
        // queue, then schedules the coin road teardown, which runs after 3 s of Game-state time.
        // The hidden queue is not cleared here; reset does that.
        if (Debug.isDebugBuild)
        {
            Logger.log("resetAllReusableCells");
        }

        foreach (CellData cell in m_queueMainRouteCells)
        {
            recycleCell(cell, true);
        }
        m_queueMainRouteCells.Clear();

        foreach (CellData cell in m_listMainAltRoute1Cells)
        { 
            recycleCell(cell);
        }
        m_listMainAltRoute1Cells.Clear();

        foreach (CellData cell in m_listMainAltRoute2Cells)
        {
            recycleCell(cell);
        }
        m_listMainAltRoute2Cells.Clear();

        if (hideCell != null)
        {
            recycleCell(hideCell);
        }
        if (m_cellHead != null)
        {
            recycleCell(m_cellHead);
        }
        foreach (CellData cell in HideRoadQueue)
        {
            recycleCell(cell);
        } 
        ClearWolfRoad();
    }

    /// <summary>
    /// For each prefab, count clones are made at the origin, parented here and switched off. The
    /// key is the last clone's name, which Unity forms as prefab name plus (Clone), the same string
    /// getCell builds. Two prefabs with one name would make Add throw.
    /// </summary>
    void initialOneSceneCells(Dictionary<GameObject, int> originalDictionary, Dictionary<string, Queue> targetDictionary)
    {
        foreach (KeyValuePair<GameObject, int> item in originalDictionary)
        {
            GameObject gameObj = item.Key;
            if (gameObj == null)
            {
                continue;
            } 
           
            int count = item.Value;
            if (count <= 0)
            {
                continue;
            }
            Queue queue = new Queue();

            GameObject clone = null;
            for (int i = 0; i < count; i++)
            {
                clone = (GameObject)Instantiate(gameObj, Vector3.zero, Quaternion.identity);
                clone.transform.parent = this.transform;

                clone.SetActive(false);
                queue.Enqueue(clone);
            }
            targetDictionary.Add(clone.name, queue);
        }
    }

    void initialFrestCoinRoadSenceCells()
    {
        Dictionary<GameObject, int> originalDictionary = new Dictionary<GameObject, int>();
        // Every coin tile, entry and exit included, gets a pool of one; the other scene builders
        // below do the same for their tiles.
        originalDictionary.Add(ForestTileCoinExit, 1);
        originalDictionary.Add(ForestTileCoinEnter, 1);
        originalDictionary.Add(ForestTileCoin1, 1);
        originalDictionary.Add(ForestTileCoin2, 1);
        originalDictionary.Add(ForestTileCoin3, 1);
        originalDictionary.Add(ForestTileCoin4, 1);
        originalDictionary.Add(ForestTileCoinT, 1);

        initialOneSceneCells(originalDictionary, dictionaryFrestCoin);
    }

    void initialSkyRoadSenceCells()
    {
        Dictionary<GameObject, int> originalDictionary = new Dictionary<GameObject, int>();
        originalDictionary.Add(skyTileCombine1, 1);
        originalDictionary.Add(skyTileCombine2, 1);
        originalDictionary.Add(skyTileCombine3, 1);
        originalDictionary.Add(skyTileCombine4, 1);
        originalDictionary.Add(skyTileCombine5, 1);
        originalDictionary.Add(skyTileCombine6, 1);
        originalDictionary.Add(skyTileCombine7, 1);
        originalDictionary.Add(skyTileIn, 1);
        originalDictionary.Add(skyTileOUT, 1);
        originalDictionary.Add(SkyTileInCastle, 1);


        initialOneSceneCells(originalDictionary, dictionarySkyRoad);
    }

    void initialForestSceneCells()
    {
        Dictionary<GameObject, int> originalDictionary=new Dictionary<GameObject,int>();
        originalDictionary.Add(forestTileStartHouse, 1);
        originalDictionary.Add(forestTileHilljump, 1);
        originalDictionary.Add(forestTileHillupdown, 1);
        originalDictionary.Add(forestTileHillcurve, 1);
        originalDictionary.Add(forestTileBridge, 1);
        originalDictionary.Add(forestTileTunnel, 1);
        originalDictionary.Add(forestTileTurn_LFH, 1);
        originalDictionary.Add(forestTileTurn_RFH, 1);
        originalDictionary.Add(forestTileTurn_TB, 1);
        originalDictionary.Add(forestTileTurn_Y, 1);
        originalDictionary.Add(forestTilestraight, 1);

        initialOneSceneCells(originalDictionary, dictionaryForest);
    }

    void initialLavaSceneCells()
    {
        Dictionary<GameObject, int> originalDictionary = new Dictionary<GameObject, int>();
        originalDictionary.Add(Lava_B_LL, 1);
        originalDictionary.Add(Lava_2M_Left, 1);
        originalDictionary.Add(Lava_Long_MidBroken, 1);
        originalDictionary.Add(Lava_Long_OneSide_L, 1);
        originalDictionary.Add(Lava_Long_OneSide_R, 1);
        originalDictionary.Add(Lava_619, 1);
        originalDictionary.Add(Lava_534, 1);
        originalDictionary.Add(Lava_IN, 1);
        originalDictionary.Add(Lava_OUT, 1);

        initialOneSceneCells(originalDictionary, dictionaryLava);
    }

    void InitToturialCell()
    {
        Dictionary<GameObject, int> originalDictionary = new Dictionary<GameObject, int>();
        originalDictionary.Add(NomorlToturialRoad, 1);
        originalDictionary.Add(LavaToturialRoadL, 1);
        originalDictionary.Add(LavaToturialRoadR, 1);
        originalDictionary.Add(LLToturialRoad, 1);
        originalDictionary.Add(LRToturialRoad, 1);
        originalDictionary.Add(Jump1ToturialRoad, 1);
        originalDictionary.Add(Jump2ToturialRoad, 1);
        originalDictionary.Add(DodgeToturialRoad, 1);
        originalDictionary.Add(Slide1ToturialRoad, 1);
        originalDictionary.Add(Slide2ToturialRoad, 1);

        initialOneSceneCells(originalDictionary, dictionaryToturialRoad);
    }

    void initialCastleSceneCells()
    {
        Dictionary<GameObject, int> originalDictionary = new Dictionary<GameObject, int>();
        originalDictionary.Add(castleTileIn, 1);
        originalDictionary.Add(castleTileOut, 1);
        originalDictionary.Add(castleTileSideL, 1);
        originalDictionary.Add(castleTileLiberary, 1);
        originalDictionary.Add(castleTileCombine, 1);
        originalDictionary.Add(castleTileMainT, 1);
        originalDictionary.Add(castleTileCorridor1, 1);
        originalDictionary.Add(castleTileCorridor2, 1);
        originalDictionary.Add(castleTileTowerT, 1);
        originalDictionary.Add(castleTileGreatHall, 1);
        originalDictionary.Add(castleTilegardenL, 1);
        originalDictionary.Add(castleTilegardenstraight, 1);
        originalDictionary.Add(castleTilegardenT, 1);
        originalDictionary.Add(CastleTileInSky, 1);

        initialOneSceneCells(originalDictionary, dictionaryCastle);
    }

    private void initialDrivingSceneCells()
    {

    }

    /// <summary>
    /// Builds the scene pools once per instance. The tutorial pool is also built while the lava
    /// tutorial has not happened yet, because entering lava starts it.
    /// </summary>
    void initialAllTheSceneCells()
    {
        if (!InitSence)
        {
            initialForestSceneCells();
            initialLavaSceneCells();
            initialSkyRoadSenceCells();
            initialFrestCoinRoadSenceCells();
            initialCastleSceneCells();
            InitSence = true;
            if (ToturialMgr.IsInToturial || !ToturialMgr.mLavaOccur)
            {
                InitToturialCell();
            }
        }
    }
    private bool InitSence = false;

    GameObject getToturialCell(GameObject cell)
    {
        // The source is switched off first, so a fresh Instantiate copy starts inactive until
        // enabled below. A pooled tile is reset to the origin with no rotation, which the
        // alignment in CreateRegularCell relies on. A name outside the tutorial pool gives null.
        cell.SetActive(false);
        string cellName = cell.name + "(Clone)";
        if (!dictionaryToturialRoad.ContainsKey(cellName))
        {
            Logger.log("This cell is not in the current scene dictionary!It is name is " + cell.name);
            return null;
        }

        Queue queue = dictionaryToturialRoad[cellName];
        GameObject newCell = null;
        if (queue.Count > 0)
        {
            newCell = (GameObject)queue.Dequeue();
            Transform cellTransform = newCell.transform;
            cellTransform.rotation = Quaternion.identity;
            cellTransform.position = Vector3.zero;
        }
        else
        {
            newCell = (GameObject)Instantiate(cell, Vector3.zero, Quaternion.identity);
            newCell.SetActive(true);
            return newCell;
        }
        newCell.SetActive(true);
        return newCell;
    }


    /// <summary>
    /// 用于给外部使用
    /// Gets the cell.
    /// </summary>
    /// <returns>The cell.</returns>
    /// <param name="cell">The cell prefab to fetch an instance of.</param>
    GameObject getCell(GameObject cell)
    {
     
        cell.SetActive(false);
        string cellName = cell.name + "(Clone)";
         Queue queue=null; 
        // A name missing from the current dictionary is looked up in the forest, sky, castle and
        // lava pools in that order, with errors logged.
        if (!currentSceneDictionary.ContainsKey(cellName))
        {
            if (dictionaryForest.ContainsKey(cellName))
            {
                queue = dictionaryForest[cellName];
            }
            else if (dictionarySkyRoad.ContainsKey(cellName))
            {
                queue = dictionarySkyRoad[cellName];
            }
            else if (dictionaryCastle.ContainsKey(cellName))
            {
                queue = dictionaryCastle[cellName];
            }
            else if (dictionaryLava.ContainsKey(cellName))
            {
                queue = dictionaryLava[cellName];
            }
            Debug.LogError("currentSceneDictionary =="+currentSceneDictionary.Equals(dictionaryFrestCoin));
            Debug.LogError("This cell is not in the current scene dictionary!It is name is " + cell.name+"__-CurrentScene="+currentSceneType);
        }
        else
        {
             queue = currentSceneDictionary[cellName];
        }
       
        GameObject newCell = null;
        // An empty pool falls back to Instantiate; in the tutorial the prefab is listed so
        // destroyAllTempTutoriaCell can destroy copies later. A pooled tile is toggled off and on
        // to rerun its disable and enable handlers, and tiles with a TileMarker get ReWind, with
        // no error if nothing handles it.
        if (queue.Count > 0)
        {
            newCell = (GameObject)queue.Dequeue();
            Transform cellTransform = newCell.transform;
            cellTransform.rotation = Quaternion.identity;
            cellTransform.position = Vector3.zero;
        }
        else
        {

            if (Game.bIsTutorial)
            {
                newCell = (GameObject)Instantiate(cell, Vector3.zero, Quaternion.identity);
                listTutorialCells.Add(cell);
                newCell.SetActive(true);
                return newCell;
            }
            newCell = (GameObject)Instantiate(cell, Vector3.zero, Quaternion.identity);  
            newCell.SetActive(true);
            return newCell;
        }
        newCell.SetActive(false);
        newCell.SetActive(true);
        TileMarker tileMarker = newCell.GetComponent<TileMarker>();
        if (tileMarker != null)
        {
            newCell.SendMessage("ReWind", SendMessageOptions.DontRequireReceiver);
        }
        return newCell;
    }

    /// <summary>
    /// Null data, a null object or a name outside the coin pool leave the tile untouched; a pool
    /// already holding five or more copies has the extra destroyed at once.
    /// </summary>
    void recycleInventoryCell(CellData cellData)
    {
        if (cellData == null)
        {
            return;
        }
        if (cellData.goCell == null)
        {
            return;
        }

        Dictionary<string, Queue> cellDictionary = null;
        cellDictionary = dictionaryFrestCoin;

        GameObject targetGameObj = cellData.goCell;

         string gameObjName = targetGameObj.name;
        if (!cellDictionary.ContainsKey(gameObjName))
        {
            return;
        }

        targetGameObj.SetActive(false);

        Queue queue = cellDictionary[gameObjName];
        // The coin road's head is also in its route queue, so it can come back twice.
        if (queue.Contains(targetGameObj))
        {
            return;
        }

        if (queue.Count < 5)
        {
            queue.Enqueue(targetGameObj);
        }
        else
        {
            DestroyImmediate(targetGameObj);
        }
    }

    /// <summary>
    /// Destroys tutorial clones. Other objects are left alone unless one is StartCell, which is
    /// switched off and returned once to the forest pool under its own name.
    /// </summary>
    void recycleToturialCell(CellData cellData)
    {
        Dictionary<string, Queue> cellDictionary = null;
        cellDictionary = dictionaryToturialRoad;

        GameObject targetGameObj = cellData.goCell;

        string gameObjName = targetGameObj.name;
        if (!cellDictionary.ContainsKey(gameObjName))
        {
            if (targetGameObj == StartCell)
            {
                targetGameObj.SetActive(false);

                Queue queue2 = dictionaryForest[gameObjName];
                if (!queue2.Contains(targetGameObj))
                {
                    queue2.Enqueue(targetGameObj);
                }
            }
            return;
        }

        targetGameObj.SetActive(false);

        DestroyObject(cellData.goCell);
    }

    /// <summary>
    /// The pool follows the scene type stamped at creation. A name outside that pool is destroyed
    /// if it is a tutorial clone and otherwise left as it is; an object already in its pool is not
    /// enqueued again, so cells listed in several queues can be recycled from each.
    /// </summary>
    void recycleCell(CellData cellData, bool forceRecycle = false)
    {
        Dictionary<string, Queue> cellDictionary = null;
        switch (cellData.sceneType)
        {
            case SceneType.FOREST:
            cellDictionary = dictionaryForest;
            break;
        case SceneType.LAVA:
            cellDictionary = dictionaryLava;
            break;
        case SceneType.CASTLE:
            cellDictionary = dictionaryCastle;
            break;
        case SceneType.SKYROAD:
            cellDictionary = dictionarySkyRoad;
            break;
        case SceneType.FORESTCOIN:
            cellDictionary = dictionaryFrestCoin;
            break;

        }

        GameObject targetGameObj = cellData.goCell;

        string gameObjName = targetGameObj.name;
        if (!cellDictionary.ContainsKey(gameObjName))
        {
            if (dictionaryToturialRoad.ContainsKey(gameObjName))
            {
                DestroyObject(cellData.goCell);
            }
            
            return;
        }

        targetGameObj.SetActive(false);

        Queue queue2 = cellDictionary[gameObjName];
        if (!queue2.Contains(targetGameObj))
        {
            queue2.Enqueue(targetGameObj);
        }
    }

    /// <summary>
    /// Random.Range with float bounds includes both ends: forest 25 to 40 s, lava, castle and sky
    /// 40 to 55 s, coin 20 to 30 s; NONE gets 0. The result follows currentSceneType, so callers
    /// set the new scene first.
    /// </summary>
    float getSceneRandomDuration()
    {
        float duration = 0.0f;
        switch (currentSceneType)
        {
            case SceneType.FOREST:
            duration = UnityEngine.Random.Range(25.0f, 40.0f);
            break;
            case SceneType.LAVA:
            case SceneType.CASTLE:
            case SceneType.SKYROAD:
            duration = UnityEngine.Random.Range(40.0f, 55.0f);
            break;
            case SceneType.FORESTCOIN:
            duration = UnityEngine.Random.Range(20.0f, 30.0f);
            break;
        
        }
        return duration;
    }

    /// <summary>
    /// Picks a coin index 0 to 4 that is neither the last index nor one of the up to three in
    /// ForestCoinroadqueue; len is 10 to 19, so Range(0, 5 + len) mod 5 reaches every index.
    /// Example: recent 0, 2, 4 leave 1 or 3. The oldest entry is dropped before adding once three
    /// are kept.
    /// </summary>
    GameObject getRandomForestcoinCell(bool isT=false)
    {
        GameObject cell = null;
        int roadIndex = 0;
        do
        {
            int len = UnityEngine.Random.Range(10, MaxQueueSize);
            roadIndex = UnityEngine.Random.Range(0, 5+len)%(5);
        } while (roadIndex == lastFroadIndex || ForestCoinroadqueue.Contains(roadIndex));

        lastFroadIndex = roadIndex;
        if (ForestCoinroadqueue.Count > 2)
        {
            ForestCoinroadqueue.Dequeue();
            ForestCoinroadqueue.Enqueue(roadIndex);
        }
        else
        {
            ForestCoinroadqueue.Enqueue(roadIndex);
        }
        switch (roadIndex)
        {
            case 0:
                cell = ForestTileCoin1;
                break;
            case 1:
                cell = ForestTileCoin2;
                break;
            case 2:
                cell = ForestTileCoin3;
                break;
            case 3:
                cell = ForestTileCoin4;
                break;
            case 4:
                cell = ForestTileCoinT;
                break;
            default:
                break;
        }

        return cell;
    }

    GameObject getNormalToturialCell()
    {
        return NomorlToturialRoad;
    }

    /// <summary>
    /// Forest index 0 to 7 by mod 8, with the same last-index and three-recent checks. Before a
    /// character is ready the index is redrawn mod 7 with no check, so the straight tile, 7, is
    /// never picked then, while the history keeps the first draw.
    /// </summary>
    GameObject getRandomForestCell(bool isT = false)
    {
        GameObject cell = null;
            int roadIndex = 0;
            do
            {
                 int len = UnityEngine.Random.Range(10, MaxQueueSize);
                 roadIndex = UnityEngine.Random.Range(0, 7 + len) % (8);
            } while (roadIndex == lastFroadIndex || Forestroadqueue.Contains(roadIndex));

            lastFroadIndex = roadIndex;
            if (Forestroadqueue.Count > 2)
            {
                Forestroadqueue.Dequeue();
                Forestroadqueue.Enqueue(roadIndex);
            }
            else
            {
                Forestroadqueue.Enqueue(roadIndex);
            }
            if (!PreparedPlayerFished)
            {
                int len = UnityEngine.Random.Range(10, MaxQueueSize);
                roadIndex = UnityEngine.Random.Range(0, 7 + len) % (7);
            }
            switch (roadIndex)
            {
                case 0:
                    cell = forestTileHillupdown;
                    break;
                case 1:
                    cell = forestTileHilljump;
                    break;
                case 2:
                    cell = forestTileHillcurve;
                    break;
                case 3:
                    cell = forestTileBridge;
                    break;
                case 4:
                    cell = forestTileTunnel;
                    break;
                case 5:
                    cell = forestTileTurn_Y;
                    break;
                case 6:
                    // Random.Range(0, 20) mod 3 gives 0 and 1 seven times each and 2 six times, so
                    // RFH, LFH and TB come 7, 7 and 6 times in 20.
                    int turn = UnityEngine.Random.Range(0, MaxQueueSize) % 3;
                    if (turn == 1)
                    {
                        cell = forestTileTurn_LFH;
                    }
                    else if (turn == 2)
                    {
                        cell = forestTileTurn_TB;
                    }
                    else
                    {
                        cell = forestTileTurn_RFH;
                    }
                    break;
                case 7:
                    cell = forestTilestraight;
                    break;
                default:
                    break;
            }

            if (cell.activeSelf)
            {
                cell.SetActive(false);
            }
            cell.SetActive(true);
        return cell;
    }

    /// <summary>
    /// Sky index 0 to 6 by mod 7, sharing Forestroadqueue and lastFroadIndex with the forest and
    /// lava pickers, so recent forest indices also block sky indices.
    /// </summary>
    GameObject getRandomSkyRoadCell(bool isT = false)
    {
        GameObject cell = null;

        int roadIndex = 0;
        do
        {
             int len = UnityEngine.Random.Range(10, MaxQueueSize);
             roadIndex = UnityEngine.Random.Range(0, 14 + len) % (7);
        } while (roadIndex == lastFroadIndex || Forestroadqueue.Contains(roadIndex));

        if (Forestroadqueue.Count > 2)
        {
            Forestroadqueue.Dequeue();
            Forestroadqueue.Enqueue(roadIndex);
        }
        else
        {
            Forestroadqueue.Enqueue(roadIndex);
        }

        switch (roadIndex)
        {
            case 0:
                cell = skyTileCombine1;
                break;
            case 1:
                cell = skyTileCombine2;
                break;
            case 2:
                cell = skyTileCombine3;
                break;
            case 3:
                cell = skyTileCombine4;
                break;
            case 4:
                cell = skyTileCombine5;
                break;
            case 5:
                cell = skyTileCombine6;
                break;
            case 6:
                cell = skyTileCombine7;
                break;
            default:
                break;
        }
        lastFroadIndex = roadIndex;
        return cell;
    }

    /// <summary>
    /// Lava index 0 to 5 by mod 6 with the same shared history; index 3 picks the left or right
    /// one-side tile with even odds.
    /// </summary>
    GameObject getRandomLavaCell()
    {
        GameObject cell = null;
        int roadIndex = 0;
        do
        {
            int len = UnityEngine.Random.Range(10, MaxQueueSize);
            roadIndex = UnityEngine.Random.Range(0, 14 + len) % (6);
        } while (roadIndex == lastFroadIndex || Forestroadqueue.Contains(roadIndex));

        if (Forestroadqueue.Count > 2)
        {
            Forestroadqueue.Dequeue();
            Forestroadqueue.Enqueue(roadIndex);
        }
        else
        {
            Forestroadqueue.Enqueue(roadIndex);
        }
        switch (roadIndex)
        {
            case 0:
                cell = Lava_B_LL;
                break;
            case 1:
                cell = Lava_619;
                break;
            case 2:
                cell = Lava_534;
                break;
            case 3:
                int side = UnityEngine.Random.Range(0, 2);
                if (side == 1)
                {
                    cell = Lava_Long_OneSide_L;
                }
                else
                {
                    cell = Lava_Long_OneSide_R;
                }
                break;
            case 4:
                cell = Lava_Long_MidBroken;
                break;
            case 5:
                cell = Lava_2M_Left;
                break;
            default:
                break;
        }
        lastFroadIndex = roadIndex;
        return cell;
    }

    /// <summary>
    /// A group 0 to 2 is redrawn while it equals lastFroadIndex, then a tile within it: group 0 has
    /// five tiles, group 1 three, and group 2 four slots where the combine tile takes two. No
    /// history queue is used, and a shared lastFroadIndex of 3 or more causes no redraw.
    /// </summary>
    GameObject getRandomCastleCell()
    {
        GameObject cell = null;
        int roadIndex = 0;
        roadIndex = UnityEngine.Random.Range(0, 3);
        while (roadIndex == lastFroadIndex)
        {
            roadIndex = UnityEngine.Random.Range(0, 3 + roadIndex) % 3;
        }

        if (roadIndex == 0)
        {
            int len = UnityEngine.Random.Range(0, 5);
            switch (len)
            {
                case 0:
                    cell = castleTileSideL;
                    break;
                case 1:
                    cell = castleTileLiberary;
                    break;
                case 2:
                    cell = castleTileMainT;
                    break;
                case 3:
                    cell = castleTileTowerT;
                    break;
                case 4:
                    cell = castleTileGreatHall;
                    break;
                default:
                    break;
            }
        }
        else if (roadIndex == 1)
        {
            int len = UnityEngine.Random.Range(0, 3);
            switch (len)
            {
                case 0:
                    cell = castleTilegardenL;
                    break;
                case 1:
                    cell = castleTilegardenstraight;
                    break;
                case 2:
                    cell = castleTilegardenT;
                    break;
                default:
                    break;
            }
        }
        else
        {
            int len = UnityEngine.Random.Range(0, 4);
            switch (len)
            {
                case 0:
                    cell = castleTileCombine;
                    break;
                case 1:
                    cell = castleTileCombine;
                    break;
                case 2:
                    cell = castleTileCorridor1;
                    break;
                case 3:
                    cell = castleTileCorridor2;
                    break;
                default:
                    break;
            }
        }
        lastFroadIndex = roadIndex;
        return cell;
    }

    GameObject getRandomDrivingCell()
    {
        GameObject cell = null; 
        return cell;

    }
    #endregion

    #region cell data
   /// <summary>
   /// Maps a road type and scene to its prefab and loops until getToturialCell returns an instance.
   /// The lava scene knows only SWIPL and SWIPR; the normal scene knows NONE, both turns, DODGE,
   /// JUMP, JUMP2, SLIDE and SLIDE2.
   /// </summary>
   GameObject getToturialCellData(ToturialType roadtype, ToturialSenceType type)
   {
        GameObject goobj = null;
       
        while (goobj == null)
        {
            switch (type)
            {
                case ToturialSenceType.LavaSence:
                    switch (roadtype)
                    {
                        case ToturialType.SWIPL:
                            goobj = LavaToturialRoadL;
                            break;
                        case ToturialType.SWIPR:
                            goobj = LavaToturialRoadR;
                            break;
                        default:
                            break;
                    }
                    break;
                case ToturialSenceType.NomoralSence:
                    switch (roadtype)
                    {
                        case ToturialType.NONE:
                            goobj = NomorlToturialRoad;
                            break;
                        case ToturialType.TURNLEFT:
                            goobj = LLToturialRoad;
                            break;
                        case ToturialType.TURNRIGHT:
                            goobj = LRToturialRoad;
                            break;
                        case ToturialType.DODGE:
                            goobj = DodgeToturialRoad;
                            break;
                        case ToturialType.JUMP:
                            goobj = Jump1ToturialRoad;
                            break;
                        case ToturialType.JUMP2:
                            goobj = Jump2ToturialRoad;
                            break;
                        case ToturialType.SLIDE:
                            goobj = Slide1ToturialRoad;
                            break;
                        case ToturialType.SLIDE2:
                            goobj = Slide2ToturialRoad;
                            break;
                        default:
                            break;
                    }
                    break;
                default:
                    break;
            }
         
            goobj = getToturialCell(goobj);
        }
        return goobj;
        
   }
    GameObject getRandomCellData()//用来获取随机道路片段
    {
        GameObject goobj = null;
     
        // Draws a random tile for currentSceneType and fetches a pooled or new instance, looping
        // while the result is null.
        while (goobj == null)
        {
            switch (currentSceneType)
            {
                case SceneType.FOREST:
                    goobj = getRandomForestCell(false);

                    break;
                case SceneType.LAVA:

                    goobj = getRandomLavaCell();

                    break;
                case SceneType.CASTLE:

                    goobj = getRandomCastleCell();

                    break;
                case SceneType.SKYROAD:
                    goobj = getRandomSkyRoadCell(false);

                    break;
                case SceneType.FORESTCOIN:
                    goobj = getRandomForestcoinCell(false);
                    break;

             
                default:
                    break;
            }

            goobj = getCell(goobj);//用动画播放完之后，关闭。在这个函数里，会再一次激活它，然后将路径改变了方向的GameObject赋给goobj
        }
        return goobj;
    }
    #endregion

    #region change scene
    /// <summary>
    /// From forest the road goes to lava, sky or castle; from sky or castle it returns to forest or
    /// crosses to the other; from lava it returns to forest. A new duration is then drawn and the
    /// timer reset.
    /// </summary>
    void changeSceneType()
    {
        //确保下一个转接区是在直路上，而不会在T路或弯路上
        if (m_cellHead.cellType != CellType.Normal)
        {
            return;
        }

        SceneType oldSceneType = currentSceneType;//初始值是0
        if (currentSceneType == SceneType.FOREST)//初始值是0
        {
            // nextScene means 0 lava, 1 sky, 2 castle, and the loop ends only on a value other
            // than the previous pick. C# % keeps the sign, so the first time, with lastSceneType
            // -1, a sum of -1 gives -1 and is drawn again. Then, with a green or black dragon
            // active, a lava pick becomes sky or castle at random.
            int nextScene=0;
            int len = UnityEngine.Random.Range(0, 3)+lastSceneType;
            do
            {
                nextScene = (UnityEngine.Random.Range(0, 11)+ len)%3;
            } while (nextScene == lastSceneType);
            if (ChestMgr.Instance.mGreenDragon.enabled || ChestMgr.Instance.mBlackDragon.enabled)
            {
                if (nextScene == 0)
                {
                    nextScene = UnityEngine.Random.Range(1, 3);
                }
            }
            lastSceneType = nextScene;
            switch (nextScene)
            {
                case 0:
                    currentSceneType = SceneType.LAVA;
                    currentSceneDictionary = dictionaryLava;
                    break;
                case 1:
                    currentSceneType = SceneType.SKYROAD;
                    currentSceneDictionary = dictionarySkyRoad;
                    break;
                case 2:
                    currentSceneType = SceneType.CASTLE;
                    currentSceneDictionary = dictionaryCastle;
                    break;
                default:
                    break;
            }
        
            // Scene and dictionary change first here, so the entry tile comes from the new scene's
            // pool and is stamped with the new scene.
            generateTransitionalCell();
        }
        else if (currentSceneType == SceneType.CASTLE || currentSceneType == SceneType.SKYROAD)
        {
            // The static toggle flips on each exit from sky or castle, starting at 0: the first
            // exit gets 1 and returns to forest, the next gets 0 and crosses over, alternating
            // after that. For exits to forest the tile is built before the switch, from and back
            // to the old scene's pool.
            LastSkyCastleForestTransType = (LastSkyCastleForestTransType + 1) % 2;
            if (currentSceneType == SceneType.CASTLE)
            {
                if (LastSkyCastleForestTransType == 0)
                {
                    generateTransitionalCell(SceneType.SKYROAD);
                }
                else
                {
                    generateTransitionalCell();
                    currentSceneType = SceneType.FOREST;
                    currentSceneDictionary = dictionaryForest; 
                }
            }
            else if (currentSceneType == SceneType.SKYROAD)
            {
                if (LastSkyCastleForestTransType == 0)
                {
                    generateTransitionalCell(SceneType.CASTLE);
                }
                else
                {
                    generateTransitionalCell();
                    currentSceneType = SceneType.FOREST;
                    currentSceneDictionary = dictionaryForest;
                }
            }
        }
        else
        {
            // Leaving lava: the exit tile is built while lava is still current, then the road
            // returns to forest.
            generateTransitionalCell();

            currentSceneType = SceneType.FOREST;
            currentSceneDictionary = dictionaryForest;
        }

        fCurrentSceneDuration = getSceneRandomDuration();
        fStartSceneTime = 0;
        if (Debug.isDebugBuild)
        {
            Logger.log("changeSceneType(),oldSceneType: " + oldSceneType + " currentSceneType: " + currentSceneType);
        }
    }

    /// <summary>
    /// 生成转接区地图道路
    /// </summary>
    /// <param name="type">The scene to switch to directly, or NONE.</param>
    void generateTransitionalCell(SceneType type=SceneType.NONE)
    {
        // Entry tiles from forest follow the new currentSceneType; from sky or castle the cross
        // tile is used when type names the other, otherwise the exit tile. When nothing matches,
        // no tile is added.
        GameObject gameObj=null;
        switch (m_cellHead.sceneType)
        {
            case SceneType.FOREST:
                switch (currentSceneType)
                {
                    case SceneType.LAVA:
                        gameObj = Lava_IN;
                        break;
                    case SceneType.CASTLE:
                        gameObj = castleTileIn;
                        break;
                    case SceneType.SKYROAD:
                        gameObj = skyTileIn;
                        break;
                    default:
                        break;
                }
                break;
            case SceneType.CASTLE:
                if (type==SceneType.SKYROAD)
                {
                    gameObj = CastleTileInSky;
                }
                else
                {
                    gameObj = castleTileOut;
                }
                break;
            case SceneType.LAVA:
                gameObj = Lava_OUT;
                break;
            case SceneType.SKYROAD:
                if (type == SceneType.CASTLE)
                {
                    gameObj = SkyTileInCastle;
                }
                else
                {
                    gameObj = skyTileOUT;
                }
                break;
            default:
                break;
        }
        if (gameObj != null)
        {
            TileMarker tileMarker = m_cellHead.goCell.GetComponent<TileMarker>();
            // changeSceneType only gets here with a normal head, whose single exit is endMarker1.
            Transform marker = tileMarker.endMarker1.transform;
            if (marker == null)
            {
                Logger.logError("transitionalCell ||endmarker is null!");
            }

            CellData regularCell = CreateRegularCell(getCell(gameObj), marker);
            if (regularCell == null)
            {
                return;
            }
            LoadWaypoints(regularCell.goCell);
            m_queueMainRouteCells.Enqueue(regularCell);
            m_cellHead = regularCell;
            if (Debug.isDebugBuild)
            {
                Logger.log("generateTransitionalCell()");
            }

                // A sky-castle crossing switches scene only after the crossing tile has been built
                // from the old pool.
                if (type == SceneType.SKYROAD)
                {
                    currentSceneType = SceneType.SKYROAD;
                    currentSceneDictionary = dictionarySkyRoad;
                }

                else if (type == SceneType.CASTLE)
                {
                    currentSceneType = SceneType.CASTLE;
                    currentSceneDictionary = dictionaryCastle;
                }
            
            if (gameObj == Lava_IN)
            {
               // The first lava entry while the lava tutorial has not happened starts that
               // tutorial.
               if (ToturialMgr.mLavaOccur == false)
               {
                   // 在这里启动状态机
                   ToturialMgr.Instance.EnterIntoLavaToturial();
               }
            } 
        } 
    }
    #endregion

    #region create tutorial cell
    void createTutorialStartCell()
    {
        // Lays the start house in the forest scene and passes 3 to setCoinsActive, the top value
        // randomlyGenerateCoins can pick.
        CellData firstCell = new CellData(CellType.Normal, SceneType.FOREST);
        firstCell.goCell = getCell(forestTileStartHouse);
        firstCell.goCell.SetActive(true);
        firstCell.goCell.transform.parent = this.transform;
        m_cellHead = firstCell;
        m_queueMainRouteCells.Enqueue(firstCell);
        LoadWaypoints(firstCell.goCell);

        TileMarker tileMarker = m_cellHead.goCell.GetComponent<TileMarker>();
        tileMarker.setCoinsActive(3);
        createTutorialStraightCell(0);
    }
    void createTutorialStraightCell(int type, int tutorialtype = -1)
    {
    }

    void createTutorialLCell(int type)
    {
    }

    void createTutorialObstacleCell()
    {
        createTutorialStraightCell(1);
        createTutorialStraightCell(0);
    }

    void createTutorialPitCell()
    {

    }

    void createTutorialSlidingObstacleCell()
    {
        createTutorialStraightCell(2);
        createTutorialStraightCell(0);
    }

    void createTutorialZombieJumpCell()
    {
        createTutorialStraightCell(3);
        createTutorialStraightCell(0);
    }

    void createTutorialZombieSlideCell(int fixedtoturialtype = -1)
    {
        createTutorialStraightCell(4, fixedtoturialtype);
        createTutorialStraightCell(0);
    }

    void createTutorialLLCell()
    {
        createTutorialLCell(0);
    }

    void createTutorialLRCell()
    {
        createTutorialLCell(1);
    }

    void createTutorialTileDeviceCell(int toturialtype)
    {
        createTutorialStraightCell(0);
        createTutorialStraightCell(5, 7);
        createTutorialStraightCell(0);
    }

    void createTutorialCell(int tutorialCellType,int fixedtoturialtype=-1)
    {
        // Dispatches tutorial cell numbers 0 to 8 to their builders; other numbers do nothing.
        switch (tutorialCellType)
        {
            case 0:
                createTutorialObstacleCell();
                break;
            case 1:
                createTutorialPitCell();
                break;
            case 2:
                createTutorialSlidingObstacleCell();
                break;
            case 3:
                createTutorialZombieJumpCell();
                break;
            case 4:
                createTutorialZombieSlideCell(fixedtoturialtype);
                break;
            case 5:
                createTutorialLLCell();
                break;
            case 6:
                createTutorialLRCell();
                break;
            case 7:
                createTutorialTileDeviceCell(7);
                break;
            case 8:
                createTutorialStraightCell(0);
                break;
            default:
                break;
           

        }
    }
    #endregion

    #endregion

    #region Public Fields
    /// <summary>
    /// Branch tile whose left and right queues GetNextWaypoint drains; UpdateCells extends a branch
    /// only when this is the head's TileMarker, and PlayerForceChooseRoads chooses nothing while it
    /// is null.
    /// </summary>
    [HideInInspector]
    public TileMarker CurrentTurnTilemarker;

    /// <summary>
    /// Window for ChooseLeftPath and ChooseRightPath; this class only ever clears it.
    /// </summary>
    [HideInInspector]
    public bool PlayerCanChoose;

    /// <summary>
    /// CurrentChooseType tells UpdateCells which branch to build, PlayerchoseType tells
    /// GetNextWaypoint which branch queue to read; this class only sets CurrentChooseType back to
    /// NONE.
    /// </summary>
    [HideInInspector]
    public ChildRoadType CurrentChooseType= ChildRoadType.NONE;
    [HideInInspector]
    public ChildRoadType PlayerchoseType = ChildRoadType.NONE;
    [HideInInspector]
    public bool remaindWaypt = true;

    public Camera mCam;
    public GameObject SkyTileInCastle;
    public GameObject CastleTileInSky;

    public GameObject ForestTileCoinEnter;
    public GameObject ForestTileCoin1;
    public GameObject ForestTileCoin2;
    public GameObject ForestTileCoin3;
    public GameObject ForestTileCoin4;
    public GameObject ForestTileCoinT;
    public Transform TileCoinstartPosMarker;

    /// <summary>
    /// While true, GetNextWaypoint reads only the coin waypoint queue; ExitForestCoinsSence leaves
    /// it unchanged.
    /// </summary>
    [HideInInspector]
    public bool EnabledForesetCoinsSence=false; 
    #endregion
    public GameObject skyTileCombine1;
    public GameObject skyTileCombine2;
    public GameObject skyTileCombine3;
    public GameObject skyTileCombine4;
    public GameObject skyTileCombine5;
    public GameObject skyTileCombine6;
    public GameObject skyTileCombine7;
    public GameObject skyTileIn;
    public GameObject skyTileOUT;
    #region forest
    public GameObject forestTileHilljump;
    public GameObject forestTileStartHouse;
    public GameObject forestTileHillupdown;
    public GameObject forestTileHillcurve;
    public GameObject forestTileBridge;
    public GameObject forestTileTunnel;
    public GameObject forestTileTurn_LFH;
    public GameObject forestTileTurn_RFH;
    public GameObject forestTileTurn_TB;
    public GameObject forestTileTurn_Y;
    public GameObject forestTilestraight;

    public GameObject ForestTileCoinExit;
    #endregion
    #region lava
    public GameObject Lava_2M_Left;
    public GameObject Lava_B_LL;
    public GameObject Lava_619;
    public GameObject Lava_534;
    public GameObject Lava_Long_MidBroken;
    public GameObject Lava_Long_OneSide_L;
    public GameObject Lava_Long_OneSide_R;
    public GameObject Lava_IN;
    public GameObject Lava_OUT;

    [HideInInspector]
    public bool LavaSenceEnabled;
    #endregion
    #region castle
    public GameObject castleTileIn;
    public GameObject castleTileOut;
    public GameObject castleTileSideL;
    public GameObject castleTileLiberary;
    public GameObject castleTileMainT;
    public GameObject castleTileCorridor1;
    public GameObject castleTileCorridor2;
    public GameObject castleTileTowerT;
    public GameObject castleTileGreatHall;
    public GameObject castleTilegardenL;
    public GameObject castleTilegardenstraight;
    public GameObject castleTilegardenT;
    public GameObject castleTileCombine;
    #endregion

    public PlayerManager playerMgr;

    /// <summary>
    /// Request for one more tile, set from outside; UpdateCells or UpdateInventoryCells clears it
    /// on its next run whether or not a tile is added.
    /// </summary>
    public bool mGenerateCell = false;
    public bool ChosedLR = false;
    #region Private Fields

    #region parameter

    private PlayerRunner playerRunner;
    private static PlayerChangedNtf cb;

    /// <summary>
    /// Newest main-road cell, the one the next tile attaches to; it is normally also the last entry
    /// of m_queueMainRouteCells.
    /// </summary>
    CellData m_cellHead = null;
    CellData hideCell = null;
    GameObject dequeueCell = null;
    GameObject goTutorialDestination;
    // make sore the Key words In the Dictionary is the same as Object name
    Hashtable hashtableReusableCells;

    [HideInInspector]
    public bool m_isT = false;

    #endregion

    #region reusable cell queue
    /// <summary>
    /// Cells already off the route, waiting one retirement step before going back to their pool.
    /// </summary>
    Queue<CellData> HideRoadQueue = new Queue<CellData>();
    #endregion

    #region forest coins Cell datas
    /// <summary>
    /// Recent coin tile indices, at most three, avoided by getRandomCoinCell's picker.
    /// </summary>
    Queue<int>ForestCoinroadqueue =new Queue<int>();
    #endregion
    #region forest Cell datas
    /// <summary>
    /// Recent indices, at most three, shared by the forest, sky and lava pickers.
    /// </summary>
    Queue<int> Forestroadqueue = new Queue<int>();
    #endregion
    #region Activate Cell datas
    /// <summary>
    /// A cell's SceneType picks its pool in recycleCell; NONE as the generateTransitionalCell
    /// argument means no sky-castle crossing.
    /// </summary>
    public enum SceneType { FOREST = 0, LAVA = 1, CASTLE = 2, FORESTCOIN = 3, SKYROAD = 4, NONE = 5 }
    //queue for road cells yet to be flagged for garbage collectioning
    private const int MaxQueueSize = 20;

    /// <summary>
    /// MaxQueueSize is both an initial capacity and the exclusive upper bound in the random
    /// pickers; these capacities are starting sizes, not limits.
    /// </summary>
    private const int MaxWaypointQueueSize = 200;
    /// <summary>
    /// Static, so this queue is shared by every instance and kept across scene loads.
    /// </summary>
    private static Queue<Transform> m_queueWaypoints = new Queue<Transform>(MaxWaypointQueueSize);
    private Queue<CellData> m_queueMainRouteCells = new Queue<CellData>(MaxQueueSize);
    private List<CellData> m_listMainAltRoute1Cells = new List<CellData>(MaxQueueSize);
    private List<CellData> m_listMainAltRoute2Cells = new List<CellData>(MaxQueueSize);

    /// <summary>
    /// Each pool maps a clone name, prefab name plus (Clone), to a non-generic Queue of inactive
    /// instances.
    /// </summary>
    private Dictionary<string, Queue> dictionaryForest = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> dictionaryLava = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> dictionaryCastle = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> dictionaryFrestCoin = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> dictionarySkyRoad = new Dictionary<string, Queue>();
    private Dictionary<string, Queue> dictionaryToturialRoad = new Dictionary<string, Queue>();

    private static GameObject isusingCell = null;
    /// <summary>
    /// Previous forest exit pick as 0 lava, 1 sky, 2 castle, not a SceneType value; -1 before the
    /// first.
    /// </summary>
    private static int lastSceneType = -1;
    private static int LastSkyCastleForestTransType = 0;
    /// <summary>
    /// Last index from whichever random picker ran last, shared by all scene pickers.
    /// </summary>
    private static int lastFroadIndex = 0;

    /// <summary>
    /// Pool getCell searches first; it is switched together with currentSceneType.
    /// </summary>
    private Dictionary<string, Queue> currentSceneDictionary;
    public SceneType currentSceneType = SceneType.FOREST;
    /// <summary>
    /// Seconds the current scene lasts and seconds of Game-state time spent in it so far.
    /// </summary>
    private float fCurrentSceneDuration = 0;
    private float fStartSceneTime = 0;
    #endregion

    int cntofnoTLroad = 0;
    int cntofnoCurve = 0;
    private int HouseStrgihtCnt=0;

    public int dockInQueueNO = -1;

    #region waterSpecial
    /// <summary>
    /// The UV speed for the water's scrolling texture.
    /// </summary>
    Vector2 waterUV = new Vector2(0f, 0f);

    Vector3 waterPos = new Vector3(0f, 0f, 0f);
    public Transform water;

    #endregion

    #region inventory cell 
    /// <summary>
    /// Coin-road versions of the main waypoint, route and hidden queues and head, so the main
    /// road's queues are not touched while the coin road runs.
    /// </summary>
    private static Queue<Transform> m_InventoryqueueWaypoints = new Queue<Transform>(MaxWaypointQueueSize);
    Queue<CellData> m_InventoryqueueRouteCells = new Queue<CellData>(MaxQueueSize);
    Queue<CellData> HideInventoryRoadQueue = new Queue<CellData>();
    CellData m_InventorycellHead = null;
    #endregion

    Vector3 savedPosition = Vector3.zero;
    Quaternion savedRotation;
    Quaternion savedPlayerRotation;
    SceneType savedSceneType;
    float savedSceneDuration;
    Dictionary<string, Queue> savedSceneDictionary;


    #endregion

    #region cellmgr mainRoute way point

    Transform LastWaypoint;
    #endregion


    /// <summary>
    /// Set by the first successful character callback; it gates Update and changes how the forest
    /// picker draws.
    /// </summary>
    private bool PreparedPlayerFished = false;

    #region CellData

    /// <summary>
    /// Cell data struct
    /// </summary>
    public enum CellType { Normal = 0, TurnLeft = 1, TurnRight = 2, T = 3 }

    /// <summary>
    /// Record for one placed tile: cellType tells UpdateCells how to extend after it, sceneType
    /// picks its pool on recycling, and tilemarker is filled only for T cells.
    /// </summary>
    class CellData
    {
        public CellType cellType;
        public SceneType sceneType;
        public GameObject goCell;
        public TileMarker tilemarker;

        public CellData(CellType cellType = CellType.Normal, SceneType sceneType = SceneType.FOREST)
        {
            this.cellType = cellType;
            this.sceneType = sceneType;
        }
    }

    /// <summary>
    /// Set once pools are built and the first road laid; InitCellMgr does nothing while it is set,
    /// and reset does nothing unless it has been cleared.
    /// </summary>
    [HideInInspector]
    public bool mHasinitialCellParameters = false;

    [HideInInspector]
    public GameObject StartCell;

    [HideInInspector]
    public bool InWolfSence = false;
    #endregion

    /// <summary>
    /// While true, the coin road keeps all its cells instead of retiring the oldest.
    /// </summary>
    [HideInInspector]
    public bool WolfIn = false;
    /// <summary>
    /// Request for one extra main-road retirement, handled and cleared by UpdateCells.
    /// </summary>
    [HideInInspector]
    public bool InOuthidecell = false;

    #region 新手引导场景信息
    /// <summary>
    /// 主角最开始道路
    /// </summary>
    public GameObject NomorlToturialRoad;
    public GameObject LLToturialRoad;
    public GameObject LRToturialRoad;
    public GameObject Jump1ToturialRoad;
    public GameObject Jump2ToturialRoad;
    public GameObject Slide1ToturialRoad;
    public GameObject Slide2ToturialRoad;
    public GameObject DodgeToturialRoad;
    public GameObject LavaToturialRoadL;
    public GameObject LavaToturialRoadR;
    #endregion

    #region 控制信息
    /// <summary>
    /// CannotCreateRoads stops main-road growth in Update; CannotChangeScene keeps the scene timer
    /// from switching scenes.
    /// </summary>
    [HideInInspector]
    public bool CannotCreateRoads = false;
    [HideInInspector]
    public bool CannotChangeScene = false;
    [HideInInspector]
    public bool StopTilting = false;
    [HideInInspector]
    public bool IsLavaOut = false;
    #endregion
}
