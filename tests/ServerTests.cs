/*
 * Runs the game against a local GameServer and checks the version prompt, feedback, the four rank
 * tabs and challenge entry. The constructor picks a free port, gives the server a folder inside
 * the test's data folder, points GAME_SERVER at it and sets the caller's imei "me", score 123 and
 * 5 gems in static state. Each test writes the server's files before ReturningUser, whose wait
 * lets the start-up requests read them. Some tests later point GAME_SERVER at port 1 so the next
 * calls fail at once, then restore the saved address to test the retry.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

/// <summary>Each test starts the game server stand-in on a free port with its own players, and stops it.</summary>
public class ServerTests : PlayerTest
{
    private readonly string serverFolder;
    private readonly GameServer server;
    /// <summary>
    /// Taken once, in local time, so every row and date written in one test uses the same day
    /// string.
    /// </summary>
    private readonly string today = DateTime.Now.ToString("yyyy-MM-dd");

    public ServerTests()
    {
        // Port 0 lets the system choose a free port; stopping the probe frees that port for the
        // GameServer below.
        var probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        serverFolder = Path.Combine(folder, "server");
        server = new GameServer(port, serverFolder);
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:" + port);
        Loading.isUpdate = true;
        GameController.m_Imei = "me";
        GameController.m_ScoreSum = 123;
        GameController.m_GemNum = 5;
    }

    public override void Dispose()
    {
        // The server is stopped before the base class checks for script errors and handles the
        // data folder, which holds the server folder.
        server.Dispose();
        base.Dispose();
    }

    /// <summary>Rows of the players file, in the columns of GameServer.Header.</summary>
    private void Players(params string[] rows)
    {
        // The header always comes first, so calling this with no rows leaves a file with only the
        // header, which gives an empty ranking.
        File.WriteAllLines(Path.Combine(serverFolder, "players.csv"), new[] { GameServer.Header }.Concat(rows));
    }

    private void SomePlayers(string myLastChallenge)
    {
        // The caller is the "me" row, and the argument fills its second date field: today means
        // the day's free challenge is spent, an old date leaves it free. The rank asserts below
        // fit this data: p3's first date is old, so it is missing from both today tabs; in the
        // all-time challenge tab the eighth field (800, 700, 600, 100) puts "me" third and p4
        // fourth.
        Players("p1,阿强,0," + today + ",500,9000,70,800," + today + ",1",
                "me,小明,3," + today + ",900,1000,40,600," + myLastChallenge + ",4",
                "p3,小红,5,2000-01-01,0,5000,0,700," + today + ",2",
                "p4,大壮,2," + today + ",300,400,10,100," + today + ",3");
    }

    /// <summary>
    /// Each index is one row of the rank list held by the control object's click handler.
    /// </summary>
    private static tk2dUILayout Rank(int i) => GameObject.Find("control").GetComponent<ControllOnclickEvent>().layoutArrRank[i];

    private static string RankText(int i, string part) => Rank(i).transform.Find(part).GetComponent<tk2dTextMesh>().text;

    [Fact]
    public void ANewerVersionOnTheServerBringsTheUpdatePromptAndConfirmingOpensItsAddress()
    {
        // The file's first line is the version and the second the address that confirming the
        // prompt opens.
        File.WriteAllLines(Path.Combine(serverFolder, "version.txt"), new[] { "1.1", "http://127.0.0.1/tclm-1.1.apk" });
        ReturningUser();
        Assert.Equal("检测到新版本,是否升级?", Text(UI + "SecondaryConfirmationWindow/Info"));
        Do("click control secondConfirmBtnOnclick");
        Assert.Contains("open url: http://127.0.0.1/tclm-1.1.apk", output);
    }

    [Fact]
    public void TheSameVersionBringsNoPrompt()
    {
        ReturningUser();
        // Assert.Contains on the output list matches a whole entry, not part of one.
        Assert.Contains("getData:::-1", output);
        Assert.False(Active(UI + "SecondaryConfirmationWindow"));
    }

    [Fact]
    public void AFeedbackMessageReachesTheServerWithThePlayersImei()
    {
        ReturningUser();
        Do("click control showMsgWindow", "type " + UI + "msgWindow/TextInput 希望增加新英雄", "click control sendMsgOnclickEvent");
        // Trim drops the trailing newline, so this checks the last entry ends with a tab, the
        // imei, another tab and the message.
        Assert.EndsWith("\tme\t希望增加新英雄", File.ReadAllText(Path.Combine(serverFolder, "advice.txt")).Trim());
        Assert.Contains("1", output);
    }

    [Fact]
    public void TheRankTabsListThePlayersInOrderWithMedalsAndTheCallersOwnRank()
    {
        SomePlayers(today);
        ReturningUser();
        Do("click control showRankWindow");                        // today, challenge
        Assert.Equal(new[] { "阿强", "小明", "大壮" }, Enumerable.Range(0, 3).Select(i => RankText(i, "RoleName")));
        // The third row shows medal sprite 2, and the fourth row is hidden because only three
        // players played today.
        Assert.Equal(2, Rank(2).transform.Find("medalImg").GetComponent<tk2dSprite>().spriteId);
        Assert.False(Rank(3).gameObject.activeSelf);
        Assert.Equal("2", Text(UI + "rankWindow/Score"));
        Do("click control rankHistoryOnclick");                     // all time, challenge
        Assert.Equal("小红", RankText(1, "RoleName"));
        Assert.Equal("4", RankText(3, "RankId"));
        Assert.Equal("3", Text(UI + "rankWindow/Score"));
        Do("click control rankCommonOnclick");                      // all time, common
        Assert.Equal("9000", RankText(0, "scoreNum"));
        Assert.Equal("3", Text(UI + "rankWindow/Score"));
        Do("click control rankTodayOnclick");                       // today, common
        Assert.Equal(new[] { "小明", "阿强", "大壮" }, Enumerable.Range(0, 3).Select(i => RankText(i, "RoleName")));
        Assert.Equal("1", Text(UI + "rankWindow/Score"));
    }

    [Fact]
    public void AnEmptyRankingShowsNoRowsAndACallerNotListedKeepsTheScore()
    {
        Players();
        ReturningUser();
        Do("click control showRankWindow");
        // With no players, all 15 rows stay hidden and the score falls back to the caller's own
        // 123.
        Assert.All(Enumerable.Range(0, 15), i => Assert.False(Rank(i).gameObject.activeSelf));
        Assert.Equal("123", Text(UI + "rankWindow/Score"));
        // The file is rewritten while the game runs; the next tab click fetches again, so one row
        // appears while the caller, still absent, keeps 123.
        Players("p1,阿强,0," + today + ",500,9000,70,800," + today + ",1");
        Do("click control rankHistoryOnclick");
        Assert.True(Rank(0).gameObject.activeSelf);
        Assert.Equal("123", Text(UI + "rankWindow/Score"));
    }

    [Fact]
    public void TheChallengeWindowShowsTheLeaderAndAFreeEntryStartsTheBattleWithTheLeaderHero()
    {
        SomePlayers("2000-01-01");
        ReturningUser();
        Do("click control challengeGame", "wait 1");
        string window = UI + "challengeWindow/";
        Assert.Equal("本期队长：剑士", Text(window + "heroName"));
        Assert.Equal("玩家:阿强", Text(window + "infoBg1/roleName"));
        Assert.Equal("800", Text(window + "infoBg1/scoreNum"));
        Assert.Equal("3", Text(window + "infobg2/curRank"));
        Assert.Equal("3", Text(window + "infobg2/historyRank"));
        // The day count is only range-checked, since it depends on the date the test runs.
        Assert.InRange(int.Parse(Text(window + "day")), 0, 7);
        // The free entry leaves the 5 gems untouched, and the battle uses the leader's hero, ID
        // "0".
        Do("click control intoChallengeGame", "wait 6");
        Assert.Equal(1, GameController.m_ChallengeMode);
        Assert.Equal("0", Get<HeroController>("Hero").m_HeroID);
        Assert.Equal(5, GameController.m_GemNum);
    }

    [Fact]
    public void APaidEntryAsksFirstAndTakesAGemAndWithNoGemsSaysSo()
    {
        SomePlayers(today);
        ReturningUser();
        // With no gems, confirming the paid entry shows the shortage message; after setting 3 gems
        // and entering again, confirming takes one, leaving 2.
        GameController.m_GemNum = 0;
        Do("click control challengeGame", "wait 1", "click control intoChallengeGame", "wait 1");
        Assert.Equal("今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?", Text(UI + "SecondaryConfirmationWindow/Info"));
        Do("click control secondConfirmBtnOnclick", "wait 1");
        Assert.Equal("您的黄豆不足了,请明天再来挑战吧.", Text(UI + "SecondaryConfirmationWindow/Info"));
        GameController.m_GemNum = 3;
        Do("click control secondConfirmBtnOnclick", "wait 1", "click control challengeGame", "wait 1",
           "click control intoChallengeGame", "wait 1", "click control secondConfirmBtnOnclick");
        Assert.Equal(2, GameController.m_GemNum);
        Assert.Equal(1, GameController.m_ChallengeMode);
    }

    [Fact]
    public void PlayingAgainAfterAChallengeFetchesTheLeaderAndAsksForThePaidEntry()
    {
        SomePlayers(today);
        ReturningUser();
        // Challenge mode 1 makes the result screen's play-again button fetch the challenge window
        // instead of starting a plain game; paying then leaves 5 - 1 = 4 gems.
        GameController.m_ChallengeMode = 1;
        Do("scene ResultUI", "wait 0.1", "click control againGameOnclick", "wait 1");
        Assert.Equal("本期队长：剑士", Text(UI + "challengeWindow/heroName"));
        Do("click control intoChallengeGame", "wait 1");
        Assert.Equal("今日您已经免费挑战过了,再次挑战需要花费一个黄豆的入场费,继续挑战吗?", Text(UI + "SecondaryConfirmationWindow/Info"));
        Do("click control secondConfirmBtnOnclick");
        Assert.Equal(4, GameController.m_GemNum);
        Assert.NotNull(GameObject.Find("Hero"));
    }

    [Fact]
    public void AChallengeAnswerTooShortOrNoServerBringsTheRetryDialog()
    {
        Players();
        ReturningUser();
        Do("click control challengeGame", "wait 1");
        Assert.Equal("获取资料失败,请确认网络通畅后再试.", Text(UI + "SecondaryConfirmationWindow/Info"));
        Do("click control secondConfirmExit", "wait 16");           // the waiting timer is spent
        Assert.False(Active(UI + "SecondaryConfirmationWindow"));
        // With the server unreachable, the play-again fetch logs "error:::" and shows the same
        // failure dialog as an answer that is too short.
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:1");
        GameController.m_ChallengeMode = 1;
        Do("scene ResultUI", "wait 0.1", "click control againGameOnclick", "wait 16");
        Assert.Contains("error:::", output);
        Assert.Equal("获取资料失败,请确认网络通畅后再试.", Text(UI + "SecondaryConfirmationWindow/Info"));
        Assert.True(Active(UI + "SecondaryConfirmationWindow"));
    }

    [Fact]
    public void TheRetryAfterAFailureFetchesTheChallengeAgain()
    {
        SomePlayers(today);
        // The address is saved so it can be restored after the first fetch fails, letting the
        // confirm button's retry reach the server.
        string server = Environment.GetEnvironmentVariable("GAME_SERVER");
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:1");
        ReturningUser();
        Do("click control challengeGame", "wait 1");
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
        Do("click control secondConfirmBtnOnclick", "wait 16");
        Assert.Equal("本期队长：剑士", Text(UI + "challengeWindow/heroName"));
        Assert.True(Active(UI + "challengeWindow"));
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:1");
        GameController.m_ChallengeMode = 1;
        Do("scene ResultUI", "wait 0.1", "click control againGameOnclick", "wait 1");
        Environment.SetEnvironmentVariable("GAME_SERVER", server);
        Do("click control secondConfirmBtnOnclick", "wait 1");
        Assert.Equal("本期队长：剑士", Text(UI + "challengeWindow/heroName"));
    }
}
