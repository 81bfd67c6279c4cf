using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Plays Unity's part for the game's scripts: starts at the main menu, then takes one typed line
/// at a time and shows what the frames logged and the level's active objects.
/// </summary>
public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            if (Console.IsInputRedirected)
            {
                Console.WriteLine("> " + line);
            }
            Do(line);
        }
    }

    /// <summary>Loads the first level and runs its first frame.</summary>
    public static void Start()
    {
        Levels.Start();
        Engine.Frame();
        Show();
    }

    /// <summary>
    /// "esc" presses Escape for one frame and "wait S" runs S seconds of frames. Any other line
    /// names a public method of a script on a live object, with an optional whole number; a frame
    /// runs, and the method is called as its button or the game's code would call it.
    /// </summary>
    public static void Do(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string name = words.FirstOrDefault() ?? "";
        float seconds;
        int number;
        object[] arguments = words.Length == 2 && int.TryParse(words[1], out number) ? new object[] { number } : new object[0];
        try
        {
            if (words.Length == 1 && name == "esc")
            {
                Engine.PressKey(KeyCode.Escape);
                Engine.Frame();
            }
            else if (words.Length == 2 && name == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out seconds))
            {
                Engine.Run(seconds);
            }
            else if (words.Length != arguments.Length + 1 || !Call(name, arguments))
            {
                Console.WriteLine("Cannot take \"" + line + "\": type esc, wait S, or a live script's method with an optional whole number.");
                return;
            }
        }
        catch (Exception e)
        {
            // As in Unity, a script's exception is logged and the game goes on.
            Console.WriteLine(e.GetType().Name + ": " + e.Message);
        }
        Show();
    }

    /// <summary>
    /// Finds the first live script with its own public method of that name taking those arguments,
    /// runs a frame and calls it; false where no script has one.
    /// </summary>
    private static bool Call(string name, object[] arguments)
    {
        foreach (MonoBehaviour script in Engine.scene.Where(o => o.activeInHierarchy).SelectMany(o => o.components).OfType<MonoBehaviour>())
        {
            MethodInfo method = script.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly, arguments.Select(a => a.GetType()).ToArray());
            if (method != null && !method.IsSpecialName)
            {
                Engine.Frame();
                method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, arguments, null);
                return true;
            }
        }
        return false;
    }

    private static void Show()
    {
        Console.WriteLine(Application.loadedLevelName + " at " + Engine.time.ToString("0.00", CultureInfo.InvariantCulture) + " s:");
        foreach (GameObject root in Engine.scene.Where(o => o.transform.parent == null))
        {
            Show(root.transform, "  ");
        }
    }

    /// <summary>
    /// An active object and its active children, with the power meter's value, whether the cue is
    /// shown and the ball's speed.
    /// </summary>
    private static void Show(Transform transform, string indent)
    {
        if (!transform.gameObject.activeSelf)
        {
            return;
        }
        UISlider slider = transform.GetComponent<UISlider>();
        MeshRenderer renderer = transform.GetComponent<MeshRenderer>();
        Rigidbody body = transform.GetComponent<Rigidbody>();
        Console.WriteLine(indent + transform.name
            + (slider ? " " + slider.value.ToString("0.00", CultureInfo.InvariantCulture) : "")
            + (renderer ? (renderer.enabled ? " shown" : " hidden") : "")
            + (body ? " speed " + body.velocity.magnitude.ToString("0.00", CultureInfo.InvariantCulture) : ""));
        for (int i = 0; i < transform.childCount; i++)
        {
            Show(transform.GetChild(i), indent + "  ");
        }
    }
}
