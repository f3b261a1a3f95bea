/*
 * Runs the start-up loading screen for a new user. At 1 s progress reads 30% and the first hero
 * runs right. By 3.5 s loading is at 100%, billing is initialised, music volume is 0.5,
 * UserInfo.csv is written and the main menu's controller and music run.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class LoadingTests : PlayerTest
{
    [Fact]
    public void StartUpRunsTheHeroesAcrossToOneHundredPercentThenSavesAndOpensTheMainMenu()
    {
        Do("wait 1");
        Assert.Equal("30%", Text("Loading/progressValueText"));
        Assert.True(GameObject.Find("Loading/roleAnimArr0").transform.position.x > -27);
        Assert.Equal("Hero_0_3_Right", Get<tk2dSpriteAnimator>("Loading/roleAnimArr0").clipPlaying);
        Do("wait 2.5");
        Assert.Contains("billing: initialize", output);
        Assert.Contains("progressValue::::100", output);
        Assert.Equal(0.5f, GameController.musicVolume);
        Assert.True(File.Exists(Path.Combine(folder, "UserInfo.csv")));
        Assert.Null(GameObject.Find("Loading"));
        Assert.NotNull(GameObject.Find("control").GetComponent<ControllOnclickEvent>());
        Assert.True(Get<AudioSource>("Music").isPlaying);
    }

    [Fact]
    public void SwipesTurnTheTutorialWayLeftOrRight()
    {
        // Diagonal swipes turn to their side, up-left to Left and down-right to Right, while a
        // straight swipe keeps its own direction.
        Do("wait 0.1", "swipe UpperLeftDiagonal");
        Assert.Equal("Left", Get<Loading>("Loading").m_Direction);
        Do("swipe LowerRightDiagonal");
        Assert.Equal("Right", Get<Loading>("Loading").m_Direction);
        Do("swipe Down");
        Assert.Equal("Down", Get<Loading>("Loading").m_Direction);
    }
}
