/*
 * Drives the narrator from room triggers: GetRoomIndice stores the room and runs Talk to type that
 * room's line, sometimes queuing a follow-up with Invoke. The crate and the light switch feed in
 * through CantClimbOnTheCrate and Flashbang, which set a flag and rerun Talk so that its closing
 * checks replace the room line. Room 7 doubles the player's speed, room 8 halves it back, and room
 * 9 hands over to NarratorDialogueScript.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class NarratorScript : MonoBehaviour
{

    /// <summary>
    /// Last room reported by a trigger; Talk reruns from it whenever the crate or the flashbang
    /// asks.
    /// </summary>
    private int roomIndiceForNarrator;
    public TextMeshProUGUI narratorText;
    public float delay;
    private string fullText;
    /// <summary>
    /// True from the end of a flashbang until Talk shows the room-4 reply; while it is true,
    /// Flashbang skips the effect and only calls Talk.
    /// </summary>
    private bool flasbangHasBeenTrow = false;
    private bool narratorTellThePlayerHesStupid = false;
    public Transform playerCharacter;
    public PlayerMovement playerCharacterScript;
    private int speed;
    private bool playerSpeedIsDoubled = false;
    public SoundManagerScript soundManagerScript;
    public CanvasGroup flashbangCanvasGroup;
    public AudioClip flashbangAudio;
    public NarratorDialogueScript narratorDialogueScript;

    //indice de dialogue par rapport a la salle dans laquelle se trouve le joueur 
    public void GetRoomIndice(int roomIndice)
    {
        roomIndiceForNarrator = roomIndice;
        UnityEngine.Debug.Log(roomIndiceForNarrator);
        Talk();
    }

    //Parle au joueur en fonction de la salle dans laquelle il se trouve 
    void Talk()
    {
        // A line queued by Invoke (rooms 2 and 5) is dropped once a new line starts.
        CancelInvoke();
        // Each room branch stops the running ShowText before typing its own line, so only the
        // latest line is being revealed.
        if (roomIndiceForNarrator == 1)
        {
            StopAllCoroutines();
            narratorText.SetText("Bonjour cher visiteur ! Pour interagir avec des objets, appuie sur E");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 2)
        {
            StopAllCoroutines();
            narratorText.SetText("Il va falloir que tu traverses certaines de ces pièces afin de sortir d'ici.");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
            Invoke("JeSuisLeNarrateurEtJaimeParler", 5f);
        }
        else if (roomIndiceForNarrator == 3)
        {
            StopAllCoroutines();
            narratorText.SetText("Ignore la caisse là-bas, elle n'est pas à ta portée, marche plus vite !");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 4)
        {
            StopAllCoroutines();
            narratorText.SetText("Il y a dans cette pièce une lumière, allume la.");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 5)
        {
            StopAllCoroutines();
            narratorText.SetText("C'est pas un peu long ?");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
            Invoke("SiCestLong", 3f);
        }
        else if (roomIndiceForNarrator == 6)
        {
            StopAllCoroutines();
            narratorText.SetText("Voici mon chat.");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 7)
        {
            // Doubled once, however often room 7 is entered or Talk runs again, until room 8 halves it.
            if (!playerSpeedIsDoubled)
            {
                playerCharacterScript.DoubleSpeed();
                playerSpeedIsDoubled = true;
            }
            StopAllCoroutines();
            narratorText.SetText("Voici mon chat le matin.");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 8)
        {
            if (playerSpeedIsDoubled)
            {
                playerCharacterScript.DivideSpeed();
                playerSpeedIsDoubled = false;
            }
            StopAllCoroutines();
            narratorText.SetText("Tu veux voir mon chat le soir ? ");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
        }
        else if (roomIndiceForNarrator == 9)
        {
            // Room 9 hands off to NarratorDialogueScript; the StopAllCoroutines after it stops
            // only this component's typing, not the dialogue script's.
            narratorDialogueScript.StartDialogue();
            UnityEngine.Debug.Log("Here");
            StopAllCoroutines();
        }

        // Runs after the room line, so in room 4 a finished flashbang swaps in this reply.
        // Clearing the flag lets the next switch press play the effect again.
        if (roomIndiceForNarrator == 4 && flasbangHasBeenTrow)
        {
            StopAllCoroutines();
            narratorText.SetText("Alors, t'y vois bien maintenant ?");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
            flasbangHasBeenTrow = false;
        }

        // Checked last, so when set, the crate line wins over both the room line and the room-4
        // flashbang reply.
        if (narratorTellThePlayerHesStupid)
        {
            StopAllCoroutines();
            narratorText.SetText("Comment pourrais tu monter sur cette caisse ? Tu es en 2D !");
            fullText = narratorText.text;
            StartCoroutine(ShowText());
            narratorTellThePlayerHesStupid = false;
        }

    }

    //a phrase s'affiche caractere par caractere
    private IEnumerator ShowText()
    {
        // With delay 0.05, a 20-character line takes 21 waits, about 1.05 s.
        for (int i = 0; i <= fullText.Length; i++)
        {
            narratorText.text = fullText.Substring(0, i);
            yield return new WaitForSeconds(delay);
        }
    }

    //Simule le bruit et la lumiere d'un flashbang
    public void Flashbang()
    {
        // Looks the canvas up by name on every call, replacing whatever flashbangCanvasGroup held.
        // If it is missing, the method logs and returns with no sound, fade or Talk.
        GameObject canvasObject = GameObject.Find("CanvasFlashbang");
        if (canvasObject != null)
        {
            flashbangCanvasGroup = canvasObject.GetComponent<CanvasGroup>();
        }
        else
        {
            UnityEngine.Debug.LogError("Could not find a GameObject named 'Canvas'.");
            return;
        }

        // A press with the flag clear plays the sound and the fade. If a flashbang has already
        // finished and its reply is not shown yet, only Talk is rerun.
        if (flasbangHasBeenTrow == false)
        {
            soundManagerScript.PlaySound(flashbangAudio);
            StartCoroutine(FlashbangEffect());
        }
        else
        {
            Talk();
        }
    }

    private IEnumerator FlashbangEffect()
    {
        flashbangCanvasGroup.alpha = 1;
        yield return new WaitForSeconds(1);
        // Alpha drops by the frame time each frame, so the fade from 1 to 0 takes about one
        // second; setting 0 afterwards pins it there however the last step landed.
        while (flashbangCanvasGroup.alpha > 0)
        {
            flashbangCanvasGroup.alpha -= Time.deltaTime;
            yield return null;
        }
        flashbangCanvasGroup.alpha = 0;
        // The flag is set only after the fade, so the Talk that follows sees it and, in room 4,
        // types the reply.
        flasbangHasBeenTrow = true;
        Talk();
    }

    public void CantClimbOnTheCrate()
    {
        // Talk first starts the current room's line, then its last check swaps in the crate line.
        narratorTellThePlayerHesStupid = true;
        Talk();
    }

    private void SiCestLong()
    {
        StopAllCoroutines();
        narratorText.SetText("Si c'est long.");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    private void JeSuisLeNarrateurEtJaimeParler()
    {
        StopAllCoroutines();
        narratorText.SetText("Qu'est ce que tu penses du conflit israélo palestinien ?");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }
}
