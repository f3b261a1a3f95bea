/*
 * Checks the game's data logic on its static tables without any scene: task completion and pay,
 * the move to the next mission, achievement levels, saving and reloading the user record, and the
 * name word filter. DataFolder gives each test an empty folder and a fresh Load.
 */
using System.Data;
using Xunit;

public class GameControllerTests : DataFolder
{
    /// <summary>
    /// Reads the State of the mission-sub row with that ID; the tests below use "0" for open and
    /// "1" for done.
    /// </summary>
    private static string TaskState(int id) => GameController.m_MissionSub.Select("ID=" + id)[0]["State"].ToString();

    [Fact]
    public void ATaskAtItsTargetIsDoneAndPaidWhileOneShortStaysOpen()
    {
        // Task 1 is exactly at its target and task 2 is one short, so only task 1 is done. It pays
        // its 300 coins, and the mission stays at 1.
        int coins = GameController.m_CoinNum;
        GameController.m_KillSum = 20;   // task 1: kill 20, pays 300 coins
        GameController.m_CoinSum = 99;   // task 2: collect 100
        GameController.ProcessMisson();
        Assert.Equal("1", TaskState(1));
        Assert.Equal("0", TaskState(2));
        Assert.Equal(coins + 300, GameController.m_CoinNum);
        Assert.Equal("1", GameController.m_CurrentMission);
    }

    [Fact]
    public void TheThirdTaskDoneMovesToTheNextMissionAndPaysGems()
    {
        // All three tasks of mission 1 reach their targets, so the mission advances to 2. The
        // third task's 2 gems are paid, and task 4, the first of the new mission, starts open.
        int gems = GameController.m_GemNum;
        GameController.m_KillSum = 20;
        GameController.m_CoinSum = 100;
        GameController.m_ToolSum = 3;    // task 3 pays 2 gems
        GameController.ProcessMisson();
        Assert.Equal("2", GameController.m_CurrentMission);
        Assert.Equal(gems + 2, GameController.m_GemNum);
        Assert.Equal("0", TaskState(4));
    }

    [Fact]
    public void AnAchievementLevelAtItsTargetBecomesClaimableAndAClaimedOneStaysClaimed()
    {
        // Group 5 counts all kills: levels of 100, 500 and 1000.
        GameController.UpdateAchieve("26", "2");
        // Row index is ID minus one, so rows 25 to 27 are achievements 26 to 28. At 500 kills,
        // level 100 was already claimed (2) and stays so. Level 500 becomes claimable (1), and
        // level 1000 stays open (0).
        GameController.m_AchieveKillSum = 500;
        GameController.ProcessAchieve();
        DataRowCollection rows = GameController.m_Achieve.Rows;
        Assert.Equal("2", rows[25]["State"]);
        Assert.Equal("1", rows[26]["State"]);
        Assert.Equal("0", rows[27]["State"]);
    }

    [Fact]
    public void TheSavedRecordComesBackOnTheNextLoad()
    {
        // A fresh load starts with isNewUser "0". Every value set below must survive SaveUserInfo
        // and a second Load, and the table also holds the volume as the text 0.25.
        Assert.Equal("0", GameController.isNewUser);
        GameController.isNewUser = "1";
        GameController.m_NickName = "小明";
        GameController.m_CoinNum = 1234;
        GameController.musicVolume = 0.25f;
        GameController.m_HeroLevel["HeroLevel2"] = "3";
        GameController.m_ToolUnLock["ToolUnLock7"] = "1";
        GameController.UpdateMissionSub("2", "1");
        GameController.SaveUserInfo();

        GameController.Load();

        Assert.Equal("1", GameController.isNewUser);
        Assert.Equal("小明", GameController.m_NickName);
        Assert.Equal(1234, GameController.m_CoinNum);
        Assert.Equal(0.25f, GameController.musicVolume);
        Assert.Equal("3", GameController.m_HeroLevel["HeroLevel2"]);
        Assert.Equal("1", GameController.m_ToolUnLock["ToolUnLock7"]);
        Assert.Equal("1", TaskState(2));
        Assert.Equal("0.25", GameController.m_UserInfo.Rows[0]["MusicVolume"]);
    }

    [Fact]
    public void ANameHoldingAListedWordIsRefusedAndAPlainNamePasses()
    {
        // checkWord returns true for a name to refuse, as for both names here holding a listed
        // word, and false for a plain name.
        Assert.True(WordsInfo.checkWord("系统管理员"));
        Assert.True(WordsInfo.checkWord("SuperAdmin"));
        Assert.False(WordsInfo.checkWord("小明"));
    }
}
