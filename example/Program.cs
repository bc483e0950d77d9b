// The host's part, which Unity plays in the real game: it loads the first scene, runs frames, and
// turns the keyboard, the menu's buttons and the physics contacts into calls of the scripts. This
// console program does that on the engine stand-in, one typed line at a time.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

// Each scene must be registered before LoadScene can build it; loading a name that was never
// registered only logs an error.
Scenes.Register();
SceneManager.LoadScene("MainMenu");
Console.WriteLine(Host.View());
string line;
// The loop ends at end of input, or once a script has called Application.Quit. A quit that happens
// during a typed line still prints that line's view before the loop stops.
while (!Application.hasQuit && (line = Console.ReadLine()) != null)
{
    Console.WriteLine(Host.Do(line));
}
if (Application.hasQuit) Console.WriteLine("The game has quit.");

/// <summary>
/// Keeps no state of its own: every call reads the engine's static objects, so Do acts on whatever
/// scene is loaded at the time.
/// </summary>
public static class Host
{
    // Carries out one typed line and returns what the player now sees, or a one-line complaint.
    public static string Do(string line)
    {
        // A run of spaces counts as one separator, and a missing second or third word comes out
        // null.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string command = words.ElementAtOrDefault(0), name = words.ElementAtOrDefault(1), value = words.ElementAtOrDefault(2);
        // Each branch checks its command and also parses its values. A known command with a bad
        // value therefore falls through to the complaint, and so does a click in the level, where
        // no MainMenu object exists.
        if (command == "click" && Click(name, value)) { }
        else if (command == "axis" && name is "Horizontal" or "Vertical" && Number(value, out float held)) Input.SetAxis(name, held);
        else if (command == "press" && Enum.TryParse(name, true, out KeyCode key))
        {
            // A pressed key stays in Input.keys until the end of the frame, so running exactly one
            // frame lets GetKeyDown see it once before it is cleared.
            Input.Press(key);
            Engine.Frame();
        }
        else if (command is "enter" or "exit" && GameObject.Find(name ?? "") is GameObject trigger
            && GameObject.Find(value ?? "Player")?.GetComponent<Collider2D>() is Collider2D collider)
        {
            // Triggers and colliders are found only among active objects. With no third word the
            // Player's collider is sent; "enter Room7 Cat" hands the cat's collider to Room7
            // instead.
            trigger.SendMessage(command == "enter" ? "OnTriggerEnter2D" : "OnTriggerExit2D", collider);
        }
        else if (command == "wait" && Number(name, out float seconds)) Engine.Run(seconds);
        else return "Not understood (unknown command, button, axis, key or object, or a bad value): " + line;
        // Axis and click lines run no frame, so their effect shows only after a later wait or
        // press. A wait rounds to whole 0.02 s frames, so "wait 1" runs 50 frames.
        return View();
    }

    // The menu's buttons, wired as the scene's UI would.
    static bool Click(string button, string value)
    {
        var menu = GameObject.Find("MainMenu");
        var mainMenu = menu?.GetComponent<MainMenu>();
        var settingsMenu = menu?.GetComponent<SettingsMenu>();
        // In the level scene Find returns null, the switch then sees null, and every button is
        // refused.
        switch (menu == null ? null : button)
        {
            case "start": mainMenu.StartGame(); return true;
            case "settings": mainMenu.SettingsButton(); return true;
            case "close": mainMenu.CloseSettingsWindow(); return true;
            case "quit": mainMenu.QuitGame(); return true;
            // Volume takes a number and fullscreen takes "true" or "false"; a missing or bad value
            // fails the guard and drops to the default case.
            case "volume" when Number(value, out float volume): settingsMenu.SetVolume(volume); return true;
            case "fullscreen" when bool.TryParse(value, out bool fullScreen): settingsMenu.SetFullScreen(fullScreen); return true;
            default: return false;
        }
    }

    public static string View()
    {
        var lines = new List<string> { $"-- scene {SceneManager.activeScene}, full screen {Screen.fullScreen}" };
        var menu = GameObject.Find("MainMenu");
        if (menu != null)
        {
            // GetFloat returns false until SetVolume has stored "volume" in the mixer, and View
            // then shows "unset".
            bool set = menu.GetComponent<SettingsMenu>().audioMixer.GetFloat("volume", out float volume);
            lines.Add($"settings window {Shown(menu.GetComponent<MainMenu>().settingsWindow)}, volume {(set ? Text(volume) + " dB" : "unset")}");
        }
        // The level's lines are shown only while an active Player exists.
        var player = GameObject.Find("Player");
        if (player != null)
        {
            var cat = GameObject.Find("Cat");
            Vector2 velocity = player.GetComponent<Rigidbody2D>().velocity;
            lines.Add($"narrator: {GameObject.Find("NarratorText").GetComponent<TextMeshProUGUI>().text}");
            lines.Add($"player at {Place(player)}, velocity ({Text(velocity.x)}, {Text(velocity.y)}), speed {Text(player.GetComponent<PlayerMovement>().moveSpeed)}; camera at {Place(GameObject.Find("CameraHolder"))}");
            // A hidden flashbang canvas is skipped by Find, so its alpha is shown as 0.
            lines.Add($"sound {Playing("SoundManager")}, music {Playing("MusicPlayer")}, flashbang alpha {Text(GameObject.Find("CanvasFlashbang")?.GetComponent<CanvasGroup>().alpha ?? 0)}");
            lines.Add($"blue screen {Shown(GameObject.Find("Door0").GetComponent<DoorAnswerScript>().blueScreenImage)}, cat {(cat == null ? "gone" : "at " + Place(cat))}");
        }
        return string.Join(Environment.NewLine, lines);
    }

    static string Shown(GameObject gameObject) => gameObject.activeSelf ? "shown" : "hidden";

    static string Playing(string name)
    {
        var source = GameObject.Find(name).GetComponent<AudioSource>();
        // Play sets isPlaying only when a clip is present, so a playing source always has a clip
        // name to show.
        return source.isPlaying ? source.clip.name : "none";
    }

    static string Place(GameObject gameObject) => $"({Text(gameObject.transform.position.x)}, {Text(gameObject.transform.position.y)})";

    /// <summary>
    /// Prints at most two decimals with trailing zeros dropped and a dot as the separator: 5 prints
    /// "5", and 1/3 prints "0.33".
    /// </summary>
    static string Text(float number) => number.ToString("0.##", CultureInfo.InvariantCulture);

    /// <summary>
    /// Uses the invariant culture, so "0.5" parses the same on any machine; null or empty text
    /// fails.
    /// </summary>
    static bool Number(string text, out float number) => float.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out number);
}
