/*
 * Resets Time.timeScale to 1 when started, so time runs normally.
 */
using UnityEngine;

public class multyResolution : MonoBehaviour 
{
    void Start()
    {
        Time.timeScale = 1;
    }
}
