/*
 * Runs the in-battle shop popup. Start either turns the prompt window into a notice (channel 2) or
 * builds the item list, and the tab, buy, message and exit handlers then switch between the list,
 * confirmation, toast and revive windows. Every window lookup starts from the static
 * FightingUIControll.shopWindow, and ControllOnclickEvent.channelId picks the row count, the fill
 * routine, the price tables and how a purchase is credited. openShopWindow must run before any
 * fill method, because it creates layoutArrShop and renames each row's Btn_buy child to its row
 * index, and the fills use that name as the path to the price label. shopPageIndex and
 * fightingShopBuy.onclickIndex together give the item index that buyOnclickEvent sends and that
 * messgae credits to GameController's gem, coin and payment totals.
 */
using UnityEngine;

public class FightingShopControl : MonoBehaviour {

/// <summary>
/// Nine item names in pages of three: page p holds indices 3p to 3p+2, matching the same positions
/// in shopCoin, shopGem, shopPrice and privilegeId.
/// </summary>
static public string[] shopName = new string[]{"小量黄豆","中量黄豆","大量黄豆","小量绿豆","中量绿豆","大量绿豆","小型礼包","中型礼包","大型礼包"}; 
/// <summary>
/// Five names, one per row of the five-row list; initShopInfoCM reads
/// ControllOnclickEvent.shopCaimanName rather than this array.
/// </summary>
static public string[] shopCaimanName = new string[]{"联盟彩漫", "回忆彩漫", "挑战彩漫", "召唤彩漫", "永恒彩漫"}; 
/// <summary>
/// Five names for the same five rows; initShopInfoCM reads ControllOnclickEvent.shopMoFaName rather
/// than this array.
/// </summary>
static public string[] shopMoFaName = new string[] { "购买联盟魔法", "购买回忆魔法", "购买挑战魔法", "购买召唤魔法", "购买永恒魔法" };
/// <summary>
/// Current tab: 0 after zuanshiOptionCardClickEvent, 1 after moneyOptionCardClickEvent and 2 after
/// libaoOptionCardClickEvent. It is static, so buyOnclickEvent and messgae read whichever tab was
/// chosen last.
/// </summary>
static public int shopPageIndex;
/// <summary>
/// initShowInfoMM's channel-7 branch tests this field, while every other channel check in this
/// class reads ControllOnclickEvent.channelId.
/// </summary>
static public int channelId = 0;
/// <summary>
/// Coin amounts by item index. They are zero on page 0, whose rows show gems. Example: index 4
/// gives 22000.
/// </summary>
static public int[] shopCoin = {0,0,0,10000,22000,50000,100000,120000,150000}; 
/// <summary>
/// Gem amounts by item index. They are zero on page 1. Index 7 gives 80, shown next to shopCoin[7]
/// = 120000 in a gift row.
/// </summary>
static public int[] shopGem = {10,22,50,0,0,0,60,80,100}; 
/// <summary>
/// The three arrays from here hold five entries each, one per row of the five-row list. Index 1 has
/// no coins, and indices 0 and 2 have no gems.
/// </summary>
static public int[] shopCoinCM = {20000,0,50000,100000,120000}; 
static public int[] shopGemCM = {0,50,0,50,60}; 
static public int[] shopPriceCM = {2,2,4,5,6}; 
/// <summary>
/// The three arrays from here replace shopCoin, shopPrice and shopGem for channel 6; initShowInfoMM
/// reads them at the same item index.
/// </summary>
static public int[] shopCoinEsurfing = {0,0,0,50000,66000,100000,75000,200000,400000}; 
static public int[] shopPriceEsurfing = {1,2,4,5,6,8,10,15,20}; 
static public int[] shopGemEsurfing = {10,22,50,0,0,0,50,120,240}; 
/// <summary>
/// Prices as strings, shown with a ￥ prefix.
/// </summary>
static public string[] shopPrice = {"1","2","4","1","2","4","6","8","10"};
/// <summary>
/// Cloned list rows. openShopWindow sets the length to the channel's row count, and every fill
/// method indexes into it.
/// </summary>
public tk2dUILayout[] layoutArrShop;
/// <summary>
/// -1 hides the row's privilege badge; any other value is a sprite id in shopImgData. Example:
/// index 8 gives sprite 2.
/// </summary>
static public int[] privilegeId = new int[]{-1,0,1,-1,0,1,0,1,2};
/// <summary>
/// Sprite collection for item art and badges, used by integer id in initShowInfoMM and
/// initShopInfoATET and by sprite name in initShopInfoCM.
/// </summary>
public tk2dSpriteCollectionData shopImgData;

	// Use this for initialization
	void Start () {
		// Channel 2 builds no list. The prompt window becomes a notice whose button reads close,
		// and showShopInfo later sends that button straight to eixt.
		if(ControllOnclickEvent.channelId == 2){
			FightingUIControll.shopWindow.transform.Find ("secondBuyWindow/title").GetComponent<tk2dTextMesh>().text = "";
			FightingUIControll.shopWindow.transform.Find ("secondBuyWindow/buyBtn/TextMesh0").GetComponent<tk2dTextMesh>().text = "关  闭";
			FightingUIControll.shopWindow.transform.Find ("secondBuyWindow/info").GetComponent<tk2dTextMesh>().text = "您的黄豆不足了,快参加挑战模式,从\nBOSS身上获得吧.";
		}else{
			// The list is built first, then the prompt shows SenceController.reLiveNum against the
			// current GameController.m_GemNum.
			openShopWindow();
			FightingUIControll.shopWindow.transform.Find ("secondBuyWindow/info").GetComponent<tk2dTextMesh>().text = "本次复活需要花费" + SenceController.reLiveNum + "个黄豆,现有" + GameController.m_GemNum + "个黄豆,是否购买?";
		}
	}

	//播放点击音效
	void playButtonAudio(){
		// Each click gets its own short-lived object, so clicks that overlap each play in full.
		GameObject audioPlayer = new GameObject("AudioPlayer");  
		AudioSource audio = audioPlayer.AddComponent<AudioSource>();  
		// Resources.Load gives null for a missing asset, and audio.clip.length is read below, so
		// the clip must exist at Resources/Audio/button.
		audio.clip = Resources.Load("Audio/button") as AudioClip;  
		audio.volume = GameController.effectVolume;
		audio.Play();  
		// The delay equals the clip length, so the object is removed only after playback can have
		// finished.
		Destroy( audioPlayer, audio.clip.length);  
	}

	/*打开商店界面
	 */
	void openShopWindow(){
		// The template row stays inactive and only its clones are shown. The 0.48 scale is set on
		// the template before cloning, so every clone inherits it.
		tk2dUILayout shopListItem = FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopListItem").GetComponent<tk2dUILayout> ();
		shopListItem.transform.gameObject.SetActive (false);
		shopListItem.transform.localScale = new Vector3 (0.48f, 0.48f, 1);
		int shopitemNum = 0;
		//changeWay += 渠道
		if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5 || ControllOnclickEvent.channelId == 6) {
			shopitemNum = 3;
		} else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3) {
			shopitemNum = 5;
		} else if (ControllOnclickEvent.channelId == 8) {
			shopitemNum = 6;
		} else if (ControllOnclickEvent.channelId == 9) {
			shopitemNum = 1;
		} else {
			shopitemNum = 3;
		}

		// Rows stack downward from y = 0 in steps of 1.15, so three rows sit at 0, -1.15 and -2.3.
		float localY = 0f;
		float itemGap = 1.15f;
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/ScrollableArea_Vertical")
			.GetComponent<tk2dUIScrollableArea> ().VisibleAreaLength = 3.45f;
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/ScrollableArea_Vertical")
			.GetComponent<tk2dUIScrollableArea> ().ContentLength = shopitemNum * itemGap;
		layoutArrShop = new tk2dUILayout[shopitemNum];
		for (int i = 0; i < shopitemNum; i++) {
			layoutArrShop [i] = Instantiate (shopListItem) as tk2dUILayout;
			
			// Parenting to contentContainer lets the scroll area move the rows.
			layoutArrShop [i].transform.parent = FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/ScrollableArea_Vertical")
				.GetComponent<tk2dUIScrollableArea> ().contentContainer.transform;
			layoutArrShop [i].transform.localPosition = new Vector3 (0, localY, 0);
			layoutArrShop [i].transform.gameObject.SetActive (true);
			localY -= itemGap;
			// Component.name renames the button's GameObject to the row index ("0", "1", ...). The
			// fill methods then find the price label as "<i>/Text", so this must run before any
			// fill, and only once per clone, since "Btn_buy" no longer exists afterwards.
			layoutArrShop [i].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name = "" + i;
		}
		// The window opens on the first tab, so the click sound also plays while the window is
		// opening.
		zuanshiOptionCardClickEvent ();
	}

	/*点击金币选项卡触发的事件
	 */
	void moneyOptionCardClickEvent()
	{
		playButtonAudio ();
		// The page is set before initShowInfoMM, which uses it for every index it computes.
		shopPageIndex = 1;
		// Only the chosen tab's background is shown. The chosen tab's text turns brown (0.5, 0.3,
		// 0.2) and the others grey-blue.
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.5f, 0.3f, 0.2f);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
		
		initShowInfoMM ();
	}

	/*点击礼包选项卡触发的事件
	 */
	void libaoOptionCardClickEvent()
	{
		playButtonAudio ();
		// Page 2 selects the gift items, indices 6 to 8.
		shopPageIndex = 2;
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.5f, 0.3f, 0.2f);
		FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
		initShowInfoMM ();
	}

	/*点击钻石选项卡触发的事件
	 */
	void zuanshiOptionCardClickEvent()
	{
		playButtonAudio ();		
		// The page is reset to 0 on every channel. This matters even for channels without tabs:
		// buyOnclickEvent computes shopPageIndex*3 + row for every channel except 8 and 9, so page
		// 0 makes channels 1 and 3 send the plain row index.
		shopPageIndex = 0;
		//changeWay += 渠道
		if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5 || ControllOnclickEvent.channelId == 7 || ControllOnclickEvent.channelId == 6) {
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.5f, 0.3f, 0.2f);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh> ().color = new Color (0.45f, 0.56f, 0.6f);
			initShowInfoMM ();
		} else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3) {
			// Channels 1 and 3 hide all tabs and divider lines, because their five-row list has no
			// pages.
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			initShopInfoCM ();
		}
		else if(ControllOnclickEvent.channelId == 8 || ControllOnclickEvent.channelId == 9){
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow/ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			initShopInfoATET ();
		}
	}

	/*初始化商店每一项的内容
	 */
	void initShowInfoMM(){
		// The loop always walks three rows, so layoutArrShop must hold at least three. Channels
		// that reach this method get three from openShopWindow.
		for (int i = 0; i < 3; i++) {
			if(channelId == 7)
			{
				// On page 0 the channel-7 rows shift by one item: row 0 shows index 1, row 1 shows
				// index 2, and row 2 is hidden.
				if(shopPageIndex == 0){
					if(i == 2){
						layoutArrShop[i].transform.gameObject.SetActive (false);
						continue;
					}else{
						layoutArrShop[i].transform.gameObject.SetActive (true);
					}
					layoutArrShop [i].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = "" + shopName [3 * shopPageIndex + i + 1];
					layoutArrShop [i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x"+shopCoin[3 * shopPageIndex + i + 1] ;
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
					layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "x" + shopGem [3 * shopPageIndex + i + 1];
					layoutArrShop [i].transform.Find (i + "/Text").GetComponent<tk2dTextMesh> ().text = "￥" + shopPrice [3 * shopPageIndex + i + 1];
					layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
					// Sprite 3*(0+1)+i+1 gives sprites 4 and 5 for rows 0 and 1, matching the
					// shifted items.
					layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,3*(shopPageIndex+1)+i+1);
					// Skips the general fill below, which would overwrite the shifted values.
					continue;
				}else if(shopPageIndex == 1){
					// On page 1 every row is hidden on this path.
					layoutArrShop[i].transform.gameObject.SetActive (false);
					continue;
				}else if(shopPageIndex == 2){
					// Rows hidden while another page was open must be shown again here before the
					// general fill runs.
					layoutArrShop[i].transform.gameObject.SetActive (true);
				}
			}
			// Example: page 2, row 1 gives index 3*2+1 = 7, so the row shows shopName[7], and
			// later shopCoin[7] = 120000, shopGem[7] = 80 and price ￥8.
			layoutArrShop [i].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = "" + shopName[3*shopPageIndex+i];
			// Gift rows hide the single-number field and show both coin and gem amounts in the
			// libao block.
			if(shopPageIndex == 2) {
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				//changeWay += 渠道
				if (ControllOnclickEvent.channelId == 6) {
					layoutArrShop [i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "x" + shopCoinEsurfing [3 * shopPageIndex + i];
					layoutArrShop [i].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "x" + shopGemEsurfing [3 * shopPageIndex + i];
				} else {
					layoutArrShop [i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "x" + shopCoin [3 * shopPageIndex + i];
					layoutArrShop [i].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "x" + shopGem [3 * shopPageIndex + i];
				}
			} else {
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			}
			//changeWay += 渠道
			if (shopPageIndex == 0) {
				if (ControllOnclickEvent.channelId == 6) {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "x" + shopGemEsurfing [3 * shopPageIndex + i];
				} else {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "x" + shopGem [3 * shopPageIndex + i];
				}
			} else {
				//changeWay += 渠道
				if(ControllOnclickEvent.channelId == 6) {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "x" + shopCoinEsurfing [3 * shopPageIndex + i];
				} else {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "x" + shopCoin [3 * shopPageIndex + i];
				}
			}
			// Example: page 2, row 1 gives privilegeId[7] = 1, so the badge shows sprite 1. On
			// page 0 row 0 the value -1 hides the badge.
			if(privilegeId[3*shopPageIndex+i] == -1){
				layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			}else{
				layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().SetSprite(shopImgData,privilegeId[3*shopPageIndex+i]);
			}
			// Item art follows the badge sprites: (page+1)*3 + i maps page 0 row 0 to sprite 3 and
			// page 2 row 2 to sprite 11.
			layoutArrShop [i].transform.Find ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, (shopPageIndex + 1) * 3 + i);
			//changeWay += 渠道
			if (ControllOnclickEvent.channelId == 6) {	
				layoutArrShop [i].transform.Find (i + "/Text").GetComponent<tk2dTextMesh> ().text = "￥" + shopPriceEsurfing [3 * shopPageIndex + i];
			} else {
				layoutArrShop [i].transform.Find (i + "/Text").GetComponent<tk2dTextMesh> ().text = "￥" + shopPrice [3 * shopPageIndex + i];
			}
		}
	}

	/*初始化商店每一项的内容
	 */
	void initShopInfoATET(){
		// Channel 9 fills its single row with fixed values: 40000 coins, 100 gems and ￥30. messgae
		// credits the same fixed amounts for this channel.
		if(ControllOnclickEvent.channelId == 9){
			//changeWay += 渠道
			layoutArrShop [0].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = "大型礼包";
			layoutArrShop [0].transform.Find ("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,10);
			layoutArrShop [0].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			layoutArrShop [0].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
			layoutArrShop [0].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
			layoutArrShop [0].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+40000";
			layoutArrShop [0].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+100";
			
			// "0" is row 0's renamed buy button.
			layoutArrShop [0].transform.Find ("0/Text").GetComponent<tk2dTextMesh> ().text = "￥30";
			
			layoutArrShop [0].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		}else{
			// Six rows, matching the six that openShopWindow creates for channel 8. Values come
			// from ControllOnclickEvent's ATET arrays at the row index, the same index that
			// messgae credits and buyOnclickEvent sends.
			for (int i = 0; i < 6; ++i) {
				layoutArrShop [i].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = ControllOnclickEvent.shopNameATET [i];
				
				layoutArrShop [i].transform.Find ("shopImg").GetComponent<tk2dSprite> ().SetSprite (shopImgData, ControllOnclickEvent.shopImgIdATET [i]);
				
				// Rows 4 and 5 are gifts showing both amounts. Row 3 shows coins under its own
				// label, and rows 0 to 2 show gems.
				if (i > 3) {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopCoinATET [i];
					layoutArrShop [i].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopGemATET [i];
				} else if (i == 3) {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().text = "绿豆:";
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopCoinATET [i];
				} else {
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
					layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
					layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().text = "黄豆:";
					layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopGemATET [i];
				}
				
				// The price label is written on every row, whatever the row type.
				layoutArrShop [i].transform.Find (i + "/Text").GetComponent<tk2dTextMesh> ().text = "￥" + ControllOnclickEvent.shopPriceATET [i];
				
				layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			}
		}
	}
	
	/*初始化商店每一项的内容(彩漫和魔法)
	 */
	void initShopInfoCM(){
		// Five rows, matching the five that openShopWindow creates for channels 1 and 3.
		for (int i = 0; i < 5; i++) {
			// Channel 3 uses the second name table and sprites named "shopDM1" to "shopDM5";
			// channel 1 uses "shopCM1" to "shopCM5".
			if(ControllOnclickEvent.channelId == 3)
			{
				layoutArrShop [i].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = ControllOnclickEvent.shopMoFaName [i];
				layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,"shopDM"+(i+1));
			}else{
				layoutArrShop [i].transform.Find ("shopName").GetComponent<tk2dTextMesh> ().text = ControllOnclickEvent.shopCaimanName [i];
				layoutArrShop[i].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(shopImgData,"shopCM"+(i+1));
			}

			// Rows 3 and 4 show both amounts. Row 1 shows gems, and rows 0 and 2 show coins.
			if(i>2){
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("libao/moneyValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopCoinCM [i];
				layoutArrShop [i].transform.Find ("libao/zuanshiValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopGemCM [i];
			}else if(i==1){
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().text = "赠送黄豆:";
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopGemCM [i];
			}else{
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().gameObject.SetActive (true);
				layoutArrShop [i].transform.Find ("libao").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
				layoutArrShop [i].transform.Find ("numTitle").GetComponent<tk2dTextMesh> ().text = "赠送绿豆:";
				layoutArrShop [i].transform.Find ("numValue").GetComponent<tk2dTextMesh> ().text = "+" + ControllOnclickEvent.shopCoinCM [i];
			}

			layoutArrShop [i].transform.Find ("privilegeImg").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		}
	}

	/* 
	 * 点击预览界面退出按钮触发的事件
	 */
	void eixt(){
		// Unity's Destroy takes effect at the end of the frame, so the rest of this method still
		// runs, and it builds the revive window afterwards.
		playButtonAudio ();
		Destroy(FightingUIControll.shopWindow);
		// A revive window is created only if none exists, so repeated exits do not stack windows.
		if(FightingUIControll.ResurgenceWindow == null ){
			//打开复活窗口
			FightingUIControll.ResurgenceWindow =  (GameObject)Instantiate(Resources.Load("Prefab/ResurgenceWindow"),new Vector3(0f,0f,-2f),Quaternion.identity);//加载预设
			// The prefab is placed under the main camera's middle-center anchor at local z -2.
			FightingUIControll.ResurgenceWindow.transform.parent = GameObject.Find("Main Camera").transform.Find("Anchor (MiddleCenter)").transform;
			FightingUIControll.ResurgenceWindow.transform.localPosition = new Vector3(0f,0f,-2f);
			
			// In challenge mode 1 the revive button is hidden. Otherwise its clicks are sent to
			// the "control" object.
			if(GameController.m_ChallengeMode == 1)
				FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dSprite>().gameObject.SetActive(false);
			else
				FightingUIControll.ResurgenceWindow.transform.Find("ResurgenceBtn").GetComponent<tk2dUIItem>().sendMessageTarget = GameObject.Find("control");
			
			//提示信息
			FightingUIControll.ResurgenceWindow.transform.Find("tip").GetComponent<tk2dTextMesh>().text = FightingUIControll.getTipStr();
			// Revive info and the mission and achievement checks run only when this call created
			// the revive window.
			FightingUIControll.initResurgenceInfo ();
			GameController.ProcessMisson();
			GameController.ProcessAchieve();
		}
	}

	/* 
	 * 点击模拟购买界面下一步按钮触发的事件
	 */
	void messgae(string str){
		// The list is hidden and the toast shows the passed text before the purchase is credited.
		FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("toastWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
		FightingUIControll.shopWindow.transform.Find ("toastWindow/TextMesh0").GetComponent<tk2dTextMesh> ().text = str;
		//Add Money
		//changeWay += 渠道
		if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5) {
			GameController.m_GemNum +=  ControllOnclickEvent.shopGem [shopPageIndex * 3 + fightingShopBuy.onclickIndex];
			GameController.m_CoinNum += ControllOnclickEvent.shopCoin[shopPageIndex*3+fightingShopBuy.onclickIndex];
			// These prices are strings and go through float.Parse; the other channels' price
			// tables are added directly.
			GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex]);
		} else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3) {
			GameController.m_GemNum += ControllOnclickEvent.shopGemCM [fightingShopBuy.onclickIndex];
			GameController.m_CoinNum += ControllOnclickEvent.shopCoinCM[fightingShopBuy.onclickIndex];
			GameController.m_Pay += ControllOnclickEvent.shopPriceCM[fightingShopBuy.onclickIndex];
		} else if (ControllOnclickEvent.channelId == 8) {
			GameController.m_GemNum += ControllOnclickEvent.shopGemATET [fightingShopBuy.onclickIndex];
			GameController.m_CoinNum += ControllOnclickEvent.shopCoinATET [fightingShopBuy.onclickIndex];
			GameController.m_Pay += ControllOnclickEvent.shopPriceATET [fightingShopBuy.onclickIndex];
		} else if (ControllOnclickEvent.channelId == 9) {
			// Fixed values, the same ones initShopInfoATET shows for channel 9.
			GameController.m_GemNum += 100;
			GameController.m_CoinNum += 40000;
			GameController.m_Pay += 30f;
		} else if (ControllOnclickEvent.channelId == 6) {
			GameController.m_GemNum +=  ControllOnclickEvent.shopGemEsurfing [shopPageIndex * 3 + fightingShopBuy.onclickIndex];
			GameController.m_CoinNum += ControllOnclickEvent.shopCoinEsurfing[shopPageIndex*3+fightingShopBuy.onclickIndex];
			GameController.m_Pay += ControllOnclickEvent.shopPriceEsurfing[shopPageIndex*3+fightingShopBuy.onclickIndex];
		} else if (ControllOnclickEvent.channelId == 7) {
			// The +1 on page 0 mirrors the shifted rows that initShowInfoMM shows for channel 7.
			if(shopPageIndex == 0){
				GameController.m_GemNum += ControllOnclickEvent.shopGem [shopPageIndex * 3 +fightingShopBuy.onclickIndex + 1];
				GameController.m_CoinNum += ControllOnclickEvent.shopCoin[shopPageIndex*3+fightingShopBuy.onclickIndex + 1];
				GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex + 1]);
			}else{
				GameController.m_GemNum += ControllOnclickEvent.shopGem [shopPageIndex * 3 +fightingShopBuy.onclickIndex];
				GameController.m_CoinNum += ControllOnclickEvent.shopCoin[shopPageIndex*3+fightingShopBuy.onclickIndex];
				GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex]);
			}
		}
	}

	/* 
	 * 点击二级提示框关闭按钮触发的事件
	 */
	void dialogExit(string str){
		// Returns to the list without playing the click sound; exitSecondWindow does the same with
		// the sound.
		FightingUIControll.shopWindow.transform.Find ("secondWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
	}

	/* 
	 * 点击预览界面确认按钮触发的事件
	 */
	void buyOnclickEvent(){
		playButtonAudio ();
		// Buying takes two steps here. The first click only writes the confirmation text and
		// clears needShowConfir, so the next call of this handler reaches the purchase branch.
		if (ControllOnclickEvent.channelId == 7 && ControllOnclickEvent.needShowConfir) {
			if(shopPageIndex == 0){
				// Page 0 uses the same +1 shift as the channel-7 list rows.
				FightingUIControll.shopWindow.transform.Find ("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买"+shopName[3*shopPageIndex+fightingShopBuy.onclickIndex + 1]+"需要花费"+shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex + 1]+"人民币,由中国电信代收,不含通信费,客服电话:4001234567.";
			}else{
				FightingUIControll.shopWindow.transform.Find ("secondWindow/info").GetComponent<tk2dTextMesh>().text = "购买"+shopName[3*shopPageIndex+fightingShopBuy.onclickIndex]+"需要花费"+shopPrice[3*shopPageIndex+fightingShopBuy.onclickIndex]+"人民币,由中国电信代收,不含通信费,客服电话:4001234567.";
			}
			ControllOnclickEvent.needShowConfir = false;
		} else {
			Debug.Log ("fightingShopBuy.onclickIndex:"+fightingShopBuy.onclickIndex);
			//changeWay += 渠道
			if ( ControllOnclickEvent.channelId == 8 || ControllOnclickEvent.channelId == 9) {
				// Channels 8 and 9 send the row index alone, e.g. row 2 sends "2#1".
				ControllOnclickEvent.jo.Call ("buy", fightingShopBuy.onclickIndex + "#1");
			} else {
				// The integer sum is evaluated before the string join, left to right: page 1, row
				// 2 gives 1*3+2 = 5 and sends "5#1".
				ControllOnclickEvent.jo.Call ("buy", shopPageIndex * 3 + fightingShopBuy.onclickIndex + "#1");				
			}
			// The confirmation window and the list are both hidden once the call is made.
			FightingUIControll.shopWindow.transform.Find ("secondWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
			
			FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);
		}
	}

	/* 
	 * 点击购买提示界面退出按钮触发的事件
	 */
	void exitSecondWindow(){
		playButtonAudio ();
		// Closes the confirmation window and brings the list back, after the click sound.
		FightingUIControll.shopWindow.transform.Find ("secondWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (false);

		FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite> ().gameObject.SetActive (true);
	}

	/* 
	 * 点击立即购买界面退出按钮触发的事件
	 */
	void showShopInfo(){
		// On channel 2 this button closes the whole shop through eixt, which plays its own click
		// sound. Otherwise it closes the prompt and shows the list.
		if(ControllOnclickEvent.channelId == 2){
			eixt ();
		}else{
			playButtonAudio ();
			FightingUIControll.shopWindow.transform.Find ("secondBuyWindow").GetComponent<tk2dSprite>().gameObject.SetActive (false);
			FightingUIControll.shopWindow.transform.Find ("shopWindow").GetComponent<tk2dSprite>().gameObject.SetActive (true);
		}
	}
}
