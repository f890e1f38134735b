// The start: does the Unity player's part. It registers the scenes, loads scene 0, then runs one
// command a line from standard input until the input ends (see README).
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    public static void Main()
    {
        Start();
        string line;
        while ((line = Console.ReadLine()) != null) Run(line);
    }

    /// <summary>A clean engine with the game's scenes, scene 0 loaded.</summary>
    public static void Start()
    {
        Engine.Reset();
        GameScenes.Register();
        SceneManager.LoadSceneAsync("PreloadScene");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        string[] words = line.Trim().Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        switch (words[0])
        {
            case "wait":
                for (int i = int.Parse(words[1]); i > 0; i--) Engine.Frame();
                break;
            case "tap":
                foreach (IPointerDownHandler target in Object.FindObjectsOfType<MonoBehaviour>().OfType<IPointerDownHandler>().Take(1))
                    target.OnPointerDown(new PointerEventData());
                Engine.Frame();
                break;
            case "key":
                Engine.Press(Enum.Parse<KeyCode>(words[1]));
                Engine.Frame();
                break;
            case "click":
                Click(words[1], words.Length > 2 ? string.Join(" ", words.Skip(2)) : null);
                Engine.Frame();
                break;
            case "show":
                Show();
                break;
            default:
                Console.WriteLine("unknown command: " + line);
                break;
        }
    }

    /// <summary>What a UI button does: METHOD of the first active TYPE, with ARG converted to its parameter.</summary>
    static void Click(string target, string arg)
    {
        string[] parts = target.Split('.');
        Type type = typeof(GameManager).Assembly.GetType(parts[0]);
        MonoBehaviour component = Object.FindObjectsOfType<MonoBehaviour>().FirstOrDefault(b => type != null && type.IsInstanceOfType(b));
        if (component == null) { Console.WriteLine("no active " + parts[0]); return; }
        MethodInfo method = type.GetMethod(parts[1]);
        ParameterInfo[] parameters = method.GetParameters();
        object[] args = parameters.Length == 0 ? new object[0] : new[] { Convert(arg, parameters[0].ParameterType) };
        try { method.Invoke(component, args); }
        catch (TargetInvocationException e) { Engine.Report(e.InnerException); }
    }

    static object Convert(string arg, Type type)
    {
        if (type == typeof(Vector3))
        {
            float[] v = arg.Split(',').Select(s => float.Parse(s, CultureInfo.InvariantCulture)).ToArray();
            return new Vector3(v[0], v[1], v[2]);
        }
        return System.Convert.ChangeType(arg, type, CultureInfo.InvariantCulture);
    }

    /// <summary>The loaded scenes, the active texts and sliders, and the sprites within the camera's view.</summary>
    static void Show()
    {
        Console.WriteLine("scenes: " + string.Join(", ", Enumerable.Range(0, SceneManager.sceneCount).Select(i => SceneManager.GetSceneAt(i).name)));
        foreach (Text text in Object.FindObjectsOfType<Text>()) Console.WriteLine(text.gameObject.name + ": " + text.text);
        foreach (Slider slider in Object.FindObjectsOfType<Slider>())
            Console.WriteLine(slider.gameObject.name + ": " + slider.value.ToString(CultureInfo.InvariantCulture));
        FollowCamera cam = Object.FindObjectOfType<FollowCamera>();
        Vector3 centre = cam == null ? Vector3.zero : cam.transform.position;
        foreach (SpriteRenderer sprite in Object.FindObjectsOfType<SpriteRenderer>())
        {
            Vector3 p = sprite.transform.position;
            if (Math.Abs(p.x - centre.x) <= 3 && Math.Abs(p.y - centre.y) <= 5.5f)
                Console.WriteLine(sprite.gameObject.name + " " + sprite.gameObject.tag + " " + (Vector2)p + " " + sprite.color);
        }
    }
}
