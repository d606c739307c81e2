/*
 * Announces the end of the intro through the static introOver event, which GameManager subscribes
 * to in Awake so that it can activate the players. It also freezes the intro Animator while the
 * game is paused.
 */
using System;
using UnityEngine;

public class AfterIntroTrigger : MonoBehaviour
{
    public static Action introOver;

    private Animator myAnim;

    private void Start()
    {
        PauseManager.onPause += OnPause;

        // When the game is not new, the event fires straight from Start, which runs after every
        // Awake in the scene. In that path myAnim is never set, so OnPause returns early.
        if (!Memory.memory.newGame)
        {
            IntroOver();
            return;
        }

        if (!Memory.memory.restart && !Memory.memory.backToCheckpoint)
        {
            SoundsManager.soundsManager.PlayIntroAnimation();
        }

        myAnim = GetComponent<Animator>();
    }

    public void IntroOver()
    {
        introOver.Invoke();
    }

    private void OnPause(bool b)
    {
        if (myAnim == null)
        {
            return;
        }

        if (b)
        {
            myAnim.speed = 0;
        }
        else
        {
            myAnim.speed = 1;
        }
    }

    private void OnDestroy()
    {
        PauseManager.onPause -= OnPause;
    }
}
