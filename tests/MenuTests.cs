/*
 * Checks the menu scene through scripted input: how focus moves, how focused and greyed labels
 * look, the toggle and confirm sounds, and what each button opens or loads. When a test needs the
 * menu to see a save, it writes PlayerPrefs first and then reloads the menu with RestartMenu.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
    /// <summary>
    /// A menu button counts as focused while its Marker child is active; its Text child holds the
    /// label.
    /// </summary>
    private static bool Focused(string button) => Find("Canvas/Menu/MenuButtons/" + button + "/Marker").activeSelf;
    private static Text Label(string button) => Get<Text>("Canvas/Menu/MenuButtons/" + button + "/Text");

    private static void RestartMenu()
    {
        // Loads scene 0 again and lets two frames pass, so the menu reads the save just written.
        SceneManager.LoadScene(0);
        Play("frames 2");
    }

    [Fact]
    public void MenuMovesTheFocusOncePerPushAndSubmitRunsTheFocusedButton()
    {
        Assert.True(Label("Continue").color.r < 1);
        Assert.True(Focused("NewGame"));

        // Holding the Up axis at -1 for three frames moves the focus one step, from NewGame to
        // Controls, with a single toggle sound.
        Play("axis Up -1", "frames 3", "axis Up 0", "frames 1");

        Assert.True(Focused("Controls"));
        Assert.False(Focused("NewGame"));
        // The focused label grows to size 20 while the others keep 14.
        Assert.Equal(20, Label("Controls").fontSize);
        Assert.Equal(14, Label("NewGame").fontSize);
        Assert.Equal(new[] { "buttonToggle" }, OneShots);

        Play("press Submit");

        Assert.True(Find("Canvas/Controls").activeSelf);
        Assert.Equal(new[] { "buttonToggle", "buttonConfirmed" }, OneShots);
    }

    [Fact]
    public void ContinueIsWhiteAndFocusedWhenASaveExists()
    {
        PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, JsonUtility.ToJson(new InGameProgress { lastLevel = 1, checkPoint = 100 }));
        RestartMenu();

        Assert.True(Focused("Continue"));
        Assert.Equal(1f, Label("Continue").color.r);
    }

    [Fact]
    public void NewGameShowsTheQuoteDeletesTheSaveAndPlaysTheIntroWithThePlayersHidden()
    {
        // Any stored string, here an empty JSON object, focuses Continue, so one Down reaches
        // NewGame.
        PlayerPrefs.SetString(PlayerPrefsOptions.lastCheckPointData, "{}");
        RestartMenu();

        Play("press Down", "press Submit");

        Assert.True(Find("Canvas/Curtain/Quote").activeInHierarchy);
        Assert.False(PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData));
        // The level loads between 240 and 252 frames after Submit.
        Play("frames 240");
        Assert.Equal("Menu", Scene);
        Play("frames 12");
        Assert.Equal("Level-01", Scene);
        Assert.False(Find("Tally").activeSelf);
        Assert.False(Find("Shorty").activeSelf);
        Assert.Contains("introAnimation", OneShots);

        Play("event Intro IntroOver");

        Assert.True(Find("Tally").activeSelf);
        Assert.True(Find("Shorty").activeSelf);
    }

    [Fact]
    public void ContinueLoadsTheSavedLevelAtTheCheckpointWithTheCoinsAndAbilities()
    {
        NewGame();
        Play("enter Shorty Collectables/Coin0", "enter Shorty ShortyAbility", "enter Tally CheckPoints/CheckPoint0");
        PauseMenu("Menu");
        Assert.Equal("Menu", Scene);

        Play("press Submit", "frames 2");

        Assert.Equal("Level-01", Scene);
        Assert.False(Find("Intro").activeSelf);
        Assert.True(Find("Tally").activeSelf);
        Assert.Equal(new Vector3(4.9f, 2), Find("Tally").transform.position);
        Assert.Equal(new Vector3(5.1f, 2), Find("Shorty").transform.position);
        Assert.False(Find("Collectables/Coin0").activeSelf);
        Assert.True(Find("Collectables/Coin1").activeSelf);
        Assert.True(Get<PlayerBehaviour>("Shorty").CanUseAbility);
        Assert.False(Get<PlayerBehaviour>("Tally").CanUseAbility);
    }

    [Fact]
    public void ControlsAndCreditsGoBackOnCancelAndExitQuits()
    {
        // Focus stays put after Cancel, so from NewGame successive Downs reach Controls, then
        // Credits, then Exit.
        Play("press Down", "press Submit", "press Cancel");
        Assert.False(Find("Canvas/Controls").activeSelf);
        Assert.True(Find("Canvas/Menu").activeSelf);

        Play("press Down", "press Submit");
        Assert.True(Find("Canvas/Credits").activeSelf);
        Assert.False(Find("Canvas/Menu").activeSelf);
        Play("press Cancel", "press Down", "press Submit");

        Assert.True(Find("Canvas/Menu").activeSelf);
        Assert.True(Application.quitRequested);
    }
}
