/*
 * Holds the PlayerPrefs key under which checkpoint progress is stored as JSON.
 */
using UnityEngine;

public static class PlayerPrefsOptions
{
    public static string lastCheckPointData = "lastCheckPoint";
}
