/*
 * Drives the quest, score, rank and death panels shown after a run, and the same page when the
 * game is paused. SetQuestDone fills a queue (tarList) with quest cells whose goal was just
 * reached. When the page is enabled, hideOFF flips the OFF face of the queue's head, then showON
 * and showCheck show its ON face and check mark and drop it from the queue. Once the queue is
 * empty, a finished but unrewarded regular quest slides in the new quest panel through SwitchQuest
 * and ResetSwitch. animationDone reports whether moving on is allowed, and FinishAllAnimation
 * stops every tween and jumps to the final state. InitPostQuest must run before SetQuestDone for a
 * run, since it empties the queue.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


/** Summary
 * The post page in the main menu after player finish a run. Also reusing the codes for pause page
 * which is basically the same.
 *
 * Calls:     QuestData.cs
 *
 * */

public class PanelPost : MonoBehaviour {
	private static PanelPost _instance;

	/// <summary>
	/// Lazy accessor: on first use it takes the component from the Post page and only then fills
	/// the static RankCell and StatisticLabel arrays from the MenuQuest page, so SetScore and
	/// SetRank rely on instance having been read at least once.
	/// </summary>
	public static PanelPost instance { get {
			if(_instance == null) {
				_instance = UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].GetComponent<PanelPost>();
				// i runs from 1 to 5 to match the child names Panel_1 to Panel_5, while RankCell
				// is zero-based.
				for(int i=1;i<6;i++)
					RankCell[i-1] = UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuQuest]
                        .transform.FindChild("Panel/AnchorMiddle/Offset/PanelRank/Panel_"+i).gameObject;
				
				Transform transShow = UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuQuest].transform.FindChild("Panel/AnchorMiddle/Offset/PanelShow");
				// Each label is stored at its RUN_STATISTIC_INDEX slot so SetScore can write
				// arr[i] into slot i.
				StatisticLabel[(int)Define.RUN_STATISTIC_INDEX.RUN_SCORE]      = transShow.FindChild("Label_R_Score").gameObject;
				StatisticLabel[(int)Define.RUN_STATISTIC_INDEX.RUN_DISTANCE]   = transShow.FindChild("Label_R_Distance").gameObject;
				StatisticLabel[(int)Define.RUN_STATISTIC_INDEX.RUN_COINS]      = transShow.FindChild("Label_R_Coins").gameObject;
				StatisticLabel[(int)Define.RUN_STATISTIC_INDEX.RUN_MULTIPLIER] = transShow.FindChild("Label_R_Multiplier").gameObject;
			}
			return _instance;
		}
	}


	/// <summary>
	/// The three quest cells; every method here expects each to have ON, OFF and SpriteCheck
	/// children, with a progress bar and label under ON/PanelBar and OFF/PanelBar.
	/// </summary>
	public GameObject[] PostQuestCell = new GameObject[3];
	public static GameObject[] StatisticLabel = new GameObject[(int)Define.RUN_STATISTIC_INDEX.MAX_COUNT];
	public static GameObject[] RankCell = new GameObject[5];
	/// <summary>
	/// Queue of quest cells that reached their goal this run and still need the flip animation;
	/// index 0 is the one being animated, and showCheck removes it.
	/// </summary>
	private List<GameObject> tarList = new List<GameObject>();

	/// <summary>
	/// False while the flip sequence runs; set back to true when the queue is empty, by the delayed
	/// Invoke in OnEnable, or by FinishAllAnimation.
	/// </summary>
	public bool animationDone = true;

	private int num;

	public GameObject DiePanel;

	/// <summary>
	/// Keeps the page uniformly scaled by copying the x scale onto y and z whenever z differs from
	/// x; a scale of (0.8, 1, 1) becomes (0.8, 0.8, 0.8).
	/// </summary>
	void Update() {
		float z = transform.localScale.z;
		if(z != transform.localScale.x) {
			float scaleX = transform.localScale.x;
			transform.localScale = new Vector3(scaleX, scaleX, scaleX);
		}
	}

	/// <summary>
	/// Each time the page opens it shows the run statistics and puts the quest panel back at y 37;
	/// the pause case then diverges from there.
	/// </summary>
	void OnEnable() {
		UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post]
            .transform.FindChild("Panel/AnchorMiddle/Offset/PanelShow").gameObject.SetActive(true);
		UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post]
            .transform.FindChild("Panel/AnchorMiddle/Offset/PanelQuest")
            .transform.localPosition = new Vector3(0.0f, 37.0f, 0.0f); //quest panel

		// Pause: only regular quests are checked, statistics are hidden and the quest panel ends
		// up at y 137; nothing is animated, since SetQuestDone does not queue cells during pause.
		if(GameStates.state == GameStatesEnum.Game_Pause) { //if it's pause page
			QuestData.instance.CheckRegularQuests();
			UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform
                .FindChild("Panel/AnchorMiddle/Offset/PanelShow").gameObject.SetActive(false);
			UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.Post].transform
                .FindChild("Panel/AnchorMiddle/Offset/PanelQuest").transform.localPosition += new Vector3(0.0f, 100, 0.0f);
			return;
		}

		// One entry per quest cell; a nonzero entry means that quest should end up ticked.
		int[] tickCheck = RegularQuest.GetInstance().CheckTickDone();
        Logger.logError(tickCheck[0] + " || " + tickCheck[1] + " || " + tickCheck[2]);

		int[] idx = new int[tarList.Count];
		string queuedNames = string.Empty;
		for(int i = 0; i < tarList.Count; i++) {
			// Recovers a cell's zero-based index from its object name by parsing everything after
			// the first six characters, so a name ending in 3 there gives index 2; a shorter or
			// non-numeric name would throw.
			idx[i] = int.Parse(tarList[i].name.ToString().Substring(6)) - 1;
			queuedNames += idx[i] + "\t\t" + tarList[i].name + "\n";
		}
		Logger.logError(queuedNames);

		// A cell whose quest needs a tick is skipped when it is queued, since hideOFF will animate
		// it; otherwise it is snapped straight to the finished ON state.
		for(int i = 0; i < 3; i++) {
			if(tickCheck[i] == 0) //no tick need to happen
				continue;
			
			bool exportToIdle = false;
			foreach(int n in idx) {
				if(n == i) {
					exportToIdle = true;
					break;
				}
			}

			if(exportToIdle) continue;


			Logger.logError("Quest not ticked!");

			// Snaps the cell to its finished look: ON face upright with label and sprite, OFF face
			// hidden, check shown.
			GameObject cell = PostQuestCell[i];
			cell.transform.FindChild("ON").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			cell.transform.FindChild("ON").gameObject.SetActive(true);
			cell.transform.FindChild("ON/Label_ON").gameObject.SetActive(true);
			cell.transform.FindChild("ON/Sprite_ON").gameObject.SetActive(true);

			cell.transform.FindChild("OFF").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
			cell.transform.FindChild("OFF").gameObject.SetActive(false);

			cell.transform.FindChild("SpriteCheck").gameObject.SetActive(true);

		}
		
		// Starts the flip sequence for the first queued cell, or, with an empty queue, re-enables
		// moving on and may switch to the next regular quest.
		hideOFF();

		// Fallback that re-enables moving on after two seconds per queued cell plus 0.3 seconds,
		// e.g. 4.3 seconds for two cells, whether or not the flips have ended.
		Invoke("EnableNextBtn", tarList.Count * 2 + 0.3f);

		//close leader borad?
		if(!NetworkManager.IsNetworkON()) {
			// With showRanks false, the notice labels are shown and the player's own rows are hidden
			// on both the post page and the leaderboard page.
			string notice = "Need Internet Connection\nfor Leaderboard".ToUpper();
            bool showRanks = false;

            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuQuest].transform
                    .FindChild("Panel/AnchorMiddle/Offset/PanelRank/Label").GetComponent<UILabel>().text = notice;
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuQuest].transform
                    .FindChild("Panel/AnchorMiddle/Offset/PanelRank/Label").gameObject.SetActive(!showRanks);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuQuest].transform
                    .FindChild("Panel/AnchorMiddle/Offset/PanelRank/Panel_1").gameObject.SetActive(showRanks);

            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform
                    .FindChild("Panel/PanelBody/PanelRank/LabelRank").GetComponent<UILabel>().text = notice;
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform
                    .FindChild("Panel/PanelBody/PanelRank/LabelRank").gameObject.SetActive(!showRanks);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform
                    .FindChild("Panel/PanelBody/PanelRank/PanelContentAllTime/PanelMe").gameObject.SetActive(showRanks);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform
                    .FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyCur/PanelMe").gameObject.SetActive(showRanks);
            UICommon.instance.g_arrayPages[(int)PAGE_NAME_CHECKOUT.MenuLeaderBoard].transform
                    .FindChild("Panel/PanelBody/PanelRank/PanelContentWeeklyPrev/PanelMe").gameObject.SetActive(showRanks);
		}
	}

	void OnGUI() {
		// Debug-only button: marks all three quests as reached at 100 of 100, flags the regular
		// quest as done and unrewarded, and restarts the sequence; if no cell got queued, hideOFF
		// goes straight to the quest switch.
		if(DebugCfg.QuestFinishCheat) {
			if(GUI.Button(new Rect(0, 10, 80, 50), "Switch")) {
				SetQuestDone(0, 100, 100);
				SetQuestDone(1, 100, 100);
				SetQuestDone(2, 100, 100);

				QuestData.instance.isRegularQuestDone = true;
				QuestData.instance.isRegularRewarded = false;

				hideOFF();
			}
		}
	}

	/// <summary>
	/// arr needs at least MAX_COUNT values in RUN_STATISTIC_INDEX order; the labels written are the
	/// static ones found by the instance getter.
	/// </summary>
	public void SetScore(int[] arr) {
		for(int i = 0; i < (int)Define.RUN_STATISTIC_INDEX.MAX_COUNT; i++) {
			StatisticLabel[i].transform.GetComponent<UILabel>().text = arr[i].ToString();
		}
	}

	/// <summary>
	/// Row 0 shows the player's own entry, with me.rank in the name label. Rows 1 to 4 are cleared
	/// first, then filled from at most the first four entries of rank, so a list of two fills rows
	/// 1 and 2 and leaves 3 and 4 blank.
	/// </summary>
	public void SetRank(PLAYER_RANK me,PLAYER_RANK[] rank) {
		RankCell[0].transform.FindChild("LabelName").transform.GetComponent<UILabel>().text = me.rank;
		RankCell[0].transform.FindChild("LabelScore").transform.GetComponent<UILabel>().text = me.score;

		for(int i=0;i<4;i++) {
			RankCell[i+1].transform.FindChild("LabelName").transform.GetComponent<UILabel>().text = "";
			RankCell[i+1].transform.FindChild("LabelScore").transform.GetComponent<UILabel>().text = "";
		}

		for(int i = 0; i < (rank.Length > 4 ? 4 : rank.Length); i++) {
			RankCell[i+1].transform.FindChild("LabelName").transform.GetComponent<UILabel>().text = rank[i].name;
			RankCell[i + 1].transform.FindChild("LabelScore").transform.GetComponent<UILabel>().text = rank[i].score;
		}
	}

	/// <summary>
	/// Hides every child of DiePanel, then shows the background plus one sprite and one label; both
	/// indices are zero-based and map to 1-based child names, so index 0 selects Sprite1 and index1
	/// 2 selects Label3.
	/// </summary>
	public void SetDeathImg(int index,int index1) {
		foreach(Transform child in DiePanel.transform) {
			child.gameObject.SetActive(false);
		}
		DiePanel.transform.FindChild("SpriteBG").gameObject.SetActive(true);
		DiePanel.transform.FindChild("Sprite"+(index+1)).gameObject.SetActive(true);
		DiePanel.transform.FindChild("Label"+(index1+1)).gameObject.SetActive(true);
	}

	/// <summary>
	/// Puts each of the three cells in its pre-animation state: an unfinished quest (0 &lt;= cur
	/// &lt; goal) shows the OFF face with its tweens reset, a reached one shows ON and the check,
	/// and a negative cur changes neither face. All three arrays need at least three entries.
	/// </summary>
	public void InitPostQuest(int[] cur,int[] goal,string[] item) {
		for(int idx = 0; idx < 3; idx++) {
			if(cur[idx] < goal[idx] && cur[idx] >= 0) {
				PostQuestCell[idx].transform.FindChild("ON/Sprite_ON").gameObject.SetActive(false);
				PostQuestCell[idx].transform.FindChild("ON/Label_ON").gameObject.SetActive(false);
				PostQuestCell[idx].transform.FindChild("SpriteCheck").gameObject.SetActive(false);

				PostQuestCell[idx].transform.FindChild("ON").GetComponent<TweenRotation>().Reset();

				PostQuestCell[idx].transform.FindChild("OFF").gameObject.SetActive(true);
				PostQuestCell[idx].transform.FindChild("ON").gameObject.SetActive(false);

				PostQuestCell[idx].transform.FindChild("OFF").GetComponent<TweenRotation>().Reset();
				PostQuestCell[idx].transform.FindChild("SpriteCheck").GetComponent<TweenAlpha>().Reset();
			} else if(cur[idx] >= goal[idx]) {
				PostQuestCell[idx].transform.FindChild("OFF").gameObject.SetActive(false);
				PostQuestCell[idx].transform.FindChild("ON").gameObject.SetActive(true);
				PostQuestCell[idx].transform.FindChild("ON/Sprite_ON").gameObject.SetActive(true);
				PostQuestCell[idx].transform.FindChild("ON/Label_ON").gameObject.SetActive(true);
				PostQuestCell[idx].transform.FindChild("SpriteCheck").gameObject.SetActive(true);
			}

			// Bars get the raw ratio while the text is clamped: cur 120 with goal 100 sets the bar
			// to 1.2 but shows "100 / 100", and cur -5 shows "0 / 100".
			PostQuestCell[idx].transform.FindChild("ON/PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)cur[idx] / goal[idx]);
			PostQuestCell[idx].transform.FindChild("OFF/PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)cur[idx] / goal[idx]);
			PostQuestCell[idx].transform.FindChild("ON/PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(cur[idx], 0, goal[idx]) + " / " + goal[idx];
			PostQuestCell[idx].transform.FindChild("OFF/PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(cur[idx], 0, goal[idx]) + " / " + goal[idx];

			PostQuestCell[idx].transform.FindChild("OFF/Label").transform.GetComponent<UILabel>().text = item[idx];
			PostQuestCell[idx].transform.FindChild("ON/Label_ON").transform.GetComponent<UILabel>().text = item[idx];
		}

		// Empties the queue so that only cells queued by later SetQuestDone calls are animated by
		// OnEnable.
		tarList.Clear();
	}

	/// <summary>
	/// Updates both faces' progress for one cell and, outside pause and quest initiation, queues
	/// the cell for the flip animation once cur has reached goal.
	/// </summary>
	public void SetQuestDone(int idx,int cur,int goal) {
		PostQuestCell[idx].transform.FindChild("ON/PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)cur / goal);
		PostQuestCell[idx].transform.FindChild("OFF/PanelBar/SpriteBar").GetComponent<UIaProgessBar>().SetValue((double)cur / goal);
		PostQuestCell[idx].transform.FindChild("ON/PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(cur,0,goal) + " / " + goal;
		PostQuestCell[idx].transform.FindChild("OFF/PanelBar/LabelProgress").GetComponent<UILabel>().text = Mathf.Clamp(cur, 0, goal) + " / " + goal;

		if(GameStates.state == GameStatesEnum.Game_Pause)
			return;
		if(RegularQuest.isInitiating)
			return;

		if(cur >= goal && cur >= 0) {
			tarList.Add(PostQuestCell[idx]);
		}
	}
	
	/// <summary>
	/// Step of the flip sequence: with cells queued it blocks moving on and plays the head cell's
	/// OFF rotation from zero. With an empty queue it re-enables moving on and, for a finished but
	/// unrewarded regular quest, slides in the new quest panel and updates the quest data.
	/// </summary>
	void hideOFF() {
        Logger.logError("hideOff " + tarList.Count);
        if(tarList.Count > 0) {

            EnableNextBtn(false);

            GameObject offFace = tarList[0].transform.FindChild("OFF").gameObject;
            offFace.transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
            TweenRotation tr = offFace.GetComponent<TweenRotation>();
            if (tr != null)
            {
                tr.Play(true);
            }
        }
		else {
			EnableNextBtn(true);
			if(QuestData.instance.isRegularQuestDone && !QuestData.instance.isRegularRewarded) {
				SwitchQuest();
				SoundEffects.playSound("sfx_quest_goal_slide");
				QuestData.instance.UpdateRegularQuest();
			}
		}
	}

	/// <summary>
	/// Turns the head cell to its finished face: hides OFF, starts ON at -270 degrees on x and
	/// plays its rotation tween forward. It reads tarList[0], so it must only run while the queue
	/// is non-empty.
	/// </summary>
	void showON() {
        Logger.logError("showon " + tarList.Count + "||" + tarList[0].name);
        tarList[0].transform.FindChild("OFF").gameObject.SetActive(false);

		GameObject onFace = tarList[0].transform.FindChild("ON").gameObject;
		tarList[0].transform.FindChild("ON/Label_ON").gameObject.SetActive(true);
		tarList[0].transform.FindChild("ON/Sprite_ON").gameObject.SetActive(true);

		onFace.transform.localRotation = Quaternion.Euler(new Vector3(-270, 0, 0));
		onFace.SetActive(true);
		onFace.GetComponent<TweenRotation>().Play(true);


	}

	/// <summary>
	/// Fades in the head cell's check mark and removes that cell from the queue, so the next
	/// hideOFF call works on the following cell.
	/// </summary>
	void showCheck() {
        Logger.logError("showcheck "+tarList.Count + "||" + tarList[0].name);
        GameObject checkSprite = tarList[0].transform.FindChild("SpriteCheck").gameObject;
		checkSprite.SetActive(true);
		checkSprite.GetComponent<TweenAlpha>().Play(true);
		tarList.Remove(tarList[0]);
	}

	/// <summary>
	/// Copies the current cells' ON texts into PanelNew's Panel_1 to Panel_3. Each cell and
	/// PanelNew then slides 850 units in from the left to its present position, over 0.3 seconds
	/// after a 0.2 second delay; a cell at x 0 is moved to -850 and eased back to 0.
	/// </summary>
	void SwitchQuest() {
        Transform panelNew = transform.FindChild("Panel/AnchorMiddle/Offset/PanelQuest/PanelNew").transform;

		TweenPosition[] tq = new TweenPosition[3];
		for(int i = 0; i < 3; i++) {
			panelNew.FindChild("Panel_" + (i + 1) + "/ON/Label_ON").GetComponent<UILabel>().text
				= PostQuestCell[i].transform.FindChild("ON/Label_ON").GetComponent<UILabel>().text;
			panelNew.FindChild("Panel_" + (i + 1) + "/ON/PanelBar/LabelProgress").GetComponent<UILabel>().text
				= PostQuestCell[i].transform.FindChild("ON/PanelBar/LabelProgress").GetComponent<UILabel>().text;

			tq[i] = PostQuestCell[i].GetComponent<TweenPosition>();
			if(tq[i] == null)
				tq[i] = PostQuestCell[i].AddComponent<TweenPosition>();
			tq[i].from = PostQuestCell[i].transform.localPosition + new Vector3(-850, 0, 0);
			tq[i].to = PostQuestCell[i].transform.localPosition;
			tq[i].duration = 0.3f;
            tq[i].delay = 0.2f;
			tq[i].method = UITweener.Method.EaseInOut;

			PostQuestCell[i].transform.localPosition += new Vector3(-850, 0, 0);
		}

		TweenPosition tp = panelNew.GetComponent<TweenPosition>();
		if(tp == null)
			tp = panelNew.gameObject.AddComponent<TweenPosition>();
		tp.from = panelNew.localPosition - new Vector3(850, 0, 0);
		tp.to = panelNew.localPosition;
		tp.duration = 0.3f;
		tp.callWhenFinished = "ResetSwitch";
		tp.delay = 0.2f;
		panelNew.localPosition -= new Vector3(850, 0, 0);

		panelNew.gameObject.SetActive(true);

		// ResetSwitch waits one second, longer than the 0.5 seconds of delay plus tween, before
		// removing the tweens.
		StartCoroutine("ResetSwitch");
	}

	/// <summary>
	/// Removes the slide tweens and puts every cell back at x 0 from any position. PanelNew is
	/// parked inactive at x 850, so a later SwitchQuest tweens it from x 0 to x 850.
	/// </summary>
	IEnumerator ResetSwitch() {//set timer to invoke panel reset
		yield return new WaitForSeconds(1.0f);

		for(int i = 0; i < 3; i++) {
			Destroy(PostQuestCell[i].GetComponent<TweenPosition>());
			PostQuestCell[i].transform.localPosition -= new Vector3(PostQuestCell[i].transform.localPosition.x, 0, 0);
		}

        GameObject PanelNew = transform.FindChild("Panel/AnchorMiddle/Offset/PanelQuest/PanelNew").gameObject;
		Destroy(PanelNew.GetComponent<TweenPosition>());
		PanelNew.transform.localPosition -= new Vector3(PanelNew.transform.localPosition.x, 0, 0);

		PanelNew.transform.localPosition += new Vector3(850, 0, 0);
		transform.FindChild("Panel/AnchorMiddle/Offset/PanelQuest/PanelNew").gameObject.SetActive(false);
	}


	/// <summary>
	/// Returns the live queue rather than a copy, so changes made by callers alter which cells get
	/// animated.
	/// </summary>
	public List<GameObject> GetTargetList() {
		return tarList;
	}

	void EnableNextBtn(bool enable = true) {
		animationDone = enable;
	}

	// The form Invoke calls: a method it calls takes no parameters.
	void EnableNextBtn() {
		EnableNextBtn(true);
	}

	/// <summary>
	/// Stops every position, rotation and alpha tween on the cells and PanelNew. For a finished,
	/// unrewarded regular quest it updates the quest data and runs ResetSwitch to restore positions
	/// after one second. Otherwise it snaps each queued cell to the finished look. In both cases
	/// the queue is emptied and moving on is enabled.
	/// </summary>
	public void FinishAllAnimation() {
        foreach(GameObject go in PostQuestCell) {
            TweenPosition tp = go.GetComponent<TweenPosition>();
            if (tp != null)
                tp.enabled = false;
            go.transform.FindChild("ON").GetComponent<TweenRotation>().enabled = false;
            go.transform.FindChild("OFF").GetComponent<TweenRotation>().enabled = false;
            go.transform.FindChild("SpriteCheck").GetComponent<TweenAlpha>().enabled = false;
        }
        
        TweenPosition tp2 = transform.FindChild("Panel/AnchorMiddle/Offset/PanelQuest/PanelNew")
                                       .GetComponent<TweenPosition>();
        if (tp2 != null)
            tp2.enabled = false;

        if(QuestData.instance.isRegularQuestDone && !QuestData.instance.isRegularRewarded) {
            SoundEffects.playSound("sfx_quest_goal_slide");
            QuestData.instance.UpdateRegularQuest();
            StartCoroutine(ResetSwitch());
        } else {
            foreach(GameObject go in tarList) {
                go.transform.FindChild("ON").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                go.transform.FindChild("ON").gameObject.SetActive(true);
                go.transform.FindChild("ON/Label_ON").gameObject.SetActive(true);
                go.transform.FindChild("ON/Sprite_ON").gameObject.SetActive(true);

                go.transform.FindChild("OFF").transform.localRotation = Quaternion.Euler(new Vector3(0, 0, 0));
                go.transform.FindChild("OFF").gameObject.SetActive(false);

                go.transform.FindChild("SpriteCheck").gameObject.SetActive(true);

            }
        }
        tarList.Clear();
        EnableNextBtn(true);
	}

    /// <summary>
    /// Drops all queued cells without changing how any cell looks.
    /// </summary>
    public void ClearTarList()
    {
        tarList.Clear();
    }
}
