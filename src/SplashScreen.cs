/*
 * Shows a splash quad, scaled to the screen and cropped to one region of its texture, for three
 * seconds, then loads the main menu scene, or sooner on a mouse press or the Android back key.
 */
using UnityEngine;

public class SplashScreen : MonoBehaviour
{
    public Transform Splash;
    private float timeToShow;

    void Start()
    {
        // Fit to screen.
        Camera.main.orthographicSize = Screen.height / 2;

        float size = 800f;
        // Scales against an 800-pixel reference height: a 1600-pixel screen gives ratio 2,
        // doubling the quad.
        float ratio = Screen.height / size;

        Splash.localScale *= ratio;
        timeToShow = 3f;

        SetUpUVs();
    }

    private void SetUpUVs()
    {
        Mesh mesh = Splash.GetComponent<MeshFilter>().mesh;

        mesh.uv = new[]{
            new Vector2(0.65722656f, 0.31933594f),
            new Vector2(0.9013672f,  0.31933594f),
            new Vector2(0.65722656f, 0.11425781f),
            new Vector2(0.9013672f,  0.11425781f),
        };
    }

    void Update()
    {
        timeToShow -= Time.deltaTime;

        // The timer has run out, or the left button is down during this frame.
        if (timeToShow <= 0 || Input.GetMouseButton(0))
        {
            Application.LoadLevel("MainMenuScreen");
        }

        if (Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Application.LoadLevel("MainMenuScreen");
            }
        }
    }
}
