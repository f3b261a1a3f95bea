/*
 * Drives the main menu. It covers the hero and tool strips, role creation and the tutorial, and
 * the settings, help, about, menu and recharge windows. It also covers unlocks and upgrades paid
 * in coins, gems or billing, tasks, achievements, the shop, starting a battle and the back key.
 * Most tests call ReturningUser, after which the menu shows 5000 coins and 20 gems. The expected
 * amounts below are counted from that. The others wait 3.5 s for loading and create a role as a
 * new user.
 */
using System.Data;
using System.IO;
using UnityEngine;
using Xunit;

public class MainMenuTests : PlayerTest
{
    /// <summary>
    /// The shared confirm window, which asks before a spend and shows messages such as short coins.
    /// </summary>
    private const string Confirm = UI + "SecondaryConfirmationWindow/";
    /// <summary>
    /// Where the tutorial pages appear once a role is created.
    /// </summary>
    private const string Tutorial = UI + "Anchor (MiddleCenter)/loading(Clone)";

    [Fact]
    public void TheHeroStripFollowsTheOrderWithStarsLocksPriceAndMoney()
    {
        ReturningUser();
        // Cards follow each hero's order, not its ID, so card 3 shows hero 4's sprite. Only the
        // first card has no lock image, and the rank and plus buttons stay hidden.
        Assert.Equal("Hero_0_0_Down", Get<tk2dSpriteAnimator>(Cards + "0/roleAnim").clipPlaying);
        Assert.Equal("role_4_0", Get<tk2dSprite>(Cards + "3/3").spriteName);   // hero 4 has order 4
        Assert.False(Active(Cards + "0/suoImg"));
        Assert.True(Active(Cards + "3/suoImg"));
        Assert.Equal(1, Get<tk2dSprite>(Cards + "3/star2").spriteId);
        Assert.Equal("1000升级", Text(UI + "tools_up_money"));
        Assert.Equal("5000", Text(UI + "moneyNum"));
        Assert.Equal("20", Text(UI + "zuanshiNum"));
        Assert.False(Active(UI + "rankBtn"));
        Assert.False(Active(UI + "Btn_jia"));
        // The last hero listed first at its top level has no next level's price.
        GameController.m_HeroInfo.Rows[0]["order"] = "15";
        // Swapping the order of rows 0 and 56 and setting HeroLevel14 to 3 puts a top-level hero
        // first. The scene is reloaded so the strip reads the order again.
        GameController.m_HeroInfo.Rows[56]["order"] = "1";
        GameController.m_HeroLevel["HeroLevel14"] = "3";
        Do("scene mainMenu", "wait 0.1");
        Assert.Equal("Max", Text(UI + "tools_up_money"));
    }

    [Fact]
    public void CreatingARoleIgnoresAnEmptyNameRefusesAListedWordAndSavesAGoodOne()
    {
        // The first create click, with the input still empty, leaves the window open. A name
        // holding a listed word shows the toast 用户名非法. A good name closes the window, writes
        // NickName to UserInfo.csv and opens tutorial page 1.
        Do("wait 3.5", "click control creadRoleOnclick");
        Assert.True(Active(UI + "creadRoleWindow"));
        Do("type " + UI + "creadRoleWindow/TextInput 系统", "click control creadRoleOnclick");
        Assert.Equal("用户名非法", Text(UI + "ToastWindow/TextMesh"));
        Do("type " + UI + "creadRoleWindow/TextInput 小明", "click control creadRoleOnclick");
        Assert.False(Active(UI + "creadRoleWindow"));
        Assert.Contains("NickName,小明", File.ReadAllLines(Path.Combine(folder, "UserInfo.csv")));
        Assert.True(Active(Tutorial + "/loading1"));
    }

    [Fact]
    public void TheTutorialTurnsItsPagesAndItsExitMarksTheUserSeen()
    {
        Do("wait 3.5", "type " + UI + "creadRoleWindow/TextInput 小明", "click control creadRoleOnclick");
        // Next hides page 1 and shows page 2. The exit button closes the tutorial and sets
        // isNewUser to "1", marking the user as having seen it.
        Do("tap \"" + Tutorial + "/loading1/nextBtn\"");
        Assert.False(Active(Tutorial + "/loading1"));
        Assert.True(Active(Tutorial + "/loading2"));
        Do("tap \"" + Tutorial + "/eixtBtn\"");
        Assert.True(ControllOnclickEvent.loadingWidow == null);
        Assert.Equal("1", GameController.isNewUser);
    }

    [Fact]
    public void SettingsMuteAndSlideTheVolumesAndSwitchTheKeyButtons()
    {
        ReturningUser();
        string set = UI + "setWindow/";
        // Unticking the music box sets the music volume to 0, mutes the Music source and gives the
        // slider the musicbg1 background. After a drag to 0.7 the source plays at 0.7 and the box
        // still reads off. The effects box zeroes the effect volume, and the key-button box flips
        // IsShowKeyButton between "0" and "1".
        Do("click control showSetWindowBtn", "toggle " + set + "yinyueCheckbox");
        Assert.Equal(0f, GameController.musicVolume);
        Assert.Equal(0f, Get<AudioSource>("Music").volume);
        Assert.Equal("musicbg1", Get<tk2dSlicedSprite>(set + "yinyueSlider/Background").spriteName);
        Do("drag " + set + "yinyueSlider 0.7");
        Assert.False(Get<tk2dUIToggleControl>(set + "yinyueCheckbox").IsOn);
        Assert.Equal(0.7f, Get<AudioSource>("Music").volume);
        Do("toggle " + set + "YinxiaoCheckbox");
        Assert.Equal(0f, GameController.effectVolume);
        Do("toggle " + set + "xinshouCheckbox");
        Assert.Equal("0", GameController.IsShowKeyButton);
        Do("toggle " + set + "xinshouCheckbox");
        Assert.Equal("1", GameController.IsShowKeyButton);
    }

    [Fact]
    public void HelpPagesTurnBothWaysAndWrapAround()
    {
        ReturningUser();
        // Going left from the first help page wraps to the last: its image is sprite 9 and
        // helpIcon7 shows sprite 1. Going right wraps back to the first page, and helpIcon7
        // returns to sprite 0.
        Do("click control showHelpWindow", "click control helpOnClickEventLeft");
        Assert.Equal("勇敢的少年,快和贪吃英雄们一起创造奇迹吧!", Text(UI + "helpWindow/Info"));
        Assert.Equal(9, Get<tk2dSprite>(UI + "helpWindow/helpImg").spriteId);
        Assert.Equal(1, Get<tk2dSprite>(UI + "helpIcon7").spriteId);
        Do("click control helpOnClickEventRigth");
        Assert.Equal("手指在屏幕上划动,队伍就会跟着转弯.", Text(UI + "helpWindow/Info"));
        Assert.Equal(0, Get<tk2dSprite>(UI + "helpIcon7").spriteId);
    }

    [Fact]
    public void TheAboutWindowScalesInAndOut()
    {
        ReturningUser();
        // The window scales up from below 1 at 0.1 s to exactly 1 a second later. Closing removes
        // it together with the shelter sprite behind it.
        Do("click control showAboutWindow", "wait 0.1");
        Assert.True(GameObject.Find(UI + "aboutWindow").transform.localScale.x < 1);
        Do("wait 1");
        Assert.Equal(1f, GameObject.Find(UI + "aboutWindow").transform.localScale.x);
        Do("click control exitAboutWindow", "wait 1");
        Assert.False(Active(UI + "aboutWindow"));
        Assert.False(Active(UI + "shelterSprite"));
    }

    [Fact]
    public void TheTopRightMenuFadesInAndOut()
    {
        ReturningUser();
        // The menu fades in: alpha is between 0 and 1 at 0.2 s, and its button text is fully
        // opaque a second later. A second click fades it out and deactivates it.
        Do("click control showMenuWindow", "wait 0.2");
        float alpha = Get<tk2dSprite>(UI + "menuWindow").color.a;
        Assert.True(alpha > 0 && alpha < 1);
        Do("wait 1");
        Assert.Equal(1f, Get<tk2dTextMesh>(UI + "menuWindow/setBtn").color.a);
        Do("click control showMenuWindow", "wait 1");
        Assert.False(Active(UI + "menuWindow"));
    }

    [Fact]
    public void TheRechargePromptOpensAndCloses()
    {
        ReturningUser();
        // The recharge prompt offers 1000000 coins, and its exit button hides it.
        Do("click control showRechargeWindowBtn");
        Assert.Equal("充值1000000绿豆?", Text(UI + "rechargeWindow/rechargeInfo"));
        Do("click control rechargeWindowExitBtn");
        Assert.False(Active(UI + "rechargeWindow"));
    }

    [Fact]
    public void TheMainAndRoleScreensSwitch()
    {
        ReturningUser();
        // The main and role screens are exclusive: showing one hides the other.
        Do("click control showRoleToolsInfo");
        Assert.False(Active(UI + "MainUI"));
        Assert.True(Active(UI + "roleMainUI"));
        Do("click control roleToolsInfoBackOnclick");
        Assert.True(Active(UI + "MainUI"));
        Assert.False(Active(UI + "roleMainUI"));
    }

    [Fact]
    public void BrowsingHeroesShowsTheirPriceAndAnUnlockedOneCanBeDeployed()
    {
        ReturningUser();
        // Card 3 holds hero 4 (sprite 4), still locked, so the money button shows its 4000 unlock
        // price and CheckBoxBarrier is shown. Once hero 1 is unlocked by hand, its card shows an
        // upgrade price, and ticking CheckboxRole deploys it.
        Do("click " + Cards + "3/3 onclick");
        Assert.Equal(4, Get<tk2dSprite>(UI + "roleSprite").spriteId);
        Assert.Equal("4000解锁", Text(UI + "tools_up_money"));
        Assert.True(Active(UI + "CheckBoxBarrier"));
        GameController.m_HeroUnLock["HeroUnLock1"] = "1";
        Do("click " + Cards + "1/1 onclick");
        Assert.Equal("1000升级", Text(UI + "tools_up_money"));
        Do("toggle " + UI + "CheckboxRole");
        Assert.Equal("1", GameController.m_HeroID);
    }

    [Fact]
    public void TheHeroInfoWindowShowsStatsAndTheNextLevelsGain()
    {
        ReturningUser();
        // The info window is for the first hero at level 0: HP 100, the next level adds 40, and
        // the upgrade costs 1000 coins.
        Do("click control ShowheroInfoWindow");
        Assert.True(Active(UI + "heroInfoWindow"));
        Assert.Equal("剑士", Text(UI + "heroInfoWindow/name"));
        Assert.Equal("100", Text(UI + "heroInfoWindow/HpValue"));
        Assert.Equal("+40", Text(UI + "heroInfoWindow/nextHpValue"));
        Assert.Equal("1000", Text(UI + "heroInfoWindow/shengjiBtn/moneyIcon/TextMesh"));
    }

    [Fact]
    public void BackFromTheToolsViewTheUpgradeButtonOpensTheFirstHerosInfo()
    {
        ReturningUser();
        // Two clicks on showToolsUI return to the hero view. The info button then opens the first
        // hero's info, and no billing purchase 005 is logged.
        Do("click control showToolsUI", "click control showToolsUI", "click control ShowheroInfoWindow");
        Assert.DoesNotContain("billing: buy 005 -> control.messgaeYiDong", output);
        Assert.Equal("剑士", Text(UI + "heroInfoWindow/name"));
    }

    [Fact]
    public void TheGemUpgradeButtonComesBackAfterALockedHerosInfo()
    {
        ReturningUser();
        // Opening and closing a locked hero's info must not leave the gem upgrade button hidden.
        // The first hero's info then shows it at 5 gems.
        Do("click " + Cards + "3/3 onclick", "click control ShowheroInfoWindow", "wait 1", "click control heroInfoWindowExitBtn", "wait 1");
        Do("click " + Cards + "0/0 onclick", "click control ShowheroInfoWindow", "wait 1");
        Assert.True(Active(UI + "heroInfoWindow/shengjizuanshiBtn"));
        Assert.Equal("5", Text(UI + "heroInfoWindow/shengjizuanshiBtn/moneyIcon/TextMesh"));
    }

    [Fact]
    public void UpgradingAHeroTakesCoinsOrGemsAndWithTooFewCoinsShowsTheMessage()
    {
        ReturningUser();
        // A coin upgrade of hero 0 costs 1000 (5000 to 4000), raises it to level 1, gives starImg1
        // sprite 0 and lifts the price to 2000. A gem upgrade costs 10 (20 to 10) and reaches
        // level 2. With 10 coins the next upgrade is refused with the short-coins message, and the
        // level stays 2.
        Do("click control roleShengjiBtnOnclick", "wait 1", "click control secondConfirmBtnOnclick");
        Assert.Equal(4000, GameController.m_CoinNum);
        Assert.Equal("1", GameController.m_HeroLevel["HeroLevel0"]);
        Assert.Equal(0, Get<tk2dSprite>(UI + "starImg1").spriteId);
        Assert.Equal("2000升级", Text(UI + "tools_up_money"));
        Do("wait 1", "click control roleGemShengjiOnclickEvent", "wait 1", "click control secondConfirmBtnOnclick");
        Assert.Equal(10, GameController.m_GemNum);
        Assert.Equal("2", GameController.m_HeroLevel["HeroLevel0"]);
        GameController.m_CoinNum = 10;
        Do("wait 1", "click control roleShengjiBtnOnclick", "wait 1", "click control secondConfirmBtnOnclick", "wait 1");
        Assert.Equal("您的绿豆不足了,完成任务和成就可获得大量绿豆哦.", Text(Confirm + "Info"));
        Assert.Equal("2", GameController.m_HeroLevel["HeroLevel0"]);
    }

    [Fact]
    public void UnlockingAHeroTakesCoinsWhileACashHeroGoesToBillingWhichAnswersUnpaid()
    {
        ReturningUser();
        // Hero 1 unlocks after confirming for 1000 coins (5000 to 4000), its name appears in the
        // unlock window and its lock image hides. Hero 14 is a cash hero: its unlock goes to
        // billing item 005, replying to control.messgaeYiDong. The default answer leaves it locked
        // with the toast 支付失败.
        Do("click " + Cards + "1/1 onclick", "click control roleUnlockOnclickEvent", "wait 1");
        Assert.Equal("弓手解锁需要1000个绿豆是否解锁?", Text(Confirm + "Info"));
        Do("click control secondConfirmBtnOnclick", "wait 0.5");
        Assert.Equal("1", GameController.m_HeroUnLock["HeroUnLock1"]);
        Assert.Equal(4000, GameController.m_CoinNum);
        Assert.Equal("弓手", Text(UI + "unlockWindow/info2"));
        Assert.False(Active(Cards + "1/suoImg"));
        Do("wait 3", "click " + Cards + "14/14 onclick", "click control roleUnlockOnclickEvent");
        Assert.Contains("billing: buy 005 -> control.messgaeYiDong", output);
        Assert.Equal("支付失败", Text(UI + "ToastWindow/TextMesh"));
        Assert.Equal("0", GameController.m_HeroUnLock["HeroUnLock14"]);
    }

    [Fact]
    public void APaidBillingAnswerUnlocksTheCashHero()
    {
        ReturningUser();
        // Billing answer "1" makes the purchase succeed. The finally block puts back "2" so the
        // static value does not carry into later tests.
        CmBillingAndroid.answer = "1";
        try
        {
            Do("click " + Cards + "14/14 onclick", "click control roleUnlockOnclickEvent");
        }
        finally
        {
            CmBillingAndroid.answer = "2";
        }
        Assert.Equal("支付成功", Text(UI + "ToastWindow/TextMesh"));
        Assert.Equal("1", GameController.m_HeroUnLock["HeroUnLock14"]);
        Assert.False(Active(Cards + "14/suoImg"));
    }

    [Fact]
    public void TheToolsViewListsTenToolsAndBrowsesThem()
    {
        ReturningUser();
        // In the tools view the tab button reads 角色 to switch back. The strip holds ten tools (no
        // card 10), and the first listed is 磁铁. Card 2's tool is sold for 2 yuan, and its text
        // keeps a line break.
        Do("click control showToolsUI");
        Assert.Equal("角色", Text(UI + "roleMainUI/Btn_daoju/daojuText"));
        Assert.Equal("磁铁", Text(UI + "toolsNameTextMesh"));
        Assert.False(Active(Cards + "10"));
        Do("click " + Cards + "2/a2 onclick");
        Assert.Equal("炸弹", Text(UI + "toolsNameTextMesh"));
        Assert.Equal("2元解锁", Text(UI + "tools_up_money"));
        Assert.Equal("炸死身边所有怪物，范围\n5米", Text(UI + "toolsInfoTextMesh"));
        // A tool other than tool 0 listed first, at its top level, shows the disabled upgrade button.
        GameController.m_ToolInfo.Rows[0]["Order"] = "9";
        // With the order of rows 0 and 36 swapped and ToolLevel10 at 3, the reloaded strip lists
        // 时光沙漏 first and shows the disabled upgrade button.
        GameController.m_ToolInfo.Rows[36]["Order"] = "1";
        GameController.m_ToolLevel["ToolLevel10"] = "3";
        Do("scene mainMenu", "wait 0.1", "click control showToolsUI");
        Assert.Equal("时光沙漏", Text(UI + "toolsNameTextMesh"));
        Assert.True(Active(UI + "enableOnclickShengjiBtn"));
    }

    [Fact]
    public void ToolsUnlockWithCoinsOrGoToBillingAndUpgrade()
    {
        ReturningUser();
        // The test starts with 10000 coins. Unlocking card 6's tool (ToolUnLock7) costs 9000,
        // leaving 1000. Upgrading card 1's tool (ToolLevel2) to level 1 costs 500, leaving 500,
        // with a next price of 1000. Card 2's tool is a cash tool, so its button logs billing item
        // 007 and leaves ToolUnLock4 at "0".
        GameController.m_CoinNum = 10000;
        Do("click control showToolsUI", "click " + Cards + "6/a6 onclick", "click control ShowheroInfoWindow", "click control secondConfirmBtnOnclick");
        Assert.Equal("1", GameController.m_ToolUnLock["ToolUnLock7"]);
        Assert.Equal(1000, GameController.m_CoinNum);
        Do("wait 3", "click " + Cards + "1/a1 onclick", "click control ShowheroInfoWindow", "click control secondConfirmBtnOnclick");
        Assert.Equal("1", GameController.m_ToolLevel["ToolLevel2"]);
        Assert.Equal(500, GameController.m_CoinNum);
        Assert.Equal("1000升级", Text(UI + "tools_up_money"));
        Do("wait 3", "click " + Cards + "2/a2 onclick", "click control ShowheroInfoWindow");
        Assert.Contains("billing: buy 007 -> control.messgaeYiDong", output);
        Assert.Equal("0", GameController.m_ToolUnLock["ToolUnLock4"]);
        Do("wait 3", "click " + Cards + "6/a6 toolsSuoOnclick");
        Assert.Equal("炸弹解锁需要2元,是否解锁?", Text(Confirm + "Info"));
    }

    [Fact]
    public void SkippingATaskTakesItsPriceAndMarksItDoneOrSaysCoinsAreShort()
    {
        ReturningUser();
        // Task 1 of the first mission is kill 20, shown as 0/20. Skipping it costs 200 coins (5000
        // to 4800), shows 20/20 with the done icon and updates the money label. At 100 coins,
        // skipping task 2 is refused with the toast 绿豆不足, and no coins are taken.
        string task = UI + "rankTaskChengjiuWindow/TaskWindowInfo/";
        Do("click control showRankTaskChengjiuWindow");
        Assert.Equal("击杀20个怪物", Text(task + "taskName1"));
        Assert.Equal("0/20", Text(task + "taskProgressVaule1"));
        Do("click control taskTiaoguoBtnOnclick1", "wait 1");
        Assert.Equal("跳过该任务需要花费200个绿豆,是否跳过?", Text(UI + "taskTiaoguoWindow/Info"));
        Do("click control taskTiaoguoBtnOnclick");
        Assert.Equal(4800, GameController.m_CoinNum);
        Assert.Equal("20/20", Text(task + "taskProgressVaule1"));
        Assert.True(Active(task + "wanchengIcon1"));
        Assert.Equal("4800", Text(UI + "moneyNum"));
        GameController.m_CoinNum = 100;
        Do("wait 1", "click control taskTiaoguoBtnOnclick2", "wait 1", "click control taskTiaoguoBtnOnclick", "wait 1");
        Assert.Equal("绿豆不足", Text(UI + "ToastWindow/TextMesh"));
        Assert.Equal(100, GameController.m_CoinNum);
    }

    [Fact]
    public void AReachedAchievementCanBeClaimedForItsReward()
    {
        ReturningUser();
        GameController.m_HeroUnLock["HeroUnLock1"] = "1";
        // Unlocking hero 1 and calling AddAchieveUnLockHero makes 英雄集结 claimable; it is list item
        // 6 and table row 30. Claiming pays 400 coins (5000 to 5400), sets the row to 2 and shows
        // the reward in the completion window and money label.
        GameController.AddAchieveUnLockHero();
        string item = UI + "rankTaskChengjiuWindow/chengjiuWindowInfo/ScrollableArea_Vertical/Content/chengjiuListItem(Clone)/";
        Do("click control showRankTaskChengjiuWindow", "click control chengjiuOptionCardOnClicked");
        Assert.True(Active(item + "6"));
        Assert.Equal("英雄集结", ControllOnclickEvent.layoutArrChengJiu[6].transform.Find("chengjiuName").GetComponent<tk2dTextMesh>().text);
        Do("click " + item + "6 lingquBtnEvent");
        Assert.Equal(5400, GameController.m_CoinNum);
        Assert.Equal("2", GameController.m_Achieve.Rows[30]["State"]);
        Assert.Equal("400", Text(UI + "chengjiuWanchengWindow/Text2"));
        Assert.Equal("5400", Text(UI + "moneyNum"));
    }

    [Fact]
    public void TheScoreTaskShowsTheSingleScoreWhileOpenAndItsTargetWhenDone()
    {
        ReturningUser();
        // Mission 3's first task is a single-game score of 500. While open it shows the current
        // single score, 120/500. Once task 7 is done, clicking the task tab again shows the
        // target, 500/500.
        GameController.m_CurrentMission = "3";
        GameController.m_SingleScore = 120;
        Do("click control showRankTaskChengjiuWindow");
        Assert.Equal("120/500", Text(UI + "rankTaskChengjiuWindow/TaskWindowInfo/taskProgressVaule1"));
        GameController.UpdateMissionSub("7", "1");
        Do("click control taskOptionCardOnClicked");
        Assert.Equal("500/500", Text(UI + "rankTaskChengjiuWindow/TaskWindowInfo/taskProgressVaule1"));
    }

    [Fact]
    public void AGroupWithEveryLevelClaimedShowsItsLastLevelDone()
    {
        ReturningUser();
        // Achievements 41 to 45 form one group. With every level claimed, list item 8 shows the
        // group's last level, 累计复活100次, with the done image and no progress bar.
        for (int id = 41; id <= 45; id++)
        {
            GameController.UpdateAchieve(id.ToString(), "2");
        }
        Do("click control showRankTaskChengjiuWindow", "click control chengjiuOptionCardOnClicked");
        Transform item = ControllOnclickEvent.layoutArrChengJiu[8].transform;
        Assert.Equal("不死之身", item.Find("chengjiuName").GetComponent<tk2dTextMesh>().text);
        Assert.Equal("累计复活100次", item.Find("chengjiuDes").GetComponent<tk2dTextMesh>().text);
        Assert.True(item.Find("wanchengImg").gameObject.activeSelf);
        Assert.False(item.Find("ProgressBar1").gameObject.activeSelf);
    }

    [Fact]
    public void TheShopListsItsTabsAndABuyAsksFirst()
    {
        ReturningUser();
        string list = UI + "shopWindow/ShopWindowInfo/ScrollableArea_Vertical/Content/shopListItem(Clone)/";
        // The money tab's first item sells x10000 coins for ￥1, and the gift tab's first item is
        // 小型礼包. A buy first asks in the confirm window titled 商场购买, and confirming shows 购买成功.
        Do("click control showShopWindow", "click control moneyOptionCardClickEvent");
        Assert.Equal("小量绿豆", Text(list + "shopName"));
        Assert.Equal("x10000", Text(list + "numValue"));
        Assert.Equal("￥1", Text(list + "0/Text"));
        Do("click control libaoOptionCardClickEvent");
        Assert.Equal("小型礼包", Text(list + "shopName"));
        Do("click " + list + "1 buyOnclickEvent", "wait 0.5");
        Assert.Equal("商场购买", Text(Confirm + "title"));
        Assert.True(Active(UI + "SecondaryConfirmationWindow"));
        Do("click control secondConfirmBtnOnclick", "wait 1");
        Assert.Equal("购买成功", Text(UI + "ToastWindow/TextMesh"));
    }

    [Fact]
    public void StartingAGameShowsTheBriefingThenLoadsTheBattleOnARandomMap()
    {
        ReturningUser();
        // The briefing lists mission 1's tasks (kill 20, then one with the money icon) and still
        // shows its title at 3 s. By 5 s the battle has loaded, with a Hero at 100 HP on a map
        // numbered 1 to 5.
        Do("click control startGameBtnOnclick");
        Assert.Equal("新任务:击杀20个怪物", Text(UI + "taskLoadingWindow/task1/info"));
        Assert.Equal("money", Get<tk2dSprite>(UI + "taskLoadingWindow/task2/icon").spriteName);
        Do("wait 3");
        Assert.Equal("本局任务提示", Text(UI + "taskLoadingWindow/title"));
        Do("wait 2");
        Assert.NotNull(GameObject.Find("Hero"));
        Assert.InRange(int.Parse(GameController.m_MapID), 1, 5);
        Assert.Equal(100f, Get<HeroController>("Hero").m_Hp);
    }

    [Fact]
    public void TheBackKeySavesAndExits()
    {
        ReturningUser();
        // On the main menu the back key saves the record (CoinNum,77 in UserInfo.csv), logs the
        // billing exit and quits the engine.
        GameController.m_CoinNum = 77;
        Do("key escape");
        Assert.True(Engine.quit);
        Assert.Contains("billing: exit", output);
        Assert.Contains("CoinNum,77", File.ReadAllLines(Path.Combine(folder, "UserInfo.csv")));
    }
}
