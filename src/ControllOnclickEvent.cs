/*
 * Handles the menu scene's button clicks for the help pager, the settings window, the recharge
 * prompt and the hero or tool detail button, which either starts a billing request or opens a
 * confirmation window. Shared state lives in static fields. curSecondConfirm picks the kind of
 * confirmation, curIndex holds the help page and indexMsg holds the billing code. Settings
 * handlers read and write GameController.musicVolume, effectVolume and IsShowKeyButton. Only music
 * changes are pushed to Loading.source.volume. Billing outcomes arrive as a '|'-separated string
 * in OnBillingResult, which can close the billing UI.
 */
using UnityEngine;
using System;

public partial class ControllOnclickEvent : MonoBehaviour
{
    /// <summary>
    /// Holds one of the confirmation-kind constants below. Handlers set it just before calling or
    /// delayed-invoking showSecondConfirmWindow. Being static, it keeps its last value across
    /// instances and between clicks.
    /// </summary>
    public static int curSecondConfirm = 0;

    /// <summary>
    /// Confirmation-kind values 0 to 12, assigned to curSecondConfirm. They are a separate
    /// numbering from the window indexes further down, which also start at 0, so the two sets must
    /// not be mixed.
    /// </summary>
    public const int roleShengjinWindow = 0;

    public const int toolsShengjiWindow = 1;

    public const int roleUnlockWindow = 2;

    public const int toolsUnlockWindow = 3;

    public const int shopBuyWindow = 4;

    public const int roleGemShengjiWindow = 5;

    public const int upNoMoneyWindow = 6;

    public const int failedToConnection = 7;

    public const int heroIsLock = 8;

    public const int challengeGameNoMoney = 9;

    public const int isPayMoneyChanllengeGame = 10;

    public const int updateApk = 11;

    public const int mobileNoMoney = 12;

    /// <summary>
    /// Window indexes 0 to 14, passed alongside the window sprite to showScaleWindow and
    /// showWindow.
    /// </summary>
    public const int setWindowIndex = 0;

    public const int aboutWindowIndex = 1;

    public const int helpWindowIndex = 2;

    public const int msgWindowIndex = 3;

    public const int shopWindowIndex = 4;

    public const int creadRoleWindowIndex = 5;

    public const int SecondaryConfirWindowIndex = 6;

    public const int heroInfoWindowIndex = 7;

    public const int rankTaskChengjiuWindowIndex = 8;

    public const int taskTiaoguoWindowIndex = 9;

    public const int ToastWindowIndex = 10;

    public const int unlockWindowIndex = 11;

    public const int windowWinIndex = 12;

    public const int rankWindowIndex = 13;

    public const int challengeWindowIndex = 14;

    /// <summary>
    /// Current help page, kept in 0 to helpIcon.Length - 1 by the left and right handlers.
    /// showHelpWindow does not reset it, so the help window reopens on the last page viewed.
    /// </summary>
    private static int curIndex = 0;

    public tk2dSpriteCollectionData helpspriteData;

    public tk2dSpriteCollectionData roleIconspriteData;

    public tk2dSpriteCollectionData starSpriteData;

    public tk2dSpriteCollectionData moneySpriteDate;

    public tk2dSprite shelterSprite;

    public tk2dSprite rechargeWindow;

    public tk2dSprite setWindow;

    public tk2dSprite heroInfoWindow;

    public tk2dSprite rankTaskChengjiuWindow;

    public tk2dSprite rankWindow;

    public tk2dUILayout chengjiuListItem;

    public tk2dSpriteCollectionData chengjiuIconLvImgData;

    public tk2dSpriteCollectionData medalData;

    public tk2dSprite msgWindow;

    public tk2dSprite shopWindow;

    public tk2dSprite helpWindow;

    /// <summary>
    /// Billing code passed to DoBilling. The branches in ShowheroInfoWindow overwrite it only when
    /// a name or price matches. Otherwise it keeps whatever code was set before.
    /// </summary>
    public static string indexMsg = string.Empty;

    public tk2dSpriteCollectionData roleSpriteDate;

    public tk2dSprite MainUI;

    public tk2dSprite roleMainUI;

    public tk2dSprite ToastWindow;

    public tk2dSprite aboutWindow;

    public tk2dSprite taskTiaoguoWindow;

    public static GameObject loadingWidow;

    public tk2dSprite menuWindow;

    public tk2dSprite unlockWindow;

    public tk2dSprite taskLoadingWindow;

    public tk2dSprite SecondaryConfirmationWindow;

    public tk2dSprite challengeWindow;

    public tk2dSpriteCollectionData taskLvImg;

    public tk2dSpriteCollectionData sliderData;

    public tk2dSprite creadRoleWindow;

    public tk2dSpriteCollectionData taskIconData;

    public static AndroidJavaClass jc;

    public static AndroidJavaObject jo;

    private bool netIsConnect;

    private bool netUIIsClosed;

    public static bool isRoleUIShop;

    public static bool needShowConfir;

    public static tk2dUILayout[] layoutArrChengJiu;

    public tk2dUILayout[] layoutArrRank;

    public tk2dUILayout rankListItem;

    private int rankTime;

    private int rankType;

    private bool isHaveAddListItemChengjiu = true;

    private bool isHaveAddListItemRank = true;

    public string mobileNoMoneyInfo = string.Empty;

    public string noMoneyTipStr = string.Empty;

    /// <summary>
    /// One page-indicator sprite per help page. Its Length drives the page wrap-around, so it must
    /// not exceed the length of helpInfo (eight), and helpspriteData must hold images at ids 2 to 2
    /// + Length - 1.
    /// </summary>
    public tk2dSprite[] helpIcon = new tk2dSprite[8];

    /// <summary>
    /// Page texts indexed by curIndex, in the same order as the help images. Adding a page means
    /// adding a text here, an indicator in helpIcon and an image sprite id.
    /// </summary>
    private string[] helpInfo = new string[] { "手指在屏幕上划动,队伍就会跟着转弯.", "怪物靠近时,英雄们会自动攻击他!", "有落单的英雄出现,立即靠近,拉他入伙!", "会利用道具的英雄才是好英雄.", "力量不断涌入,你的英雄更加强大了!", "工欲善其事,必先利其器.", "想要得到高分,当然要先完成各种任务.", "勇敢的少年,快和贪吃英雄们一起创造奇迹吧!" };

    private static bool upWindow;

    private static bool downWindow;

    private static bool scaleBig;

    private static bool scaleSmall;

    private static bool fadeOn;

    private static bool fadeOff;

    public static int curWindowIndex;

    public static tk2dSprite curWindow;

    public tk2dUIScrollableArea roleIconScrollableArea;

    public tk2dSprite roleSprite;

    public tk2dSprite toolsImgSprite;

    public tk2dTextMesh toolsInfoTextMesh;

    public tk2dUIToggleControl CheckboxRole;

    public tk2dSprite CheckBoxBarrier;

    public tk2dTextMesh toolsNameTextMesh;

    public tk2dSpriteCollectionData spriteDate;

    public tk2dSpriteCollectionData roleShowDate;

    public tk2dSpriteCollectionData ToolsSpriteDate;

    public tk2dSpriteCollectionData starSpriteDate;

    public tk2dTextMesh tools_up_money;

    public tk2dSprite starImg1;

    public tk2dSprite starImg2;

    public tk2dSprite starImg3;

    public tk2dSprite enableOnclickShengjiBtn;

    public tk2dTextMesh moneyNum;

    public tk2dTextMesh zuanshiNum;

    public tk2dSpriteAnimator toolsUp_bottom_Anim;

    public tk2dSpriteAnimator toolsUp_up_Anim;

    /// <summary>
    /// Filled in Start from menuWindow's own color, before anything in the shown code changes it.
    /// </summary>
    private UnityEngine.Color menuWindowColor;

    /// <summary>
    /// Filled in Start from the text mesh on menuWindow's "aboutBtn" child.
    /// </summary>
    private UnityEngine.Color menuTextColor;

    private tk2dUILayout[] layoutArr;

    public tk2dUILayout shopListItem;

    public static int shopPageIndex;

    private bool isHaveAddListItemShop;

    public tk2dUILayout[] layoutArrShop;

    public tk2dSpriteCollectionData shopImgData;

    private tk2dSprite task1ListItem;

    private tk2dSprite task2ListItem;

    private tk2dSprite task3ListItem;

    private float loadingInfoDiaphaneity;

    private int taskTiaoguoBtnIndex;

    /// <summary>
    /// Sprite names listed by position. Several names repeat (for example "xcq", "zd" and "Score"),
    /// so entries are told apart by index, not by name.
    /// </summary>
    private string[] taskIconName = new string[] { "cmzs_down_04", "money", "dxq", "suo", "taskIcon", "taskIcon10", "Score", "zuanshi", "xlb", "xcq", "zz_left_03", "zd", "zhao2", "taskIcon600", "door1", "coins2", "door2", "bing", "dlw", "sj", "door5", "lbx", "qtz_0_down_02", "door3", "xcq", "zz_left_03", "hlw_0_down_02", "Score", "zd", "sb_0_down_02" };

    private float taskStep = 1.3f;

    private bool moveTask2 = true;

    private bool moveTask3 = true;

    private int showTitleIndex = 1;

    private float diaphaneityStep = 0.02f;

    private string titleStr = "本局任务提示";

    private tk2dSprite curShowBeforeWindow;

    private int beforeWindowIndex;

    /// <summary>
    /// Item names for the nine-entry shop tables. shopCoin, shopGem, shopPrice, privilegeId and the
    /// Esurfing arrays also have nine entries and are read at the same position.
    /// </summary>
    public static string[] shopName = new string[] { "小量黄豆", "中量黄豆", "大量黄豆", "小量绿豆", "中量绿豆", "大量绿豆", "小型礼包", "中型礼包", "大型礼包" };

    /// <summary>
    /// Five names that pair by position with shopMoFaName and the CM coin, gem and price arrays.
    /// </summary>
    public static string[] shopCaimanName = new string[] { "联盟彩漫", "回忆彩漫", "挑战彩漫", "召唤彩漫", "永恒彩漫" };

    /// <summary>
    /// Six-entry parallel table. For example, index 3 reads name 中量绿豆, image id 7, 22000 coins, 0
    /// gems and price 6 from the ATET arrays. Any new item must be added to all five ATET arrays at
    /// the same position.
    /// </summary>
    public static string[] shopNameATET = new string[] { "小量黄豆", "中量黄豆", "大量黄豆", "中量绿豆", "小型礼包", "中型礼包" };

    public static int[] shopImgIdATET = new int[] { 3, 4, 5, 7, 9, 10 };

    public static int[] shopCoinATET = new int[] { 0, 0, 0, 22000, 10000, 20000 };

    public static int[] shopGemATET = new int[] { 10, 30, 70, 0, 22, 40 };

    public static int[] shopPriceATET = new int[] { 2, 5, 10, 6, 4, 8 };

    public static string[] shopMoFaName = new string[] { "购买联盟魔法", "购买回忆魔法", "购买挑战魔法", "购买召唤魔法", "购买永恒魔法" };

    /// <summary>
    /// Compared with 2 in ShowheroInfoWindow. Only at that value can a negative price column route
    /// the click to CmBillingAndroid instead of the in-game confirmation.
    /// </summary>
    public static int channelId = 2;

    /// <summary>
    /// Coin amount per nine-entry shop item. The first three entries give no coins, and shopGem
    /// supplies their gems instead.
    /// </summary>
    public static int[] shopCoin = new int[] { 0, 0, 0, 10000, 22000, 50000, 100000, 120000, 150000 };

    public static int[] shopCoinEsurfing = new int[] { 0, 0, 0, 50000, 66000, 100000, 75000, 200000, 400000 };

    public static int[] shopPriceEsurfing = new int[] { 1, 2, 4, 5, 6, 8, 10, 15, 20 };

    public static int[] shopGemEsurfing = new int[] { 10, 22, 50, 0, 0, 0, 50, 120, 240 };

    public static int[] shopGem = new int[] { 10, 22, 50, 0, 0, 0, 60, 80, 100 };

    public static int[] shopCoinCM = new int[] { 20000, 0, 50000, 100000, 120000 };

    public static int[] shopGemCM = new int[] { 0, 50, 0, 50, 60 };

    public static int[] shopPriceCM = new int[] { 2, 2, 4, 5, 6 };

    /// <summary>
    /// Prices are kept as strings, unlike the integer price arrays of the other tables. They line
    /// up by index with shopName.
    /// </summary>
    public static string[] shopPrice = new string[] { "0.1", "2", "4", "1", "2", "4", "6", "8", "10" };

    /// <summary>
    /// Per-item value read at the same index as shopName. Entries of -1 sit at positions 0 and 3.
    /// </summary>
    public static int[] privilegeId = new int[] { -1, 0, 1, -1, 0, 1, 0, 1, 2 };

    private float roleUpDownStep = 0.14f;

    private bool isRoleUp = true;

    private float RoleUpDownDistance;

    /// <summary>
    /// Filled in Start with roleSprite's world Y position at scene start.
    /// </summary>
    private float roleSpriteY;

    private string updateUrl;

    private static float windowSpeed = 10f;

    public static float scaleNum = 0f;

    public static float fadeNum = 0f;
    private ControllOnclickEvent.rankBean myRankInfo;
    private ControllOnclickEvent.rankBean[] rankInfo;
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
    /// Runs once when the component starts. A user whose isNewUser flag is "0" gets the create-role
    /// window behind the shelter overlay. Any other value triggers verUpdate instead. After that
    /// branch, Start caches the menu colors and roleSprite's starting height.
    /// </summary>
    private void Start()
    {
        isRoleUIShop = true;
        if (GameController.isNewUser.Equals("0"))
        {
            creadRoleWindow.gameObject.SetActive(true);
            shelterSprite.gameObject.SetActive(true);
        }
        else
        {
            verUpdate();
        }
        menuWindowColor = menuWindow.color;
        // Transform.Find returns null when the child is missing, so menuWindow must have a child
        // named "aboutBtn" with a tk2dTextMesh, or Start throws here.
        menuTextColor = menuWindow.transform.Find("aboutBtn").GetComponent<tk2dTextMesh>().color;
        roleSpriteY = roleSprite.transform.position.y;
    }

    /// <summary>
    /// Steps the help page back by one and wraps from the first page to the last. With eight icons,
    /// curIndex 0 becomes 7.
    /// </summary>
    public void helpOnClickEventLeft()
    {
        playButtonAudio();
        if (curIndex > 0)
        {
            curIndex--;
        }
        else
        {
            curIndex = helpIcon.Length - 1;
        }
        helpWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = helpInfo[curIndex];
        // Help images start at sprite id 2 in helpspriteData, so page 7 shows sprite 9.
        helpWindow.transform.Find("helpImg").GetComponent<tk2dSprite>().SetSprite(helpspriteData, 2 + curIndex);
        // Redraws every indicator: sprite 1 for the current page and sprite 0 for all others.
        // Exactly one dot is highlighted.
        for (int i = 0; i < helpIcon.Length; i++)
        {
            if (i == curIndex)
            {
                helpIcon[i].SetSprite(helpspriteData, 1);
            }
            else
            {
                helpIcon[i].SetSprite(helpspriteData, 0);
            }
        }
    }

    /// <summary>
    /// Mirror of helpOnClickEventLeft that steps forward. On the last page, curIndex 7 wraps to 0.
    /// </summary>
    public void helpOnClickEventRigth()
    {
        playButtonAudio();
        if (curIndex < helpIcon.Length - 1)
        {
            curIndex++;
        }
        else
        {
            curIndex = 0;
        }
        helpWindow.transform.Find("Info").GetComponent<tk2dTextMesh>().text = helpInfo[curIndex];
        helpWindow.transform.Find("helpImg").GetComponent<tk2dSprite>().SetSprite(helpspriteData, 2 + curIndex);
        for (int i = 0; i < helpIcon.Length; i++)
        {
            if (i == curIndex)
            {
                helpIcon[i].SetSprite(helpspriteData, 1);
            }
            else
            {
                helpIcon[i].SetSprite(helpspriteData, 0);
            }
        }
    }

    public void showHelpWindow()
    {
        playButtonAudio();
        // The shelter overlay is switched on before the window is shown, and eixtHelpWindow
        // switches it off again.
        shelterSprite.gameObject.SetActive(true);
        showScaleWindow(helpWindow, ControllOnclickEvent.helpWindowIndex);
    }

    public void eixtHelpWindow()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        exitScaleWindow();
    }

    /// <summary>
    /// Sets curSecondConfirm before closing the current window. showSecondConfirmWindow then runs
    /// 0.5 seconds later through MonoBehaviour.Invoke.
    /// </summary>
    private void roleShengjiBtnOnclick()
    {
        playButtonAudio();
        curSecondConfirm = roleShengjinWindow;
        eixtWindow();
        // Invoke finds the method by its name string, so renaming showSecondConfirmWindow breaks
        // this call without any compile error.
        base.Invoke("showSecondConfirmWindow", 0.5f);
    }

    /// <summary>
    /// Unlike its neighbours, this handler plays no button sound itself and hands off directly to
    /// roleSuoOnclick.
    /// </summary>
    private void roleUnlockOnclickEvent()
    {
        roleSuoOnclick();
    }

    private void roleGemShengjiOnclickEvent()
    {
        playButtonAudio();
        curSecondConfirm = roleGemShengjiWindow;
        eixtWindow();
        base.Invoke("showSecondConfirmWindow", 0.5f);
    }

    private void showRechargeWindowBtn()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        // The recharge window is toggled with SetActive directly, without the scale animation used
        // for the help and settings windows. Its text is a fixed prompt.
        rechargeWindow.gameObject.SetActive(true);
        rechargeWindow.transform.Find("rechargeInfo").GetComponent<tk2dTextMesh>().text = "充值1000000绿豆?";
    }

    private void rechargeWindowExitBtn()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        rechargeWindow.gameObject.SetActive(false);
    }

    /// <summary>
    /// Brings the settings controls in line with GameController before the user touches them. A
    /// checked audio checkbox means muted. A volume of exactly 0 sets the checkbox, the slider at 0
    /// and the sprites with a "1" suffix. Any other volume leaves the checkbox clear, puts the
    /// slider at that volume and uses the plain sprites.
    /// </summary>
    private void showSetWindowBtn()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(true);
        showScaleWindow(setWindow, ControllOnclickEvent.setWindowIndex);
        if (GameController.musicVolume == 0f)
        {
            // The WithoutEvent setter moves the slider without going through the scroll event, so
            // opening the window does not run the drag handlers.
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        else
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(GameController.musicVolume);
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        if (GameController.effectVolume == 0f)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        else
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(GameController.effectVolume);
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        // Only the exact string "0" leaves the key-button checkbox clear. Any other stored value
        // shows it as checked.
        if (GameController.IsShowKeyButton == "0")
        {
            setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
        }
        else
        {
            setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
        }
    }

    /// <summary>
    /// Copies the checkbox state back into GameController.IsShowKeyButton as "1" or "0". This
    /// matches the read in showSetWindowBtn.
    /// </summary>
    private void keyButtonCheckBoxOnclick()
    {
        playButtonAudio();
        if (setWindow.transform.Find("xinshouCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            GameController.IsShowKeyButton = "1";
        }
        else
        {
            GameController.IsShowKeyButton = "0";
        }
    }

    private void setWindowExitBtn()
    {
        playButtonAudio();
        shelterSprite.gameObject.SetActive(false);
        exitScaleWindow();
    }

    /// <summary>
    /// Runs after the effects checkbox toggles. Checked mutes effects at 0 and switches to the "1"
    /// sprites. Unchecked always restores 0.5, not the earlier level. For example, 0.8, then mute,
    /// then unmute gives 0.5. Unlike the music handler, it pushes no volume to an audio source
    /// here.
    /// </summary>
    private void effectCheckBoxOnclick()
    {
        playButtonAudio();
        if (setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            GameController.effectVolume = 0f;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        else
        {
            setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0.5f);
            GameController.effectVolume = 0.5f;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
    }

    /// <summary>
    /// Same mute and restore rule as effectCheckBoxOnclick, for music. The final line applies the
    /// new volume to Loading.source at once.
    /// </summary>
    private void MusicCheckBoxOnclick()
    {
        playButtonAudio();
        if (setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn)
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0f);
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
            GameController.musicVolume = 0f;
        }
        else
        {
            setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().SetScrollPercentWithoutEvent(0.5f);
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
            GameController.musicVolume = 0.5f;
        }
        Loading.source.volume = GameController.musicVolume;
    }

    /// <summary>
    /// Reads the slider position straight into musicVolume, then keeps the checkbox and sprites
    /// consistent with it. Dragging up from 0 while muted to 0.3 clears the checkbox. Dragging down
    /// to exactly 0 sets it. A nonzero volume with the checkbox already clear changes no sprites.
    /// </summary>
    private void musicSliderOnDrag()
    {
        GameController.musicVolume = setWindow.transform.Find("yinyueSlider").GetComponent<tk2dUIScrollbar>().Value;
        if (setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn && GameController.musicVolume != 0)
        {
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        else if (GameController.musicVolume == 0f)
        {
            setWindow.transform.Find("yinyueCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinyueSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinyueSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinyueSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
        Loading.source.volume = GameController.musicVolume;
    }

    /// <summary>
    /// Same checkbox and sprite sync as musicSliderOnDrag for effects. It only stores effectVolume
    /// and does not set an audio source volume.
    /// </summary>
    private void effectSliderOnDrag()
    {
        GameController.effectVolume = setWindow.transform.Find("yinxiaoSlider").GetComponent<tk2dUIScrollbar>().Value;
        if (setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn && GameController.effectVolume != 0)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = false;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar");
        }
        else if (GameController.effectVolume == 0f)
        {
            setWindow.transform.Find("YinxiaoCheckbox").GetComponent<tk2dUIToggleControl>().IsOn = true;
            setWindow.transform.Find("yinxiaoSlider/Background").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicbg1");
            setWindow.transform.Find("yinxiaoSlider/Background/BarStartPosition/ThumbButton/ButtonGraphic").GetComponent<tk2dSprite>().SetSprite(sliderData, "musicBtn1");
            setWindow.transform.Find("yinxiaoSlider/Background/ProgressBarHighlight").GetComponent<tk2dSlicedSprite>().SetSprite(sliderData, "musicBar1");
        }
    }

    /// <summary>
    /// Decides what the detail button does. In tools view, a locked tool goes to billing or to the
    /// unlock confirmation, and an unlocked tool goes to the upgrade confirmation. In hero view, a
    /// negative Coin_Up price with channelId 2 goes to billing, and otherwise the hero info window
    /// opens.
    /// </summary>
    private void ShowheroInfoWindow()
    {
        if (MainMenu.isShowToolsUI)
        {
            // The unlock key is built from toolsOrder at lastOnclickIndex plus 1. For example,
            // toolsOrder[...] = 2 reads "ToolUnLock3", and "0" means locked. The rows below are
            // read at curToolsIndex, so both indexes must point to the same tool.
            if (GameController.m_ToolUnLock["ToolUnLock" + (MainMenu.toolsOrder[ToolsOnclickEvent.lastOnclickIndex] + 1)].ToString() == "0")
            {
                // A Coin_Unlock value starting with "-" marks a tool sold through billing rather
                // than for coins. Its tool name selects one of the codes 006 to 009.
                if (channelId == 2 && GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Coin_Unlock"].ToString().StartsWith("-"))
                {
                    if (GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString().Equals("冰封"))
                    {
                        indexMsg = "006";
                    }
                    else if (GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString().Equals("炸弹"))
                    {
                        indexMsg = "007";
                    }
                    else if (GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString().Equals("双倍"))
                    {
                        indexMsg = "008";
                    }
                    else if (GameController.m_ToolInfo.Rows[ToolsOnclickEvent.curToolsIndex]["Name"].ToString().Equals("能量护盾"))
                    {
                        indexMsg = "009";
                    }
                    // If the tool name matches none of the four names above, indexMsg still holds
                    // the previous code when DoBilling is called.
                    CmBillingAndroid.Instance.DoBilling(true, true, indexMsg, string.Empty, "control", "messgaeYiDong");
                }
                else
                {
                    curSecondConfirm = toolsUnlockWindow;
                    playButtonAudio();
                    showSecondConfirmWindow();
                }
            }
            else
            {
                curSecondConfirm = toolsShengjiWindow;
                playButtonAudio();
                showSecondConfirmWindow();
            }
        }
        else
        {
            // Negative Coin_Up values map to codes as follows: -1 to 001, -2 to 002, -4 to 003, -5
            // to 004 and -6 to 005. Other negatives, such as -3, leave indexMsg unchanged.
            if (channelId == 2 && GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().StartsWith("-"))
            {
                // Builds layoutArr on first use before the billing path runs. Later calls find it
                // already set and skip initRoleToolsLayoutArr.
                if (layoutArr == null)
                {
                    initRoleToolsLayoutArr();
                }
                if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-1"))
                {
                    indexMsg = "001";
                }
                else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-2"))
                {
                    indexMsg = "002";
                }
                else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-4"))
                {
                    indexMsg = "003";
                }
                else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-5"))
                {
                    indexMsg = "004";
                }
                else if (GameController.m_HeroInfo.Rows[ToolsOnclickEvent.curHeroIndex]["Coin_Up"].ToString().Equals("-6"))
                {
                    indexMsg = "005";
                }
                // The current window is closed before the billing request starts.
                eixtWindow();
                CmBillingAndroid.Instance.DoBilling(true, true, indexMsg, string.Empty, "control", "messgaeYiDong");
            }
            else
            {
                playButtonAudio();
                shelterSprite.gameObject.SetActive(true);
                initHeroInfo();
                showWindow(heroInfoWindow, ControllOnclickEvent.heroInfoWindowIndex);
            }
        }
    }

    private void toolsShengjiBtnOnclickEvent()
    {
    }

    /// <summary>
    /// Receives a billing result string and splits it on '|'. For example, "x|3|y" gives s[1] =
    /// "3", which closes the billing UI through ExitWithUI. Any other second field only gets
    /// logged. The string must contain at least one '|', or indexing s[1] throws.
    /// </summary>
    private void OnBillingResult(string result)
    {
        Debug.Log("BillingResult=" + result);
        string[] s = result.Split('|');
        if ("3" == s[1])
        {
            CmBillingAndroid.Instance.ExitWithUI();
        }
    }
}
