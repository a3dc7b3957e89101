using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the player in-process, as typed commands do, with a data folder of its own.</summary>
public abstract class Game : IDisposable
{
    readonly TextWriter console = Console.Out;
    readonly StringWriter output = new StringWriter();
    protected readonly string data = Directory.CreateTempSubdirectory("lovetest").FullName;

    protected Game()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", data);
        Console.SetOut(output);
        Player.Launch();
    }

    /// <summary>Runs the commands, one a line, and returns what they printed.</summary>
    protected string Run(string commands)
    {
        int start = output.GetStringBuilder().Length;
        foreach (var line in commands.Split('\n')) Player.Command(line);
        return output.ToString().Substring(start);
    }

    protected static string Scene => Engine.sceneName;
    protected static GameObject Find(string name) => Player.Find(name);

    /// <summary>From launch to the category menu's NAME button and the name screen it opens.</summary>
    protected void ToNameScreen(string category)
    {
        Run($"wait 7\nclick lovebutton\nwait 3\nclick {category}\nwait 2");
        Assert.Equal("NameLevel", Scene);
    }

    /// <summary>A PNG of the given size, as the photo picker returns it.</summary>
    protected string Photo(int width, int height)
    {
        string path = Path.Combine(data, $"photo{width}x{height}.png");
        File.WriteAllBytes(path, new Texture2D(width, height).EncodeToPNG());
        return path;
    }

    /// <summary>The meter ended at the score, typed out its message in full, and shows the band's emoji.</summary>
    protected static void AssertResult(Transform indicator, int result, Text textarea, string fullText, GameObject[] emojis)
    {
        Assert.Equal(result + "%", indicator.GetComponent<Text>().text);
        Assert.False(string.IsNullOrEmpty(fullText));
        Assert.Equal(fullText, textarea.text);
        int band = result < 80 ? 0 : result < 90 ? 1 : result < 95 ? 2 : 3;
        Assert.Equal(new[] { band }, Enumerable.Range(0, 4).Where(i => emojis[i].activeSelf));
    }

    public void Dispose()
    {
        Console.SetOut(console);
        Directory.Delete(data, true);
    }
}
