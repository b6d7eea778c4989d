using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one game at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the game as the example starts it, on a fresh save folder, and keeps what it prints.
/// </summary>
public abstract class GameTest : IDisposable
{
    // Screen points of the menu's buttons on the default 1280 x 800 screen, once they are in.
    protected const string Play = "640 375", Settings = "60 60", Plus = "165 60", Exit = "1220 60",
        Sound = "60 585", Music = "60 480", Language = "60 375", Reset = "60 270", About = "60 165",
        Facebook = "165 270", Twitter = "165 165", Yes = "535 355", No = "745 355";

    private readonly StringWriter output = new StringWriter();
    protected readonly string saves = Directory.CreateTempSubdirectory().FullName;

    protected GameTest()
    {
        Console.SetOut(output);
        Application.persistentDataPath = saves;
    }

    public void Dispose()
    {
        Directory.Delete(saves, true);
    }

    protected static void Start(params string[] args)
    {
        Program.Start(args);
    }

    /// <summary>
    /// Starts the game and waits out the splash and the main buttons' slide.
    /// </summary>
    protected static void OpenMenu()
    {
        Start();
        Run("wait 4");
    }

    protected static void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Program.Run(command);
        }
    }

    /// <summary>
    /// What the game printed since the last call.
    /// </summary>
    protected string Printed()
    {
        string printed = output.ToString();
        output.GetStringBuilder().Clear();
        return printed;
    }

    protected static GameObject Find(string name)
    {
        return Engine.Objects.First(o => o.name == name);
    }

    protected static Vector3 Position(string name)
    {
        return Find(name).transform.position;
    }

    protected static Vector2 FirstUv(string name)
    {
        return Find(name).GetComponent<MeshFilter>().mesh.uv[0];
    }

    protected static string ResetWarningTexture()
    {
        return Find("Reset warning message").GetComponent<Renderer>().sharedMaterial.mainTexture.name;
    }

    protected string SavePath(string file)
    {
        return Path.Combine(saves, file);
    }
}
