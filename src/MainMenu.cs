/*
 * Builds the main menu scene. It restarts the music if needed, picks between the main panel and
 * the hero panel from the static showUIIndex, and fills a scrollable row with fifteen hero items
 * cloned from a template. Hero display order comes from the order column of
 * GameController.m_HeroInfo, inverted into roleOrder. Each item's stars, lock and picture come
 * from that hero's saved level and unlock flag. Slot 0 is treated as the selected hero and also
 * drives the shared level stars, upgrade cost and checkbox. Escape saves the user data before
 * leaving.
 */
using UnityEngine;


public class MainMenu : tk2dUIBaseDemoController {
	
	public tk2dUILayout prefabItem; 	 

	public tk2dUIScrollableArea roleIconScrollableArea; 	//得到scrollableArea
	public tk2dUILayout[] layoutArr;
	public tk2dSpriteCollectionData spriteDate;
	public tk2dSpriteAnimator[] spriteAnim;
	private tk2dUILayout layout;
	public tk2dSpriteCollectionData starSpriteDate;
	public tk2dSprite shelterSprite;
	
	/// <summary>
	/// Values for showUIIndex, which Loading sets before loading this scene and which Start reads
	/// to choose the visible panel.
	/// </summary>
	public const int showMainMenuUI = 0;
	public const int showRoleUI = 1;
	
	public static bool isShowToolsUI = false;
	
	public tk2dTextMesh rolpUpCoin;
	public tk2dSprite starImg1;
	public tk2dSprite starImg2;
	public tk2dSprite starImg3;
	
	public tk2dTextMesh moneyNum;
	public tk2dTextMesh zuanshiNum;
	
	public tk2dSprite enableOnclickShengjiBtn;
	
	public static int showUIIndex;
	
	public tk2dUIToggleControl CheckboxRole;
	public tk2dSprite CheckBoxBarrier;
	
	/// <summary>
	/// roleOrder maps a scroll slot to a hero number, and toolsOrder does the same for tools.
	/// </summary>
	public static int[] roleOrder ;
	public static int[] toolsOrder ;
	
	public tk2dSprite creadRoleWindow;
	
	private int showWinWindowTime;
	
	void Start()
	{
		AudioSource source = GameController.m_Audio.GetComponent<AudioSource>();
		if(!source.isPlaying)
			source.Play();
		
		// Channel 2 hides the rank and plus buttons; other channels keep them.
		if(ControllOnclickEvent.channelId == 2)
		{
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("rankBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("Btn_jia").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		
		if(showUIIndex == showRoleUI)
		{
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("MainUI").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("roleMainUI").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}else
		{
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("MainUI").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			GameObject.Find("tk2dCamera0/tk2dUIManager").transform.Find("roleMainUI").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		
		// Reset before the items are built, because CustomizeAddItem reads roleOrder at this index
		// for slot 0's checkbox.
		ToolsOnclickEvent.lastOnclickIndex = 0;
		
		// The template is detached and hidden so it is not counted among the items; only its
		// clones are parented to the scroll content.
		prefabItem.transform.parent = null;
		
		moneyNum.text = GameController.m_CoinNum + "";
		zuanshiNum.text = GameController.m_GemNum + "";
		
		Time.timeScale = 1;
		
		////对英雄进行排序////
		roleOrder = new int[15];
		toolsOrder = new int[10];
		for(int j=0; j<15; j++)
		{
			// Each hero has four rows, one per level, so hero j's first row is j*4, and its
			// 1-based order value picks the slot: if hero 5 has order 1, roleOrder[0] is 5. Orders
			// must cover 1 to 15 exactly once. A repeated value overwrites a slot and leaves
			// another one at hero 0, and a value outside that range throws.
			roleOrder[int.Parse(GameController.m_HeroInfo.Rows[j*4]["order"].ToString()) - 1] = j;
		}
		
		for(int j=0; j<10; j++)
		{
			if(ControllOnclickEvent.channelId == 2)
			{
				// Tool order is read from the table only on channel 2; other channels keep tools
				// in row order.
				toolsOrder[int.Parse(GameController.m_ToolInfo.Rows[j*4]["Order"].ToString()) - 1] = j;
			}else{
				toolsOrder[j] = j;
			}
		}
		
		DoSetActive(prefabItem.transform, false);  
		
		// Items sit 1 unit apart starting at x 0.5, so slot 14 lands at 14.5; each clone is named
		// by its slot number.
		float hero_x = 0.5f;
		float itemGap = 1f;
		layoutArr = new tk2dUILayout[15];
		spriteAnim = new tk2dSpriteAnimator[15];
			
		for (int i = 0; i < 15; ++i) {
			
			layout = (tk2dUILayout)Instantiate(prefabItem);
			layout.transform.parent = roleIconScrollableArea.contentContainer.transform;
			layout.transform.localPosition = new Vector3( hero_x, -0.54f, 0);
			DoSetActive(layout.transform, true);  
			CustomizeAddItem(layout.transform, i);
			hero_x += itemGap;
			layoutArr[i] = layout;
			layoutArr[i].name = i + "";
		}
		
		isShowToolsUI = false;
	}
	
	private void CustomizeAddItem(Transform contentRoot, int slot)
	{
		// This is the hero's row at its current level: hero 5 at level 2 gives 5*4+2 = 22, and its
		// upgrade cost is read from row 23.
		int index = roleOrder[slot] * 4 + int.Parse(GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString());
		
		////添加动画////
		spriteAnim[slot] = contentRoot.Find("roleAnim").GetComponent<tk2dSpriteAnimator>();
		spriteAnim[slot].gameObject.SetActive(true);
		////添加图片////
		contentRoot.Find("roleImg").GetComponent<tk2dSprite>().name = "" + slot;
		contentRoot.transform.Find("toolsImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		contentRoot.transform.Find("toolsImg").GetComponent<tk2dSprite>().name = "a" + slot;
		////添加星星////
		if(GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString().Equals("0")){
			
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,1);
		}else if(GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString().Equals("1")){
			
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
		}else if(GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString().Equals("2")){
			
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
		}else if(GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString().Equals("3")){
			
			contentRoot.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			contentRoot.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			contentRoot.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			contentRoot.Find("star3").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
		}
		
		////添加锁////
		if(GameController.m_HeroUnLock["HeroUnLock" + roleOrder[slot]].ToString().Equals("0")){
			
			contentRoot.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}else{
			
			contentRoot.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		}
		
		//控制上面的角色
		if(slot != 0){
			contentRoot.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			contentRoot.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			
			spriteAnim[slot].gameObject.SetActive(false);
			contentRoot.Find(""+slot).GetComponent<tk2dSprite>().gameObject.SetActive(true);
			
			contentRoot.Find(""+slot).GetComponent<tk2dSprite>().SetSprite(spriteDate,"role_"+roleOrder[slot]+"_"+GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString());
		}else{
			// lastOnclickIndex was reset to 0 in Start, so this compares the saved hero id with
			// slot 0's hero.
			if(GameController.m_HeroID.Equals(roleOrder[ToolsOnclickEvent.lastOnclickIndex]+""))
			{
				CheckBoxBarrier.gameObject.SetActive(true);
				CheckboxRole.IsOn = true;
			}else{
				CheckBoxBarrier.gameObject.SetActive(false);
				CheckboxRole.IsOn = false;
			}
			
			// Slot 0 shares its table row with ToolsOnclickEvent and plays the Down animation for
			// its hero and level.
			ToolsOnclickEvent.curHeroIndex = index;
			spriteAnim[slot].gameObject.SetActive(true);
			spriteAnim[slot].Play("Hero_" + roleOrder[slot] + "_" + GameController.m_HeroLevel["HeroLevel" + roleOrder[slot]].ToString() + "_Down");
			contentRoot.Find(""+slot).GetComponent<tk2dSprite>().gameObject.SetActive(false);
			
			// The cost comes from the next level's row; level 3 has none and shows "Max" below.
			if(!GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString().Equals("3"))
				rolpUpCoin.text = GameController.m_HeroInfo.Rows[index+1]["Coin_Up"].ToString() + "升级";
			// The large stars fill as many as the level, each one turning on its star animation;
			// the upgrade-enable sprite is hidden at every level.
			if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString().Equals("0"))
			{
				starImg1.SetSprite(starSpriteDate,1);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg2.SetSprite(starSpriteDate,1);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg3.SetSprite(starSpriteDate,1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString().Equals("1")){
				starImg1.SetSprite(starSpriteDate,0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate,1);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				starImg3.SetSprite(starSpriteDate,1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString().Equals("2")){
				starImg1.SetSprite(starSpriteDate,0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate,0);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg3.SetSprite(starSpriteDate,1);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}else if(GameController.m_HeroLevel["HeroLevel"+roleOrder[slot]].ToString().Equals("3")){
				starImg1.SetSprite(starSpriteDate,0);
				starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg2.SetSprite(starSpriteDate,0);
				starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				starImg3.SetSprite(starSpriteDate,0);
				starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
				rolpUpCoin.text = "Max";
			}
		}
	}
	
	void Update () {
		// GetKeyDown fires once a press, so a held key saves and asks to exit once.
		if(Input.GetKeyDown(KeyCode.Escape))
		{
			// Saving happens first, so it is done whichever exit runs: channel 2 leaves through
			// the billing plugin, and other channels quit directly.
			GameController.SaveUserInfo();
			if(ControllOnclickEvent.channelId == 2)
			{
				CmBillingAndroid.Instance.ExitWithUI();
			}else
			{
				Application.Quit();
			}
		}
	}
}
