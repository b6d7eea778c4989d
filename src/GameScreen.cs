/*
 * Base behaviour for Unity screens. Start fits the orthographic camera to the screen, derives size
 * factors relative to an 800-pixel-tall screen, builds regular and enlarged button scales from
 * them, then spawns the background and falling stars. Subclasses read these protected fields and
 * use ScaleButton for hover-style resizing. On quit it calls LevelManager's Serialize.
 */
using UnityEngine;

public abstract class GameScreen : MonoBehaviour
{
    public BackStar BackStar;
    public FallingStar FallingStar;
    public static float GuiScale = 10.0f;

    protected int GuiPositionZ = -15;
    protected int GuiPositionSecondaryZ = -10;

    protected int GuiButtonDistance = 15;

    protected float GuiSpeed = 7.0f;
    protected float commonDh;
    protected float buttonDh;
    protected float textDh;
    protected float iconDh;
    protected float starDh;

    protected Vector3 commonButtonRegularScale;
    private Vector3 commonButtonLargeScale;
    protected Vector3 playButtonRegularScale;
    private Vector3 playButtonLargeScale;

    protected virtual void Start()
    {
        // Orthographic size is half the visible height in world units, so one unit maps to one
        // pixel; integer division drops half a pixel on odd heights.
        Camera.main.orthographicSize = Screen.height / 2;

        // Example: a 600-pixel screen gives 0.75 and a 400-pixel screen gives 0.5.
        float dh800 = Screen.height / 800.0f;
        commonDh = dh800;

        buttonDh = dh800;
        // Both short-screen branches use 1.3, so a 400-pixel screen gets 0.5 × 1.3 = 0.65.
        if (Screen.height < 480)
        {
            buttonDh *= 1.3f;
        }
        else if (Screen.height < 600)
        {
            buttonDh *= 1.3f;
        }

        textDh = dh800;
        if (Screen.height < 480)
        {
            textDh *= 1.15f;
        }
        else if (Screen.height < 600)
        {
            textDh *= 1.3f;
        }

        // Icons and stars grow even on tall screens: at 1080 pixels, 1.35 × 1.2 = 1.62.
        iconDh = dh800;
        if (Screen.height < 480)
        {
            iconDh *= 2.0f;
        }
        else if (Screen.height < 600)
        {
            iconDh *= 1.5f;
        }
        else
        {
            iconDh *= 1.2f;
        }

        starDh = dh800;
        if (Screen.height < 480)
        {
            starDh *= 2.5f;
        }
        else if (Screen.height < 600)
        {
            starDh *= 1.5f;
        }
        else
        {
            starDh *= 1.2f;
        }

        // Y stays 1 while X and Z scale; at 800 pixels this is 9 regular and 9.9 enlarged.
        commonButtonRegularScale = new Vector3(9.0f * buttonDh, 1, 9.0f * buttonDh);
        commonButtonLargeScale = commonButtonRegularScale * 1.1f;

        playButtonRegularScale = new Vector3(20.0f * buttonDh, 1, 20.0f * buttonDh);
        playButtonLargeScale = playButtonRegularScale * 1.1f;

        // The result is truncated: 15 × 0.75 = 11.25 becomes 11.
        GuiButtonDistance = (int)(GuiButtonDistance * commonDh);

        SetUpBackgroundStars();
        SetUpFallingStars();
    }

    protected virtual void SetUpGui()
    {
    }

    protected void SetUpBackgroundStars()
    {
        for (int i = 0; i < 50; i++)
        {
            Instantiate(BackStar);
        }
    }

    protected void SetUpFallingStars()
    {
        Instantiate(FallingStar);
    }

    /// <summary>
    /// The scale vectors are zero until Start has run. The "Play button" tag selects the play
    /// sizes, and any other tag selects the common ones.
    /// </summary>
    protected void ScaleButton(Transform button, bool scale)
    {
        if (scale)
        {
            if (button.CompareTag("Play button"))
            {
                button.gameObject.transform.localScale = playButtonLargeScale;
            }
            else
            {
                button.gameObject.transform.localScale = commonButtonLargeScale;
            }
        }
        else
        {
            if (button.CompareTag("Play button"))
            {
                button.gameObject.transform.localScale = playButtonRegularScale;
            }
            else
            {
                button.gameObject.transform.localScale = commonButtonRegularScale;
            }
        }
    }

    protected virtual void OnApplicationQuit()
    {
        LevelManager.Instance.Serialize();
    }
}
