// The example host: loads a scene, runs frames, feeds input from standard input and prints what the screen shows.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Registers the scenes and loads the one named by the first argument, or "0" when there is
    /// none. It then steps one frame so the screen has content before the first command. Each input
    /// line is echoed after "&gt; " ahead of its output, and the loop ends at end of input. A key
    /// name that is not a KeyCode member, or a number that does not parse, throws out of Main.
    /// </summary>
    public static int Main(string[] args)
    {
        SceneList.Register();
        Engine.LoadScene(args.Length > 0 ? args[0] : "0");
        Engine.Step();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // The count of 2 keeps the argument's own spaces, so "drag EyeRiggingLeft_UI 30 -10"
            // gives the command "drag" and the argument "EyeRiggingLeft_UI 30 -10".
            var parts = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            // Blank lines and lines whose first word starts with "#" are skipped without being
            // echoed.
            if (parts.Length == 0 || parts[0].StartsWith("#")) continue;
            string arg = parts.Length > 1 ? parts[1] : "";
            Console.WriteLine("> " + line.Trim());
            switch (parts[0])
            {
                // The invariant culture makes "0.5" parse the same on every system locale.
                case "run": Engine.Run(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture)); break;
                // A key press is queued for one frame, while hold and release change the held
                // state; each then steps one frame so scripts see the change.
                case "key": Input.QueueKeyDown(Enum.Parse<KeyCode>(arg)); Engine.Step(); break;
                case "hold": Input.SetKeyHeld(Enum.Parse<KeyCode>(arg), true); Engine.Step(); break;
                case "release": Input.SetKeyHeld(Enum.Parse<KeyCode>(arg), false); Engine.Step(); break;
                case "swipe": Swipe(arg); break;
                // The argument is the mouse button index, and the click lands at the screen
                // centre.
                case "mouse": Input.QueueMouseClick(int.Parse(arg), new Vector2(Screen.width / 2f, Screen.height / 2f)); Engine.Run(0.1f); break;
                case "tap": Console.WriteLine(Tap(arg) ? "tapped " + arg : "nothing to tap named " + arg); Engine.Run(0.1f); break;
                case "drag": Drag(arg); Engine.Run(0.1f); break;
                case "slide": Slide(arg); Engine.Step(); break;
                case "screen": PrintScreen(); break;
                case "show": Show(arg); break;
                case "scene": Engine.LoadScene(arg); Engine.Step(); break;
                default: Console.WriteLine("unknown command: " + parts[0]); break;
            }
        }
        return 0;
    }

    /// <summary>
    /// Any direction other than up, down or left falls back to right. For example, "left" swipes
    /// from (w/2, h/2) to (w/2 - 200, h/2), then runs 0.2 s so the drag can finish and be judged.
    /// </summary>
    static void Swipe(string direction)
    {
        var from = new Vector2(Screen.width / 2f, Screen.height / 2f);
        var delta = direction == "up" ? Vector2.up : direction == "down" ? Vector2.down : direction == "left" ? Vector2.left : Vector2.right;
        Input.QueueSwipe(from, from + delta * 200);
        Engine.Run(0.2f);
    }

    /// <summary>
    /// Immediate-mode records drawn last frame come first, buttons before labels. Active scene
    /// objects of that name come next. The "#N" suffix counts within whichever list is searched.
    /// </summary>
    static bool Tap(string arg)
    {
        // X#N taps the N-th match, in the order `screen` lists them.
        string name = arg;
        int skip = 0, hash = arg.LastIndexOf('#');
        // For "Play#2", hash is 4 and n is 2, so name becomes "Play" and skip becomes 1. A "#" at
        // index 0, or a suffix that is not a number, leaves the whole argument as the name.
        if (hash > 0 && int.TryParse(arg.Substring(hash + 1), out int n)) { name = arg.Substring(0, hash); skip = n - 1; }
        // A button by caption or texture, else a label by its text (a tap where the text is drawn).
        foreach (var kind in new[] { "Button", "Label" })
            foreach (var record in GUI.LastFrame.Where(r => r.kind == kind && (r.text == name || r.image == name)).Skip(skip).Take(1))
            {
                // The tap is only queued at the centre of the drawn rect, so it takes effect in
                // the frames the caller runs next.
                GUI.QueueTap(record.screenRect.center);
                return true;
            }
        var target = Active(name).Skip(skip).FirstOrDefault();
        if (target == null) return false;
        var button = target.GetComponent<Button>();
        var toggle = target.GetComponent<Toggle>();
        var trigger = target.GetComponent<EventTrigger>();
        // A button that is not interactable is passed over, so a toggle or event trigger on the
        // same object can still answer. An object with none of these returns false.
        if (button != null && button.interactable) button.onClick.Invoke();
        else if (toggle != null) toggle.isOn = !toggle.isOn;
        else if (trigger == null) return false;
        // PointerClick entries fire in addition to a button or toggle, with pointer data that has
        // no event system.
        if (trigger != null)
            foreach (var entry in trigger.triggers.Where(e => e.eventID == EventTriggerType.PointerClick))
                entry.callback.Invoke(new PointerEventData(null));
        return true;
    }

    // The active objects of this name, in the order `screen` lists them.
    static IEnumerable<GameObject> Active(string name)
    {
        return Object.FindObjectsOfType<Transform>().Select(t => t.gameObject).Where(go => go.name == name && go.activeInHierarchy);
    }

    // The event system's part of a drag: the pointer moves DX, DY pixels from the object's place on the screen.
    static void Drag(string arg)
    {
        // The last two words are DX and DY, and everything before them is the name, so names with
        // spaces work.
        var parts = arg.Split(' ');
        string name = string.Join(" ", parts.Take(parts.Length - 2));
        var target = Active(name).FirstOrDefault();
        var handlers = target != null ? target.GetComponents<IDragHandler>() : new IDragHandler[0];
        if (handlers.Length == 0) { Console.WriteLine("nothing to drag named " + name); return; }
        var delta = new Vector2(float.Parse(parts[parts.Length - 2], System.Globalization.CultureInfo.InvariantCulture), float.Parse(parts[parts.Length - 1], System.Globalization.CultureInfo.InvariantCulture));
        // Every drag handler on the object gets the same data; position is where the pointer would
        // end up.
        var eventData = new PointerEventData(null) { position = (Vector2)Camera.main.WorldToScreenPoint(target.transform.position) + delta, delta = delta };
        foreach (var handler in handlers)
            handler.OnDrag(eventData);
    }

    /// <summary>
    /// The last space splits the name from the value: "Volume Slider 0.75" gives "Volume Slider"
    /// and 0.75. An argument with no space makes Substring throw.
    /// </summary>
    static void Slide(string arg)
    {
        int space = arg.LastIndexOf(' ');
        string name = arg.Substring(0, space);
        var slider = Object.FindObjectsOfType<Slider>().FirstOrDefault(s => s.name == name);
        if (slider == null) { Console.WriteLine("no slider named " + name); return; }
        // Setting Slider.value clamps it to the slider's range and raises onValueChanged.
        slider.value = float.Parse(arg.Substring(space + 1), System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Prints the scene name and time. It then prints what was drawn in immediate mode last frame,
    /// with x and y rounded and any texture in brackets. Last come enabled texts, active sliders
    /// and toggles, and playing audio sources; a source without a clip is reported as a one-shot.
    /// </summary>
    static void PrintScreen()
    {
        Console.WriteLine("scene " + UnityEngine.SceneManagement.SceneManager.GetActiveScene().name + ", time " + Time.time.ToString("0.0"));
        foreach (var record in GUI.LastFrame)
            Console.WriteLine(string.Format("  {0} \"{1}\"{2} at ({3:0},{4:0})", record.kind, record.text,
                record.image != null ? " [" + record.image + "]" : "", record.screenRect.x, record.screenRect.y));
        foreach (var text in Object.FindObjectsOfType<GUIText>().Where(t => t.enabled))
            Console.WriteLine("  GUIText " + text.name + ": " + text.text);
        foreach (var text in Object.FindObjectsOfType<Text>().Where(t => t.enabled))
            Console.WriteLine("  Text " + text.name + ": " + text.text);
        foreach (var slider in Object.FindObjectsOfType<Slider>())
            Console.WriteLine("  Slider " + slider.name + ": " + slider.value.ToString("0.00"));
        foreach (var toggle in Object.FindObjectsOfType<Toggle>())
            Console.WriteLine("  Toggle " + toggle.name + ": " + (toggle.isOn ? "on" : "off"));
        foreach (var source in Object.FindObjectsOfType<AudioSource>().Where(s => s.isPlaying))
            Console.WriteLine("  playing: " + (source.clip != null ? source.clip.name : "a one-shot") + " on " + source.name + (source.mute ? " (muted)" : ""));
    }

    static void Show(string name)
    {
        // Inactive objects are searched too, and OrderBy puts active ones first because false
        // sorts before true.
        var go = Object.FindObjectsOfType<Transform>(true).Select(t => t.gameObject).Where(g => g.name == name).OrderBy(g => !g.activeInHierarchy).FirstOrDefault();
        if (go == null) { Console.WriteLine("no object named " + name); return; }
        var t = go.transform;
        var renderer = go.GetComponent<Renderer>();
        var animator = go.GetComponent<Animator>();
        var camera = go.GetComponent<Camera>();
        // The renderer, animator and camera parts appear only when the object has that component.
        Console.WriteLine(string.Format("{0}: active {1}, position {2}, rotation {3}, scale {4}{5}{6}{7}", name, go.activeInHierarchy,
            t.position, t.eulerAngles, t.localScale,
            renderer != null ? ", renderer " + (renderer.enabled ? "on" : "off") + ", colour " + renderer.sharedMaterial?.color : "",
            animator != null ? ", animator state " + animator.GetCurrentAnimatorStateInfo(0) + ", speed " + animator.speed : "",
            camera != null ? ", camera " + (camera.enabled ? "on" : "off") : ""));
    }
}
