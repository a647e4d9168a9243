using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The host's part of the engine: starts a scene, runs frames and carries out the typed commands
/// (the Player's, and the tests' through the same calls).
/// </summary>
public static class Host
{
    public const float FrameTime = 1f / 30;

    public static void Start(string scene, string dataPath)
    {
        Reset(dataPath);
        Load(scene);
    }

    /// <summary>A fresh device: no objects, the saved data in dataPath, online, nobody signed in, no ad.</summary>
    public static void Reset(string dataPath)
    {
        Engine.Reset(dataPath);
        Application.OpenedUrls.Clear();
        Application.QuitCalled = false;
        Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        AndroidJavaObject.Calls.Clear();
        AndroidJavaObject.Answers.Clear();
        AdLoader.Fill = null;
        PlayGamesPlatform.SignedInAccount = null;
        Screen.SetResolution(1080, 1920, true);
    }

    public static void Load(string scene)
    {
        Scenes.Register();
        Engine.LoadSceneNow(scene);
        Engine.Frame(FrameTime);
    }

    public static void Wait(float seconds)
    {
        int frames = Math.Max(1, (int)Math.Round(seconds / FrameTime));
        for (int i = 0; i < frames; i++) Engine.Frame(FrameTime);
    }

    public static GameObject Find(string name) => Engine.ActiveObjects().FirstOrDefault(g => g.name == name);

    static GameObject FindCollider(string name) =>
        Engine.ActiveObjects().FirstOrDefault(g => g.name == name && g.GetComponent<BoxCollider>() is BoxCollider b && b.enabled) ?? Find(name);

    static Vector3 ScreenPoint(GameObject go) =>
        Camera.main.WorldToScreenPoint(go.transform.position + (go.GetComponent<BoxCollider>()?.center ?? Vector3.zero));

    /// <summary>A uGUI click: every pointer-click handler of the object (Button.onClick among them).</summary>
    public static void Click(string name)
    {
        GameObject go = Find(name) ?? throw new ArgumentException("No active object named " + name);
        foreach (IPointerClickHandler handler in go.GetComponents<IPointerClickHandler>())
            Engine.Guard(() => handler.OnPointerClick(new PointerEventData(null)));
        Engine.Frame(FrameTime);
    }

    /// <summary>A mouse press and release over the object's collider, one frame each.</summary>
    public static void Tap(string name) =>
        TapAt(ScreenPoint(FindCollider(name) ?? throw new ArgumentException("No active object named " + name)));

    /// <summary>A mouse press and release at a screen point, one frame each.</summary>
    public static void TapAt(Vector3 point)
    {
        Input.SetMouse(point, true);
        Engine.Frame(FrameTime);
        Input.SetMouse(point, false);
        Engine.Frame(FrameTime);
    }

    /// <summary>Press over the object, move by (dx, dy) screen pixels over ten frames, release.</summary>
    public static void Drag(string name, float dx, float dy)
    {
        GameObject go = FindCollider(name) ?? throw new ArgumentException("No active object named " + name);
        if (go.GetComponent<ScrollRect>() is ScrollRect scroll)
        {
            EventTrigger trigger = go.GetComponent<EventTrigger>();
            trigger?.OnBeginDrag(new PointerEventData(null));
            for (int i = 0; i < 10; i++)
            {
                scroll.content.anchoredPosition = new Vector2(scroll.content.anchoredPosition.x + dx / 10, scroll.content.anchoredPosition.y + dy / 10);
                Engine.Frame(FrameTime);
            }
            trigger?.OnEndDrag(new PointerEventData(null));
            Engine.Frame(FrameTime);
            return;
        }
        Vector3 start = ScreenPoint(go);
        Input.SetMouse(start, true);
        Engine.Frame(FrameTime);
        for (int i = 1; i <= 10; i++)
        {
            Input.SetMouse(new Vector3(start.x + dx * i / 10, start.y + dy * i / 10, 0), null);
            Engine.Frame(FrameTime);
        }
        Input.SetMouse(new Vector3(start.x + dx, start.y + dy, 0), false);
        Engine.Frame(FrameTime);
    }

    public static void Key(string key)
    {
        Input.ReleaseKey((KeyCode)Enum.Parse(typeof(KeyCode), key, true));
        Engine.Frame(FrameTime);
    }

    /// <summary>A message from the Android side, as UnitySendMessage sends it.</summary>
    public static void Send(string objectName, string method, string arg)
    {
        GameObject go = Find(objectName) ?? throw new ArgumentException("No active object named " + objectName);
        go.SendMessage(method, arg ?? string.Empty);
        Engine.Frame(FrameTime);
    }

    /// <summary>The active objects under name (all when null), with their texts.</summary>
    public static string Show(string name)
    {
        StringBuilder text = new StringBuilder();
        if (name == null) foreach (GameObject root in Engine.ActiveObjects().Where(g => g.transform.parent == null)) Describe(root, 0, text);
        else Describe(Find(name) ?? throw new ArgumentException("No active object named " + name), 0, text);
        return text.ToString().TrimEnd();
    }

    static void Describe(GameObject go, int depth, StringBuilder text)
    {
        text.Append(new string(' ', depth * 2)).Append(go.name);
        string label = go.GetComponent<Text>()?.text ?? go.GetComponent<TextMesh>()?.text;
        Sprite sprite = go.GetComponent<Image>()?.sprite ?? go.GetComponent<SpriteRenderer>()?.sprite;
        if (sprite != null) text.Append(" [").Append(sprite.name).Append(']');
        if (!string.IsNullOrEmpty(label)) text.Append(" \"").Append(label.Replace("\n", "\\n")).Append('"');
        text.AppendLine();
        foreach (Transform child in go.transform)
            if (child.gameObject.activeSelf) Describe(child.gameObject, depth + 1, text);
    }

    public static string Prefs() =>
        string.Join(Environment.NewLine, PlayerPrefs.All.Select(p => p.Key + " = " + Convert.ToString(p.Value, CultureInfo.InvariantCulture)));

    /// <summary>Carries out one command line of the Player.</summary>
    public static void Execute(string line)
    {
        string[] words = line.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string rest = string.Join(" ", words.Skip(1));
        switch (words[0])
        {
            case "wait": Wait(float.Parse(words[1], CultureInfo.InvariantCulture)); break;
            case "click": Click(rest); break;
            case "tap": Tap(rest); break;
            case "drag":
                Drag(string.Join(" ", words.Skip(1).Take(words.Length - 3)),
                    float.Parse(words[words.Length - 2], CultureInfo.InvariantCulture), float.Parse(words[words.Length - 1], CultureInfo.InvariantCulture));
                break;
            case "key": Key(words[1]); break;
            case "send": Send(words[1], words[2], words.Length > 3 ? string.Join(" ", words.Skip(3)) : null); break;
            case "online": Application.internetReachability = words[1] == "yes" ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable; break;
            case "signin": PlayGamesPlatform.SignedInAccount = words[1] == "yes" ? "player@example.com" : null; break;
            case "ad": AdLoader.Fill = words.Length > 1 ? rest.Split('|') : null; break;
            case "android": AndroidJavaObject.Answers[words[1]] = string.Join(" ", words.Skip(2)); break;
            case "screen": Screen.SetResolution(int.Parse(words[1]), int.Parse(words[2]), true); break;
            case "show": Engine.Write(Show(words.Length > 1 ? rest : null)); break;
            case "prefs": Engine.Write(Prefs()); break;
            default: Engine.Write("Unknown command: " + words[0]); break;
        }
    }
}
