/*
 * On Submit, destroys the persistent Memory and SoundsManager objects and deletes the saved
 * checkpoint key, then loads build index 0.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ToMenu : MonoBehaviour
{

    // Update is called once per frame
    void Update()
    {
        if (Input.GetButtonDown("Submit"))
        {
            Destroy(Memory.memory.gameObject);
            Destroy(SoundsManager.soundsManager.gameObject);
            PlayerPrefs.DeleteKey(PlayerPrefsOptions.lastCheckPointData);
            SceneManager.LoadScene(0);
        }
    }
}
