/*
 * When the player-tagged collider enters this trigger, it plays the flee clip and starts moving
 * the object along x by speed units per second, with negative speed moving it left. Any collider
 * leaving the trigger destroys the object.
 */
using System.Runtime.CompilerServices;
using UnityEngine;
using UnityEngine.UIElements;

public class CatThenWereWolfScript : MonoBehaviour
{
    public float speed;
    private bool canMove = false;
    public SoundManagerScript soundManagerScript;
    public AudioClip fleeSound;

    private void OnTriggerEnter2D(Collider2D collider)
    {
        if (collider.CompareTag("PlayerCharacter"))
        {
            canMove = true;
            soundManagerScript.PlaySound(fleeSound);
        }
    }

    private void Update()
    {
        if (canMove)
        {
            transform.position = new Vector2(transform.position.x + speed * Time.deltaTime, transform.position.y);
        }
    }

    private void OnTriggerExit2D()
    {
        Destroy(gameObject);
    }
}
