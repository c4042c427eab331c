/*
 * Reads commands from standard input and drives the engine stub with them. Main seeds the engine,
 * registers the menu and kitchen builders as scenes 0 and 1, requests scene 0 and runs one frame
 * before reading the first command. Each nonblank line is split on spaces and passed to Run, which
 * dispatches on the first word. Find resolves the names for tap, drag and show, and prints a
 * message when nothing matches. Show walks the hierarchy depth first and prints only text and
 * image objects that are drawn.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

// Plays the game from typed commands, one a line (see README.md). A tap or a key is followed by one
// frame (1/60 s) so it takes effect; a drag runs its own frame; show does not move time.
public static class Program
{
    public static void Main(string[] args)
    {
        // The first argument is used as the seed when it parses as an int; a missing or
        // non-numeric argument gives 0.
        Engine.Reset(args.Length > 0 && int.TryParse(args[0], out int seed) ? seed : 0);
        Engine.RegisterScene(0, MenuScene.Build);
        Engine.RegisterScene(1, KitchenScene.Build);
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        // Stops on quit, on anything else that sets QuitRequested (such as Application.Quit), or
        // at end of input.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null)
        {
            string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (w.Length == 0) continue;
            // When input is piped, echoing each command puts it above its output in the
            // transcript.
            if (Console.IsInputRedirected) Console.WriteLine("> " + line.Trim());
            Run(w);
        }
    }

    static void Run(string[] w)
    {
        string cmd = w[0], arg = w.Length > 1 ? w[1] : null;
        if (cmd == "quit") { Engine.QuitRequested = true; return; }
        if (cmd == "show")
        {
            if (arg == null)
            {
                foreach (GameObject root in Engine.Roots) Show(root, 0);
                AudioSource music = SoundManager.instance != null ? SoundManager.instance.musicSource : null;
                if (music != null) Console.WriteLine("music: " + (music.isPlaying ? music.clip.name : "off"));
                return;
            }
            GameObject under = Find(arg);
            if (under != null && !under.activeInHierarchy) Console.WriteLine(under.name + " is not active");
            else if (under != null) Show(under, 0);
            return;
        }
        // InvariantCulture makes "0.5" parse the same under any locale. A wait whose number does
        // not parse falls through to the unknown-command message.
        if (cmd == "wait" && arg != null && float.TryParse(arg, System.Globalization.NumberStyles.Float, System.Globalization.CultureInfo.InvariantCulture, out float seconds))
        {
            Engine.Wait(seconds);
            return;
        }
        if (cmd == "key" && arg == "escape")
        {
            Engine.PressKey(KeyCode.Escape);
            Engine.Frame();
            return;
        }
        // A tap with extra words reaches the usage message. A name that finds nothing returns
        // without running a frame.
        if (cmd == "tap" && w.Length == 2)
        {
            GameObject go = Find(arg);
            if (go != null) { Engine.Tap(go); Engine.Frame(); }
            return;
        }
        if (cmd == "drag" && w.Length == 3)
        {
            GameObject go = Find(arg), target = Find(w[2]);
            if (go != null && target != null) Engine.Drag(go, target);
            return;
        }
        Console.WriteLine("unknown command: " + string.Join(" ", w) + " (tap NAME, drag NAME TARGET, key escape, wait SECONDS, show [NAME], quit)");
    }

    static GameObject Find(string name)
    {
        GameObject go = GameObject.Find(name);
        if (go == null) Console.WriteLine("no object named " + name);
        return go;
    }

    // An active object with a Text or an Image: its name, then its text or its sprite's name (and how full it is).
    static void Show(GameObject go, int depth)
    {
        if (!go.activeInHierarchy) return;
        Text text = go.GetComponent<Text>();
        Image image = go.GetComponent<Image>();
        if (text != null && !text.enabled) text = null; // a disabled graphic is not drawn
        if (image != null && !image.enabled) image = null;
        if (text != null || image != null)
        {
            string what = text != null ? "\"" + text.text + "\"" : image.sprite != null ? image.sprite.name : "";
            // Fill is reported only for images below full. A sprite at 0.5 prints its name
            // followed by (filled 0.5).
            if (text == null && image.fillAmount < 1) what += " (filled " + image.fillAmount.ToString("0.0") + ")";
            Console.WriteLine(new string(' ', 2 * depth) + go.name + ": " + what);
            // Children of a printed object are indented two more spaces; children of an unprinted
            // object keep its depth.
            depth++;
        }
        for (int i = 0; i < go.transform.childCount; i++) Show(go.transform.GetChild(i).gameObject, depth);
    }
}
