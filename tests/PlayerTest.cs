using System;
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>A fresh player at the Loading scene, with its own data folder; each test ends with no script error.</summary>
public abstract class PlayerTest : DataFolder
{
    protected const string UI = "tk2dCamera0/tk2dUIManager/";
    protected const string Cards = UI + "roleMainUI/ScrollableArea_Horizontal/Content/";
    protected readonly List<string> output = new List<string>();

    protected PlayerTest()
    {
        // Nothing listens on port 1: calls to the game server fail at once.
        Environment.SetEnvironmentVariable("GAME_SERVER", "127.0.0.1:1");
        Engine.output = output.Add;
        Player.Start();
    }

    protected static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Player.Run(command);
        }
    }

    /// <summary>
    /// Start-up into the main menu as a returning user, who gets no create-role window. The wait
    /// lets a window animation that an earlier test left in the scripts' static state run out.
    /// </summary>
    protected static void ReturningUser()
    {
        GameController.isNewUser = "1";
        Do("wait 4.5");
    }

    protected static T Get<T>(string path) where T : Component => GameObject.Find(path).GetComponent<T>();

    protected static string Text(string path) => Get<tk2dTextMesh>(path).text;

    protected static bool Active(string path) => GameObject.Find(path).activeSelf;

    public override void Dispose()
    {
        Assert.Empty(Engine.errors);
        base.Dispose();
    }
}
