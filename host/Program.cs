// Host: the program. It sets the data folder and the Remote Config file, loads SLASH and reads
// typed commands (wait, click, tap, hover, leave, select, show, quit) until its input ends.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public static class Program
{
    public static int Main(string[] args) => Run(args, Console.In, Console.Out);

    public static int Run(string[] args, TextReader input, TextWriter output)
    {
        Engine.Out = output;
        string data = "data";
        // A flag counts only when a value follows it; ++i consumes that value, and a trailing flag
        // is ignored.
        for (int i = 0; i + 1 < args.Length; i++)
        {
            if (args[i] == "--data") data = args[++i];
            else if (args[i] == "--remote-config") Firebase.RemoteConfig.FirebaseRemoteConfig.PublishedValuesFile = Path.GetFullPath(args[++i]);
        }
        // The folder is created before it is handed to the game as its persistent data path.
        Directory.CreateDirectory(data);
        Application.persistentDataPath = Path.GetFullPath(data);
        Scenes.Register();
        UnityEngine.SceneManagement.SceneManager.LoadSceneAsync("SLASH", UnityEngine.SceneManagement.LoadSceneMode.Single);
        // One frame runs after the load request, so SLASH is set up before the first command.
        Engine.Step();

        string line;
        // Reading stops at end of input or once a quit is requested, either by the quit command or
        // from within the game.
        while (!Engine.QuitRequested && (line = input.ReadLine()) != null)
        {
            line = line.Trim();
            if (line.Length == 0 || line.StartsWith("#")) continue;
            output.WriteLine("> " + line);
            // At most two parts: the command, then the rest kept whole, so object paths may
            // contain spaces.
            string[] words = line.Split(' ', 2);
            string arg = words.Length > 1 ? words[1].Trim() : "";
            switch (words[0])
            {
                // Invariant culture makes "0.5" parse the same under any locale.
                case "wait": Wait(float.Parse(arg, CultureInfo.InvariantCulture)); break;
                case "click": Click(arg); break;
                case "tap":
                    // Fewer than two numbers throws here.
                    string[] xy = arg.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    Engine.Tap(new Vector2(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture)));
                    Engine.Step();
                    break;
                case "hover": Pointer(arg, true); break;
                case "leave": Pointer(arg, false); break;
                case "select": Select(arg); break;
                case "show": Show(output); break;
                case "quit": Engine.QuitRequested = true; break;
                default: output.WriteLine("unknown command: " + words[0]); break;
            }
        }
        // Exit code 1 means at least one error was counted while running.
        return Engine.Errors == 0 ? 0 : 1;
    }

    static void Wait(float seconds)
    {
        // At 60 frames per second, 1.5 s runs 90 steps. A quit request ends the wait early.
        int frames = (int)Math.Round(seconds * Engine.FramesPerSecond);
        for (int i = 0; i < frames && !Engine.QuitRequested; i++) Engine.Step();
    }

    static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

    /// <summary>Scene objects then the kept ones, depth first in sibling order: the last match is drawn on top.</summary>
    static IEnumerable<GameObject> Everything()
    {
        // Children are copied first, so the walk sees a fixed list.
        IEnumerable<GameObject> Walk(GameObject g) => new[] { g }.Concat(g.transform.m_children.ToList().SelectMany(c => Walk(c.gameObject)));
        // Listed once, so objects activated or destroyed later do not change this result.
        return Engine.Roots().SelectMany(Walk).Where(g => g.activeInHierarchy).ToList();
    }

    /// <summary>
    /// A name, a full path or a path suffix matches. The last match wins, being the one drawn on
    /// top.
    /// </summary>
    static GameObject Find(string name, Func<GameObject, bool> filter) =>
        Everything().Where(g => (g.name == name || PathOf(g.transform) == name || PathOf(g.transform).EndsWith("/" + name)) && filter(g)).LastOrDefault();

    /// <summary>
    /// Presses the active button named NAME, as the EventSystem does within a frame, unless a
    /// covering screen drawn after it (not one it sits in) takes the touch.
    /// </summary>
    static void Click(string name)
    {
        GameObject go = Find(name, g => g.GetComponent<Button>() is Button b && b.interactable);
        if (go == null) { Engine.Out.WriteLine("no active button " + name); return; }
        List<GameObject> drawn = Everything().ToList();
        // Only covers drawn after the button count. A CoverScreen the button sits inside comes
        // before it in the walk, so it never blocks its own buttons.
        GameObject cover = drawn.Skip(drawn.IndexOf(go) + 1).LastOrDefault(g => g.GetComponent<CoverScreen>() != null);
        if (cover != null) { Engine.Out.WriteLine("button " + name + " is covered by " + PathOf(cover.transform)); return; }
        // The click runs inside a frame step, as input would.
        Engine.Step(() => go.GetComponent<Button>().onClick.Invoke());
    }

    static void Pointer(string name, bool enter)
    {
        GameObject go = Find(name, g => true);
        if (go == null) { Engine.Out.WriteLine("no active object " + name); return; }
        Engine.Step(() =>
        {
            foreach (Component c in go.GetComponents<Component>())
                if (enter && c is IPointerEnterHandler h) h.OnPointerEnter(new PointerEventData(null));
                else if (!enter && c is IPointerExitHandler x) x.OnPointerExit(new PointerEventData(null));
        });
    }

    /// <summary>Draws the object's gizmos as the editor does for a selected object.</summary>
    static void Select(string name)
    {
        GameObject go = Find(name, g => true);
        if (go == null) { Engine.Out.WriteLine("no active object " + name); return; }
        foreach (Component c in go.GetComponents<Component>()) Engine.SendMessage(c, "OnDrawGizmosSelected");
    }

    static void Show(TextWriter output)
    {
        output.WriteLine("scene: " + Engine.ActiveScene + ", time scale " + Time.timeScale);
        foreach (GameObject g in Everything())
        {
            string path = PathOf(g.transform);
            if (g.GetComponent<Text>() is Text text) output.WriteLine("text " + path + ": " + text.text);
            if (g.GetComponent<TextMesh>() is TextMesh mesh) output.WriteLine("textmesh " + path + ": " + mesh.text);
            if (g.GetComponent<Image>() is Image image && image.sprite != null && image.color.a > 0) output.WriteLine("image " + path + ": " + image.sprite.name);
            if (g.GetComponent<Button>() is Button button)
                output.WriteLine("button " + path + (button.image != null && button.image.color != Color.white ? " (grey)" : ""));
            // Trigger colliders such as tower sensors are left out.
            if (g.GetComponent<Collider2D>() is Collider2D col && !col.isTrigger)
                output.WriteLine("object " + path + " [" + g.tag + "] " + (Vector2)g.transform.position);
            if (g.GetComponent<AudioSource>() is AudioSource audio)
                output.WriteLine("audio " + path + ": " + (audio.mute ? "muted" : "on") + ", clip " + audio.clip?.name + (audio.isPlaying ? " playing" : "") + ", last sound " + audio.lastOneShot?.name);
        }
    }
}
