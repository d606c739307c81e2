/*
 * Carries state across scene loads: the newGame, restart and backToCheckpoint flags that other
 * scripts read, and the current progress. At Start it loads progress from the saved JSON, hides
 * the cursor, and otherwise leaves progress null until GameManager or CheckPoint sets it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Memory : MonoBehaviour
{
    public static Memory memory;

    public bool newGame;

    public bool restart;

    public bool backToCheckpoint;

    private void Awake()
    {
        // A newer instance replaces the older one by destroying its GameObject.
        if (memory != null)
        {
            Destroy(memory.gameObject);
        }

        memory = this;

        // Surviving scene loads lets the flags set in the menu reach GameManager in the loaded
        // level.
        DontDestroyOnLoad(gameObject);
    }
    private void Start()
    {
        Cursor.visible = false;

        if (PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData))
        {
            string checkPointJsonString = PlayerPrefs.GetString(PlayerPrefsOptions.lastCheckPointData);
            inGameProgress = new InGameProgress();
            
            inGameProgress = JsonUtility.FromJson<InGameProgress>(checkPointJsonString);
        }
    }

    InGameProgress inGameProgress;
    public InGameProgress InGameProgress { get => inGameProgress; set => inGameProgress = value; }

}
