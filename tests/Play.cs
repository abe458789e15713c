// Test helper: one game (or SDK sample) started the way the host starts it, on a fresh save folder
// and its own game server stand-in, driven by the host's typed lines.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using UnityEngine;
using UnityEngine.UI;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public sealed class Play : IDisposable
{
    public readonly GameServer Server = new GameServer();
    public readonly string Data = Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
    readonly string level;
    public Runner Runner;
    /// <summary>What the first start printed.</summary>
    public readonly string Opened;

    public Play(string level = "game")
    {
        this.level = level;
        Opened = Start();
    }

    public string Start()
    {
        Runner = new Runner(level, Data, Server.Url);
        return Runner.Begin();
    }

    public string Do(params string[] lines)
    {
        var output = new StringBuilder();
        foreach (string line in lines) output.Append(Runner.Run(line));
        return output.ToString();
    }

    /// <summary>Taps far enough apart for the 100 ms tap guard.</summary>
    public string Tap(int times)
    {
        var output = new StringBuilder();
        for (int i = 0; i < times; i++) { Thread.Sleep(110); output.Append(Do("TriggerEngine.TapGetExp")); }
        return output.ToString();
    }

    /// <summary>Frames of game time with no wall-clock wait.</summary>
    public static void Frames(float seconds)
    {
        for (float t = 0; t < seconds; t += 0.5f) Engine.Tick(0.5f);
    }

    /// <summary>From a fresh save through the opening to the training screen with a named monster.</summary>
    public string NewMonster(string name = "Taro")
    {
        Do("SceneManager.TitleMove");
        for (int i = 0; i < 19; i++) Do("OpManager.NextScene");
        return Do("type inputField " + name, "NameSet.SaveText", "SceneManager.NewMonsterStart");
    }

    public static T Get<T>() where T : UnityEngine.Object { return UnityEngine.Object.FindObjectOfType<T>(); }
    public static StatusEngine Status { get { return Get<StatusEngine>(); } }
    public static BattleStatusEngine Battle { get { return Get<BattleStatusEngine>(); } }
    public static string Text(string path) { return Runner.Find(path).GetComponent<Text>().text; }
    public static bool Shown(string path) { return Runner.Find(path).activeSelf; }

    public void Dispose()
    {
        Server.Dispose();
        try { Directory.Delete(Data, true); } catch (IOException) { }
    }
}
