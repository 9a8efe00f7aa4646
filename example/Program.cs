// The host's part: starts the game server stand-in, creates the Game object and runs frames and typed commands.
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Used to parse numbers such as "wait 0.5" and to format the numbers that show prints, so a
    /// dot is always the decimal point.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main(string[] args)
    {
        // UTF-8 output lets non-ASCII text in log lines print as it is.
        Console.OutputEncoding = Encoding.UTF8;
        GameServer.Start(ServerConfig.Url);
        new GameObject("Game").AddComponent<Game>();
        string line;
        // Reads until input ends (ReadLine returns null) or "quit" is typed; in both cases the
        // server is then stopped.
        while ((line = Console.ReadLine()) != null)
        {
            // Splits into at most two parts, the command word and the rest. For example, "type Box
            // hi there" gives "type" and "Box hi there".
            string[] w = line.Trim().Split(new[] { ' ' }, 2);
            string arg = w.Length > 1 ? w[1].Trim() : "";
            if (w[0] == "quit")
            {
                break;
            }
            // An exception from any command prints its message, and the loop goes on reading.
            try
            {
                Run(w[0], arg);
            }
            catch (Exception e)
            {
                Console.WriteLine("error: " + e.Message);
            }
        }
        GameServer.Stop();
    }

    static void Run(string cmd, string arg)
    {
        // Single-space split of the argument, used by type and drag.
        string[] a = arg.Split(' ');
        switch (cmd)
        {
            case "wait":
                Host.Run(float.Parse(arg, Inv));
                break;
            case "click":
                Find(arg).SendMessage("OnClick");
                break;
            case "press":
            case "release":
                Find(arg).SendMessage("OnPress", cmd == "press");
                break;
            case "type":
                // The text after the path is used with its ends trimmed. For example, "Box  hi
                // there" sets the value to "hi there".
                Find(a[0]).GetComponent<UIInput>().value = arg.Substring(a[0].Length).Trim();
                break;
            case "drag":
                // Fewer than four numbers raises an index error, which Main prints as an error
                // line.
                Drag(float.Parse(a[0], Inv), float.Parse(a[1], Inv), float.Parse(a[2], Inv), float.Parse(a[3], Inv));
                break;
            case "show":
                Show(Find(arg).transform, 0);
                break;
            case "log":
                foreach (string l in Host.TakeLog())
                {
                    Console.WriteLine(l);
                }
                break;
            case "controls":
                Controls.Run();
                break;
            // A blank line trims to "", so it is ignored.
            case "":
                break;
            default:
                Console.WriteLine("unknown command: " + cmd);
                break;
        }
    }

    static GameObject Find(string path)
    {
        GameObject go = Host.Find(path);
        // Throws so that Main prints "error: no object at ..." instead of failing on a null
        // object.
        if (go == null)
        {
            throw new ArgumentException("no object at " + path);
        }
        return go;
    }

    /// <summary>Presses at the first point, moves to the second over 15 frames and releases.</summary>
    static void Drag(float x1, float y1, float x2, float y2)
    {
        const int steps = 15;
        // i runs from 0 to 15, so the mouse is held down for 16 frames. Dragging x from 0 to 30
        // moves it 2 units each frame.
        for (int i = 0; i <= steps; i++)
        {
            Host.SetMouse(x1 + (x2 - x1) * i / steps, y1 + (y2 - y1) * i / steps, true);
            Host.Frame(1f / 30);
        }
        Host.SetMouse(x2, y2, false);
        Host.Frame(1f / 30);
    }

    static void Show(Transform t, int depth)
    {
        GameObject go = t.gameObject;
        StringBuilder sb = new StringBuilder(new string(' ', depth * 2));
        sb.Append(go.name).Append(go.activeSelf ? "" : " (off)");
        Vector3 p = t.localPosition;
        // The position is shown only when it is not zero, with up to two decimals.
        if (p != Vector3.zero)
        {
            sb.AppendFormat(Inv, " pos=({0:0.##},{1:0.##},{2:0.##})", p.x, p.y, p.z);
        }
        UILabel label = go.GetComponent<UILabel>();
        if (label != null)
        {
            sb.Append(" text=\"").Append(label.text).Append('"');
        }
        UISprite sprite = go.GetComponent<UISprite>();
        if (sprite != null && !string.IsNullOrEmpty(sprite.spriteName))
        {
            sb.Append(" sprite=").Append(sprite.spriteName);
        }
        UIProgressBar bar = go.GetComponent<UIProgressBar>();
        if (bar != null)
        {
            sb.AppendFormat(Inv, " value={0:0.###}", bar.value);
        }
        Actor actor = go.GetComponent<Actor>();
        if (actor != null)
        {
            sb.AppendFormat(Inv, " hp={0:0.#}/{1:0.#}", actor.HP, actor.MaxHP);
        }
        // This check is false when there is no Actor, since a null reference is not a Boss.
        if (actor is Boss)
        {
            sb.Append(" phase=").Append(((Boss)actor).attackState);
        }
        UIPanel panel = go.GetComponent<UIPanel>();
        if (panel != null)
        {
            sb.AppendFormat(Inv, " clip=({0:0.#},{1:0.#})", panel.clipOffset.x, panel.clipOffset.y);
        }
        Console.WriteLine(sb.ToString());
        // The children of an inactive object are not listed; its own line already carries "(off)".
        for (int i = 0; go.activeSelf && i < t.childCount; i++)
        {
            Show(t.GetChild(i), depth + 1);
        }
    }
}
