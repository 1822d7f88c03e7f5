// Stand-in for the Unity engine: the touch screen and display, as a command loop (touch, hold, tap, key, slide,
// input, wait, show, quit) and the `show` text.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;

namespace UnityEngine
{
    public static partial class Engine
    {
        const string Help = "commands: touch X Y | hold X Y SECONDS | tap NAME [N] | key NAME | slide NAME VALUE | input NAME TEXT | wait SECONDS | show | pause | resume | quit";

        // Reads one command a line until quit or end of input (which quits).
        public static void Run(TextReader input)
        {
            while (!HasQuit)
            {
                string line = input.ReadLine();
                if (line == null) { Apply("quit"); break; }
                line = line.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                Out.WriteLine("> " + line);
                Apply(line);
            }
        }

        // Applies one command as the loop does (without the echo) and returns what it printed.
        public static string Command(string line)
        {
            var captured = new StringWriter();
            var prev = Out;
            Out = new Tee(prev, captured);
            try { Apply(line.Trim()); }
            finally { Out = prev; }
            return captured.ToString();
        }

        sealed class Tee : TextWriter
        {
            readonly TextWriter a, b;
            public Tee(TextWriter a, TextWriter b) { this.a = a; this.b = b; }
            public override Encoding Encoding => Encoding.UTF8;
            public override void Write(char c) { a.Write(c); b.Write(c); }
            public override void Write(string s) { a.Write(s); b.Write(s); }
            public override void Flush() { a.Flush(); b.Flush(); }
        }

        static bool Num(string s, out float f) => float.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out f);

        static void Apply(string line)
        {
            var parts = line.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            if (parts.Length == 0) return;
            string cmd = parts[0].ToLowerInvariant();
            float x = 0, y = 0, s = 0;
            switch (cmd)
            {
                case "touch":
                    if (parts.Length < 3 || !Num(parts[1], out x) || !Num(parts[2], out y)) { Out.WriteLine("usage: touch X Y"); return; }
                    Press(x, y, 0);
                    return;
                case "hold":
                    if (parts.Length < 4 || !Num(parts[1], out x) || !Num(parts[2], out y) || !Num(parts[3], out s)) { Out.WriteLine("usage: hold X Y SECONDS"); return; }
                    Press(x, y, s);
                    return;
                case "tap":
                    if (parts.Length < 2) { Out.WriteLine("usage: tap NAME [N]"); return; }
                    Tap(parts);
                    Frame();
                    return;
                case "key":
                    if (parts.Length < 2 || !Enum.TryParse(parts[1], true, out KeyCode key)) { Out.WriteLine("unknown key " + (parts.Length > 1 ? parts[1] : "")); return; }
                    Input.keysDown.Add(key);
                    Frame();
                    Input.keysDown.Clear();
                    Frame();
                    return;
                case "slide":
                    if (parts.Length < 3 || !Num(parts[2], out s)) { Out.WriteLine("usage: slide NAME VALUE"); return; }
                    var slider = Visible().SelectMany(g => g.GetComponents<UISlider>()).FirstOrDefault(c => c.gameObject.name == parts[1] && c.enabled);
                    if (slider == null) Out.WriteLine("no slider " + parts[1]);
                    else Guard(() => slider.value = s, "slide " + parts[1]);
                    Frame();
                    return;
                case "input":
                    if (parts.Length < 2) { Out.WriteLine("usage: input NAME TEXT"); return; }
                    var field = Visible().SelectMany(g => g.GetComponents<UIInput>()).FirstOrDefault(c => c.gameObject.name == parts[1] && c.enabled);
                    string text = string.Join(" ", parts.Skip(2));
                    if (field == null) Out.WriteLine("no input " + parts[1]);
                    else Guard(() => field.Submit(text), "input " + parts[1]);
                    Frame();
                    return;
                case "wait":
                    if (parts.Length < 2 || !Num(parts[1], out s)) { Out.WriteLine("usage: wait SECONDS"); return; }
                    Wait(s);
                    return;
                case "show":
                    Out.Write(Show());
                    Frame();
                    return;
                case "pause":
                case "resume":
                    SendToAll("OnApplicationPause", cmd == "pause", true);
                    Frame();
                    return;
                case "quit":
                    if (!quitRequested) Application.Quit();
                    Frame();
                    return;
                case "help":
                    Out.WriteLine(Help);
                    return;
                default:
                    Out.WriteLine("unknown command: " + parts[0] + " (" + Help + ")");
                    return;
            }
        }

        static void Guard(Action a, string where)
        {
            try { a(); } catch (Exception e) { LogException(e, where); }
        }

        // Mouse button 0 down on the first frame, held for `seconds`, up on the frame after.
        static void Press(float x, float y, float seconds)
        {
            Input.mousePos = new Vector3(x, y, 0);
            Input.mouseHeld = Input.mouseDown = true;
            Frame();
            Input.mouseDown = false;
            int held = (int)Math.Round(seconds / FrameTime) - 1;
            for (int i = 0; i < held && !HasQuit; i++) Frame();
            Input.mouseHeld = false;
            Frame();
        }

        static void Tap(string[] parts)
        {
            int n = 1;
            int nameEnd = parts.Length;
            if (parts.Length > 2 && int.TryParse(parts[^1], out n)) nameEnd--; else n = 1;
            string name = string.Join(" ", parts.Skip(1).Take(nameEnd - 1));
            var buttons = Visible().SelectMany(g => g.GetComponents<UIButton>()).Where(b => b.enabled && (b.gameObject.name == name || ButtonPath(b.gameObject) == name)).ToList();
            if (buttons.Count >= n && n >= 1)
            {
                var b = buttons[n - 1];
                if (!b.isEnabled) { Out.WriteLine("button " + name + " is disabled"); return; }
                Guard(() => b.Click(), "tap " + name);
                return;
            }
            if (GUI.lastButtons.Contains(name)) { GUI.pendingTap = name; return; }
            Out.WriteLine("no button " + name);
        }

        // Active objects in hierarchy order (roots in creation order, depth first), skipping inactive subtrees.
        static List<GameObject> Visible()
        {
            var list = new List<GameObject>();
            void Walk(GameObject g)
            {
                if (g.destroyedFlag || !g.activeInHierarchy) return;
                list.Add(g);
                foreach (var c in g.transform.children.ToArray()) Walk(c.gameObject);
            }
            foreach (var r in LiveRoots()) Walk(r);
            return list;
        }

        // A button whose name is not unique on the screen is shown and tapped as PARENT/NAME.
        static string ButtonPath(GameObject g) => g.transform.parentT == null ? g.name : g.transform.parentT.gameObject.name + "/" + g.name;

        static string OneLine(string s) => s.Replace("\r", "").Replace("\n", " / ");

        // What the screen holds: hook lines, then labels, buttons, sliders, inputs and texts in hierarchy order,
        // then the buttons and labels of the last OnGUI pass.
        public static string Show()
        {
            var sb = new StringBuilder();
            foreach (var hook in ShowHooks.ToArray())
            {
                try
                {
                    var s = hook();
                    if (!string.IsNullOrEmpty(s)) sb.Append(s.TrimEnd('\n', '\r')).Append('\n');
                }
                catch (Exception e) { LogException(e, "show hook"); }
            }
            var visible = Visible();
            var shared = new HashSet<string>(visible.Where(g => g.GetComponent<UIButton>() != null).GroupBy(g => g.name).Where(n => n.Count() > 1).Select(n => n.Key));
            foreach (var g in visible)
                foreach (var c in g.components.ToArray())
                {
                    string name = g.name;
                    switch (c)
                    {
                        case UILabel l when l.enabled && !string.IsNullOrEmpty(l.text):
                            sb.Append("label ").Append(name).Append(": ").Append(OneLine(l.text)).Append('\n'); break;
                        case UIButton b when b.enabled:
                            sb.Append("button ").Append(shared.Contains(name) ? ButtonPath(g) : name).Append(b.isEnabled ? "" : " (disabled)").Append('\n'); break;
                        case UISlider sl when sl.enabled:
                            sb.Append("slider ").Append(name).Append(": ").Append(sl.value.ToString("0.##", CultureInfo.InvariantCulture)).Append('\n'); break;
                        case UIInput inp when inp.enabled:
                            sb.Append("input ").Append(name).Append(": ").Append(OneLine(inp.value ?? "")).Append('\n'); break;
                        case TextMesh tm when !string.IsNullOrEmpty(tm.text):
                            sb.Append("text ").Append(name).Append(": ").Append(OneLine(tm.text)).Append('\n'); break;
                    }
                }
            foreach (var t in GUI.lastButtons) sb.Append("gui ").Append(t).Append('\n');
            foreach (var t in GUI.lastLabels) sb.Append("gui label: ").Append(OneLine(t)).Append('\n');
            return sb.ToString();
        }
    }
}
