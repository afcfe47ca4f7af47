/*
 * Plays effects and looping music through the scene's instance, which registers itself on Awake
 * and starts the music on Start. Both paths check SetManager.SoundMute: while it is set, effects
 * are skipped and the music is stopped.
 */
using System;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager Instance;

    public AudioSource effectSource;
    public AudioSource musicSource;
    public AudioClip[] clips;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        PlayBGM();
    }

    public void PlayAudio(string name)
    {
        if (!SetManager.Instance.SoundMute)
        {
            effectSource.PlayOneShot(Array.Find(clips, clip => clip.name == name));
        }
    }

    public void PlayBGM()
    {
        if (SetManager.Instance.SoundMute)
        {
            musicSource.Stop();
        }
        else
        {
            musicSource.Play();
        }
    }
}
