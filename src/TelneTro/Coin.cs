/*
 * A Player-tagged collider entering plays the collect sound and adds score. The coin then
 * deactivates, so it counts once.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag=="Player")
        {
            SoundsManager.soundsManager.CollectableTaken();
            ScoreManager.scoreManager.Score();
            gameObject.SetActive(false);
        }
    }
}
