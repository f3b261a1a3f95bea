/*
 * Handles the claim button on an achievement row and redraws that row. Achievements sit in
 * GameController.m_Achieve in groups of five consecutive rows, one per level, and the group number
 * comes from the clicked object's name. A row's State is "0" while in progress, "1" when reached
 * but unclaimed, and "2" once claimed. lingquBtnEvent pays out the first unclaimed level, fills in
 * the reward popup, and uses Invoke to schedule the popup opening, its closing and the reopening
 * of the task window. closeWinWindow then calls chengjiuInitListItemInfo to redraw the row from
 * the updated table, so onclickIndex must still hold the clicked group when it runs.
 */
using UnityEngine;
using System;
using System.Data;

public class chengjiuOnclickEvent : MonoBehaviour {

	public tk2dTextMesh moneyNum;
	public tk2dTextMesh zuanshiNum;
	
	public tk2dSprite chengjiuWanchengWindow;
	public tk2dSprite rankTaskChengjiuWindow;
	
	public tk2dSpriteCollectionData chengjiuIconLvImgData;
	public tk2dSpriteCollectionData moneySpriteDate;
	
	/// <summary>
	/// Group number of the last clicked row, set in lingquBtnEvent and read again by closeWinWindow
	/// two seconds later.
	/// </summary>
	int onclickIndex;
	int time;
	/// <summary>
	/// Result row and level number of the level being claimed, filled by the search in
	/// lingquBtnEvent.
	/// </summary>
	DataRow[] drs;
	int lv;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Plays the button sound on a throwaway GameObject and destroys it once the clip's length has
	/// elapsed, so each click leaves no object behind.
	/// </summary>
	void playButtonAudio(){
		GameObject audioPlayer = new GameObject("AudioPlayer");
		AudioSource source = (AudioSource) audioPlayer.AddComponent("AudioSource");
		source.clip = Resources.Load ("Audio/button") as AudioClip;
        source.volume = GameController.effectVolume;
		source.Play ();
		GameObject.Destroy(audioPlayer,source.clip.length);
	}
	
	void lingquBtnEvent(){
		playButtonAudio();
		// The button object's name is the group number, so "3" addresses rows 15 to 19.
		onclickIndex = int.Parse(name);
		// Swaps the row to its done image and hides the claim button, which is the child named
		// after the group number.
		ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform.Find ("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform.Find (onclickIndex + "").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		// The open window is closed first and the reward popup is shown 0.4 s later; Invoke finds
		// methods by name, so the string must match the method name exactly.
		ControllOnclickEvent.eixtWindow ();
		this.Invoke ("showWinWindow", 0.4f);
		// Finds the first level in the group whose State is "1", and setting i to 5 ends the loop.
		// For example, group 2 with its second level pending gives row 11, selects ID 12 and sets
		// lv to 2, so the popup shows sprite "chengjiuLv2". The lookup relies on each row's ID
		// being its position plus one.
		for(int i = 0; i < 5; i++){
			if(GameController.m_Achieve.Rows[i + onclickIndex * 5]["State"].Equals("1")){
				drs = GameController.m_Achieve.Select("ID="+((i + onclickIndex * 5) + 1));
				lv = i + 1;
				i = 5;
			}
		}
		// Both reward columns are added to the totals, and the HUD counters are refreshed from
		// them.
		GameController.m_CoinNum += int.Parse(drs[0]["Coin"].ToString());
		GameController.m_GemNum += int.Parse(drs[0]["Gem"].ToString());
		moneyNum.text = GameController.m_CoinNum + "";
		zuanshiNum.text = GameController.m_GemNum + "";
		chengjiuWanchengWindow.transform.Find("winIcon").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData ,onclickIndex);
		chengjiuWanchengWindow.transform.Find("winLv").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData ,"chengjiuLv" + lv);
		chengjiuWanchengWindow.transform.Find("winText").GetComponent<tk2dTextMesh>().text = "恭喜,成就达成";
		// A zero coin reward makes the popup show the gem amount and gem unit; otherwise it shows
		// the coin amount.
		if(int.Parse(drs[0]["Coin"].ToString()) == 0){
			chengjiuWanchengWindow.transform.Find("Text2").GetComponent<tk2dTextMesh>().text = drs[0]["Gem"].ToString();
			chengjiuWanchengWindow.transform.Find("Text3").GetComponent<tk2dTextMesh>().text = "个黄豆";
		}else{
			chengjiuWanchengWindow.transform.Find("Text2").GetComponent<tk2dTextMesh>().text = drs[0]["Coin"].ToString();
			chengjiuWanchengWindow.transform.Find("Text3").GetComponent<tk2dTextMesh>().text = "个绿豆";
		}
		// After 2s, closeWinWindow closes the popup, reopens the task window and refreshes this row
		// from the updated table.
		this.Invoke ("closeWinWindow",2.0f);
		// "2" marks the level as claimed. The in-memory row and the saved copy are both updated,
		// so the refresh in closeWinWindow sees the new state.
		drs[0]["State"] = "2";
		GameController.UpdateAchieve(drs[0]["ID"].ToString(), "2");
		chengjiuWanchengWindow.transform.Find("anim").GetComponent<tk2dSpriteAnimator>().Play("task");
	}
	
	void showWinWindow(){
		ControllOnclickEvent.showScaleWindow(chengjiuWanchengWindow, ControllOnclickEvent.windowWinIndex);
	}
	
	void showTaskInfoWindow(){
		ControllOnclickEvent.showWindow (rankTaskChengjiuWindow, ControllOnclickEvent.rankTaskChengjiuWindowIndex);
	}
	
	void closeWinWindow(){
		ControllOnclickEvent.exitScaleWindow ();
		this.Invoke ("showTaskInfoWindow", 0.4f);
		this.chengjiuInitListItemInfo(ControllOnclickEvent.layoutArrChengJiu[onclickIndex].transform , onclickIndex);
	}
	
	/// <summary>
	/// Redraws one achievement row under contentRoot for group index. The level shown is chosen in
	/// this order: the first with State "1", else the first with State "0", else the group's last
	/// level. For example, states 2,2,0,0,0 in group 1 pick row 7 and sprite "chengjiuLv3", while a
	/// group whose states are all "2" picks row 9.
	/// </summary>
	void chengjiuInitListItemInfo(Transform contentRoot, int index){
		int row = 0;
		for(int i = 0; i < 5; i++){
			if(GameController.m_Achieve.Rows[i + index * 5]["State"].ToString() == "1"){
				row = i + index * 5;
				contentRoot.Find ("chengjiuLvValue").GetComponent<tk2dTextMesh>().text = string.Empty;
				contentRoot.Find ("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, "chengjiuLv" + (i + 1));
				i = 5;
			}else{
				if(i == 4){
					for(int n = 0; n < 5; n++){
						if(GameController.m_Achieve.Rows[n + index * 5]["State"].ToString() == "0"){
							row = n + index * 5;
							contentRoot.Find ("chengjiuLvValue").GetComponent<tk2dTextMesh>().text = string.Empty;
							contentRoot.Find ("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, "chengjiuLv" + (n+1));
							n = 5;
						}
						// Runs when the last level is reached without a "0" match, so a group with
						// every level claimed shows its top level.
						if(n == 4){
							row = n + index * 5;
							contentRoot.Find ("chengjiuLvValue").GetComponent<tk2dTextMesh>().text = string.Empty;
							contentRoot.Find ("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, "chengjiuLv" + (n+1));
						}
					}
				}
				
			}
		}
		// For an in-progress level, the claim button is hidden and the bar shows current progress
		// divided by the row's Target, using a different game counter for each group.
		if(GameController.m_Achieve.Rows[row]["State"].ToString() == "0"){
			contentRoot.Find (""+ index).GetComponent<tk2dButton>().gameObject.SetActive(false);
			contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(true);
			// Groups 0 to 4 each read their own kill counter, keyed by row number plus one. Groups
			// 5 to 11 read, in turn, total kills, unlocked heroes, coin total, revives, tool
			// total, score total and game time. A group above 11 leaves the bar's value unchanged.
			if(index < 5 && index >= 0){
				float value = float.Parse(GameController.m_AchieveKill["AchieveKill" + (row + 1)].ToString()) / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				// Any nonzero progress below 15% is drawn as 15% so that a started bar is visible;
				// for example, 3 of 100 shows 0.15, while 0 stays empty.
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 6 && index >= 5){
				float value = GameController.m_AchieveKillSum / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 7 && index >= 6){
				int number = 0;
				// Counts the entries HeroUnLock0 through HeroUnLock(Count-1) whose value is "1".
				for(int n = 0; n < GameController.m_HeroUnLock.Count; n++){
					if(GameController.m_HeroUnLock["HeroUnLock"+n].ToString() == "1"){
						number++;
					}
				}
				float value = number / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 8 && index >= 7){
				float value = GameController.m_CoinSum / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 9 && index >= 8){
				float value = GameController.m_AchieveReLive / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 10 && index >= 9){
				float value = GameController.m_ToolSum / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 11 && index >= 10){
				float value = GameController.m_ScoreSum / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 12 && index >= 11){
				float value = GameController.m_GameTime / float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(0.15f > value && value > 0){
					value = 0.15f;
				}
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}
			
			contentRoot.Find ("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}else{
			// State "1" shows the claim button and hides the bar with its value reset; any other
			// state shows the done image.
			if(GameController.m_Achieve.Rows[row]["State"].ToString() == "1"){
				contentRoot.Find (""+ index).GetComponent<tk2dButton>().gameObject.SetActive(true);
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = 0.0f;
				contentRoot.Find ("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}else{
				contentRoot.Find (""+ index).GetComponent<tk2dButton>().gameObject.SetActive(false);
				contentRoot.Find ("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
				contentRoot.Find ("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			}
		}
		contentRoot.Find ("chengjiuDes").GetComponent<tk2dTextMesh>().text = GameController.m_Achieve.Rows[row]["Info"].ToString();
		contentRoot.Find ("chengjiuImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, index);
		contentRoot.Find ("chengjiuName").GetComponent<tk2dTextMesh>().text = GameController.m_Achieve.Rows[row]["Name"].ToString();
		// The reward icon follows the same rule as the popup: a zero coin reward shows gem frame 1
		// with its animation and the gem amount, otherwise coin frame 0 with the coin amount.
		if(GameController.m_Achieve.Rows[row]["Coin"].ToString() == "0"){
			contentRoot.Find ("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 1);
			contentRoot.Find ("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
			contentRoot.Find ("jiangliValue").GetComponent<tk2dTextMesh>().text = "x" + GameController.m_Achieve.Rows[row]["Gem"].ToString();
		}else{
			contentRoot.Find ("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 0);
			contentRoot.Find ("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
			contentRoot.Find ("jiangliValue").GetComponent<tk2dTextMesh>().text = "x" + GameController.m_Achieve.Rows[row]["Coin"].ToString();
		}
		
		
	}
}
