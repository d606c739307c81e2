using UnityEngine;

public class ParallaxLayer : MonoBehaviour
{
    //The layer's speed
    public float parallaxFactor;

    /// <summary>
    /// Moves the layer on the x axis
    /// </summary>
    public void Move(float delta)
    {
        //Gets the position value
        Vector3 newPos = transform.localPosition;

        //Apply the speed, multiplying the camera's movement by the layer's factor
        newPos.x -= delta * parallaxFactor;

        //Applies the new position to the layer
        transform.localPosition = newPos;
    }
}
