/*
 * Builds the game's two scenes in code. Register maps each name to a builder that the engine calls
 * when it loads the scene, after clearing the object list. So every GameObject made inside a
 * builder joins that scene, and its behaviours get Awake the moment they are added. Because of
 * that, fields assigned after AddComponent are not yet set during that component's Awake, and the
 * order of steps below matters. Plane, Button and Star are the shared shapes: a textured square
 * plane, a clickable plane and an object kept out of the scene.
 */
using UnityEngine;

/// <summary>
/// The host's part: the game's two scenes, built in code as the Unity editor laid them out. The art
/// and the sounds are blank placeholders that carry only their names.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        Engine.AddScene("SplashScreen", BuildSplashScreen);
        Engine.AddScene("MainMenuScreen", BuildMainMenuScreen);
    }

    private static void BuildSplashScreen()
    {
        AddCamera();
        // The logo's atlas rectangle is 250 by 210 pixels.
        Material splash = new Material { name = "splash", mainTexture = new Texture { name = "splash" } };
        // On the 10-unit plane, scale 25 by 21 makes the logo 250 by 210 units.
        GameObject logo = Plane("Splash", splash, 25, 21);
        logo.AddComponent<SplashScreen>().Splash = logo.transform;
    }

    private static void BuildMainMenuScreen()
    {
        // The menu behaviour is woken here, before any of the fields assigned below are set.
        MainMenuScreen menu = AddCamera().AddComponent<MainMenuScreen>();

        // SettingsManager reads the settings file during this AddComponent, before its textures
        // are assigned.
        SettingsManager settings = new GameObject("SettingsManager").AddComponent<SettingsManager>();
        settings.EnTexture = new Texture { name = "text_en" };
        settings.RuTexture = new Texture { name = "text_ru" };
        GameObject audio = new GameObject("AudioManager");
        // The source must be added first, because AudioManager's Awake fetches it with
        // GetComponent.
        audio.AddComponent<AudioSource>();
        AudioManager audioManager = audio.AddComponent<AudioManager>();
        audioManager.MusicStyle1 = new AudioClip { name = "music_1" };
        audioManager.MusicStyle2 = new AudioClip { name = "music_2" };
        audioManager.ButtonClick = new AudioClip { name = "click" };
        new GameObject("LevelManager").AddComponent<LevelManager>();

        Material atlas = new Material { name = "atlas", mainTexture = new Texture { name = "atlas" } };
        // The title and both messages share this one material, so changing its mainTexture changes
        // all three.
        Material text = new Material { name = "text", mainTexture = settings.EnTexture };
        menu.PlayButton = Button("Play button", atlas);
        menu.SettingsButton = Button("Settings button", atlas);
        menu.PlusButton = Button("Plus button", atlas);
        menu.ExitButton = Button("Exit button", atlas);
        menu.SoundButton = Button("Sound button", atlas);
        menu.MusicButton = Button("Music button", atlas);
        menu.LanguageButton = Button("Language button", atlas);
        menu.ResetButton = Button("Reset button", atlas);
        menu.AboutButton = Button("About button", atlas);
        menu.FacebookButton = Button("Facebook button", atlas);
        menu.TwitterButton = Button("Twitter button", atlas);
        menu.YesButton = Button("Yes button", atlas);
        menu.NoButton = Button("No button", atlas);
        // The messages' atlas rectangles are 500 by 150 pixels; the title is drawn the same size.
        menu.ResetWarningMessage = Plane("Reset warning message", text, 50, 15).transform;
        menu.ExitWarningMessage = Plane("Exit warning message", text, 50, 15).transform;
        menu.Title = Plane("Title", text, 50, 15).transform;

        Material star = new Material { name = "star", mainTexture = new Texture { name = "star" } };
        // Engine.Prefab keeps the star objects out of the scene, so these behaviours get no Awake
        // and no frames; only clones made by Object.Instantiate run.
        menu.BackStar = Star("Back star", star).AddComponent<BackStar>();
        menu.FallingStar = Star("Falling star", star).AddComponent<FallingStar>();
    }

    /// <summary>
    /// The camera stands in front of the GUI (z -15 and -10), looking along +z.
    /// </summary>
    private static GameObject AddCamera()
    {
        GameObject camera = new GameObject("Main Camera");
        camera.AddComponent<Camera>();
        // Raycast hits only objects at or beyond the ray origin's z and keeps the nearest. So from
        // z -20, a GUI object at -15 is hit before one at -10 in the same spot.
        camera.transform.position = new Vector3(0, 0, -20);
        return camera;
    }

    /// <summary>
    /// A 10-unit square plane turned to face the camera, with its own 4-vertex mesh.
    /// </summary>
    private static GameObject Plane(string name, Material material, float width, float height)
    {
        GameObject plane = new GameObject(name);
        // The plane lies in x and z, so localScale.x and localScale.z set its width and height in
        // tens of units, while y stays 1.
        plane.transform.localScale = new Vector3(width, 1, height);
        // The corners run top-left, top-right, bottom-left, bottom-right of the texture. Each
        // plane gets its own Mesh, so changing one plane's UVs leaves the others alone.
        plane.AddComponent<MeshFilter>().mesh = new Mesh { uv = new[] { new Vector2(0, 1), new Vector2(1, 1),
                                                                        new Vector2(0, 0), new Vector2(1, 0) } };
        plane.AddComponent<Renderer>().sharedMaterial = material;
        return plane;
    }

    private static Transform Button(string tag, Material material)
    {
        GameObject button = Plane(tag, material, 9, 9);
        // The tag equals the name, so a behaviour can tell which button was hit with CompareTag.
        button.tag = tag;
        // Only buttons get a Collider, so the title and the messages never catch a click.
        button.AddComponent<Collider>();
        return button.transform;
    }

    private static GameObject Star(string name, Material material)
    {
        GameObject star = Engine.Prefab(name);
        // Scale 0.3 makes a star 3 units across.
        star.transform.localScale = new Vector3(0.3f, 1, 0.3f);
        star.AddComponent<Renderer>().sharedMaterial = material;
        return star;
    }
}
