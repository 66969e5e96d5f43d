using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Plays the engine's part: registers the scenes, then runs the commands read from standard input,
/// one a line, until input ends or the game quits.
/// </summary>
public static class Host
{
    const float FrameTime = 0.02f;

    static Host()
    {
        Scenes.Register();
    }

    public static void Main(string[] args)
    {
        Run("scene " + (args.Length > 0 ? args[0] : "0"));
        string line;
        while (!Engine.quit && (line = Console.ReadLine()) != null)
        {
            try { Run(line); }
            catch (Exception e) { Console.WriteLine("Error: " + e.Message); }
        }
    }

    /// <summary>Runs one command, as typed.</summary>
    public static void Run(string line)
    {
        Console.WriteLine("> " + line);
        var words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        string arg = words.Length > 1 ? words[1] : "", rest = words.Length > 2 ? words[2] : "";
        switch (words.FirstOrDefault())
        {
            case "scene":
                if (int.TryParse(arg, out int index)) SceneManager.LoadScene(index);
                else SceneManager.LoadScene(arg);
                Step();
                break;
            case "click":
                Click(arg.Substring(0, arg.LastIndexOf('.')), arg.Substring(arg.LastIndexOf('.') + 1), rest);
                Step();
                break;
            case "type":
                Find(arg).GetComponent<InputField>().text = rest;
                break;
            case "key":
                Engine.PressKey(Enum.Parse<KeyCode>(arg));
                Step();
                break;
            case "drive":
                GlobalVariable.carSpeed = float.Parse(arg);
                break;
            case "trigger":
            case "leave":
            case "hit":
                var message = words[0] == "trigger" ? "OnTriggerEnter" : words[0] == "leave" ? "OnTriggerExit" : "OnCollisionEnter";
                Engine.Contact(Find(arg), Find(rest), message);
                Step();
                break;
            case "wait":
                for (int i = (int)Math.Round(float.Parse(arg) / FrameTime); i > 0 && !Engine.quit; i--) Engine.Frame(FrameTime);
                break;
            case "show":
                foreach (var root in Engine.AllObjects().Where(go => go.transform.parent == null)) Show(root, 0);
                break;
            case "prefs":
                foreach (var pref in Engine.Prefs) Console.WriteLine(pref.Key + " = " + pref.Value);
                break;
            default:
                Console.WriteLine("commands: scene N|NAME, click Target.Method [arg], type Object text, key Escape|Space, "
                    + "drive N, trigger A B, leave A B, hit A B, wait S, show, prefs");
                break;
        }
    }

    /// <summary>The object of that name, an active one first.</summary>
    public static GameObject Find(string name)
    {
        var named = Engine.AllObjects().Where(go => go.name == name);
        return named.FirstOrDefault(go => go.activeInHierarchy) ?? named.FirstOrDefault()
            ?? throw new ArgumentException("no object named " + name);
    }

    /// <summary>A frame, and one more when it loaded a scene, so that the new scene starts.</summary>
    static void Step()
    {
        if (Engine.Frame(FrameTime)) Engine.Frame(FrameTime);
    }

    /// <summary>A button press: the public method on the script of that type, or on the object of that name.</summary>
    static void Click(string target, string method, string arg)
    {
        var scripts = Engine.AllObjects().OrderBy(go => !go.activeInHierarchy).SelectMany(go => go.GetComponents<Component>());
        var script = scripts.FirstOrDefault(c => c.GetType().Name == target && c.GetType().GetMethod(method) != null);
        if (script == null && method == "SetActive")
        {
            Find(target).SetActive(bool.Parse(arg));
            return;
        }
        script = script ?? Find(target).GetComponents<Component>().First(c => c.GetType().GetMethod(method) != null);
        var call = script.GetType().GetMethod(method);
        var args = call.GetParameters().Select(p => p.ParameterType == typeof(PointerEventData)
            ? new PointerEventData() : Convert.ChangeType(arg, p.ParameterType)).ToArray();
        try { call.Invoke(script, args); }
        catch (TargetInvocationException e) { Console.WriteLine("Exception: " + e.InnerException); }
    }

    static void Show(GameObject go, int depth)
    {
        if (!go.activeSelf) return;
        var text = go.GetComponent<Text>();
        var image = go.GetComponent<Image>();
        Console.WriteLine(new string(' ', 2 * depth) + go.name + (text != null ? ": " + text.text : "")
            + (image != null ? " [fill " + image.fillAmount + (image.sprite != null ? ", " + image.sprite.name : "") + "]" : ""));
        foreach (Transform child in go.transform) Show(child.gameObject, depth + 1);
    }
}
