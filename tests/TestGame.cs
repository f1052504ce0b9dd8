/*
 * Shared harness for the tests: Load resets every fake SDK, ad and log object and all PlayerPrefs,
 * applies the optional chapter and save setup, then loads a scene; Run feeds text commands to
 * Host; the finders read the live hierarchy. All output is gathered by swapping Console.Out. Tests
 * run one at a time because this state is static and shared.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game the way the start does, from a new player unless a save is given, and runs
/// the player's commands, returning what they printed.
/// </summary>
public static class TestGame
{
    /// <summary>
    /// Path prefixes that tests join with child names to form full hierarchy paths.
    /// </summary>
    public const string StartUI = "Canvas/StartPanel/", Select = "Canvas/SelectRolePanel/", Teach = "Canvas/TeachPanel/";

    /// <summary>
    /// passChapter of -1 leaves savePassChapterI unset, like a new player.
    /// </summary>
    public static string Load(string scene = "Main", ChannelType channel = ChannelType.General, int passChapter = -1, Action save = null)
    {
        PlayerPrefs.DeleteAll();
        PaymentSDK.getInstance.answerPaid = false;
        PaymentSDK.getInstance.specialUser = false;
        PaymentSDK.getInstance.haveInternet = true;
        JALDELIXControl.QUARORIOControl.getPushImpl().answerType = PushType.VIDEO;
        JALDELIXControl.QUARORIOControl.getPushImpl().answerCode = AdPlayResultCode.VIDEO;
        GMGSDK.Data.isStrictUI = false;
        LogPageManager.Instance.records.Clear();
        AndroidJavaObject.answers.Clear();
        Application.platform = RuntimePlatform.LinuxPlayer;
        if (passChapter != -1) PlayerPrefs.SetInt("savePassChapterI", passChapter);
        // The callback runs after the chapter is set, so it can overwrite it and anything else in
        // the save.
        save?.Invoke();
        return Capture(() => Host.Load(scene, channel));
    }

    /// <summary>Owns heroes, wings and pets in the save: "savePlayer1" = "1_0_1_-1" and so on.</summary>
    public static void Own(string key, string value) => PlayerPrefs.SetString(key, value);

    /// <summary>
    /// Commands run in the given order and their output is returned as one string.
    /// </summary>
    public static string Run(params string[] lines) => Capture(() => { foreach (string l in lines) Host.Run(l); });

    /// <summary>
    /// Two frames are stepped so the panel switch has finished before tests check it.
    /// </summary>
    public static string EnterSelectRole() => Run("toggle " + StartUI + "AgreeToggle on", "click " + StartUI + "StartBtn", "frame 2");

    public static GameObject Find(string path) => Host.Find(path);
    /// <summary>
    /// Uses activeInHierarchy, so an object under a hidden parent counts as not shown.
    /// </summary>
    public static bool Shown(string path) => Host.Find(path).activeInHierarchy;
    public static string TextOf(string path) => Host.Find(path).GetComponent<UnityEngine.UI.Text>().text;

    public static string Capture(Action action)
    {
        var writer = new StringWriter();
        TextWriter old = Console.Out;
        Console.SetOut(writer);
        // Console.Out is restored even if the action throws, so later tests do not write into this
        // writer.
        try { action(); }
        finally { Console.SetOut(old); }
        return writer.ToString();
    }
}
