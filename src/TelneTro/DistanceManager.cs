/*
 * Each frame it draws a rope between the two players using player1's LineRenderer and fades the
 * rope by distance. The alpha of both gradient keys is the current distance divided by
 * maxDistance.
 */
using UnityEngine;

public class DistanceManager : MonoBehaviour
{
    public static DistanceManager distanceManager;

    public GameObject player1;
    public GameObject player2;

    /// <summary>
    /// This is the divisor for the rope alpha. For example, a distance of 3 with maxDistance 6
    /// gives alpha 0.5, and the rope is fully opaque at maxDistance. Zero gives an infinite or NaN
    /// alpha.
    /// </summary>
    public float maxDistance;
    public float amountOfIncreaseForDistance;
    [HideInInspector]
    public float currentDistance;


    LineRenderer rope;

    private void Awake()
    {
        // If an instance already exists, the older one's GameObject is destroyed and this one does
        // not register itself.
        if (distanceManager != null)
        {
            Destroy(distanceManager.gameObject);
            return;
        }
        else
        {
            distanceManager = this;
        }
    }

    private void Start()
    {
       // The rope renderer lives on player1, not on this object.
       rope = player1.GetComponent<LineRenderer>();
    }

    private void Update()
    {
        rope.SetPosition(0,player1.transform.position);
        rope.SetPosition(1,player2.transform.position);

       // The distance is measured from this object's transform to player2.
       currentDistance = Vector2.Distance(transform.position, player2.transform.position);

        float distance = currentDistance / maxDistance;

        Gradient rainbow = new Gradient();

        rainbow.SetKeys(new GradientColorKey[] { new GradientColorKey(Color.yellow, 0.0f), new GradientColorKey(Color.blue, 1.0f) }, new GradientAlphaKey[] { new GradientAlphaKey(distance,0),new GradientAlphaKey(distance,1.0f) });

        rope.colorGradient = rainbow;

    }
}
