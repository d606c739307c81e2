/*
 * Unlocks one character's ability when that character walks into this pickup. On a match it sets
 * the player's ability flag, plays the collect sound, calls Magnet, shows that character's
 * tutorial and records the ability in Memory's progress. It then deactivates itself.
 */
using UnityEngine;

public class AbilityTriger : MonoBehaviour
{
    [SerializeField]
    private whichCharacter player;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        // Both checks must pass, so the other character walks through without taking the pickup.
        if (collision.gameObject.tag == "Player"&& collision.gameObject.GetComponent<PlayerBehaviour>().characterName == player)
        {
            collision.gameObject.GetComponent<PlayerBehaviour>().CanUseAbility = true;
            SoundsManager.soundsManager.CollectableTaken();
            collision.gameObject.GetComponent<PlayerBehaviour>().Magnet();
            // Any value other than Shorty, including Both, shows the Tally tutorial.
            if (player == whichCharacter.Shorty)
            {
                UIManager.uIManager.ShowShortyTut(true);
            }
            else
            {
                UIManager.uIManager.ShowTallyTut(true);
            }

            if (player == whichCharacter.Shorty)
            {
                Memory.memory.InGameProgress.shortyAbillity = true;
            }
            else if (player == whichCharacter.Tally)
            {
                Memory.memory.InGameProgress.tallyAbillity = true;
            }

            // Deactivating makes the pickup one-shot for this scene load.
            gameObject.SetActive(false);
        }
    }
}
