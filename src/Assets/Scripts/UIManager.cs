/*
 * Keeps one UI controller reachable through the static uIManager field and switches screen objects
 * on and off, following PauseManager's pause event and calls from other scripts.
 */
using UnityEngine;

public class UIManager : MonoBehaviour
{
    public static UIManager uIManager;

    [SerializeField] private GameObject inGameScreen;
    [SerializeField] private GameObject pauseScreen;
    [SerializeField] private GameObject controlsScreen;
    [SerializeField] private GameObject blackScreen;
    [SerializeField] private GameObject thanksScreen;

    [SerializeField] private GameObject shortyAbilityTutorial;
    [SerializeField] private GameObject tallyAbilityTutorial;

    private void Awake()
    {
        // A newer instance wins: the previous one's whole GameObject is destroyed before this one
        // takes the static slot.
        if(uIManager != null)  Destroy(uIManager.gameObject);

        uIManager = this;
    }

    void Start()
    {
        PauseManager.onPause += OnPause;
    }

    private void OnPause(bool pause)
    {
        pauseScreen.SetActive(pause);
        inGameScreen.SetActive(!pause);
    }

    public void ShowControlsScreen(bool b)
    {
        // The controls screen replaces the pause screen, and hiding it brings the pause screen
        // back.
        pauseScreen.SetActive(!b);
        controlsScreen.SetActive(b);
    }

    public void ShowBlackScreen()
    {
        blackScreen.SetActive(true);
    }

    public void ShowThanksScreen()
    {
        thanksScreen.SetActive(true);
        inGameScreen.SetActive(false);
    }

    public void ShowShortyTut(bool b)
    {
        shortyAbilityTutorial.SetActive(b);
    }

    public void ShowTallyTut(bool b)
    {
        tallyAbilityTutorial.SetActive(b);
    }
    private void OnDestroy()
    {
        // Unsubscribing keeps the static event from calling OnPause on a destroyed manager.
        PauseManager.onPause -= OnPause;
    }
}
