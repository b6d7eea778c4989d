/*
 * Turns typed lines into engine frames. Start sets the screen, platform and frame time, registers
 * the scenes and loads the first one. Main then hands each line to Run until input ends or the
 * engine stops. Run sets the mouse and key state that Input reports and calls Engine.Frame. So
 * press, release and back each cost one frame, click costs two and wait many, while show prints
 * the scene without running a frame. The tests call Start and Run directly, on this same path.
 */
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// Starts the game on "SplashScreen" and plays it from typed commands, one a line, in frames of 1/60 s.
/// Arguments: optional WIDTH HEIGHT (pixels) and --android (the back key works).
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        Start(args);
        string line;
        // IsRunning is tested before reading, so once a frame or the quit command stops the
        // engine, no further line is read.
        while (Engine.IsRunning && (line = Console.ReadLine()) != null)
        {
            Run(line);
        }
        // If input ends with the game still running, the game still quits, so behaviours get
        // OnApplicationQuit.
        if (Engine.IsRunning)
        {
            Engine.Quit();
        }
    }

    public static void Start(string[] args)
    {
        // Every argument but --android must parse as an int or Start throws. The size is used only
        // when exactly two numbers remain: "640 400" gives 640 by 400, and a single number falls
        // back to 1280 by 800.
        int[] size = args.Where(arg => arg != "--android").Select(int.Parse).ToArray();
        Screen.width = size.Length == 2 ? size[0] : 1280;
        Screen.height = size.Length == 2 ? size[1] : 800;
        Application.platform = args.Contains("--android") ? RuntimePlatform.Android : RuntimePlatform.LinuxPlayer;
        Time.deltaTime = 1 / 60f;
        // Registration must come before Engine.Start, which looks the first scene up by name.
        Scenes.Register();
        Engine.Start("SplashScreen");
    }

    public static void Run(string command)
    {
        // A blank line yields no words, and FirstOrDefault then gives null, the case that does
        // nothing.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case null:
                break;
            case "press":
                // The position stays set after this frame, so a later release happens where the
                // press was.
                Input.mousePosition = new Vector3(Number(words[1]), Number(words[2]), 0);
                Frame(true, false, KeyCode.None);
                break;
            case "release":
                Frame(false, true, KeyCode.None);
                break;
            case "click":
                Run("press " + words[1] + " " + words[2]);
                Run("release");
                break;
            case "back":
                Frame(false, false, KeyCode.Escape);
                break;
            case "wait":
                // The frame count is S times 60, rounded: "wait 0.5" runs 30 frames, "wait 3.1"
                // runs 186, and zero or less runs none.
                for (int frame = 0; frame < Math.Round(Number(words[1]) * 60); frame++)
                {
                    Frame(false, false, KeyCode.None);
                }
                break;
            case "show":
                Show();
                break;
            case "quit":
                Engine.Quit();
                break;
            default:
                Console.WriteLine("commands: press X Y, release, click X Y, back, wait S, show, quit");
                break;
        }
    }

    private static void Frame(bool held, bool up, KeyCode key)
    {
        // After a quit, commands run no frames.
        if (Engine.IsRunning)
        {
            Input.mouseButtonHeld = held;
            Input.mouseButtonUp = up;
            // Each frame overwrites all three inputs, so a back or a release lasts exactly one
            // frame.
            Input.keyDown = key;
            Engine.Frame();
        }
    }

    /// <summary>
    /// One line for each active object: name, tag, and for what is drawn its screen centre and size in
    /// pixels, its texture and its first UV.
    /// </summary>
    private static void Show()
    {
        Camera camera = Camera.main;
        // The camera's orthographicSize is half the screen height in world units, so this gives
        // pixels per unit.
        float pixelsPerUnit = Screen.height / 2f / camera.orthographicSize;
        foreach (GameObject item in Engine.Objects.Where(o => o.activeSelf))
        {
            string line = item.name + " [" + item.tag + "]";
            Renderer renderer = item.GetComponent<Renderer>();
            if (renderer != null)
            {
                Transform transform = item.transform;
                // Screen y grows upward from the bottom, as Camera.ScreenPointToRay takes it, so a
                // printed point can be fed back to press or click. A plane is 10 units across at
                // scale 1, and its x and z scales set its width and height.
                line += " at " + Pair(Screen.width / 2f + (transform.position.x - camera.transform.position.x) * pixelsPerUnit,
                                      Screen.height / 2f + (transform.position.y - camera.transform.position.y) * pixelsPerUnit)
                        + " size " + Pair(10 * transform.localScale.x * pixelsPerUnit, 10 * transform.localScale.z * pixelsPerUnit)
                        + (renderer.enabled ? "" : " hidden") + " texture " + renderer.sharedMaterial.mainTexture.name;
            }
            MeshFilter meshFilter = item.GetComponent<MeshFilter>();
            if (meshFilter != null)
            {
                line += " uv " + Pair(meshFilter.mesh.uv[0].x, meshFilter.mesh.uv[0].y);
            }
            Console.WriteLine(line);
        }
    }

    private static float Number(string text)
    {
        // Invariant culture makes "3.1" parse the same under any system locale.
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static string Pair(float first, float second)
    {
        // Prints up to four decimals with trailing zeros dropped, e.g. (640, 375) or (0.125,
        // 0.25).
        return string.Format(CultureInfo.InvariantCulture, "({0:0.####}, {1:0.####})", first, second);
    }
}
