/*
 * Owns references to both characters and counts the living players. It also reloads and advances
 * scenes. In Start it reads Memory's flags to choose one path: hide the intro, restore the
 * checkpoint position and collectables, or write fresh progress for a new level. When the intro
 * ends, the players are activated.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager gameManager;

    public GameObject Tally;
    public GameObject Shorty;

    public whichCharacter gameMode;
    public GameObject collectables;
    [SerializeField]
    private GameObject introAnimation;

    //int that stor the amount of living players
    int alive;

    private void Awake()
    {

        if (gameManager != null)
        {
            Destroy(gameManager.gameObject);
        }
        else
        {
            gameManager = this;
        }

        // Subscribing in Awake puts the handler in place before AfterIntroTrigger's Start can fire
        // the event.
        AfterIntroTrigger.introOver += IntroAnimationOver;

    }
    private void Start()
    {
        // The count resets to two on every scene load, since each reload runs Start again.
        alive = 2;

        // A restart in build index 1 only hides the intro and returns, which skips all checkpoint
        // and collectable restoring.
        if (Memory.memory.restart)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                introAnimation.SetActive(false);
                return;
            }
        }

        // This branch covers Continue and returning to a checkpoint.
        if (!Memory.memory.newGame || Memory.memory.backToCheckpoint)
        {
            if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                introAnimation.SetActive(false);
            }
            // Restoring happens only in the level that was saved. Any other level counts as newly
            // entered and gets fresh progress below.
            if (SceneManager.GetActiveScene().buildIndex == Memory.memory.InGameProgress.lastLevel)
            {
                // The value 100 is what this method stores for a freshly entered level. With it,
                // the players keep their scene positions.
                if (Memory.memory.InGameProgress.checkPoint != 100)
                {
                    switch (gameMode)
                    {
                        case (whichCharacter.Tally):
                            {
                                // Players spawn two units above the checkpoint.
                                Tally.transform.position = CheckPointsManager.checkPointsManager.transform.GetChild(Memory.memory.InGameProgress.checkPoint).position + new Vector3(0, 2, 0);
                                break;
                            }
                        case (whichCharacter.Shorty):
                            {
                                Shorty.transform.position = CheckPointsManager.checkPointsManager.transform.GetChild(Memory.memory.InGameProgress.checkPoint).position + new Vector3(0, 2, 0);
                                break;
                            }
                        case (whichCharacter.Both):
                            {
                                // Subtracting (0.1, -2, 0) moves Tally 0.1 left and 2 up, while
                                // Shorty goes 0.1 right. For example, a checkpoint at (5, 0) gives
                                // Tally (4.9, 2) and Shorty (5.1, 2).
                                Tally.transform.position = CheckPointsManager.checkPointsManager.transform.GetChild(Memory.memory.InGameProgress.checkPoint).position - new Vector3(0.1f, -2, 0);
                                Shorty.transform.position = CheckPointsManager.checkPointsManager.transform.GetChild(Memory.memory.InGameProgress.checkPoint).position + new Vector3(0.1f, 2, 0);
                                break;
                            }
                    }
                }

                if (Memory.memory.InGameProgress.collectedCollectables != null)
                {
                    // Each saved child index is set active or inactive by its stored flag, so
                    // taken collectables stay hidden.
                    foreach (int key in Memory.memory.InGameProgress.collectedCollectables.Keys)
                    {
                        collectables.transform.GetChild(key).gameObject.SetActive(Memory.memory.InGameProgress.collectedCollectables[key]);
                    }
                }
            }
            else
            {
                // Entering a new level keeps both ability flags, clears collectables and the
                // checkpoint, and saves to PlayerPrefs. Continue then starts at the top of this
                // level.
                InGameProgress inGameProgress = new InGameProgress();



                inGameProgress.lastLevel = SceneManager.GetActiveScene().buildIndex;

                inGameProgress.collectedCollectables = null;

                inGameProgress.checkPoint = 100;

                inGameProgress.shortyAbillity = Memory.memory.InGameProgress.shortyAbillity;
                inGameProgress.tallyAbillity = Memory.memory.InGameProgress.tallyAbillity;

                Memory.memory.InGameProgress = inGameProgress;

                string checkpoint = JsonUtility.ToJson(inGameProgress);
                PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, checkpoint);
            }

        }
        else if (SceneManager.GetActiveScene().buildIndex == 1)
        {
            // For a new game in the first level, both characters stay hidden until introOver
            // fires. The progress is reset with no abilities and is not written to PlayerPrefs.
            Tally.gameObject.SetActive(false);
            Shorty.gameObject.SetActive(false);
            InGameProgress inGameProgress = new InGameProgress();



            inGameProgress.lastLevel = SceneManager.GetActiveScene().buildIndex;

            inGameProgress.collectedCollectables = null;

            inGameProgress.checkPoint = 100;

            inGameProgress.shortyAbillity = false;
            inGameProgress.tallyAbillity = false;

            Memory.memory.InGameProgress = inGameProgress;
        }
       
    }


    /// <summary>
    /// called when a player dies in the scene, and when two player dies reload the current scene
    /// </summary>
    public void PlayerDead()
    {
        // Because alive starts at 2, the second death brings it to 0 and reloads the scene.
        alive--;

        if (alive == 0)
        {
            RestartScene();
        }
    }

    /// <summary>
    /// called when a player revive in the scene, and it is used to set the index of living players
    /// </summary>
    public void PlayerRevive()
    {
        // There is no upper bound, so each call must pair with an earlier death.
        alive++;
    }

    private void IntroAnimationOver()
    {
        Tally.gameObject.SetActive(true);
        Shorty.SetActive(true);
    }


    public void RestartScene()
    {
       // Reloading by name runs Start again with Memory's flags as they are now.
       SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }

    public void LoadNextScene()
    {
        // The next level is the next build index.
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex+1);
    }

    private void OnDestroy()
    {
        // The event is static, so without this it would keep calling a destroyed instance.
        AfterIntroTrigger.introOver -= IntroAnimationOver;
    }
}
