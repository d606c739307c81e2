/*
 * Drives stick or keyboard navigation of a vertical pause menu whose buttons are this object's
 * children, highlighting one at a time and running its action on Submit. Start caches the children
 * and highlights the first. Update moves the focus index and dispatches by that index. SetFocus
 * restyles the old and new entries.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class PauseBtnsController : MonoBehaviour
{
    private Transform[] buttons;
    [SerializeField] private int focusedFontSize = 20;

    /// <summary>
    /// Set after a step so that holding the stick moves the focus by only one button. It is cleared
    /// once the axis is back at rest.
    /// </summary>
    private bool btnIsPressed;



    private int focusedButton;

    private int previousButton;

    private int originFontSize;

    private void Start()
    {
        previousButton = 0;
        btnIsPressed = false;
        // Ziskam button-children komponenty
        buttons = new Transform[this.gameObject.transform.childCount];
        for (int i = 0; i < this.gameObject.transform.childCount; i++)
        {
            buttons[i] = this.gameObject.transform.GetChild(i);
        }
        focusedButton = 0;
        // The unfocused size is read from the first button only, so all buttons are assumed to
        // share it. With no children this indexing throws.
        originFontSize = buttons[0].GetComponentInChildren<Text>().fontSize;
        // Zameriam sa na zaciatocny btn
        SetFocus(buttons[focusedButton]);
    }

    private void Update()
    {
        // Set after an up step so that the down and Submit checks skip this frame. Because & binds
        // tighter than ||, the button press always counts, but the axis counts only while not
        // latched.
        bool moved = false;
        // Pohbyujem sa nad ktorym buttonom som
        if (Input.GetButtonDown("Up") || Input.GetAxisRaw("Up") > 0.2f & !btnIsPressed)
        {
            if (focusedButton != 0)
            {
                btnIsPressed = true;
                previousButton = focusedButton;
                focusedButton--;
                SetFocus(buttons[focusedButton]);
                SoundsManager.soundsManager.ButtonTaggle();
                moved = true;
            }
        }
        // Down reuses the "Up" axis with a negative threshold. On the last button
        // (buttons.Length-1) nothing moves.
        if (!moved && (Input.GetButtonDown("Down") || Input.GetAxisRaw("Up") < -0.2f & !btnIsPressed))
        {
            if (focusedButton != buttons.Length-1)
            {
                btnIsPressed = true;
                previousButton = focusedButton;
                focusedButton++;
                SetFocus(buttons[focusedButton]);
                SoundsManager.soundsManager.ButtonTaggle();
                moved = true;
            }
        }
        // Ked stisnem Enter tak sa vykona funkcia z focused buttonu
        if (!moved && Input.GetButtonDown("Submit"))
        {
            SoundsManager.soundsManager.ButtonConfirm();

            // Indices follow child order. Any child past index 3 can take focus but does nothing
            // on Submit.
            switch (focusedButton)
            {
                case 0:
                    OnRestartLevel();
                    break;
                case 1:
                    OnBackToCheckpoint();
                    break;
                case 2:
                    Controls();
                    break;
                case 3:
                    OnBackToMenu();
                    break;
            }
        }
        // This uses the smoothed GetAxis, so the latch clears only once the axis has eased back to
        // exactly 0.
        if (Input.GetAxis("Up") == 0f & btnIsPressed)
        {
            btnIsPressed = false;
        }

    }

    /// <summary>
    /// Works from the previousButton and focusedButton fields. The second child (index 1) of each
    /// button is the highlight. At Start both indices are 0, so the same button is hidden and then
    /// shown.
    /// </summary>
    private void SetFocus(Transform btn)
    {
        // Disablujem predtym zameraný button
        buttons[previousButton].GetChild(1).gameObject.SetActive(false);
        buttons[previousButton].GetComponentInChildren<Text>().fontSize = originFontSize;
        // Zobrazim focused button
        buttons[focusedButton].GetChild(1).gameObject.SetActive(true);
        buttons[focusedButton].GetComponentInChildren<Text>().fontSize = focusedFontSize;
    }

    private void OnRestartLevel()
    {
        // Builds progress for the current scene with collectables cleared and checkpoint 100. The
        // abilities are copied from the live progress before it is replaced.
        InGameProgress currentLvlProgress = new InGameProgress();
        int activeSceneIndex = SceneManager.GetActiveScene().buildIndex;
        currentLvlProgress.lastLevel = activeSceneIndex;
        currentLvlProgress.collectedCollectables = null;
        currentLvlProgress.checkPoint = 100;
        currentLvlProgress.shortyAbillity = Memory.memory.InGameProgress.shortyAbillity;
        currentLvlProgress.tallyAbillity = Memory.memory.InGameProgress.tallyAbillity;
        Memory.memory.InGameProgress = currentLvlProgress;
        Memory.memory.restart = true;

        // Saved as JSON under the shared key before the reload, alongside the restart flag set in
        // Memory.
        string jsonString = JsonUtility.ToJson(currentLvlProgress);
        PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, jsonString);

        SceneManager.LoadScene(activeSceneIndex);
    }

    private void OnBackToCheckpoint()
    {
        Memory.memory.backToCheckpoint = true;
        GameManager.gameManager.RestartScene();
    }

    private void OnBackToMenu()
    {
        SceneManager.LoadScene(0);
    }

    private void Controls()
    {
        UIManager.uIManager.ShowControlsScreen(true);
    }
}
