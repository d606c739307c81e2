/*
 * Plays the game's audio through one persistent instance: music chosen per scene, a general source
 * for effects and UI, and one source per character for running and jumping. Awake replaces any
 * earlier instance and keeps this one across scene loads. Start hooks scene loading and the static
 * pause event, and OnDestroy removes both hooks so that a destroyed instance is no longer called.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SoundsManager : MonoBehaviour
{
    public static SoundsManager soundsManager;

    /// <summary>
    /// Separate sources let music, effects and each character play at the same time. Assigning a
    /// new clip cuts only that source.
    /// </summary>
    [SerializeField] private AudioSource music;
    [SerializeField] private AudioSource sound;

    [SerializeField] private AudioSource tally;
    [SerializeField] private AudioSource shorty;

    #region Audio Clips

    [SerializeField] private AudioClip menuMusic;
    [SerializeField] private AudioClip lvl1Music;
    [SerializeField] private AudioClip lvl2Music;
    [SerializeField] private AudioClip lvl3Music;

    [SerializeField] private AudioClip buttonToggle;
    [SerializeField] private AudioClip buttonConfirmed;

    [SerializeField] private AudioClip runnig;
    // Jump
    [SerializeField] private AudioClip shortyJump;
    [SerializeField] private AudioClip tallyJump;

    [SerializeField] private AudioClip collectableTaken;
    [SerializeField] private AudioClip abillity;
    [SerializeField] private AudioClip death;

    // CutScene
    [SerializeField] private AudioClip introAnimation;
    [SerializeField] private AudioClip meetingAnimation;
    #endregion

    #region Start + OnSceneLoaded + OnDestroy

    /// <summary>
    /// The newer instance wins. The older object is destroyed and this one becomes the static
    /// reference.
    /// </summary>
    void Awake()
    {
        if (soundsManager != null)
        {
            Destroy(soundsManager.gameObject);
        }

        soundsManager = this;

        DontDestroyOnLoad(gameObject);
    }
    void Start()
    {
        SceneManager.sceneLoaded += OnSceneLoaded;
        PauseManager.onPause += OnPause;
    }

    /// <summary>
    /// Build indices 0 to 3 each pick a track. Any other index keeps the current clip and restarts
    /// it.
    /// </summary>
    private void OnSceneLoaded(Scene scene, LoadSceneMode mode)
    {
        switch (scene.buildIndex)
        {
            case 0:
                music.clip = menuMusic;
                break;
            case 1:
                music.clip = lvl1Music;
                break;
            case 2:
                music.clip = lvl2Music;
                break;
            case 3:
                music.clip = lvl3Music;
                break;
        }
        music.Play();
    }
    #endregion

    #region PlayerMoves
    public void TallyMoving(bool b)
    {
        if (b)
        {
            // Returning while the source is playing stops the loop from restarting every frame. It
            // also means a jump clip still playing on this source delays the running loop.
            if (tally.isPlaying)
            {
                return;
            }
            tally.clip = runnig;
            tally.loop = true;
            tally.Play();
        }
        else
        {
            tally.Stop();
        }
    }
    public void ShortyMoving(bool b)
    {
        if (b)
        {
            if (shorty.isPlaying)
            {
                return;
            }
            shorty.clip = runnig;
            shorty.loop = true;
            shorty.Play();
        }
        else
        {
            shorty.Stop();
        }
    }
    #endregion

    #region PlayerJump

    /// <summary>
    /// Shares the character's source with running, so a jump replaces the running clip. Passing
    /// false silences whichever clip is on that source.
    /// </summary>
    public void ShortyJumping(bool b)
    {
        if (b)
        {
            shorty.clip = shortyJump;
            shorty.Play();
        }
        else
        {
            shorty.Stop();
        }
    }
    public void TallyJumping(bool b)
    {
        if (b)
        {
            tally.clip = tallyJump;
            tally.Play();
        }
        else
        {
            tally.Stop();
        }
    }
    #endregion

    #region SoundButtons + Animations

    public void Abillity(bool b)
    {
        if (b)
        {
            sound.clip = abillity;
            sound.Play();
        }
        else
        {
            sound.Stop();
        }
    }

    /// <summary>
    /// PlayOneShot layers the clip on the sound source without replacing its assigned clip, so it
    /// can overlap the ability sound.
    /// </summary>
    public void Death()
    {
        sound.PlayOneShot(death);
    }

    public void StopAllSounds()
    {
        sound.Stop();
        tally.Stop();
        shorty.Stop();
    }

    public void CollectableTaken()
    {
        sound.PlayOneShot(collectableTaken);
    }

    // Buttons 

    public void ButtonConfirm()
    {
        sound.PlayOneShot(buttonConfirmed); 
    }
    public void ButtonTaggle()
    {
        sound.PlayOneShot(buttonToggle);
    }

    // Animations
    public void PlayIntroAnimation()
    {
        sound.PlayOneShot(introAnimation);
    }

    public void PlayMeetingAnimation()
    {
        sound.PlayOneShot(meetingAnimation);
    }
    #endregion

    #region Pause
    /// <summary>
    /// Only the effects source is paused; the music and character sources keep playing.
    /// </summary>
    private void OnPause(bool b)
    {
        if (b)
        {
            sound.Pause();
        }
        else
        {
            sound.UnPause();
        }
    }

    #endregion

    private void OnDestroy()
    {
        SceneManager.sceneLoaded -= OnSceneLoaded;
        PauseManager.onPause -= OnPause;
    }

}
