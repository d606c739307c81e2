/*
 * Checks the two characters' movement and abilities in Level-01, each test starting with both
 * ground checks touching Ground. Axis and key commands stand in for the players' input, and
 * contact commands for what the physics would report. The asserts read velocities, masses,
 * animator states and the SoundsManager sources.
 */
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest
{
    public PlayerTests()
    {
        // Runs after GameTest's constructor has started the game, so each test begins in the level
        // with the intro over.
        NewGame();
        OnGround();
    }

    [Fact]
    public void RunningSpeedsUpToTheMaximumDampsOnStopAndTurnsTheCharacter()
    {
        // Ten frames of full input bring Shorty's speed to between 3 and 3.7, and five more leave
        // it unchanged, so the speed is capped.
        Play("axis HorizontalShorty 1", "frames 10");
        float top = Velocity("Shorty").x;
        Assert.InRange(top, 3f, 3.7f);
        Assert.Equal("Run", State("Shorty"));
        Assert.True(Get<AudioSource>("SoundsManager/shorty").isPlaying);
        Play("frames 5");
        Assert.Equal(top, Velocity("Shorty").x);

        // One frame after letting go, the speed has dropped but not to zero, and the run sound has
        // stopped.
        Play("axis HorizontalShorty 0", "frames 1");
        Assert.InRange(Velocity("Shorty").x, 0.1f, top - 0.1f);
        Assert.Equal("Idle", State("Shorty"));
        Assert.False(Get<AudioSource>("SoundsManager/shorty").isPlaying);

        Play("axis HorizontalShorty -1", "frames 10");
        Assert.True(Velocity("Shorty").x < 0);
        // Running left flips the character through a negative localScale.x, and Shorty's axis
        // leaves Tally still.
        Assert.True(Find("Shorty").transform.localScale.x < 0);
        Assert.Equal(0, Velocity("Tally").x);
    }

    [Fact]
    public void JumpNeedsGroundMemoryAndLastsMaxJumpTime()
    {
        // Fifteen frames after leaving the ground, a jump gives no upward speed.
        Play("frames 1", "exit Shorty/GroundCheck Ground", "frames 15", "axis VerticalShorty 1", "frames 1");
        Assert.Equal(0, Velocity("Shorty").y);

        Play("axis VerticalShorty 0", "frames 10", "enter Shorty/GroundCheck Ground", "frames 1", "exit Shorty/GroundCheck Ground", "frames 5");
        // Five frames after leaving the ground, the same input jumps at speed 5.
        Play("axis VerticalShorty 1", "frames 1");
        Assert.Equal(5, Velocity("Shorty").y);
        Assert.Equal("Jump-Up", State("Shorty"));
        Assert.Equal("shortyJump", Get<AudioSource>("SoundsManager/shorty").clip.name);
        // Jump-Up still holds 20 frames into the jump and has turned to Jump-Down by 30.
        Play("frames 20");
        Assert.Equal("Jump-Up", State("Shorty"));
        Play("frames 10");
        Assert.Equal("Jump-Down", State("Shorty"));
    }

    [Fact]
    public void OnAWallTheCharacterClimbsUpDownAndHolds()
    {
        Play("enter Tally/WallCheck Wall", "axis HorizontalTally 1", "axis VerticalTally 1", "frames 1");
        // On the wall Tally climbs at 8 up or down with the axis, and holds at 0 in Climb-Idle
        // when it is released.
        Assert.Equal(8, Velocity("Tally").y);
        Assert.Equal("Climb", State("Tally"));

        Play("axis VerticalTally -1", "frames 1");
        Assert.Equal(-8, Velocity("Tally").y);

        Play("axis VerticalTally 0", "frames 1");
        Assert.Equal(0, Velocity("Tally").y);
        Assert.Equal("Climb-Idle", State("Tally"));
    }

    [Fact]
    public void TallyCarriesShortyOnlyWhenShortyStandsAbove()
    {
        // Touching Tally from Shorty's starting place is not enough; once Shorty is placed at (0,
        // 2), above Tally at the origin, Tally's run carries Shorty forward while Shorty's
        // animation stays Idle.
        Play("enter Shorty/GroundCheck Tally", "axis HorizontalTally 1", "frames 3");
        Assert.Equal(0, Velocity("Shorty").x);

        Play("exit Shorty/GroundCheck Tally", "place Shorty 0 2", "enter Shorty/GroundCheck Tally", "frames 3");
        Assert.True(Velocity("Shorty").x > 0);
        Assert.Equal("Idle", State("Shorty"));
    }

    [Fact]
    public void TallyCatchesWhileShortyIsCloseAndJumping()
    {
        // Shorty in the air alone leaves Tally Idle; with Shorty also inside Tally's ShortyCheck,
        // Tally uses the B states until Shorty lands.
        Play("exit Shorty/GroundCheck Ground", "frames 1");
        Assert.Equal("Idle", State("Tally"));

        Play("enter Shorty/GroundCheck Ground", "enter Tally/ShortyCheck Shorty", "exit Shorty/GroundCheck Ground", "frames 1");
        Assert.Equal("Idle-B", State("Tally"));
        Play("axis HorizontalTally 1", "frames 1");
        Assert.Equal("Run-B", State("Tally"));

        Play("axis HorizontalTally 0", "enter Shorty/GroundCheck Ground", "frames 1");
        Assert.Equal("Idle", State("Tally"));
    }

    [Fact]
    public void ThePickUpGrantsTheMagnetThatTheKeyToggles()
    {
        // Shorty's pickup turns on the field, a mass of 20 and the tutorial, and key E turns them
        // off; Tally's pickup sets gravityScale 3, which key M returns to 1.
        Play("enter Shorty ShortyAbility");
        Assert.True(Get<PlayerBehaviour>("Shorty").CanUseAbility);
        Assert.True(Memory.memory.InGameProgress.shortyAbillity);
        Assert.True(Find("Canvas/ShortyTutorial").activeSelf);
        Assert.True(Find("Shorty/MagnetField").activeSelf);
        Assert.Equal(20, Get<Rigidbody2D>("Shorty").mass);
        Assert.True(Get<AudioSource>("SoundsManager/sound").isPlaying);

        Play("key E");
        Assert.False(Find("Shorty/MagnetField").activeSelf);
        Assert.Equal(1, Get<Rigidbody2D>("Shorty").mass);
        Assert.False(Find("Canvas/ShortyTutorial").activeSelf);
        Assert.False(Get<AudioSource>("SoundsManager/sound").isPlaying);

        Play("enter Tally TallyAbility", "frames 1");
        Assert.Equal(3, Get<Rigidbody2D>("Tally").gravityScale);
        Play("key M", "frames 1");
        Assert.Equal(1, Get<Rigidbody2D>("Tally").gravityScale);
    }

    [Fact]
    public void AbilityNeedsTheRightCharacterAndItsPickUp()
    {
        // Key M before any pickup changes nothing, and Tally touching Shorty's pickup neither
        // takes it nor hides it.
        Play("key M", "enter Tally ShortyAbility", "key M");

        Assert.False(Get<PlayerBehaviour>("Tally").CanUseAbility);
        Assert.False(Find("Tally/MagnetField").activeSelf);
        Assert.True(Find("ShortyAbility").activeSelf);
    }

    [Fact]
    public void TheFieldLetsTheOtherPlayerMoveBoxesAndStandOnItsPlatform()
    {
        // A box Tally touches stays Static until Tally enters MagnetMinus, then turns Dynamic, and
        // goes back to Static once Tally leaves it.
        Play("enter Shorty ShortyAbility", "frames 1", "hit Tally Box", "frames 1");
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("Box").bodyType);

        Play("enter Shorty/MagnetField/MagnetMinus Tally", "frames 1");
        Assert.Equal(RigidbodyType2D.Dynamic, Get<Rigidbody2D>("Box").bodyType);
        Play("leave Tally Box");
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("Box").bodyType);

        // A second box on layer 11 is tracked on its own: leaving Box returns only Box to Static
        // while OtherBox stays Dynamic.
        GameObject other = new GameObject("OtherBox") { layer = 11 };
        other.AddComponent<BoxCollider2D>();
        other.AddComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
        Play("hit Tally Box", "hit Tally OtherBox", "frames 1", "leave Tally Box", "frames 1");
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("Box").bodyType);
        Assert.Equal(RigidbodyType2D.Dynamic, Get<Rigidbody2D>("OtherBox").bodyType);
        Play("leave Tally OtherBox");
        Assert.Equal(RigidbodyType2D.Static, Get<Rigidbody2D>("OtherBox").bodyType);

        Assert.False(Find("Shorty/MagnetField/MagnetMinus/Platform").activeSelf);
        // Placing Tally at (2, 3) makes the field's Platform active.
        Play("place Tally 2 3", "frames 1");
        Assert.True(Find("Shorty/MagnetField/MagnetMinus/Platform").activeSelf);
    }

    [Fact]
    public void PauseStopsThePlayersAndShowsThePauseScreen()
    {
        // The axis held while paused gives Shorty no speed; after Pause again, Shorty moves.
        Play("press Pause", "axis HorizontalShorty 1", "frames 5");

        Assert.Equal(0, Velocity("Shorty").x);
        Assert.True(Find("Canvas/Pause").activeSelf);
        Assert.False(Find("Canvas/InGame").activeSelf);

        Play("press Pause", "frames 1");
        Assert.True(Velocity("Shorty").x > 0);
        Assert.False(Find("Canvas/Pause").activeSelf);
    }
}
