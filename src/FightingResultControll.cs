/*
 * Drives the overlay windows of the result screen: a toast, a challenge-info panel, a shop list
 * and a confirmation box, all tk2d sprites that slide or scale in and out. Handlers open a window
 * through showWindow (slide up) or showScaleWindow (grow from 0.75 scale). Update then runs
 * whichever of four static animation flags is set, working on the shared static curWindow and
 * curWindowIndex. In challenge mode, replaying shows a waiting toast, fetches leader data over
 * HTTP and parses the '#'-separated reply, then shows either the challenge panel or a retry
 * confirmation. The shop fills its rows from tables chosen by ControllOnclickEvent.channelId,
 * sends purchases through ControllOnclickEvent.jo, and messgae adds the bought amounts to
 * GameController before showing a toast and bringing the shop back.
 */
using System;
using System.Text.RegularExpressions;
using UnityEngine;

public class FightingResultControll : MonoBehaviour
{
    /// <summary>
    /// Values for curSecondConfirm; each one picks the text in showSecondConfirmWindow and the
    /// action in secondConfirmBtnOnclick. shopBuyWindow (4) has no case in showSecondConfirmWindow,
    /// so that box keeps whatever text it already holds.
    /// </summary>
    public const int failedToConnection = 1;
    public const int challengeGameNoMoney = 2;
    public const int isPayMoneyChanllengeGame = 3;
    public const int shopBuyWindow = 4;
    /// <summary>
    /// Window indices stored in curWindowIndex; they pick the off-screen start y in showWindow and
    /// the rest and hide positions in Update.
    /// </summary>
    public const int ToastWindowIndex = 0;
    public const int challengeWindowIndex = 1;
    public const int shopWindowIndex = 2;
    public const int SecondaryConfirWindowIndex = 3;
    /// <summary>
    /// Full-screen cover, switched on while a window is open and off when it closes.
    /// </summary>
    public tk2dSprite shelterSprite;
    public tk2dSprite ToastWindow;
    public tk2dSprite shopWindow;
    public tk2dSprite SecondaryConfirmationWindow;
    public tk2dSprite challengeWindow;
    public tk2dSpriteCollectionData roleSpriteDate;
    public tk2dSpriteCollectionData roleIconspriteData;
    public tk2dUILayout shopListItem;
    /// <summary>
    /// Current shop tab, 0, 1 or 2. It is multiplied by 3 to index the nine-entry shop tables, so
    /// row j on page p is item 3*p+j.
    /// </summary>
    public static int shopPageIndex;
    /// <summary>
    /// Set after the first shopInitInfo call so the rows are created only once for this component.
    /// </summary>
    private bool isHaveAddListItemShop;
    /// <summary>
    /// Shop row instances. The length is the shopNum chosen in shopInitInfo, and the fill methods
    /// index up to 3, 5 or 6 rows depending on channel.
    /// </summary>
    public tk2dUILayout[] layoutArrShop;
    public tk2dSpriteCollectionData shopImgData;
    /// <summary>
    /// True while a fetch is pending or has not produced usable data; exitNetWaiting treats true as
    /// failure.
    /// </summary>
    private bool netIsConnect;
    /// <summary>
    /// Keeps the success branch of exitNetWaiting from running twice.
    /// </summary>
    private bool netUIIsClosed;
    /// <summary>
    /// Filled by parseChallengeInfo and written to the panel by initChallengeInfo; all are kept as
    /// raw strings.
    /// </summary>
    private string challengeHeaderId;
    private string challengeMaxScoreName;
    private string challengeMaxScore;
    private string surplusDay;
    private string surplusHour;
    private string surplusMinutes;
    private string surplusSecond;
    private string curRankId;
    private string historyMaxRankId;
    private string isFree;
    /// <summary>
    /// Mutually exclusive animation flags. Update reads them in the order slide up, slide down,
    /// grow, shrink, and each show or exit method sets one and clears the other three. They are
    /// static, so Start resets them when the scene loads.
    /// </summary>
    private static bool upWindow;
    private static bool downWindow;
    private static bool scaleBig;
    private static bool scaleSmall;
    /// <summary>
    /// The window currently being animated. Static, so it persists across scene loads.
    /// </summary>
    public static int curWindowIndex;
    public static tk2dSprite curWindow;
    /// <summary>
    /// Window and index restored by showBeforWindow after a toast closes.
    /// </summary>
    private tk2dSprite curShowBeforeWindow;
    private int beforeWindowIndex;
    /// <summary>
    /// These shop tables share one layout of nine entries, three per tab: indices 0-2 are page 0,
    /// 3-5 page 1 and 6-8 page 2. For example, item 4 shows 22000 coins (shopCoin) at price "2"
    /// (shopPrice).
    /// </summary>
    public static string[] shopName = new string[] { "小量黄豆", "中量黄豆", "大量黄豆", "小量绿豆", "中量绿豆", "大量绿豆", "小型礼包", "中型礼包", "大型礼包" };
    /// <summary>
    /// Five-entry tables for the channel 1/3 layout. The fill and credit code in this class reads
    /// the same-named arrays on ControllOnclickEvent instead.
    /// </summary>
    public static string[] shopCaimanName = new string[] { "联盟彩漫", "回忆彩漫", "挑战彩漫", "召唤彩漫", "永恒彩漫" };
    public static string[] shopMoFaName = new string[] { "购买联盟魔法", "购买回忆魔法", "购买挑战魔法", "购买召唤魔法", "购买永恒魔法" };
    /// <summary>
    /// Only the channel-7 test in initShowInfoMM reads this field; every other channel check reads
    /// ControllOnclickEvent.channelId.
    /// </summary>
    public static int channelId = 0;
    public static int[] shopCoin = new int[] { 0, 0, 0, 10000, 22000, 50000, 100000, 120000, 150000 };
    public static int[] shopGem = new int[] { 10, 22, 50, 0, 0, 0, 60, 80, 100 };
    public static int[] shopCoinCM = new int[] { 20000, 0, 50000, 100000, 120000 };
    public static int[] shopGemCM = new int[] { 0, 50, 0, 50, 60 };
    public static int[] shopPriceCM = new int[] { 2, 2, 4, 5, 6 };
    /// <summary>
    /// Used instead of shopCoin and shopGem when ControllOnclickEvent.channelId is 6.
    /// </summary>
    public static int[] shopCoinEsurfing = new int[] { 0, 0, 0, 50000, 66000, 100000, 75000, 200000, 400000 };
    public static int[] shopPriceEsurfing = new int[] { 1, 2, 4, 5, 6, 8, 10, 15, 20 };
    public static int[] shopGemEsurfing = new int[] { 10, 22, 50, 0, 0, 0, 50, 120, 240 };
    public static string[] shopPrice = new string[] { "1", "2", "4", "1", "2", "4", "6", "8", "10" };
    /// <summary>
    /// A value of -1 hides the badge on that row; any other value is the sprite id shown in
    /// privilegeImg.
    /// </summary>
    public static int[] privilegeId = new int[] { -1, 0, 1, -1, 0, 1, 0, 1, 2 };
    /// <summary>
    /// Which confirmation is showing. It starts at 0, which matches no case.
    /// </summary>
    public static int curSecondConfirm = 0;
    /// <summary>
    /// Units moved per frame by the slide animation. showWindow resets it to 10, while a slide down
    /// starts from whatever value the slide up left behind.
    /// </summary>
    private static float windowSpeed = 10f;
    /// <summary>
    /// Current uniform scale during grow and shrink, kept between 0.75 and 1.
    /// </summary>
    public static float scaleNum = 0f;
    public static float fadeNum = 0f;
    /// <summary>
    /// Resets the static animation flags, which would otherwise keep their values from the last
    /// time this scene ran, and clears ControllOnclickEvent.isRoleUIShop.
    /// </summary>
    void Start ()
    {
        scaleBig = false;
        upWindow = false;
        downWindow = false;
        scaleSmall = false;
        ControllOnclickEvent.isRoleUIShop = false;
    }
    
    /// <summary>
    /// Plays a one-shot sound on a throwaway GameObject, which is destroyed once the clip's length
    /// has elapsed. The volume is read from GameController.effectVolume at play time.
    /// </summary>
    private void playButtonAudio()
    {
        GameObject audioPlayer = new GameObject("AudioPlayer");
        // Uses the string overload of AddComponent, so the cast is needed to reach AudioSource
        // members.
        AudioSource audio = (AudioSource)audioPlayer.AddComponent("AudioSource"); 
        audio.clip = Resources.Load("Audio/button") as AudioClip;             
        audio.volume = GameController.effectVolume;
        audio.Play();
        UnityEngine.Object.Destroy(audioPlayer, audio.clip.length);
    }
    
    /// <summary>
    /// Same as playButtonAudio but with the tips clip.
    /// </summary>
    private void playTipAudio()
    {
        GameObject audioPlayer = new GameObject("AudioPlayer");
        AudioSource audio = (AudioSource)audioPlayer.AddComponent("AudioSource"); 
        audio.clip = Resources.Load("Audio/tips") as AudioClip;             
        audio.volume = GameController.effectVolume;
        audio.Play();
        UnityEngine.Object.Destroy(audioPlayer, audio.clip.length);
    }
    
    private void backToShopOnclick()
    {
        this.playButtonAudio();
        // Sets showUIIndex before loading mainMenu so that scene opens on the role UI.
        MainMenu.showUIIndex = MainMenu.showRoleUI;
        Application.LoadLevel("mainMenu");
    }
    
    /// <summary>
    /// Replay button: reloads the game in normal mode, or starts the challenge-data fetch in any
    /// other mode.
    /// </summary>
    private void againGameOnclick()
    {
        this.playButtonAudio();
        if (GameController.m_ChallengeMode == 0)
        {
            // curWindow is static, so it is cleared here to keep this scene's window from carrying
            // over into the reloaded scene.
            FightingResultControll.curWindow = null;
            Application.LoadLevel("Demo");
        }
        else
        {
            // showNetWaiting must run first because it sets netIsConnect. exitNetWaiting reads
            // that flag to tell failure from success when getChallengeInfo finishes.
            this.showNetWaiting();
            this.getChallengeInfo();
        }
    }
    
    private void backOnclick()
    {
        this.playButtonAudio();
        // Same as backToShopOnclick but opens the main menu UI.
        MainMenu.showUIIndex = MainMenu.showMainMenuUI;
        Application.LoadLevel("mainMenu");
    }
    
    /// <summary>
    /// Builds the rows if needed, fills page 0 for the current channel and slides the shop up.
    /// secondConfirmBtnOnclick also calls this through Invoke, so it must stay parameterless.
    /// </summary>
    private void showShopWindow()
    {
        this.playButtonAudio();
        this.shelterSprite.gameObject.SetActive(true);
        FightingResultControll.shopPageIndex = 0;
        // shopInitInfo must run before any fill method, because those methods index layoutArrShop.
        this.shopInitInfo();
        this.zuanshiOptionCardClickEvent();
        this.showWindow(this.shopWindow, FightingResultControll.shopWindowIndex);
    }
    
    /// <summary>
    /// Tab 1 handler: sets the page, highlights its tab and refills the three rows.
    /// </summary>
    private void moneyOptionCardClickEvent()
    {
        this.playButtonAudio();
        FightingResultControll.shopPageIndex = 1;
        // Shows only this tab's background and gives its text the brown tone; the other two tabs
        // get the grey-blue tone.
        this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
        this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        // initShowInfoMM reads shopPageIndex, which is why the page is set above before the
        // refill.
        this.initShowInfoMM();
    }
    
    /// <summary>
    /// Tab 2 handler, the same pattern as moneyOptionCardClickEvent for page 2.
    /// </summary>
    private void libaoOptionCardClickEvent()
    {
        this.playButtonAudio();
        FightingResultControll.shopPageIndex = 2;
        this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
        this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
        this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
        this.initShowInfoMM();
    }
    
    /// <summary>
    /// Page-0 tab handler, also used to open the shop. Channels 0, 4, 5, 6 and 7 get the three-tab
    /// layout. Channels 1 and 3 hide all tabs and divider lines and use the five-row list, and 8
    /// and 9 hide them and use the ATET rows. Any other channel changes nothing here.
    /// </summary>
    private void zuanshiOptionCardClickEvent()
    {
        this.playButtonAudio();
        FightingResultControll.shopPageIndex = 0;
        if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5 || ControllOnclickEvent.channelId == 7 || ControllOnclickEvent.channelId == 6)
        {
            UnityEngine.Debug.Log("fighting event cardshop..................");
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.5f, 0.3f, 0.2f);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().color = new Color(0.45f, 0.56f, 0.6f);
            this.initShowInfoMM();
        }
        else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3)
        {
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.initShopInfoCM();
        }
        else if (ControllOnclickEvent.channelId == 8 || ControllOnclickEvent.channelId == 9)
        {
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardBg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/zuanshiOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/libaoOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/moneyOptionCardText").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine1").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.shopWindow.transform.Find("ShopWindowInfo/lowerOptionCardLine").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            this.initShopInfoATET();
        }
    }
    
    /// <summary>
    /// Creates the shop row instances from the shopListItem template on the first call only.
    /// </summary>
    private void shopInitInfo()
    {
        if (!this.isHaveAddListItemShop)
        {
            int shopNum;
            // Row count per channel: 3 for 0, 4, 5, 6 and any unlisted channel (7 included), 5 for
            // 1 and 3, 6 for 8, and 1 for 9. This must be at least the number of rows that
            // channel's fill method touches.
            if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5 || ControllOnclickEvent.channelId == 6)
            {
                shopNum = 3;
            }
            else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3)
            {
                shopNum = 5;
            }
            else if (ControllOnclickEvent.channelId == 8)
            {
                shopNum = 6;
            }
            else if (ControllOnclickEvent.channelId == 9)
            {
                shopNum = 1;
            }
            else
            {
                shopNum = 3;
            }
            // The template stays hidden; only its clones are shown.
            this.shopListItem.transform.gameObject.SetActive(false);
            float initPosY = 0f;
            // Rows sit 1.15 units apart going down from y 0. The visible area of 3.45 fits exactly
            // three rows, so with content length shopNum*1.15, 3 rows give 3.45 and no scrolling,
            // while 6 rows give 6.9.
            float disPosY = 1.15f;
            this.shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().VisibleAreaLength = 3.45f;
            this.shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().ContentLength = shopNum * disPosY;
            this.layoutArrShop = new tk2dUILayout[shopNum];
            for (int i = 0; i < shopNum; i++)
            {
                this.layoutArrShop[i] = UnityEngine.Object.Instantiate(this.shopListItem) as tk2dUILayout;
                this.layoutArrShop[i].transform.parent = this.shopWindow.transform.Find("ShopWindowInfo/ScrollableArea_Vertical").GetComponent<tk2dUIScrollableArea>().contentContainer.transform;
                // Each row is placed at initPosY, which then drops by disPosY, so the rows sit at
                // 0, -1.15, -2.3 and so on.
                this.layoutArrShop[i].transform.localPosition = new Vector3(0f, initPosY, 0f);
                this.layoutArrShop[i].transform.gameObject.SetActive(true);
                initPosY -= disPosY;
                // Renames the buy button to its row index ("0", "1", ...). The fill methods later
                // find the price label as j + "/Text", which works only because of this rename.
                this.layoutArrShop[i].transform.Find("Btn_buy").GetComponent<tk2dSprite>().name = string.Empty + i;
            }
        }
        // Set outside the if, so every later call skips the build, even if channelId has changed
        // since.
        this.isHaveAddListItemShop = true;
    }
    
    /// <summary>
    /// Fills the three rows for the current tab from the nine-entry tables, with row j showing item
    /// 3*shopPageIndex+j. Tab 0 puts gem amounts in numValue, tab 1 puts coin amounts there, and
    /// tab 2 shows both in the libao group. Example: tab 1 row 2 is item 5, so it shows 50000
    /// coins, price "4" and privilege sprite 1.
    /// </summary>
    private void initShowInfoMM()
    {
        for (int j = 0; j < 3; j++)
        {
            // Channel 7 (this class's own channelId field) shifts tab 0 by one item and drops row
            // 2, hides every row on tab 1, and re-shows the rows on tab 2 before the common code
            // below runs.
            if (FightingResultControll.channelId == 7)
            {
                if (FightingResultControll.shopPageIndex == 0)
                {
                    // Row 2 on tab 0 would map to item 3, which belongs to tab 1, so it is hidden.
                    if (j == 2)
                    {
                        this.layoutArrShop[j].transform.gameObject.SetActive(false);
                        continue;
                    }
                    this.layoutArrShop[j].transform.gameObject.SetActive(true);
                    // Tab 0 row j shows item j+1 here: row 0 is item 1 (22 gems, price "2") and
                    // row 1 is item 2 (50 gems, price "4").
                    this.layoutArrShop[j].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = string.Empty + FightingResultControll.shopName[3 * FightingResultControll.shopPageIndex + j + 1];
                    this.layoutArrShop[j].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopCoin[3 * FightingResultControll.shopPageIndex + j + 1];
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopGem[3 * FightingResultControll.shopPageIndex + j + 1];
                    this.layoutArrShop[j].transform.Find(j + "/Text").GetComponent<tk2dTextMesh>().text = "￥" + FightingResultControll.shopPrice[3 * FightingResultControll.shopPageIndex + j + 1];
                    this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                    // The icon id is shifted by one as well: 3*(0+1)+j+1 gives 4 and 5.
                    this.layoutArrShop[j].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, 3 * (FightingResultControll.shopPageIndex + 1) + j + 1);
                    continue;
                }
                if (FightingResultControll.shopPageIndex == 1)
                {
                    this.layoutArrShop[j].transform.gameObject.SetActive(false);
                    continue;
                }
                if (FightingResultControll.shopPageIndex == 2)
                {
                    // Rows hidden while on tab 1 have to be re-shown here, because the common code
                    // below never activates rows.
                    this.layoutArrShop[j].transform.gameObject.SetActive(true);
                }
            }
            this.layoutArrShop[j].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = string.Empty + FightingResultControll.shopName[3 * FightingResultControll.shopPageIndex + j];
            // Tab 2 items are bundles: the single-amount fields are hidden and the libao group
            // shows coins and gems together.
            if (FightingResultControll.shopPageIndex == 2)
            {
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                // Channel 6 reads the Esurfing amounts. For example, tab 2 row 0 (item 6) shows
                // 75000 coins and 50 gems instead of 100000 and 60.
                if (ControllOnclickEvent.channelId == 6)
                {
                    this.layoutArrShop[j].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopCoinEsurfing[3 * FightingResultControll.shopPageIndex + j];
                    this.layoutArrShop[j].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopGemEsurfing[3 * FightingResultControll.shopPageIndex + j];
                }
                else
                {
                    this.layoutArrShop[j].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopCoin[3 * FightingResultControll.shopPageIndex + j];
                    this.layoutArrShop[j].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopGem[3 * FightingResultControll.shopPageIndex + j];
                }
            }
            else
            {
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            // numValue holds gems on tab 0 and coins on the other tabs. On tab 2 it is hidden but
            // still written.
            if (FightingResultControll.shopPageIndex == 0)
            {
                if (ControllOnclickEvent.channelId == 6)
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopGemEsurfing[3 * FightingResultControll.shopPageIndex + j];
                }
                else
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopGem[3 * FightingResultControll.shopPageIndex + j];
                }
            }
            else
            {
                if (ControllOnclickEvent.channelId == 6)
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopCoinEsurfing[3 * FightingResultControll.shopPageIndex + j];
                }
                else
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "x" + FightingResultControll.shopCoin[3 * FightingResultControll.shopPageIndex + j];
                }
            }
            // Rows whose privilegeId is -1 hide the badge; otherwise the badge shows that sprite
            // id.
            if (FightingResultControll.privilegeId[3 * FightingResultControll.shopPageIndex + j] == -1)
            {
                this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
            else
            {
                this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, FightingResultControll.privilegeId[3 * FightingResultControll.shopPageIndex + j]);
            }
            // The icon sprite id is 3*(page+1)+j, so tab 0 uses ids 3-5, tab 1 uses 6-8 and tab 2
            // uses 9-11.
            this.layoutArrShop[j].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, 3 * (FightingResultControll.shopPageIndex + 1) + j);
            // On every channel the price label comes from shopPrice, found through the renamed buy
            // button.
            this.layoutArrShop[j].transform.Find(j + "/Text").GetComponent<tk2dTextMesh>().text = "￥" + FightingResultControll.shopPrice[3 * FightingResultControll.shopPageIndex + j];
        }
    }
    
    /// <summary>
    /// Fills the rows for channels 8 and 9 from ControllOnclickEvent's ATET tables. Channel 9 gets
    /// one fixed bundle row, and channel 8 gets six rows.
    /// </summary>
    private void initShopInfoATET()
    {
        if (ControllOnclickEvent.channelId == 9)
        {
            // The single channel-9 row shows fixed values that match what messgae credits for
            // channel 9: +40000 coins, +100 gems and 30 paid.
            this.layoutArrShop[0].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = "大型礼包";
            this.layoutArrShop[0].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, 10);
            this.layoutArrShop[0].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.layoutArrShop[0].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
            this.layoutArrShop[0].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
            this.layoutArrShop[0].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "+40000";
            this.layoutArrShop[0].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "+100";
            // Price label of row 0; shopInitInfo named the child "0".
            this.layoutArrShop[0].transform.Find("0/Text").GetComponent<tk2dTextMesh>().text = "￥30";
            this.layoutArrShop[0].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        }
        else
        {
            // Rows 0-2 show a gem amount, row 3 a coin amount, and rows 4-5 a bundle with both.
            // This needs six rows, which shopInitInfo creates for channel 8.
            for (int j = 0; j < 6; j++)
            {
                this.layoutArrShop[j].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = ControllOnclickEvent.shopNameATET[j];
                this.layoutArrShop[j].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, ControllOnclickEvent.shopImgIdATET[j]);
                if (j > 3)
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                    this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinATET[j];
                    this.layoutArrShop[j].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemATET[j];
                }
                else if (j == 3)
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                    // Row 3 switches numTitle to the coin title and reads shopCoinATET instead of
                    // the gem table.
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "绿豆:";
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinATET[j];
                }
                else
                {
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                    this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                    this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "黄豆:";
                    this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemATET[j];
                }
                this.layoutArrShop[j].transform.Find(j + "/Text").GetComponent<tk2dTextMesh>().text = "￥" + ControllOnclickEvent.shopPriceATET[j];
                this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
            }
        }
    }
    
    /// <summary>
    /// Fills five rows for channels 1 and 3. Rows 3-4 are bundles, row 1 shows a gem amount and
    /// rows 0 and 2 show a coin amount. No price label is written here.
    /// </summary>
    private void initShopInfoCM()
    {
        for (int j = 0; j < 5; j++)
        {
            // Channel 3 uses the shopMoFaName names and sprites "shopDM1" to "shopDM5"; channel 1
            // uses shopCaimanName and "shopCM1" to "shopCM5".
            if (ControllOnclickEvent.channelId == 3)
            {
                this.layoutArrShop[j].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = ControllOnclickEvent.shopMoFaName[j];
                this.layoutArrShop[j].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, "shopDM" + (j + 1));
            }
            else
            {
                this.layoutArrShop[j].transform.Find("shopName").GetComponent<tk2dTextMesh>().text = ControllOnclickEvent.shopCaimanName[j];
                this.layoutArrShop[j].transform.Find("shopImg").GetComponent<tk2dSprite>().SetSprite(this.shopImgData, "shopCM" + (j + 1));
            }
            if (j > 2)
            {
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("libao/moneyValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinCM[j];
                this.layoutArrShop[j].transform.Find("libao/zuanshiValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemCM[j];
            }
            else if (j == 1)
            {
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "赠送黄豆:";
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopGemCM[j];
            }
            else
            {
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().gameObject.SetActive(true);
                this.layoutArrShop[j].transform.Find("libao").GetComponent<tk2dSprite>().gameObject.SetActive(false);
                this.layoutArrShop[j].transform.Find("numTitle").GetComponent<tk2dTextMesh>().text = "赠送绿豆:";
                this.layoutArrShop[j].transform.Find("numValue").GetComponent<tk2dTextMesh>().text = "+" + ControllOnclickEvent.shopCoinCM[j];
            }
            this.layoutArrShop[j].transform.Find("privilegeImg").GetComponent<tk2dSprite>().gameObject.SetActive(false);
        }
    }
    
    /// <summary>
    /// Hides the cover and starts the slide down. eixtWindow acts on curWindow, so the shop must
    /// still be the current window.
    /// </summary>
    private void exitShopWindow()
    {
        this.playButtonAudio();
        this.shelterSprite.gameObject.SetActive(false);
        FightingResultControll.eixtWindow();
    }
    
    /// <summary>
    /// Shows the waiting toast, marks a fetch as pending and starts a 15-second timer. If the timer
    /// fires while netIsConnect is still true, exitNetWaiting shows the failure window.
    /// </summary>
    private void showNetWaiting()
    {
        this.playTipAudio();
        // The cover may already be on when this is reached from the retry button, so it is
        // switched on only if it is off.
        if (!this.shelterSprite.gameObject.activeSelf)
        {
            this.shelterSprite.gameObject.SetActive(true);
        }
        FightingResultControll.showScaleWindow(this.ToastWindow, FightingResultControll.ToastWindowIndex);
        this.ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = "正在获取挑战模式的相关资料,\n请保持网络的通畅...";
        // true means no usable data yet; only a successful parse clears it.
        this.netIsConnect = true;
        this.netUIIsClosed = false;
        base.Invoke("exitNetWaiting", 15f);
    }
    
    /// <summary>
    /// Single exit for the fetch, whether reached by the timer, an HTTP error, a short reply or a
    /// successful parse. It cancels the timer first so the timer cannot fire later.
    /// </summary>
    private void exitNetWaiting()
    {
        base.CancelInvoke("exitNetWaiting");
        // If the fetch is still flagged as pending, it failed or timed out: the flag is cleared
        // and the retry confirmation is shown.
        if (this.netIsConnect)
        {
            this.netIsConnect = false;
            FightingResultControll.curSecondConfirm = FightingResultControll.failedToConnection;
            this.showSecondConfirmWindow();
        }
        else
        {
            // Stops the success path from rebuilding and reopening the panel if it is reached
            // again.
            if (this.netUIIsClosed)
            {
                return;
            }
            this.netUIIsClosed = true;
            // exitScaleWindow sets the shrink flag, but showWindow below hides the toast at once
            // and switches Update to sliding the challenge panel.
            FightingResultControll.exitScaleWindow();
            this.shelterSprite.gameObject.SetActive(false);
            this.initChallengeInfo();
            this.shelterSprite.gameObject.SetActive(true);
            this.showWindow(this.challengeWindow, FightingResultControll.challengeWindowIndex);
        }
    }
    
    /// <summary>
    /// Writes the parsed strings into the challenge panel. challengeHeaderId must be an integer
    /// string, since it picks both the hero-info row (id*4, so id 2 reads row 8) and the hero
    /// sprite id.
    /// </summary>
    private void initChallengeInfo()
    {
        this.challengeWindow.transform.Find("heroName").GetComponent<tk2dTextMesh>().text = "本期队长：" + GameController.m_HeroInfo.Rows[int.Parse(this.challengeHeaderId) * 4]["Name"].ToString();
        this.challengeWindow.transform.Find("infoBg1/scoreNum").GetComponent<tk2dTextMesh>().text = this.challengeMaxScore;
        this.challengeWindow.transform.Find("infoBg1/roleName").GetComponent<tk2dTextMesh>().text = "玩家:" + this.challengeMaxScoreName;
        this.challengeWindow.transform.Find("day").GetComponent<tk2dTextMesh>().text = this.surplusDay;
        this.challengeWindow.transform.Find("hour").GetComponent<tk2dTextMesh>().text = this.surplusHour;
        this.challengeWindow.transform.Find("minute").GetComponent<tk2dTextMesh>().text = this.surplusMinutes;
        this.challengeWindow.transform.Find("second").GetComponent<tk2dTextMesh>().text = this.surplusSecond;
        this.challengeWindow.transform.Find("infobg2/curRank").GetComponent<tk2dTextMesh>().text = this.curRankId;
        this.challengeWindow.transform.Find("infobg2/historyRank").GetComponent<tk2dTextMesh>().text = this.historyMaxRankId;
        this.challengeWindow.transform.Find("infobg2/name").GetComponent<tk2dTextMesh>().text = "玩家姓名";
        // The player icon sprite is named role_<heroId>_<level>, for example role_2_3 for hero 2
        // at level 3.
        this.challengeWindow.transform.Find("infobg2/Sprite0/roleIcon").GetComponent<tk2dSprite>().SetSprite(this.roleIconspriteData, "role_" + GameController.m_HeroID + "_" + GameController.m_HeroLevel["HeroLevel" + GameController.m_HeroID].ToString());
        this.challengeWindow.transform.Find("hero").GetComponent<tk2dSprite>().SetSprite(this.roleSpriteDate, int.Parse(this.challengeHeaderId));
    }
    
    /// <summary>
    /// Switches the confirmation to the paid-entry prompt, starts the challenge panel's slide down
    /// and opens the prompt 0.5 s later. At that point showScaleWindow hides the panel wherever it
    /// has reached.
    /// </summary>
    private void intoChallengeGame()
    {
        FightingResultControll.curSecondConfirm = FightingResultControll.isPayMoneyChanllengeGame;
        FightingResultControll.eixtWindow();
        base.Invoke("showSecondConfirmWindow", 0.5f);
    }
    
    /// <summary>
    /// Close button of the challenge panel: hides the cover and slides the panel down.
    /// </summary>
    private void exitChallengeWindow()
    {
        this.playTipAudio();
        this.shelterSprite.gameObject.SetActive(false);
        FightingResultControll.eixtWindow();
    }
    
    /// <summary>
    /// Grows the confirmation box in and sets its text and button label from curSecondConfirm. It
    /// is also called through Invoke, so it takes no parameters.
    /// </summary>
    private void showSecondConfirmWindow()
    {
        if (!this.shelterSprite.gameObject.activeSelf)
        {
            this.shelterSprite.gameObject.SetActive(true);
        }
        FightingResultControll.showScaleWindow(this.SecondaryConfirmationWindow, FightingResultControll.SecondaryConfirWindowIndex);
        switch (FightingResultControll.curSecondConfirm)
        {
            case failedToConnection:
                this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "获取资料失败,请确认网络通畅后再试.";
                this.SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
                this.SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "重  试";
                break;
            case challengeGameNoMoney:
                this.SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
                // Channel 2 offers only a close button. Other channels label the button to buy,
                // and secondConfirmBtnOnclick opens the shop for them.
                if (ControllOnclickEvent.channelId == 2)
                {
                    this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "您的黄豆不足了,请明天再来挑战吧.";
                    this.SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "关  闭";
                }
                else
                {
                    this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "黄豆不够啦,购买后再来挑战吧!";
                    this.SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "购  买";
                }
                break;
            case isPayMoneyChanllengeGame:
                this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?";
                this.SecondaryConfirmationWindow.transform.Find("title").GetComponent<tk2dTextMesh>().text = string.Empty;
                this.SecondaryConfirmationWindow.transform.Find("btn/ButtonGraphic/Text").GetComponent<tk2dTextMesh>().text = "挑  战";
                break;
        }
    }
    
    /// <summary>
    /// Posts GameController.m_Imei as the form field Imei to the leader endpoint and handles the
    /// reply inside this call.
    /// </summary>
    private void getChallengeInfo()
    {
        string getUrl = "http://203.0.113.4:3001/tclmfindleader";
        WWWForm form = new WWWForm();
        form.AddField("Imei", GameController.m_Imei);
        WWW www = new WWW(getUrl, form);
        // Spins until the request completes, so the reply is parsed and exitNetWaiting has run
        // before this method returns.
        while (!www.isDone)
        {
        }
        // Any transport error goes straight to exitNetWaiting with netIsConnect still true, which
        // shows the retry confirmation.
        if (www.error != null)
        {
            UnityEngine.Debug.Log("error:::");
            this.exitNetWaiting();
        }
        else
        {
            UnityEngine.Debug.Log("getData:::" + www.text);
            this.parseChallengeInfo(www.text);
        }
    }
    
    /// <summary>
    /// Expects six '#'-separated fields: captain id, "name,score", "day,hour,minute,second",
    /// current rank, best rank and a free flag. For "2#abc,900#1,5,30,0#12#3#1" it stores captain
    /// 2, best score 900 by abc, 1 day 5 h 30 min 0 s left, current rank 12 and best rank 3.
    /// </summary>
    private void parseChallengeInfo(string str)
    {
        string[] strArr = Regex.Split(str, "#", RegexOptions.IgnoreCase);
        // Fewer than six fields counts as failure: netIsConnect is still true, so exitNetWaiting
        // shows the retry box.
        if (strArr.Length < 6)
        {
            this.exitNetWaiting();
            return;
        }
        this.challengeHeaderId = strArr[0];
        this.curRankId = strArr[3];
        this.historyMaxRankId = strArr[4];
        this.isFree = strArr[5];
        // The second field must contain a comma, and the third field must contain three commas.
        string[] maxScoreStr = Regex.Split(strArr[1], ",", RegexOptions.IgnoreCase);
        this.challengeMaxScoreName = maxScoreStr[0];
        this.challengeMaxScore = maxScoreStr[1];
        string[] leftTimeStr = Regex.Split(strArr[2], ",", RegexOptions.IgnoreCase);
        this.surplusDay = leftTimeStr[0];
        this.surplusHour = leftTimeStr[1];
        this.surplusMinutes = leftTimeStr[2];
        this.surplusSecond = leftTimeStr[3];
        // Clearing netIsConnect before calling exitNetWaiting is what selects its success branch.
        this.netIsConnect = false;
        this.exitNetWaiting();
    }
    
    /// <summary>
    /// Hides the current window, makes window the current one, puts it at its off-screen start y
    /// and sets upWindow so Update slides it in. The start y values (-58, -73, -70, -58) are the
    /// same as the hide positions used by the slide down in Update.
    /// </summary>
    private void showWindow(tk2dSprite window, int index)
    {
        if (FightingResultControll.curWindow != null)
        {
            FightingResultControll.curWindow.gameObject.SetActive(false);
        }
        FightingResultControll.curWindow = window;
        FightingResultControll.curWindowIndex = index;
        // Every slide up starts at speed 10, which the deceleration in Update depends on.
        FightingResultControll.windowSpeed = 10f;
        FightingResultControll.upWindow = true;
        FightingResultControll.downWindow = false;
        FightingResultControll.scaleBig = false;
        FightingResultControll.scaleSmall = false;
        switch (index)
        {
            case ToastWindowIndex:
                FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -58f, FightingResultControll.curWindow.transform.position.z);
                break;
            case challengeWindowIndex:
                FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -73f, FightingResultControll.curWindow.transform.position.z);
                break;
            case shopWindowIndex:
                FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -70f, FightingResultControll.curWindow.transform.position.z);
                break;
            case SecondaryConfirWindowIndex:
                FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -58f, FightingResultControll.curWindow.transform.position.z);
                break;
        }
        FightingResultControll.curWindow.gameObject.SetActive(true);
    }
    
    /// <summary>
    /// Starts the slide down of curWindow. windowSpeed is not reset, so the fall starts from the
    /// speed the slide up ended at and grows by one each frame.
    /// </summary>
    public static void eixtWindow()
    {
        FightingResultControll.downWindow = true;
        FightingResultControll.upWindow = false;
        FightingResultControll.scaleBig = false;
        FightingResultControll.scaleSmall = false;
    }
    
    /// <summary>
    /// Hides the current window, then shows window at 0.75 scale and sets scaleBig. Update then
    /// grows it to 1 in steps of 0.02, which takes thirteen frames because 0.25/0.02 is 12.5.
    /// </summary>
    public static void showScaleWindow(tk2dSprite window, int index)
    {
        if (FightingResultControll.curWindow != null)
        {
            FightingResultControll.curWindow.gameObject.SetActive(false);
        }
        FightingResultControll.scaleBig = true;
        FightingResultControll.upWindow = false;
        FightingResultControll.downWindow = false;
        FightingResultControll.scaleSmall = false;
        FightingResultControll.curWindow = window;
        FightingResultControll.curWindowIndex = index;
        FightingResultControll.scaleNum = 0.75f;
        FightingResultControll.curWindow.transform.localScale = new Vector3(FightingResultControll.scaleNum, FightingResultControll.scaleNum, 1f);
        FightingResultControll.curWindow.gameObject.SetActive(true);
        UnityEngine.Debug.Log("showScaleWindow....................");
    }
    
    /// <summary>
    /// Sets scaleSmall so Update shrinks curWindow back to 0.75 and then hides it.
    /// </summary>
    public static void exitScaleWindow()
    {
        FightingResultControll.scaleSmall = true;
        FightingResultControll.upWindow = false;
        FightingResultControll.downWindow = false;
        FightingResultControll.scaleBig = false;
        // Runs only when curWindowIndex is 4; the window index constants in this class go from 0
        // to 3.
        if (FightingResultControll.curWindowIndex == 4)
        {
            FightingResultControll.curWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().wordWrapWidth = 422;
            FightingResultControll.curWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().transform.localScale = new Vector3(1.5f, 1.5f, 1f);
        }
    }
    
    /// <summary>
    /// Runs at most one animation per frame, checking upWindow, downWindow, scaleBig and scaleSmall
    /// in that order. Each branch moves or scales the shared curWindow and clears its flag when the
    /// target is reached.
    /// </summary>
    void Update()
    {
        if (FightingResultControll.upWindow)
        {
            // The slide up slows down: speed drops by one each frame, and a 0 is bumped back to 1,
            // so the window always arrives.
            FightingResultControll.windowSpeed--;
            if (FightingResultControll.windowSpeed == 0f)
            {
                FightingResultControll.windowSpeed = 1f;
            }
            FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, FightingResultControll.curWindow.transform.position.y + FightingResultControll.windowSpeed, FightingResultControll.curWindow.transform.position.z);
            switch (FightingResultControll.curWindowIndex)
            {
                case ToastWindowIndex:
                    // While the window is still far below the rest point, the +1 cancels the
                    // decrement and keeps the speed steady. Toast from -58 at speed 10: it reaches
                    // -49 and is bumped back to 10, then passes -40, -32, -25, -19, -14, -10, -7,
                    // -5 and -4, then moves in steps of 1 up to 0, where it snaps and stops.
                    if (FightingResultControll.curWindow.transform.position.y < -40f)
                    {
                        FightingResultControll.windowSpeed += 1f;
                    }
                    if (FightingResultControll.curWindow.transform.position.y >= 0f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, 0f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.upWindow = false;
                    }
                    break;
                case challengeWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y < -43f)
                    {
                        FightingResultControll.windowSpeed += 1f;
                    }
                    // The challenge panel rests at -3 instead of 0.
                    if (FightingResultControll.curWindow.transform.position.y >= -3f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -3f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.upWindow = false;
                    }
                    break;
                case shopWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y < -40f)
                    {
                        FightingResultControll.windowSpeed += 1f;
                    }
                    if (FightingResultControll.curWindow.transform.position.y >= 0f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, 0f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.upWindow = false;
                    }
                    break;
                case SecondaryConfirWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y < -40f)
                    {
                        FightingResultControll.windowSpeed += 1f;
                    }
                    if (FightingResultControll.curWindow.transform.position.y >= 0f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, 0f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.upWindow = false;
                    }
                    break;
            }
        }
        else if (FightingResultControll.downWindow)
        {
            // The slide down speeds up by one each frame until the window passes its start y,
            // where it is clamped to that y.
            FightingResultControll.windowSpeed++;
            FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, FightingResultControll.curWindow.transform.position.y - FightingResultControll.windowSpeed, FightingResultControll.curWindow.transform.position.z);
            switch (FightingResultControll.curWindowIndex)
            {
                case ToastWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y <= -58f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -58f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.downWindow = false;
                        FightingResultControll.curWindow.gameObject.SetActive(false);
                    }
                    break;
                case challengeWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y <= -73f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -73f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.downWindow = false;
                        FightingResultControll.curWindow.gameObject.SetActive(false);
                    }
                    break;
                case shopWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y <= -70f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -70f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.downWindow = false;
                        FightingResultControll.curWindow.gameObject.SetActive(false);
                    }
                    break;
                case SecondaryConfirWindowIndex:
                    if (FightingResultControll.curWindow.transform.position.y <= -58f)
                    {
                        FightingResultControll.curWindow.transform.position = new Vector3(FightingResultControll.curWindow.transform.position.x, -58f, FightingResultControll.curWindow.transform.position.z);
                        FightingResultControll.downWindow = false;
                    }
                    break;
            }
        }
        else if (FightingResultControll.scaleBig)
        {
            // Grow step, clamped at full size.
            FightingResultControll.scaleNum += 0.02f;
            if (FightingResultControll.scaleNum >= 1f)
            {
                FightingResultControll.scaleNum = 1f;
                FightingResultControll.scaleBig = false;
            }
            FightingResultControll.curWindow.transform.localScale = new Vector3(FightingResultControll.scaleNum, FightingResultControll.scaleNum, 1f);
        }
        else if (FightingResultControll.scaleSmall)
        {
            // Shrink step. The window is hidden at 0.75, the same size showScaleWindow starts
            // from.
            FightingResultControll.scaleNum -= 0.02f;
            if (FightingResultControll.scaleNum <= 0.75f)
            {
                FightingResultControll.scaleNum = 0.75f;
                FightingResultControll.scaleSmall = false;
                FightingResultControll.curWindow.gameObject.SetActive(false);
            }
            FightingResultControll.curWindow.transform.localScale = new Vector3(FightingResultControll.scaleNum, FightingResultControll.scaleNum, 1f);
        }
    }
    
    /// <summary>
    /// Single button handler for the confirmation box; what it does depends on curSecondConfirm.
    /// </summary>
    private void secondConfirmBtnOnclick()
    {
        this.playButtonAudio();
        switch (FightingResultControll.curSecondConfirm)
        {
            // Runs the same waiting-toast and fetch sequence again, as againGameOnclick does.
            case failedToConnection:
                this.showNetWaiting();
                this.getChallengeInfo();
                break;
            case challengeGameNoMoney:
                if (ControllOnclickEvent.channelId == 2)
                {
                    this.secondConfirmExit();
                }
                else
                {
                    // Opens the shop after 0.4 s, and its showWindow hides the confirmation box at
                    // once.
                    base.Invoke("showShopWindow", 0.4f);
                }
                break;
            case isPayMoneyChanllengeGame:
                // With no gems left, the box is closed and reopened 0.5 s later as the no-money
                // prompt.
                if (GameController.m_GemNum <= 0)
                {
                    FightingResultControll.curSecondConfirm = FightingResultControll.challengeGameNoMoney;
                    this.secondConfirmExit();
                    base.Invoke("showSecondConfirmWindow", 0.5f);
                }
                else
                {
                    // Spends one gem as the entry fee, sets the challenge captain as the hero and
                    // reloads the game scene. curWindow is cleared because it is static.
                    GameController.m_GemNum--;
                    GameController.m_HeroID = this.challengeHeaderId;
                    this.secondConfirmExit();
                    FightingResultControll.curWindow = null;
                    Application.LoadLevel("Demo");
                }
                break;
            case shopBuyWindow:
                // Channel 7 takes two presses. While ControllOnclickEvent.needShowConfir is set,
                // the first press only rewrites the box with the item name and price, using the
                // same +1 item offset as tab 0 in initShowInfoMM, and then clears the flag.
                if (ControllOnclickEvent.channelId == 7 && ControllOnclickEvent.needShowConfir)
                {
                    if (FightingResultControll.shopPageIndex == 0)
                    {
                        this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "购买" + FightingResultControll.shopName[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex + 1] + "需要花费" + FightingResultControll.shopPrice[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex + 1] + "人民币,由中国电信代收,不含通信费,客服电话:4000000000.";
                    }
                    else
                    {
                        this.SecondaryConfirmationWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = "购买" + FightingResultControll.shopName[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex] + "需要花费" + FightingResultControll.shopPrice[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex] + "人民币,由中国电信代收,不含通信费,客服电话:4000000000.";
                    }
                    ControllOnclickEvent.needShowConfir = false;
                }
                else
                {
                    // Other channels close the box and pass the purchase to
                    // ControllOnclickEvent.jo's buy as "<index>#2". Channels 8 and 9 send the row
                    // index alone, while the rest send shopPageIndex*3 + row, so tab 2 row 1 sends
                    // "7#2".
                    FightingResultControll.exitScaleWindow();
                    this.shelterSprite.gameObject.SetActive(false);
                    UnityEngine.Debug.Log("shopBuyOnclick.onclickIndex:" + shopBuyOnclick.onclickIndex);
                    if (ControllOnclickEvent.channelId == 8 || ControllOnclickEvent.channelId == 9)
                    {
                        ControllOnclickEvent.jo.Call("buy", new object[]
                        {
                            shopBuyOnclick.onclickIndex + "#2"
                        });
                    }
                    else
                    {
                        ControllOnclickEvent.jo.Call("buy", new object[]
                        {
                            FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex + "#2"
                        });
                    }
                }
                break;
        }
    }
    
    /// <summary>
    /// Plays the click, shrinks the current scale window and removes the cover.
    /// </summary>
    private void secondConfirmExit()
    {
        this.playButtonAudio();
        FightingResultControll.exitScaleWindow();
        this.shelterSprite.gameObject.SetActive(false);
    }
    
    /// <summary>
    /// Shows the failure text as a toast; once it closes, showBeforWindow slides the shop window
    /// back in with beforeWindowIndex.
    /// </summary>
    private void messgaeFail(string str)
    {
        this.showToast(str, this.shopWindow, 0.4f);
    }
    
    /// <summary>
    /// Credits a completed purchase: adds the item's gems and coins to GameController and its price
    /// to m_Pay, using the current channel's tables, then shows the message as a toast and brings
    /// the shop back. Example: channel 0, tab 2, row 1 is item 7, so +80 gems and +120000 coins.
    /// </summary>
    private void messgae(string str)
    {
        if (ControllOnclickEvent.channelId == 0 || ControllOnclickEvent.channelId == 4 || ControllOnclickEvent.channelId == 5)
        {
            GameController.m_GemNum += FightingResultControll.shopGem[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += FightingResultControll.shopCoin[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            // The price is stored as a string in ControllOnclickEvent.shopPrice and parsed as a
            // float here.
            GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex]);
        }
        else if (ControllOnclickEvent.channelId == 1 || ControllOnclickEvent.channelId == 3)
        {
            GameController.m_GemNum += ControllOnclickEvent.shopGemCM[shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += ControllOnclickEvent.shopCoinCM[shopBuyOnclick.onclickIndex];
            GameController.m_Pay += ControllOnclickEvent.shopPriceCM[fightingShopBuy.onclickIndex];
        }
        else if (ControllOnclickEvent.channelId == 8)
        {
            GameController.m_GemNum += ControllOnclickEvent.shopGemATET[shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += ControllOnclickEvent.shopCoinATET[shopBuyOnclick.onclickIndex];
            GameController.m_Pay += ControllOnclickEvent.shopPriceATET[fightingShopBuy.onclickIndex];
        }
        else if (ControllOnclickEvent.channelId == 9)
        {
            // Fixed amounts for channel 9, matching the single row shown by initShopInfoATET.
            GameController.m_GemNum += 100;
            GameController.m_CoinNum += 40000;
            GameController.m_Pay += 30f;
        }
        else if (ControllOnclickEvent.channelId == 6)
        {
            GameController.m_GemNum += FightingResultControll.shopGemEsurfing[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            GameController.m_CoinNum += FightingResultControll.shopCoinEsurfing[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
            GameController.m_Pay += ControllOnclickEvent.shopPriceEsurfing[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex];
        }
        else if (ControllOnclickEvent.channelId == 7)
        {
            // Channel 7 on tab 0 applies the same +1 offset as the display, so row 0 credits item
            // 1 (22 gems).
            if (FightingResultControll.shopPageIndex == 0)
            {
                GameController.m_GemNum += FightingResultControll.shopGem[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex + 1];
                GameController.m_CoinNum += FightingResultControll.shopCoin[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex + 1];
                GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex + 1]);
            }
            else
            {
                GameController.m_GemNum += FightingResultControll.shopGem[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
                GameController.m_CoinNum += FightingResultControll.shopCoin[FightingResultControll.shopPageIndex * 3 + shopBuyOnclick.onclickIndex];
                GameController.m_Pay += float.Parse(ControllOnclickEvent.shopPrice[3 * FightingResultControll.shopPageIndex + shopBuyOnclick.onclickIndex]);
            }
        }
        // Marks the shop as the window to restore once the toast closes.
        this.beforeWindowIndex = FightingResultControll.shopWindowIndex;
        this.showToast(str, this.shopWindow, 0.4f);
    }
    
    /// <summary>
    /// Invoked 3 s after showToast: shrinks the toast, and half a second later brings the previous
    /// window back.
    /// </summary>
    private void closeToastWindow()
    {
        FightingResultControll.exitScaleWindow();
        base.Invoke("showBeforWindow", 0.5f);
    }
    
    /// <summary>
    /// Slides the remembered window back in and forgets it.
    /// </summary>
    private void showBeforWindow()
    {
        this.showWindow(this.curShowBeforeWindow, this.beforeWindowIndex);
        this.curShowBeforeWindow = null;
    }
    
    /// <summary>
    /// Sets the toast text and remembers window, then schedules the toast to grow in after time
    /// seconds and to close 3 s after this call. Both delays count from now, so time must stay
    /// below 3. The shop stays visible until the toast replaces it.
    /// </summary>
    private void showToast(string str, tk2dSprite window, float time)
    {
        this.playTipAudio();
        if (!this.shelterSprite.gameObject.activeSelf)
        {
            this.shelterSprite.gameObject.SetActive(true);
        }
        this.ToastWindow.transform.Find("TextMesh").GetComponent<tk2dTextMesh>().text = str;
        this.curShowBeforeWindow = window;
        base.Invoke("showToastWindow", time);
        base.Invoke("closeToastWindow", 3f);
    }
    
    /// <summary>
    /// Parameterless wrapper so that showScaleWindow can be scheduled by Invoke.
    /// </summary>
    private void showToastWindow()
    {
        FightingResultControll.showScaleWindow(this.ToastWindow, FightingResultControll.ToastWindowIndex);
    }
}
