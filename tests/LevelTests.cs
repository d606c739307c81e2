/*
 * Drives the level scenes through scripted contacts, key presses and frame counts, then checks
 * what the game's scripts left on objects, in the save and in the active scene. Most tests first
 * run NewGame to reach Level-01 with its intro over. A reload shows as GameManager.gameManager
 * turning into a different instance.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class LevelTests : GameTest
{
    /// <summary>
    /// A pause button counts as focused while its Marker child is active.
    /// </summary>
    private static bool Focused(string button) => Find("Canvas/Pause/PauseButtons/" + button + "/Marker").activeSelf;

    [Fact]
    public void ATakenCoinHidesSoundsAndCounts()
    {
        NewGame();
        Play("enter Shorty Collectables/Coin0");

        Assert.False(Find("Collectables/Coin0").activeSelf);
        Assert.Contains("collectableTaken", OneShots);
        Assert.Equal("Coins = 1", Get<UnityEngine.UI.Text>("Canvas/InGame/Coins").text);
    }

    [Fact]
    public void ACheckpointSavesTheProgressAndSwitchesItsColliderOff()
    {
        NewGame();
        Play("enter Shorty Collectables/Coin0", "enter Shorty ShortyAbility", "enter Tally CheckPoints/CheckPoint1");

        // Index 0 is false for the taken Coin0 and index 1 is true for the untouched Coin1, so as
        // these asserts read, an entry is true for a coin still in the level.
        InGameProgress saved = JsonUtility.FromJson<InGameProgress>(Save);
        Assert.Equal(1, saved.lastLevel);
        Assert.Equal(1, saved.checkPoint);
        Assert.True(saved.shortyAbillity);
        Assert.False(saved.tallyAbillity);
        Assert.False(saved.collectedCollectables[0]);
        Assert.True(saved.collectedCollectables[1]);
        Assert.Equal(Save, JsonUtility.ToJson(Memory.memory.InGameProgress));
        Assert.False(Get<BoxCollider2D>("CheckPoints/CheckPoint1").enabled);
    }

    [Fact]
    public void WaterOfTheCharactersKindKillsAndTheLevelReloadsAtTheCheckpoint()
    {
        NewGame();
        // WaterShorty leaves Tally alive; only WaterTally or WaterBoth kills.
        Play("enter Tally CheckPoints/CheckPoint0", "place Tally 15 -2", "place Shorty 15 -2", "enter Tally WaterShorty");
        Assert.NotNull(Get<PlayerBehaviour>("Tally"));

        Play("enter Tally WaterTally");
        Assert.Null(Get<PlayerBehaviour>("Tally"));
        Assert.Equal("Death", State("Tally"));
        Assert.Contains("death", OneShots);
        Play("enter Shorty WaterBoth");
        Assert.Null(Get<PlayerBehaviour>("Shorty"));

        Play("event Tally DeathParticles");
        Assert.True(Find("Tally/Particles").activeSelf);
        Assert.False(Get<SpriteRenderer>("Tally").enabled);
        GameManager before = GameManager.gameManager;
        // The reload comes in the 75th or 76th frame after the deaths, and Tally returns at (4.9,
        // 2), CheckPoint0's place for Tally.
        Play("frames 74");
        Assert.Same(before, GameManager.gameManager);
        Play("frames 2");
        Assert.NotSame(before, GameManager.gameManager);
        Assert.Equal(new Vector3(4.9f, 2), Find("Tally").transform.position);
        Assert.NotNull(Get<PlayerBehaviour>("Tally"));
    }

    [Fact]
    public void EnemyHitsCountTheLivingPlayersAndNoneLeftRestarts()
    {
        NewGame();
        GameManager before = GameManager.gameManager;
        Play("hit Shorty Enemy", "hit Shorty Enemy", "frames 1");
        Assert.Equal("ShortyDead", Get<SpriteRenderer>("Shorty").sprite.name);

        // After PlayerRevive, a hit on Tally leaves the same GameManager, so the level goes on;
        // one further PlayerDead call reloads it within a frame.
        GameManager.gameManager.PlayerRevive();
        Play("hit Tally Enemy", "frames 1");
        Assert.Same(before, GameManager.gameManager);

        GameManager.gameManager.PlayerDead();
        Play("frames 1");
        Assert.NotSame(before, GameManager.gameManager);
    }

    [Fact]
    public void PauseDuringTheIntroStopsItsAnimationAndPausesTheSound()
    {
        // Cancel during the intro sets the intro animator's speed to 0 and pauses the sound
        // source; Pause then undoes both.
        Play("press Submit", "frames 260", "press Cancel");

        Assert.Equal(0, Get<Animator>("Intro").speed);
        Assert.True(Get<AudioSource>("SoundsManager/sound").paused);

        Play("press Pause");
        Assert.Equal(1, Get<Animator>("Intro").speed);
        Assert.False(Get<AudioSource>("SoundsManager/sound").paused);
    }

    [Fact]
    public void PauseMenuMovesTheFocusShowsControlsAndGoesBackToTheMenu()
    {
        NewGame();
        Play("press Pause", "press Down");
        Assert.True(Focused("Checkpoint"));
        Assert.False(Focused("Restart"));

        // Down moves focus from Checkpoint to Controls; after Cancel the focus stays on Controls,
        // so the one Down below reaches Menu.
        Play("press Down", "press Submit");
        Assert.True(Find("Canvas/Controls").activeSelf);
        Assert.False(Find("Canvas/Pause").activeSelf);
        Play("press Cancel");
        Assert.True(Find("Canvas/Pause").activeSelf);
        Assert.False(Find("Canvas/Controls").activeSelf);

        Play("press Down", "press Submit", "frames 1");
        Assert.Equal("Menu", Scene);
    }

    [Fact]
    public void RestartLevelStartsAgainWithoutTheIntroAndSavesFreshProgress()
    {
        NewGame();
        Play("enter Shorty ShortyAbility", "enter Tally CheckPoints/CheckPoint0");
        PauseMenu("Restart");

        Assert.False(Find("Intro").activeSelf);
        Assert.True(Find("Tally").activeSelf);
        Assert.Equal(new Vector3(0, 0), Find("Tally").transform.position);
        InGameProgress saved = JsonUtility.FromJson<InGameProgress>(Save);
        // A restart saves checkPoint 100, the value fresh progress carries on entering a new
        // level, and keeps Shorty's ability.
        Assert.Equal(100, saved.checkPoint);
        Assert.True(saved.shortyAbillity);
    }

    [Fact]
    public void BackToCheckpointInANewGamePutsThePlayersThereWithoutTheIntro()
    {
        NewGame();
        Play("enter Shorty ShortyAbility", "enter Tally CheckPoints/CheckPoint0");
        PauseMenu("Checkpoint");

        Assert.False(Find("Intro").activeSelf);
        Assert.True(Find("Tally").activeSelf);
        Assert.Equal(new Vector3(4.9f, 2), Find("Tally").transform.position);
        Assert.Equal(new Vector3(5.1f, 2), Find("Shorty").transform.position);
        Assert.True(Get<PlayerBehaviour>("Shorty").CanUseAbility);
    }

    [Fact]
    public void LevelEndsLeadThroughTheMeetingAndTheLevelsToTheThanksScreen()
    {
        NewGame();
        // One player at End is not enough: 200 frames later the scene is still Level-01 and
        // Tally's PlayerBehaviour is disabled.
        Play("enter Tally End", "frames 200");
        Assert.Equal("Level-01", Scene);
        Assert.False(Get<PlayerBehaviour>("Tally").enabled);

        Play("enter Shorty End");
        Assert.Equal(1, JsonUtility.FromJson<InGameProgress>(Save).lastLevel);
        Assert.False(Find("Tally").activeSelf);
        Assert.False(Find("Bridge").activeSelf);
        Assert.True(Find("Meeting").activeSelf);
        Assert.Contains("meetingAnimation", OneShots);
        GameObject black = Find("Canvas/Black");
        // Level-02 loads on the 149th or 150th frame after both players reach End.
        Play("frames 148");
        Assert.Equal("Level-01", Scene);
        Play("frames 2");
        Assert.Equal("Level-02", Scene);
        Assert.True(black.activeSelf);

        // Level-02 moves on to Level-03 within two frames of both players reaching End.
        Play("frames 1", "enter Tally End", "enter Shorty End", "frames 2");
        Assert.Equal("Level-03", Scene);
        Play("enter Tally End", "enter Shorty End");
        Assert.True(Find("Canvas/Thanks").activeSelf);
        Assert.False(Find("Canvas/InGame").activeSelf);

        Play("press Submit", "frames 1");
        Assert.Equal("Menu", Scene);
        Assert.False(PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData));
    }

    [Fact]
    public void ALevelThatIsNotTheSavedOneStartsFreshProgress()
    {
        // A save for level 1 at CheckPoint0 with Shorty's ability; Submit in the reloaded menu
        // takes Continue, which is focused when a save exists.
        PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, JsonUtility.ToJson(new InGameProgress { lastLevel = 1, checkPoint = 0, shortyAbillity = true }));
        SceneManager.LoadScene(0);
        Play("frames 2", "press Submit", "frames 2", "enter Tally End", "enter Shorty End", "frames 160");

        // Finishing the continued level gives Level-02 fresh progress with lastLevel 2 and
        // Shorty's ability carried over.
        Assert.Equal("Level-02", Scene);
        InGameProgress saved = JsonUtility.FromJson<InGameProgress>(Save);
        Assert.Equal(2, saved.lastLevel);
        Assert.Equal(2, Memory.memory.InGameProgress.lastLevel);
        Assert.Equal(100, saved.checkPoint);
        Assert.True(saved.shortyAbillity);
        Assert.Equal(new Vector3(0, 0), Find("Tally").transform.position);
    }

    [Fact]
    public void TheCameraFollowsAndZoomsOnThePlayersAndMovesTheParallax()
    {
        NewGame();
        Play("place Tally 0 0", "place Shorty 4 2", "frames 1");
        float farBefore = Find("Background/Layer-0").transform.position.x;
        Play("place Shorty 8 0", "frames 1");

        Camera camera = Get<Camera>("MainCamera");
        // With Tally at x 0 and Shorty at x 8 the camera sits at their midpoint, x 4, with size 7.
        // LeftEdge is at 4 - 7 * 16/9, about -8.44, which ViewportToWorldPoint gives for viewport
        // x 0. The midpoint moved from 2 to 4, and Layer-0 is expected to move 0.8 of that shift.
        Assert.Equal(new Vector3(4, 0, -10), camera.transform.position);
        Assert.Equal(7, camera.orthographicSize, 3);
        Assert.Equal(4 - 7 * Camera.aspect, Find("LeftEdge").transform.position.x, 3);
        Assert.Equal(farBefore + 2 * 0.8f, Find("Background/Layer-0").transform.position.x, 3);

        // Twenty units apart the size still equals its value at eight apart, so it is held at 7.
        Play("place Shorty 20 0", "frames 1");
        Assert.Equal(7, camera.orthographicSize, 3);
    }

    [Fact]
    public void TheLevelPlaysItsMusic()
    {
        NewGame();

        AudioSource music = Get<AudioSource>("SoundsManager/music");
        Assert.Equal("lvl1Music", music.clip.name);
        Assert.True(music.isPlaying);
    }

    [Fact]
    public void TheRopeRunsBetweenThePlayersAndFadesWithDistance()
    {
        NewGame();
        // The rope is Tally's LineRenderer, from Tally at the origin to Shorty at (6, 0), and its
        // first alpha key reads 0.6 at that distance.
        Play("place Shorty 6 0", "frames 1");

        LineRenderer rope = Get<LineRenderer>("Tally");
        Assert.Equal(new Vector3(0, 0), rope.positions[0]);
        Assert.Equal(new Vector3(6, 0), rope.positions[1]);
        Assert.Equal(0.6f, rope.colorGradient.alphaKeys[0].alpha, 3);
    }

    [Fact]
    public void AFallingObjectStopsOnTheGroundAndFallsWhenItLeaves()
    {
        NewGame();
        float y = Find("Box").transform.position.y;
        Play("frames 10");
        Assert.True(Find("Box").transform.position.y < y);

        Play("hit Box Ground");
        y = Find("Box").transform.position.y;
        Play("frames 10");
        Assert.Equal(y, Find("Box").transform.position.y);

        // A second Ground-tagged object: the box stays while it still touches either one and falls
        // only after leaving both.
        new GameObject("Ledge") { tag = "Ground" }.AddComponent<BoxCollider2D>();
        Play("hit Box Ledge", "leave Box Ground", "frames 10");
        Assert.Equal(y, Find("Box").transform.position.y);

        Play("leave Box Ledge", "frames 1");
        Assert.True(Find("Box").transform.position.y < y);
    }
}
