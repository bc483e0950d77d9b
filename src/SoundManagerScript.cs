/*
 * Plays one clip at a time on a shared AudioSource; a new clip replaces and restarts whatever was
 * playing.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Audio;

public class SoundManagerScript : MonoBehaviour
{
    public AudioSource audioSource;

    public void PlaySound(AudioClip audioClip)
    {
        audioSource.clip = audioClip;
        audioSource.Play();
    }
}
