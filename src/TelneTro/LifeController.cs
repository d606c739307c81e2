/*
 * The current sprite stands for life state. The first collision with an Enemy-tagged object swaps
 * in the dead sprite and reports one death to GameManager.
 */
using UnityEngine;

public class LifeController : MonoBehaviour
{
    public Sprite live;
    public Sprite dead;

    private void Start()
    {
        gameObject.GetComponent<SpriteRenderer>().sprite = live;
    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        // Comparing against the live sprite makes later enemy hits report nothing, so each object
        // counts only one death.
        if (collision.gameObject.tag == "Enemy" && gameObject.GetComponent<SpriteRenderer>().sprite == live)
        {
            gameObject.GetComponent<SpriteRenderer>().sprite = dead;

            GameManager.gameManager.PlayerDead();

        }
    }
}
