/*
 * Keeps a static handle to the latest awakened instance. GameManager uses the children of its
 * transform as checkpoint spawn points, looked up by index.
 */
using UnityEngine;

public class CheckPointsManager : MonoBehaviour
{
    public static CheckPointsManager checkPointsManager;

    private void Awake()
    {
        if (checkPointsManager != null)
        {
            Destroy(checkPointsManager);
        }
        checkPointsManager = this;

    }

    public void SpawnPlayers()
    {

    }
}
