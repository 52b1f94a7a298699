// The host's typed commands: the player's pointer, time, scenes, the connection, and the screen.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Keeps no state of its own: the scene, the objects and the pointer live in Engine, Input and the
/// game's singletons, so Start has to run before Run, and each Start wipes what came before through
/// Engine.Reset.
/// </summary>
public static class Host
{
    /// <summary>
    /// These frames run after each pointer step so the game's Update, coroutines, tweens and
    /// next-frame calls can react before the next command; at the default frame of 1/30 s, 3 frames
    /// are 0.1 s of game time.
    /// </summary>
    const int StepFrames = 3;

    /// <summary>Registers the scenes, loads the splash and plays it until the menu is up.</summary>
    public static void Start(string dataFolder = null, int? seed = null)
    {
        // Reset comes first so a second Start begins with no objects, scenes, log or input left
        // from the first.
        Engine.Reset();
        if (dataFolder != null) Application.persistentDataPath = dataFolder;
        // A given seed makes UnityEngine.Random give the same sequence on every run.
        if (seed != null) UnityEngine.Random.InitState(seed.Value);
        Scenes.Register();
        Engine.LoadScene(0);
        // Plays at most 300 frames (10 s at 30 frames a second) and stops on the first frame whose
        // scene is no longer named Splash; if the splash never leaves, the host goes on after 300
        // frames anyway.
        for (int i = 0; i < 30 * 10 && Engine.SceneName == "Splash"; i++) Engine.Frame();
        // A few more frames so the new scene's scripts get Start and their first Update.
        Frames(StepFrames);
    }

    /// <summary>Runs one typed command; false on quit.</summary>
    public static bool Run(string line)
    {
        // Empty entries are dropped and rest is joined with single spaces, so "click  Play
        // Again" looks for a button labelled "Play Again".
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // A blank line does nothing and keeps the input loop going.
        if (words.Length == 0) return true;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "click":
                var button = FindButton(rest);
                if (button == null) { Console.WriteLine("no button " + rest); break; }
                // Passing the button's object names it as the thing under the pointer, besides
                // giving its position.
                Input.Point(button.transform.position, button.gameObject);
                // One frame between press and release puts the down and the up in different
                // frames.
                Input.Press(); Frames(1);
                Input.Release(); Frames(StepFrames);
                break;
            case "press":
                if (!Point(rest)) break;
                Input.Press(); Frames(StepFrames);
                break;
            case "drag":
                // Moves over the targets in order with StepFrames after each; it neither presses
                // nor releases, so a drag is press, drag, release. The first unknown target ends
                // the move there, e.g. "drag 1 x 3" stops on cell 1.
                foreach (var target in words.Skip(1)) { if (!Point(target)) break; Frames(StepFrames); }
                break;
            case "release":
                Input.Release(); Frames(StepFrames);
                break;
            case "wait":
                // The invariant culture makes "0.5" parse in any locale; Engine.Run then steps
                // 1/30-second frames, about 30 of them for "wait 1".
                if (float.TryParse(rest, NumberStyles.Float, CultureInfo.InvariantCulture, out float seconds)) Engine.Run(seconds);
                else Console.WriteLine("wait S: S is a number of seconds");
                break;
            case "load":
                // rest stays a string, so the scene is looked up by name only; an unknown name is
                // reported by Engine and the scene stays as it was.
                Engine.LoadScene(rest);
                Frames(StepFrames);
                break;
            case "net":
                // Only the word off cuts the connection; any other word, even a typo, turns it on,
                // and the reply repeats the word as typed.
                Application.internetReachability = rest == "off" ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
                Console.WriteLine("connection " + rest);
                break;
            case "show":
                Console.Write(Screen());
                break;
            case "quit":
                // The only false result, which ends Program's input loop.
                return false;
            default:
                Console.WriteLine("commands: click T, press T, drag T1 T2 ..., release, wait S, load NAME, net on|off, show, quit");
                break;
        }
        return true;
    }

    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    /// <summary>
    /// An exact name wins over a copy made by Instantiate, which gets "(Clone)" appended; among
    /// equals the first in Engine.All order, parents before children and active objects only, is
    /// taken.
    /// </summary>
    static GameObject Named(string name) =>
        Engine.All().FirstOrDefault(g => g.name == name) ?? Engine.All().FirstOrDefault(g => g.name == name + "(Clone)");

    /// <summary>
    /// Matches a button by its object name or by the text of the first Text under it, so a visible
    /// label works as well as a name.
    /// </summary>
    static Button FindButton(string t) =>
        Engine.All().Select(g => g.GetComponent<Button>()).FirstOrDefault(b => b != null && (b.name == t || b.GetComponentInChildren<Text>()?.text == t));

    /// <summary>T is a cell number, a point x,y or an object's name.</summary>
    static bool Point(string t)
    {
        // The tests go in order: a whole number, an x,y pair, then a name, so "7" means node_7 and
        // only falls back to an object named 7 when no such node is found.
        var xy = t.Split(',');
        if (int.TryParse(t, out int cell) && GameObject.Find("node_" + cell) is GameObject node && node)
            Input.Point(node.transform.position);
        else if (xy.Length == 2 && float.TryParse(xy[0], NumberStyles.Float, CultureInfo.InvariantCulture, out float x)
                 && float.TryParse(xy[1], NumberStyles.Float, CultureInfo.InvariantCulture, out float y))
            Input.Point(new Vector3(x, y));
        else if (Named(t) is GameObject go)
            Input.Point(go.transform.position, go);
        else { Console.WriteLine("nothing named " + t); return false; }
        return true;
    }

    /// <summary>What the player sees: the board, every active text, the open panels.</summary>
    public static string Screen()
    {
        var s = new StringBuilder("[" + Engine.SceneName + "]\n");
        var dgg = DynamicGridGenerator.instance;
        // The board is drawn only while the grid generator exists and its object is active in the
        // hierarchy.
        if (dgg && dgg.gameObject.activeInHierarchy) s.Append(Board(dgg));
        foreach (var go in Engine.All())
        {
            var text = go.GetComponent<Text>();
            // Texts directly under a button are left out because the button's own line already
            // shows them; empty texts are left out too.
            if (text != null && text.text != "" && go.transform.parent?.GetComponent<Button>() == null) s.Append("text ").Append(go.name).Append(": ").Append(text.text).Append('\n');
            var button = go.GetComponent<Button>();
            // The label is the button's text, or its object name when it has none; (off) marks a
            // button that is not interactable, and stage buttons add open or locked.
            if (button != null) s.Append("button ").Append(button.GetComponentInChildren<Text>()?.text ?? go.name).Append(button.interactable ? "" : " (off)")
                .Append(go.GetComponent<StagePrefab>() is StagePrefab sp ? (sp.IsStageUnlock ? " open" : " locked") : "").Append('\n');
            // Panels are recognized only by a name ending in Panel or Popup.
            if (go.name.EndsWith("Panel") || go.name.EndsWith("Popup")) s.Append("panel ").Append(go.name).Append(" open\n");
        }
        var data = ScriptableData.getInstance();
        s.Append("tips ").Append(data.tipRemain).Append(", cheese ").Append(data.cheeseScore);
        if (AudioManager.Instance) s.Append(", sound ").Append(AudioManager.Instance.IsSound ? "on" : "off").Append(", music ").Append(AudioManager.Instance.isMusic ? "on" : "off");
        // The eyes count as closed when the right eye's x scale is under 1, e.g. 0.4 gives closed
        // and 1 gives open.
        if (MouseObject.instance) s.Append(", mouse swipe ").Append(MouseObject.instance.dir)
            .Append(", eyes ").Append(data.mouseMouthObject.GetComponent<MouthObject>().rightEye.transform.localScale.x < 1 ? "closed" : "open");
        return s.Append('\n').ToString();
    }

    /// <summary>Rows of cells: . free, # filled, M the mouse's head, C the cheese, blank a hole; - and | the path's segments.</summary>
    static string Board(DynamicGridGenerator dgg)
    {
        var head = ScriptableData.getInstance().mouseMouthObject;
        var cheese = ScriptableData.getInstance().cheeseObject;
        int rows = dgg.rowSize, cols = dgg.columnSize;
        // Cells are named node_ plus a 1-based row-major index: with 5 columns, row 1 column 2 is
        // node_8. Past the last row or column it gives null, which the neighbour checks below rely
        // on.
        GameObject Cell(int r, int c) => r < rows && c < cols ? GameObject.Find("node_" + (r * cols + c + 1)) : null;
        // From the checks below, children 8 and 9 are the two halves of a horizontal link and 10
        // and 11 of a vertical one; a missing cell has no link.
        bool Seg(GameObject cell, int child) => cell != null && cell.transform.GetChild(child).gameObject.activeSelf;
        // The head's cell is the grid element nearest the head; with no head, or an empty grid,
        // there is none and no M is drawn.
        GameObject headCell = head ? dgg.gridElements.OrderBy(g => Vector2.Distance(g.transform.position, head.transform.position)).FirstOrDefault() : null;
        var s = new StringBuilder();
        for (int r = 0; r < rows; r++)
        {
            // Both lines start with a space and take two characters per cell, so each | lands
            // under its cell's letter.
            var line = new StringBuilder(" ");
            var below = new StringBuilder(" ");
            for (int c = 0; c < cols; c++)
            {
                var cell = Cell(r, c);
                // Order matters: a hole (child 4 inactive) hides everything, then the head, then
                // the cheese when it is active and parented to this cell, then # when child 0's
                // Image is off.
                char ch = cell == null || !cell.transform.GetChild(4).gameObject.activeSelf ? ' '
                    : cell == headCell ? 'M'
                    : cheese && cheese.activeSelf && cheese.transform.parent == cell.transform ? 'C'
                    : !cell.transform.GetChild(0).GetComponent<Image>().enabled ? '#' : '.';
                // A link to the right shows when this cell's child 8 or the right neighbour's
                // child 9 is active.
                line.Append(ch).Append(Seg(cell, 8) || Seg(Cell(r, c + 1), 9) ? '-' : ' ');
                // A link down shows when this cell's child 11 or the lower neighbour's child 10 is
                // active.
                below.Append(Seg(cell, 11) || Seg(Cell(r + 1, c), 10) ? '|' : ' ').Append(' ');
            }
            // Trailing blanks are trimmed, so a row with nothing drawn prints as an empty line.
            s.Append(line.ToString().TrimEnd()).Append('\n');
            // The last row has no row below it, so it gets no connector line.
            if (r < rows - 1) s.Append(below.ToString().TrimEnd()).Append('\n');
        }
        return s.ToString();
    }
}
