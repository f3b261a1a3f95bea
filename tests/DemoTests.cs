/*
 * Drives the battle scene as a returning user. It covers pausing and resuming, each way of leaving
 * the battle, reviving for gems, and the battle shop's short-of-gems message. It also covers
 * steering and the timed blinking and removal of doors, dropped items, bonus tips and hit effects.
 * xUnit builds a new instance for each test, so every test starts from the constructor's state.
 * Each test then checks the game's static fields and the objects it finds by path after each
 * scripted step.
 */
using UnityEngine;
using Xunit;

public class DemoTests : PlayerTest
{
    /// <summary>
    /// Path prefix of the centred camera anchor, where the battle's pop-up windows (pause, shop,
    /// revive) appear as clones.
    /// </summary>
    private const string Anchor = "Main Camera/Anchor (MiddleCenter)/";

    public DemoTests()
    {
        ReturningUser();
        // Every test starts inside the Demo scene, a tenth of a second in.
        Do("scene Demo", "wait 0.1");
    }

    [Fact]
    public void PauseShowsTheTaskProgressAndContinueResumesByButtonOrEscape()
    {
        // Task 0 is kill 20. With 7 kills the pause window shows 7/20 and a bar of 7 / 20 = 0.35.
        GameController.m_KillSum = 7;
        Do("click control pauseGameBtnOnclick");
        Assert.Equal(0f, Time.timeScale);
        Assert.Equal("击杀20个怪物", Text(Anchor + "pauseWindow(Clone)/TaskName0"));
        Assert.Equal("7/20", Text(Anchor + "pauseWindow(Clone)/TaskValue0"));
        Assert.Equal(0.35f, Get<tk2dUIProgressBar>(Anchor + "pauseWindow(Clone)/ProgressBar0").Value);
        // The continue button restores a time scale of 1 and clears the controller's pause window.
        // Escape then pauses again and makes a new one.
        Do("tap \"" + Anchor + "pauseWindow(Clone)/continueBtn\"");
        Assert.Equal(1f, Time.timeScale);
        Assert.True(Get<FightingUIControll>("control").pauseWindow == null);
        Do("key escape");
        Assert.Equal(0f, Time.timeScale);
        Assert.False(Get<FightingUIControll>("control").pauseWindow == null);
    }

    [Fact]
    public void LeavingGoesToTheMainMenuTheHeroChoiceARestartOrTheResults()
    {
        // Each exit is checked from a fresh Demo scene because each one leaves the battle. The
        // exits lead to the main menu, the role screen, a restart with a new Hero, and the results
        // controller added to control.
        Do("click control backMainMenuBtnOnclick");
        Assert.True(Active(UI + "MainUI"));
        Do("scene Demo", "click control selectRoleOnclick", "wait 0.1");
        Assert.True(Active(UI + "roleMainUI"));
        Do("scene Demo", "click control againStartBtnOnclick", "wait 0.1");
        Assert.NotNull(GameObject.Find("Hero"));
        Do("click control againGameBtnOnclick");
        Assert.NotNull(GameObject.Find("control").GetComponent<FightingResultControll>());
    }

    [Fact]
    public void ARevivePaysGemsAndDoublesTheNextPriceAndWhenShortTheShopCloseOpensTheReviveWindow()
    {
        // The first revive takes one gem (20 to 19), sets the next price to 2 and counts one
        // revive toward the achievements.
        Do("click control resurgenceBtnOnclick");
        Assert.Equal(19, GameController.m_GemNum);
        Assert.Equal(2, SenceController.reLiveNum);
        Assert.Equal(1, GameController.m_AchieveReLive);
        // With 1 gem the price of 2 cannot be paid, so gems stay at 1 and the shop opens. Closing
        // the shop brings up the revive window showing x2. Tapping its button while still short
        // reopens the shop and closes the revive window.
        GameController.m_GemNum = 1;
        Do("click control resurgenceBtnOnclick", "wait 0.1");
        Assert.Equal(1, GameController.m_GemNum);
        Do("click \"" + Anchor + "shopWindow(Clone)\" showShopInfo");
        Assert.True(FightingUIControll.shopWindow == null);
        Assert.Equal("x2", Text(Anchor + "ResurgenceWindow(Clone)/ResurgenceBtn/num"));
        Do("tap \"" + Anchor + "ResurgenceWindow(Clone)/ResurgenceBtn\"", "wait 0.1");
        Assert.False(FightingUIControll.shopWindow == null);
        Assert.True(FightingUIControll.ResurgenceWindow == null);
    }

    [Fact]
    public void TheBattleShopOnThisChannelSaysGemsAreShortAndOffersClose()
    {
        // With no gems a revive opens the battle shop. Its second window here only says where gems
        // come from, and its button reads close instead of buy.
        GameController.m_GemNum = 0;
        Do("click control resurgenceBtnOnclick", "wait 0.1");
        Assert.Equal("您的黄豆不足了,快参加挑战模式,从\nBOSS身上获得吧.", Text(Anchor + "shopWindow(Clone)/secondBuyWindow/info"));
        Assert.Equal("关  闭", Text(Anchor + "shopWindow(Clone)/secondBuyWindow/buyBtn/TextMesh0"));
    }

    [Fact]
    public void SteeringTurnsTheHeroExceptWhileAWindowIsOpen()
    {
        // Steering right sets the hero's direction. Once the pause window is open, a steer up is
        // ignored and the direction stays Right.
        Do("click control heroRightOnclick");
        Assert.Equal("Right", Get<HeroController>("Hero").m_Direction);
        Do("click control pauseGameBtnOnclick", "click control heroUpOnclick");
        Assert.Equal("Right", Get<HeroController>("Hero").m_Direction);
    }

    [Fact]
    public void ThePortalDoorBlinksBeforeItGoesAndComesBackAfterThreeMinutes()
    {
        // Timeline: at 50 s the door is solid, and by 58.5 s it blinks. By 60.5 s it is pushed
        // back to z = 2. At 180.5 s it is back at z = -0.99, at full alpha and with a sprite name
        // other than the current map's door.
        Do("wait 50");
        Assert.Equal(1f, Get<tk2dSprite>("Door").color.a);
        Do("wait 8.5");
        Assert.True(Get<tk2dSprite>("Door").color.a < 1);
        Do("wait 2");
        Assert.Equal(2f, GameObject.Find("Door").transform.position.z);
        Do("wait 120");
        Assert.Equal(-0.99f, GameObject.Find("Door").transform.position.z);
        Assert.NotEqual("Door" + GameController.m_MapID, Get<DoorController>("Door").m_SpriteName);
        Assert.Equal(1f, Get<tk2dSprite>("Door").color.a);
    }

    [Fact]
    public void ADroppedItemLivesTenSecondsAndBlinksInItsLastThree()
    {
        // The item is solid at 6 s and blinking at 8 s, inside its last three seconds, which start
        // at 7 s. It is gone at 10.1 s.
        Do("add Coin ToolController m_SpriteName=Coin", "wait 6");
        Assert.Equal("Coin", Get<tk2dSprite>("Coin").spriteName);
        Assert.Equal(1f, Get<tk2dSprite>("Coin").color.a);
        Do("wait 2");
        Assert.True(Get<tk2dSprite>("Coin").color.a < 1);
        Do("wait 2.1");
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void TheBonusTipShowsSolidThenBlinksThenTurnsOff()
    {
        string tip = "Main Camera/Anchor (UpperRight)/Xcq";
        // With m_Time = 5 the tip is solid at 1 s and blinking at 3.1 s. At 5.1 s it is switched
        // off with alpha 0.
        Do("add \"" + tip + "\" ToolTipController m_TipEnable=true m_Time=5", "wait 1");
        Assert.Equal(1f, Get<tk2dSprite>(tip).color.a);
        Do("wait 2.1");
        Assert.True(Get<tk2dSprite>(tip).color.a < 1);
        Do("wait 2");
        Assert.False(Get<ToolTipController>(tip).m_TipEnable);
        Assert.Equal(0f, Get<tk2dSprite>(tip).color.a);
    }

    [Fact]
    public void AHitEffectPlaysThenMovesAwayAndIsDestroyed()
    {
        // For enemy 3 the effect plays Enemy_3_AttackEnd. By 3.1 s it has been moved to x = 100,
        // and by 8.1 s it is destroyed.
        Do("add Hit EnemyAttackEffectController m_EnemyID=3", "wait 1");
        Assert.Equal("Enemy_3_AttackEnd", Get<tk2dSpriteAnimator>("Hit").clipPlaying);
        Do("wait 2.1");
        Assert.Equal(100f, GameObject.Find("Hit").transform.position.x);
        Do("wait 5");
        Assert.Null(GameObject.Find("Hit"));
    }
}
