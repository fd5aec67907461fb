using UnityEngine;

/// <summary>
/// Ends the run once a death() has set test: shows the lose window and stops time.
/// </summary>
public class testLevel1 : MonoBehaviour
{
    public static bool test;
    public GameObject lose;

    void LateUpdate()
    {
        // death() runs from Invoke, after this frame's Updates, so the flag is cleared a frame
        // later, when every Update (adss's ad among them) has seen it.
        if (test && lose.activeSelf)
        {
            test = false;
        }
        else if (test)
        {
            lose.SetActive(true);
            Time.timeScale = 0;
        }
    }
}
