/*
 * Gives every test class a fresh game run and a small command vocabulary. The constructor starts
 * the program, Play feeds scripted host commands to Program.Execute, and the helpers read objects
 * by their scene path. Dispose resets the engine's shared static state, so the next test starts
 * from nothing.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts the game as the example does, with a PlayerPrefs file of its own, and ends it.
public abstract class GameTest : IDisposable
{
    private readonly string prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".json");

    protected GameTest()
    {
        Environment.SetEnvironmentVariable("PLAYERPREFS_PATH", prefs);
        Program.Start();
    }

    public void Dispose()
    {
        // Copied before Reset, which clears Engine.errors; the assert comes last so that a failing
        // test still resets the engine and deletes its file.
        Exception[] errors = Engine.errors.ToArray();
        Engine.Reset();
        File.Delete(prefs);
        Assert.Empty(errors);
    }

    protected static string Play(params string[] lines)
    {
        StringWriter output = new StringWriter();
        foreach (string line in lines)
        {
            Program.Execute(line, output);
        }
        // A command the program rejects fails the test instead of being passed over.
        Assert.DoesNotContain("wrong command", output.ToString());
        return output.ToString();
    }

    protected static GameObject Find(string path) => Program.Find(path);
    protected static T Get<T>(string path) => Find(path).GetComponent<T>();
    protected static string Scene => SceneManager.GetActiveScene().name;
    protected static Vector2 Velocity(string player) => Get<Rigidbody2D>(player).velocity;
    protected static string State(string player) => Get<Animator>(player).state;
    protected static string[] OneShots => Get<AudioSource>("SoundsManager/sound").oneShots.Select(c => c.name).ToArray();
    protected static string Save => PlayerPrefs.GetString(PlayerPrefsOptions.lastCheckPointData);

    protected static void NewGame()
    {
        // MenuTests sees the level load between 240 and 252 frames after Submit, so 260 leaves
        // room; the IntroOver event then ends the intro.
        Play("press Submit", "frames 260", "event Intro IntroOver", "frames 1");
    }

    protected static void OnGround()
    {
        Play("enter Shorty/GroundCheck Ground", "enter Tally/GroundCheck Ground");
    }

    protected static void PauseMenu(string button)
    {
        Play("press Pause");
        // For example, "Controls" has index 2 and gets two Down presses; a name not in the list
        // gives -1 and no presses.
        int index = Array.IndexOf(new[] { "Restart", "Checkpoint", "Controls", "Menu" }, button);
        for (int i = 0; i < index; i++)
        {
            Play("press Down");
        }
        Play("press Submit", "frames 2");
    }
}
