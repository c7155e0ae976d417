using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the start program does and drives it by its typed commands.
/// </summary>
public abstract class GameTest
{
    protected static string Start(bool keepSave = false)
    {
        if (!keepSave)
        {
            File.Delete("PlayerPrefs.json");
        }
        return Host.Begin();
    }

    /// <summary>A new game, through the intro, up to "Game1".</summary>
    protected static string NewGame()
    {
        Start();
        return Run("click Canvas/Start", "wait 4", "click Intro/Next", "wait 4", "click Intro/Next");
    }

    protected static string Run(params string[] commands) => string.Concat(commands.Select(Host.Run));

    protected static T Find<T>(string path) => GameObject.Find(path).GetComponent<T>();

    protected static GameManager.SaveData Data => SingleMono<GameManager>.Instance.saveData;
}
