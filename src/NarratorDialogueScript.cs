/*
 * Runs the final room's scripted quiz. StartDialogue starts the music and chains the intro lines
 * with timed Invoke calls, and ShowText types out each line. Dialogue4, 6, 8 and 10 ask questions
 * and queue nothing, so the chain resumes only when a door calls Answer. Answer uses whichQuestion
 * to pick a reply, a sound and the next step, and Dialogue11 ends by stopping the music and
 * putting all three doors in blue-screen mode. Every line follows the same steps: stop this
 * component's coroutines, set the text, copy it into fullText, then start ShowText.
 */
using System.Collections;
using System.Collections.Generic;
using TMPro;
using Unity.VisualScripting;
using UnityEngine;

public class NarratorDialogueScript : MonoBehaviour
{
    public Transform porteReponse1;
    public Transform porteReponse2;
    public Transform porteReponse3;
    public TextMeshProUGUI narratorText;
    /// <summary>
    /// Seconds between revealed characters; a line of n characters takes about (n + 1) × delay to
    /// appear in full.
    /// </summary>
    public float delay;
    /// <summary>
    /// Holds the line ShowText is currently revealing; every step overwrites it before starting a
    /// new ShowText.
    /// </summary>
    private string fullText;
    /// <summary>
    /// Stays 0 until Dialogue4, so door answers before then match no branch of Answer and do
    /// nothing.
    /// </summary>
    private int whichQuestion;
    public Transform playerCharacter;
    public SoundManagerScript soundManagerScript;
    public MusicPlayerScript musicPlayerScript;
    public AudioClip bien;
    public AudioClip nul;
    public AudioClip music;
    /// <summary>
    /// These are the three doors that Dialogue11 switches to blue-screen mode.
    /// </summary>
    public DoorAnswerScript doorAnswerScript1;
    public DoorAnswerScript doorAnswerScript2;
    public DoorAnswerScript doorAnswerScript3;

    public void StartDialogue()
    {
        musicPlayerScript.PlayMusic(music);
        // Only one ShowText may write the text at a time. StopAllCoroutines halts the previous
        // typing on this component, but earlier Invoke calls still fire.
        StopAllCoroutines();
        narratorText.SetText("Bienvenue dans la dernière salle !");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        // Invoke finds Dialogue2 by this name string, so renaming a step means changing the string
        // too.
        Invoke("Dialogue2", 3f);
    }

    public void Dialogue2()
    {
        StopAllCoroutines();
        narratorText.SetText("Pour sortir de cette pièce, et donc de ce jeu, le but est très simple : Tu dois me faire rire!");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        Invoke("Dialogue3", 5f);
    }

    public void Dialogue3()
    {
        StopAllCoroutines();
        narratorText.SetText("Pour cela, tu devras répondre à mes débuts de blagues on choisissant la réponse la plus drôle, en interagisant avec la porte correspondant au numéro de la réponse.");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        Invoke("Dialogue4", 5f);
    }

    /// <summary>
    /// Asks question 1 and queues nothing; the quiz waits here until a door calls Answer.
    /// </summary>
    public void Dialogue4()
    {
        whichQuestion = 1;
        StopAllCoroutines();
        narratorText.SetText("Mais avant tout, ca va ou quoi ? \n Réponse 0 : Oui       Réponse 1 : Non \n Réponse 2 : quoikoubeh");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    /// <summary>
    /// Sets whichQuestion to 2 before Dialogue6 shows the question 2 s later, so an answer given
    /// while "Prochaine question" is shown already counts for question 2.
    /// </summary>
    public void Dialogue5()
    {
        whichQuestion = 2;
        StopAllCoroutines();
        narratorText.SetText("Prochaine question : ");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        Invoke("Dialogue6", 2f);
    }

    public void Dialogue6()
    {
        StopAllCoroutines();
        narratorText.SetText("De qui la douche est l'ennemi naturel ? \n Réponse 0 : Toi.        Réponse 1 : Les chats. \n Réponse 2 : Les joueurs de LOL.");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    public void Dialogue7()
    {
        whichQuestion = 3;
        StopAllCoroutines();
        narratorText.SetText("Prochaine question : ");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        Invoke("Dialogue8", 2f);
    }

    public void Dialogue8()
    {
        StopAllCoroutines();
        narratorText.SetText("Comment un ordinateur devient t-il bourré ? \n Réponse 0 : Il prend trop de jus.       Réponse 1 : Il prend des screenshots. \n Réponse 2 : T'es bête, un ordinateur n'est peut pas être bourré.");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    public void Dialogue9()
    {
        whichQuestion = 4;
        StopAllCoroutines();
        narratorText.SetText("Prochaine question : ");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
        Invoke("Dialogue10", 2f);
    }

    public void Dialogue10()
    {
        StopAllCoroutines();
        narratorText.SetText("C'est quoi un flop? \n Réponse 0 : Ce jeu       Réponse 1 : La blague précédente      Réponse 2 : Le nombre d'opérations en virgule flottante par seconde");
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    /// <summary>
    /// This is the last step: it switches each answer door to blue-screen mode and stops the music,
    /// and nothing is queued after it.
    /// </summary>
    public void Dialogue11()
    {
        StopAllCoroutines();
        narratorText.SetText("Tu as terminé l'épreuve, tu peux prendre la porte.");
        doorAnswerScript1.ActivateBlueScreen();
        doorAnswerScript2.ActivateBlueScreen();
        doorAnswerScript3.ActivateBlueScreen();
        musicPlayerScript.StopMusic();
        fullText = narratorText.text;
        StartCoroutine(ShowText());
    }

    /// <summary>
    /// Takes the number a DoorAnswerScript passes (1, 2 or 3); any other value, or whichQuestion 0,
    /// matches no branch. Each branch plays a clip, types a reply and queues the next step 2 to 2.5
    /// s later.
    /// </summary>
    public void Answer(int whichAnswer)
    {
        // On question 1, answers 1 and 2 both lead to Dialogue5, and answer 3 quits. Example: for
        // answer 1 the reply is typed, Dialogue5 runs 2.5 s later, and Dialogue6 asks question 2
        // after 2 s more.
        if (whichQuestion == 1)
        {
            if (whichAnswer == 1)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("Parfait, on peut commencer alors !");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue5", 2.5f);
            }
            if (whichAnswer == 2)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("M'en fous, on commence !");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue5", 2.5f);
            }
            // This branch plays no sound. CrashGame calls Application.Quit 2 s after the "..."
            // line, which ends a built player but does nothing in the editor.
            if (whichAnswer == 3)
            {
                StopAllCoroutines();
                narratorText.SetText("...");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("CrashGame", 2f);
            }
        }
        // Questions 2 to 4 each lead on to the next step whatever the answer; only the clip, reply
        // text and delay differ.
        if (whichQuestion == 2)
        {
            if (whichAnswer == 1)
            {
                soundManagerScript.PlaySound(nul);
                StopAllCoroutines();
                narratorText.SetText("Hilarant.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue7", 2.5f);
            }
            if (whichAnswer == 2)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("Effectivement, ca marche.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue7", 2.5f);
            }
            if (whichAnswer == 3)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("BAHAHAHAHAHAHAHAAHAHA !!");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue7", 2f);
            }
        }
        if (whichQuestion == 3)
        {
            if (whichAnswer == 1)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("Classique mais efficace.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue9", 2.5f);
            }
            if (whichAnswer == 2)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("Je, j'ai compris le jeu de mots, tkt.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue9", 2.5f);
            }
            if (whichAnswer == 3)
            {
                soundManagerScript.PlaySound(nul);
                StopAllCoroutines();
                narratorText.SetText("Tu sais pas rire en fait ?");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue9", 2f);
            }
        }
        // After question 4, every answer ends in Dialogue11.
        if (whichQuestion == 4)
        {
            if (whichAnswer == 1)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("Les développeurs viennent de me prevenir que ca fait mal.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue11", 2.5f);
            }
            if (whichAnswer == 2)
            {
                soundManagerScript.PlaySound(bien);
                StopAllCoroutines();
                narratorText.SetText("C'est vrai que ca aurais pu être mieux.");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue11", 2.5f);
            }
            if (whichAnswer == 3)
            {
                soundManagerScript.PlaySound(nul);
                StopAllCoroutines();
                narratorText.SetText("Nerd !");
                fullText = narratorText.text;
                StartCoroutine(ShowText());
                Invoke("Dialogue11", 2f);
            }
        }
    }

    /// <summary>
    /// Reveals fullText one character per delay, from empty to whole: for "..." it shows "", ".",
    /// "..", "..." over four waits. The bound i &lt;= Length is what lets the last step show the
    /// full line.
    /// </summary>
    private IEnumerator ShowText()
    {
        for (int i = 0; i <= fullText.Length; i++)
        {
            narratorText.text = fullText.Substring(0, i);
            yield return new WaitForSeconds(delay);
        }
    }

    /// <summary>
    /// Reached only through Invoke from Answer's question-1, answer-3 branch.
    /// </summary>
    private void CrashGame()
    {
        Application.Quit();
    }
}
