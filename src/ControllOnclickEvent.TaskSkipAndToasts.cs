/*
 * Handles several taps and dialogs for one partial UI controller: paying coins to skip a mission
 * task, showing timed toast notices over a shelter overlay, toggling the fading menu panel, and
 * filling in the shared confirmation dialog. The task skip reads the task row from
 * GameController.m_MissionSub, charges its CoinPass, forces the matching progress counter to the
 * row's Target, then saves and refreshes the task and coin displays. Toasts come in four
 * overloads; the ones that take a window store it in curShowBeforeWindow so that closeToastWindow
 * can reopen it through showBeforWindow once the toast closes. Timed steps use
 * MonoBehaviour.Invoke with method names as strings, so renaming any of those methods breaks the
 * chain without a compile error. showSecondConfirmWindow picks the dialog's text by comparing
 * curSecondConfirm against known window references.
 */
using UnityEngine;
using System.Data;

public partial class ControllOnclickEvent : MonoBehaviour {
	private void taskTiaoguoBtnOnclick(){
		playButtonAudio();
		// Task rows are numbered three per mission: mission n uses base (n-1)*3. Example:
		// mission 4 with taskTiaoguoBtnIndex 2 gives ID 11.
		string tempID = ((GameController.m_CurrentMission.Equals("1") ? 0 : int.Parse(GameController.m_CurrentMission) - 1) * 3 + taskTiaoguoBtnIndex).ToString();
		// Expects a row with this ID; if Select returns an empty array, tempDR[0] throws and
		// nothing is charged.
		DataRow[] tempDR = GameController.m_MissionSub.Select("ID=" + tempID);
		if (GameController.m_CoinNum >= int.Parse(tempDR[0]["CoinPass"].ToString())){
			// The remaining balance is computed now, before any mission processing. For example,
			// 100 coins with CoinPass 30 leaves 70.
			int coinLeft = GameController.m_CoinNum - int.Parse(tempDR[0]["CoinPass"].ToString());
			GameController.AddSkipNum();
			if (tempID == "1"){
				// Skipping works by setting the tracked counter equal to the row's Target, so the
				// counter reads as reaching the goal. IDs 1 and 6 both write m_KillSum, and IDs 7
				// and 28 both write m_SingleScore.
				GameController.m_KillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "2"){
				GameController.m_CoinSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "3"){
				GameController.m_ToolSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "4"){
				// ID 4 has no counter: its row's State goes from "0" to "1" in the table and
				// through UpdateMissionSub. If State is already "1", the coins are still charged.
				if (tempDR[0]["State"].ToString() == "0"){
					tempDR[0]["State"] = "1";
					GameController.UpdateMissionSub("4", "1");
				}
			}else if(tempID == "5"){
				GameController.m_SkipNum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "6"){
				GameController.m_KillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "7"){
				GameController.m_SingleScore = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "8"){
				GameController.m_AchieveReLive = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "9"){
				GameController.m_XlbSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "10"){
				GameController.m_XcqCoinSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "11"){
				GameController.m_KillZZGSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "12"){
				GameController.m_BoomKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "13"){
				GameController.m_GtdpSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "14"){
				GameController.m_RoundTime = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "15"){
				GameController.m_KillMap1Sum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "16"){
				GameController.m_Coins2Sum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "17"){
				GameController.m_KillMap2Sum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "18"){
				GameController.m_BingKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "19"){
				GameController.m_DlwKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "20"){
				GameController.m_SjKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "21"){
				GameController.m_KillMap4Sum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "22"){
				GameController.m_LbxKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "23"){
				GameController.m_QtzKillUfoSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "24"){
				GameController.m_KillMap3Sum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "25"){
				GameController.m_LblXcqSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "26"){
				GameController.m_KillMap1Sum2 = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "27"){
				GameController.m_HlwKillSum = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "28"){
				GameController.m_SingleScore = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "29"){
				GameController.m_BoomKillSum2 = int.Parse(tempDR[0]["Target"].ToString());
			}else if(tempID == "30"){
				GameController.m_SbKillJzsSum = int.Parse(tempDR[0]["Target"].ToString());
			}
			
			GameController.ProcessMisson();
			// Assigned after ProcessMisson, so the final balance is always the pre-skip balance
			// minus CoinPass, whatever m_CoinNum became in between.
			GameController.m_CoinNum = coinLeft;
			initTaskInfo();
			
			exitScaleWindow();
			// Reopens the task window half a second after the scale-out begins.
			Invoke("showTaskWindowAnim", 0.5f);
			
			// Saved after the coin update so the persisted balance includes the charge.
			GameController.SaveUserInfo();
			moneyNum.text = GameController.m_CoinNum + "";
		}else{
			exitScaleWindow();
			// showBeforWindow passes this index to showWindow when it reopens
			// rankTaskChengjiuWindow after the notice.
			beforeWindowIndex = rankTaskChengjiuWindowIndex;
			// The toast appears after 0.4 s; closeToastWindow fires 3 s after this call and then
			// brings back rankTaskChengjiuWindow.
			showToast("绿豆不足", rankTaskChengjiuWindow, 0.4f);
		}
	}

	private void heroShengjiBtnOnclick(){
		
	}

	private void showToastWindow(){
		showScaleWindow(ToastWindow, ToastWindowIndex);
	}
	
	/// <summary>
	/// Shows the toast at once and closes it through closeToast 3 s later, which also hides the
	/// shelter.
	/// </summary>
	private void showToast(string str){
		Debug.Log("showToast::::"+str);
		playTipAudio();

		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}

		ToastWindow.gameObject.SetActive(true);
		showScaleWindow(ToastWindow, ToastWindowIndex);
		// The text is written after the window is shown, so the label is set before the next
		// rendered frame anyway.
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		
		Invoke("closeToast", 3);
	}

	/// <summary>
	/// Both Invokes are timed from this call, so the toast stays visible for only 3 - time seconds.
	/// For example, time 0.4 leaves about 2.6 s on screen; a time of 3 or more could show it after
	/// the close has already run.
	/// </summary>
	private void showToast(string str, float time){
		playTipAudio();
		
		// 显示迷雾
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		
		Invoke("showToastWindow", time);
		Invoke("closeToast", 3);
	}
	
	/// <summary>
	/// Deactivates the shelter regardless of which window set it active.
	/// </summary>
	private void closeToast(){
		exitScaleWindow();
		shelterSprite.gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Delayed-show variant that also returns to a previous window: with time 0.4, the toast shows
	/// at 0.4 s, closes at 3 s, and the earlier window reopens at 3.5 s. The caller must set
	/// beforeWindowIndex first.
	/// </summary>
	private void showToast(string str, tk2dSprite window, float time){
		playTipAudio();
		
		// 显示迷雾
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		
		curShowBeforeWindow = window;
		Invoke("showToastWindow", time);
		
		Invoke("closeToastWindow", 3);
	}
	
	/// <summary>
	/// Same return path as the delayed variant, but the toast scales in immediately.
	/// </summary>
	private void showToast(string str, tk2dSprite window){
		playTipAudio();

		// 显示迷雾
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}

		showScaleWindow(ToastWindow, ToastWindowIndex);
		ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
		
		curShowBeforeWindow = window;
				
		Invoke("closeToastWindow", 3);
	}

	/// <summary>
	/// Unlike closeToast, this leaves shelterSprite active.
	/// </summary>
	private void closeToastWindow(){
		exitScaleWindow();
		Debug.Log("closeToastWindow....showBeforWindow.....");
		Invoke("showBeforWindow", 0.5f);
	}

	private void showBeforWindow(){
		// Uses whatever beforeWindowIndex holds at this moment, which is 0.5 s after the toast
		// closed.
		showWindow(curShowBeforeWindow, beforeWindowIndex);
		// Cleared so a later toast without a window cannot reopen a stale one.
		curShowBeforeWindow=null;
	}
	
	//退出道具升级界面
	private void exitToolsShengjiWindow(){
	}
	
	//右下角顶部菜单
	private void showMenuWindow(){
		playButtonAudio();
		// A hidden menu starts a fade-in from alpha 0. A visible one flips direction: fading in
		// turns into fading out and the reverse. The final else sends an active menu with neither
		// flag set into a fade-out.
		if (!menuWindow.gameObject.activeSelf){
			showMenuSetColor();
		}else if(menuWindow.gameObject.activeSelf && fadeOn){
			fadeOff = true;
			fadeOn = false;
		}else if(menuWindow.gameObject.activeSelf && fadeOff){
			fadeOff = false;
			fadeOn = true;
		}else{
			fadeOff = true;
			fadeOn = false;
		}
	}
	
	private void showMenuSetColor(){
		fadeOff = false;
		fadeOn = true;
		// Alpha is reset on the background and all five button labels before activation, so the
		// menu becomes visible only as fadeNum rises.
		fadeNum = 0;
		menuWindowColor.a = fadeNum;
		menuWindow.color = menuWindowColor;
		menuTextColor.a = fadeNum;
		menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("fankuiBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("helpBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("rankBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.transform.Find("setBtn").GetComponent<tk2dTextMesh>().color = menuTextColor;
		menuWindow.gameObject.SetActive(true);
	}

	private void exitMenuWindow(){
		playButtonAudio();
		// Hides the menu at once, with no fade, and leaves fadeOn and fadeOff as they were.
		menuWindow.gameObject.SetActive(false);
	}
	
	//全局二次确认窗口 
	//0 人物升级   1 道具升级   2 人物解锁   3 道具解锁   4退出游戏  5人物升级(用黄豆) 6获取黄豆数量消息 7 获取
	//8 需要用现金解锁新的挑战英雄	9 需要用现金购买黄豆 10 超过免费次数再次挑战 12 解锁道具金币不足需用人民币购买 
	private void showSecondConfirmWindow(){
		// The shelter is activated only if needed; it is never deactivated here.
		if(!shelterSprite.gameObject.activeSelf)
		{
			shelterSprite.gameObject.SetActive(true);
		}
		// Each branch must set Info, title and button text, because the dialog is shared and
		// otherwise keeps the last case's text.
		showScaleWindow(SecondaryConfirmationWindow, SecondaryConfirWindowIndex);
		
		//根据二次确认窗口不同,显示不同的提示类容,按钮的文字提示.
		if (curSecondConfirm == roleShengjinWindow){
			// Upgrades take the name from the current row and the cost from the next row. For
			// example, curHeroIndex 2 shows row 2's Name with row 3's Coin_Up, so the last row has
			// no upgrade entry.
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString() + "升级需要" + GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Coin_Up"].ToString() + "个绿豆是否升级?";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物升级";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
		}else if (curSecondConfirm == toolsShengjiWindow){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString() + "升级需要" + GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex + 1]["Coin_Up"].ToString() + "个绿豆,是否升级?" + "\n" + "下一等级:" + "\n" + GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex + 1]["Info"].ToString();
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "道具升级";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
		}else if (curSecondConfirm == roleUnlockWindow){
			//渠道2解锁是用现金支付,所以会返回负数
			if (channelId == 2 && GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().StartsWith("-")){
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString() + "解锁需要" + GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Substring(1) + "元是否解锁?";
			}else{
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString() + "解锁需要" + GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString() + "个绿豆是否解锁?";
			}
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物解锁";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "解  锁";
		}else if (curSecondConfirm == toolsUnlockWindow){
			//渠道2解锁是用现金支付,所以会返回负数
			if (channelId == 2 && GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Coin_Unlock"].ToString().StartsWith("-")){
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString() + "解锁需要" + GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Coin_Unlock"].ToString().Substring(1) + "元,是否解锁?";
			}else{
				SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString() + "解锁需要" + GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Coin_Unlock"].ToString() + "个绿豆,是否解锁?";
			}
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "道具解锁";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "解  锁";
		}else if (curSecondConfirm == roleGemShengjiWindow){
			// The gem upgrade also reads the next row, but from its Gem_up column.
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Name"].ToString() + "升级需要" + GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex + 1]["Gem_up"].ToString() + "个黄豆是否升级?";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "人物升级";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
		}else if (curSecondConfirm == upNoMoneyWindow){
			// noMoneyTipStr is set elsewhere before this runs, and the title is cleared.
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = noMoneyTipStr;
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "确  定";
		}else if (curSecondConfirm == failedToConnection){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "获取资料失败,请确认网络通畅后再试.";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "重  试";
		}else if (curSecondConfirm == heroIsLock){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "您还没有解锁今日的挑战英雄,请解锁后再来挑战.";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "去解锁";
		}else if (curSecondConfirm == challengeGameNoMoney){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "黄豆不够啦,购买后再来挑战吧!";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "购  买";
		}else if (curSecondConfirm == isPayMoneyChanllengeGame){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "挑  战";
		}else if (curSecondConfirm == updateApk){
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "检测到新版本,是否升级?";
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "升  级";
		}else if (curSecondConfirm == mobileNoMoney){
			// mobileNoMoneyInfo supplies the message, set elsewhere in the same way as
			// noMoneyTipStr.
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = mobileNoMoneyInfo;
			SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "";
			SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "关  闭";
		}
	}
	
	//确认解锁人物/道具
	private void roleToolsUnlockOnclick(){
	}
}
