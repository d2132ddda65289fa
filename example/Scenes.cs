/*
 * Builds the game's scenes in code and plays the host's side of them. Register hands the Menu and
 * Game builders to Engine in that order, so build index 0 is the menu and 1 the game. Each builder
 * creates named objects with Make and points the scripts' public fields at other objects, texts
 * and clips. Popup builds the hit popup on demand. Host turns seconds, drags, clicks and contacts
 * into Engine frames and calls, and finds objects by the names given here, which Program and the
 * tests look up.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's two scenes, built in code as the editor would lay them out: each script on its
/// object, with its public fields set. Art is a blank placeholder.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        // The order fixes the build indexes that LoadScene(0) in Program and LoadByIndex(1) below
        // depend on.
        Engine.AddScene("Menu", Menu);
        Engine.AddScene("Game", Game);
    }

    static void Menu()
    {
        GameObject music = new GameObject("Music");
        music.AddComponent<MusicManager>().source2 = music.AddComponent<AudioSource>();

        GameObject menu = new GameObject("MenuManager");
        menu.AddComponent<AudioSource>();
        MenuManagerScript manager = menu.AddComponent<MenuManagerScript>();
        manager.SoundOn = Make<Button>("SoundOnButton");
        manager.SoundOff = Make<Button>("SoundOffButton");
        manager.MusicOn = Make<Button>("MusicOnButton");
        manager.MusicOff = Make<Button>("MusicOffButton");
        manager.SoundOn1 = new GameObject("SoundOnIcon");
        manager.SoundOff1 = new GameObject("SoundOffIcon");
        manager.MusicOn1 = new GameObject("MusicOnIcon");
        manager.MusicOff1 = new GameObject("MusicOffIcon");
        manager.HighScoreText = Make<Text>("HighScoreText");
        manager.HighScoreText2 = Make<Text>("HighScoreText2");

        SceneFaderScript fader = Make<SceneFaderScript>("Fader");
        fader.fadeOutUIImage = fader.gameObject.AddComponent<Image>();
        // The fader starts clear. SceneFaderScript moves alpha by fadeSpeed × deltaTime each
        // frame, so at 2 and 1/60 s a frame it gains about 0.033 and needs some 30 frames to go
        // from 0 to 1.
        fader.fadeOutUIImage.color = new Color(0, 0, 0, 0);
        fader.fadeSpeed = 2;

        Button play = Make<Button>("PlayButton");
        LoadOnClick loader = play.gameObject.AddComponent<LoadOnClick>();
        play.onClick.AddListener(() => loader.LoadByIndex(1));

        Make<MenuDance>("Dancer").DanceSpeed = 40;
        Make<Text>("TapText").gameObject.AddComponent<BlinkingTextScript>();
        AddCamera();
    }

    static void Game()
    {
        AddCamera();
        HandScript player = Make<HandScript>("Hand");
        GameObject hand = player.gameObject;
        hand.tag = "Player";
        hand.AddComponent<BoxCollider>();
        hand.AddComponent<AudioSource>();

        ControllerTouch arm = Make<ControllerTouch>("Arm");
        arm.gameObject.AddComponent<AudioSource>();
        arm.Hand = hand;
        arm.SwingSound1 = Clip("Swing1");
        arm.SwingSound2 = Clip("Swing2");
        arm.SwingSound3 = Clip("Swing3");

        GameObject deadScreen = new GameObject("DeadScreen");
        // Built inactive, so GameObject.Find skips it, the load wakes only active new objects, and
        // Engine runs none of its scripts until it is activated.
        deadScreen.SetActive(false);
        deadScreen.AddComponent<LoadOnClick2>().Button1 = deadScreen.AddComponent<Button>();

        player.Arm = arm.gameObject;
        player.Spawner = new GameObject("Spawner");
        player.DeadScreen = deadScreen;
        player.ScoreText = Make<Text>("ScoreText");
        player.FinalScoreText = Make<Text>("FinalScoreText");
        player.FinalScoreText2 = Make<Text>("FinalScoreText2");
        // The menu has objects with these same names; only one scene exists at a time, because a
        // load removes every object not marked persistent.
        player.HighScoreText = Make<Text>("HighScoreText");
        player.HighScoreText2 = Make<Text>("HighScoreText2");
        player.MultiplierText = Make<Text>("MultiplierText");
        player.ClapSound1 = Clip("Clap1");
        player.ClapSound2 = Clip("Clap2");
        player.ClapSound3 = Clip("Clap3");
        player.FailSound = Clip("Fail");
        player.CoolFill = Make<Image>("CoolFill");

        GameObject otherHand = Make<HandWiggle>("OtherHand").gameObject;
        otherHand.tag = "OtherHand";
        otherHand.AddComponent<BoxCollider>();
        Make<BoxCollider>("Perfect").gameObject.tag = "OtherPerfect";
        Make<BoxCollider>("Ground").gameObject.tag = "Ground";
        Make<Text>("HintText").gameObject.AddComponent<FadeInOut>();
    }

    /// <summary>
    /// The hit popup, which a scene object makes where the hands clap.
    /// </summary>
    public static GameObject Popup()
    {
        // Made outside a scene load, so its scripts get Awake and Start from the next
        // Engine.Frame, not at once.
        ExplosionText popup = Make<ExplosionText>("Popup");
        popup.HitMessage = popup.gameObject.AddComponent<Text>();
        popup.gameObject.AddComponent<ExplosionDestroy>();
        return popup.gameObject;
    }

    static void AddCamera()
    {
        Make<Camera>("Main Camera").gameObject.AddComponent<ControllingCameraAspectScript>();
    }

    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// new GameObject registers itself with Engine and gets its Transform. The added component is
    /// returned, and its gameObject reaches the new object.
    /// </summary>
    static T Make<T>(string name) where T : Component, new() => new GameObject(name).AddComponent<T>();
}

/// <summary>
/// What the player does, as the engine's host passes it on: time, drags and clicks.
/// </summary>
public static class Host
{
    public const float FrameTime = 1 / 60f;

    public static void Run(float seconds)
    {
        // The frame count is seconds ÷ FrameTime, rounded: Run(0.5f) is 30 frames, Run(0.1f) is 6
        // and Run(1) is 60.
        for (int frame = 0; frame < System.Math.Round(seconds / FrameTime); frame++) Engine.Frame(FrameTime);
    }

    // Presses Fire1, drags down by the given pixels (up where negative) over ten frames, releases.
    public static void Drag(float pixels)
    {
        // A press or release is seen only in the frame after it is queued, so the first frame
        // reports Fire1 down at y 700 and the last reports it up. For 200 pixels, y falls by 20 a
        // frame to 500, making twelve frames in all.
        Input.mousePosition = new Vector3(375, 700, 0);
        Input.Press("Fire1");
        Engine.Frame(FrameTime);
        for (int step = 1; step <= 10; step++)
        {
            Input.mousePosition = new Vector3(375, 700 - pixels * step / 10, 0);
            Engine.Frame(FrameTime);
        }
        Input.Release("Fire1");
        Engine.Frame(FrameTime);
    }

    /// <summary>
    /// Runs the listeners at once, with no frame. A missing or inactive button makes Find return
    /// null, and this line then throws.
    /// </summary>
    public static void Click(string buttonName) => GameObject.Find(buttonName).GetComponent<Button>().onClick.Invoke();

    // The player's hand meets the named object.
    public static void Touch(string other) => Engine.Contact(Find<BoxCollider>("Hand"), Find<BoxCollider>(other));

    public static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
}
