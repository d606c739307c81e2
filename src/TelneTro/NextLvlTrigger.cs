/*
 * Ends a level once both characters, recognised by object name, have entered this trigger,
 * disabling each one's PlayerBehaviour as it arrives. CheckThemBoth then saves progress to memory
 * and as JSON in PlayerPrefs. On the last build scene it shows the thanks screen. On build index 1
 * it plays a meeting animation before loading. Otherwise it loads the next scene at once.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class NextLvlTrigger : MonoBehaviour
{
    [SerializeField]
    private GameObject bridge;
    [SerializeField]
    private GameObject meetingAnimation;

    /// <summary>
    /// Nothing here clears these flags, so the order in which the characters arrive does not
    /// matter.
    /// </summary>
    bool tallyInEnd;
    bool shortyInEnd;

    private string collisionName;
    private void OnTriggerEnter2D(Collider2D collision)
    {

        collisionName = collision.gameObject.name;
        if (collisionName == whichCharacter.Tally.ToString())
        {
            tallyInEnd = true;
            collision.gameObject.GetComponent<PlayerBehaviour>().enabled = false;
        }
        else if (collisionName == whichCharacter.Shorty.ToString())
        {
            shortyInEnd = true;
            collision.gameObject.GetComponent<PlayerBehaviour>().enabled = false;
        }


        // Called on every entry, other objects included, so whichever character arrives second
        // triggers the finish.
        CheckThemBoth();
    }

    private void CheckThemBoth()
    {
        if (tallyInEnd && shortyInEnd)
        {
            
            InGameProgress inGameProgress = new InGameProgress();

            inGameProgress.lastLevel = SceneManager.GetActiveScene().buildIndex;
            // Saved progress records the current build index and checkpoint 100, with the
            // collectable list emptied.
            inGameProgress.checkPoint = 100;

            inGameProgress.shortyAbillity = GameManager.gameManager.Shorty.GetComponent<PlayerBehaviour>().CanUseAbility;
            inGameProgress.tallyAbillity = GameManager.gameManager.Tally.GetComponent<PlayerBehaviour>().CanUseAbility;



            inGameProgress.collectedCollectables.Clear();

            Memory.memory.InGameProgress = inGameProgress;
            string checkPoint = JsonUtility.ToJson(inGameProgress);
            PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, checkPoint);



            // The last scene in build settings shows the thanks screen and loads nothing further.
            if (SceneManager.GetActiveScene().buildIndex == SceneManager.sceneCountInBuildSettings - 1)
            {
                UIManager.uIManager.ShowThanksScreen();
            }
            else if (SceneManager.GetActiveScene().buildIndex == 1)
            {
                GameManager.gameManager.Tally.SetActive(false);
                GameManager.gameManager.Shorty.SetActive(false);

                SoundsManager.soundsManager.StopAllSounds();

                bridge.SetActive(false);
                meetingAnimation.SetActive(true);
                SoundsManager.soundsManager.PlayMeetingAnimation();

                AnimatorClipInfo[] clipInfos;
                // Updating the animator with zero time lets the current clip be read right after
                // activation; its length delays LoadNextLvl until the clip has played once.
                meetingAnimation.GetComponent<Animator>().Update(0f);
                clipInfos = meetingAnimation.GetComponent<Animator>().GetCurrentAnimatorClipInfo(0);
                Invoke("LoadNextLvl", clipInfos[0].clip.length);
            }
            else
            {
                LoadNextLvl();
            }
        }
    }

    private void LoadNextLvl()
    {
        UIManager.uIManager.ShowBlackScreen();
        GameManager.gameManager.LoadNextScene();
    }
}
