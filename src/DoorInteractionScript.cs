using System.Collections;
using System.Collections.Generic;
using Unity.VisualScripting;
using UnityEngine;

public class DoorInteractionScript : MonoBehaviour
{
    private bool playerCharacterInArea = false;
    public Transform otherTeleporter;
    public Transform playerCharacter;
    public float timeBetweenRelaunchTeleporters;

    //si le joueur est dans la zone trigger, il peux téléporter, sinon il ne peux pas 
    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("PlayerCharacter"))
        {
            playerCharacterInArea = true;
        }
    }

    // si le joueur appuie sur E alors on attend quelque secondes avant de le téléporter 
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.E) && playerCharacterInArea)
        {
            // Each press while in the area queues one more teleport, so two presses within the
            // delay teleport twice. The move happens timeBetweenRelaunchTeleporters + 0.1 s after
            // the press, e.g. 1.1 s for a value of 1, even if the player has left the area by
            // then.
            Invoke("RefillTeleport", timeBetweenRelaunchTeleporters);
        }
    }

    private IEnumerator Teleport()
    {
        yield return new WaitForSeconds(0.1f);
        playerCharacter.transform.position = otherTeleporter.transform.position;
        Debug.Log("The player has been teleported");
    }

    // A chaque fois que le joueur le demande (en appuyant sur E et en étant dans la zone trigger) on lance la téléportation
    void RefillTeleport()
    {
        Debug.Log("The player can teleport again");
        // Started by name, which only finds a coroutine method on this same component.
        StartCoroutine("Teleport");
    }

    /// <summary>
    /// Takes no collider, so any collider leaving clears the flag, not only the player.
    /// </summary>
    public void OnTriggerExit2D()
    {
        playerCharacterInArea = false;
    }
}
