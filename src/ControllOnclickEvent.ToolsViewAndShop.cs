/*
 * Drives a tk2d gallery that switches between a hero list and a tool list, plus the shop window
 * with its tabs. showToolsUI flips MainMenu.isShowToolsUI and refills the shared layoutArr slots
 * from GameController tables, in which each hero or tool takes four consecutive rows, one per
 * level 0–3, found at order id * 4 + level. It draws the big star bar with upStartInfo and each
 * slot's small stars and badges with initLowerStarInfo. showShopWindow builds the shop list once
 * through shopInitInfo and then selects the diamond tab. The tab handlers record shopPageIndex and
 * recolor the tabs, and channelId decides how many list rows exist and which tabs are visible.
 */
using System;
using UnityEngine;

public partial class ControllOnclickEvent : MonoBehaviour
{
	//显示角色/工具主界面首页
	private void showToolsUI()
	{
		this.playButtonAudio();

		// layoutArr is built lazily, and every later step indexes slots 0–14 in it, so it must
		// exist before the loops run.
		if (layoutArr == null)
		{
			this.initRoleToolsLayoutArr();
		}
		
		// The flag holds the mode now on screen, so true means tools are showing and this branch
		// switches to heroes, flipping the flag below.
		if (MainMenu.isShowToolsUI)
		{
			GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/Btn_daoju").transform.Find("daojuText").GetComponent<tk2dTextMesh>().text = "道具";
			// The hero list uses all 15 slots, so its scroll content is longer than the 10.5 used
			// for the 10 tool slots.
			roleIconScrollableArea.ContentLength = 15.5f;	
			
			//设置逻辑，显示英雄主界面
			MainMenu.isShowToolsUI = false;
			roleSprite.gameObject.SetActive(true);//角色大图可见
			CheckboxRole.gameObject.SetActive(true);//出站复选框可见
			toolsImgSprite.gameObject.SetActive(false);//道具大图不可见
			toolsInfoTextMesh.gameObject.SetActive(false);
			toolsNameTextMesh.gameObject.SetActive(false);
			// The first slot becomes the focused one, and the lookups below that use
			// lastOnclickIndex rely on it being 0 here.
			ToolsOnclickEvent.lastOnclickIndex = 0;//重置前聚焦图片索引
			for (int i = 0; i < 15; i++)
			{
				// Row of this hero at its current level, for example order id 2 at level 1 gives
				// row 2*4+1 = 9.
				int _curIndex = MainMenu.roleOrder[i] * 4 + int.Parse(GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[i]].ToString());
				layoutArr[i].gameObject.SetActive(true);//item可见
				// Hides the "a" icon frame that tool mode shows, since hero slots show an
				// animation instead.
				layoutArr[i].transform.Find("a"+i).GetComponent<tk2dSprite>().gameObject.SetActive(false);//重置英雄头像图片框不可见
				layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//item内部动画可见
				// Level and lock come from the same row and unlock key, and only slot 0 gets the
				// isLingxiu badges.
				initLowerStarInfo(int.Parse(GameController.m_HeroInfo.Rows[_curIndex]["Level"].ToString()),
					GameController.m_HeroUnLock["HeroUnLock"+MainMenu.roleOrder[i]].ToString() == "0",i==0,i);//重置星星栏星级图片、英雄角色lock显示状态
				
				 // Every slot except the first shows the plain focus frame and has its animation
				 // stopped and hidden; slot 0 is the selected hero.
				 if (i!=0)
				{
					layoutArr[i].transform.Find(""+i).GetComponent<tk2dSprite>().gameObject.SetActive(true);//普通聚焦图片框可见
					layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Stop();
					layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//设置动画停止，除了角色1		
				}
				else
				{
					ToolsOnclickEvent.curHeroIndex = _curIndex;//刷新当前英雄/道具Index全局变量
					// lastOnclickIndex was just reset to 0, so this compares the stored m_HeroID
					// with the first hero in roleOrder to set the checkbox.
					if (GameController.m_HeroID.Equals(MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex].ToString()))
					{
						CheckboxRole.IsOn = true;
					}
					else
					{
						CheckboxRole.IsOn = false;
					}
					//动画
					layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().Play("Hero_" + MainMenu.roleOrder[i] + "_" + GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[i]].ToString() + "_Down");
					layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//设置动画播放
					roleSprite.SetSprite(roleShowDate, 0);
					layoutArr[i].transform.Find("" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);//普通聚焦图片框不可见
					// The big star bar shows the selected hero's level read from its own row.
					upStartInfo(int.Parse(GameController.m_HeroInfo.Rows[_curIndex]["Level"].ToString()));
					// Level 3 is the last of the four rows, so no next row exists and the price
					// reads "Max"; otherwise the next row's Coin_Up is the upgrade cost, for
					// example row 9 shows row 10's price.
					if (GameController.m_HeroLevel["HeroLevel" + MainMenu.roleOrder[ToolsOnclickEvent.lastOnclickIndex]].ToString() =="3")
					{
						tools_up_money.text = "Max";
					}
					else
					{
						tools_up_money.text = GameController.m_HeroInfo.Rows[_curIndex + 1]["Coin_Up"].ToString()+"升级";
					}
					 
				} 
			} 
		}
		else
		{
			// Tool mode sets the button text back to the other mode and shortens the scroll area
			// to the 10 tool slots.
			GameObject.Find("tk2dCamera0/tk2dUIManager/roleMainUI/Btn_daoju").transform.Find("daojuText").GetComponent<tk2dTextMesh>().text = "角色";
			roleIconScrollableArea.ContentLength = 10.5f;
			
			//设置逻辑，显示道具主界面
			MainMenu.isShowToolsUI = true;
			roleSprite.gameObject.SetActive(false);//角色大图不可见
			CheckboxRole.gameObject.SetActive(false);//出站复选框不可见
			toolsImgSprite.gameObject.SetActive(true);//道具大图可见
			toolsInfoTextMesh.gameObject.SetActive(true);
			toolsNameTextMesh.gameObject.SetActive(true);
			toolsImgSprite.SetSprite(ToolsSpriteDate, 0);//道具大图设置为第一个道具
			ToolsOnclickEvent.lastOnclickIndex = 0;//重置前聚焦图片索引
			// All 15 slots lose their focus frame and animation, then slots 10–14 are hidden
			// because only 10 tools are listed.
			for (int i = 0; i < 15; i++)
			{
				layoutArr[i].transform.Find("" + i).GetComponent<tk2dSprite>().gameObject.SetActive(false);//普通聚焦图片框不可见
				layoutArr[i].transform.Find("roleAnim").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//动画不可见
				if (i >= 10)
				{
					layoutArr[i].gameObject.SetActive(false); //除了10个item横向滚动栏
				}
				else
				{
					// m_ToolLevel keys count from 1 while toolsOrder ids count from 0, hence the
					// +1; for example id 0 at level 2 gives row 0*4+2 = 2.
					int _curIndex =  MainMenu.toolsOrder[i] * 4 + int.Parse(GameController.m_ToolLevel["ToolLevel" + (MainMenu.toolsOrder[i]+1)].ToString());
					//刷新右上道具资料
					if (i==0)
					{
						ToolsOnclickEvent.curToolsIndex = _curIndex;
						toolsNameTextMesh.text = GameController.m_ToolInfo.Rows[_curIndex]["Name"].ToString();//道具名字
						string toolsInfo =GameController.m_ToolInfo.Rows[_curIndex]["Info"].ToString();
						// Descriptions longer than 12 characters break after the 11th, for example
						// a 15-character text becomes 11 characters, a newline and 4; a
						// 12-character text stays on one line.
						if (toolsInfo.Length > 12)
						{
							toolsInfo = toolsInfo.Substring(0, 11) + "\n"+ toolsInfo.Substring(11, toolsInfo.Length - 11);
						}
						toolsInfoTextMesh.text = toolsInfo;//道具描述
						// upStartInfo hides enableOnclickShengjiBtn for every level 0–3, so it
						// must run before the level-3 check below turns that button back on.
						upStartInfo(int.Parse(GameController.m_ToolInfo.Rows[_curIndex]["Level"].ToString()));
						// lastOnclickIndex is 0 here, so this reads the level of the first ordered
						// tool, the same one shown in the panel.
						if (GameController.m_ToolLevel["ToolLevel" + (MainMenu.toolsOrder[ToolsOnclickEvent.lastOnclickIndex]+1)].ToString() =="3" )
						{
							enableOnclickShengjiBtn.gameObject.SetActive(true);
						}
						else
						{
							// Uses the next row's Coin_Up as the upgrade price; at level 3 the
							// text is left as it was and the button is shown instead.
							tools_up_money.text = GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex + 1]["Coin_Up"].ToString()+"升级";
						}
					}
					// Each visible tool slot gets its small stars, its lock from the 1-based
					// unlock key, and the isLingxiu badges only on slot 0.
					initLowerStarInfo(int.Parse(GameController.m_ToolInfo.Rows[_curIndex]["Level"].ToString()),
						GameController.m_ToolUnLock["ToolUnLock"+(MainMenu.toolsOrder[i]+1)].ToString() == "0",i==0,i);//重置星星栏星级图片、英雄角色lock显示状态
					
					layoutArr[i].transform.Find("a" + i).GetComponent<tk2dSprite>().gameObject.SetActive(true);//a 前缀布局参数图片框设置可见
					// The icon frame shows the sprite whose index equals the tool's 0-based order
					// id.
					layoutArr[i].transform.Find("a" + i).GetComponent<tk2dSprite>().SetSprite(ToolsSpriteDate, MainMenu.toolsOrder[i]);
				}
			}
		}
	}

	/// <summary>
	/// index is a level from 0 to 3 and fills that many of the three big stars: sprite 0 with its
	/// star animation on, sprite 1 with it off. Any other value leaves the stars unchanged.
	/// </summary>
	private void upStartInfo(int index)
	{
		if (index == 0)
		{
			starImg1.SetSprite(starSpriteDate, 1);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			starImg2.SetSprite(starSpriteDate, 1);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			// Every level 0–3 hides this button, so callers that want it shown must enable it
			// afterwards.
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 1)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			starImg2.SetSprite(starSpriteDate, 1);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 2)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			starImg2.SetSprite(starSpriteDate, 0);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			starImg3.SetSprite(starSpriteDate, 1);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(false);//第N个走动画
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
		else if (index == 3)
		{
			starImg1.SetSprite(starSpriteDate, 0);
			starImg1.transform.Find("starAnim1").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			starImg2.SetSprite(starSpriteDate, 0);
			starImg2.transform.Find("starAnim2").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			starImg3.SetSprite(starSpriteDate, 0);
			starImg3.transform.Find("starAnim3").GetComponent<tk2dSpriteAnimator>().gameObject.SetActive(true);//第N个走动画
			enableOnclickShengjiBtn.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// Sets up one list slot: index is the level 0–3, isSuo shows suoImg, isLingxiu shows jiantou
	/// and lingxiuIcon, and i picks the slot in layoutArr.
	/// </summary>
	private void initLowerStarInfo(int index,bool isSuo,bool isLingxiu,int i)
	{
		// It can be called on its own, so it builds layoutArr itself when needed.
		if (layoutArr == null)
		{
			this.initRoleToolsLayoutArr();
		}
		
		// Levels 0 and 1 both show only the middle star, empty (sprite 1) at 0 and filled (sprite
		// 0) at 1.
		if (index == 0)
		{
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,1);
		}
		else if (index == 1)
		{
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);	
		}
		else if (index == 2)
		{
			// Level 2 shows two filled stars and level 3 shows all three; sprites of hidden stars
			// are left as they were.
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
		}
		else if (index == 3)
		{
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star3").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("star1").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			layoutArr[i].transform.Find("star2").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
			layoutArr[i].transform.Find("star3").GetComponent<tk2dSprite>().SetSprite(starSpriteDate,0);
				
		}

		// Lock and badges are set on every call, so a reused slot never keeps the state of the
		// entity it showed before.
		if (isSuo)
		{
			layoutArr[i].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		}
		else
		{
			layoutArr[i].transform.Find("suoImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);	
		}
		
		if (isLingxiu)
		{
			layoutArr[i].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			layoutArr[i].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(true);			
		}
		else
		{
			layoutArr[i].transform.Find("jiantou").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			layoutArr[i].transform.Find("lingxiuIcon").GetComponent<tk2dSprite>().gameObject.SetActive(false);	
		}
		
	}
	

	
	//退出商店界面
	private void exitShopWindow()
	{
		this.playButtonAudio();
		
		// Hides the shelter sprite that showShopWindow turned on, then closes the window through
		// eixtWindow.
		shelterSprite.gameObject.SetActive(false);
		eixtWindow();
	}
	
	private void showShopWindow()
	{
		this.playButtonAudio();
		
		// The shelter sprite is shown while the shop is open and hidden again by exitShopWindow.
		shelterSprite.gameObject.SetActive(true);
		shopPageIndex = 0;
		 
		// Builds the list rows only on the first open and reuses them on later opens.
		shopInitInfo();//检查是升级钥匙、能量药剂、仙女魔杖等是否需添加item按钮
		// Opening always lands on the diamond tab, whose handler also sets tab visibility for the
		// current channelId.
		zuanshiOptionCardClickEvent();//钻石页签Option点击事件 
		// showWindow runs last, after the list and tab state are ready.
		showWindow(shopWindow, shopWindowIndex);
	}
	

	private void moneyOptionCardClickEvent()
	{
		this.playButtonAudio();
		
		// shopPageIndex records the chosen tab: 0 diamond, 1 money, 2 libao.
		shopPageIndex = 1;
		// Only the chosen tab shows its background and gets the warm text color; the other two get
		// the grey-blue color.
		shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f,0.3f,0.2f);
		shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);
		shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);	
		
		initShowInfoMM();//初始化金币常量显示
	}
	
	
	//商店界面礼包页签点击事件
	private void libaoOptionCardClickEvent()
	{
		this.playButtonAudio();
		
		shopPageIndex = 2;
		shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
		shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
		shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);
		shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f,0.3f,0.2f);
		shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);

		initShowInfoMM();//初始化金币常量显示
	}

	//商店界面钻石页签点击事件
	private void zuanshiOptionCardClickEvent()
	{
		this.playButtonAudio();

		shopPageIndex = 0;
		// channelId picks the layout: 0 and 4–7 keep the three tabs with diamond selected, 1 and 3
		// or 8 and 9 hide every tab and both divider lines before their own list setup, and any
		// other value changes nothing but shopPageIndex.
		if (channelId == 0 || channelId == 4 ||channelId == 5 ||channelId == 6 || channelId == 7)
		{
			//iPhone   Mm Mm91 Splus C75安智 C71 安智
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f,0.3f,0.2f);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f,0.56f,0.6f);
			initShowInfoMM();//初始化钻石常量显示	
		}
		else if (channelId == 1 || channelId == 3)//山东移动   10086
		{
			//不要收费类列表，保留钻石图片列表
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);

			initShopInfoCM();
		}
		else if (channelId == 8 || channelId == 9)// 拇指玩
		{
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			
			initShopInfoATET();//初始化钻石常量显示	
		}
	}
	
	private void shopInitInfo()
	{
		// The isHaveAddListItemShop flag makes the clones below get created once; later calls skip
		// straight to setting it.
		if (!isHaveAddListItemShop)
		{
			int length=0;//提示item长度
			// Row count by channelId: 0, 4, 5 and 6 get 3; 1 and 3 get 5; 8 gets 6; 9 gets 1;
			// every other id, 7 included, falls back to 3.
			if (channelId == 0 || channelId == 4 ||channelId == 5 ||channelId == 6)//iPhone   Mm Mm91 Splus
			{
				length = 3;
			}
			else if (channelId == 1 || channelId == 3)//山东移动   10086
			{
				length = 5;
			}
			else if (channelId == 8)//拇指
			{
				length = 6;//暂定6个
			}
			else if (channelId == 9)//爱田
			{
				length = 1;
			}
			else
			{
				length = 3;
			}
			
			
			// The template row stays hidden and is used only as the source for Instantiate.
			shopListItem.transform.gameObject.SetActive(false);//布局参数item
			float itemY = 0f;//初始布局坐标
			float itemGap = 1.15f;//相邻布局item间隔
			shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.45f;
			// Content length grows with the row count, for example 5 rows give 5*1.15 = 5.75
			// against the 3.45 visible, so the list scrolls, while 3 rows give exactly 3.45 and
			// fit.
			shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = length*itemGap;
			
			
			// layoutArrShop holds the clones so other shop code can reach each row by its index.
			layoutArrShop =new tk2dUILayout[length];
			for (int m = 0; m < length; m++)
			{
				layoutArrShop[m] =  Instantiate(shopListItem) as tk2dUILayout;
				layoutArrShop[m].transform.parent = shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
				// Rows go downward from y 0, 1.15 apart, so row m sits at -1.15*m.
				layoutArrShop[m].transform.localPosition = new Vector3(0, itemY, 0);
				layoutArrShop[m].transform.gameObject.SetActive(true);
				itemY -= itemGap;
				
				// Setting a component's name renames its GameObject, so each buy button is named
				// by its row index, such as "2" for the third row.
				layoutArrShop[m].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name = "" + m;//将添加的item中的购买按钮按照顺序编号后赋值给name
				 
			}
		}
		isHaveAddListItemShop = true;
	}
}
