/*
 * Drives the in-fight UI for pausing, the pause window's three task rows, hero direction buttons,
 * revival after death and crediting shop purchases. Opening the pause window and resuming both go
 * through Time.timeScale: 0 freezes the fight and 1 resumes it. The pauseWindow, shopWindow and
 * ResurgenceWindow references act as shared flags, and the input handlers do nothing while any of
 * them is open. Revival spends gems, doubles the next revival's cost and resets the hero and team
 * in place. Purchase callbacks add gems, coins and paid amount to GameController according to
 * ControllOnclickEvent.channelId.
 */
using UnityEngine;
using System.Data;

public class FightingUIControll : MonoBehaviour {
	/// <summary>
	/// Loading tips, one of which getTipStr returns at random; the trailing comma after the last
	/// entry is legal in a C# array initializer.
	/// </summary>
	public static string[] tipStr=new string[]{
		"英雄和道具只有解锁之后才会在游戏中出现",
		"每三分钟会在地图中间出现一次传送门",
		"怪物会越来越厉害,我们也要给英雄升级才行",
		"低级道具总是感觉不那么给力,攒钱升级吧",
		"完成的任务等级越高，最终获得的分数加成也越高",
		"如果你有什么意见和建议,欢迎及时反馈给我们",
		"购买商城中的礼包是最划算的了",
		"别忘了领取达成成就的奖励",
		"遇到特别难以通过的任务,可以选择跳过",
		"叫上小伙伴们一起来玩“贪吃联盟”吧",


	};
	/// <summary>
	/// Sprite collection for the pause window's level badge; the badge's sprite ID is the current
	/// mission number.
	/// </summary>
	public tk2dSpriteCollectionData taskLvImg;
	GameObject m_Camera;
	GameObject m_Hero;
	public tk2dSprite gamePauseBtn;
	public tk2dSprite gameStartBtn;
	HeroController m_HeroController;
	/// <summary>
	/// Set to true when the pause window is closed by the continue button; nothing in this class
	/// reads it.
	/// </summary>
	public static bool showPauseBtn;
	/// <summary>
	/// Static, so every instance and any other class share the one reference; initResurgenceInfo
	/// requires it to be set before it runs.
	/// </summary>
	public static GameObject ResurgenceWindow;
	public static GameObject shopWindow;
	public GameObject pauseWindow;
	/// <summary>
	/// Caches the camera, hero and its HeroController by scene name, so each object must exist
	/// under exactly these names when the scene starts.
	/// </summary>
	void Start () {
		m_Camera = GameObject.Find ("Main Camera");
		m_Hero = GameObject.Find ("Hero");
		m_HeroController = GameObject.Find ("Hero").GetComponent<HeroController> ();
	}
	
	// Update is called once per frame
	void Update () {
		//检查硬键盘 esc 暂停游戏
		if (Input.GetKey (KeyCode.Escape)) {
			//如果商城界面打开时 返回键失效
			if (ResurgenceWindow!=null||shopWindow!=null||pauseWindow!=null||Time.timeScale==0){
				// GetKey is true on every frame the key is held, so the pauseWindow and timeScale
				// checks keep one press from opening several windows.
				return;
			}
			// Freezing time before building the window stops the fight while its contents are read
			// from game state.
			Time.timeScale=0;
			GameController.SaveUserInfo();
			pauseWindow=(GameObject)GameObject.Instantiate(Resources.Load("Prefab/pauseWindow"),new Vector3(0,0,-2),Quaternion.identity);

			//添加暂停进度
			GameController.ProcessMisson();
			GameController.ProcessAchieve();

			// The window is created at a world position, then re-parented to the camera's middle
			// anchor, so localPosition is set again to place it relative to the anchor.
			pauseWindow.transform.parent=GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
			pauseWindow.transform.localPosition=new Vector3(0,0,-2);

			//返回游戏按钮
			pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().sendMessageTarget=GameObject.Find("control");
			pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().OnClick+=startGameBtnOnclick;

			initPauseWindowTaskInfo();
		}
	}
	/// <summary>
	/// Button version of the Escape pause: it also plays the click sound and swaps the visible
	/// pause and start buttons.
	/// </summary>
	private void pauseGameBtnOnclick(){
		if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null) {
			return;
				}
		Time.timeScale=0;
		playButtonAudio();
		gamePauseBtn.gameObject.SetActive(false);
		gameStartBtn.gameObject.SetActive(true);
		pauseWindow=(GameObject)GameObject.Instantiate(Resources.Load("Prefab/pauseWindow"),new Vector3(0,0,-2),Quaternion.identity);

		//添加暂停进度
		GameController.ProcessMisson();
		GameController.ProcessAchieve();

		pauseWindow.transform.parent=GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
		pauseWindow.transform.localPosition=new Vector3(0,0,-2);
		GameController.SaveUserInfo();

		initPauseWindowTaskInfo();

		//返回游戏按钮
		pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().sendMessageTarget=GameObject.Find("control");
		pauseWindow.transform.Find("continueBtn").GetComponent<tk2dUIItem>().OnClick+=startGameBtnOnclick;
	}
	/// <summary>
	/// Fills the three task rows for the current mission. Row i shows mission ID (current - 1) * 3
	/// + i + 1, so mission "2" shows IDs 4, 5 and 6.
	/// </summary>
	private void initPauseWindowTaskInfo(){
		//设置任务进度
		for (int i=0; i<3; i++) {
			int missionID = ((int.Parse(GameController.m_CurrentMission)-1) * 3 + i+1);
			// Uses DataTable.Select with a filter string; dr[0] assumes the table has a row for
			// every ID from this formula.
			DataRow[] dr=GameController.m_MissionSub.Select("ID="+missionID);
			pauseWindow.transform.Find("TaskName"+i).GetComponent<tk2dTextMesh>().text=dr[0]["Info"].ToString();
			// State "0" means unfinished, so the row shows the numeric progress. Any other state
			// hides the number and shows the finished image.
			if(dr[0]["State"].ToString().Equals("0")){
				pauseWindow.transform.Find("TaskValue"+i).GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
				pauseWindow.transform.Find("TaskWanchengImg"+i).GetComponent<tk2dSprite>().gameObject.SetActive(false);
			}else{
				pauseWindow.transform.Find("TaskValue"+i).GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
				pauseWindow.transform.Find("TaskWanchengImg"+i).GetComponent<tk2dSprite>().gameObject.SetActive(true);
			}
			int target=int.Parse(dr[0]["Target"].ToString());
			int progresstemp=0;
			//不同的任务 取得当前value 不同
			if(missionID==1){
				progresstemp=GameController.m_KillSum;
			}else if(missionID==2){
				progresstemp=GameController.m_CoinSum;
			}else if(missionID==3){
				progresstemp=GameController.m_ToolSum;
			}else if(missionID==4){
				// Counts unlocked heroes by checking keys HeroUnLock0 to HeroUnLock(Count-1) for
				// the value "1".
				for(int j=0;j<GameController.m_HeroUnLock.Count;j++){
					if(GameController.m_HeroUnLock["HeroUnLock"+j.ToString()].ToString()=="1")
					{
						progresstemp++;
					}
				}
			}else if(missionID==5){
				progresstemp=GameController.m_SkipNum;
			}else if(missionID==6){
				progresstemp=GameController.m_KillSum;
			}else if(missionID==7){
				// A finished mission 7 shows a fixed progress of 500 instead of the live
				// single-game score.
				if(dr[0]["State"].ToString().Equals("1")){
					progresstemp=500;
				}else{
					progresstemp=GameController.m_SingleScore;
				}
			}else if(missionID==8){
				progresstemp=GameController.m_AchieveReLive;
			}else if(missionID==9){
				progresstemp=GameController.m_XlbSum;
			}else if(missionID==10){
				progresstemp=GameController.m_XcqCoinSum;
			}else if(missionID==11){
				progresstemp=GameController.m_KillZZGSum;
			}else if(missionID==12){
				progresstemp=GameController.m_BoomKillSum;
			}else if(missionID==13){
				progresstemp=GameController.m_GtdpSum;
			}else if(missionID==14){
				//连续存活
				progresstemp=(int)GameController.m_RoundTime;
			}else if(missionID==15){
				progresstemp=GameController.m_KillMap1Sum;
			}else if(missionID==16){
				progresstemp=GameController.m_Coins2Sum;
			}else if(missionID==17){
				progresstemp=GameController.m_KillMap2Sum;
			}else if(missionID==18){
				progresstemp=GameController.m_BingKillSum;
			}else if(missionID==19){
				progresstemp=GameController.m_DlwKillSum;
			}else if(missionID==20){
				progresstemp=GameController.m_SjKillSum;
			}else if(missionID==21){
				progresstemp=GameController.m_KillMap4Sum;
			}else if(missionID==22){
				progresstemp=GameController.m_LbxKillSum;
			}else if(missionID==23){
				progresstemp=GameController.m_QtzKillUfoSum;
			}else if(missionID==24){
				progresstemp=GameController.m_KillMap3Sum;
			}else if(missionID==25){
				progresstemp=GameController.m_LblXcqSum;
			}else if(missionID==26){
				progresstemp=GameController.m_KillMap1Sum2;
			}else if(missionID==27){
				progresstemp=GameController.m_HlwKillSum;
			}else if(missionID==28){
				progresstemp=GameController.m_SingleScore;
			}else if(missionID==29){
				progresstemp=GameController.m_BoomKillSum2;
			}else if(missionID==30){
				progresstemp=GameController.m_SbKillJzsSum;
			}
			// The text is capped at the target, so progress 7 of target 5 reads "5/5".
			if (progresstemp>target) {
				pauseWindow.transform.Find("TaskValue"+i).GetComponent<tk2dTextMesh>().text=target+"/"+target;
			}else{
				pauseWindow.transform.Find("TaskValue"+i).GetComponent<tk2dTextMesh>().text=progresstemp+"/"+target;
			}
			// The ratio is not capped here. The float cast avoids integer division, and a target
			// of 0 gives infinity or NaN instead of an exception.
			pauseWindow.transform.Find("ProgressBar"+i).GetComponent<tk2dUIProgressBar>().Value=(float)progresstemp/target;

		}
			pauseWindow.transform.Find("LvBg/LvNumImg").GetComponent<tk2dSprite>().SetSprite(taskLvImg,int.Parse(GameController.m_CurrentMission));
	}
	/// <summary>
	/// Destroy runs at the end of the frame, after which Unity's null comparison treats pauseWindow
	/// as null, so the pause and direction guards let input through again.
	/// </summary>
	void startGameBtnOnclick(){
		playButtonAudio();
		gamePauseBtn.gameObject.SetActive(true);
		gameStartBtn.gameObject.SetActive(false);
		Destroy(pauseWindow);
		showPauseBtn=true;
		Time.timeScale=1;
	}
	/// <summary>
	/// timeScale is global and a scene load does not reset it, so it is set back to 1 before
	/// leaving the paused fight.
	/// </summary>
	void backMainMenuBtnOnclick(){
		playButtonAudio();
		GameController.SaveUserInfo();
		Time.timeScale=1;
		MainMenu.showUIIndex=MainMenu.showMainMenuUI;
		Application.LoadLevel("mainMenu");
	}
	void againGameBtnOnclick(){
		playButtonAudio();
		Time.timeScale=1;
		GameController.SaveUserInfo();
		Application.LoadLevel("ResultUI");
	}
	/// <summary>
	/// Revives the hero when enough gems are held. Otherwise it sends the player to the shop and
	/// closes the revival window.
	/// </summary>
	public void resurgenceBtnOnclick(){
		if (GameController.m_GemNum < SenceController.reLiveNum) {
			// If a shop window already exists, it is shown again with its second purchase panel
			// instead of creating another.
			if(shopWindow!=null){
				Destroy(ResurgenceWindow);
				shopWindow.gameObject.SetActive(true);
				shopWindow.transform.Find("secondBuyWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
				return;
			}
			playButtonAudio();
			shopWindow=(GameObject)GameObject.Instantiate(Resources.Load("Prefab/shopWindow"),new Vector3(0,0,-2),Quaternion.identity);
			shopWindow.transform.parent=GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
			shopWindow.transform.localPosition=new Vector3(0,0,-2);

			//由于系统bug 要使得这里中代码有效 必要还原缩放比例为 0.48
			shopWindow.transform.localScale=new Vector3(0.48f,0.48f,1);
			Destroy(ResurgenceWindow);
			return;

		}
		GameController.m_GemNum-=SenceController.reLiveNum;
		// Doubles the cost of the next revival, so costs go 2, 4, 8 if the first is 2.
		SenceController.reLiveNum=SenceController.reLiveNum<<1;
		// References are fetched again if the cached camera is missing, for example when Start has
		// not run on this instance.
		if (m_Camera == null) {
			m_Camera = GameObject.Find ("Main Camera");
			m_Hero = GameObject.Find ("Hero");
			m_HeroController = GameObject.Find ("Hero").GetComponent<HeroController> ();
				}
		Destroy (ResurgenceWindow);
		SenceController.ResumeMusic ();
		GameController.AddAchieveReLive ();
		GameObject[] enemys = GameObject.FindGameObjectsWithTag ("Enemy");
		// The tag sits on a child object, so the parent is destroyed to remove the whole enemy.
		foreach (GameObject enemy in enemys) {
			Destroy (enemy.transform.parent.gameObject);
				}
		enemys = GameObject.FindGameObjectsWithTag ("EnemySub");
		foreach (GameObject enemy in enemys) {
			Destroy (enemy.transform.parent.gameObject);
				}
		m_Camera.transform.position = new Vector3 (0, 0, -10);
		m_Hero.transform.position = new Vector3 (0, 0, -1);
		m_HeroController.m_CurrentHp = m_HeroController.m_Hp;
		m_HeroController.m_BloodBar.Value = 1;
		m_HeroController.m_CurrentDirection = m_HeroController.m_Direction = "Down";
		// Nested lookups: the hero's level from HeroLevel{id} selects the value of
		// Level_{id}_{level}, which then selects the Speed_{id}_{value} string that is parsed. For
		// hero 2 at level 3, the key Level_2_3 is read first.
		m_HeroController.m_Speed = float.Parse (GameController.m_HtHeroInfo ["Speed_" + m_HeroController.m_HeroID + "_" + GameController.m_HtHeroInfo ["Level_" + m_HeroController.m_HeroID + "_" + GameController.m_HeroLevel ["HeroLevel" + m_HeroController.m_HeroID].ToString ()].ToString ()].ToString ());
		m_HeroController.m_TeamSpeed = m_HeroController.m_Speed;
		for (int i=0; i<m_HeroController.m_Team.Count; i++) 
		{
			// Team members are lined up 1.5 units above the one before them. The first is placed
			// above the hero, so each member's position depends on the previous member's position
			// already being set in this loop.
			Transform team=GameObject.Find(m_HeroController.m_Team[i].ToString()).transform.Find("Hero").transform;
			if(i==0){
				team.position=new Vector3(m_Hero.transform.position.x,m_Hero.transform.position.y+1.5f,m_Hero.transform.position.z);
			}else{
				Transform teamLast=GameObject.Find(m_HeroController.m_Team[i-1].ToString()).transform.Find("Hero").transform.GetComponent<tk2dSpriteAnimator>().transform;
				team.position=new Vector3(teamLast.position.x,teamLast.position.y+1.5f,teamLast.position.z);
			}
			HeroSubController heroSubController=team.GetComponent<HeroSubController>();
			heroSubController.m_CurrentHp=heroSubController.m_Hp;
			heroSubController.m_BloodBar.Value=1;
			heroSubController.m_Direction=heroSubController.m_CurrentDirection="Down";
			// Clearing queued commands and setting a large last distance start every follower's
			// movement state again after revival.
			heroSubController.m_CommandList.Clear();
			heroSubController.m_LastDistance=999.999f;
			GameController.m_PlayTimes+=1;
				}
		// Resumes the fight only after every reset above is done.
		Time.timeScale=1;
	}
	void selectRoleOnclick(){
		playButtonAudio();
		Time.timeScale=1;
		MainMenu.showUIIndex=MainMenu.showRoleUI;
		Application.LoadLevel("mainMenu");
	}
	
	void againStartBtnOnclick(){
		playButtonAudio();
		Time.timeScale=1;
		Application.LoadLevel("Demo");
	}
	/// <summary>
	/// Creates a throwaway object for the click sound and destroys it once the clip's length has
	/// passed; the Audio/button clip must exist, or reading clip.length fails.
	/// </summary>
	void playButtonAudio(){
		GameObject audioPlayer=new GameObject("AudioPlayer");
		AudioSource audio=(AudioSource)audioPlayer.AddComponent("AudioSource");
		audio.clip=Resources.Load("Audio/button") as AudioClip;
		audio.volume=GameController.effectVolume;
		audio.Play();
		Destroy(audioPlayer,audio.clip.length);
	}
	/// <summary>
	/// Static, so it can run without an instance. It reads score and kills from the SenceController
	/// on Main Camera, coins from PlayerPrefs key "Coin" and the revival cost, which is shown as
	/// "x" plus the number.
	/// </summary>
	public static void initResurgenceInfo(){
		ResurgenceWindow.transform.Find("fenValue").GetComponent<tk2dTextMesh>().text
			=GameObject.Find ("Main Camera").GetComponent<SenceController>().m_Score+string.Empty;
		ResurgenceWindow.transform.Find("MoneyNum").GetComponent<tk2dTextMesh>().text
			=PlayerPrefs.GetInt("Coin")+string.Empty;
		ResurgenceWindow.transform.Find("ThisKilledValue").GetComponent<tk2dTextMesh>().text
			=GameObject.Find ("Main Camera").GetComponent<SenceController>().m_Kill+string.Empty;
		ResurgenceWindow.transform.Find("KilledNumBg/fenNum").GetComponent<tk2dTextMesh>().text
			=GameController.m_TopScore+string.Empty;
		ResurgenceWindow.transform.Find("ResurgenceBtn/num").GetComponent<tk2dTextMesh>().text
			="x"+SenceController.reLiveNum;
	}
	/// <summary>
	/// The int overload of Random.Range excludes its upper bound, so the index is always within the
	/// array.
	/// </summary>
	public static string getTipStr(){
		return tipStr[Random.Range(0,tipStr.Length)];
	}
	/// <summary>
	/// The direction handlers only change m_Direction and are ignored while any window is open or
	/// time is frozen.
	/// </summary>
	private void heroLeftOnclick(){
		if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale==0) {
			return;
			}
		playButtonAudio();
		m_HeroController.m_Direction="Left";
	}
	private void heroRightOnclick(){
		if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale==0) {
			return;
				}
		playButtonAudio();
		m_HeroController.m_Direction="Right";
	}
	private void heroUpOnclick(){
		if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale==0) {
			return;
				}
		playButtonAudio();
		m_HeroController.m_Direction="Up";
	}
	private void heroDownOnclick(){
		if (ResurgenceWindow != null || shopWindow != null || pauseWindow != null || Time.timeScale==0) {
			return;
		}
		playButtonAudio();
		m_HeroController.m_Direction="Down";
	}
	/// <summary>
	/// Shows the shop panel again when a dialog closes; the string argument is not used.
	/// </summary>
	private void dialogExit(string str){
		shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
	}
	/// <summary>
	/// Successful purchase callback: it replaces the shop panel with a toast showing str, then adds
	/// the bought item's gems, coins and price according to channelId.
	/// </summary>
	private void messgae(string str){
		shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("toastWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		shopWindow.transform.Find("toastWindow/TextMesh0").GetComponent<tk2dTextMesh>().text=str;
		//添加快捷界面购买
		if (ControllOnclickEvent.channelId==0
		    ||ControllOnclickEvent.channelId==4
		    ||ControllOnclickEvent.channelId==5) {
			// Items are indexed as page * 3 + clicked slot, so page 1, slot 2 reads entry 5.
			GameController.m_GemNum+=ControllOnclickEvent.shopGem[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoin[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
			GameController.m_Pay+=float.Parse(ControllOnclickEvent.shopPrice[3*FightingShopControl.shopPageIndex+fightingShopBuy.onclickIndex]);
		}else if(ControllOnclickEvent.channelId==1
		         ||ControllOnclickEvent.channelId==3){
			// These channels index their own tables by the clicked slot alone, ignoring the shop
			// page.
			GameController.m_GemNum+=ControllOnclickEvent.shopGemCM[fightingShopBuy.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoinCM[fightingShopBuy.onclickIndex];
			GameController.m_Pay+=ControllOnclickEvent.shopPriceCM[fightingShopBuy.onclickIndex];
		}
		else if(ControllOnclickEvent.channelId==8){
			GameController.m_GemNum+=ControllOnclickEvent.shopGemATET[fightingShopBuy.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoinATET[fightingShopBuy.onclickIndex];
			GameController.m_Pay+=ControllOnclickEvent.shopPriceATET[fightingShopBuy.onclickIndex];
		}else if(ControllOnclickEvent.channelId==9){
				// This channel adds fixed amounts whatever item was clicked.
				GameController.m_GemNum+=100;
				GameController.m_CoinNum+=40000;
				GameController.m_Pay+=30;
		}else if(ControllOnclickEvent.channelId==6){
			GameController.m_GemNum+=ControllOnclickEvent.shopGemEsurfing[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
			GameController.m_CoinNum+=ControllOnclickEvent.shopCoinEsurfing[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
			GameController.m_Pay+=ControllOnclickEvent.shopPriceEsurfing[3*FightingShopControl.shopPageIndex+fightingShopBuy.onclickIndex];
		}else if(ControllOnclickEvent.channelId==7){
			// On page 0 this channel reads one entry further along, so slot 0 reads entry 1. Other
			// pages use the plain page * 3 + slot index.
			if(FightingShopControl.shopPageIndex==0){
				GameController.m_GemNum+=ControllOnclickEvent.shopGem[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex+1];
				GameController.m_CoinNum+=ControllOnclickEvent.shopCoin[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex+1];
				GameController.m_Pay+=float.Parse(ControllOnclickEvent.shopPrice[3*FightingShopControl.shopPageIndex+fightingShopBuy.onclickIndex+1]);
			}else{
				GameController.m_GemNum+=ControllOnclickEvent.shopGem[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
				GameController.m_CoinNum+=ControllOnclickEvent.shopCoin[FightingShopControl.shopPageIndex*3+fightingShopBuy.onclickIndex];
				GameController.m_Pay+=float.Parse(ControllOnclickEvent.shopPrice[3*FightingShopControl.shopPageIndex+fightingShopBuy.onclickIndex]);
				}
				}
	}
	/// <summary>
	/// Failed purchase callback: it shows the same toast with str but adds nothing.
	/// </summary>
	private void messgaeFail(string str){
		shopWindow.transform.Find("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("toastWindow").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		shopWindow.transform.Find("toastWindow/TextMesh0").GetComponent<tk2dTextMesh>().text=str;
	}
}
