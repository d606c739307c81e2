/*
 * Exposes an inspector-filled array of screen objects through a static reference. A newer instance
 * replaces the older one.
 */
using UnityEngine;

public class ScreensManager : MonoBehaviour
{
    public static ScreensManager screensManager;

    public GameObject[] screens;

    void Awake()
    {
        if (screensManager != null)
        {
            Destroy(screensManager.gameObject);
        }

        screensManager = this;
    }
}
