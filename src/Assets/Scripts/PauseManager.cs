/*
 * Pause stops scaled game time by setting Time.timeScale to zero.
 */
using UnityEngine;

public static class PauseManager
{
    public static void Pause()
    {
        Time.timeScale = 0f;
    }
}
