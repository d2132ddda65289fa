/*
 * Plays the scenes that Scenes builds through Engine and Host, and checks objects found by name
 * along with PlayerPrefs, Time and AudioListener. All of that is static state, so tests run one at
 * a time. The static constructor registers the scenes once. The instance constructor, run before
 * each test, removes the persistent music, resets MusicManager's static flag, clears PlayerPrefs
 * and restores the time scale, seed and screen size. Load builds a scene and lets its scripts
 * start, and helpers such as Clap, MouseArm and EndRound chain the frames, drags and contacts that
 * several tests share.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

// The engine is one global state, as the real one is.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the program afresh and plays through the scenes that the example builds.
/// </summary>
public class GameTests
{
    static GameTests() => Scenes.Register();

    public GameTests()
    {
        // The music object is marked persistent, so a scene load would keep it. Destroy only
        // queues it, and Frame(0) applies the removal without advancing time.
        GameObject music = GameObject.Find("Music");
        if (music != null) Object.Destroy(music);
        Engine.Frame(0);
        // GetField returns null if MusicManager loses this private static field, and SetValue then
        // throws. The flag outlives every object, so it is set back by hand.
        typeof(MusicManager).GetField("created", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, false);
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        UnityEngine.Random.InitState(1);
        (Screen.width, Screen.height) = (750, 1334);
    }

    // Builds the scene at the end of one frame; its scripts start in the next.
    static void Load(string scene)
    {
        // The first frame builds the scene at its end and wakes its active objects; the second
        // runs their Start and then a first Update.
        SceneManager.LoadScene(scene);
        Engine.Frame(Host.FrameTime);
        Engine.Frame(Host.FrameTime);
    }

    // An angle in degrees as -180 to 180.
    static float Signed(float degrees) => degrees > 180 ? degrees - 360 : degrees;

    static HandScript Player => Host.Find<HandScript>("Hand");
    static ControllerTouch Arm => Host.Find<ControllerTouch>("Arm");

    // A full swing that claps the other hand, then time for the arm to come back.
    static void Clap()
    {
        Host.Drag(200);
        Host.Touch("OtherHand");
        Host.Run(1);
    }

    [Fact]
    public void MenuShowsTheHighScoreAndRunsTimeAgain()
    {
        PlayerPrefs.SetInt("Highscore", 42);
        Time.timeScale = 0;
        Load("Menu");
        Assert.Equal("42", Host.Find<Text>("HighScoreText").text);
        Assert.Equal("42", Host.Find<Text>("HighScoreText2").text);
        // The time scale was 0 before the load, so this checks that the menu puts it back to 1.
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SoundSwitchStoresTheChoiceAndSetsTheVolume()
    {
        Load("Menu");
        Assert.Equal(1, PlayerPrefs.GetInt("Sound"));
        Assert.NotNull(GameObject.Find("SoundOnIcon"));
        Host.Click("SoundOffButton");
        Assert.Equal((0, 0f), (PlayerPrefs.GetInt("Sound"), AudioListener.volume));

        // Reset by hand, so the next check proves the menu sets the volume from the stored choice
        // and not from what this test left.
        AudioListener.volume = 1;
        Load("Menu");
        Assert.Equal(0, AudioListener.volume);
        Assert.Null(GameObject.Find("SoundOnIcon"));
        Assert.NotNull(GameObject.Find("SoundOffIcon"));
        Host.Click("SoundOnButton");
        Assert.Equal((1, 1f), (PlayerPrefs.GetInt("Sound"), AudioListener.volume));
    }

    [Fact]
    public void MusicSwitchMutesTheMusicThatPersisted()
    {
        Load("Menu");
        AudioSource music = Host.Find<AudioSource>("Music");
        Load("Game");
        Load("Menu");
        // Same checks that the persisted AudioSource is the one found again, not a new copy from
        // the reload.
        Assert.Same(music, Host.Find<AudioSource>("Music"));
        Host.Click("MusicOffButton");
        Assert.True(music.mute);
        Assert.Equal(0, PlayerPrefs.GetInt("Music"));
        Load("Menu");
        Assert.Null(GameObject.Find("MusicOnIcon"));
        Host.Click("MusicOnButton");
        Assert.False(music.mute);
        Assert.Equal(1, PlayerPrefs.GetInt("Music"));
        Object.Destroy(music.gameObject);
        Engine.Frame(0);
        Assert.Null(GameObject.Find("Music"));
    }

    [Fact]
    public void StoredMusicChoiceMutesThePersistentMusicAtStart()
    {
        PlayerPrefs.SetInt("Music", 0);
        Load("Menu");
        Assert.True(Host.Find<AudioSource>("Music").mute);
        Assert.NotNull(GameObject.Find("MusicOffIcon"));
    }

    [Fact]
    public void PlayButtonLoadsTheGameAfterTheFade()
    {
        Load("Menu");
        Image fader = Host.Find<Image>("Fader");
        Host.Click("PlayButton");
        int frames = 0;
        float lastAlpha = 0;
        // The 200-frame cap ends the loop if the scene never changes. frames counts only menu
        // frames after the click, so a count above 10 means the load waited for the fade.
        while (Engine.scene == "Menu" && frames < 200)
        {
            Assert.True(fader.color.a > lastAlpha);
            lastAlpha = fader.color.a;
            Engine.Frame(Host.FrameTime);
            frames++;
        }
        Assert.Equal("Game", Engine.scene);
        Assert.True(frames > 10);
        Assert.True(lastAlpha >= 1);
    }

    [Fact]
    public void TouchDragSwingsTheArmForwardWithASound()
    {
        PlayerPrefs.SetInt("Sound", 1);
        Load("Game");
        Assert.Equal(1, AudioListener.volume);
        Assert.False(Player.GetComponent<BoxCollider>().enabled);
        Host.Drag(200);
        Assert.Equal(140, Arm.SwingSpeed, 3);
        Assert.Single(Arm.GetComponent<AudioSource>().played);
        Assert.True(Player.GetComponent<BoxCollider>().enabled);
        float before = Signed(Arm.transform.eulerAngles.x);
        Assert.True(before < -15);
        Host.Run(0.1f);
        // Run(0.1f) is six frames, and the expected 14° is the 140°/s swing speed times 0.1 s.
        Assert.Equal(before + 14, Signed(Arm.transform.eulerAngles.x), 1);
    }

    [Fact]
    public void ShortOrUpwardTouchDragsMakeNoSoundAndNoTilt()
    {
        Load("Game");
        // The constructor cleared PlayerPrefs, so "Sound" is unset and GetInt returns 0.
        Assert.Equal(0, AudioListener.volume);
        Host.Drag(170);
        Assert.Empty(Arm.GetComponent<AudioSource>().played);

        Load("Game");
        // The mouse moves from y 700 up to 900, with Fire1 held and never released, over twelve
        // frames.
        Input.mousePosition = new Vector3(375, 700, 0);
        Input.Press("Fire1");
        Host.Run(0.1f);
        Input.mousePosition = new Vector3(375, 900, 0);
        Host.Run(0.1f);
        Assert.Equal(0, Arm.transform.eulerAngles.x);
    }

    // The mouse arm on an arm of its own, driven by OnMouseDown and OnMouseUp.
    static ControllerScript MouseArm()
    {
        // Built outside a scene, so Host.Run lets its scripts Start first. The arm is then driven
        // by the OnMouseDown and OnMouseUp messages, with five frames between that lower y by 20
        // each, 100 pixels in all.
        GameObject hand = new GameObject("MouseHand");
        hand.AddComponent<BoxCollider>();
        GameObject armObject = new GameObject("MouseArm");
        armObject.AddComponent<AudioSource>();
        ControllerScript arm = armObject.AddComponent<ControllerScript>();
        arm.Hand = hand;
        arm.SwingSound1 = arm.SwingSound2 = arm.SwingSound3 = new AudioClip();
        Host.Run(0.1f);
        Input.mousePosition = new Vector3(375, 700, 0);
        armObject.SendMessage("OnMouseDown");
        for (int step = 1; step <= 5; step++)
        {
            Input.mousePosition = new Vector3(375, 700 - 20 * step, 0);
            Engine.Frame(Host.FrameTime);
        }
        armObject.SendMessage("OnMouseUp");
        return arm;
    }

    [Fact]
    public void MouseArmSwingsWithASoundAndEasesBackOnAHit()
    {
        ControllerScript arm = MouseArm();
        Assert.Equal(70, arm.SwingSpeed, 3);
        Assert.Single(arm.GetComponent<AudioSource>().played);
        float tilted = Signed(arm.transform.eulerAngles.x);
        Assert.Equal(-10, tilted, 1);
        Host.Run(0.05f);
        Assert.True(Signed(arm.transform.eulerAngles.x) > tilted);
        Assert.True(arm.Hand.GetComponent<BoxCollider>().enabled);
        arm.IsAHit = true;
        Host.Run(0.2f);
        Assert.Equal(0, Signed(arm.transform.eulerAngles.x), 1);
        Assert.False(arm.Hand.GetComponent<BoxCollider>().enabled);
        // Ten presses and releases run with no frame between them; the expected 11 clips are the
        // first swing's clip plus one per release.
        for (int release = 0; release < 10; release++)
        {
            arm.gameObject.SendMessage("OnMouseDown");
            arm.gameObject.SendMessage("OnMouseUp");
        }
        Assert.Equal(11, arm.GetComponent<AudioSource>().played.Count);
    }

    [Fact]
    public void MouseArmSnapsBackToItsStart()
    {
        ControllerScript arm = MouseArm();
        Host.Run(0.5f);
        arm.BackToOriginal();
        Assert.Equal(0, Signed(arm.transform.eulerAngles.x), 3);
        Assert.False(arm.Hand.GetComponent<BoxCollider>().enabled);
        Assert.False(arm.IsAHit);
    }

    [Fact]
    public void HitScoresClapsAndSendsTheArmBack()
    {
        Load("Game");
        Assert.Equal(1, PlayerPrefs.GetInt("Round"));
        // The hand's collider starts disabled, as the drag test checks, so Engine.Contact returns
        // early and nothing scores.
        Host.Touch("OtherHand");
        Assert.Equal(0, Player.Score);

        Host.Drag(200);
        Host.Touch("OtherHand");
        Assert.Equal("1", Player.ScoreText.text);
        Assert.Single(Player.GetComponent<AudioSource>().played);
        Assert.True(Arm.IsAHit);
        // 0.65 s is 39 frames and the arm is still in its hit. Six frames later, 0.75 s after the
        // clap, it is expected back at 0°.
        Host.Run(0.65f);
        Assert.True(Arm.IsAHit);
        Host.Run(0.1f);
        Assert.False(Arm.IsAHit);
        Assert.Equal(0, Arm.transform.eulerAngles.x);

        Load("Game");
        Assert.Equal(2, PlayerPrefs.GetInt("Round"));
    }

    [Fact]
    public void PerfectRaisesTheMultiplierForTwoHitsAndTheGroundClearsIt()
    {
        Load("Game");
        Host.Drag(200);
        Host.Touch("Perfect");
        Assert.Equal("× 2", Player.MultiplierText.text);
        Host.Touch("OtherHand");
        Host.Run(1);
        Clap();
        // The hit right after Perfect and the first Clap are expected to add 4 together, and the
        // next Clap only 1.
        Assert.Equal(4, Player.Score);
        Assert.Equal(1, Player.Multiplier);
        Assert.Equal(" ", Player.MultiplierText.text);
        Clap();
        Assert.Equal(5, Player.Score);

        Host.Drag(200);
        Host.Touch("Perfect");
        Host.Touch("Ground");
        Assert.Equal((1, 0, " "), (Player.Multiplier, Player.perfectStreak, Player.MultiplierText.text));
        Assert.True(Arm.IsAHit);
    }

    /// <summary>
    /// Lives is set directly. Time still runs after 15 frames and has stopped by 21. Once timeScale
    /// is 0, deltaTime is 0, so Engine time and any WaitForSeconds stand still.
    /// </summary>
    static void EndRound(int score, int highScore)
    {
        PlayerPrefs.SetInt("Highscore", highScore);
        Load("Game");
        Player.Score = score;
        Player.Lives = 0;
        Host.Run(0.25f);
        Assert.Equal(1, Time.timeScale);
        Host.Run(0.1f);
        Assert.Equal(0, Time.timeScale);
    }

    [Fact]
    public void RoundEndShowsTheScoresAndKeepsTheHighestAndFreezes()
    {
        EndRound(3, 5);
        Assert.True(Player.DeadScreen.activeSelf);
        Assert.False(Player.Spawner.activeSelf);
        // GameObject.Find sees only active objects, so null means the other hand was removed or
        // deactivated.
        Assert.False(Player.Arm.activeSelf || GameObject.Find("OtherHand") != null);
        Assert.Equal((3, 5), (PlayerPrefs.GetInt("CurrentScore"), PlayerPrefs.GetInt("Highscore")));
        Assert.Equal(("3", "5"), (Player.FinalScoreText.text, Player.HighScoreText.text));

        // EndRound first stores the high score as 5 again, so a score of 8 must replace it.
        EndRound(8, 5);
        Assert.Equal(8, PlayerPrefs.GetInt("Highscore"));
        Assert.Equal("8", Player.HighScoreText2.text);
    }

    [Fact]
    public void DeadScreenButtonGoesBackToTheMenu()
    {
        // In round 1 the placement is expected to stay ready afterward, which means no ad was
        // shown.
        Advertisement.MakeReady("video", ShowResult.Finished);
        EndRound(30, 0);
        Player.DeadScreen.GetComponent<Button>().onClick.Invoke();
        Host.Run(0.1f);
        Assert.Equal("Menu", Engine.scene);
        Assert.True(Advertisement.IsReady("video"));
    }

    [Fact]
    public void DeadScreenButtonShowsTheAdAfterEnoughRounds()
    {
        PlayerPrefs.SetInt("Round", 5);
        Advertisement.MakeReady("video", ShowResult.Finished);
        EndRound(21, 0);
        // Console output is captured only around the click, since the stub's Debug.Log writes to
        // Console. It is restored before the frames run.
        System.IO.TextWriter console = System.Console.Out;
        System.IO.StringWriter output = new System.IO.StringWriter();
        System.Console.SetOut(output);
        Player.DeadScreen.GetComponent<Button>().onClick.Invoke();
        System.Console.SetOut(console);
        Host.Run(0.1f);
        Assert.False(Advertisement.IsReady("video"));
        Assert.Contains("successfully shown", output.ToString());
        Assert.Equal("Menu", Engine.scene);
    }

    [Fact]
    public void HitPopupShowsAWordThenThePerfectOneAndGoes()
    {
        Load("Game");
        Text popup = Scenes.Popup().GetComponent<Text>();
        Host.Run(0.1f);
        Assert.Contains(popup.text, new[] { "COOL!", "NICE!", "SWEET!", "GREAT!", "GOOD!" });
        Host.Drag(200);
        Host.Touch("Perfect");
        Host.Run(0.1f);
        Assert.Contains(popup.text, new[] { "PERFECT!", "AMAZING!" });
        // Since it was made, the popup has lived 6 + 12 + 6 + 21 = 45 frames, a Drag being 12. It
        // is expected to be gone within 6 more.
        Host.Run(0.35f);
        Assert.NotNull(GameObject.Find("Popup"));
        Host.Run(0.1f);
        Assert.Null(GameObject.Find("Popup"));
    }

    [Fact]
    public void CameraLetterboxesANarrowScreenAndPillarboxesAWideOne()
    {
        (Screen.width, Screen.height) = (1080, 2340);
        Load("Menu");
        Rect rect = Host.Find<Camera>("Main Camera").rect;
        Assert.Equal((0, 1), (rect.x, rect.width));
        // 1080/2340 ≈ 0.4615 against 750/1334 ≈ 0.5622 gives 0.8209. The view keeps about 82% of
        // the height, with y ≈ 0.0895 above and below.
        float scale = 1080f / 2340f / (750f / 1334f);
        Assert.Equal((scale, (1 - scale) / 2), (rect.height, rect.y));

        (Screen.width, Screen.height) = (1080, 1440);
        Load("Menu");
        rect = Host.Find<Camera>("Main Camera").rect;
        Assert.Equal((0, 1), (rect.y, rect.height));
        // 1080/1440 = 0.75, and 0.75 ÷ (750/1334) = 1.334, so the width is 1/1.334 ≈ 0.7496,
        // leaving x ≈ 0.1252 on each side.
        Assert.Equal(1 / (1080f / 1440f / (750f / 1334f)), rect.width, 4);
        Assert.Equal((1 - rect.width) / 2, rect.x, 4);
    }

    [Fact]
    public void TapTextBlinksEveryHalfSecond()
    {
        Load("Menu");
        Text text = Host.Find<Text>("TapText");
        // The checks place the blink every half second: clear at load and at 0.45 s, shown at 0.55
        // s and clear again at 1.05 s.
        Assert.Equal(0, text.color.a);
        Host.Run(0.45f);
        Assert.Equal(0, text.color.a);
        Host.Run(0.1f);
        Assert.Equal(1, text.color.a);
        Host.Run(0.5f);
        Assert.Equal(0, text.color.a);

        // A half-transparent text still blinks, and the game goes on.
        GameObject half = new GameObject("HalfText");
        half.AddComponent<Text>().color = new Color(1, 1, 1, 0.5f);
        half.AddComponent<BlinkingTextScript>();
        // The frames run on a task with a five-second limit, so if they do not return, Wait gives
        // false and the check fails instead of the test run hanging.
        Assert.True(System.Threading.Tasks.Task.Run(() => Host.Run(0.1f)).Wait(5000));
        Host.Run(0.5f);
        Assert.Equal(1, half.GetComponent<Text>().color.a);
    }

    [Fact]
    public void HintTextFadesOutAndInEveryThreeSeconds()
    {
        Load("Game");
        Text text = Host.Find<Text>("HintText");
        Host.Run(0.5f);
        // Half a second after load the alpha is near 0.5; it is at most 0 by 1.45 s and at least 1
        // by 2.55 s.
        Assert.Equal(0.5f, text.color.a, 1);
        Host.Run(0.95f);
        Assert.True(text.color.a <= 0);
        Host.Run(1.1f);
        Assert.True(text.color.a >= 1);
        Host.Run(0.6f);
        Assert.True(text.color.a < 1);
        Input.Press(KeyCode.Q);
        Engine.Frame(Host.FrameTime);
        Assert.True(text.color.a < 0.1f);
    }

    [Fact]
    public void OtherHandWigglesBothWaysAndSnapsBack()
    {
        Load("Game");
        Transform hand = Host.Find<Transform>("OtherHand");
        // After Load one Update has run: 250°/s for 1/60 s is about 4.17°. Three frames later the
        // expected angle is -500/60 ≈ -8.33°.
        Assert.Equal(250 * Host.FrameTime, Signed(hand.eulerAngles.y), 2);
        Host.Run(0.05f);
        Assert.Equal(-500 * Host.FrameTime, Signed(hand.eulerAngles.y), 2);
        float lowest = 0, highest = 0;
        for (int frame = 0; frame < 60; frame++)
        {
            Engine.Frame(Host.FrameTime);
            // For a turn about y only, rotation.y is the sine of half the angle, so ±0.2 keeps the
            // hand within about ±23°, that is 2 × asin 0.2.
            Assert.InRange(hand.rotation.y, -0.2f, 0.2f);
            lowest = System.Math.Min(lowest, Signed(hand.eulerAngles.y));
            highest = System.Math.Max(highest, Signed(hand.eulerAngles.y));
        }
        Assert.True(lowest < -20 && highest > 4);
        // The hand is set to 30° by hand, and one frame is expected to bring it back within 5°.
        hand.rotation = Quaternion.Euler(0, 30, 0);
        Engine.Frame(Host.FrameTime);
        Assert.True(System.Math.Abs(Signed(hand.eulerAngles.y)) < 5);
    }

    [Fact]
    public void MenuFigureDancesOneWayThenBack()
    {
        Load("Menu");
        Transform dancer = Host.Find<Transform>("Dancer");
        Host.Run(0.3f);
        Assert.Equal(0, dancer.eulerAngles.y);
        Host.Run(2.6f);
        // At the DanceSpeed of 40 set in Scenes, 100° takes 2.5 s of turning. The dancer is
        // expected to hold there for the next 0.55 s and then turn back to 0.
        Assert.InRange(dancer.eulerAngles.y, 99, 101);
        Host.Run(0.55f);
        Assert.InRange(dancer.eulerAngles.y, 99, 101);
        Host.Run(2.6f);
        Assert.InRange(Signed(dancer.eulerAngles.y), -1, 1);
    }
}
