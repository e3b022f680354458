// The player's commands: tap, drag, wait, show, gui, toggle, pause, resume.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Commands
{
    /// <summary>
    /// Scenes.Register runs before LoadLevel so the MainMenu builder is registered when it is asked
    /// for. Game.Manager is assigned before any scene loads because scene scripts such as AdCamera
    /// and AchievementProgress read it in Awake.
    /// </summary>
    public static void Start()
    {
        Player.Reset();
        Scenes.Register();
        Game.Manager = new GameManager();
        Application.LoadLevel("MainMenu");
        Player.Step();
    }

    /// <summary>
    /// The first word picks the command and the trimmed remainder is its argument, so "drag
    /// Map/Point3 -1.5" gives cmd "drag" and rest "Map/Point3 -1.5". Blank lines and lines starting
    /// with # do nothing. A malformed or unknown line prints "? " plus the line instead of
    /// throwing.
    /// </summary>
    public static void Execute(string line)
    {
        line = line.Trim();
        if (line.Length == 0 || line.StartsWith("#")) return;
        int space = line.IndexOf(' ');
        string cmd = space < 0 ? line : line.Substring(0, space);
        string rest = space < 0 ? "" : line.Substring(space + 1).Trim();
        GameObject go;
        float f;
        int n;
        switch (cmd)
        {
            case "tap":
                if ((go = Found(rest)) == null) return;
                Player.Tap(go);
                Player.Step();
                break;
            case "drag":
                // The amount is the last space-separated token, so the path may itself contain
                // spaces: "drag Main Camera 2" gives path "Main Camera" and amount 2.
                int cut = rest.LastIndexOf(' ');
                if (cut < 0 || !float.TryParse(rest.Substring(cut + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                {
                    Player.Print("? " + line);
                    return;
                }
                if ((go = Found(rest.Substring(0, cut).Trim())) == null) return;
                Player.Drag(go, f);
                break;
            case "wait":
                if (!float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out f))
                {
                    Player.Print("? " + line);
                    return;
                }
                Player.Run(f);
                break;
            case "show":
                Show(rest);
                break;
            case "gui":
                // The first token must be the field number and everything after the first space is
                // the text, kept as typed. "gui 1 hello world" sets field 1 to "hello world", and
                // "gui 2" passes an empty string.
                space = rest.IndexOf(' ');
                if (!int.TryParse(space < 0 ? rest : rest.Substring(0, space), out n))
                {
                    Player.Print("? " + line);
                    return;
                }
                Player.SetField(n, space < 0 ? "" : rest.Substring(space + 1));
                Player.Step();
                break;
            case "toggle":
                if (!int.TryParse(rest, out n))
                {
                    Player.Print("? " + line);
                    return;
                }
                Player.FlipToggle(n);
                Player.Step();
                break;
            case "pause":
            case "resume":
                // Both words share one case, and the flag is true only for "pause".
                Player.Pause(cmd == "pause");
                Player.Step();
                break;
            default:
                Player.Print("? " + line);
                break;
        }
    }

    /// <summary>
    /// The path is slash-separated names matched against the end of each object's ancestry, and an
    /// optional "#k" suffix picks the k-th active match in Player.Objects order. For example,
    /// "Army/sword#2" skips the first match. int.TryParse sets pick to 0 when it fails, so the else
    /// branch restores 1 and a non-numeric suffix stays part of the path. "#0" or a negative k
    /// never counts down to zero, so it returns null.
    /// </summary>
    public static GameObject Find(string path)
    {
        int pick = 1;
        int hash = path.LastIndexOf('#');
        if (hash >= 0 && int.TryParse(path.Substring(hash + 1), out pick)) path = path.Substring(0, hash);
        else pick = 1;
        string[] want = path.Split('/');
        foreach (GameObject go in Player.Objects)
        {
            if (go == null || !go.activeInHierarchy || !Ends(Names(go), want)) continue;
            if (--pick == 0) return go;
        }
        return null;
    }

    /// <summary>
    /// This is Find plus a "? path" message on a miss; callers return early on null.
    /// </summary>
    static GameObject Found(string path)
    {
        GameObject go = Find(path);
        if (go == null) Player.Print("? " + path);
        return go;
    }

    static List<string> Names(GameObject go)
    {
        var names = new List<string>();
        // Each parent is inserted at the front, so the list runs root first: a "sword" under
        // "Army" under "PopUp" gives [PopUp, Army, sword].
        for (Transform t = go.transform; t != null; t = t.parent) names.Insert(0, t.name);
        return names;
    }

    /// <summary>
    /// The wanted names are compared with the last names of the chain, from the end backwards. A
    /// longer wanted path than the chain fails at once.
    /// </summary>
    static bool Ends(List<string> names, string[] want)
    {
        if (want.Length > names.Count) return false;
        for (int i = 1; i <= want.Length; i++)
        {
            string have = names[names.Count - i], w = want[want.Length - i];
            while (have != w && have.EndsWith("(Clone)")) have = have.Substring(0, have.Length - 7);
            if (have != w) return false;
        }
        return true;
    }

    /// <summary>
    /// An empty path lists every active object; otherwise only the found object and its descendants
    /// are listed.
    /// </summary>
    static void Show(string path)
    {
        Transform under = null;
        if (path.Length > 0)
        {
            GameObject top = Found(path);
            if (top == null) return;
            under = top.transform;
        }
        // ToList iterates a copy, so changes to the collection during the listing do not disturb
        // the loop.
        foreach (GameObject go in Player.Objects.ToList())
        {
            if (go == null || !go.activeInHierarchy) continue;
            if (under != null && !Within(go.transform, under)) continue;
            Vector3 p = go.transform.position;
            // Each line gives the full path and the x, y position. A sprite name is added only
            // when the renderer is enabled and has a sprite, and the text is added whenever a
            // TextMesh exists, even an empty one.
            string line = string.Join("/", Names(go)) + " (" + Num(p.x) + ", " + Num(p.y) + ")";
            var sr = go.GetComponent<SpriteRenderer>();
            if (sr != null && sr.enabled && sr.sprite != null) line += " sprite=" + sr.sprite.name;
            var an = go.GetComponent<Animator>();
            if (an != null && !string.IsNullOrEmpty(an.Last)) line += " anim=" + an.Last;
            var tm = go.GetComponent<TextMesh>();
            if (tm != null) line += " text=\"" + tm.text + "\"";
            Player.Print(line);
        }
        int i = 0;
        // The GUI fields follow the objects and are numbered from 1.
        foreach (string field in Player.GuiFields) Player.Print("gui " + (++i) + " " + field);
    }

    static bool Within(Transform t, Transform top)
    {
        // The test includes t itself, so the object named in "show" appears in its own listing.
        for (; t != null; t = t.parent) if (t == top) return true;
        return false;
    }

    static string Num(float v)
    {
        // The invariant culture and the "0.00" format give a decimal point in any locale: -4.3
        // prints as "-4.30".
        return v.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
