/*
 * Runs the tabbed window that switches between achievements (chengjiu), tasks and ranking, and
 * handles the message window, the role checkbox, the role tool slot lookup and UI sounds. Each tab
 * handler turns on exactly one option card and one info panel, sets the title colours, and then
 * builds or refreshes that tab's list. List items are cloned from a template only while
 * isHaveAddListItemChengjiu or isHaveAddListItemRank is true, and later calls reuse the stored
 * layout arrays. The ranking handlers set the shared rankTime and rankType fields before
 * rebuilding, and rankInitListItemInfo later fills the slots from rankInfo and myRankInfo.
 */
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour
{
	/**成就任务bar**/
	private void chengjiuOptionCardOnClicked()
	{
		GameController.SaveUserInfo();
		playButtonAudio();
		// Exactly one of the three option cards and one of the three info panels stays active;
		// title2 gets the highlight colour (0.5, 0.3, 0.2) and the other titles go white.
		rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("taskOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		rankTaskChengjiuWindow.transform.Find("TaskWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("RankWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		
		rankTaskChengjiuWindow.transform.Find("title1").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		rankTaskChengjiuWindow.transform.Find("title3").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		rankTaskChengjiuWindow.transform.Find("title2").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		chengjiuAddListItem();
	}
	private void chengjiuAddListItem()
	{
		// Items are stacked downward from y = 0, each one 1.1 units below the last; a visible
		// length of 3.3 shows three items at once.
		float contentHeight = 0; 
		float itemHeight = 1.1f;
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.3f;
		// This is evaluated as (1.1 * Count) / 5, giving one item height per group of five rows,
		// e.g. 60 rows → 1.1 * 60 / 5 = 13.2 = 12 items × 1.1.
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = itemHeight * GameController.m_Achieve.Rows.Count/5;
		
		// First build only: the template is hidden and the array is sized to the full row count,
		// though only Count/5 entries are filled.
		if(isHaveAddListItemChengjiu){
			chengjiuListItem.transform.gameObject.SetActive(false);
			layoutArrChengJiu = new tk2dUILayout[GameController.m_Achieve.Rows.Count];
		}
		// Integer division, so each group of five consecutive achievement rows becomes one list
		// item; leftover rows past a multiple of five get no item.
		for(int i = 0; i < GameController.m_Achieve.Rows.Count/5; i++)
		{
			if(isHaveAddListItemChengjiu){
				layoutArrChengJiu[i] = Instantiate(chengjiuListItem) as tk2dUILayout;
				layoutArrChengJiu[i].transform.parent = rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
				layoutArrChengJiu[i].transform.localPosition = new Vector3(0, contentHeight, 0);
				layoutArrChengJiu[i].transform.gameObject.SetActive(true);
				contentHeight -= itemHeight;
				// The claim button is renamed to the item index so chengjiuInitListItemInfo can
				// find it with contentRoot.Find(index + "").
				layoutArrChengJiu[i].transform.Find("Btn_lingqu").GetComponent<tk2dButton>().name = ""+i;
			}
			// Runs on every call, so reopening the tab refreshes the items cloned on the first
			// build instead of making new ones.
			chengjiuInitListItemInfo(layoutArrChengJiu[i].transform, i);
		}
		isHaveAddListItemChengjiu = false;
	}
	
	private void chengjiuInitListItemInfo(Transform contentRoot, int index)
	{	
		// The default is the group's last level, e.g. index 2 covers rows 10–14 and starts at row
		// 14.
		int row = 4 + index * 5;
		// Shows the first level in the group whose State is "1", so a reward waiting to be claimed
		// wins over progress. Setting i or j to 5 ends the search early. A group whose levels are all
		// claimed shows its last level.
		for(int i = 0; i < 5; i++){
			if(GameController.m_Achieve.Rows[i+index*5]["State"].ToString() == "1"){
				row = i+index*5;
				// The level appears only through the sprite "chengjiuLv1" to "chengjiuLv5", so the
				// number text is cleared.
				contentRoot.Find("chengjiuLvValue").GetComponent<tk2dTextMesh>().text = "";
				contentRoot.Find("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, "chengjiuLv"+(i+1));
				i = 5;
			}else if(i == 4){
				// Reached only when no level has State "1"; it picks the first level with State
				// "0". Example: states 2,2,0,0,0 in group 1 give row 7 and sprite "chengjiuLv3".
				for(int j = 0; j < 5; j++){
					if(GameController.m_Achieve.Rows[j+index*5]["State"].ToString() == "0"){
						row = j+index*5;
						contentRoot.Find("chengjiuLvValue").GetComponent<tk2dTextMesh>().text = "";
						contentRoot.Find("chengjiuLvImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, "chengjiuLv"+(j+1));
						j = 5;
					}
				}	
			}
		}
		
		// Three display states: "0" shows the progress bar, "1" shows the claim button, and any
		// other value shows the finished image.
		if(GameController.m_Achieve.Rows[row]["State"].ToString() == "0"){
			contentRoot.Find(index+"").GetComponent<tk2dButton>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(true);
			
			// The group index chooses the counter that progress is measured against; groups 0–4
			// each read their own per-row counter, e.g. row 7 reads key "AchieveKill8".
			if(index < 5 && index >= 0){//士兵击杀，boss击杀
				float value =float.Parse(GameController.m_AchieveKill["AchieveKill"+(row+1)].ToString())/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				// Any nonzero progress below 15% is raised to 15%, e.g. 3 / 100 = 0.03 is shown as
				// 0.15; zero progress stays 0.
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 6 && index >= 5){//击杀总数
				float value = GameController.m_AchieveKillSum/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 7 && index >= 6){//解锁角色数量
				// Counts the heroes whose flag is "1" among keys HeroUnLock0 to HeroUnLock(Count −
				// 1).
				int value = 0;
				for(int i = 0; i < GameController.m_HeroUnLock.Count; i++){
					if(GameController.m_HeroUnLock["HeroUnLock"+i.ToString()].ToString() == "1"){
						value++;
					}				
				}
				// The int count is divided by a float, so the ratio is fractional, e.g. 2 of
				// target 5 gives 0.4.
				float value1 = value/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value1 < 0.15f && value1>0.0f){
					value1 = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value1;
			}else if(index < 8 && index >= 7){//累计金币数
				float value = GameController.m_CoinSum/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 9 && index >= 8){//复活次数
				float value = GameController.m_AchieveReLive/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 10 && index >= 9){//使用道具
				float value =  GameController.m_ToolSum/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 11 && index >= 10){//游戏得分
				float value =  GameController.m_ScoreSum/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}else if(index < 12 && index >= 11){//游戏时间
				float value =  GameController.m_GameTime/float.Parse(GameController.m_Achieve.Rows[row]["Target"].ToString());
				if(value < 0.15f && value>0.0f){
					value = 0.15f;
				}
				contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = value;
			}
			
			
			// Groups with index 12 or higher match no branch above, so their bar is shown but
			// keeps whatever value it already had.
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}else if(GameController.m_Achieve.Rows[row]["State"].ToString() == "1"){
			// Clearing the bar value here makes sure the item shows no stale progress if it later
			// returns to State "0" before a refresh sets a new value.
			contentRoot.Find(index+"").GetComponent<tk2dButton>().gameObject.SetActive(true);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().Value = 0.0f;
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}else{
			contentRoot.Find(index+"").GetComponent<tk2dButton>().gameObject.SetActive(false);
			contentRoot.Find("ProgressBar1").GetComponent<tk2dUIProgressBar>().gameObject.SetActive(false);
			contentRoot.Find("wanchengImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}
		// Text comes from the chosen row, while the icon sprite id is the group index itself.
		contentRoot.Find("chengjiuDes").GetComponent<tk2dTextMesh>().text = GameController.m_Achieve.Rows[row]["Info"].ToString();
		contentRoot.Find("chengjiuImg").GetComponent<tk2dSprite>().SetSprite(chengjiuIconLvImgData, index);
		contentRoot.Find("chengjiuName").GetComponent<tk2dTextMesh>().text = GameController.m_Achieve.Rows[row]["Name"].ToString();
		
		// A Coin value of "0" means the reward is paid in Gem: sprite 1 with "zuanshiAnim" and the
		// Gem amount. Otherwise sprite 0 with "moneyAnim10" and the Coin amount are shown.
		if(GameController.m_Achieve.Rows[row]["Coin"].ToString() == "0"){
			contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 1);
			contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("zuanshiAnim");
			contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text = "x" + GameController.m_Achieve.Rows[row]["Gem"].ToString();//显示奖励的钻石
		}else{
			contentRoot.Find("moneyImg").GetComponent<tk2dSprite>().SetSprite(moneySpriteDate, 0);
			contentRoot.Find("moneyImg/money_anim").GetComponent<tk2dSpriteAnimator>().Play("moneyAnim10");
			contentRoot.Find("jiangliValue").GetComponent<tk2dTextMesh>().text = "x" + GameController.m_Achieve.Rows[row]["Coin"].ToString();//显示奖励的金币
		}
	}
	
	/// <summary>
	/// Same panel switch as the chengjiu tab, but with the task card and panel active and title1
	/// highlighted; the list content comes from initTaskInfo.
	/// </summary>
	private void taskOptionCardOnClicked()
	{
		playButtonAudio();
		
		rankTaskChengjiuWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("chengjiuOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("taskOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("TaskWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankTaskChengjiuWindow.transform.Find("chengjiuWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankTaskChengjiuWindow.transform.Find("RankWindowInfo").GetComponent<tk2dSprite>().gameObject.SetActive(false);

		rankTaskChengjiuWindow.transform.Find("title1").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankTaskChengjiuWindow.transform.Find("title3").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		rankTaskChengjiuWindow.transform.Find("title2").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		initTaskInfo();
	}
	/**排行榜bar**/
	private void initRankInfo()
	{
		playButtonAudio();
		
		rankTime = 0;
		rankType = 1;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color = new Color(0.45F, 0.56F, 0.6F);
		
		// The sprite name is "role_<heroId>_<level>", e.g. hero 3 at level 2 gives "role_3_2".
		rankWindow.transform.Find("iconBg/roleIcon").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_"+GameController.m_HeroID+"_"+GameController.m_HeroLevel["HeroLevel"+GameController.m_HeroID].ToString());
		// Shows the total score until rankInitListItemInfo replaces it with myRankInfo.rankId.
		rankWindow.transform.Find("Score").GetComponent<tk2dTextMesh>().text = GameController.m_ScoreSum + "";
		
		rankAddListItem();
	}
	private void rankAddListItem()
	{
		// The template is hidden on every call; clones are created only once, while
		// isHaveAddListItemRank is true.
		rankListItem.transform.gameObject.SetActive(false);
		float contentHeight = 0; 
		float itemHeight = 0.7f;
		rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.3f;
		// This assumes all 15 slots (15 × 0.7 = 10.5); rankInitListItemInfo shrinks it to the real
		// entry count.
		rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = 15 * itemHeight;	
				
		if(isHaveAddListItemRank){
			layoutArrRank = new tk2dUILayout[15];
		}
		//可以排15名
		for(int i = 0; i < 15; i++)
		{
			if(isHaveAddListItemRank){
				layoutArrRank[i] = Instantiate(rankListItem) as tk2dUILayout;
				layoutArrRank[i].transform.parent = rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
				layoutArrRank[i].transform.localPosition = new Vector3(0, contentHeight, 0);
				// Slots start hidden; only the slots that receive data are switched on later.
				layoutArrRank[i].transform.gameObject.SetActive(false);
				contentHeight -= itemHeight;
			}
		}
		
		isHaveAddListItemRank = false;
		
		// Runs after the slots exist, so the ranking data always has slots to fill.
		getRankInfo();
	}

	private void rankInitListItemInfo()
	{			
		if(rankInfo != null){
			// Scroll length follows the number of entries, e.g. 8 entries give 0.7 × 8 = 5.6.
			rankWindow.transform.Find("ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = 0.7f * rankInfo.Length;	
		}
		
		// All 15 slots are visited: slots with an entry are shown and filled, the rest are hidden,
		// and entries past the fifteenth are ignored.
		for(int i = 0; i < layoutArrRank.Length; i++)
		{
			if(rankInfo != null && rankInfo.Length > i){
				
				layoutArrRank[i].transform.gameObject.SetActive(true);
				// The top three get medal sprites 0, 1 and 2 in place of the numeric rank text.
				if(i == 0)
				{
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData, 0);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_"+rankInfo[0].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text = rankInfo[0].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text = rankInfo[0].score;
				}else if(i == 1){
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData, 1);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_"+rankInfo[1].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text = rankInfo[1].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text = rankInfo[1].score;
				}else if(i == 2){
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().SetSprite(medalData, 2);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_"+rankInfo[2].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text = rankInfo[2].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text = rankInfo[2].score;
				}else{
					// From fourth place on, the medal is hidden and rankInfo[i].rankId is shown as
					// text.
					layoutArrRank[i].transform.Find("medalImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
					layoutArrRank[i].transform.Find("roleIcon/Sprite").GetComponent<tk2dSprite>().SetSprite(roleIconspriteData, "role_"+rankInfo[i].iconId+"_"+GameController.m_HeroLevel["HeroLevel1"]);
					layoutArrRank[i].transform.Find("RoleName").GetComponent<tk2dTextMesh>().text = rankInfo[i].name;
					layoutArrRank[i].transform.Find("scoreNum").GetComponent<tk2dTextMesh>().text = rankInfo[i].score;
					layoutArrRank[i].transform.Find("RankId").GetComponent<tk2dTextMesh>().text = rankInfo[i].rankId;
				}
				
			}else{
				layoutArrRank[i].transform.gameObject.SetActive(false);
			}
		}
		
		// When the player's own rank is known, it replaces the score shown by initRankInfo.
		if(myRankInfo != null){
			rankWindow.transform.Find("Score").GetComponent<tk2dTextMesh>().text = myRankInfo.rankId;
		}
	}
	
	private void chengjiuLingquBtn()
	{
		
	}
	/// <summary>
	/// Changes only the time filter (rankTime 0) and keeps the current rankType before reloading.
	/// </summary>
	private void rankTodayOnclick()
	{
		playButtonAudio();
		rankTime = 0;
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color = new Color(0.45F, 0.56F, 0.6F);

		rankAddListItem();
	}
	/// <summary>
	/// Changes only rankType (to 0) and keeps the current rankTime before reloading.
	/// </summary>
	private void rankCommonOnclick()
	{
		playButtonAudio();
		rankType = 0;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		rankAddListItem();
	}
	/// <summary>
	/// Sets rankTime to 1 and keeps the current rankType before reloading.
	/// </summary>
	private void rankHistoryOnclick()
	{
		playButtonAudio();
		rankTime = 1;
		rankWindow.transform.Find("bottomOptionCardToday").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("bottomOptionCardHistory").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("historyText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("todayText").GetComponent<tk2dTextMesh>().color = new Color(0.45F, 0.56F, 0.6F);
		rankAddListItem();
	}
	
	/// <summary>
	/// Sets rankType back to 1 and keeps the current rankTime before reloading.
	/// </summary>
	private void rankChallengeRankOptionCard()
	{
		playButtonAudio();
		rankType = 1;
		rankWindow.transform.Find("ChallengeRankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		rankWindow.transform.Find("rankOptionCard").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		rankWindow.transform.Find("ChallengeRankText").GetComponent<tk2dTextMesh>().color = new Color(0.5F, 0.3F, 0.2F);
		rankWindow.transform.Find("rankText").GetComponent<tk2dTextMesh>().color = new Color(1.0F, 1.0F, 1.0F);
		rankAddListItem();
	}
	/**leave msg**/
	private void showMsgWindow(){
		playButtonAudio();
		// The shelter sprite is shown behind the scaled message window and hidden again when it
		// closes.
		shelterSprite.gameObject.SetActive(true);
		showScaleWindow(msgWindow, msgWindowIndex);
	}
	
	private void exitMsgWindow(){
		playButtonAudio();
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
	}
	
	private void sendMsgOnclickEvent(){
		playButtonAudio();
		// The window closes before the input text is read; the text field is still read from
		// msgWindow.
		shelterSprite.gameObject.SetActive(false);
		exitScaleWindow();
		
		string text = msgWindow.transform.Find("TextInput").GetComponent<tk2dUITextInput>().Text;

		string url = "http://203.0.113.4:3001/tclmadvice";
				
		// The form sends two fields: "Imei", the device id from GameController, and "Msg", the
		// typed text.
		WWWForm form = new WWWForm();
		form.AddField( "Imei", GameController.m_Imei );
		form.AddField( "Msg", text );
		
		WWW download = new WWW( url, form );
		
		while( !download.isDone ){}
		
		// The outcome is only written to the debug log; the player sees no result.
		if( download.error != null ) {
			Debug.Log( download.error );
		} else {
			Debug.Log( download.text );
		}
	}
	
	private void checkboxRoleOnclick(){
		playButtonAudio();
		// Only the checked state acts: it shows CheckBoxBarrier and selects the hero at the last
		// clicked tool index in MainMenu.roleOrder. Unchecking changes nothing here.
		if(CheckboxRole.IsOn){
			CheckBoxBarrier.gameObject.SetActive(true);
			GameController.m_HeroID = ""+MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex];
		}
	}
	
	/**player role colum tools bar**/	
	private void initRoleToolsLayoutArr()
	{
		layoutArr = new tk2dUILayout[15];
		for(int i = 0; i < 15; i++)
		{
			// Relies on the content children being named "0" to "14" under this exact scene path.
			layoutArr[i] = (GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/ScrollableArea_Horizontal/Content").transform.Find(i+"")).GetComponent<tk2dUILayout>();
		}
	}
	
	/**play audio**/
	private void playButtonAudio()
	{
		AudioClip clip = Resources.Load("Audio/button") as AudioClip;
		// Each click creates its own temporary object, so sounds from quick repeated clicks can
		// overlap.
		GameObject temp = new GameObject("AudioPlayer");
		AudioSource source = temp.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = GameController.effectVolume;
		source.Play();
		// The object is destroyed once the clip has finished, based on the clip's length.
		Destroy(temp, source.clip.length);
	}
	
	/**play alert audio**/
	private void playTipAudio()
	{
		// Works like playButtonAudio, but loads the "Audio/tips" clip.
		AudioClip clip = Resources.Load("Audio/tips") as AudioClip;
		GameObject temp = new GameObject("AudioPlayer");
		AudioSource source = temp.AddComponent<AudioSource>();
		source.clip = clip;
		source.volume = GameController.effectVolume;
		source.Play();
		Destroy(temp, source.clip.length);
	}
}
