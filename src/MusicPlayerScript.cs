/*
 * Holds one AudioSource for music: PlayMusic swaps its clip and restarts it, and StopMusic stops
 * it.
 */
using System.Xml.Serialization;
using UnityEngine;
using UnityEngine.Audio;

public class MusicPlayerScript : MonoBehaviour
{

    public AudioSource audioSource;

    public void PlayMusic(AudioClip music)
    {
        audioSource.clip = music;
        audioSource.Play();
    }

    public void StopMusic()
    {
        audioSource.Stop();
    }
}
