using System;
using System.Collections.Generic;
using System.Linq;
using Pathfinding;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// The four scenes the scripts load by name, built in code with blank placeholder art, as a Unity
/// scene would create and wire them.
/// </summary>
public static class Scenes
{
    public const int ZombieLayer = 8;

    public static void Register()
    {
        Engine.RegisterScene("Menu", Menu);
        Engine.RegisterScene("Creditos", () => Node("Creditos").AddComponent<MenuCreditos>());
        Engine.RegisterScene("GameOver", () => Node("GameOver").AddComponent<GameOverMenu>());
        Engine.RegisterScene("Level1", Level1);
    }

    static void Menu()
    {
        var music = Node("Music");
        music.tag = "music";
        music.AddComponent<DontDestroy>();
        var player = music.AddComponent<AudioSource>();
        player.clip = new AudioClip { name = "menu music" };
        player.Play();
        var canvas = Node("Canvas", null, 0, 0, typeof(RectTransform));
        var menu = Node("MainMenu").AddComponent<MainMenu>();
        menu.gameObject.AddComponent<AudioSource>();
        menu.menuSound = new[] { new AudioClip { name = "intro hit" }, new AudioClip { name = "intro groan" } };
        menu.houseNormal = Rect("House", canvas, 0, 0);
        menu.houseNormal.gameObject.AddComponent<Image>().sprite = Art("house");
        menu.InCred = Rect("InCred", canvas, 0, 500);
        menu.Not = Rect("Not", canvas, -900, 244);
        menu.pressAny = Rect("PressAny", canvas, 0, -400);
        Label(menu.pressAny.gameObject, "Press any key");
        menu.menuButtons = new[] { Rect("Start", canvas, 0, -100).gameObject, Rect("Credits", canvas, 0, -180).gameObject };
        foreach (var button in menu.menuButtons)
        {
            Label(button, button.name);
            button.SetActive(false);
        }
    }

    static void Level1()
    {
        Node("Main Camera").AddComponent<Camera>().orthographicSize = 6;
        var laneHolder = Node("Lanes");
        laneHolder.tag = "LaneHolder";
        var lanes = new[] { MakeLane(laneHolder.transform, 2.5f), MakeLane(laneHolder.transform, -2.5f) };
        var slots = Node("Slots");
        foreach (var lane in lanes)
            foreach (var x in new[] { -6f, -8f })
                foreach (var dy in new[] { .7f, -.7f })
                {
                    var slot = Node("Slot", slots.transform, x, lane.transform.position.y + dy).AddComponent<Slot>();
                    slot.Collider = Box(slot.gameObject, 1, 1, true);
                    slot.Lane = lane;
                }

        var hit = Node("Hit");
        hit.AddComponent<SpriteRenderer>().sprite = Art("blood");
        hit.AddComponent<Damage>();
        var bulletObject = Node("Bullet");
        bulletObject.AddComponent<SpriteRenderer>().sprite = Art("bullet");
        bulletObject.AddComponent<Rigidbody2D>();
        Box(bulletObject, .2f, .2f, true);
        var bullet = bulletObject.AddComponent<Bullet>();
        bullet.Speed = 12;
        bullet.DamageAmmount = 15;
        bullet.DamagePrefab = Engine.Prefab(hit);
        Engine.Prefab(bulletObject);

        var people = Node("PeopleManager").AddComponent<PeopleManager>();
        people.PersonHolder = Node("People");
        people.SlotsHolder = slots;
        people.CurrentInventory = ScriptableObject.CreateInstance<PeopleInventory>();
        var ana = Survivor("Ana", ShootType.Pistol, new Color(.9f, .3f, .3f), bulletObject);
        ana.IsProtagonist = true;
        var bruno = Survivor("Bruno", ShootType.Shotgun, new Color(.3f, .5f, .9f), bulletObject);
        people.CurrentInventory.Protagonist = ana;
        people.CurrentInventory.People = new List<PersonData> { bruno };

        var hud = Node("PortraitHUD", null, 0, 0, typeof(RectTransform)).AddComponent<ProtraitHudManager>();
        var portrait = Node("Portrait", null, 0, 0, typeof(RectTransform)).AddComponent<PortraitHud>();
        portrait.Color = Picture(portrait.gameObject, "Color");
        portrait.Color2 = Picture(portrait.gameObject, "Color2");
        portrait.Portrait = Picture(portrait.gameObject, "Portrait");
        portrait.FadeSprite = Picture(portrait.gameObject, "Fade");
        portrait.FadeSprite.enabled = false;
        portrait.Text = Label(Rect("Number", portrait.gameObject, 0, 0).gameObject, "");
        hud.PortraitHudPrefab = Engine.Prefab(portrait.gameObject);
        people.portraitManager = hud;

        var zombie = Node("Zombie");
        zombie.tag = "Zombie";
        zombie.layer = ZombieLayer;
        zombie.AddComponent<SpriteRenderer>().sprite = Art("zombie");
        zombie.AddComponent<Rigidbody2D>();
        Box(zombie, .8f, .8f, false);
        zombie.AddComponent<Seeker>();
        var damage = zombie.AddComponent<ZombieDamage>();
        damage.HP = 100;
        damage.animator = zombie.AddComponent<Animator>();
        damage.move = zombie.AddComponent<ZombieMove>();
        Engine.Prefab(zombie);

        var waves = Node("WaveManager").AddComponent<WaveManager>();
        waves.LaneHolder = laneHolder;
        waves.RoundOver = Event("RoundOver");

        var dialogs = Node("DialogManager").AddComponent<DialogManager>();
        var box = Node("DialogCanvas", dialogs.transform, 0, -4, typeof(RectTransform));
        dialogs.CanvasHolder = box;
        dialogs.Text = Label(Rect("Text", box, 0, 0).gameObject, "");
        dialogs.Sprite = Picture(box, "Portrait");
        dialogs.PortratiImage = Picture(box, "PortraitColor");
        var yesNo = Rect("YesNo", box, 200, 0).gameObject.AddComponent<YesNoScript>();
        yesNo.Yes = Label(Rect("Yes", yesNo.gameObject, 0, 20).gameObject, "Yes");
        yesNo.No = Label(Rect("No", yesNo.gameObject, 0, -20).gameObject, "No");
        yesNo.SelectedColor = new Color(1, .8f, 0);
        yesNo.DesselectedColor = Color.white;
        yesNo.Bullet1 = Rect("Bullet1", yesNo.gameObject, -20, 20);
        yesNo.Bullet2 = Rect("Bullet2", yesNo.gameObject, -20, -20);
        box.SetActive(false);

        var game = Node("GameManager").AddComponent<GameManager>();
        game.manager = dialogs;
        game.waveManager = waves;
        game.pm = people;
        game.NextDialog = Event("NextDialog");
        var response = new UnityEvent();
        response.AddListener(game.StartDialog);
        game.gameObject.AddComponent<EventListener>().eventAndResponses.Add(new EventAndResponse { gameEvent = game.NextDialog, response = response });
        game.HistoryWaves = new[] { MakeWave(zombie, 3, 2, 4, 0, 0, true), MakeWave(zombie, 5, 1.5f, 3.5f, .3f, .1f, false) };
        foreach (var wave in game.HistoryWaves) wave.OnEnd = game.NextDialog;
        game.ProceduralBaseWave = MakeWave(zombie, 5, 2, 4, .2f, .05f, false);
        game.HistoryDialogs = new[]
        {
            Say((ana, "They are coming down the road. Board the windows!"), (bruno, "Two of us against all of them?"), (ana, "Shoot anything that reaches a window.")),
            Say((bruno, "That was close. More are coming."), (ana, "Hold the lanes."))
        };
        foreach (var dialog in game.HistoryDialogs) dialog.onYesAnswer.AddListener(game.EnableWave);
        game.RandomEncounters = new List<Dialog>();
        foreach (var (name, mode, color) in new[] { ("Carla", ShootType.Sniper, new Color(.4f, .8f, .4f)), ("Diego", ShootType.Ak, new Color(.8f, .6f, .2f)), ("Eva", ShootType.Heavy, new Color(.6f, .3f, .8f)), ("Fabio", ShootType.Pistol, new Color(.5f, .5f, .5f)) })
        {
            var stranger = Survivor(name, mode, color, bulletObject);
            var encounter = Say((stranger, "Someone is knocking. \"Let me in, I can shoot!\""), (ana, "Take " + name + " in?"));
            encounter.onYesAnswer.AddListener(() => people.AddToParty(stranger));
            encounter.onYesAnswer.AddListener(game.EnableWave);
            game.RandomEncounters.Add(encounter);
        }
        game.PartyFullEncounter = Say((ana, "More people knock, but the house is full."));
        game.PartyFullEncounter.onYesAnswer.AddListener(game.EnableWave);
        game.ProtagonistDiedDialog = Say((ana, "They got me..."));
        game.ProtagonistDiedDialog.onYesAnswer.AddListener(game.GameOver);
    }

    static Lane MakeLane(Transform holder, float y)
    {
        var lane = Node("Lane", holder, 0, y).AddComponent<Lane>();
        lane.RaycastLayer = 1 << ZombieLayer;
        lane.SpawnArea = Box(Node("SpawnArea", lane.transform, 9, 0), 1.5f, 1.5f, true);
        lane.RaycastOrigin = Node("RaycastOrigin", lane.transform, -2.5f, 0).transform;
        lane.RaycastBox = Box(Node("RaycastBox", lane.transform, 1.5f, 0), 1, 2, true);
        var window = Node("Window", lane.transform, -3, 0).AddComponent<Window>();
        window.MaxHp = 4;
        window.Sprites = Enumerable.Range(0, window.MaxHp + 1).Select(hp => Art("window " + hp)).ToArray();
        window.HUDSprite = window.gameObject.AddComponent<SpriteRenderer>();
        window.WindowColliderObject = Node("Janela", window.transform);
        window.WindowColliderObject.tag = "Janela";
        Box(window.WindowColliderObject, .4f, 2, false);
        Box(window.WindowColliderObject, 1.6f, 2.4f, true);
        window.ZombieTarget = Node("ZombieTarget", window.transform, -1.5f, 0).transform;
        var bar = Rect("WindowsCanvas", window.gameObject, 0, 1.4f).gameObject.AddComponent<WindowsCanvas>();
        bar.ReferencedWindow = window;
        bar.ImageToFill = bar.gameObject.AddComponent<Image>();
        lane.JanelaDaLinha = window;
        return lane;
    }

    /// <summary>A survivor's data and person prefab: Person, FireArm with its shooters and sounds, and the bullet.</summary>
    static PersonData Survivor(string name, ShootType mode, Color color, GameObject bullet)
    {
        var data = ScriptableObject.CreateInstance<PersonData>();
        data.nome = name;
        data.FireArmMode = mode;
        data.RepresentationColor = color;
        data.MaxHp = 1;
        data.PortraitSprite = Art(name + " portrait");
        data.Animator = new RuntimeAnimatorController { name = name };
        data.BulletPrefab = bullet;
        var body = Node(name);
        body.AddComponent<SpriteRenderer>().sprite = Art(name);
        body.AddComponent<AudioSource>();
        var person = body.AddComponent<Person>();
        person.Collider = body.AddComponent<CircleCollider2D>();
        person.Collider.isTrigger = true;
        person.Collider.radius = .4f;
        person.CircleRenderer = Node("Circle", body.transform).AddComponent<SpriteRenderer>();
        Node("Sprite", body.transform).AddComponent<Animator>();
        var arm = body.AddComponent<FireArm>();
        arm.person = person;
        arm.bullet = bullet;
        arm.sounds = new[] { "sniper", "shotgun", "ak", "heavy", "pistol" }.Select(s => new AudioClip { name = s }).ToArray();
        int barrels = mode == ShootType.Shotgun ? 3 : 1;
        arm.shooters = Enumerable.Range(0, barrels).Select(i => Node("Shooter", body.transform, .5f, (i - (barrels - 1) / 2f) * .2f).transform).ToArray();
        data.PersonPrefab = Engine.Prefab(body);
        return data;
    }

    static Wave MakeWave(GameObject zombie, int zombies, float rateMin, float rateMax, float doubles, float triples, bool atStart)
    {
        var wave = ScriptableObject.CreateInstance<Wave>();
        wave.Prefab = zombie;
        wave.NumberOfZombiesToEnd = zombies;
        wave.SpawnRateMin = rateMin;
        wave.SpawnRateMax = rateMax;
        wave.DoubleSpawnProbability = doubles;
        wave.TriplesSpawnProbability = triples;
        wave.SpawnAtStart = atStart;
        return wave;
    }

    static Dialog Say(params (PersonData who, string text)[] lines)
    {
        var dialog = ScriptableObject.CreateInstance<Dialog>();
        dialog.Sentences = lines.Select(l => new Sentence { Person = l.who, Text = l.text }).ToArray();
        dialog.onYesAnswer = new Dialog.AnwserEvent();
        dialog.onNoAnswer = new Dialog.AnwserEvent();
        return dialog;
    }

    static GameEvent Event(string name)
    {
        var e = ScriptableObject.CreateInstance<GameEvent>();
        e.name = name;
        return e;
    }

    static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0, params Type[] types)
    {
        var go = new GameObject(name, types);
        if (parent != null) go.transform.SetParent(parent);
        go.transform.localPosition = new Vector3(x, y);
        return go;
    }

    static RectTransform Rect(string name, GameObject parent, float x, float y) =>
        (RectTransform)Node(name, parent.transform, x, y, typeof(RectTransform)).transform;

    static Image Picture(GameObject parent, string name)
    {
        var image = Rect(name, parent, 0, 0).gameObject.AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    static TextMeshProUGUI Label(GameObject go, string text)
    {
        var label = go.AddComponent<TextMeshProUGUI>();
        label.text = text;
        return label;
    }

    static BoxCollider2D Box(GameObject go, float width, float height, bool trigger)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    /// <summary>Blank placeholder art.</summary>
    static Sprite Art(string name) => new Sprite { name = name };
}
