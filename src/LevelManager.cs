using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// Keeps the player's progress through the levels: the number of levels passed in each layer, one
/// line a layer in the save folder.
/// </summary>
public class LevelManager : MonoBehaviour
{
    public static LevelManager Instance;

    // The layer that the levels screen opens on.
    public int CurrentLayerNumber;

    private List<int> passedLevels = new List<int>();

    void Awake()
    {
        Instance = this;

        if (File.Exists(ProgressPath()))
        {
            foreach (string line in File.ReadAllLines(ProgressPath()))
            {
                passedLevels.Add(int.Parse(line));
            }
        }
    }

    public void Serialize()
    {
        File.WriteAllLines(ProgressPath(), passedLevels.ConvertAll(levels => levels.ToString()));
    }

    public void ResetProgress()
    {
        passedLevels.Clear();
    }

    private static string ProgressPath()
    {
        return Path.Combine(Application.persistentDataPath, "progress.txt");
    }
}
