/*
 * Counts collected coins and shows the total on a UI text through a static reference. The count
 * resets to zero in Start and rises by one per Score call.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreManager : MonoBehaviour
{

    public static ScoreManager scoreManager;

    public Text coins;
    private int coinsCount;

    void Awake()
    {
        if (scoreManager != null)
        {
            Destroy(scoreManager.gameObject);
            return;
        }

        scoreManager = this;
    }

    // Start is called before the first frame update
    void Start()
    {
        coinsCount = 0;
        coins.text = "Coins = " + coinsCount.ToString();
    }

    public void Score()
    {
        coinsCount++;

        coins.text = "Coins = " + coinsCount.ToString();
    }
}
