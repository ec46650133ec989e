using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh menu scene of the host, with PlayerPrefs and the game's statics cleared,
/// and clicks as the host does.
/// </summary>
public abstract class GameTest
{
    protected readonly StringWriter log = new StringWriter();

    protected GameTest()
    {
        PlayerPrefs.DeleteAll();
        GUIManager.levelnum = GUIManager.VN = GUIManager.PradoSelected = 0;
        GUIManager.FreeCash = Gamemanager.nextl = Gamemanager.menu = false;
        GameBehave.LFail = GameBehave.Lcom = false;
        AudioListener.pause = false;
        AdsManager.Instance.largeOpen = AdsManager.Instance.smallOpen = false;
        Console.SetOut(log);
        Open();
    }

    protected static void Open()
    {
        Player.Run(Program.BuildOrder);
        Player.Frame(Program.Step);
    }

    protected static void Do(params string[] lines)
    {
        foreach (var line in lines)
            Program.Command(line);
    }

    protected static void ToLevel(string prado, int level) =>
        Do("Buttons Play", "PradoSelection " + prado, "Onlvlselect " + level, "wait 6");

    protected static GameObject O(string name) => Player.Objects.First(o => o.name == name);
    protected static bool On(string name) => O(name).activeInHierarchy;
    protected static bool Usable(string name) => O(name).GetComponent<Button>().interactable;
    protected static string ScoreText => O("GameScoreText").GetComponent<Text>().text;

    /// <summary>The names of the active objects whose name starts with the prefix, any case.</summary>
    protected static string[] Shown(string prefix) => Player.Objects
        .Where(o => o.activeInHierarchy && o.name.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
        .Select(o => o.name).ToArray();

    protected static string[] UsableLevels() => Enumerable.Range(1, Program.LevelCount).Where(l => Usable("Level " + l)).Select(l => l.ToString()).ToArray();
}
