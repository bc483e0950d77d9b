/*
 * Lets the player set off the narrator's flashbang once, by standing in the trigger and pressing
 * E.
 */
using UnityEngine;

public class SwitchScript : MonoBehaviour
{

    //Switch script gère tout le system d'allumage et d'extinction de lumiere 
    private bool isLightSwitchOn = false;
    public bool isLightSwitch = true;
    public bool canSwitchAgain = true;
    private bool playerInArea = false;
    public NarratorScript narratorScript;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("PlayerCharacter"))
        {
            playerInArea = true;
        }
    }

    private void Update()
    {
        // Clearing playerInArea means another press needs a fresh trigger entry. Because
        // canSwitchAgain then becomes false below, this block does nothing from then on.
        if (playerInArea && Input.GetKeyDown(KeyCode.E) && canSwitchAgain)
        {
            isLightSwitchOn = true;
            playerInArea = false;
        }
        if(isLightSwitchOn)
        {
            Debug.Log("Here");
            narratorScript.Flashbang();
            isLightSwitchOn = false;
            canSwitchAgain = false; 
        }
    }

    /// <summary>
    /// Takes no collider, so any collider leaving clears playerInArea.
    /// </summary>
    private void OnTriggerExit2D()
    {
        playerInArea = false;
    }
}
