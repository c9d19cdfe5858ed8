/*
 * Gives the running platform's name as text from Application.platform.
 */
using UnityEngine;

public static class Settings
{
    public static string Platform => Application.platform.ToString();
}
