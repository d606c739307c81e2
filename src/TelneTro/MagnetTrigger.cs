/*
 * Shows a child platform of an object named MagnetMinus only while the tracked ground-check point
 * is above the platform's top. Players entering the trigger are marked as affected. The
 * ground-check transform is assigned from outside; until then Update does nothing.
 */
using UnityEngine;

public class MagnetTrigger : MonoBehaviour
{
    GameObject magneticPlatform;

    float heighOffsetOfMagnetPlatform;

    float magnetPlatformPositionOnY;
    
    float otherPlayerPositionOnY;

    [HideInInspector]
    public Transform otherPlayerGroundCheckTransform;
    Transform magnetPlatformTransform;

    void Start()
    {
        // Only an object named MagnetMinus with at least one child gets a platform; otherwise
        // magneticPlatform stays null and Update skips its work.
        if (gameObject.name == "MagnetMinus")
        {
            if (transform.childCount > 0)
            {
                magneticPlatform = transform.GetChild(0).gameObject;
                magnetPlatformTransform = magneticPlatform.GetComponent<Transform>();

                magneticPlatform.SetActive(false);

                // Half the collider height is added to the platform's y in Update, e.g. size 1 at
                // y 3 gives a threshold of 3.5.
                heighOffsetOfMagnetPlatform = magneticPlatform.GetComponent<BoxCollider2D>().size.y / 2;
            }
        }
    }

    private void Update()
    {
        if (magneticPlatform != null && otherPlayerGroundCheckTransform != null)
        {
            magnetPlatformPositionOnY = magnetPlatformTransform.position.y;

            // Equal height counts as below, so the platform is hidden.
            if (otherPlayerGroundCheckTransform.position.y > (magnetPlatformPositionOnY + heighOffsetOfMagnetPlatform))
            {
                magneticPlatform.SetActive(true);
            }
            else
            {
                magneticPlatform.SetActive(false);
            }
        }
    }
    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.tag == "Player")
        {
            collision.gameObject.GetComponent<PlayerBehaviour>().isEffected = true;
        }
    }

}
