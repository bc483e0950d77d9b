/*
 * Plays the example's two scenes through Host.Do lines, just as a player would type them, and
 * checks narration, sounds, positions and the engine's state. Each test starts from a reset engine
 * in the menu scene. Waits are chosen to land just after or just before a timed event, at 0.02 s
 * per frame. Console output is captured where the expected result is only a logged error.
 */
using System;
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays one job through the example's scenes, driven only by the host's typed lines,
/// and checks what the player would see and hear.
/// </summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so every test begins with empty engine statics
    /// and the menu scene loaded.
    /// </summary>
    public GameTests()
    {
        Engine.Reset();
        Scenes.Register();
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary>
    /// Fails the test as soon as any line is rejected, so a mistyped name cannot pass silently.
    /// </summary>
    static void Do(params string[] lines)
    {
        foreach (string line in lines) Assert.DoesNotContain("Not understood", Host.Do(line));
    }

    /// <summary>
    /// Only finds active objects, so hidden or destroyed objects give null here.
    /// </summary>
    static T Get<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static Vector3 Position(string name) => GameObject.Find(name).transform.position;

    static string Narration => Get<TextMeshProUGUI>("NarratorText").text;

    /// <summary>
    /// Returns null when nothing is playing, so a test can assert silence with Assert.Null.
    /// </summary>
    static string Playing(string name) => Get<AudioSource>(name).isPlaying ? Get<AudioSource>(name).clip.name : null;

    static string Sound => Playing("SoundManager");

    [Fact]
    public void MainMenuOpensAndClosesSettingsQuitsAndStartsTheLevel()
    {
        var settingsWindow = Get<MainMenu>("MainMenu").settingsWindow;
        Do("click settings");
        Assert.True(settingsWindow.activeSelf);
        Do("click close");
        Assert.False(settingsWindow.activeSelf);
        Do("click quit");
        // Quit only sets the flag; Host.Do keeps working afterwards, so "click start" can still
        // load the level.
        Assert.True(Application.hasQuit);
        Do("click start");
        Assert.Equal("Level", SceneManager.activeScene);
        Assert.NotNull(GameObject.Find("Player"));
    }

    [Fact]
    public void SettingsSetTheMixerVolumeAndFullScreen()
    {
        Do("click volume -20", "click fullscreen false");
        Assert.True(Get<SettingsMenu>("MainMenu").audioMixer.GetFloat("volume", out float volume));
        Assert.Equal(-20, volume);
        Assert.False(Screen.fullScreen);
        // Engine.Reset does not restore Screen.fullScreen, so setting it to true again leaves it
        // at its starting value for the tests that follow.
        Do("click fullscreen true");
        Assert.True(Screen.fullScreen);
    }

    [Fact]
    public void WalkingMovesAtMoveSpeedAndAnimates()
    {
        // Fifty frames at moveSpeed 5 cover 5 units; the range allows a frame's lag before the
        // velocity takes effect.
        Do("click start", "axis Horizontal -1", "wait 1");
        var animator = Get<Animator>("Player");
        Assert.Equal(-5, Get<Rigidbody2D>("Player").velocity.x);
        Assert.InRange(Position("Player").x, -5f, -4.8f);
        Assert.Equal(-1, animator.GetFloat("AnimMoveX"));
        Assert.Equal(1, animator.GetFloat("AnimMoveMagnitude"));
        Do("axis Horizontal 0", "wait 0.2");
        Assert.Equal(0, Get<Rigidbody2D>("Player").velocity.x);
        Assert.Equal(0, animator.GetFloat("AnimMoveMagnitude"));
        Assert.Equal(-1, animator.GetFloat("AnimLastMoveX"));
        // Both axes at 1 would give about 7.07 if left unscaled, but the test expects a speed of
        // 5, so diagonal input must be held to moveSpeed.
        Do("axis Horizontal 1", "axis Vertical 1", "wait 0.1");
        Assert.Equal(5, Get<Rigidbody2D>("Player").velocity.magnitude, 3);
    }

    [Fact]
    public void CameraHolderFollowsThePlayer()
    {
        Do("click start", "axis Vertical 1", "wait 0.5");
        Assert.NotEqual(0, Position("Player").y);
        Assert.Equal(Position("Player"), Position("CameraHolder"));
    }

    [Fact]
    public void RoomsNarrateTheirLinesAndChangeTheSpeed()
    {
        Do("click start", "enter Room1", "wait 4.2");
        Assert.Equal("Bonjour cher visiteur ! Pour interagir avec des objets, appuie sur E", Narration);
        Do("enter Room2", "wait 4.9");
        Assert.Equal("Il va falloir que tu traverses certaines de ces pièces afin de sortir d'ici.", Narration);
        Do("wait 3.6");
        Assert.Equal("Qu'est ce que tu penses du conflit israélo palestinien ?", Narration);
        Do("enter Room5", "wait 2.9");
        Assert.Equal("C'est pas un peu long ?", Narration);
        Do("wait 1");
        Assert.Equal("Si c'est long.", Narration);
        // Entering Room7 twice and then the crate is expected to double the speed to 10, and
        // entering Room8 twice then brings it back to 5.
        Do("enter Room7", "enter Room7", "enter Crate");
        Assert.Equal(10, Get<PlayerMovement>("Player").moveSpeed);
        Do("enter Room8", "enter Room8", "wait 2");
        Assert.Equal(5, Get<PlayerMovement>("Player").moveSpeed);
        // Handing the cat's collider to Room7 is expected to narrate without changing the speed.
        Do("enter Room7 Cat", "wait 0.1");
        Assert.Equal(5, Get<PlayerMovement>("Player").moveSpeed);
        Assert.Equal("Tu veux voir mon chat le soir ? ", Narration);
    }

    [Fact]
    public void CrateTellsThePlayerHeCannotClimbIt()
    {
        Do("click start", "enter Crate", "wait 3.6");
        Assert.Equal("Comment pourrais tu monter sur cette caisse ? Tu es en 2D !", Narration);
    }

    [Fact]
    public void LightSwitchThrowsTheFlashbangOnce()
    {
        Do("click start", "enter Room4", "enter Switch", "press E");
        Assert.Equal("flashbang", Sound);
        Assert.Equal(1, Get<CanvasGroup>("CanvasFlashbang").alpha);
        Do("wait 2.1");
        Assert.Equal(0, Get<CanvasGroup>("CanvasFlashbang").alpha);
        Do("wait 2.1");
        Assert.Equal("Alors, t'y vois bien maintenant ?", Narration);
        Do("enter Switch", "press E");
        Assert.Equal(0, Get<CanvasGroup>("CanvasFlashbang").alpha);
    }

    [Fact]
    public void LightSwitchWantsThePlayerInItsAreaAndTheFlashbangCanvas()
    {
        // Pressing E before entering the switch, or after leaving it, must play no sound.
        Do("click start", "enter Room4", "press E", "enter Switch", "exit Switch", "press E");
        Assert.Null(Sound);
        // With the canvas hidden, the script's Find for it fails and it logs an error instead of
        // throwing the flashbang.
        GameObject.Find("CanvasFlashbang").SetActive(false);
        var console = Console.Out;
        var log = new StringWriter();
        // Debug.LogError writes to Console.Out, so the output is redirected here and restored
        // before the asserts run.
        Console.SetOut(log);
        Do("enter Switch", "press E");
        Console.SetOut(console);
        Assert.Contains("Error: Could not find", log.ToString());
        Assert.Null(Sound);
    }

    [Fact]
    public void DoorTeleportsThePlayerToTheOtherDoor()
    {
        // The player left DoorA before pressing E, so after 1.5 s there has been no teleport.
        Do("click start", "enter DoorA", "exit DoorA", "press E", "wait 1.5");
        Assert.Equal(0, Position("Player").x);
        Do("enter DoorA", "press E", "wait 1");
        Assert.Equal(0, Position("Player").x);
        // The press frame plus 50 frames comes to 1.02 s with the player still in place; 10 more
        // frames must complete the move.
        Do("wait 0.2");
        Assert.Equal(Position("DoorB"), Position("Player"));
    }

    [Fact]
    public void CatFleesFromThePlayerAndVanishesWhenLeft()
    {
        Do("click start", "enter Cat", "wait 1");
        Assert.Equal("flee", Sound);
        // Over 50 frames the cat is expected to cover 4 units from x 30, which matches its speed
        // of 4.
        Assert.Equal(34, Position("Cat").x, 3);
        // One frame is enough: the destroyed object is dropped at the end of that frame.
        Do("exit Cat", "wait 0.02");
        Assert.Null(GameObject.Find("Cat"));
    }

    [Fact]
    public void FinalRoomQuizEndsOnTheBlueScreen()
    {
        Do("click start", "enter Room9", "wait 2.1");
        Assert.Equal("music", Playing("MusicPlayer"));
        Assert.Equal("Bienvenue dans la dernière salle !", Narration);
        // A door entered before the quiz starts must change neither the narration nor the sound.
        Do("enter Door0", "wait 0.1");
        Assert.Equal("Bienvenue dans la dernière salle !", Narration);
        Assert.Null(Sound);
        Do("wait 12");
        Assert.StartsWith("Mais avant tout", Narration);
        Answer("Door0", "Parfait, on peut commencer alors !", "bien");
        Answer("Door0", "Hilarant.", "nul");
        Answer("Door0", "Classique mais efficace.", "bien");
        Answer("Door1", "C'est vrai que ca aurais pu être mieux.", "bien");
        Do("wait 1");
        Assert.Equal("Tu as terminé l'épreuve, tu peux prendre la porte.", Narration);
        Assert.Null(Playing("MusicPlayer"));
        // Find sees only active objects, so a non-null result means the blue screen is shown.
        Do("enter Door2");
        Assert.NotNull(GameObject.Find("BlueScreen"));
    }

    static void Answer(string door, string reply, string sound)
    {
        // Each answer is checked 2.4 s after entering its door, and the extra 2.5 s wait lets the
        // next question come up.
        Do("enter " + door, "wait 2.4");
        Assert.Equal(reply, Narration);
        Assert.Equal(sound, Sound);
        Do("wait 2.5");
    }

    [Fact]
    public void ThirdDoorOnTheFirstQuestionQuitsTheGame()
    {
        Do("click start", "enter Room9", "wait 13.1", "enter Door2", "wait 1");
        Assert.Equal("...", Narration);
        Assert.False(Application.hasQuit);
        // The quit is expected between 2 and 3.1 s after the third door is taken.
        Do("wait 1.1");
        Assert.True(Application.hasQuit);
    }
}
