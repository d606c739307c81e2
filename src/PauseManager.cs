/*
 * Toggles pause on the Pause or Cancel button and broadcasts the new state to subscribers.
 */
using System;
using UnityEngine;

public class PauseManager : MonoBehaviour
{
    private bool isPause;
    /// <summary>
    /// Starts with an empty handler, so invoking it with no subscribers does not throw.
    /// </summary>
    public static Action<bool> onPause = b => {};


    void Start()
    {
        isPause = false;
    }

    void Update()
    {
        if (Input.GetButtonDown("Pause") || Input.GetButtonDown("Cancel"))
        {
            isPause = !isPause;
            onPause(isPause);
        }
    }






}
