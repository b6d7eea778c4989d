using System;
using System.IO;
using UnityEngine;

/// <summary>
/// Holds the player's settings, read back from the save folder when the scene starts.
/// </summary>
public class SettingsManager : MonoBehaviour
{
    public static SettingsManager Instance;

    // The reset warning's texture in each language.
    public Texture EnTexture;
    public Texture RuTexture;

    // With no settings file: sound on, music on in style 1, English.
    public bool IsSoundsOn = true;
    public bool IsMusicOn = true;
    public int MusicStyle = 1;
    public Language Language = Language.En;

    void Awake()
    {
        Instance = this;

        if (File.Exists(SettingsPath()))
        {
            string[] settings = File.ReadAllLines(SettingsPath());
            IsSoundsOn = bool.Parse(settings[0]);
            IsMusicOn = bool.Parse(settings[1]);
            MusicStyle = int.Parse(settings[2]);
            Language = Enum.Parse<Language>(settings[3]);
        }
    }

    public void Serialize()
    {
        File.WriteAllLines(SettingsPath(), new[] { IsSoundsOn.ToString(), IsMusicOn.ToString(),
                                                   MusicStyle.ToString(), Language.ToString() });
    }

    private static string SettingsPath()
    {
        return Path.Combine(Application.persistentDataPath, "settings.txt");
    }
}
