/*
 * Kills a player of the chosen character, or either one with Both, on touching this trigger, and
 * flags a return to checkpoint.
 */
using UnityEngine;

public enum whichCharacter { Shorty, Tally, Both, None}

public class Water : MonoBehaviour
{
    [SerializeField] private whichCharacter killPlayer;

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if(collision.gameObject.tag == "Player")
        {
            PlayerBehaviour player = collision.gameObject.GetComponent<PlayerBehaviour>();

            if(player.characterName == killPlayer || killPlayer == whichCharacter.Both)
            {
                Memory.memory.backToCheckpoint = true;
                player.SetDeathAnimation();
                SoundsManager.soundsManager.Death();
                // Destroys only the PlayerBehaviour component, so the GameObject stays.
                Destroy(player);
            }
        }
    }
}
