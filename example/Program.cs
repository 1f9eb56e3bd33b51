using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: starts the engine on the Menu scene, runs frames from typed commands and says
/// what the screen shows after each one.
/// </summary>
public static class Host
{
    const string Help = "commands: key NAME | click X Y | up | down | start | credits | wait SECONDS | quit";
    static int logShown;

    public static void Start()
    {
        Engine.Reset();
        logShown = 0;
        Scenes.Register();
        Engine.Load("Menu");
        Engine.Frame();
    }

    public static string Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "key" when words.Length == 2 && Enum.TryParse(words[1], true, out KeyCode key):
                Input.PressKey(key);
                break;
            case "click" when words.Length == 3:
                Input.Click(new Vector2(Number(words[1]), Number(words[2])));
                break;
            case "up":
            case "down":
                // A press: one frame held, then released in the frame below.
                Input.SetVertical(words[0] == "up" ? 1 : -1);
                Engine.Frame();
                break;
            case "start":
            case "credits":
                // The menu's buttons answer only while shown, as a click on them would.
                var menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
                int button = words[0] == "start" ? 0 : 1;
                if (!menu || !menu.menuButtons[button].activeSelf) return "no " + words[0] + " button is shown\n" + Screen();
                if (button == 0) menu.StartGame();
                else menu.Creditos();
                break;
            case "wait" when words.Length == 2:
                Engine.Frames(Number(words[1]));
                return Screen();
            default:
                return Help;
        }
        var scene = Engine.sceneName;
        Engine.Frame();
        // A scene just loaded shows once its first frame (its Start) has run.
        if (Engine.sceneName != scene) Engine.Frame();
        return Screen();
    }

    static float Number(string word) => float.Parse(word, CultureInfo.InvariantCulture);

    public static string Screen()
    {
        var lines = new System.Collections.Generic.List<string> { $"[{Engine.sceneName}] t={Time.time:0.00}s" };
        var menu = UnityEngine.Object.FindObjectOfType<MainMenu>();
        if (menu) lines.Add("buttons: " + string.Join(" ", menu.menuButtons.Where(b => b.activeSelf).Select(b => b.name).DefaultIfEmpty("none")));
        var dialogs = UnityEngine.Object.FindObjectOfType<DialogManager>();
        if (dialogs)
        {
            var yesNo = dialogs.CanvasHolder.GetComponentInChildren<YesNoScript>();
            lines.Add(dialogs.IsDialogActive
                ? $"dialog: {dialogs.CurrentDialog.Sentences[dialogs.CurrentDialog.NextSentenceIndex - 1].Person.nome}: \"{dialogs.Text.text}\"" + (yesNo ? $" [{(yesNo.Selected ? "Yes" : "No")}]" : "")
                : "dialog: none");
        }
        var people = UnityEngine.Object.FindObjectOfType<PeopleManager>();
        if (people)
        {
            lines.Add("survivors: " + string.Join(" | ", people.PeopleList.Select((p, i) =>
                $"{i + 1} {p.data.nome} {p.FireArmMode} {(p.IsAlive ? "alive" : "dead")}{(p == people.Selected ? " selected" : "")} slot {Array.IndexOf(people.Slots, p.CurrentSlot) + 1}")));
            var windows = UnityEngine.Object.FindObjectOfType<WaveManager>().Lanes.Select(l => l.JanelaDaLinha);
            lines.Add("windows: " + string.Join(" ", windows.Select(w => $"{w.HP}/{w.MaxHp}" + (w.IsDead ? " broken" : ""))));
            lines.Add("zombies: " + GameObject.FindGameObjectsWithTag("Zombie").Length);
        }
        lines.AddRange(Debug.Logged.Skip(logShown).Select(l => "log: " + l));
        logShown = Debug.Logged.Count;
        return string.Join("\n", lines);
    }

    static void Main()
    {
        Start();
        Console.WriteLine(Help);
        Console.WriteLine(Screen());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            if (line.Trim().Length == 0) continue;
            Console.WriteLine("> " + line.Trim());
            Console.WriteLine(Run(line));
        }
    }
}
