/*
 * Sets the parent player's contact flags from trigger events on a child collider, with the role
 * picked by this object's name: "WallCheck" tracks layer 10 for onWall, and "GroundCheck" tracks
 * layers 8, 11 and 12 for OnGround and other players for standing on one. Enter sets flags, Exit
 * clears them, and Stay sets OnGround again.
 */
using UnityEngine;

public class TriggerCheck : MonoBehaviour
{
    private PlayerBehaviour playerBehaviour;
    private BoxCollider2D myCollider;

    void Start()
    {
        //Gets the parent component to access their values
        playerBehaviour = GetComponentInParent<PlayerBehaviour>();
        // This collider's bounds are compared with another player's to decide which of the two is
        // on top.
        myCollider = GetComponent<BoxCollider2D>();
    }

    private void OnTriggerEnter2D(Collider2D collision) 
    {
        if (collision.gameObject.layer == 10 && gameObject.name == "WallCheck")
        {
            playerBehaviour.onWall = true;
        }

        if (collision.gameObject.layer == 8 || collision.gameObject.layer == 11 || collision.gameObject.layer == 12)
        {
            if (gameObject.name == "GroundCheck")
            {
                playerBehaviour.OnGround = true;
            }
        }

        if(collision.gameObject.tag == "Player")
        {
            if (gameObject.name == "GroundCheck")
            {
                // Only counts as standing on the other player when their collider top is below
                // this check's top; for example, a top at 1.0 under a check top at 1.5 sets both
                // flags, while 2.0 does not.
                if(collision.bounds.max.y < myCollider.bounds.max.y)
                {
                    playerBehaviour.OnPlayer = true;
                    collision.gameObject.GetComponent<PlayerBehaviour>().isCaringPayer = true;
                }
            }
        }
    }

    private void OnTriggerStay2D(Collider2D collision)
    {
        
        // Leaving one ground collider clears OnGround even if another still overlaps, so this sets
        // it again on the next contact step while any ground layer is touched.
        if ((collision.gameObject.layer == 8 && !playerBehaviour.OnGround) || (collision.gameObject.layer == 11 && !playerBehaviour.OnGround) || (collision.gameObject.layer == 12 && !playerBehaviour.OnGround))
        {
            if (gameObject.name == "GroundCheck")
            {
                playerBehaviour.OnGround = true;
            }
        }
    }

    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == 10 && gameObject.name == "WallCheck")
        {
            playerBehaviour.onWall = false;
        }

        if (collision.gameObject.layer == 8 || collision.gameObject.layer == 11 || collision.gameObject.layer == 12)
        {
            if (gameObject.name == "GroundCheck")
            {
                playerBehaviour.OnGround = false;
            }
        }

        if (collision.gameObject.tag == "Player")
        {
            if (gameObject.name == "GroundCheck")
            {
                if (collision.bounds.max.y < myCollider.bounds.max.y)
                {
                    playerBehaviour.OnPlayer = false;
                    collision.gameObject.GetComponent<PlayerBehaviour>().isCaringPayer = false;
                }
            }
        }
    }
}
