/*
 * Plays the game with no player: it seeds Random, sets a 1080 × 2340 screen, registers the two
 * scenes and loads build index 0, the menu. It then advances frames through Host and prints what a
 * player would see or hear. Between the menu visits it clicks Play, waits for the scene to change,
 * and swings the arm into a plain hit, a Perfect and a Ground touch. It then ends the round and
 * uses the dead screen's button. A scene change lands only at the end of a frame, so each load is
 * followed by frames before objects are looked up.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Does the engine's part: loads the menu, then plays one round as a player would, printing what
/// the player would see or hear at each step.
/// </summary>
static class Program
{
    static void Main()
    {
        UnityEngine.Random.InitState(7);
        Screen.width = 1080;
        Screen.height = 2340;
        Scenes.Register();
        // LoadScene only records the scene. The menu is built at the end of the first of Run's 30
        // frames, and its scripts Start in the next frame, so the camera and texts are read after
        // that.
        SceneManager.LoadScene(0);
        Host.Run(0.5f);
        Rect rect = Host.Find<Camera>("Main Camera").rect;
        Console.WriteLine($"Screen {Screen.width}x{Screen.height}: the camera shows x {rect.x:0.000} to {rect.x + rect.width:0.000}, y {rect.y:0.000} to {rect.y + rect.height:0.000}");
        Menu();
        Console.WriteLine($"The dancer has turned to {Host.Find<Transform>("Dancer").eulerAngles.y:0}°, the tap text's alpha is {Host.Find<Text>("TapText").color.a}");

        Host.Click("PlayButton");
        // Frames run one at a time until the scene name changes, which happens at the end of the
        // frame in which a menu script calls LoadScene. Every tenth frame, a sixth of a second,
        // the fader's alpha is printed.
        for (int frame = 0; Engine.scene == "Menu"; frame++)
        {
            if (frame % 10 == 0) Console.WriteLine($"Play clicked: the fader's alpha is {Host.Find<Image>("Fader").color.a:0.00}");
            Engine.Frame(Host.FrameTime);
        }
        // Six frames let the game scene's scripts Start, which happens the frame after the scene
        // is built.
        Host.Run(0.1f);
        HandScript player = Host.Find<HandScript>("Hand");
        ControllerTouch arm = Host.Find<ControllerTouch>("Arm");
        Console.WriteLine($"Scene {Engine.scene}: round {PlayerPrefs.GetInt("Round")}, score {player.Score}, sound volume {AudioListener.volume}");

        Swing(arm, 200);
        Hit(player);
        Host.Run(1);
        Console.WriteLine($"The arm is back at {arm.transform.eulerAngles.x:0}°; the other hand wiggles at {Host.Find<Transform>("OtherHand").eulerAngles.y:0}°");

        Swing(arm, 200);
        Host.Touch("Perfect");
        Console.WriteLine($"Perfect! The multiplier shows \"{player.MultiplierText.text}\"");
        Hit(player);
        Host.Run(1);

        Swing(arm, 200);
        Host.Touch("Ground");
        Console.WriteLine($"The hand touches the ground: multiplier {player.Multiplier}, text \"{player.MultiplierText.text}\"");
        Host.Run(1);
        Console.WriteLine($"The hint text's alpha is {Host.Find<Text>("HintText").color.a:0.00}");

        Console.WriteLine("An object of the scene outside these scripts takes the hand's last life: Lives = 0");
        player.Lives = 0;
        Host.Run(0.5f);
        Console.WriteLine($"Dead screen shown: {player.DeadScreen.activeSelf}; final score {player.FinalScoreText.text}, high score {player.HighScoreText.text}; other hands left {GameObject.FindGameObjectsWithTag("OtherHand").Length}; time scale {Time.timeScale}");

        player.DeadScreen.GetComponent<Button>().onClick.Invoke();
        Host.Run(0.1f);
        Console.WriteLine($"Back to scene {Engine.scene}:");
        Menu();
    }

    static void Menu()
    {
        Console.WriteLine($"Menu: high score {Host.Find<Text>("HighScoreText").text}, sound {Icon("Sound")}, music {Icon("Music")} (muted: {Host.Find<AudioSource>("Music").mute})");
    }

    /// <summary>
    /// GameObject.Find skips inactive objects, so "on" means the object named, such as
    /// "SoundOnIcon", exists and is active.
    /// </summary>
    static string Icon(string name) => GameObject.Find(name + "OnIcon") != null ? "on" : "off";

    static void Swing(ControllerTouch arm, float pixels)
    {
        Host.Drag(pixels);
        // LastOrDefault with ?. gives a null name when the arm played nothing on this drag.
        string sound = arm.GetComponent<AudioSource>().played.LastOrDefault()?.name;
        Console.WriteLine($"Drag {pixels} px down and release: the arm swings forward at {arm.SwingSpeed}°/s from {arm.transform.eulerAngles.x:0}°, sound {sound}");
    }

    static void Hit(HandScript player)
    {
        Host.Touch("OtherHand");
        Text popup = Scenes.Popup().GetComponent<Text>();
        Host.Run(0.1f);
        // Last throws when the hand has played no clip, so this expects the touch to have made a
        // sound.
        string clap = player.GetComponent<AudioSource>().played.Last().name;
        Console.WriteLine($"Clap! Score {player.ScoreText.text}, sound {clap}, popup {popup.text}");
    }
}
