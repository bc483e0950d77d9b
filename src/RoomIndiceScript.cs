/*
 * Reports this trigger's roomIndice to the narrator each time the player-tagged collider enters,
 * so re-entering replays that room's line.
 */
using UnityEngine;

public class RoomIndiceScript : MonoBehaviour
{
    public int roomIndice;
    public NarratorScript narratorScript;

    public void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("PlayerCharacter"))
        {
            narratorScript.GetRoomIndice(roomIndice);
        }
    }
}
