/*
 * Sets the parent PlayerBehaviour's ShortyIsClose flag while a collider on the "Player" layer is
 * inside this 2D trigger. The flag is a single bool, so any one exit clears it.
 */
using UnityEngine;

public class ShortyCheck : MonoBehaviour
{
    private PlayerBehaviour myBehaviour;

    void Start()
    {
        myBehaviour = GetComponentInParent<PlayerBehaviour>();
    }

    private void OnTriggerEnter2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            myBehaviour.ShortyIsClose = true;
        }
    }
    private void OnTriggerExit2D(Collider2D collision)
    {
        if (collision.gameObject.layer == LayerMask.NameToLayer("Player"))
        {
            myBehaviour.ShortyIsClose = false;
        }
    }
}
