using UnityEngine;

/// <summary>
/// A star of the background, at a random point of the screen behind the GUI.
/// </summary>
public class BackStar : MonoBehaviour
{
    void Start()
    {
        transform.position = new Vector3(Random.Range(-Screen.width / 2f, Screen.width / 2f),
                                         Random.Range(-Screen.height / 2f, Screen.height / 2f), 0);
    }
}
