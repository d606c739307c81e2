// The host's part: loads the menu, then reads the player's commands from standard input, one a line:
//   frames N | axis NAME VALUE | press BUTTON | key KEY | place PATH X Y | event PATH NAME | print
//   enter A B | stay A B | exit A B (a trigger's contact) | hit A B | leave A B (a collision's)
// A path names an object from the scene's root: Shorty/GroundCheck.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Runs the startup frames, then executes one command a line until standard input ends or
/// Application.Quit has set quitRequested, which is checked before each read.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while (!Application.quitRequested && (line = Console.ReadLine()) != null)
        {
            Execute(line, Console.Out);
        }
    }

    public static void Start()
    {
        // Invariant culture makes float.Parse read a dot as the decimal mark, so "place Box 1.5 2"
        // gives 1.5 on any machine, and printed numbers use dots as well.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        Scenes.Register();
        // LoadScene only records the request, and build index 0 is the menu because
        // Scenes.Register adds "Menu" first.
        SceneManager.LoadScene(0);
        // The first frame loads the menu, the next starts its scripts.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Execute(string line, TextWriter output)
    {
        // Empty entries are dropped, so repeated spaces don't shift the words; a blank line or one
        // starting with "#" is skipped without an echo.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        // The echo comes before any output of the command, so every result in the transcript
        // follows the command that caused it.
        output.WriteLine("> " + line);
        try
        {
            // A bad number (FormatException), a missing word (IndexOutOfRangeException), an
            // unknown key name, object or contact kind (ArgumentException) becomes "wrong
            // command"; any other exception ends the run.
            Run(words, output);
        }
        catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is ArgumentException)
        {
            output.WriteLine("wrong command: " + line);
        }
    }

    private static void Run(string[] words, TextWriter output)
    {
        switch (words[0])
        {
            case "frames":
                // "frames 3" runs three frames; zero or a negative count runs none.
                for (int i = int.Parse(words[1]); i > 0; i--)
                {
                    Engine.Frame();
                }
                break;
            case "axis":
                // The axis keeps this value on every later frame until another "axis" command
                // changes it.
                Input.SetAxis(words[1], float.Parse(words[2]));
                break;
            case "press":
                Input.PressButton(words[1]);
                // The frame runs at once because a pressed button is down for one frame only, and
                // the next frame's input no longer holds it.
                Engine.Frame();
                break;
            case "key":
                Input.PressKey(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "place":
                // Sets the world position, with z always 0 because the two-argument Vector3
                // constructor defaults it.
                Find(words[1]).transform.position = new Vector3(float.Parse(words[2]), float.Parse(words[3]));
                break;
            case "event":
                Find(words[1]).SendMessage(words[2]);
                break;
            case "print":
                Print(output);
                break;
            default:
                // Any other first word is taken as a contact kind, and both paths are looked up
                // before Contact checks the kind.
                Contact(words[0], Find(words[1]), Find(words[2]), output);
                break;
        }
    }

    // As the engine's physics would: each side is told of the other, while both are active with their colliders on.
    private static void Contact(string kind, GameObject a, GameObject b, TextWriter output)
    {
        string message = kind switch
        {
            "enter" => "OnTriggerEnter2D",
            "stay" => "OnTriggerStay2D",
            "exit" => "OnTriggerExit2D",
            "hit" => "OnCollisionEnter2D",
            "leave" => "OnCollisionExit2D",
            _ => throw new ArgumentException(kind)
        };
        Collider2D colliderA = a.GetComponent<Collider2D>();
        Collider2D colliderB = b.GetComponent<Collider2D>();
        // Each side is checked through the first Collider2D on the object itself, not on its
        // children.
        if (colliderA == null || colliderB == null || !colliderA.enabled || !colliderB.enabled || !a.activeInHierarchy || !b.activeInHierarchy)
        {
            output.WriteLine("no contact: an object or its collider is off");
            return;
        }
        // Trigger messages carry the other side's collider, collision messages a new Collision2D
        // wrapping the other object; a is told before b.
        bool trigger = message.Contains("Trigger");
        a.SendMessage(message, trigger ? colliderB : new Collision2D(b));
        b.SendMessage(message, trigger ? colliderA : new Collision2D(a));
    }

    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        // The first word must name a root object; with duplicate names, the first match in
        // Engine.Objects wins, e.g. "Shorty/GroundCheck" finds the root Shorty, then its child
        // GroundCheck.
        Transform found = Engine.Objects.FirstOrDefault(o => o.transform.parent == null && o.name == names[0])?.transform;
        for (int i = 1; i < names.Length && found != null; i++)
        {
            // Each later word is matched only against the direct children of the previous match,
            // in child order.
            found = Enumerable.Range(0, found.childCount).Select(found.GetChild).FirstOrDefault(t => t.name == names[i]);
        }
        // A path that stops matching leaves found null, and the ArgumentException becomes "wrong
        // command" in Execute.
        return found?.gameObject ?? throw new ArgumentException("unknown object " + path);
    }

    private static void Print(TextWriter output)
    {
        Scene scene = SceneManager.GetActiveScene();
        output.WriteLine($"scene: {scene.name} ({scene.buildIndex})");
        GameObject canvas = Find("Canvas");
        // Only the canvas's direct children are listed, and only those active in the hierarchy.
        output.WriteLine("screens: " + string.Join(", ", Enumerable.Range(0, canvas.transform.childCount)
            .Select(canvas.transform.GetChild).Where(t => t.gameObject.activeInHierarchy).Select(t => t.name)));
        foreach (GameObject player in Engine.Objects.Where(o => o.tag == "Player"))
        {
            PlayerBehaviour behaviour = player.GetComponent<PlayerBehaviour>();
            Rigidbody2D body = player.GetComponent<Rigidbody2D>();
            // Relies on the layout that Scenes.Player builds: a Rigidbody2D, Animator and
            // SpriteRenderer on the player, and MagnetField as child 0. A scale x of zero or less
            // reads as "left".
            output.WriteLine($"{player.name}: {(player.activeInHierarchy ? "shown" : "hidden")} at {player.transform.position}"
                + $" velocity {body.velocity} facing {(player.transform.localScale.x > 0 ? "right" : "left")}"
                + $" state {player.GetComponent<Animator>().state} sprite {player.GetComponent<SpriteRenderer>().sprite?.name}"
                + $" ability {(behaviour == null ? "no control" : behaviour.CanUseAbility.ToString())}"
                + $" field {(player.transform.GetChild(0).gameObject.activeSelf ? "on" : "off")} mass {body.mass} gravity {body.gravityScale}"
                + $" platform {(Find(player.name + "/MagnetField/MagnetMinus/Platform").activeInHierarchy ? "shown" : "hidden")}");
        }
        foreach (Rigidbody2D body in All<Rigidbody2D>().Where(b => b.gameObject.tag != "Player"))
        {
            output.WriteLine($"{body.name}: {body.bodyType} at {body.transform.position}");
        }
        foreach (Button button in All<Button>().Where(b => b.gameObject.activeInHierarchy))
        {
            Text text = button.GetComponentInChildren<Text>();
            // Child 1 is the focus marker that Scenes.Buttons adds after the Text. "grey" is true
            // when red is below 1, e.g. the menu's 128/255 ≈ 0.5.
            output.WriteLine($"button {button.name}: {(button.transform.GetChild(1).gameObject.activeSelf ? "focused" : "")} size {text.fontSize} grey {text.color.r < 1}");
        }
        foreach (AudioSource source in All<AudioSource>())
        {
            output.WriteLine($"audio {source.name}: {source.clip?.name} {(source.isPlaying ? "playing" : source.paused ? "paused" : "stopped")}"
                + $" one-shots [{string.Join(", ", source.oneShots.Select(c => c.name))}]");
            // Clearing after printing means each print lists only the one-shots played since the
            // previous print.
            source.oneShots.Clear();
        }
        foreach (Animator animator in All<Animator>().Where(a => a.gameObject.tag != "Player"))
        {
            output.WriteLine($"animation {animator.name}: {(animator.gameObject.activeInHierarchy ? "shown" : "hidden")} state {animator.state} speed {animator.speed}");
        }
        foreach (Camera camera in All<Camera>())
        {
            output.WriteLine($"camera: at {camera.transform.position} size {camera.orthographicSize:0.##}");
        }
        foreach (ParallaxLayer layer in All<ParallaxLayer>())
        {
            output.WriteLine($"parallax {layer.name}: at {layer.transform.position}");
        }
        foreach (LineRenderer rope in All<LineRenderer>())
        {
            output.WriteLine($"rope: {rope.positions[0]} to {rope.positions[1]} alpha {rope.colorGradient.alphaKeys.FirstOrDefault().alpha:0.##}");
        }
        foreach (Text coins in Engine.Objects.Where(o => o.name == "Coins").Select(o => o.GetComponent<Text>()))
        {
            output.WriteLine("coins: " + coins.text);
        }
        output.WriteLine("save: " + (PlayerPrefs.HasKey(PlayerPrefsOptions.lastCheckPointData) ? PlayerPrefs.GetString(PlayerPrefsOptions.lastCheckPointData) : "none"));
    }
    private static IEnumerable<T> All<T>() where T : Component
    {
        // Takes only the first T on each object, in the order of Engine.Objects, so a second
        // component of the same type is never printed.
        return Engine.Objects.Select(o => o.GetComponent<T>()).Where(c => c != null);
    }
}
