/*
 * Starts the fish-tank clock: builds the scene, runs the player loop in real time and takes one
 * command a line on standard input, printing the screen as text after each.
 */
using System;
using System.Collections.Concurrent;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Threading;
using TMPro;
using UnityEngine;
using UnityEngine.PlayerLoop;
using UnityEngine.Rendering.Universal;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Seconds of loop time to let pass after a command before the screen is printed, so the
    /// behaviours get several frames to react to it.
    /// </summary>
    private const float Settle = 0.1f;

    public static void Main()
    {
        Console.OutputEncoding = Encoding.UTF8;
        TankScene scene = new TankScene();
        // Console.ReadLine blocks, so a separate thread reads lines into a concurrent queue that
        // the loop thread drains between frames; at the end of input it queues "quit", so closing
        // standard input ends the program.
        ConcurrentQueue<string> lines = new ConcurrentQueue<string>();
        Thread reader = new Thread(() =>
        {
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                lines.Enqueue(line);
            }
            lines.Enqueue("quit");
        });
        // A background thread does not keep the process alive while it sits blocked in ReadLine
        // after the loop has ended.
        reader.IsBackground = true;
        reader.Start();

        // The loop time at which the screen is printed next; a negative value means no print is
        // due. It starts at Settle, so the first screen appears once the scene has run for 0.1 s.
        float printAt = Settle;
        Loop.Run(() =>
        {
            // While a print is due, no command is taken from the queue, so each command's screen
            // is printed before the next command runs.
            if (printAt >= 0f)
            {
                if (Loop.time < printAt)
                {
                    return;
                }
                Console.WriteLine(Describe(scene));
                printAt = -1f;
            }
            if (lines.TryDequeue(out string command))
            {
                float wait = Execute(scene, command.Trim());
                // For example, "wait 5" read at time 2.0 gives a print at 7.0, while a command
                // that only prints a message gives -1 and no screen.
                printAt = wait >= 0f ? Loop.time + wait : -1f;
            }
        });
        // Reached only once Run returns, after the loop has stopped.
        Console.WriteLine("settings saved in " + Application.persistentDataPath);
    }

    /// <summary>
    /// Carries out one command; gives the seconds to let pass before the screen is printed, or -1
    /// when there is nothing new to print.
    /// </summary>
    private static float Execute(TankScene scene, string command)
    {
        // Missing words become empty strings, so a blank line falls to the default case and a
        // missing name matches no object.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string verb = words.Length > 0 ? words[0] : "";
        string name = words.Length > 1 ? words[1] : "";
        switch (verb)
        {
            case "wait":
                if (words.Length != 2 || !TryNumber(name, out float seconds) || seconds < 0f)
                {
                    return Say("wait takes a number of seconds, such as: wait 5");
                }
                // Even "wait 0" lets Settle pass before printing.
                return Math.Max(seconds, Settle);
            case "click":
                if (words.Length != 3 || !TryNumber(name, out float x) || !TryNumber(words[2], out float y))
                {
                    return Say("click takes two numbers, pixels from the bottom-left corner, such as: click 480 270");
                }
                Input.Click(x, y);
                return Settle;
            case "toggle":
            case "button":
                GameObject target = scene.Find(name);
                Toggle toggle = target?.GetComponent<Toggle>();
                Button button = target?.GetComponent<Button>();
                // The verb decides which component must be present, so "button GreyFishToggle" is
                // refused because that object has a Toggle and no Button.
                if (verb == "toggle" ? toggle == null : button == null)
                {
                    return Say($"there is no {verb} called '{name}'");
                }
                if (!target.activeInHierarchy)
                {
                    return Say($"{target.name} is hidden and cannot be clicked");
                }
                if (toggle != null)
                {
                    toggle.isOn = !toggle.isOn;
                }
                else
                {
                    button.onClick.Invoke();
                }
                return Settle;
            case "send":
                // The verb is exactly "send", so the command starts with those four letters; "send
                // hello world" sends "hello world" with its inner spaces kept.
                HostNativeAPI.sendStringToHost(command.Substring(4).Trim());
                return Settle;
            case "quit":
                Application.Quit();
                return -1f;
            default:
                return Say($"unknown command '{command}'; the commands are: wait S, click X Y, toggle NAME, button NAME, send TEXT, quit");
        }
    }

    private static bool TryNumber(string text, out float value)
    {
        // The invariant culture makes "0.5" parse in any locale, and IsFinite refuses the "NaN"
        // and "Infinity" that TryParse would accept.
        return float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value) && float.IsFinite(value);
    }

    private static float Say(string message)
    {
        Console.WriteLine(message);
        return -1f;
    }

    /// <summary>
    /// The screen as text: window, clock or quote, settings panel, fish, lights and background.
    /// </summary>
    public static string Describe(TankScene scene)
    {
        StringBuilder text = new StringBuilder();
        text.AppendLine($"window: {Screen.width}x{Screen.height} {Screen.fullScreenMode}");
        string quote = scene.Get<TMP_Text>("DialogueTextBox").text;
        // Time24 is checked first; when neither clock is active, the quote or "hidden" is printed
        // instead.
        string clock = scene.Find("Time24").activeInHierarchy ? "Time24" : scene.Find("Time12").activeInHierarchy ? "Time12" : null;
        if (clock != null)
        {
            TextMeshPro[] texts = scene.ClockTexts(clock);
            string glow = texts[0].fontMaterial.IsKeywordEnabled("GLOW_ON") ? "glowing" : "not glowing";
            // ClockTexts puts the hour digits, separator and minute digits first, five texts in
            // all, so anything after them is the AM and PM text; for example "09:05" followed by
            // "PM".
            string amPm = string.Concat(texts.Skip(5).Select(t => t.text));
            text.AppendLine($"clock: {string.Concat(texts.Take(5).Select(t => t.text))}{(amPm.Length > 0 ? " " + amPm : "")}, {glow}");
        }
        else
        {
            text.AppendLine(quote.Length > 0 ? "quote: " + quote : "clock: hidden");
        }
        bool open = scene.Find("PauseMenuUIContent").activeInHierarchy;
        text.AppendLine("settings: " + (open ? "open" : "closed"));
        if (open)
        {
            text.AppendLine("  toggles: " + string.Join(", ", TankScene.ToggleNames.Select(n => $"{n} {(scene.Get<Toggle>(n).isOn ? "on" : "off")}")));
            text.AppendLine("  labels: " + string.Join(" | ", TankScene.LabelNames.Select(n => scene.Get<TMP_Text>(n).text)));
        }
        foreach (string name in TankScene.FishNames)
        {
            GameObject fish = scene.Find(name);
            if (!fish.activeInHierarchy)
            {
                text.AppendLine($"fish {name}: hidden");
                continue;
            }
            // The fish's world position is turned into screen pixels through the main camera and
            // rounded to whole pixels.
            Vector3 pixel = Camera.main.WorldToScreenPoint(fish.transform.position);
            // A positive x scale is printed as facing left and any other value as facing right.
            string facing = fish.transform.localScale.x > 0f ? "left" : "right";
            string state = fish.GetComponent<FishControl>().IsFrozen() ? "paused" : "swimming";
            text.AppendLine($"fish {name}: at ({pixel.x:0}, {pixel.y:0}), facing {facing}, {state}");
        }
        // Uses activeSelf rather than activeInHierarchy, and day wins when both backgrounds are
        // active.
        string background = scene.Find("dayBackground").activeSelf ? "day" : scene.Find("nightBackground").activeSelf ? "night" : "none";
        text.Append($"lights: global {Light(scene, "lightGlobal")}, stone {Light(scene, "StoneLayerLight")}, fish {Light(scene, "FishLayerLight")}; ");
        text.Append($"grass tint {scene.Get<SpriteRenderer>("grassBackground").color.r:0.000}; {background} background");
        return text.ToString();
    }

    private static string Light(TankScene scene, string name)
    {
        return scene.Get<Light2D>(name).intensity.ToString("0.00", CultureInfo.InvariantCulture);
    }
}
