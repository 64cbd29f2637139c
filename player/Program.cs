// The player: does Unity's part for the game's scripts. It builds scene 0, the menu (or the scene
// named on the command line), runs the frames and reads one command a line from standard input
// until the input ends or the game quits.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;

/// <summary>
/// Turns one command line into frames of the engine and returns the text to print. Success gives an
/// empty string, and an unknown command word or a malformed argument gives Usage.
/// </summary>
public static class Program
{
    const string Usage = "commands: wait SECONDS | press up|down|left|right|escape [SECONDS] | swipe DX DY"
        + " | click NAME | ad finished|skipped|failed | show";

    /// <summary>
    /// These are the only key names that press accepts, and each is passed to Engine.Frame
    /// unchanged as both the key that went down and the key held.
    /// </summary>
    static readonly string[] Keys = { "up", "down", "left", "right", "escape" };

    public static void Main(string[] args)
    {
        Scenes.Register();
        // An unknown scene name only logs an error in Engine.LoadScene and leaves the scene empty,
        // yet commands are still read after it.
        Start(args.Length > 0 ? args[0] : "Menu");
        string line;
        // The quit flag is checked before each read, so once a script sets Engine.QuitRequested no
        // further line is read.
        while (!Engine.QuitRequested && (line = Console.ReadLine()) != null) {
            string output = Run(line);
            if (output.Length > 0) Console.WriteLine(output);
        }
    }

    // Builds the scene and runs its first frame.
    public static void Start(string scene)
    {
        // Cleared first so that a quit left over from an earlier run does not stop the new one's
        // frames at once.
        Engine.QuitRequested = false;
        Engine.LoadScene(scene);
        Engine.Frame();
    }

    public static string Run(string line)
    {
        // Runs of spaces count as one separator, so a blank or all-space line gives no words and
        // an empty answer.
        string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A missing argument throws IndexOutOfRangeException and a non-number throws
        // FormatException; both are caught below and answered with Usage, as is any unknown
        // command word.
        try {
            switch (w.Length == 0 ? "" : w[0]) {
                case "": return "";
                case "wait":
                    // For example, "wait 1" runs Round(1 / 0.02) = 50 frames with no key held.
                    Frames(Number(w[1]), null);
                    return "";
                case "press":
                    if (!Keys.Contains(w[1])) return Usage;
                    Engine.Frame(w[1], w[1]);
                    // The first frame has the key both down and held, and the remaining frames
                    // only hold it. For example, "press up 0.5" gives 1 frame plus Round((0.5 -
                    // 0.02) / 0.02) = 24 frames, which is 25 frames or 0.5 s. Without seconds,
                    // Frames gets 0 and runs none.
                    Frames(w.Length > 2 ? Number(w[2]) - Engine.Step : 0, w[1]);
                    return "";
                case "swipe":
                    Swipe(Number(w[1]), Number(w[2]));
                    return "";
                // The remaining words are joined back with single spaces, so names that contain
                // spaces can be matched.
                case "click": return Click(string.Join(" ", w.Skip(1)));
                case "ad": return Ad(w[1]);
                case "show": return Show();
            }
        } catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) {
        }
        return Usage;
    }

    /// <summary>
    /// Invariant culture makes "0.5" parse the same whatever the machine's locale is.
    /// </summary>
    static float Number(string s) { return float.Parse(s, CultureInfo.InvariantCulture); }

    static void Frames(float seconds, string held)
    {
        // Seconds are rounded to whole frames, so a negative value or less than half a step runs
        // none. The loop stops early once a quit is requested.
        for (int i = (int)Math.Round(seconds / Engine.Step); i > 0 && !Engine.QuitRequested; i--) Engine.Frame(null, held);
    }

    // One touch begins mid-screen, moves by (dx, dy) and ends, a frame each.
    static void Swipe(float dx, float dy)
    {
        // Integer division puts the start at the centre, rounded down on odd sizes.
        var start = new Vector2(Screen.width / 2, Screen.height / 2);
        var end = new Vector2(start.x + dx, start.y + dy);
        Engine.Frame(null, null, new Touch { phase = TouchPhase.Began, position = start });
        Engine.Frame(null, null, new Touch { phase = TouchPhase.Moved, position = end });
        Engine.Frame(null, null, new Touch { phase = TouchPhase.Ended, position = end });
    }

    // The active button on the object of that name, or whose child "Text" shows it.
    static string Click(string name)
    {
        // Hidden objects are skipped, so buttons on inactive panels are not found. Matches that
        // carry no Button are passed over, and the first match in scene order wins.
        Button button = Engine.Objects
            .Where(g => g.activeInHierarchy && (g.name == name || g.transform.Find("Text")?.GetComponent<Text>()?.text == name))
            .Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null);
        if (button == null) return "no button " + name + " here";
        if (!button.interactable) return name + " is not interactable";
        // The listeners are called directly, in the order they were added. The frame that follows
        // lets their effects, such as newly enabled scripts starting, destroys and a scene change,
        // take place before the next command.
        button.onClick.Invoke();
        Engine.Frame();
        return "";
    }

    static string Ad(string outcome)
    {
        // The parse ignores case, so "finished" gives ShowResult.Finished. Enum.TryParse also
        // accepts a number such as "0".
        if (!Enum.TryParse(outcome, true, out ShowResult result)) return Usage;
        if (!Engine.FinishAd(result)) return "no ad is showing";
        Engine.Frame();
        return "";
    }

    static string Show()
    {
        var s = new StringBuilder();
        foreach (GameObject g in Engine.Objects.Where(g => g.activeInHierarchy)) {
            // A Text component wins over a TextMesh on the same object. Objects with neither are
            // left out.
            string text = g.GetComponent<Text>()?.text ?? g.GetComponent<TextMesh>()?.text;
            if (text == null) continue;
            Transform parent = g.transform.parent;
            // A button's child label named "Text" is reported under the button's name, for example
            // "Start: start".
            s.AppendLine((g.name == "Text" && parent != null ? parent.name : g.name) + ": " + text);
        }
        // Engine clears the labels just before OnGUI runs, so these are the labels drawn in the
        // last frame.
        foreach (string label in Engine.Labels) s.AppendLine("GUI: " + label);
        GameObject floor = GameObject.Find("PartyFloor");
        if (floor != null) Floor(floor.GetComponent<PartyFloor>(), s);
        GameObject wheel = GameObject.Find("Wheel");
        if (wheel != null) {
            Material material = wheel.GetComponent<ExampleWheelController>().motionVectorRenderer.material;
            s.AppendLine("Wheel: angular velocity " + wheel.GetComponent<Rigidbody>().angularVelocity);
            // The motion amount is printed with exactly three decimals, independent of locale.
            s.AppendLine(material.name + ": _MotionAmount " + material.GetFloat(Shader.PropertyToID("_MotionAmount")).ToString("0.000", CultureInfo.InvariantCulture));
        }
        // The trailing newline is dropped, and an empty scene gives an empty string, which Main
        // does not print.
        return s.ToString().TrimEnd();
    }

    // The floor, top row first: '#' wall, '.' free, '+' a dancer to pick up (M magnet, S summoner,
    // C caller), '@' the head, 'o' the rest of the line.
    static void Floor(PartyFloor floor, StringBuilder s)
    {
        int width = floor.getWidth(), height = floor.getHeight();
        // The grid is indexed grid[y][x] with row 0 at the bottom. The loop at the end prints from
        // row height - 1 down to 0.
        var grid = Enumerable.Range(0, height).Select(_ => Enumerable.Repeat('.', width).ToArray()).ToArray();
        void Put(Vector3 p, char c)
        {
            // World positions are rounded to the nearest cell, and marks that fall outside the
            // grid are silently dropped.
            int x = (int)Math.Round(p.x), y = (int)Math.Round(p.y);
            if (x >= 0 && x < width && y >= 0 && y < height) grid[y][x] = c;
        }
        foreach (FloorCell cell in Engine.Objects.Select(g => g.GetComponent<FloorCell>()).Where(c => c != null)) {
            if (cell.wall) Put(cell.transform.position, '#');
            if (cell.loot == null) continue;
            SnakeElement loot = cell.loot.GetComponent<SnakeElement>();
            // One dancer with several traits shows a single letter, with M taking priority over S
            // and S over C.
            Put(cell.transform.position, loot.magnetTime > 0 ? 'M' : loot.summonCount > 0 ? 'S' : loot.callRate > 0 ? 'C' : '+');
        }
        State line = GameObject.Find("Snake").GetComponent<State>();
        foreach (GameObject dancer in line.elements) if (dancer != null && dancer != line.head) Put(dancer.transform.position, 'o');
        // The head is drawn last, so it covers any other mark on its cell.
        Put(line.head.transform.position, '@');
        for (int y = height - 1; y >= 0; y--) s.AppendLine(new string(grid[y]));
    }
}
