using System.Collections.Generic;
using UnityEngine;

public class ParallaxBackground : MonoBehaviour
{
    //List of parallax layers 
    private List<ParallaxLayer> parallaxLayers = new List<ParallaxLayer>();
    //Camera controller
    public ParallaxCamera parallaxCamera;

    void Start()
    {
        //If there isn't one, looks for a parallax camera
        if (parallaxCamera == null)
            parallaxCamera = Camera.main.GetComponent<ParallaxCamera>();

        //If there's one, subscribe to the parallax delegate
        if (parallaxCamera != null)
            parallaxCamera.onCameraTranslate += Move;

        //Sets the layers 
        SetLayers();

    }

    private void SetLayers()
    {
        // Clear the list to prevent duplicates
        parallaxLayers.Clear();

        // Gets the ParallaxLayer component from the child objects
        for (int i = 0; i < transform.childCount; i++)
        {
            // If not null, adds the component to the list so they're managed as parallax layers
            ParallaxLayer layer = transform.GetChild(i).GetComponent<ParallaxLayer>();

            if (layer != null)
            {
                layer.name = "Layer-" + i;
                parallaxLayers.Add(layer);
            }
        }
    }

    private void Move(float delta)
    {
        //Moves each layer
        foreach (ParallaxLayer layer in parallaxLayers)
        {
            layer.Move(delta);
        }
    }
}
