/*
 * Fills the shop slot layouts from per-channel data arrays, swaps the main UI for the role screen,
 * and runs the mission-briefing sequence that ends in loading the game scene. All three shop
 * fillers write into the shared layoutArrShop slots: initShowInfoMM shows three entries per page
 * chosen by shopPageIndex, initShopInfoATET fills six fixed slots (only slot 0 on channel 9), and
 * initShopInfoCM fills five. Starting a game reads the current mission's three sub-task rows from
 * GameController.m_MissionSub, then chains Invoke timers: row 1 slides in and starts row 2, row 2
 * starts row 3, and row 3 starts the title typing. showTaskTitle then either fades in loading info
 * for a first-time user or waits and calls startGame. The skip buttons store which of the three
 * rows was picked in taskTiaoguoBtnIndex before the skip prompt is built from that row.
 */
using UnityEngine;
using System.Data;

public partial class ControllOnclickEvent : MonoBehaviour {

	/// <summary>
	/// Each page shows three entries from the flat shop arrays at index 3 * shopPageIndex + i; for
	/// example page 2, slot 1 reads index 7. Channel 7 shifts this: page 0 shows only slots 0 and 1
	/// at indices 1 and 2, page 1 hides all three slots, and page 2 falls through to the shared
	/// path. Channel 6 reads the Esurfing coin, gem and price arrays instead of the plain ones.
	/// </summary>
	void initShowInfoMM(){

		// Logs the page index beside the lengths of shopName and layoutArrShop, the two sizes the
		// index arithmetic below must stay within.
		Debug.Log (ControllOnclickEvent.shopPageIndex + ":::" + ControllOnclickEvent.shopName.Length + "::i::" + layoutArrShop.Length);

		for (int i = 0; i < 3; i++) {
			
			if(channelId == 7){
				if (ControllOnclickEvent.shopPageIndex == 0) {
					
					// Slot 2 is hidden on this page, so only two entries are shown.
					if (i == 2) {
						layoutArrShop [i].transform.gameObject.SetActive (false);
					} else {
						layoutArrShop [i].transform.gameObject.SetActive (true);
					
						// The +1 offset means slot 0 reads index 1 and slot 1 reads index 2; index
						// 0 is not displayed on this channel.
						layoutArrShop [i].transform.FindChild("shopName").GetComponent<tk2dTextMesh> ().text = "" + ControllOnclickEvent.shopName[3 * ControllOnclickEvent.shopPageIndex + i + 1];
						layoutArrShop [i].transform.FindChild("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "x"+ ControllOnclickEvent.shopCoin[3 * ControllOnclickEvent.shopPageIndex + i + 1];
						layoutArrShop [i].transform.FindChild("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
						layoutArrShop [i].transform.FindChild("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
						// This page uses the single-value layout: numValue and numTitle visible,
						// the libao group hidden.
						layoutArrShop [i].transform.FindChild("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
						
						layoutArrShop [i].transform.FindChild("numValue").GetComponent<tk2dTextMesh>().text = "x" + ControllOnclickEvent.shopGem[3 * ControllOnclickEvent.shopPageIndex + i + 1];
						layoutArrShop [i].transform.FindChild(i+"/Text").GetComponent<tk2dTextMesh>().text = "￥" + ControllOnclickEvent.shopPrice[3 * ControllOnclickEvent.shopPageIndex + i + 1];
						layoutArrShop [i].transform.FindChild("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
						
						// Sprite id is 3 * (page + 1) + i + 1, so on page 0 slot 0 uses sprite 4
						// and slot 1 uses sprite 5.
						layoutArrShop [i].transform.FindChild("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,3*(ControllOnclickEvent.shopPageIndex+1)+i+1);
					}
					// Skips the shared filling below, which would otherwise overwrite this slot
					// with unshifted indices.
					continue;
				}else if(ControllOnclickEvent.shopPageIndex == 1){
					// Every slot is hidden on this page, and continue keeps the hidden slots from
					// being filled.
					layoutArrShop [i].transform.gameObject.SetActive (false);
					continue;
				}else if(ControllOnclickEvent.shopPageIndex == 2){
					// Re-activates slots that page 1 hid, then lets the shared path fill them.
					layoutArrShop [i].transform.gameObject.SetActive (true);
				}
			}
			layoutArrShop [i].transform.FindChild("shopName").GetComponent<tk2dTextMesh> ().text = "" + ControllOnclickEvent.shopName[3 * ControllOnclickEvent.shopPageIndex + i];
			// Page 2 uses the libao layout with both a coin and a gem value; every other page
			// shows one number in numValue.
			if (ControllOnclickEvent.shopPageIndex == 2) {
				layoutArrShop [i].transform.FindChild("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				
				if(channelId == 6){
					layoutArrShop [i].transform.FindChild ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "x" + ControllOnclickEvent.shopCoinEsurfing [3 * ControllOnclickEvent.shopPageIndex + i];
					layoutArrShop [i].transform.FindChild ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "x" + ControllOnclickEvent.shopGemEsurfing [3 * ControllOnclickEvent.shopPageIndex + i];
				}else{
					layoutArrShop [i].transform.FindChild("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "x"+ ControllOnclickEvent.shopCoin[3 * ControllOnclickEvent.shopPageIndex + i];
					layoutArrShop [i].transform.FindChild("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "x" + ControllOnclickEvent.shopGem[3 * ControllOnclickEvent.shopPageIndex + i];
				}
			}else{
				layoutArrShop [i].transform.FindChild("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			}
			// Page 0 shows gem counts in numValue and later pages show coin counts; on page 2 the
			// text is still written even though numValue was just hidden.
			if (ControllOnclickEvent.shopPageIndex == 0) {
				if(channelId == 6){
					layoutArrShop[i].transform.FindChild("numValue").GetComponent<tk2dTextMesh>().text = "x" + ControllOnclickEvent.shopGemEsurfing[3 * ControllOnclickEvent.shopPageIndex + i];
				}else{
					layoutArrShop[i].transform.FindChild("numValue").GetComponent<tk2dTextMesh>().text = "x" + ControllOnclickEvent.shopGem[3 * ControllOnclickEvent.shopPageIndex + i];
				}
			}else{
				if(channelId == 6){
					layoutArrShop[i].transform.FindChild("numValue").GetComponent<tk2dTextMesh>().text = "x" + ControllOnclickEvent.shopCoinEsurfing[3 * ControllOnclickEvent.shopPageIndex + i];
				}else{
					layoutArrShop[i].transform.FindChild("numValue").GetComponent<tk2dTextMesh>().text = "x" + ControllOnclickEvent.shopCoin[3 * ControllOnclickEvent.shopPageIndex + i];
				}
			}
			// A privilegeId of -1 means no badge; any other value is used directly as the sprite
			// id in shopImgData.
			if (ControllOnclickEvent.privilegeId[3 * ControllOnclickEvent.shopPageIndex + i] == -1) {
				layoutArrShop [i].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			} else {
				layoutArrShop [i].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, ControllOnclickEvent.privilegeId [3 * ControllOnclickEvent.shopPageIndex + i]);
			}
			// The sprite id is shifted by one page of three: page 0 slot 0 uses sprite 3, page 2
			// slot 2 uses sprite 11.
			layoutArrShop[i].transform.FindChild("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,3*(ControllOnclickEvent.shopPageIndex+1)+i);
			if(channelId == 6){
				// The price label sits under a child named after the slot index, such as "1/Text"
				// for slot 1.
				layoutArrShop[i].transform.FindChild(i+"/Text").GetComponent<tk2dTextMesh>().text = "￥" + ControllOnclickEvent.shopPriceEsurfing[3 * ControllOnclickEvent.shopPageIndex + i];
			}else{
				layoutArrShop[i].transform.FindChild(i+"/Text").GetComponent<tk2dTextMesh>().text = "￥" + ControllOnclickEvent.shopPrice[3 * ControllOnclickEvent.shopPageIndex + i];
			}
		}
	}

	/// <summary>
	/// Channel 9 fills only slot 0 with literal text and sprite 10, and leaves the other slots as
	/// they are. Otherwise six slots read the ATET arrays at index i: slots 4 and 5 use the libao
	/// layout with coin and gem, slot 3 shows its coin count alone, and slots 0 to 2 show their gem
	/// count alone. layoutArrShop must then hold at least six entries.
	/// </summary>
	private void initShopInfoATET(){
		if (channelId == 9) {
			layoutArrShop [0].transform.FindChild ("shopName").GetComponent<tk2dTextMesh> ().text = "大型礼包";
			layoutArrShop [0].transform.FindChild ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, 10);
			layoutArrShop [0].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			layoutArrShop [0].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			layoutArrShop [0].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
			// These values are written as fixed text rather than read from the ATET arrays.
			layoutArrShop [0].transform.FindChild ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+40000";
			layoutArrShop [0].transform.FindChild ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+100";
			layoutArrShop [0].transform.FindChild (0 + "/Text").GetComponent<tk2dTextMesh> ().text = "￥30";
			layoutArrShop [0].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);	
		} else {
			for (int i = 0; i < 6; i++) {
			
				layoutArrShop [i].transform.FindChild ("shopName").GetComponent<tk2dTextMesh> ().text = shopNameATET [i];
				layoutArrShop [i].transform.FindChild ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, shopImgIdATET [i]);
			
				if (i > 3) {
					layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.FindChild ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+" + shopCoinATET [i];
					layoutArrShop [i].transform.FindChild ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+" + shopGemATET [i];
				} else if (i == 3) {
					layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().text = "绿豆:";
					layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().text ="+"+ shopCoinATET [i];
				} else {
					layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().text = "黄豆:";
					layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().text ="+"+ shopGemATET [i];
				}
				// The price child is found by slot number, as in the other fillers.
				layoutArrShop [i].transform.FindChild (i + "/Text").GetComponent<tk2dTextMesh> ().text = "￥" + shopPriceATET [i];
				layoutArrShop [i].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Fills five slots. Channel 3 uses shopMoFaName with sprites looked up by name "shopDM1" to
	/// "shopDM5", and any other channel uses shopCaimanName with "shopCM1" to "shopCM5". Slots 3
	/// and 4 use the libao layout, slot 1 shows its gem count alone, and the final else catches
	/// slots 0 and 2, which show their coin count alone.
	/// </summary>
	private void initShopInfoCM(){

		for (int i = 0; i < 5; i++) {
			if(channelId == 3){
				layoutArrShop [i].transform.FindChild ("shopName").GetComponent<tk2dTextMesh> ().text = shopMoFaName [i];
				layoutArrShop [i].transform.FindChild ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, "shopDM"+(i+1));
			}else{
				layoutArrShop [i].transform.FindChild ("shopName").GetComponent<tk2dTextMesh> ().text = shopCaimanName [i];
				layoutArrShop [i].transform.FindChild ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, "shopCM"+(i+1));
			}
			
			if (i > 2) {
				layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+" + shopCoinCM [i];
				layoutArrShop [i].transform.FindChild ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+" + shopGemCM [i];
			} else if (i == 1) {
				layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().text = "赠送黄豆:";
				layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + shopGemCM [i];
			} else {
				layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.FindChild ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.FindChild ("numTitle").GetComponent<tk2dTextMesh> ().text = "赠送绿豆:";
				layoutArrShop [i].transform.FindChild ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + shopCoinCM [i];
			}
			// No slot in this layout shows a privilege badge.
			layoutArrShop [i].transform.FindChild ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		}
	}

	//--------------------------------------角色和装备事件

	private void showRoleToolsInfo(){
		// Closes the menu window if it is open, then swaps MainUI for roleMainUI.
		// roleToolsInfoBackOnclick reverses the swap but does not reopen the menu.
		playButtonAudio ();
		if (menuWindow.gameObject.activeSelf) {
			menuWindow.gameObject.SetActive (false);
		}
		MainUI.gameObject.SetActive (false);
		roleMainUI.gameObject.SetActive (true);
	}

	//-----------------------返回主界面按键事件-------------------------
	
	private void roleToolsInfoBackOnclick(){
		playButtonAudio ();
		MainUI.gameObject.SetActive (true);
		roleMainUI.gameObject.SetActive (false);
	}

	//------------------------开始游戏按键事件----------------------
	
	private void startGameBtnOnclick(){
		// startGameLogic never writes m_ChallengeMode, so this entry point sets it to 0 before the
		// shared start sequence runs.
		GameController.m_ChallengeMode = 0;
		startGameLogic();
	}

	private void startGameLogic(){
		
		// For a new user ("0") the loading window is removed here; the flag itself changes to "1"
		// later in showTaskTitle, which reads it again to pick the fade-in path.
		if (GameController.isNewUser == "0") {
			Destroy(loadingWidow);
		}
		
		playButtonAudio ();

		taskLoadingWindow.gameObject.SetActive (true);
		// Each mission owns three sub-task rows with 1-based IDs; for example, mission 2 gives
		// firstTaskId = 4, so rows 4, 5 and 6 are read.
		var firstTaskId = (int.Parse(GameController.m_CurrentMission) - 1) * 3 + 1;

		// Select returns an array of DataRow; [0] throws IndexOutOfRangeException if no row has
		// this ID, so all three IDs must exist in m_MissionSub.
		var taskResult0 = GameController.m_MissionSub.Select ("ID=" + firstTaskId);
		task1ListItem = taskLoadingWindow.transform.FindChild ("task1").GetComponent<tk2dSprite> ();
		task1ListItem.transform.FindChild ("info").GetComponent<tk2dTextMesh> ().text = "新任务:" + taskResult0 [0] ["Info"];
		// taskIconName is 0-based, so row ID firstTaskId uses index firstTaskId - 1.
		task1ListItem.transform.FindChild ("icon").GetComponent<tk2dSprite> ().SetSprite (taskIconData, taskIconName [firstTaskId - 1]);

		task2ListItem = taskLoadingWindow.transform.FindChild ("task2").GetComponent<tk2dSprite> ();
		var taskResult1 = GameController.m_MissionSub.Select ("ID=" + (firstTaskId + 1));
		task2ListItem.transform.FindChild ("info").GetComponent<tk2dTextMesh> ().text = "新任务:" + taskResult1 [0] ["Info"];
		task2ListItem.transform.FindChild ("icon").GetComponent<tk2dSprite> ().SetSprite (taskIconData, taskIconName [firstTaskId]);

		task3ListItem = taskLoadingWindow.transform.FindChild ("task3").GetComponent<tk2dSprite> ();
		var taskResult2 = GameController.m_MissionSub.Select ("ID=" + (firstTaskId + 2));
		task3ListItem.transform.FindChild ("info").GetComponent<tk2dTextMesh> ().text = "新任务:" + taskResult2 [0] ["Info"];
		task3ListItem.transform.FindChild ("icon").GetComponent<tk2dSprite> ().SetSprite (taskIconData, taskIconName [firstTaskId + 1]);

		// The level-number sprite id is the mission number itself, parsed from its string form.
		taskLoadingWindow.transform.FindChild ("lvimg/lvNum").GetComponent<tk2dSprite> ().SetSprite (taskLvImg, int.Parse (GameController.m_CurrentMission));
		GameController.SaveUserInfo();
		// Starts the chained slide-in; the later steps are reached only through the Invoke calls
		// in the move methods.
		startMoveTask1 ();

	}

	/// <summary>
	/// Moves row 1 left by taskStep every 0.02 s until x is 0 or less, then snaps it to 0. While
	/// moveTask2 is true, the first tick with x at 30 or less also starts row 2 and clears the flag
	/// so row 2 starts only once. For example, with taskStep 10 from x = 100, row 2 starts on the
	/// tick that reaches 30, and row 1 stops at 0.
	/// </summary>
	private void startMoveTask1(){
		task1ListItem.transform.position = new Vector3 (task1ListItem.transform.position.x - taskStep, task1ListItem.transform.position.y , task1ListItem.transform.position.z);

		if (moveTask2) {
			if (task1ListItem.transform.position.x <= 30){
				startMoveTask2();
				moveTask2 = false;
				// The early return stops this tick from reaching the scheduling below, which would
				// queue a second startMoveTask1 in the same frame.
				this.Invoke("startMoveTask1", 0.02f);return;
			}
		}
		// Snapping to 0 removes any overshoot when taskStep does not divide the start position
		// evenly, such as a last step landing at -5.
		if (task1ListItem.transform.position.x <= 0) {
			task1ListItem.transform.position = new Vector3(0,task1ListItem.transform.position.y , task1ListItem.transform.position.z);
		}else {
			this.Invoke("startMoveTask1",0.02f);
		}
	}

	/// <summary>
	/// Same pattern as startMoveTask1: row 2 slides in and starts row 3 once, at x 30 or less,
	/// while moveTask3 is true.
	/// </summary>
	private void startMoveTask2(){
		task2ListItem.transform.position = new Vector3 (task2ListItem.transform.position.x - taskStep, task2ListItem.transform.position.y , task2ListItem.transform.position.z);

		if (moveTask3) {
			if (task2ListItem.transform.position.x <= 30){
				startMoveTask3();
				moveTask3 = false;
				this.Invoke("startMoveTask2", 0.02f);return;
			}
		}
		if (task2ListItem.transform.position.x <= 0) {
			task2ListItem.transform.position = new Vector3(0,task2ListItem.transform.position.y , task2ListItem.transform.position.z);
		}else {
			this.Invoke("startMoveTask2",0.02f);
		}
	}

	/// <summary>
	/// The last row. When it reaches 0 it plays the "task" animation, shows the title object, and
	/// starts typing the title one second later.
	/// </summary>
	private void startMoveTask3(){
		task3ListItem.transform.position = new Vector3 (task3ListItem.transform.position.x - taskStep, task3ListItem.transform.position.y , task3ListItem.transform.position.z);
		if (task3ListItem.transform.position.x <= 0) {
			task3ListItem.transform.position = new Vector3(0,task3ListItem.transform.position.y , task3ListItem.transform.position.z);
			taskLoadingWindow.transform.FindChild("anim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			taskLoadingWindow.transform.FindChild("anim").GetComponent<tk2dSpriteAnimator>().Play("task");

			taskLoadingWindow.transform.FindChild("title").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
			this.Invoke("showTaskTitle",1);
		}else {
			this.Invoke("startMoveTask3",0.02f);
		}
	}

	/// <summary>
	/// Reveals titleStr one character every 0.1 s through Substring(0, showTitleIndex), so
	/// showTitleIndex must stay between 0 and titleStr.Length or Substring throws. Starting from 0,
	/// a five-character title takes six calls, about 0.5 s. When the whole title shows, the level
	/// image and its animation appear, and the next step depends on isNewUser.
	/// </summary>
	private void showTaskTitle(){
		taskLoadingWindow.transform.FindChild ("title").GetComponent<tk2dTextMesh> ().text = titleStr.Substring (0, showTitleIndex);
		if (showTitleIndex == titleStr.Length) {
			taskLoadingWindow.transform.FindChild("lvimg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			taskLoadingWindow.transform.FindChild("lvimg/Anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");

			if(GameController.isNewUser == "0"){
				// Marks the user as seen and saves at once, so a later start takes the shorter 1.4
				// s path.
				GameController.isNewUser = "1";
				GameController.SaveUserInfo();
				taskLoadingWindow.transform.FindChild("loadingInfo").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				this.Invoke("showLoadingInfo",0.5f);
			}else{
				this.Invoke("startGame",1.4f);
			}
		}else{
			showTitleIndex ++;
			this.Invoke("showTaskTitle",0.1f);
		}
	}

	/// <summary>
	/// Raises the loading info's alpha each tick; when it reaches 1.0 the game starts without that
	/// last value being applied to the text color.
	/// </summary>
	private void showLoadingInfo(){
		// The alpha rises by diaphaneityStep every 0.02 s. With a step of 0.02, the fade takes
		// about 50 ticks, or 1 s, before the game starts.
		loadingInfoDiaphaneity += diaphaneityStep;
		if (loadingInfoDiaphaneity >= 1.0f)
		{
			startGame();
		}
		else
		{
			// The next tick is scheduled before the color is set; both take effect in this call
			// either way.
			this.Invoke("showLoadingInfo", 0.02f);
			taskLoadingWindow.transform.FindChild("loadingInfo").GetComponent<tk2dTextMesh>().color = new Color(1, 1, 1, loadingInfoDiaphaneity);
		}
	}



	private void startGame(){
		
		// Clears the current-window reference before the scene changes.
		curWindow = null;

		// Random.Range with int arguments excludes the upper bound, so the map id is a string from
		// "1" to "5".
		GameController.m_MapID = UnityEngine.Random.Range (1, 6) + "";
		GameController.SaveUserInfo();
		// Saves the chosen map id first, then loads the "Demo" scene.
		Application.LoadLevel ("Demo");
	}

	/// <summary>
	/// Has the same effect as the new-user branch of startGameLogic, marking the user as seen and
	/// removing loadingWidow, but without starting a game.
	/// </summary>
	private void eixtLoadingShowTask(){
		GameController.isNewUser = "1";
		GameController.SaveUserInfo();
		Destroy (loadingWidow);
	}

	//------------------------查看任务按键事件-------------------------查看任务按键事件-------------------------查看任务按键事件

	private void taskTiaoguoBtnOnclick1(){
		playButtonAudio ();
		// Buttons 1 to 3 pick which of the current mission's three sub-task rows the skip prompt
		// refers to.
		taskTiaoguoBtnIndex = 1;
		showTaskTiaoguoWindow ();
	}

	private void taskTiaoguoBtnOnclick2(){
		playButtonAudio ();
		taskTiaoguoBtnIndex = 2;
		showTaskTiaoguoWindow ();
	}
	
	private void taskTiaoguoBtnOnclick3(){
		playButtonAudio ();
		taskTiaoguoBtnIndex = 3;
		showTaskTiaoguoWindow ();
	}

	/// <summary>
	/// Closes the current window and opens the skip window 0.5 s later, while the prompt text is
	/// set now so it is ready before the window shows. The row ID is (mission - 1) * 3 +
	/// taskTiaoguoBtnIndex; mission 2, button 3 gives ID 6. The cost shown comes from that row's
	/// CoinPass column.
	/// </summary>
	private void showTaskTiaoguoWindow(){
		eixtWindow ();
		this.Invoke ("showTaskTiaoguoAnim", 0.5f);
		var result = GameController.m_MissionSub.Select ("ID=" + ((int.Parse (GameController.m_CurrentMission) - 1) * 3 + taskTiaoguoBtnIndex));
		taskTiaoguoWindow.transform.FindChild ("Info").GetComponent<tk2dTextMesh> ().text = "跳过该任务需要花费" + result [0] ["CoinPass"] + "个绿豆,是否跳过?";
	}

	private void showTaskTiaoguoAnim(){
		showScaleWindow (taskTiaoguoWindow, taskTiaoguoWindowIndex);
	}
	
	/// <summary>
	/// Closes the scaled skip window, then reopens rankTaskChengjiuWindow after the same 0.5 s
	/// delay used when opening.
	/// </summary>
	private void exitTaskTiaoguoWindow(){
		playButtonAudio ();
		exitScaleWindow ();
		this.Invoke ("showTaskWindowAnim", 0.5f);
	}

	private void showTaskWindowAnim(){
		showWindow (rankTaskChengjiuWindow, rankTaskChengjiuWindowIndex);
	}
	//--------------------------------------------------------


}
