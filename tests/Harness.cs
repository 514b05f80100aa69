// Runs the app as the example does: a fresh engine and data folder per start, typed commands, the output back.
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using Common.Cryptography;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
    // A closed local port: requests fail at once, as with no server.
    public const string NoServer = "http://127.0.0.1:9";

    static string data, refusing;

    // The access-code server stand-in (it refuses every code), run once in this process on a free port.
    public static string Refusing
    {
        get
        {
            if (refusing == null)
            {
                var probe = new TcpListener(IPAddress.Loopback, 0);
                probe.Start();
                string port = ((IPEndPoint)probe.LocalEndpoint).Port.ToString();
                probe.Stop();
                var main = Assembly.Load("AccessCodeServer").EntryPoint;
                new Thread(() => main.Invoke(null, new object[] { new[] { port } })) { IsBackground = true }.Start();
                Thread.Sleep(300);
                refusing = "http://127.0.0.1:" + port;
            }
            return refusing;
        }
    }

    static Harness()
    {
        SceneRegistry.RegisterAll();
    }

    // Fresh engine (platform and server set), prefs (key, value pairs; int or string) saved, scene loaded; the output.
    public static string Start(string scene, object[] prefs = null, string platform = null, string server = NoServer)
    {
        Environment.SetEnvironmentVariable("UNITY_PLATFORM", platform);
        Environment.SetEnvironmentVariable("UNITY_WWW_SERVER", server);
        if (data != null && Directory.Exists(data))
            Directory.Delete(data, true);
        data = Path.Combine(Path.GetTempPath(), "app-test-" + Guid.NewGuid().ToString("N"));
        return Capture(() =>
        {
            Host.Start(data);
            for (int i = 0; prefs != null && i < prefs.Length; i += 2)
            {
                if (prefs[i + 1] is int n) PlayerPrefs.SetInt((string)prefs[i], n);
                else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
            }
            PlayerPrefs.Save();
            Application.LoadLevel(scene);
            Host.RunFrame();
            Host.RunFrame();
        });
    }

    // Quits as the example does at the end of its input, then starts again on the same data folder; the output.
    public static string Restart(string scene)
    {
        return Capture(() =>
        {
            Host.Quit();
            Host.Start(data);
            Application.LoadLevel(scene);
            Host.RunFrame();
            Host.RunFrame();
        });
    }

    // Runs commands, one a line; the output with the app's log lines.
    public static string Run(string commands)
    {
        return Capture(() =>
        {
            foreach (var line in commands.Split('\n'))
                Commands.Execute(line, Console.Out);
        });
    }

    // The active object of that name or path, or null.
    public static GameObject Get(string path)
    {
        return Commands.Find(path, TextWriter.Null);
    }

    public static bool Shown(string path)
    {
        return Get(path) != null;
    }

    public static string Text(string path)
    {
        return Get(path).GetComponent<tk2dTextMesh>().text;
    }

    public static string Encrypt(string text)
    {
        return AES.Encrypt(text, "loginPassword");
    }

    public static string Decrypt(string key)
    {
        return AES.Decrypt(PlayerPrefs.GetString(key), "loginPassword");
    }

    // The saved state that a passed access check, PIN creation and both security questions leave.
    public static object[] Verified(params object[] more)
    {
        var prefs = new object[]
        {
            "AccessCode", Encrypt("CODE42"), "pinText", Encrypt("1234"), "pinAttempts", 0,
            "question", Encrypt(Example.Scenes.Login.Questions[0]), "answer", Encrypt("Rex"),
            "question2", Encrypt(Example.Scenes.Login.Questions[1]), "answer2", Encrypt("Leeds"),
            "questionAttempts", 0, "AccessCodeVerified", 1
        };
        var all = new object[prefs.Length + more.Length];
        prefs.CopyTo(all, 0);
        more.CopyTo(all, prefs.Length);
        return all;
    }

    static string Capture(Action action)
    {
        var previous = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(previous); }
        return output.ToString();
    }
}

// The game has a class named Example; declaring the namespace here makes "Example" name the host program.
namespace Example { }
