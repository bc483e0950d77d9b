using TMPro;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;

/// <summary>
/// Builds the menu and level scenes as Unity would load them, with the values and references that
/// the scripts' fields ask for in the inspector. The scenes themselves are not part of the sources.
/// </summary>
public static class Scenes
{
    public static void Register()
    {
        SceneManager.AddScene("MainMenu", MainMenuScene);
        SceneManager.AddScene("Level", LevelScene);
    }

    static void MainMenuScene()
    {
        var settingsWindow = new GameObject("SettingsWindow");
        // Starts hidden, so MainMenu can reach it only through the field set below, not through
        // Find.
        settingsWindow.SetActive(false);
        var mainMenu = Add<MainMenu>("MainMenu");
        mainMenu.levelToLoad = "Level";
        mainMenu.settingsWindow = settingsWindow;
        // Both menu scripts share the "MainMenu" object, which is where Host.Click and Host.View
        // look each of them up.
        mainMenu.gameObject.AddComponent<SettingsMenu>().audioMixer = new AudioMixer { name = "Mixer" };
    }

    static void LevelScene()
    {
        var player = new GameObject("Player") { tag = "PlayerCharacter" };
        // Host's enter and exit lines send the Player's Collider2D to a trigger; without this
        // component those lines would be refused.
        player.AddComponent<Collider2D>();
        var playerMovement = player.AddComponent<PlayerMovement>();
        playerMovement.moveSpeed = 5;
        // Engine.Frame moves every active object that has a Rigidbody2D by its velocity times 0.02
        // s, so this body is what makes the player walk.
        playerMovement.rb = player.AddComponent<Rigidbody2D>();
        playerMovement.anim = player.AddComponent<Animator>();
        Add<CameraHolderScript>("CameraHolder").playerPosition = player.transform;

        var soundManager = Add<SoundManagerScript>("SoundManager");
        soundManager.audioSource = soundManager.gameObject.AddComponent<AudioSource>();
        var musicPlayer = Add<MusicPlayerScript>("MusicPlayer");
        musicPlayer.audioSource = musicPlayer.gameObject.AddComponent<AudioSource>();
        var narratorText = Add<TextMeshProUGUI>("NarratorText");
        // A CanvasGroup's alpha defaults to 1, so it is set to 0 here to make the flashbang start
        // clear.
        Add<CanvasGroup>("CanvasFlashbang").alpha = 0;
        var blueScreen = new GameObject("BlueScreen");
        // One hidden object is shared by all three doors through a reference; Find can see it only
        // after a script shows it.
        blueScreen.SetActive(false);

        var dialogue = Add<NarratorDialogueScript>("NarratorDialogue");
        dialogue.narratorText = narratorText;
        dialogue.delay = 0.05f;
        dialogue.playerCharacter = player.transform;
        dialogue.soundManagerScript = soundManager;
        dialogue.musicPlayerScript = musicPlayer;
        dialogue.bien = Clip("bien");
        dialogue.nul = Clip("nul");
        dialogue.music = Clip("music");
        var doors = new DoorAnswerScript[3];
        for (int i = 0; i < 3; i++)
        {
            // The quiz doors stand at x 40, 43 and 46 with y 10, and answers 1 to 3, so Door0 is
            // answer 1.
            doors[i] = Add<DoorAnswerScript>("Door" + i, 40 + 3 * i, 10);
            doors[i].whichAnswer = i + 1;
            doors[i].narratorDialogueScript = dialogue;
            doors[i].blueScreenImage = blueScreen;
        }
        (dialogue.doorAnswerScript1, dialogue.doorAnswerScript2, dialogue.doorAnswerScript3) = (doors[0], doors[1], doors[2]);
        (dialogue.porteReponse1, dialogue.porteReponse2, dialogue.porteReponse3) = (doors[0].transform, doors[1].transform, doors[2].transform);

        var narrator = Add<NarratorScript>("Narrator");
        narrator.narratorText = narratorText;
        narrator.delay = 0.05f;
        narrator.playerCharacter = player.transform;
        narrator.playerCharacterScript = playerMovement;
        narrator.soundManagerScript = soundManager;
        narrator.flashbangAudio = Clip("flashbang");
        narrator.narratorDialogueScript = dialogue;
        for (int i = 1; i <= 9; i++)
        {
            // Rooms 1 to 9 lie along y 0 at x 5, 10, and so on up to 45, and each one is told its
            // own number.
            var room = Add<RoomIndiceScript>("Room" + i, 5 * i, 0);
            room.roomIndice = i;
            room.narratorScript = narrator;
        }
        Add<CrateScript>("Crate", 15, 2).narratorScript = narrator;
        Add<SwitchScript>("Switch", 20, 2).narratorScript = narrator;

        var doorA = Add<DoorInteractionScript>("DoorA", 10, 3);
        var doorB = Add<DoorInteractionScript>("DoorB", 25, -3);
        // Each teleporter points at the other, so DoorA leads to DoorB and DoorB leads back to
        // DoorA.
        foreach (var (door, other) in new[] { (doorA, doorB), (doorB, doorA) })
        {
            door.otherTeleporter = other.transform;
            door.playerCharacter = player.transform;
            door.timeBetweenRelaunchTeleporters = 1;
        }

        var cat = Add<CatThenWereWolfScript>("Cat", 30, 0);
        // The cat gets a collider so a host line can hand it to another trigger instead of the
        // player's, as in "enter Room7 Cat".
        cat.gameObject.AddComponent<Collider2D>();
        cat.speed = 4;
        cat.soundManagerScript = soundManager;
        cat.fleeSound = Clip("flee");
    }

    static T Add<T>(string name, float x = 0, float y = 0) where T : Component, new()
    {
        var gameObject = new GameObject(name);
        // z is always 0, and when x and y are left out the object is placed at the origin.
        gameObject.transform.position = new Vector3(x, y, 0);
        return gameObject.AddComponent<T>();
    }

    // A blank placeholder for the clip that Unity would load from the assets.
    static AudioClip Clip(string name) => new AudioClip { name = name };
}
