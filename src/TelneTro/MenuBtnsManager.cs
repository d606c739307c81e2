/*
 * Drives the main menu from keys and axes. Buttons are the children in order, and Submit maps
 * indices 0 to 4 to continue, new game, controls, credits and exit. Up and down move the focus,
 * and SetFocus moves the highlight and font size from previousButton to focusedButton. New game
 * deletes the save, shows the curtain and loads Level-01 after a delay, while continue loads the
 * saved level.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class MenuBtnsManager : MonoBehaviour
{
    #region SerializeVariables
    [SerializeField]
    private int focusedFontSize = 20;

    [SerializeField]
    private float quoteForSecs = 5;

    [SerializeField]
    private Button continueBtn;

    [SerializeField]
    private Text continueBtnText;

    [SerializeField]
    private Color32 uninteractable;

    [SerializeField]
    private Color32 interactable;
    #endregion

    #region PrivateVariables
    //check if there's savegame for continue button
    private bool isContinue;

    //bool for the cancel cooldown
    private bool btnIsPressed;

    //array of the buttons
    private Transform[] buttons;

    //store butons index
    private int focusedButton;

    /// <summary>
    /// The button whose highlight SetFocus removes. Each move stores the old index here before
    /// changing focusedButton.
    /// </summary>
    private int previousButton;

    /// <summary>
    /// Taken from the first button and restored on any button losing focus.
    /// </summary>
    private int originFontSize;
    #endregion
    void Start()
    {
        previousButton = 0;
        // A saved checkpoint is what makes Continue usable.
        isContinue = PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData);
        btnIsPressed = false;

        buttons = new Transform[gameObject.transform.childCount];

        for (int i = 0; i < gameObject.transform.childCount; i++)
        {
            buttons[i] = gameObject.transform.GetChild(i);
        }


        // Without a save the Continue text is greyed out and focus starts on New Game. Up can
        // still reach index 0, but Submit there does nothing.
        if (isContinue)
        {
            continueBtn.GetComponentInChildren<Text>().color = interactable;
            focusedButton = 0;
        }
        else
        {
            continueBtnText.color = uninteractable;
            focusedButton = 1;
        }

        originFontSize = buttons[0].GetComponentInChildren<Text>().fontSize;

        // At start previousButton is 0, so button 0 is reset first and then the focused button is
        // highlighted. Both are the same button when a save exists.
        SetFocus(buttons[focusedButton]);
    }

    void Update()
    {
        // A button press or the axis past 0.2 counts as a move. The btnIsPressed latch makes a
        // held axis move only one step, and the index stops at the first and last buttons.
        if ((Input.GetButtonDown("Up") || (Input.GetAxisRaw("Up") > 0.2f && !btnIsPressed)) && focusedButton != 0)
        {
            btnIsPressed = true;
            previousButton = focusedButton;
            focusedButton--;
            SetFocus(buttons[focusedButton]);
            SoundsManager.soundsManager.ButtonTaggle();
        }
        else if ((Input.GetButtonDown("Down")|| (Input.GetAxisRaw("Up") < -0.2f && !btnIsPressed)) && focusedButton != buttons.Length - 1)
        {
            btnIsPressed = true;
            previousButton = focusedButton;
            focusedButton++;
            SetFocus(buttons[focusedButton]);
            SoundsManager.soundsManager.ButtonTaggle();

        }
        else if (Input.GetButtonDown("Submit"))
        {
            SoundsManager.soundsManager.ButtonConfirm();
            switch (focusedButton)
            {
                case 0:
                    {
                        if (isContinue)
                        {
                            OnClickContinue();
                        }

                        break;
                    }
                case 1:
                    {
                        OnClickNewGame();
                        break;
                    }
                case 2:
                    {
                        OnClickControls();
                        break;
                    }
                case 3:
                    {
                        OnClickCredits();
                        break;
                    }
                case 4:
                    {
                        OnClickExit();
                        break;
                    }
            }
        }

        // The latch clears only once the axis is back to exactly zero.
        if(Input.GetAxis("Up") == 0 && btnIsPressed)
        {
            btnIsPressed = false;
        }
    }
    
    /// <summary>
    /// The highlight comes from the stored indices rather than from the argument. Child 1 of each
    /// button is its highlight object.
    /// </summary>
    void SetFocus(Transform btn)
    {
        buttons[previousButton].transform.GetChild(1).gameObject.SetActive(false);
        buttons[previousButton].GetComponentInChildren<Text>().fontSize = originFontSize;

        buttons[focusedButton].transform.GetChild(1).gameObject.SetActive(true);
        buttons[focusedButton].GetComponentInChildren<Text>().fontSize = focusedFontSize;
    }

    void OnClickContinue()
    {
        // Setting newGame to false makes GameManager restore from progress. The last screen is the
        // curtain, shown here without its child 0. Loading relies on progress being set, which
        // Memory does only when a save exists.
        Memory.memory.newGame = false;
        GameObject curtain;
        curtain = ScreensManager.screensManager.screens[ScreensManager.screensManager.screens.Length - 1];
        curtain.SetActive(true);
        curtain.transform.GetChild(0).gameObject.SetActive(false);
        ScreensManager.screensManager.screens[0].SetActive(false);

        SceneManager.LoadScene(Memory.memory.InGameProgress.lastLevel);


    }

    void OnClickNewGame()
    {
        // Here the curtain's child 0 is shown for quoteForSecs before the level loads. Deleting
        // the save leaves Continue unavailable next time the menu opens.
        Memory.memory.newGame = true;
        GameObject curtain;
        curtain = ScreensManager.screensManager.screens[ScreensManager.screensManager.screens.Length - 1];
        curtain.SetActive(true);
        curtain.transform.GetChild(0).gameObject.SetActive(true);
        ScreensManager.screensManager.screens[0].SetActive(false);
        if (PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData))
        {
            PlayerPrefs.DeleteKey(PlayerPrefsOptions.lastCheckPointData);
        }

        Invoke("LoadFirstLevel", quoteForSecs);
    }

    void LoadFirstLevel()
    {

        // The level is loaded by scene name rather than by build index.
        SceneManager.LoadScene("Level-01");
    }

    void OnClickControls()
    {
        // Screen 1 is shown and menu screen 0 is hidden. BackScript reverses this on Cancel.
        ScreensManager.screensManager.screens[1].SetActive(true);
        ScreensManager.screensManager.screens[0].gameObject.SetActive(false);
    }

    void OnClickCredits()
    {
        // Screen 2 is shown in the same way as the controls screen.
        ScreensManager.screensManager.screens[2].SetActive(true);
        ScreensManager.screensManager.screens[0].gameObject.SetActive(false);
    }
    void OnClickExit()
    {
        // Application.Quit has no effect inside the Unity editor.
        Application.Quit();
    }

}
