// The start: in Unity the engine would load the first scene and call the scripts; here the player
// builds the scenes (Scenes), runs the stand-in's frames and takes one command a line.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Player
{
    /// <summary>Builds "TitleScene" and runs its first frame.</summary>
    public Player()
    {
        Scenes.Register();
        SceneManager.LoadScene("TitleScene");
        // LoadScene only marks the scene as pending, so the first frame runs no scripts and builds
        // TitleScene at its end; the second frame runs the new scripts' Start and then Update.
        // Without it, the first command would meet scripts that have not started.
        Engine.Frame();
        Engine.Frame();
    }

    public static void Main()
    {
        var player = new Player();
        string line;
        // Reads until end of input, where ReadLine gives null; empty results print nothing.
        while ((line = Console.ReadLine()) != null)
        {
            var output = player.Run(line);
            if (output.Length > 0)
                Console.WriteLine(output);
        }
    }

    /// <summary>Runs one command line (click, type, tap, key, wait, show) and returns what it prints.</summary>
    public string Run(string line)
    {
        // Split(' ', 2) keeps the rest of the line whole, so "type SlotField1 Ex Ample" gives the
        // argument "SlotField1 Ex Ample". TrimEnd('\r') lets input with CRLF line ends work.
        var words = line.TrimEnd('\r').Split(' ', 2);
        var argument = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                return Click(argument);
            case "type":
                // parts[0] names the object and the rest, spaces included, becomes the text; "type
                // SlotField1" with no text empties the field. No frame runs, so scripts see the
                // text on the next command that runs one.
                var parts = argument.Split(' ', 2);
                var field = Active().FirstOrDefault(o => o.name == parts[0])?.GetComponent<InputField>();
                if (field == null)
                    return "no field " + parts[0];
                field.text = parts.Length > 1 ? parts[1] : "";
                return "";
            case "tap":
                // Tap only sets the next-frame flag; the frame below copies it into the current
                // one, so GetMouseButtonUp(0) is true during that frame's Update only. "key" works
                // the same way for GetKeyDown.
                Engine.Tap();
                Engine.Frame();
                return "";
            case "key":
                Engine.Press(argument);
                Engine.Frame();
                return "";
            case "wait":
                if (!double.TryParse(argument, NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds))
                    return "wait takes seconds";
                // Sixty frames to a second, rounded: "wait 1.5" runs 90 frames, while "wait 0.005"
                // and any negative value run none.
                for (var frames = (int)Math.Round(seconds * 60); frames > 0; frames--)
                    Engine.Frame();
                return "";
            case "show":
                return Show();
            case "":
                return "";
            default:
                return "unknown command " + words[0] + " (click, type, tap, key, wait, show)";
        }
    }

    string Click(string label)
    {
        // Takes the first active Button in hierarchy order whose object name or text equals the
        // label, so an earlier match hides a later one with the same text.
        var button = Active().Select(o => o.GetComponent<Button>())
            .FirstOrDefault(b => b != null && (b.name == label || Reads(b.gameObject, label)));
        if (button == null)
            return "no button " + label;
        var output = "";
        // A button that is not interactable still costs a frame, like one that is clicked.
        if (button.interactable)
            button.onClick.Invoke();
        else
            output = "not interactable";
        Engine.Frame();
        return output;
    }

    /// <summary>
    /// Looks only at the object's own Text and its direct children, not deeper descendants.
    /// </summary>
    static bool Reads(GameObject obj, string label) =>
        obj.GetComponent<Text>()?.text == label ||
        Enumerable.Range(0, obj.transform.childCount).Any(i => obj.transform.GetChild(i).GetComponent<Text>()?.text == label);

    static string Show()
    {
        var lines = new List<string> { "scene: " + SceneManager.GetActiveScene().name };
        foreach (var o in Active())
        {
            // When an object has both a Text and an InputField, the Text is shown.
            var text = o.GetComponent<Text>()?.text ?? o.GetComponent<InputField>()?.text;
            if (text != null)
                lines.Add(o.name + ": \"" + text + "\"");
            if (o.GetComponent<Image>() is Image image)
                lines.Add(o.name + ": sprite " + Name(image.sprite));
            if (o.GetComponent<SpriteRenderer>() is SpriteRenderer renderer)
                lines.Add(o.name + ": sprite " + Name(renderer.sprite));
            if (o.GetComponent<AudioSource>() is AudioSource source && source.isPlaying)
                lines.Add(o.name + ": plays " + source.clip?.name);
            if (o.GetComponent<Button>() is Button button && !button.interactable)
                lines.Add(o.name + ": (not interactable)");
        }
        return string.Join("\n", lines);
    }

    // A sprite made from a PNG file has no path: its size stands for it.
    static string Name(Sprite sprite) =>
        sprite == null ? "none" : sprite.name != "" ? sprite.name : sprite.texture.width + "x" + sprite.texture.height + " image";

    /// <summary>The active objects in hierarchy order.</summary>
    public static IEnumerable<GameObject> Active() => Engine.Roots.SelectMany(Walk).Where(o => o.activeInHierarchy);

    /// <summary>
    /// Depth-first, each parent before its children; Active then drops inactive objects, including
    /// children of inactive parents.
    /// </summary>
    static IEnumerable<GameObject> Walk(GameObject o) =>
        new[] { o }.Concat(Enumerable.Range(0, o.transform.childCount).SelectMany(i => Walk(o.transform.GetChild(i).gameObject)));
}
