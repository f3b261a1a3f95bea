/*
 * Handles the confirm and cancel buttons of one shared second-confirm dialog, plus the
 * challenge-mode, unlock, rank, about and shop-credit windows that this dialog leads to. The field
 * curSecondConfirm is the shared state: whoever opens the dialog sets it first, and
 * secondConfirmBtnOnclick and secondConfirmExit branch on it. Many branches change
 * curSecondConfirm, close the current scale window and use Invoke to reopen the dialog or another
 * window after a short delay, so one dialog can lead into the next. Coin, gem and level values
 * live in static GameController fields and tables, and every change to them is copied into the
 * on-screen labels by hand.
 */
using UnityEngine;
using System;

public partial class ControllOnclickEvent : MonoBehaviour
{
	/// <summary>
	/// Confirm handler for the shared dialog. Levels and unlock flags are stored as strings, so
	/// each step parses them, changes them and writes them back as strings.
	/// </summary>
	private void secondConfirmBtnOnclick ()
	{
		playButtonAudio ();
				
		switch (curSecondConfirm) {
		case roleShengjinWindow:         //升级英雄时
			// layoutArr is built lazily because the branch below indexes into it to update the
			// hero's icon and lock image.
			if (layoutArr == null) {
				initRoleToolsLayoutArr();
			}
			// The price of the next level is read from the Coin_Up column of row curHeroIndex + 1.
			// A balance equal to the price is enough to buy it.
			if (GameController.m_CoinNum >= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString())) {//如果绿豆比英雄升级价格
				GameController.m_CoinNum -= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString());
				// Adds one to the stored level string, for example "1" becomes "2".
				GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]] = int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()) + 1 + string.Empty;
				// Each hero takes four rows in the hero table, one for each level from 0 to 3, so
				// the row is hero id * 4 + level. For example, hero id 2 reaching level 1 gives
				// row 9, and the next upgrade's price then comes from row 10.
				ToolsOnclickEvent.curHeroIndex = MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] * 4 + int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ());
				// Level 3 is the last row of this hero's block, so there is no next price to show
				// and the label reads "Max".
				if (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString () == "3") {
					tools_up_money.text = "Max";
				} else {
					tools_up_money.text = GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString () + "升级";
				}
				initLowerStarInfo (int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()), false, true, ToolsOnclickEvent.lastOnclickIndex);
				upStartInfo (int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()));
				moneyNum.text = GameController.m_CoinNum + string.Empty;
				/************修改贴图********/
				layoutArr [ToolsOnclickEvent.lastOnclickIndex].transform.Find (ToolsOnclickEvent.lastOnclickIndex + string.Empty).GetComponent<tk2dSprite> ().SetSprite (roleIconspriteData, "role_" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] + "_" + GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]]);
				// The animation name is built from the hero id and the new level, for example
				// "Hero_2_1_Down" for hero 2 at level 1.
				layoutArr [ToolsOnclickEvent.lastOnclickIndex].transform.Find ("roleAnim").GetComponent<tk2dSpriteAnimator> ().Play ("Hero_" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] + "_" + GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString () + "_Down");
				/************修改贴图结束********/
				exitScaleWindow ();
				shelterSprite.gameObject.SetActive (false);
				// The success animation waits 0.5 s so that it starts after the scale window has
				// closed.
				Invoke ("showSucAnim", 0.5f);
			} else if (channelId == 2) { //还有 磁点
				curSecondConfirm = mobileNoMoney;
				mobileNoMoneyInfo = "您的绿豆不足了,完成任务和成就可获得大量绿豆哦.";
				exitScaleWindow();
				Invoke ("showSecondConfirmWindow", 0.4f);
			}else {
				// On other channels the dialog reopens in the upNoMoneyWindow state, and
				// confirming it opens the shop.
				noMoneyTipStr = "绿豆不足,是否去商场购买?";
				curSecondConfirm = upNoMoneyWindow;
				exitScaleWindow ();
				Invoke ("showSecondConfirmWindow", 0.4f);
			}
			break;
		case toolsShengjiWindow:     //升级道具时
			if (GameController.m_CoinNum >= int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex + 1] ["Coin_Up"].ToString())) {
				GameController.m_CoinNum -= int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex + 1] ["Coin_Up"].ToString());
				// Tool level keys are 1-based ("ToolLevel" + (order + 1)), but the row index on
				// the next line uses the unshifted order * 4 + level.
				GameController.m_ToolLevel ["ToolLevel" + (MainMenu.toolsOrder [ToolsOnclickEvent.lastOnclickIndex] + 1)] = int.Parse (GameController.m_ToolLevel ["ToolLevel" + (MainMenu.toolsOrder [ToolsOnclickEvent.lastOnclickIndex] + 1)].ToString ()) + 1 + string.Empty;		
				ToolsOnclickEvent.curToolsIndex = MainMenu.toolsOrder [ToolsOnclickEvent.lastOnclickIndex] * 4 + int.Parse (GameController.m_ToolLevel ["ToolLevel" + (MainMenu.toolsOrder [ToolsOnclickEvent.lastOnclickIndex] + 1)].ToString ());
				// The star display takes its value from the Level column of the new row, not from
				// the stored level string.
				initLowerStarInfo (int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex] ["Level"].ToString ()), false, true, ToolsOnclickEvent.lastOnclickIndex);
				upStartInfo (int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex] ["Level"].ToString ()));
				// At level 3 enableOnclickShengjiBtn is shown and the price label is left
				// unchanged.
				if (GameController.m_ToolLevel ["ToolLevel" + (MainMenu.toolsOrder [ToolsOnclickEvent.lastOnclickIndex] + 1)].ToString () == "3") {
					enableOnclickShengjiBtn.gameObject.SetActive (true);

				} else {
					tools_up_money.text = GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex + 1] ["Coin_Up"].ToString () + "升级";
				}
				moneyNum.text = GameController.m_CoinNum + string.Empty;
				
				string str = GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex] ["Info"].ToString ();
				// Info text longer than 12 characters is broken after the 11th character. For
				// example, 15 characters become 11, a newline, then 4. Text of exactly 12
				// characters stays on one line.
				if (str.Length > 12) {
					str = str.Substring (0, 11) + "\n" + str.Substring (11, str.Length - 11);
				}
				toolsInfoTextMesh.text = str;
				exitScaleWindow ();
				shelterSprite.gameObject.SetActive (false);
				Invoke ("showSucAnim", 0.5f);
			} else if (channelId == 2) { //还有 磁点
				curSecondConfirm = mobileNoMoney;
				mobileNoMoneyInfo = "您的绿豆不足了,完成任务和成就可获得大量绿豆哦.";
				exitScaleWindow();
				Invoke ("showSecondConfirmWindow", 0.4f);
			}else {
				exitScaleWindow ();
				showToast ("绿豆不足",0.4f);
			}
			break;
		case roleUnlockWindow:     //解锁 英雄时
			if (layoutArr == null) {
				initRoleToolsLayoutArr();
			}
			// On channel 2, a Coin_Up value that starts with "-" unlocks the hero without charging
			// any coins.
			if (channelId == 2 && GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex] ["Coin_Up"].ToString ().StartsWith ("-")) {
				GameController.m_HeroUnLock ["HeroUnLock" + MainMenu.roleOrder [ToolsOnclickEvent.curSouOnclickIndex]] = "1";
				layoutArr [ToolsOnclickEvent.curSouOnclickIndex].transform.Find ("suoImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				GameController.AddAchieveUnLockHero ();
				exitScaleWindow ();
				Invoke ("showUnlockWindow", 0.4f);		
				tools_up_money.text = GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString () + "升级";
				CheckBoxBarrier.gameObject.SetActive(false);
			} else if (GameController.m_CoinNum >= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Coin_Up"].ToString())) {  //如果绿豆比英雄解锁价格大时
				GameController.m_CoinNum -= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Coin_Up"].ToString());
				GameController.m_HeroUnLock ["HeroUnLock" + MainMenu.roleOrder [ToolsOnclickEvent.curSouOnclickIndex]] = "1";
				layoutArr [ToolsOnclickEvent.curSouOnclickIndex].transform.Find ("suoImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				moneyNum.text = GameController.m_CoinNum + string.Empty;
				// The unlock-hero achievement is counted in both the free path and the paid path.
				GameController.AddAchieveUnLockHero ();
				exitScaleWindow ();
				Invoke ("showUnlockWindow", 0.4f);
				tools_up_money.text = GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString () + "升级";
				CheckBoxBarrier.gameObject.SetActive(false);
			} else if(channelId == 2) {
							//还有 磁点
				curSecondConfirm = mobileNoMoney;
				mobileNoMoneyInfo = "您的绿豆不足了,参加挑战模式,从BOSS身上可获得大量绿豆.";
				exitScaleWindow();
				Invoke ("showSecondConfirmWindow", 0.4f);
			} else{
				exitScaleWindow ();
				showToast("绿豆不足",0.4f);
			}
			break;
		case toolsUnlockWindow:     //解锁道具时
			// For tools, the free-unlock test and the unlock price both use the Coin_Unlock
			// column, not Coin_Up.
			if (channelId == 2 && GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Coin_Unlock"].ToString ().StartsWith ("-")) {
				GameController.m_ToolUnLock ["ToolUnLock" + (MainMenu.toolsOrder [ToolsOnclickEvent.curSouOnclickIndex] + 1)] = "1";
				layoutArr [ToolsOnclickEvent.curSouOnclickIndex].transform.Find ("suoImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				exitScaleWindow ();
				Invoke ("showUnlockWindow", 0.4f);
				tools_up_money.text = GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex + 1] ["Coin_Up"].ToString () + "升级";
			} else if (GameController.m_CoinNum >= int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Coin_Unlock"].ToString())) {
				GameController.m_CoinNum -= int.Parse (GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Coin_Unlock"].ToString());
				GameController.m_ToolUnLock ["ToolUnLock" + (MainMenu.toolsOrder [ToolsOnclickEvent.curSouOnclickIndex] + 1)] = "1";
				layoutArr [ToolsOnclickEvent.curSouOnclickIndex].transform.Find ("suoImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				moneyNum.text = GameController.m_CoinNum + string.Empty;
				exitScaleWindow ();
				Invoke ("showUnlockWindow", 0.4f);
				tools_up_money.text = GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curToolsIndex + 1] ["Coin_Up"].ToString () + "升级";
			} else {
				exitScaleWindow ();
				// If a tool unlock is short of coins, channel 2 chains into the mobileNoMoney
				// message and other channels only show a toast.
				if(channelId == 2) {  //还有 磁点
					curSecondConfirm = mobileNoMoney;
					mobileNoMoneyInfo = "您的绿豆不足了,参加挑战模式,从BOSS身上可获得大量绿豆.";
					exitScaleWindow();
					Invoke ("showSecondConfirmWindow", 0.4f);
				}else{
					showToast("绿豆不足",0.4f);
				}
			}
			break;
		case shopBuyWindow:     //商城中购买衣服时
			// Channel 7 needs two presses. The first press, while needShowConfir is set, rewrites
			// the dialog text with the item name and price, clears the flag and leaves the dialog
			// open. The second press closes it and credits the purchase through messgae.
			if (channelId == 7 && needShowConfir) {
				// On page 0 the item index is shifted by one, the same shift messgae uses when it
				// credits the purchase.
				if (shopPageIndex == 0) {
					SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + shopName [3 * shopPageIndex + shopBuyOnclick.onclickIndex + 1] + "需要花费" + shopPrice [3 * shopPageIndex + shopBuyOnclick.onclickIndex + 1] + "人民币,由世纪电盈精品游戏代收,不含通信费,客服电话:4001234567.";
				} else
					SecondaryConfirmationWindow.transform.Find ("Info").GetComponent<tk2dTextMesh> ().text = "购买" + shopName [3 * shopPageIndex + shopBuyOnclick.onclickIndex] + "需要花费" + shopPrice [3 * shopPageIndex + shopBuyOnclick.onclickIndex] + "人民币,由中国电信代收,不含通信费,客服电话:4001234567.";
				needShowConfir = false;
			} else {
				exitScaleWindow ();
				shelterSprite.gameObject.SetActive (false);
				messgae ("购买成功");
			}
			break;
		case roleGemShengjiWindow:     //用黄豆升级英雄时
			if (layoutArr == null) {
				initRoleToolsLayoutArr();
			}
			// Gem upgrades charge the Gem_up column in gems but use the same row and level rules
			// as coin upgrades.
			if (GameController.m_GemNum >= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Gem_up"].ToString())) {//如果黄豆比英雄升级价格
				GameController.m_GemNum -= int.Parse (GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Gem_up"].ToString());
				GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]] = int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()) + 1 + string.Empty;
				ToolsOnclickEvent.curHeroIndex = MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] * 4 + int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ());
				if (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString () == "3") {
					tools_up_money.text = "Max";
				} else {
					tools_up_money.text = GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curHeroIndex + 1] ["Coin_Up"].ToString () + "升级";
				}
				initLowerStarInfo (int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()), false, true, ToolsOnclickEvent.lastOnclickIndex);
				upStartInfo (int.Parse (GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString ()));
				zuanshiNum.text = GameController.m_GemNum + string.Empty;
				/************修改贴图********/
				layoutArr [ToolsOnclickEvent.lastOnclickIndex].transform.Find (ToolsOnclickEvent.lastOnclickIndex + string.Empty).GetComponent<tk2dSprite> ().SetSprite (roleIconspriteData, "role_" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] + "_" + GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]]);
				layoutArr [ToolsOnclickEvent.lastOnclickIndex].transform.Find ("roleAnim").GetComponent<tk2dSpriteAnimator> ().Play ("Hero_" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex] + "_" + GameController.m_HeroLevel ["HeroLevel" + MainMenu.roleOrder [ToolsOnclickEvent.lastOnclickIndex]].ToString () + "_Down");
				/************修改贴图结束********/
				exitScaleWindow ();
				shelterSprite.gameObject.SetActive (false);
				// Unlike the coin path, the success animation here starts at once with no delay.
				showSucAnim ();
			} else {
				noMoneyTipStr = "黄豆不足,是否去商场购买?";
				curSecondConfirm = upNoMoneyWindow;
				exitScaleWindow ();
				Invoke ("showSecondConfirmWindow", 0.4f);
			}
			break;
		// This state is only reached from the no-money branches above. The shop opens after a 0.4
		// s delay.
		case upNoMoneyWindow:     //豆子不足，跳转到 商场
			exitScaleWindow ();
			Invoke ("showShopWindow", 0.4f);
			break;
		case failedToConnection:     //挑战模式，网络连接不上
			// Confirming after a failed connection starts the whole fetch again, including the
			// wait toast and the timeout.
			challengeGame ();
			break;
		case heroIsLock:     //挑战模式，没有解锁英雄
			exitScaleWindow ();
			// Switches from the main UI to the role UI so the player can unlock the hero there.
			if (MainUI.gameObject.activeSelf) {
				MainUI.gameObject.SetActive (false);
				roleMainUI.gameObject.SetActive (true);
			}
			shelterSprite.gameObject.SetActive(false);
			break;
		case challengeGameNoMoney:     //挑战模式，没有黄豆,跳转商城界面
			// This branch does not close the dialog itself; it only schedules the shop window.
			Invoke ("showShopWindow", 0.4f);
			break;
		case isPayMoneyChanllengeGame:    //挑战模式，花钱玩
			// Zero or fewer gems means the paid attempt cannot start.
			if(GameController.m_GemNum <=0 ){
				if(channelId == 2) {  //还有 磁点
					curSecondConfirm = mobileNoMoney;
					mobileNoMoneyInfo = "您的黄豆不足了,请明天再来挑战吧.";
					secondConfirmExit ();
					Invoke ("showSecondConfirmWindow", 0.4f);
				} else {
					curSecondConfirm = challengeGameNoMoney;
					Invoke ("showSecondConfirmWindow", 0.5f);
				}
			}else {
				// Each paid attempt costs one gem. Challenge mode and the hero id must be set
				// before startGameLogic runs.
				GameController.m_GemNum --;
				GameController.m_ChallengeMode = 1;
				Debug.Log("set m_HeroID.............");
				GameController.m_HeroID =  challengeHeaderId;
				startGameLogic ();
				secondConfirmExit ();
			}
			break;
		case updateApk:    //有新的版本，跳转强制跳转到下载页面的 url
			// Opens updateUrl with Unity's Application.OpenURL, then closes the dialog.
			Application.OpenURL (updateUrl);
			secondConfirmExit ();
			break;
		case mobileNoMoney:    //挑战模式中对话
			secondConfirmExit ();
			break;
		}
	}
	
	/// <summary>
	/// Cancel handler. For every state listed below, it closes the scale window and hides the
	/// shelter; any other value of curSecondConfirm does nothing. Confirm branches also call it to
	/// close the dialog.
	/// </summary>
	private void secondConfirmExit ()
	{
		playButtonAudio ();
		switch (curSecondConfirm) {
		case roleShengjinWindow:
		case toolsShengjiWindow:
		case roleUnlockWindow:
		case toolsUnlockWindow:
		case shopBuyWindow:
		case roleGemShengjiWindow:
		case upNoMoneyWindow:
		case failedToConnection:
		case heroIsLock:
		case challengeGameNoMoney:
		case isPayMoneyChanllengeGame:
		case updateApk:
		case mobileNoMoney:
			exitScaleWindow ();
			shelterSprite.gameObject.SetActive (false);
			break;
		}
	}
	
	/// <summary>
	/// Shows the shelter and the rank window before filling them with rank data.
	/// </summary>
	private void showRankWindow ()
	{
		playButtonAudio ();
		shelterSprite.gameObject.SetActive(true);
		showWindow(rankWindow,rankWindowIndex);
		initRankInfo ();
	}
	
	private void exitRankWindow ()
	{
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	
	/// <summary>
	/// Shows two animators at the same time. The bottom one is hidden after 1.5 s and the top one
	/// after 1.75 s.
	/// </summary>
	private void showSucAnim ()
	{
		toolsUp_bottom_Anim.gameObject.SetActive (true);
		toolsUp_bottom_Anim.Play ("bottom");
		Invoke ("closeToolsBottomAinm", 1.5f);
		toolsUp_up_Anim.gameObject.SetActive (true);
		toolsUp_up_Anim.Play ("up");
		Invoke ("closeToolsUpAnim", 1.75f);
	}

	private void closeToolsUpAnim ()
	{
		toolsUp_up_Anim.Stop ();
		toolsUp_up_Anim.gameObject.SetActive (false);
	}
	
	private void closeToolsBottomAinm ()
	{
		toolsUp_bottom_Anim.Stop ();
		toolsUp_bottom_Anim.gameObject.SetActive (false);				
	}

	private void initChallengeInfo() {
		// Row challengeHeaderId * 4 is that hero's level-0 row, which holds the hero's name.
		challengeWindow.transform.Find ("heroName").GetComponent<tk2dTextMesh> ().text = "本期队长："+ GameController.m_HeroInfo.Rows[int.Parse(challengeHeaderId)*4]["Name"].ToString();
		challengeWindow.transform.Find ("infoBg1/scoreNum").GetComponent<tk2dTextMesh> ().text = challengeMaxScore;
		challengeWindow.transform.Find ("infoBg1/roleName").GetComponent<tk2dTextMesh> ().text = "玩家:"+challengeMaxScoreName;
		challengeWindow.transform.Find ("day").GetComponent<tk2dTextMesh> ().text = surplusDay;
		challengeWindow.transform.Find ("hour").GetComponent<tk2dTextMesh> ().text = surplusHour;
		challengeWindow.transform.Find ("minute").GetComponent<tk2dTextMesh> ().text = surplusMinutes;
		challengeWindow.transform.Find ("second").GetComponent<tk2dTextMesh> ().text = surplusSecond;
		challengeWindow.transform.Find ("infobg2/curRank").GetComponent<tk2dTextMesh> ().text = curRankId;
		challengeWindow.transform.Find ("infobg2/historyRank").GetComponent<tk2dTextMesh> ().text = historyMaxRankId;
		challengeWindow.transform.Find ("infobg2/name").GetComponent<tk2dTextMesh> ().text = GameController.m_NickName;
		// The icon shows the player's current hero at its stored level, not the challenge leader.
		challengeWindow.transform.Find ("infobg2/Sprite0/roleIcon").GetComponent<tk2dSprite> ().SetSprite(roleIconspriteData,"role_"+ GameController.m_HeroID + "_" + GameController.m_HeroLevel["HeroLevel"+GameController.m_HeroID].ToString());
		challengeWindow.transform.Find ("hero").GetComponent<tk2dSprite> ().SetSprite(roleSpriteDate,int.Parse(challengeHeaderId));
	}
	
	/// <summary>
	/// Shows the network wait toast and starts the timeout before asking for challenge data.
	/// </summary>
	private void challengeGame() {
		showNetWaiting ();	
		getChallengeInfo ();
	}
	
	/// <summary>
	/// Shows the wait toast, sets netIsConnect to true and schedules exitNetWaiting to run in 15 s
	/// as a timeout.
	/// </summary>
	private void showNetWaiting() {
		playTipAudio ();
		if(!shelterSprite.gameObject.activeSelf){
			shelterSprite.gameObject.SetActive (true);
		}
		netUIIsClosed = false;
		showScaleWindow (ToastWindow, ToastWindowIndex);
		ToastWindow.transform.Find ("TextMesh").GetComponent<tk2dTextMesh> ().text = "正在获取挑战模式的相关资料,\n请保持网络的通畅...";
		netIsConnect = true;
		Invoke ("exitNetWaiting", 15f);
	}
	
	/// <summary>
	/// CancelInvoke stops the 15 s timer from running a second time after an earlier direct call.
	/// The attempt counts as a failure if netIsConnect is still true or challengeHeaderId is null
	/// or empty.
	/// </summary>
	private void exitNetWaiting() {
		CancelInvoke ("exitNetWaiting");
		if(netIsConnect || challengeHeaderId == null || challengeHeaderId.Equals(string.Empty) || challengeHeaderId.Length <= 0) {
			netIsConnect = false;
			curSecondConfirm = failedToConnection;
			showSecondConfirmWindow();
		} else {
			// After a success, netUIIsClosed makes any later call do nothing. showNetWaiting
			// resets it.
			if(netUIIsClosed) {
				return;
			}
			netUIIsClosed = true;
			closeToast();
			initChallengeInfo();
			shelterSprite.gameObject.SetActive (true);
			showWindow(challengeWindow,challengeWindowIndex);
		}
	}
	
	/// <summary>
	/// Three outcomes: if the leader hero is still locked ("0"), the locked message is shown; if
	/// isFree is "1", the game starts at once; otherwise the pay dialog is shown.
	/// </summary>
	private void intoChallengeGame() {
		if(GameController.m_HeroUnLock ["HeroUnLock"+challengeHeaderId].ToString().Equals("0")) {
			curSecondConfirm = heroIsLock;
			eixtWindow();
			Invoke ("showSecondConfirmWindow", 0.5f);
		} else if(isFree.Equals("1")) {
			GameController.m_ChallengeMode = 1;
			GameController.m_HeroID =  challengeHeaderId;
			startGameLogic ();
			secondConfirmExit();
		} else {
			curSecondConfirm = isPayMoneyChanllengeGame;
			eixtWindow();
			Invoke ("showSecondConfirmWindow", 0.5f);
		}
	}
	
	private void exitChallengeWindow() {
		playTipAudio();
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	
	
	/// <summary>
	/// Relies on curSecondConfirm still holding the unlock state that led here. The window closes
	/// itself after 2 s, and the burst animation starts after 0.25 s.
	/// </summary>
	private void showUnlockWindow() {
		playTipAudio();
		// The burst animation is hidden first so that playUnlockAnim starts it again from the
		// beginning.
		unlockWindow.transform.Find ("anim").GetComponent<tk2dSpriteAnimator> ().gameObject.SetActive(false);
		showScaleWindow (unlockWindow, unlockWindowIndex);
		if (curSecondConfirm == roleUnlockWindow) {//如果是角色解锁
			unlockWindow.transform.Find ("Title").GetComponent<tk2dTextMesh> ().text = "英雄解锁";
			unlockWindow.transform.Find ("info3").GetComponent<tk2dTextMesh> ().text = "英雄!";
			unlockWindow.transform.Find ("info2").GetComponent<tk2dTextMesh> ().text = GameController.m_HeroInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Name"].ToString ();
			unlockWindow.transform.Find ("toolsimg").GetComponent<tk2dSprite> ().gameObject.SetActive(false);
			unlockWindow.transform.Find ("roleAnim").GetComponent<tk2dSpriteAnimator> ().gameObject.SetActive(true);
			unlockWindow.transform.Find ("roleAnim").GetComponent<tk2dSpriteAnimator> ().Play ("Hero_" + MainMenu.roleOrder [ToolsOnclickEvent.curSouOnclickIndex] + "_0_Down");
			Invoke ("exitUnlockWindow", 2f);
		} else if (curSecondConfirm == toolsUnlockWindow) {//道具解锁
			unlockWindow.transform.Find ("Title").GetComponent<tk2dTextMesh> ().text = "道具解锁";
			unlockWindow.transform.Find ("info3").GetComponent<tk2dTextMesh> ().text = "道具!";
			unlockWindow.transform.Find ("info2").GetComponent<tk2dTextMesh> ().text = GameController.m_ToolInfo.Rows [ToolsOnclickEvent.curSouIndex] ["Name"].ToString ();
			unlockWindow.transform.Find ("toolsimg").GetComponent<tk2dSprite> ().gameObject.SetActive(true);
			unlockWindow.transform.Find ("roleAnim").GetComponent<tk2dSpriteAnimator> ().gameObject.SetActive(false);
			unlockWindow.transform.Find ("toolsimg").GetComponent<tk2dSprite> ().SetSprite (ToolsSpriteDate, MainMenu.toolsOrder [ToolsOnclickEvent.curSouOnclickIndex]);
			Invoke ("exitUnlockWindow", 2f);
		}
		Invoke ("playUnlockAnim",0.25f);
	}
	
	private void playUnlockAnim() {
		unlockWindow.transform.Find ("anim").GetComponent<tk2dSpriteAnimator> ().gameObject.SetActive(true);
		unlockWindow.transform.Find ("anim").GetComponent<tk2dSpriteAnimator> ().Play ("task");
	}
	
	/// <summary>
	/// The shelter is hidden 0.2 s after the scale window starts to close.
	/// </summary>
	private void exitUnlockWindow() {
		exitScaleWindow();
		Invoke ("exitShelterSprite",0.2f);
	}
	
	private void exitShelterSprite() {
		shelterSprite.gameObject.SetActive(false);
	}
	
	private void showAboutWindow () {
		playButtonAudio ();
		shelterSprite.gameObject.SetActive(true);
		showScaleWindow (aboutWindow, aboutWindowIndex);
	
	}
	
	/// <summary>
	/// Shows a failure toast over the shop window without crediting anything.
	/// </summary>
	private void messgaeFail(string str) {	
		showToast (str, shopWindow, 0.4f);
	}
	
	/// <summary>
	/// Credits a finished purchase: it adds gems and coins and adds the price to
	/// GameController.m_Pay, using the tables that belong to the channel.
	/// </summary>
	private void messgae (string str)
	{
		if (channelId == 0 || channelId == 4 || channelId == 5) {
			// The tables are indexed by page * 3 + item, so page 1, item 2 gives index 5.
			GameController.m_GemNum += shopGem [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum += shopCoin [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
			GameController.m_Pay += float.Parse (shopPrice [3 * shopPageIndex + shopBuyOnclick.onclickIndex]);
		} else if (channelId == 1 || channelId == 3) {
			// Channels 1 and 3 use tables indexed by the item alone, with no page.
			GameController.m_GemNum += shopGemCM [shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum += shopCoinCM [shopBuyOnclick.onclickIndex];
			GameController.m_Pay += shopPriceCM [shopBuyOnclick.onclickIndex];
		} else if (channelId == 8) {
			GameController.m_GemNum += shopGemATET [shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum += shopCoinATET [shopBuyOnclick.onclickIndex];
			GameController.m_Pay += shopPriceATET [shopBuyOnclick.onclickIndex];
		} else if (channelId == 6) {
			GameController.m_GemNum += shopGemEsurfing [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
			GameController.m_CoinNum += shopCoinEsurfing [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
			GameController.m_Pay += shopPriceEsurfing [3 * shopPageIndex + shopBuyOnclick.onclickIndex];
		}else if(channelId == 9){
			// Channel 9 adds fixed amounts whatever item was chosen.
			GameController.m_GemNum += 100;
			GameController.m_CoinNum += 40000;
			GameController.m_Pay += 30f;
		}else if (channelId == 7) {
			// On channel 7, page 0 is shifted by one, matching the price text shown in the confirm
			// dialog.
			if (shopPageIndex == 0) {
				GameController.m_GemNum += shopGem [shopPageIndex * 3 + shopBuyOnclick.onclickIndex + 1];
				GameController.m_CoinNum += shopCoin [shopPageIndex * 3 + shopBuyOnclick.onclickIndex + 1];
				GameController.m_Pay += float.Parse (shopPrice [3 * shopPageIndex + shopBuyOnclick.onclickIndex + 1]);
			} else {
				GameController.m_GemNum += shopGem [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
				GameController.m_CoinNum += shopCoin [shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
				GameController.m_Pay += float.Parse (shopPrice [3 * shopPageIndex + shopBuyOnclick.onclickIndex]);
			}
		}
		// Both labels are refreshed on every channel, including channels that matched no branch
		// above and received nothing.
		zuanshiNum.text = GameController.m_GemNum + string.Empty;
		moneyNum.text = GameController.m_CoinNum + string.Empty;
		beforeWindowIndex = shopWindowIndex;
		showToast(str,shopWindow,0.4f);
	}
	
	private void exitAboutWindow() {
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
	}
}
