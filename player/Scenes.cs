// The game's scenes, built in code as the Unity scene files would hold them: only the objects and
// fields that the scripts look up or use, with the buttons wired as their onClick lists would be.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

public static class Scenes
{
    public static readonly string[] Levels = { "Park", "Beach", "Club", "Roof", "Garden", "Disco", "Pool", "Space" };

    public static MaterialFactory WheelMaterials { get; private set; }

    // Scene 0 is the menu; each level's scene is named by its id.
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        foreach (string id in Levels) Engine.AddScene(id, () => Level(id));
    }

    static void Menu()
    {
        ExitOnEscape();
        var changer = Add<LevelChanger>("LevelChanger");
        changer.levelIds = Levels;
        changer.levelNames = Levels;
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
        changer.there.position = new Vector3(0, -10, 0);
        changer.effectPlace = Add<Transform>("EffectPlace");
        changer.selectObjects = new GameObject[Levels.Length];
        for (int i = 0; i < Levels.Length; i++) {
            changer.selectObjects[i] = new GameObject("Select" + Levels[i]);
            changer.selectObjects[i].transform.position = changer.there.position;
        }
        changer.effectPrefab = EffectPrefab();

        var canvas = Add<RectTransform>("Canvas");
        canvas.sizeDelta = new Vector2(720, 1280);
        var buttons = canvas.gameObject.AddComponent<ButtonsManager>();
        buttons.superCanvas = canvas.gameObject;
        buttons.levelManager = changer.gameObject;
        buttons.lockedButtonPrefab = Engine.Prefab(Button("LockedLevel", null, null).gameObject);
        buttons.unlockedButtonPrefab = Engine.Prefab(Button("UnlockedLevel", null, null).gameObject);
        changer.buttonsManager = buttons;

        Label("FunPoints").gameObject.AddComponent<ScoreTextUpdater>();
        Button("Reset", null, "reset", changer.resetProgress);
        Button("Cheat", null, null, changer.cheat);
        var language = Add<LanguageChanger>("LanguageChanger");
        language.levelManager = changer;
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
            int id = girl;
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

    static void Level(string id)
    {
    }

    static void ExitOnEscape()
    {
        var esc = Add<exitOnEsc>("ExitOnEsc");
        esc.exitPanel = Panel("ExitPanel", true);
        Label("ExitQuestion", esc.exitPanel, "exit_question");
        var exiter = esc.exitPanel.AddComponent<AppExiter>();
        Button("Yes", esc.exitPanel, "yes", exiter.exitApp);
        Button("No", esc.exitPanel, "no", () => esc.exitPanel.SetActive(false));
    }

    static GameObject EffectPrefab()
    {
        var effect = Add<Effect>("Effect");
        effect.maxLifetime = 1;
        effect.gameObject.AddComponent<ParticleSystem>();
        return Engine.Prefab(effect.gameObject);
    }

    static T Add<T>(string name, GameObject parent = null) where T : Component
    {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    // A Text; with a text id, I18nTextTranslator fills it in the current language.
    static Text Label(string name, GameObject parent = null, string textId = null)
    {
        var text = Add<Text>(name, parent);
        if (textId != null) text.gameObject.AddComponent<I18nTextTranslator>().TextId = textId;
        return text;
    }

    // A button with its click sound and a child "Text" that shows its name or the text of textId.
    static Button Button(string name, GameObject parent, string textId, params UnityAction[] onClick)
    {
        var button = Add<RectTransform>(name, parent).gameObject.AddComponent<Button>();
        foreach (UnityAction call in onClick) button.onClick.AddListener(call);
        button.gameObject.AddComponent<AudioSource>();
        button.gameObject.AddComponent<PlaySoundOnClick>();
        Label("Text", button.gameObject, textId).text = name;
        return button;
    }

    // Hidden at first; a closable one is tagged for exitOnEsc and closes on Escape.
    static GameObject Panel(string name, bool closable, GameObject parent = null)
    {
        var panel = new GameObject(name);
        if (parent != null) panel.transform.SetParent(parent.transform, false);
        panel.SetActive(false);
        if (!closable) return panel;
        panel.tag = "escClosable";
        panel.AddComponent<CloseMeOnEsc>();
        return panel;
    }
}
