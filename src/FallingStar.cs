using UnityEngine;

/// <summary>
/// A star that falls down across the screen, behind the GUI, and starts again at the top.
/// </summary>
public class FallingStar : MonoBehaviour
{
    void Start()
    {
        MoveToTop();
    }

    void Update()
    {
        // Half the screen height a second: the fall takes two seconds.
        Vector3 position = transform.position;
        position.y -= Screen.height / 2f * Time.deltaTime;
        transform.position = position;

        if (position.y < -Screen.height / 2f)
        {
            MoveToTop();
        }
    }

    private void MoveToTop()
    {
        transform.position = new Vector3(Random.Range(-Screen.width / 2f, Screen.width / 2f),
                                         Screen.height / 2f, 0);
    }
}
