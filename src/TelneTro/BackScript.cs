/*
 * Pressing Cancel leaves a sub-screen. In build index 0 it reactivates menu screen 0 and hides
 * this object; in any other scene it asks UIManager to hide the controls screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class BackScript : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetButtonDown("Cancel"))
        {
            if (SceneManager.GetActiveScene().buildIndex == 0)
            {
                ScreensManager.screensManager.screens[0].SetActive(true);
                gameObject.SetActive(false);
            }
            else
            {
                UIManager.uIManager.ShowControlsScreen(false);
            }
        }
    }
}
