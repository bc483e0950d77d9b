/*
 * Turns a door trigger into an answer button for the narrator's quiz. Once blue-screen mode is on,
 * the trigger instead shows blueScreenImage.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class DoorAnswerScript : MonoBehaviour
{
    private bool playerCharacterIsInArea = false;
    public int whichAnswer = 1;
    public NarratorDialogueScript narratorDialogueScript;
    public bool modeBlueScreen;
    public GameObject blueScreenImage;

    /// <summary>
    /// Takes no collider, so any collider entering counts, not only the player.
    /// </summary>
    public void OnTriggerEnter2D()
    {
        if (!modeBlueScreen)
        {
            playerCharacterIsInArea = true;
        }
        else
        {
            blueScreenImage.SetActive(true);
        }
    }

    public void Update()
    {
        if (playerCharacterIsInArea)
        {
            narratorDialogueScript.Answer(whichAnswer);
            playerCharacterIsInArea = false;
        }
    }

    public void ActivateBlueScreen()
    {
        modeBlueScreen = true;
    }
}
