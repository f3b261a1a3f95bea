/*
 * Handles taps on the item cards of the hero and tool menus, choosing the list by
 * MainMenu.isShowToolsUI. onclick reads the card index from its object name and maps it through
 * toolsOrder or roleOrder. It derives a table row as item*4 plus level, then fills the detail
 * panel, stars and unlock or upgrade price from that row. The static indices carry the selection
 * between card instances and into toolsSuoOnclick, which opens the confirmation window for the
 * remembered locked tool.
 */
using UnityEngine;

public class ToolsOnclickEvent : MonoBehaviour
{
	public tk2dSpriteCollectionData spriteDate;
	public tk2dSpriteCollectionData ToolsSpriteDate;
	
	/// <summary>
	/// Card index handled by this component's latest tap; initUpStarInfo reads it alongside
	/// lastOnclickIndex.
	/// </summary>
	private int onclickIndex;
	/// <summary>
	/// Static, so all cards share it; it holds the previously selected card so its highlight can be
	/// undone, and it starts at 0.
	/// </summary>
	public static int lastOnclickIndex;

	//cheakShow
	public tk2dSprite toolsImgSprite;
	public tk2dTextMesh toolsInfoTextMesh;
	public tk2dTextMesh toolsNameTextMesh;
	public tk2dTextMesh tools_up_money;
	public tk2dUIToggleControl CheckboxRole;

	//star
	public tk2dSprite starImg1;
	public tk2dSprite starImg2;
	public tk2dSprite starImg3;
	public tk2dSprite moneyIcon;
	public tk2dSpriteAnimator moneyAnimoneyIcon;

	//btn
	public tk2dSprite CheckBoxBarrier;
	public tk2dSprite enableOnclickShengjiBtn;

	public tk2dSpriteCollectionData starSpriteDate;
	public tk2dSpriteCollectionData roleSpriteDate;
	public tk2dSprite roleSprite;
	
	public static int curHeroIndex;
	public static int curToolsIndex;
	/// <summary>
	/// curSouIndex and curSouOnclickIndex hold the row and card index of the last tapped locked
	/// item. They are written only when that item's unlock flag is "0", and toolsSuoOnclick reads
	/// them.
	/// </summary>
	public static int curSouIndex;
	public static int curSouOnclickIndex;

	public tk2dSprite shelterSprite;
	public tk2dSprite SecondaryConfirmationWindow;
	
	public static ToolsOnclickEvent instance = null;

	public static ToolsOnclickEvent getInstance()
	{
		if( instance == null )
		{
			instance = new ToolsOnclickEvent();
		}
		return instance;
	}

	/// <summary>
	/// Filled on the first onclick with the 15 card layouts under the scroll content, whose
	/// children are named "0" to "14".
	/// </summary>
	private tk2dUILayout[] layoutArr;

	//初始化layout数组，layout是所有的图标
	void initRoleToolsLayoutArr()
	{

		layoutArr = new tk2dUILayout[15];
		for( int i = 0; i < 15; i++ )
		{
			layoutArr[i] = GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/ScrollableArea_Horizontal/Content").transform.Find(""+i).GetComponent<tk2dUILayout>();
		}

	}


	/// <summary>
	/// Plays the button clip on a throwaway object that is destroyed once the clip's length has
	/// elapsed.
	/// </summary>
	void playButtonAudio()
	{
		GameObject player = new GameObject("AudioPlayer");
		AudioSource source = (AudioSource)player.AddComponent("AudioSource");
		source.clip = Resources.Load( "Audio/button" ) as AudioClip;
		source.volume = GameController.effectVolume;
		source.Play();
		Destroy (player, source.clip.length);
	}

	void onclick()
	{
		playButtonAudio();

		if( layoutArr == null )
		{
			initRoleToolsLayoutArr();
		}

		if (MainMenu.isShowToolsUI)
		{
			// Tool card names carry the index after their first character, so a name such as "x7"
			// yields 7.
			int i = int.Parse(this.name.Substring(1, this.name.Length - 1));
			// Tool unlock keys are 1-based, so toolsOrder value 2 reads "ToolUnLock3". Hero keys
			// below use the role id directly, and "0" marks a locked item.
			if( GameController.m_ToolUnLock["ToolUnLock"+(MainMenu.toolsOrder[i]+1)].ToString().Equals("0") )
			{
				curSouOnclickIndex = i;
				// Each item owns four consecutive rows, one per level 0 to 3. For example,
				// toolsOrder[i] = 2 at level 1 gives row 2*4+1 = 9.
				curSouIndex = MainMenu.toolsOrder[curSouOnclickIndex]*4 + int.Parse(GameController.m_ToolLevel["ToolLevel"+(MainMenu.toolsOrder[curSouOnclickIndex]+1)].ToString());
			}
			this.onclickIndex = i;
		}
		else
		{
			if( GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[int.Parse(this.name)]].ToString().Equals("0") )
			{
				curSouOnclickIndex = int.Parse(this.name);
				curSouIndex = MainMenu.roleOrder[curSouOnclickIndex]*4 + int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[int.Parse(this.name)]].ToString());
			}
			this.onclickIndex = int.Parse(this.name);
		}


		// Re-tapping the selected card stops here, after the locked-item indices above were
		// refreshed. Because lastOnclickIndex defaults to 0, a first tap on card 0 also stops
		// here.
		if (this.onclickIndex == lastOnclickIndex)
		{
			return;
		}


		if (MainMenu.isShowToolsUI)
		{
			curToolsIndex = MainMenu.toolsOrder[this.onclickIndex]*4 + int.Parse(GameController.m_ToolLevel["ToolLevel"+(MainMenu.toolsOrder[this.onclickIndex]+1)].ToString());

			//set tools img
			toolsImgSprite.SetSprite(ToolsSpriteDate, MainMenu.toolsOrder[this.onclickIndex]);

			string detail = GameController.m_ToolInfo.Rows[curToolsIndex]["Info"].ToString();
			// Text over 12 characters gets a line break after the 11th, so 15 characters become
			// 11, a newline and 4. Text of exactly 12 characters stays on one line.
			if (detail.Length > 12)
			{
				detail = detail.Substring(0,11) + "\n" +  detail.Substring(11, detail.Length-11);
			}
			toolsInfoTextMesh.text = detail;
			toolsNameTextMesh.text = GameController.m_ToolInfo.Rows[curToolsIndex]["Name"].ToString();

			// Runs before the price branches because it hides the upgrade button, which a branch
			// below may show again.
			initUpStarInfo(int.Parse(GameController.m_ToolInfo.Rows[curToolsIndex]["Level"].ToString()));

			if( GameController.m_ToolUnLock["ToolUnLock"+(MainMenu.toolsOrder[this.onclickIndex]+1)].ToString().Equals("0") )
			{
				// When channelId is 2 and the cost begins with "-", the cost is shown without its
				// sign as a money price and both coin icons are hidden. Otherwise it is shown as a
				// coin cost.
				if(ControllOnclickEvent.channelId == 2 && GameController.m_ToolInfo.Rows[curToolsIndex]["Coin_Unlock"].ToString().StartsWith("-"))
				{
					tools_up_money.text = GameController.m_ToolInfo.Rows[curToolsIndex]["Coin_Unlock"].ToString().Substring(1) + "元解锁";
					moneyIcon.gameObject.SetActive(false);
					moneyAnimoneyIcon.gameObject.SetActive(false);
				}
				else
				{
					moneyIcon.gameObject.SetActive(true);
					moneyAnimoneyIcon.gameObject.SetActive(true);
					tools_up_money.text = GameController.m_ToolInfo.Rows[curToolsIndex]["Coin_Unlock"].ToString() + "解锁";
				}
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}
			else if( GameController.m_ToolInfo.Rows[curToolsIndex]["Level"].ToString().Equals("3") )
			{
				// At level 3 the upgrade button object is shown, and the price text keeps its
				// previous value.
				enableOnclickShengjiBtn.gameObject.SetActive(true);
			}
			else
			{
				// The upgrade cost comes from the next row, which is the next level of the same
				// item; row 9, for example, reads row 10's Coin_Up.
				tools_up_money.text = GameController.m_ToolInfo.Rows[curToolsIndex+1]["Coin_Up"].ToString() + "升级";
				enableOnclickShengjiBtn.gameObject.SetActive(false);	
				moneyIcon.gameObject.SetActive(true);
				moneyAnimoneyIcon.gameObject.SetActive(true);
			}
		}
		else
		{
			curHeroIndex = MainMenu.roleOrder[this.onclickIndex]*4 + int.Parse(GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[this.onclickIndex]].ToString());

			roleSprite.SetSprite(roleSpriteDate, MainMenu.roleOrder[this.onclickIndex]);

			//last card
			layoutArr[lastOnclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Stop();
			layoutArr[lastOnclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			layoutArr[lastOnclickIndex].transform.Find(""+lastOnclickIndex).GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[lastOnclickIndex].transform.Find(""+lastOnclickIndex).GetComponent<tk2dSprite>().SetSprite(spriteDate,
			                                                                                 "role_"+MainMenu.roleOrder[lastOnclickIndex]+"_"+GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[lastOnclickIndex]].ToString());
			//cur card
			layoutArr[this.onclickIndex].transform.Find(this.name).GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[this.onclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			layoutArr[this.onclickIndex].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_"+MainMenu.roleOrder[this.onclickIndex]+"_"
			                                                                                 +GameController.m_HeroLevel["HeroLevel"+MainMenu.roleOrder[this.onclickIndex]].ToString()+"_Down");
			

			// The checkbox is ticked and blocked by the barrier when this role is the current hero
			// in m_HeroID.
			if (GameController.m_HeroID.Equals(MainMenu.roleOrder[this.onclickIndex] + ""))
			{
				CheckboxRole.IsOn = true;
				CheckBoxBarrier.gameObject.SetActive(true);
			}
			else
			{
				CheckboxRole.IsOn = false;
				CheckBoxBarrier.gameObject.SetActive(false);
			}

			initUpStarInfo(int.Parse(GameController.m_HeroInfo.Rows[curHeroIndex]["Level"].ToString()));

			// Locked heroes also show the barrier, and their unlock price comes from the Coin_Up
			// column of the hero's own row.
			if( GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[this.onclickIndex]].ToString().Equals("0") )
			{
				CheckBoxBarrier.gameObject.SetActive(true);
				if(ControllOnclickEvent.channelId == 2 && GameController.m_HeroInfo.Rows[curHeroIndex]["Coin_Up"].ToString().StartsWith("-"))
				{
					tools_up_money.text = GameController.m_HeroInfo.Rows[curHeroIndex]["Coin_Up"].ToString().Substring(1) + "元解锁";
					moneyIcon.gameObject.SetActive(false);
					moneyAnimoneyIcon.gameObject.SetActive(false);
				}
				else
				{
					moneyIcon.gameObject.SetActive(true);
					moneyAnimoneyIcon.gameObject.SetActive(true);
					tools_up_money.text = GameController.m_HeroInfo.Rows[curHeroIndex]["Coin_Up"].ToString() + "解锁";
				}
				enableOnclickShengjiBtn.gameObject.SetActive(false);
			}
			else if (GameController.m_HeroInfo.Rows[curHeroIndex]["Level"].ToString().Equals("3"))
			{
				enableOnclickShengjiBtn.gameObject.SetActive(false);
				// Fully upgraded heroes show "Max" with the upgrade button hidden.
				tools_up_money.text = "Max";
			}
			else
			{
				moneyIcon.gameObject.SetActive(true);
				moneyAnimoneyIcon.gameObject.SetActive(true);
				enableOnclickShengjiBtn.gameObject.SetActive(false);
				tools_up_money.text = GameController.m_HeroInfo.Rows[curHeroIndex+1]["Coin_Up"].ToString() + "升级";
			}
			
		}
		
		// Stored last so that initUpStarInfo and the card swap above can still see the previous
		// selection.
		lastOnclickIndex = this.onclickIndex;
	}

	/// <summary>
	/// Moves the arrow and icon markers to the current card, then lights stars up to index. Frame 0
	/// with its animation shown marks a lit star, and frame 1 with it hidden marks an unlit one.
	/// Values outside 0 to 3 leave the stars and button untouched.
	/// </summary>
	public void initUpStarInfo(int index)
	{
		// Hiding comes before showing so that, if both indices name the same card, its markers end
		// up visible.
		layoutArr[lastOnclickIndex].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		layoutArr[lastOnclickIndex].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		layoutArr[this.onclickIndex].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		layoutArr[this.onclickIndex].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		if (index == 0)
		{
			starImg1.SetSprite(starSpriteDate, 1);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			starImg2.SetSprite(starSpriteDate, 1);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 1)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			starImg2.SetSprite(starSpriteDate, 1);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 2)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			starImg2.SetSprite(starSpriteDate, 0);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 3)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			starImg2.SetSprite(starSpriteDate, 0);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			starImg3.SetSprite(starSpriteDate, 0);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Opens the unlock confirmation for the tool remembered in curSouIndex, so a locked tool must
	/// have been tapped first. The text follows the same channel and "-" rule as onclick.
	/// </summary>
	void toolsSuoOnclick()
	{
		// Tells the confirmation window that it is confirming a tool unlock.
		ControllOnclickEvent.curSecondConfirm = ControllOnclickEvent.toolsUnlockWindow;
		shelterSprite.gameObject.SetActive(true);
		SecondaryConfirmationWindow.gameObject.SetActive(true);
		if(ControllOnclickEvent.channelId == 2 && GameController.m_ToolInfo.Rows[curSouIndex]["Coin_Unlock"].ToString().StartsWith("-"))
		{
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[curSouIndex]["Name"].ToString() + 
				"解锁需要" + GameController.m_ToolInfo.Rows[curSouIndex]["Coin_Unlock"].ToString().Substring(1) + "元,是否解锁?";		
		}
		else
		{
			SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = GameController.m_ToolInfo.Rows[curSouIndex]["Name"].ToString() + 
				"解锁需要" + GameController.m_ToolInfo.Rows[curSouIndex]["Coin_Unlock"].ToString() + "个绿豆,是否解锁?";
		}
		SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = "道具解锁"; 
		SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "解  锁"; 
	}
}
