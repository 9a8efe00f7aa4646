// Boots the real game once for all tests: the server stand-in on a free port, the Game object, the lobby.
using System;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

public class GameFixture : IDisposable
{
    public GameFixture()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS", null);
        TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
        probe.Start();
        int port = ((IPEndPoint)probe.LocalEndpoint).Port;
        probe.Stop();
        string url = "http://127.0.0.1:" + port;
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", url);
        GameServer.Start(url);
        new GameObject("Game").AddComponent<Game>();
        Host.Run(2);
        BootLog = Play.Log();
        BootMain = new string[] { Application.loadedLevelName, Play.Find("Lobby/Main").transform.localPosition.x.ToString(),
            Play.Text("Lobby/Main/Level"), Play.Text("Lobby/Main/Hp"), Play.Text("Lobby/Main/Attack"),
            Play.Text("Lobby/Main/Def"), Play.Text("Lobby/Main/Skill/Name") };
    }

    /// <summary>What the boot logged, and the level, main panel x and summary labels right after it.</summary>
    public static string BootLog;
    public static string[] BootMain;

    public void Dispose()
    {
        GameServer.Stop();
    }
}

[CollectionDefinition("Game")]
public class GameCollection : ICollectionFixture<GameFixture>
{
}

/// <summary>What the tests do the way the example's commands do it.</summary>
public static class Play
{
    public static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        Assert.True(go != null, "no object at " + path);
        return go;
    }

    public static void Click(string path, float wait = 0.6f)
    {
        Find(path).SendMessage("OnClick");
        Host.Run(wait);
    }

    public static string Text(string path)
    {
        return Find(path).GetComponent<UILabel>().text;
    }

    public static string Sprite(string path)
    {
        return Find(path).GetComponent<UISprite>().spriteName;
    }

    /// <summary>The log lines since the last call, as one text.</summary>
    public static string Log()
    {
        return string.Join("\n", Host.TakeLog());
    }

    /// <summary>A new player (plus the given save keys and values) back in a freshly loaded lobby.</summary>
    public static void NewGame(params object[] save)
    {
        PlayerPrefs.DeleteAll();
        for (int i = 0; i + 1 < save.Length; i += 2)
        {
            if (save[i + 1] is int)
            {
                PlayerPrefs.SetInt((string)save[i], (int)save[i + 1]);
            }
            else
            {
                PlayerPrefs.SetString((string)save[i], save[i + 1].ToString());
            }
        }
        GameData.Singleton.Load();
        Game.Singleton.LastBattleWon = false;
        GameScene.Singleton.SetGameTimeScale(1f);
        Application.LoadLevel("Lobby");
        Host.Run(1);
        Host.TakeLog();
    }
}
