/*
 * Drives the game by text commands in place of Unity's player loop. Begin resets the world,
 * registers the scene builders and loads Game0. Each Run applies one command to an object found by
 * path, then advances frames until the count is used up or TJApp.quit is set. It then reports
 * every active Text whose text changed since its last report. Console output during Run is
 * captured and returned as a string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the frames and the typed commands: click PATH, type PATH TEXT, key NAME, wait SECONDS, menu PATH ITEM.
/// After each command it prints "PATH: text" for each active Text that changed.
/// </summary>
public static class Host
{
    /// <summary>
    /// Holds the last reported text of each Text. A missing entry counts as empty, so a Text that
    /// still holds "" is never printed.
    /// </summary>
    static readonly Dictionary<Text, string> shown = new Dictionary<Text, string>();

    /// <summary>Starts from an empty world, with PlayerPrefs as their file holds them, and loads "Game0".</summary>
    public static string Begin()
    {
        World.Reset();
        shown.Clear();
        TJApp.quit = false;
        SceneManager.scenes["Game0"] = Scenes.Game0;
        SceneManager.scenes["Game1"] = () => Scenes.Level(1);
        SceneManager.scenes["Game2"] = () => Scenes.Level(10);
        SceneManager.LoadScene("Game0");
        // Step divided by itself rounds to one frame.
        return Run("wait " + World.Step);
    }

    public static string Run(string line)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        int frames = 1;
        try
        {
            // The line splits into at most three parts, so typed text keeps its spaces: "type X
            // COINS2 5" gives path X and text "COINS2 5".
            var parts = line.Split(' ', 3);
            switch (parts[0])
            {
                case "click":
                    Find(parts[1]).GetComponent<Button>().onClick.Invoke();
                    break;
                case "type":
                    Find(parts[1]).GetComponent<InputField>().text = parts.Length > 2 ? parts[2] : "";
                    break;
                case "key":
                    Input.Press(Enum.Parse<KeyCode>(parts[1]));
                    break;
                case "wait":
                    // With a step of 0.02, "wait 1" runs round(50) = 50 frames.
                    frames = (int)Math.Round(float.Parse(parts[1]) / World.Step);
                    break;
                case "menu":
                    var target = Find(parts[1]);
                    // Only scripts on the target itself count. If no method has a matching
                    // ContextMenu name, First throws, and the catch below reports it.
                    var (script, item) = target.GetComponentsInChildren<MonoBehaviour>().Where(c => c.gameObject == target)
                        .SelectMany(c => c.GetType().GetMethods().Select(m => (c, m)))
                        .First(q => q.m.GetCustomAttribute<ContextMenu>()?.menuItem == parts[2]);
                    item.Invoke(script, null);
                    break;
                default:
                    throw new ArgumentException("未知命令: " + line);
            }
        }
        catch (Exception e)
        {
            // Invoke wraps an exception from a menu method, so the inner message is printed. The
            // frames still run after any error.
            Console.WriteLine((e.InnerException ?? e).Message);
        }
        for (int i = 0; i < frames && !TJApp.quit; i++)
        {
            World.Frame();
        }
        foreach (var text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => shown.GetValueOrDefault(t, "") != t.text))
        {
            shown[text] = text.text;
            Console.WriteLine(PathOf(text.transform) + ": " + text.text);
        }
        Console.SetOut(console);
        return output.ToString();
    }

    static GameObject Find(string path) => GameObject.Find(path) ?? throw new ArgumentException("找不到: " + path);

    static string PathOf(Transform t) => t.parent == null ? t.gameObject.name : PathOf(t.parent) + "/" + t.gameObject.name;
}
