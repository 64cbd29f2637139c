// The game's scenes, built in code as the Unity scene files would hold them: only the objects and
// fields that the scripts look up or use, with the buttons wired as their onClick lists would be.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Each builder creates plain GameObjects through the small helpers at the end of this class.
/// Fields are set directly where they are public and through Set where they are not.
/// </summary>
public static class Scenes
{
    /// <summary>
    /// Each id serves at once as a scene name, as a Maps file name and as both the ids and the
    /// names given to LevelChanger.
    /// </summary>
    public static readonly string[] Levels = { "Park", "Beach", "Club", "Roof", "Garden", "Disco", "Pool", "Space" };

    /// <summary>
    /// This holds the factory created by the last Wheel build, and it is replaced on each rebuild.
    /// </summary>
    public static MaterialFactory WheelMaterials { get; private set; }

    // Scene 0 is the menu; each level's scene is named by its id.
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        // A foreach variable is fresh on each pass, so each lambda builds its own level rather
        // than the last one.
        foreach (string id in Levels) Engine.AddScene(id, () => Level(id));
        Engine.AddScene("Wheel", Wheel);
    }

    static void Menu()
    {
        ExitOnEscape();
        var changer = Add<LevelChanger>("LevelChanger");
        changer.levelIds = Levels;
        changer.levelNames = Levels;
        // Every level starts out locked here, with one flag per entry of Levels.
        changer.unlockedIds = new bool[Levels.Length];
        changer.nameLabel = Label("LevelName").gameObject;
        changer.levelPrice = Label("LevelPrice");
        changer.unlockButton = Button("Unlock", null, "unlock", changer.unlockCurrentLevel).gameObject;
        changer.startButton = Button("Start", null, "start", changer.pickLevel);
        Button("Next", null, null, changer.next);
        Button("Prev", null, null, changer.prev);
        changer.popup_UnlockError = Panel("UnlockError", true);
        Label("UnlockErrorText", changer.popup_UnlockError, "not_enough");
        changer.here = Add<Transform>("Here");
        changer.there = Add<Transform>("There");
        // The selection objects are all placed at There, ten units below Here.
        changer.there.position = new Vector3(0, -10, 0);
        changer.effectPlace = Add<Transform>("EffectPlace");
        changer.selectObjects = new GameObject[Levels.Length];
        for (int i = 0; i < Levels.Length; i++) {
            changer.selectObjects[i] = new GameObject("Select" + Levels[i]);
            changer.selectObjects[i].transform.position = changer.there.position;
        }
        // This is a template taken out of the scene, so its Effect script never runs there.
        changer.effectPrefab = EffectPrefab();

        var canvas = Add<RectTransform>("Canvas");
        canvas.sizeDelta = new Vector2(720, 1280);
        var buttons = canvas.gameObject.AddComponent<ButtonsManager>();
        buttons.superCanvas = canvas.gameObject;
        buttons.levelManager = changer.gameObject;
        // Both templates leave the scene together with their child Text, so Click and Show never
        // find them.
        buttons.lockedButtonPrefab = Engine.Prefab(Button("LockedLevel", null, null).gameObject);
        buttons.unlockedButtonPrefab = Engine.Prefab(Button("UnlockedLevel", null, null).gameObject);
        changer.buttonsManager = buttons;

        Label("FunPoints").gameObject.AddComponent<ScoreTextUpdater>();
        Button("Reset", null, "reset", changer.resetProgress);
        Button("Cheat", null, null, changer.cheat);
        var language = Add<LanguageChanger>("LanguageChanger");
        language.levelManager = changer;
        // These buttons have no text id, so their labels simply show "en" and "ru".
        Button("en", null, null, () => language.changeLanguage("en"));
        Button("ru", null, null, () => language.changeLanguage("ru"));

        var machine = Add<PartyMachine>("PartyMachine");
        machine.popup = Panel("MachinePopup", true);
        machine.name = Label("GirlName", machine.popup);
        machine.ava = Add<Image>("GirlPicture", machine.popup);
        machine.Mava = new Sprite { name = "magnet" };
        machine.Sava = new Sprite { name = "summoner" };
        machine.Cava = new Sprite { name = "caller" };
        machine.Mcolor = new Color(0.3f, 0.5f, 1f);
        machine.Scolor = new Color(0.7f, 0.3f, 1f);
        machine.Ccolor = new Color(1f, 0.6f, 0.2f);
        var counts = Add<PartymatesCountUpdater>("PartymatesCount", machine.popup);
        counts.magnetsText = Label("Magnets", machine.popup);
        counts.summonerText = Label("Summoners", machine.popup);
        counts.callerText = Label("Callers", machine.popup);
        for (int girl = 1; girl <= 3; girl++) {
            // A for-loop variable is shared by all passes, so without this copy every lambda would
            // see the final value 4 instead of 1, 2 or 3.
            int id = girl;
            // Listeners run in the order given, so the roll happens before the counts are
            // refreshed.
            Button("Girl" + girl, null, null, () => machine.rollAndCheckPrice(id), counts.update);
        }

        Label("Title", null, "title");
        Label("MachineTitle", null, "party_machine");
        Label("Language", null, "ISOCode");
        Add<FPSDisplay>("FPS");
        var light = Add<GlobalLight>("GlobalLight");
        light.gameObject.AddComponent<Light>();
        light.colorA = new Color(0.9f, 0.3f, 0.6f);
        light.colorB = new Color(0.3f, 0.4f, 0.9f);
    }

    // The floor comes from Maps/ID.txt: one line a row, the top row first, '#' a wall.
    static void Level(string id)
    {
        // The map is read from the Maps folder beside the executable. A missing file throws out of
        // LoadScene before any object of the level exists.
        string map = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Maps", id + ".txt"));
        // Empty entries are removed, so blank lines and a trailing newline add no rows.
        string[] rows = map.Split('\n', StringSplitOptions.RemoveEmptyEntries);
        ExitOnEscape();

        var state = Add<State>("Snake");
        state.speed = 3;
        state.startDirection = InputStacking.Direction.UP;
        // The TextMesh is added after the template leaves the scene and still belongs to it, since
        // Prefab returns the same object.
        GameObject floatingText = Engine.Prefab(Add<FloatingText>("FloatingText").gameObject);
        floatingText.AddComponent<TextMesh>();
        state.girlPrefab = Dancer("Girl", new Color(1f, 0.4f, 0.7f), floatingText).gameObject;
        // The head starts at (2, 2) and the tail one cell below it at (2, 1), both facing UP.
        state.head = state.createSnakeElement(2, 2, state.startDirection);
        state.tail = state.createSnakeElement(2, 1, state.startDirection);

        var floor = Add<PartyFloor>("PartyFloor");
        var cell = Add<FloorCell>("Cell");
        cell.gameObject.AddComponent<ToLightUp>();
        cell.gameObject.AddComponent<SpriteRenderer>();
        // Private serialized fields go through reflection as name/value pairs. The width is the
        // length of the first row, and height is set directly on the next line.
        Set(floor, "map", new TextAsset(map), "width", rows[0].Length, "cellPrefab", Engine.Prefab(cell.gameObject),
            "snakeState", state, "worldCamera", Add<Camera>("Camera").gameObject, "floorGammaA", 0.55f, "floorGammaB", 0.95f);
        floor.height = rows.Length;

        var headLight = Add<HeadLight>("HeadLight");
        headLight.gameObject.AddComponent<Light>().intensity = 2;
        Add<Follow>("Spot").toFollow = headLight.gameObject;

        // The object named Spawner carries both the music source and the Spawner script. The music
        // is already playing before any script starts.
        var music = Add<AudioSource>("Spawner");
        music.Play();
        var spawner = music.gameObject.AddComponent<Spawner>();
        spawner.effectPrefab = EffectPrefab();
        spawner.commonLootPrefab = Dancer("Dancer", new Color(0.4f, 0.9f, 1f), floatingText).gameObject;
        SnakeElement magnet = Dancer("Magnet", new Color(0.3f, 0.5f, 1f), floatingText);
        // These trait values are what Program.Floor reads to mark M, S and C on the floor.
        magnet.magnetTime = 8;
        spawner.magnetLootPrefab = magnet.gameObject;
        SnakeElement summoner = Dancer("Summoner", new Color(0.7f, 0.3f, 1f), floatingText);
        summoner.summonCount = 3;
        spawner.summonerLootPrefab = summoner.gameObject;
        SnakeElement caller = Dancer("Caller", new Color(1f, 0.6f, 0.2f), floatingText);
        caller.callRate = 3;
        spawner.callerLootPrefab = caller.gameObject;

        var move = Add<MoveSnake>("Level");
        move.gameObject.AddComponent<AudioSource>();
        var adv = move.gameObject.AddComponent<AdvShower>();
        adv.level = move.gameObject;
        adv.music = music;
        move.spawner = spawner;
        move.snakeColor = new Color(1f, 0.5f, 0.8f);
        Add<InputStacking>("InputStack").moveSnake = move;

        var lose = Panel("LosePanel", false);
        Label("LoseText", lose, "you_lost");
        // The listeners run in this order: clean the floor, restart the line, the spawner and the
        // music, then hide the panel.
        Button("Restart", lose, "restart", floor.cleanUp, state.restart, spawner.restart, music.Play, () => lose.SetActive(false));
        Button("Menu", lose, "menu", lose.AddComponent<MenuChanger>().goLevelPickingMenu);
        // With ads, Watch calls showRewardedForRespawn. The panel built on the next line, for no
        // ads, calls respawn directly.
        Set(move, "respawnPanel", RespawnPanel("RespawnPanel", "Watch", adv.showRewardedForRespawn, move),
            "loosePanel", lose, "eatEffectPrefab", spawner.effectPrefab);
        move.noAdsrespawnPanel = RespawnPanel("NoAdsPanel", "Respawn", adv.respawn, move);

        var tutorial = Add<TutorialStarter>("TutorialStarter");
        tutorial.snakeState = state;
        tutorial.tutorialObject = Panel("Tutorial", false);
        Label("TutorialText", tutorial.tutorialObject, "tutorial");
        // Play restarts the line before hiding the tutorial.
        Button("Play", tutorial.tutorialObject, "play", state.restart, () => tutorial.tutorialObject.SetActive(false));

        Label("Score").gameObject.AddComponent<ScoreLableUpdate>();
        Label("ScorePerSec").gameObject.AddComponent<ScorePerSecUpdater>();
        Label("Length").gameObject.AddComponent<SnakeLengthUIUpdater>();
        var friends = Add<FriendsPanelUpdater>("FriendsPanel");
        friends.snakeState = state;
        friends.spawner = spawner;
        friends.magnetFriendsCur = Label("MagnetsComing", friends.gameObject);
        friends.magnetFriendsMax = Label("MagnetsBought", friends.gameObject);
        friends.summonerFriendsCur = Label("SummonersComing", friends.gameObject);
        friends.summonerFriendsMax = Label("SummonersBought", friends.gameObject);
        friends.callerFriendsCur = Label("CallersComing", friends.gameObject);
        friends.callerFriendsMax = Label("CallersBought", friends.gameObject);
        Add<FPSDisplay>("FPS");
    }

    // A dancer prefab, turned so that its local z is the floor's y.
    static SnakeElement Dancer(string name, Color color, GameObject floatingText)
    {
        var dancer = Add<SnakeElement>(name);
        // A rotation of -90 degrees about x turns local z onto the floor's y.
        dancer.transform.rotation = Quaternion.Euler(-90, 0, 0);
        dancer.score = 1;
        dancer.colorA = color;
        dancer.textPrefab = floatingText;
        dancer.gameObject.AddComponent<Animator>();
        // The template is removed from the scene, so only its copies ever run.
        Engine.Prefab(dancer.gameObject);
        return dancer;
    }

    // Offers a respawn for 2.8 s; the countdown's end clicks Cancel, which ends the line.
    static GameObject RespawnPanel(string name, string button, UnityAction respawn, MoveSnake move)
    {
        var panel = Panel(name, false);
        var countdown = panel.AddComponent<RespawnDownTime>();
        countdown.progressBar = Add<Image>("Countdown", panel);
        Label(name + "Text", panel, "respawn_question");
        // The text id is the button's name in lower case, for example "Watch" gives "watch".
        Button(button, panel, button.ToLowerInvariant(), respawn, () => panel.SetActive(false));
        // Cancel both ends the line through finalDie and hides the panel.
        countdown.cancelButton = Button("Cancel", panel, "cancel", move.finalDie, () => panel.SetActive(false));
        return panel;
    }

    // Sets serialized fields, private ones too, as the scene file would: name, value, name, value...
    static void Set(object target, params object[] fields)
    {
        for (int i = 0; i < fields.Length; i += 2) {
            // Fields are read in pairs. A name that matches no field makes GetField return null
            // and SetValue throw, and an odd count throws IndexOutOfRangeException.
            target.GetType().GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .SetValue(target, fields[i + 1]);
        }
    }

    // The wheel example: its motion amount goes to a material that a MaterialFactory makes.
    static void Wheel()
    {
        var wheel = Add<ExampleWheelController>("Wheel");
        wheel.gameObject.AddComponent<Rigidbody>();
        wheel.acceleration = 20;
        wheel.motionVectorRenderer = Add<Renderer>("WheelMesh", wheel.gameObject);
        WheelMaterials = new MaterialFactory();
        // The factory's material replaces the renderer's own default, so the wheel script and Show
        // both read this material.
        wheel.motionVectorRenderer.material = WheelMaterials.Get("Hidden/Wheel/MotionVectors");
    }

    static void ExitOnEscape()
    {
        var esc = Add<exitOnEsc>("ExitOnEsc");
        // The exit panel is closable, so Escape can close it again.
        esc.exitPanel = Panel("ExitPanel", true);
        Label("ExitQuestion", esc.exitPanel, "exit_question");
        var exiter = esc.exitPanel.AddComponent<AppExiter>();
        // The Yes button is wired to the AppExiter component on the panel.
        Button("Yes", esc.exitPanel, "yes", exiter.exitApp);
        Button("No", esc.exitPanel, "no", () => esc.exitPanel.SetActive(false));
    }

    static GameObject EffectPrefab()
    {
        var effect = Add<Effect>("Effect");
        // The effect is given a maximum lifetime of 1.
        effect.maxLifetime = 1;
        effect.gameObject.AddComponent<ParticleSystem>();
        return Engine.Prefab(effect.gameObject);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // A component the new object already has, such as its Transform, is returned instead of
        // adding a second one.
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A Text; with a text id, I18nTextTranslator fills it in the current language.
    static Text Label(string name, GameObject parent = null, string textId = null)
    {
        var text = Add<Text>(name, parent);
        // Without a text id no translator is added, and the text keeps whatever the caller sets.
        if (textId != null) text.gameObject.AddComponent<I18nTextTranslator>().TextId = textId;
        return text;
    }

    // A button with its click sound and a child "Text" that shows its name or the text of textId.
    static Button Button(string name, GameObject parent, string textId, params UnityAction[] onClick)
    {
        // The button sits on an object that has a RectTransform.
        var button = Add<RectTransform>(name, parent).gameObject.AddComponent<Button>();
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        button.gameObject.AddComponent<AudioSource>();
        button.gameObject.AddComponent<PlaySoundOnClick>();
        // The label starts as the button's name, and Program.Click matches either this text or the
        // object's name.
        Label("Text", button.gameObject, textId).text = name;
        return button;
    }

    // Hidden at first; a closable one is tagged for exitOnEsc and closes on Escape.
    static GameObject Panel(string name, bool closable)
    {
        var panel = new GameObject(name);
        // The panel starts inactive, so its buttons cannot be clicked until a script shows it.
        panel.SetActive(false);
        if (!closable) return panel;
        // The tag marks the panel for exitOnEsc, and CloseMeOnEsc closes it on Escape.
        panel.tag = "escClosable";
        panel.AddComponent<CloseMeOnEsc>();
        return panel;
    }
}
