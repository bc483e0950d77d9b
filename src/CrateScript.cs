/*
 * Tells the narrator to give its crate line whenever the player-tagged collider enters this
 * trigger.
 */
using UnityEngine;

public class CrateScript : MonoBehaviour
{
    public NarratorScript narratorScript;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("PlayerCharacter"))
        {
            narratorScript.CantClimbOnTheCrate();
        }

    }
}
