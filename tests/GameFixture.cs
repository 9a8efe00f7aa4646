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
    }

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

    public static string Toasts()
    {
        return string.Join("\n", Host.TakeLog());
    }
}
