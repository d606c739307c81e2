using UnityEngine;

public class ParallaxCamera : MonoBehaviour
{
    //Delegate (allows methods to be passed as parameters)
    public delegate void ParallaxCameraDelegate(float deltaMovement);
    public ParallaxCameraDelegate onCameraTranslate;

    private float oldPosition;

    void Start()
    {
        //Gets the current camera position
        oldPosition = transform.position.x;
    }


    //Checks if the camera has moved
    void Update()
    {
        if (transform.position.x != oldPosition)
        {
            if (onCameraTranslate != null)
            {
                float delta = oldPosition - transform.position.x;
                onCameraTranslate(delta);
            }
            oldPosition = transform.position.x;
        }
    }
}
