using System;
using System.IO;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using static Speech.names;

/// <summary>
/// The game's scenes, built in code as the engine would load them: objects, components, fields set
/// as the Inspector would and events wired as a scene wires them. Art, sounds and fonts are blank
/// named placeholders.
/// </summary>
public static class Scenes
{
    private static Transform root;
    private static Transform speeches;
    private static Transform player;
    private static Transform ui;
    private static Animator cursor;
    private static Animator transitionIn;
    private static GameObject transitionOut;
    private static DialogueEffects effects;

    public static void Register()
    {
        Add("Title screen", Title);
        Add("Cryo", () => Wake<Openingscene>("Hallway", () => Talk(
            Line(TALOS, "Good morning. Your cryo sleep has ended."),
            Line(Campbell, "Can you hear me? Take it slow. The door opens when you are ready."),
            Line(TALOS, "Please proceed through the door."))));
        Add("Hallway", Hallway);
        Add("Room1", FirstRoom);
        Add("Room2", SecondRoom);
        Add("CryoAgain", () => Wake<CryoAgain>("Credits", () => Talk(
            Line(TALOS, "Welcome back. <b>Again.</b>", effects.CorruptText),
            Line(TALOS, "Sleep cycle restarting...", () => effects.SetTextSpeed(.02f)),
            Line(Campbell, "Wait, that is not right.", effects.NormalText))));
        Add("Credits", Credits);
    }

    /// <summary>
    /// Builds the scene under one inactive object and then activates it, so every field is set
    /// before Awake and OnEnable run.
    /// </summary>
    private static void Add(string name, Action build)
    {
        SceneManager.Register(name, () =>
        {
            Console.WriteLine("== scene " + name);
            var scene = new GameObject(name);
            scene.SetActive(false);
            root = scene.transform;
            speeches = Obj("Speeches", active: false).transform;
            build();
            scene.SetActive(true);
        });
    }

    private static GameObject Obj(string name, float x = 0, float y = 0, Transform parent = null, bool active = true, string sprite = null)
    {
        var go = parent != null && (parent == ui || parent is RectTransform) ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.parent = parent ?? root;
        go.transform.localPosition = new Vector3(x, y);
        go.SetActive(active);
        if (sprite != null)
        {
            go.AddComponent<SpriteRenderer>().sprite = new Sprite(sprite);
        }
        return go;
    }

    /// <summary>
    /// Adds a component and sets its fields, given as name and value pairs.
    /// </summary>
    private static T Add<T>(GameObject go, params object[] fields) where T : Component
    {
        var component = go.AddComponent<T>();
        for (var i = 0; i < fields.Length; i += 2)
        {
            var field = typeof(T).GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            field.SetValue(component, fields[i + 1]);
        }
        return component;
    }

    private static BoxCollider2D Box(GameObject go, float width, float height, bool trigger = true)
    {
        var box = go.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    private static AudioSource Sound(GameObject go, string clip, float length = 1)
    {
        var source = go.AddComponent<AudioSource>();
        source.clip = new AudioClip(clip, length);
        return source;
    }

    private static TMP_Text Text(GameObject go, string text, float width)
    {
        ((RectTransform)go.transform).sizeDelta = new Vector2(width, 1);
        var tmp = go.AddComponent<TMP_Text>();
        tmp.text = text;
        return tmp;
    }

    private static UnityEvent Event(UnityAction call = null)
    {
        var e = new UnityEvent();
        if (call != null)
        {
            e.AddListener(call);
        }
        return e;
    }

    private static Speech Talk(params Speech.Dialogue[] lines)
    {
        var speech = Obj("Speech", parent: speeches).AddComponent<Speech>();
        speech.conversation = lines;
        return speech;
    }

    private static Speech.Dialogue Line(Speech.names who, string text, UnityAction method = null, params Speech.choice[] choices)
    {
        return new Speech.Dialogue { name = who, maintext = text, Method = Event(method), choices = choices };
    }

    private static Speech.choice Choice(string option, Speech next, UnityAction action = null)
    {
        return new Speech.choice { option = option, speechpointer = next, action = Event(action) };
    }

    private static void Title()
    {
        var cover = Obj("Cover", sprite: "black");
        var open = Obj("open", active: false, sprite: "curtain opening");
        var close = Obj("close", active: false, sprite: "curtain closing");
        var phones = Obj("phones", active: false, sprite: "play with headphones");
        Add<OpeningScreen>(Obj("Title", sprite: "title"), "Cover", cover, "open", open, "close", close, "phones", phones, "Scene", "Cryo");
    }

    private static void Credits()
    {
        var cover = Obj("Cover", sprite: "black");
        var open = Obj("open", active: false, sprite: "curtain opening");
        var close = Obj("close", active: false, sprite: "curtain closing");
        ui = Obj("Card").transform;
        var text1 = Obj("text1", parent: ui);
        Text(text1, "Thank you for playing", 30);
        var text2 = Obj("text2", parent: ui, active: false);
        Text(text2, "The end", 30);
        Add<Credits>(Obj("Credits"), "open", open, "Cover", cover, "close", close, "text1", text1, "text2", text2);
    }

    /// <summary>
    /// What every game scene holds: input, sound, the player, the camera with the UI, the cursor,
    /// the dialogue box and the pause menu.
    /// </summary>
    private static void Game(float x, float y, bool ambienceOn)
    {
        var input = Obj("Input");
        Add<InputManager>(input).Asset = InputActionAsset.FromJson(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "Controls.inputactions")));
        var ambience = Sound(Obj("Ambience", parent: input.transform), "ship hum", 600);
        ambience.volume = ambienceOn ? 1 : 0;
        if (ambienceOn)
        {
            ambience.Play();
        }
        Add<SoundManger>(input, "ambience", ambience, "click", Sound(Obj("Click", parent: input.transform), "click"), "Down", new AudioClip("Down", .1f), "Up", new AudioClip("Up", .1f));

        var body = Obj("Player", x, y, sprite: "player");
        body.tag = "Player";
        player = body.transform;
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Animator>();
        Box(body, .75f, .5f, false);
        body.AddComponent<AudioSource>();
        Add<Footsteps>(body, "clips", new[] { new AudioClip("step 1", .2f), new AudioClip("step 2", .2f) });
        Add<PlayerMovement>(body, "StartDirection", new Vector2(0, -1));
        body.AddComponent<WalkAnimation>();

        var camera = Obj("Main Camera", x, y);
        Add<FollowPlayer>(camera, "Player", player);
        ui = Obj("UI", parent: camera.transform).transform;
        ui.gameObject.AddComponent<Canvas>();

        var pointer = Obj("Cursor", x, y, sprite: "arrow");
        pointer.tag = "Cursor";
        Box(pointer, .25f, .25f);
        cursor = pointer.AddComponent<Animator>();
        cursor.enabled = false;
        Add<CursorMove>(pointer, "Player", player, "mousecam", camera.AddComponent<Camera>());
        Add<ClickCursor>(pointer, "Player", player);
        Add<DefaultSprite>(pointer).DefaultIcon = pointer.GetComponent<SpriteRenderer>().sprite;

        var box = Obj("DialogueBox", 0, -7.5f, ui, false, "dialogue box");
        ((RectTransform)box.transform).sizeDelta = new Vector2(32, 8);
        Box(box, 32, 8);
        box.AddComponent<IconHide>();
        var namebox = Obj("Namebox", -12, 3, box.transform, sprite: "name box");
        var choices = Obj("Choices", 0, 2, ui, false);
        for (var i = 0; i < 2; i++)
        {
            var button = Obj("Option " + (i + 1), i * 16 - 8, 0, choices.transform, sprite: "button");
            ((RectTransform)button.transform).sizeDelta = new Vector2(14, 3);
            Box(button, 14, 3);
            Add<ButtonPress>(button, "text", Text(Obj("Label", parent: button.transform), "", 12).transform);
        }
        var manager = Obj("Dialogue");
        Sound(manager, "blip", .05f);
        Add<DialogueManager>(manager, "Namebox", namebox.transform, "DialogueBox", box, "Arrow", Obj("Arrow", 15, -3, box.transform, false, "arrow down"),
            "Dialoguetext", Text(Obj("Text", parent: box.transform), "", 30), "Nametext", Text(Obj("Name", parent: namebox.transform), "", 12),
            "ChoicesParent", choices, "DitherUnder", Obj("DitherUnder", parent: ui, active: false, sprite: "dither"));
        effects = Add<DialogueEffects>(manager, "CorruptFont", new TMP_FontAsset("corrupt"), "NormalFont", new TMP_FontAsset("pixel"));

        transitionIn = Obj("In", parent: ui, sprite: "fade in").AddComponent<Animator>();
        transitionIn.enabled = false;
        transitionOut = Obj("Out", parent: ui, active: false, sprite: "fade out");
        Add<PauseGame>(Obj("Pause"), "Pause", Obj("PauseMenu", parent: ui, active: false, sprite: "pause menu"), "Dither", Obj("Dither", parent: ui, active: false, sprite: "dither"),
            "PauseButton", Obj("PauseButton", 18, 10, ui, sprite: "pause button"), "Out", transitionOut);
    }

    /// <summary>
    /// A door in a wall, with its solid frame as parent, and the way out behind it.
    /// </summary>
    private static Door Door(float x, float y, string next)
    {
        Box(Obj("Wall", x - 11, y, sprite: "wall"), 20, 1, false);
        Box(Obj("Wall", x + 11, y, sprite: "wall"), 20, 1, false);
        var frame = Obj("Door frame", x, y, sprite: "door");
        frame.AddComponent<Animator>().enabled = false;
        Box(frame, 2, 1, false);
        var go = Obj("Door", parent: frame.transform);
        Box(go, 2, 2);
        go.AddComponent<AudioSource>();
        Add<DistanceSprite>(go, "FarIcon", new Sprite("look icon"), "Player", player, "SwapDistance", 3f).icon = new Sprite("door icon");
        var exit = Obj("Exit", x, y + 2);
        Box(exit, 2, 1);
        Add<MoveScenes>(exit, "Out", transitionOut, "Scene", next);
        return Add<Door>(go, "open", new AudioClip("door open", .5f), "close", new AudioClip("door close", .5f));
    }

    /// <summary>
    /// Openingscene and CryoAgain: the player wakes in the cryo room, beside the pod.
    /// </summary>
    private static void Wake<T>(string next, Func<Speech> dialogue) where T : MonoBehaviour
    {
        Game(0, 0, false);
        var door = Door(0, 5, next);
        var light = Obj("Pod light", -4, 2, sprite: "blue light");
        var pod = Obj("Cryo pod", -4, 0, sprite: "cryo pod");
        Box(pod, 2, 3);
        Add<CursorSprite>(pod).icon = new Sprite("talk icon");
        Add<DialogueClick>(pod, "InteractDistance", 3f, "farDialogue", Talk(Line(nothing, "A cryo pod, over there.")),
            "dialogue", Talk(Line(nothing, "Your cryo pod. Its light still glows.", null,
                Choice("Look closer", Talk(Line(nothing, "The glass is still cold."))),
                Choice("Switch it off", null, Add<DeactivateObject>(light).Deactivate))));
        var scene = Obj("Cryo room");
        Sound(scene, "pod hiss", 3);
        Add<T>(scene, "In", transitionIn, "dialogue", dialogue(), "door", door);
    }

    /// <summary>
    /// The corridor loops until the first dialogue has ended; then the way to Room1 is free.
    /// </summary>
    private static void Hallway()
    {
        Game(0, 0, true);
        Box(Obj("Wall", 8, 2, sprite: "wall"), 20, 1, false);
        Box(Obj("Wall", 8, -2, sprite: "wall"), 20, 1, false);
        var sector = Obj("Sector", 2, 1.5f, ui);
        Text(sector, "", 8);
        Add<Sectornumber>(sector, "delay", 2f);
        var loop = Obj("Loop");
        var move = Obj("Loop trigger", 10, 0, loop.transform);
        Box(move, 1, 3);
        var back = Obj("Back", 12, 0, active: false, sprite: "corridor end");
        Add<DelayDialogue>(back, "Dialogue", Talk(Line(Campbell, "Haven't you been here before?")), "Delay", 1f);
        var boxes = Obj("Boxes", 6, 1, loop.transform, sprite: "boxes");
        boxes.AddComponent<PixelSnapScript>();
        Add<Hallwaymove>(move, "Player", player, "boxes", boxes, "boxes1", Obj("Boxes", 7, -1, loop.transform, sprite: "boxes"), "move", -8f, "back", back);
        var talk = Obj("Hallway talk", 4, 0);
        Box(talk, 1, 3);
        Add<Hallway1>(talk, "loop", loop, "dialogue", Talk(Line(TALOS, "The corridor ahead is under maintenance.")),
            "dialogue2", Talk(Line(TALOS, "Please keep walking.", effects.AutoSkipLine)));
        Box(Obj("Mute", 13, 0), 1, 3).gameObject.AddComponent<Mutecollide>();
        var exit = Obj("Exit", 15, 0);
        Box(exit, 1, 3);
        Add<MoveScenes>(exit, "Out", transitionOut, "Scene", "Room1");
    }

    private static void FirstRoom()
    {
        Game(0, -3, true);
        var door = Door(0, 5, "Room2");
        CodeGame(4, -3, Talk(Line(TALOS, "A terminal. It hums.")));
        Add<Room1>(Obj("Room"), "door", door, "Startdialogue", Talk(Line(TALOS, "Please repair the terminal on your right.")),
            "codedialogue", Talk(Line(TALOS, "Click the corrupted code as it passes.")),
            "finishialogue", Talk(Line(Campbell, "Well done. The door is open.")));
    }

    private static void SecondRoom()
    {
        Game(0, -3, true);
        var door = Door(0, 5, "CryoAgain");
        var block = Obj("Block", 0, 3.5f, sprite: "crates");
        Box(block, 2, 1, false);
        CodeGame(-4, -3, Talk(Line(TALOS, "The left terminal.")));
        CodeGame(4, -3, Talk(Line(TALOS, "The right terminal.")));
        Add<Room2>(Obj("Room"), "dialogue", Talk(Line(TALOS, "Two terminals need repair.")),
            "dialogue2", Talk(Line(Campbell, "Both done. I moved the crates.")), "door", door, "block", block);
    }

    /// <summary>
    /// A terminal and its code game: two strip pairs scroll across the screen, three of the four
    /// strips carry a corrupt fragment, and one fragment has its own speech.
    /// </summary>
    private static void CodeGame(float x, float y, Speech far)
    {
        var terminal = Obj("Terminal", x, y, sprite: "terminal");
        Box(terminal, 2, 2);
        var music = Sound(terminal, "code music", 30);
        var screen = Obj("GameScreen", parent: ui, active: false, sprite: "code screen");
        screen.AddComponent<Canvas>();
        var transitionIn = Obj("TransitionIn", parent: ui, active: false, sprite: "fade in");
        var transitionOut = Obj("TransitionOut", parent: ui, active: false, sprite: "fade out");
        var view = Obj("View", parent: screen.transform);
        for (var row = 0; row < 2; row++)
        {
            var strips = new ScrollGame[2];
            for (var i = 0; i < 2; i++)
            {
                var strip = Obj("Strip", 0, row * 4 - 2, view.transform, sprite: "code");
                GameObject corrupt = null;
                if (row + i < 2)
                {
                    corrupt = Obj("Corrupt", parent: strip.transform, active: false, sprite: "corrupt code");
                    Box(corrupt, 2, 1);
                    corrupt.AddComponent<Animator>().enabled = false;
                    Add<CursorSprite>(corrupt).icon = new Sprite("fix icon");
                    corrupt.AddComponent<CorruptClick>();
                    if (row + i == 0)
                    {
                        corrupt.AddComponent<Speech>().conversation = new[] { Line(TALOS, "One down.") };
                    }
                }
                strips[i] = Add<ScrollGame>(strip, "decide", i == 0, "corrupt", corrupt);
            }
            strips[0].pair = strips[1];
        }
        var scrollbar = Obj("Scrollbar", 18, 0, screen.transform, sprite: "scrollbar");
        Add<Scroll>(scrollbar, "view", view.transform, "scroll", scrollbar.AddComponent<Slider>());
        var manager = Add<CodeGameManager>(screen, "requiredScore", 3, "corruptsource", Sound(screen, "corrupt"), "Completed", Event(), "LastOne", Event(),
            "TransitionIn", transitionIn, "TransitionOut", transitionOut, "source", music);
        manager.Completed.AddListener(manager.FinishGame);
        var last = Talk(Line(TALOS, "Only one left."));
        manager.LastOne.AddListener(() => effects.StartNewDialogue(last));
        Add<StartCodeGame>(terminal, "GameScreen", screen, "TransitionIn", transitionIn, "TransitionOut", transitionOut, "cursor", cursor, "text", far, "InteractDistance", 3f);
    }
}
