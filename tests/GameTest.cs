using System;
using System.Collections;
using System.IO;
using System.Net;
using System.Net.Sockets;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The game as the host runs it, against the game server stand-in on 127.0.0.1, with its data in a
// folder of its own.
public abstract class GameTest
{
    protected static readonly GameServer Server;

    static GameTest()
    {
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N")));
        TcpListener free = new TcpListener(IPAddress.Loopback, 0);
        free.Start();
        int port = ((IPEndPoint)free.LocalEndpoint).Port;
        free.Stop();
        Environment.SetEnvironmentVariable("UNITY_WWW_HOST", "http://127.0.0.1:" + port);
        Server = new GameServer(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
        Server.Start(port);
        Scenes.Register();
    }

    // A new user's start; the shop opened from the menu button named.
    protected static string StartNew(string button = "")
    {
        Engine.Reset();
        PlayerPrefs.DeleteAll();
        Host.Start(button);
        return Host.Screen();
    }

    // A start of the kept user.
    protected static string Restart(string button = "")
    {
        Engine.Reset();
        Host.Start(button);
        return Host.Screen();
    }

    protected static Hashtable User { get { return Server.User(int.Parse(GameManager.userid)); } }

    // Runs a coroutine to its end, as a behaviour of the scene would.
    protected static void Run(IEnumerator routine)
    {
        Owner().StartCoroutine(routine);
        Host.Run();
    }

    protected static MonoBehaviour Owner()
    {
        return new GameObject("TestOwner").AddComponent<Owned>();
    }

    protected static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.Step();
        }
    }

    private class Owned : MonoBehaviour
    {
    }
}
