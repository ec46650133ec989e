// Console host in the Unity player's place: it builds the MainMenu and Levels scenes in code, as their
// scene files would hold them, runs frames on the stand-in engine and passes the commands typed on
// standard input to the scripts. There is no art: objects are named after the fields that hold them.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    /// <summary>The number of level buttons and of Gamemanager.levels.</summary>
    public const int LevelCount = 5;
    /// <summary>
    /// Length in seconds of each frame the host runs; wait 1 runs ten of them and wait 4.5 runs
    /// forty-five.
    /// </summary>
    public const float Step = 0.1f;
    /// <summary>
    /// A scene's position in this array is the index that Application.LoadLevel(int) uses, so
    /// MainMenu is 0 and Levels is 1; Player.Run loads index 0.
    /// </summary>
    public static readonly (string, Action)[] BuildOrder = { ("MainMenu", MainMenu), ("Levels", Levels) };

    /// <summary>
    /// The GameObject constructor adds the object to Player.Objects, so it joins the scene being
    /// built.
    /// </summary>
    static GameObject Make(string name, Transform parent = null, bool active = true, string tag = "Untagged")
    {
        var made = new GameObject(name) { tag = tag };
        made.transform.SetParent(parent);
        made.SetActive(active);
        return made;
    }

    /// <summary>
    /// Names each object field[i]; Screen lists only active objects whose name holds a bracket. The
    /// objects start inactive unless active is passed.
    /// </summary>
    static GameObject[] Row(string field, int count, Transform parent = null, bool active = false) =>
        Enumerable.Range(0, count).Select(i => Make($"{field}[{i}]", parent, active)).ToArray();

    static void MainMenu()
    {
        var gui = Make("GUIManager").AddComponent<GUIManager>();
        gui.Panels = Row("Panels", 9);
        gui.Panels[0].SetActive(true);
        gui.Panels[6].SetActive(true);
        gui.SoundBtn = Row("SoundBtn", 2, active: true);
        var turntable = Make("Turntable");
        turntable.AddComponent<Rotation>();
        gui.vehicles = Row("vehicles", 3, turntable.transform);
        // These buttons sit under Panels[4], so they count as active only while that panel is.
        gui.vehiclesnNavBtn = Row("vehiclesnNavBtn", 2, gui.Panels[4].transform);
        gui.VehicleSlectBtn = Row("VehicleSlectBtn", 6, gui.Panels[4].transform);
        // Only the first three select buttons get a Button, and only the first of them starts
        // interactable.
        foreach (var button in gui.VehicleSlectBtn.Take(3))
            button.AddComponent<Button>().interactable = button == gui.VehicleSlectBtn[0];
        gui.VehicleSlectBtn[1].tag = "Vehicle2";
        gui.VehicleSlectBtn[2].tag = "Vehicle3";
        gui.GameScoreText = Make("GameScoreText").AddComponent<Text>();
        gui.menubtn = gui.gameObject.AddComponent<AudioSource>();
        gui.MENUBTN = new AudioClip();
        // Level buttons are named Level n under Panels[1]; Screen and the tests strip the
        // six-letter prefix to get n. Each one starts locked.
        var levelButtons = Make("Levels", gui.Panels[1].transform, tag: "Levels").transform;
        for (int level = 1; level <= LevelCount; level++)
            Make("Level " + level, levelButtons).AddComponent<Button>().interactable = false;
        Make("StartAppBackPlugin").AddComponent<StartAppBackPlugin>();
    }

    static void Levels()
    {
        var game = Make("Gamemanager").AddComponent<Gamemanager>();
        game.levels = Row("levels", LevelCount);
        for (int i = 0; i < LevelCount; i++)
        {
            // Spawn is added first, so it is child 0 of its level; level 3 (i = 2) stands at (300,
            // 0, 10) facing 90 degrees.
            var spawn = Make("Spawn", game.levels[i].transform).transform;
            spawn.position = new Vector3(100 * (i + 1), 0, 10);
            spawn.rotation.eulerAngles = new Vector3(0, 30 * (i + 1), 0);
            // The triggers sit under their level, so FindGameObjectWithTag finds only the triggers
            // of the active level.
            Make("Finish", game.levels[i].transform, tag: "Finish").AddComponent<Collider>();
            Make("Fail", game.levels[i].transform, tag: "Fail").AddComponent<Collider>();
        }
        game.GamePAnel = Row("GamePAnel", 6);
        game.GamePAnel[3].SetActive(true);
        game.Prado = Row("Prado", 3, active: true);
        foreach (var car in game.Prado)
            car.AddComponent<GameBehave>();
        game.menubtn = game.gameObject.AddComponent<AudioSource>();
        game.MENUBTN = new AudioClip();
        Make("Camera", tag: "target").AddComponent<RCC_Camera>();
    }

    public static void Wait(float seconds)
    {
        // Rounds to whole frames: 0.2 gives two, while 0.04 and negative times give none. Game
        // time moves by Step times timeScale per frame.
        for (int frames = (int)Math.Round(seconds / Step); frames > 0; frames--)
            Player.Frame(Step);
    }

    /// <summary>Runs one line of input: a button's click, wait, key or enter.</summary>
    public static void Command(string line)
    {
        // Splits into at most two words, so Buttons Back Button calls Buttons with the argument
        // Back Button.
        var words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
            return;
        string arg = words.Length > 1 ? words[1] : null;
        try
        {
            if (words[0] == "wait")
            {
                Wait(float.Parse(arg, CultureInfo.InvariantCulture));
                return;
            }
            if (words[0] == "key")
                Player.Released = Enum.Parse<KeyCode>(arg);
            else if (words[0] == "enter")
                Enter(arg);
            else
                Click(words[0], arg);
            // Runs one frame so that Start, Update and due Invokes react. A key set in Released
            // reads as released for just that frame.
            Player.Frame(Step);
        }
        catch (Exception e)
        {
            // Bad numbers, a missing car or trigger, and unknown methods all end here, and input
            // goes on.
            Console.WriteLine($"cannot do '{line}': {e.Message}");
        }
    }

    /// <summary>The car that the camera follows drives into the active trigger with that tag.</summary>
    static void Enter(string tag)
    {
        var car = GameObject.FindGameObjectWithTag("target")?.GetComponent<RCC_Camera>().playerCar
            ?? throw new InvalidOperationException("no car is driving");
        var trigger = GameObject.FindGameObjectWithTag(tag)?.GetComponent<Collider>()
            ?? throw new InvalidOperationException("no active trigger tagged " + tag);
        // Calls OnTriggerEnter on every behaviour of the car, GameBehave among them.
        car.gameObject.SendMessage("OnTriggerEnter", trigger);
    }

    static void Click(string method, string arg)
    {
        var flags = BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly;
        // Takes the first behaviour, in creation order and active or not, whose own class declares
        // a public instance method of that name. Inherited methods such as Invoke are left out.
        var script = Player.Objects.SelectMany(o => o.GetComponents<MonoBehaviour>()).FirstOrDefault(b => b.GetType().GetMethod(method, flags) != null)
            ?? throw new MissingMethodException($"no script of {Application.loadedLevelName} has {method}");
        var parameters = script.GetType().GetMethod(method, flags).GetParameters();
        // The argument string is converted to each parameter's type, so Onlvlselect 2 passes the
        // int 2.
        Player.Call(script, method, parameters.Select(p => Convert.ChangeType(arg, p.ParameterType)).ToArray());
    }

    /// <summary>What the screen shows: scene, active panels, buttons and vehicles, score, usable levels.</summary>
    public static string Screen()
    {
        // Only objects made by Row have a bracket in their name.
        var shown = Player.Objects.Where(o => o.activeInHierarchy && o.name.Contains('[')).Select(o => o.name);
        var texts = Player.Objects.Select(o => o.GetComponent<Text>()?.text).Where(t => t != null);
        var usable = Player.Objects.Where(o => o.name.StartsWith("Level ") && o.GetComponent<Button>().interactable).Select(o => o.name[6..]);
        return $"{Application.loadedLevelName}: {string.Join(" ", shown)} | score {string.Join(" ", texts)} | levels {string.Join(" ", usable)}";
    }

    public static void Main()
    {
        Player.Run(BuildOrder);
        Player.Frame(Step);
        Console.WriteLine(Screen());
        for (string line; !Player.Quit && (line = Console.ReadLine()) != null;)
        {
            Command(line);
            Console.WriteLine(Screen());
        }
    }
}
