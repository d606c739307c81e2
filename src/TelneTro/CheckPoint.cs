/*
 * Saves progress when a Player-layer collider enters. It records the scene index, this
 * checkpoint's sibling index, both ability flags and which collectables are still active. The
 * result goes to PlayerPrefs as JSON and to Memory, and then the collider is disabled.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CheckPoint : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            InGameProgress inGameProgress = new InGameProgress();

            inGameProgress.lastLevel = SceneManager.GetActiveScene().buildIndex;
            // GameManager finds this checkpoint again by this index under CheckPointsManager, so
            // the sibling order must not change.
            inGameProgress.checkPoint = transform.GetSiblingIndex();

            inGameProgress.shortyAbillity = GameManager.gameManager.Shorty.GetComponent<PlayerBehaviour>().CanUseAbility;
            inGameProgress.tallyAbillity = GameManager.gameManager.Tally.GetComponent<PlayerBehaviour>().CanUseAbility;



            inGameProgress.collectedCollectables.Clear();
            for (int i = 0; i < GameManager.gameManager.collectables.transform.childCount; i++)
            {
                // The key is the child index. The value is true while that collectable is still
                // active, meaning it has not been taken; GameManager later passes that value
                // straight to SetActive.
                inGameProgress.collectedCollectables.Add(i, GameManager.gameManager.collectables.transform.GetChild(i).gameObject.active);
            }


            string checkpoint = JsonUtility.ToJson(inGameProgress);
            PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, checkpoint);
            Memory.memory.InGameProgress = inGameProgress;



            // Turning off the collider means this checkpoint saves only once per scene load.
            GetComponent<BoxCollider2D>().enabled = false;

        }
    }
}
