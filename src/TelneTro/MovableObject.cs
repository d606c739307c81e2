/*
 * Moves the object down at gravity units per second until it touches an object tagged Ground.
 */
using UnityEngine;

public class MovableObject : MonoBehaviour
{

    #region Prints
    public float gravity;

    bool onGround;
    int groundContacts;
    #endregion
    // Start is called before the first frame update
    void Start()
    {
        onGround = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (!onGround)
        {
            transform.position += Vector3.down * Time.deltaTime * gravity;
        }
            
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            groundContacts++;
            onGround = true; 
        }
    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag == "Ground")
        {
            groundContacts--;
            // Counting contacts keeps the object grounded while it still touches another Ground
            // collider: two contacts minus one leaves it on ground.
            onGround = groundContacts > 0;

        }
    }

}
