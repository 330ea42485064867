// Plays Unity's part: starts the game at the menu and runs frames on typed commands, one a line
// on standard input (see README.md).
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

// Saves go under the user's local application data folder, in an IsoShooter subfolder; Start runs
// before the loop, so the menu scene is built and has run two frames before the first command is
// read.
Game.Start(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "IsoShooter"));
string line;
// The loop ends when a command leads to Application.Quit, which sets PlayerLoop.quit, or when
// standard input runs out and ReadLine gives null.
while (!PlayerLoop.quit && (line = Console.ReadLine()) != null)
{
    string output = Game.Run(line);
    // Show and Inspect end every line with a newline, so TrimEnd keeps a blank line from following
    // their output; commands that report nothing print nothing.
    if (output != "") Console.WriteLine(output.TrimEnd());
}

public static class Game
{
    const float Step = 1 / 30f;

    // Saves go to dataPath; the menu scene is loaded and started.
    public static void Start(string dataPath)
    {
        PlayerLoop.Reset(dataPath);
        // Subscribed before the first LoadScene, so every scene, the menu included, prints its
        // name and gets its objects from Scenes.Build.
        SceneManager.sceneLoaded += (scene, mode) =>
        {
            Console.WriteLine("== " + scene.name + " ==");
            Scenes.Build(scene.name);
        };
        SceneManager.LoadScene("IsoShooterInGameMenu");
        Wait(2 * Step);
    }

    // Runs frames, 30 a second of real time, until the game quits.
    public static void Wait(float seconds)
    {
        // The frame count is seconds over Step, rounded: wait 1 gives 30 frames, while wait 0.01
        // gives round(0.3), so none; quit is checked before each frame, so a wait stops once the
        // game quits.
        for (int i = 0; i < Math.Round(seconds / Step) && !PlayerLoop.quit; i++)
            PlayerLoop.Frame(Step);
    }

    public static string Run(string line)
    {
        string[] a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (a.Length == 0) return "";
        // The second word names an object; for wait it is a number instead, so a failed lookup is
        // reported only for the other commands.
        GameObject target = a.Length > 1 ? GameObject.Find(a[1]) : null;
        if (target == null && a.Length > 1 && a[0] != "wait") return "no " + a[1] + " here";
        switch (a[0])
        {
            case "click": return Click(target);
            case "slide": target.GetComponent<Slider>().value = Number(a[2]); break;
            case "drag":
                // The touch lands at the stick's position plus the given offset; on a 200 by 200
                // stick, drag Joy1 100 0 gives an input of (1, 0, 0), and longer offsets are cut
                // to length 1.
                Vector2 touch = (Vector2)target.transform.position + new Vector2(Number(a[2]), Number(a[3]));
                target.GetComponent<Joystick>().OnPointerDown(new PointerEventData { position = touch });
                break;
            case "release": target.GetComponent<Joystick>().OnPointerUp(new PointerEventData()); break;
            case "wait": Wait(Number(a[1])); return "";
            case "show": return Show();
            case "list": return string.Concat(Object.FindObjectsOfType<Transform>().Where(t => t.parent == null).Select(t => $"{t.name} {t.position}\n"));
            case "inspect": return Inspect(target);
            case "quit": Application.Quit(); return "";
            default: return "commands: click, slide, drag, release, wait, show, list, inspect, quit";
        }
        // slide, drag and release break out of the switch to here, so two frames run and the game
        // acts on the change before the next command.
        Wait(2 * Step);
        return "";
    }

    /// <summary>
    /// Invariant culture, so 0.5 reads the same whatever the machine's locale.
    /// </summary>
    static float Number(string s) => float.Parse(s, System.Globalization.CultureInfo.InvariantCulture);

    // A button that is not interactable refuses; a toggle flips.
    static string Click(GameObject target)
    {
        Toggle toggle = target.GetComponent<Toggle>();
        Button button = target.GetComponent<Button>();
        // A toggle is checked before a button, so an object with both only flips.
        if (toggle != null) toggle.isOn = !toggle.isOn;
        else if (button == null) return target.name + " is not a button";
        else if (!button.interactable) return target.name + " is not interactable";
        else button.onClick.Invoke();
        Wait(2 * Step);
        return "";
    }

    static string Show()
    {
        var s = new StringBuilder($"scene {SceneManager.GetActiveScene().name}, quality {QualitySettings.GetQualityLevel()}, time x{Time.timeScale}\n");
        foreach (Text t in Object.FindObjectsOfType<Text>()) s.Append($"text {t.name}: {t.text}\n");
        // Disabled images are left out; the x scale shows stretched bars, such as the progress
        // bar's 2.
        foreach (Image i in Object.FindObjectsOfType<Image>().Where(i => i.enabled))
            s.Append($"bar {i.name}: {i.rectTransform.sizeDelta} x{i.transform.localScale.x:0.##}\n");
        foreach (Button b in Object.FindObjectsOfType<Button>()) s.Append($"button {b.name}{(b.interactable ? "" : " (not interactable)")}\n");
        foreach (Toggle t in Object.FindObjectsOfType<Toggle>()) s.Append($"toggle {t.name}: {(t.isOn ? "on" : "off")}\n");
        foreach (Slider l in Object.FindObjectsOfType<Slider>()) s.Append($"slider {l.name}: {l.value:0.##}\n");
        foreach (string label in GUI.labels) s.Append($"label {label}\n");
        // Sounds started since the last show are listed once and then cleared, so each show
        // reports only new ones.
        if (PlayerLoop.clipsStarted.Count > 0) s.Append("sounds " + string.Join(", ", PlayerLoop.clipsStarted) + "\n");
        PlayerLoop.clipsStarted.Clear();
        return s.ToString();
    }

    static string Inspect(GameObject target)
    {
        var s = new StringBuilder($"{target.name} at {target.transform.position}\n");
        // DeclaredOnly lists the fields each script's own class declares, static ones too, and
        // none inherited from base classes, such as enabled.
        foreach (MonoBehaviour script in Object.FindObjectsOfType<MonoBehaviour>().Where(m => m.gameObject == target))
            foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static | BindingFlags.DeclaredOnly))
                s.Append($"  {script.GetType().Name}.{f.Name} = {f.GetValue(script)}\n");
        return s.ToString();
    }
}
