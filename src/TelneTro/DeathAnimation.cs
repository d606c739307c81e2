/*
 * DeathParticles shows the particle object and hides the sprite and Animator. After 1.5 seconds it
 * reloads the scene through GameManager.RestartScene, which is found by its string name.
 */
using UnityEngine;

public class DeathAnimation : MonoBehaviour
{
    [SerializeField]
    private GameObject particles;
    public void DeathParticles()
    {
        particles.SetActive(true);
        Invoke("ReloadLvl", 1.5f);
        gameObject.GetComponent<SpriteRenderer>().enabled = false;
        gameObject.GetComponent<Animator>().enabled = false;
    }
    private void ReloadLvl()
    {
        GameManager.gameManager.RestartScene(); 
    }
}
