// The start: does the host's part. Builds the scene, seeds Random when a seed is given, runs 30 frames
// a second of game time, and plays commands read one a line from standard input:
//   click PATH | drag PATH X Y [X Y ...] | wait SECONDS | show PATH
// After each command it prints what changed: sounds started, panels opened or closed, the word tip and
// room flags.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Number of clips already reported for each audio source; Snapshot reports only the entries of
    /// `startedClips` past this count. A source seen for the first time counts as 0, so all of its
    /// clips are reported.
    /// </summary>
    private static readonly Dictionary<AudioSource, int> heard = new Dictionary<AudioSource, int>();
    /// <summary>
    /// Names of the active direct children of the canvas at the last snapshot. These are compared
    /// as sets, so two active children with the same name count as one.
    /// </summary>
    private static List<string> panels = new List<string>();
    private static bool wordShown;
    /// <summary>
    /// Last PlayerPrefs value seen for each room key. A key is only reported when it already has an
    /// entry here and the value differs.
    /// </summary>
    private static readonly Dictionary<string, int> flags = new Dictionary<string, int>();

    public static void Main(string[] args)
    {
        // The scene is built before the optional seed is applied. A first argument that is not an
        // integer makes `int.Parse` throw here, outside the command loop's catch, which ends the
        // program.
        Scene.Build();
        if (args.Length > 0)
        {
            UnityEngine.Random.InitState(int.Parse(args[0]));
        }
        // Records the freshly built state without printing it, so the next snapshot prints only
        // what the two frames below change.
        Snapshot(false);
        Player.Frame();
        Player.Frame();
        // Anything the scripts did during those two frames is printed here, before the first
        // command is read.
        Snapshot(true);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Only the space character separates words, and repeated spaces make no empty words.
            // Blank lines and lines whose first word starts with `#` are skipped with no echo and
            // no snapshot.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#"))
            {
                continue;
            }
            Console.WriteLine("> " + line.Trim());
            // A failing command, such as a bad path, a bad number or a missing argument, prints
            // its message and the loop goes on. The snapshot after it still runs, so any partial
            // changes are reported.
            try
            {
                Run(words);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
            Snapshot(true);
        }
    }

    private static void Run(string[] words)
    {
        // Every word from the third on is parsed as a number before the command is chosen. So any
        // command with a non-number there fails, for example "click Canvas/Home x".
        float[] numbers = words.Skip(2).Select(w => float.Parse(w, CultureInfo.InvariantCulture)).ToArray();
        switch (words[0])
        {
            case "click":
                Player.Click(Scene.Find(words[1]));
                break;
            case "drag":
                // Consecutive numbers are paired into points, and an odd trailing number is
                // dropped by the integer division: "drag P 1 2 3" gives 3 / 2 = 1 point, (1, 2).
                var points = Enumerable.Range(0, numbers.Length / 2).Select(i => new Vector2(numbers[2 * i], numbers[2 * i + 1]));
                Player.Drag(Scene.Find(words[1]), points.ToArray());
                break;
            case "wait":
                // The invariant culture makes "0.5" parse the same whatever the machine's locale.
                Player.Wait(float.Parse(words[1], CultureInfo.InvariantCulture));
                break;
            case "show":
                Show(Scene.Find(words[1]).transform, "", "");
                break;
            default:
                Console.WriteLine("error: unknown command " + words[0]);
                break;
        }
    }

    /// <summary>
    /// Prints one line per transform and recurses depth first, adding two spaces of indent per
    /// level. The label is the `#N` suffix that Scene.Find accepts for the same object.
    /// </summary>
    private static void Show(Transform t, string indent, string label)
    {
        var image = t.GetComponent<UnityEngine.UI.Image>();
        // Unity's bool conversion of an Object is false for a missing component, so the sprite
        // part is left out when there is no Image or no sprite.
        string sprite = image && image.sprite ? " sprite=" + image.sprite.name : "";
        Console.WriteLine($"{indent}{t.name}{label}{(t.gameObject.activeSelf ? "" : " (inactive)")}{sprite} at {t.position}");
        var seen = new Dictionary<string, int>();
        for (int i = 0; i < t.childCount; i++)
        {
            Transform child = t.GetChild(i);
            // The first child with a given name gets index 0 and no label, and later ones get #1,
            // #2 and so on. Children slot, slot, tip print as "slot", "slot#1", "tip".
            seen[child.name] = seen.TryGetValue(child.name, out int n) ? n + 1 : 0;
            Show(child, indent + "  ", seen[child.name] > 0 ? "#" + seen[child.name] : "");
        }
    }

    /// <summary>Prints what changed since the last snapshot, when asked, and remembers the new state.</summary>
    private static void Snapshot(bool print)
    {
        // With no MusicManager instance nothing is iterated, so no sounds are reported.
        foreach (AudioSource source in MusicManager.instance == null ? new AudioSource[0] : new[] { MusicManager.instance.audio, MusicManager.instance.otherSoundAudio })
        {
            heard.TryGetValue(source, out int count);
            foreach (AudioClip clip in source.startedClips.Skip(count))
            {
                // The "snd/" prefix is removed from clip names before printing.
                Report(print, "sound: " + clip.name.Replace("snd/", ""));
            }
            heard[source] = source.startedClips.Count;
        }
        // Only direct children of the canvas that are active themselves count as shown panels.
        var now = Enumerable.Range(0, Scene.Canvas.transform.childCount).Select(i => Scene.Canvas.transform.GetChild(i))
            .Where(t => t.gameObject.activeSelf).Select(t => t.name).ToList();
        foreach (string name in now.Except(panels)) Report(print, "shown: " + name);
        foreach (string name in panels.Except(now)) Report(print, "closed: " + name);
        panels = now;
        bool word = ShowWord.instance != null && ShowWord.instance.word.activeSelf;
        if (word != wordShown) Report(print, word ? "word tip shown" : "word tip hidden");
        wordShown = word;
        foreach (string key in Scene.RoomKeys)
        {
            // Keys that were never set read as 0.
            int value = PlayerPrefs.GetInt(key, 0);
            // On the very first snapshot every key is only recorded, because no earlier value
            // exists.
            if (flags.TryGetValue(key, out int before) && before != value) Report(print, $"flag {key} = {value}");
            flags[key] = value;
        }
    }

    /// <summary>
    /// Prints a change indented by two spaces under the echoed command, or drops it when `print` is
    /// false.
    /// </summary>
    private static void Report(bool print, string text)
    {
        if (print)
        {
            Console.WriteLine("  " + text);
        }
    }
}
