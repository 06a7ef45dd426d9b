/*
 * Plays the Soundz clip at the given index through sound and sets the volume of what sound.Play
 * returns to that entry's volume.
 */
using UnityEngine;
using System;

[Serializable]
public struct SoundWithVolume
{
    public AudioClip s;
    public float volume;
}
public class MultiMyPlay : DALLETROBase {
    public SoundWithVolume[] Soundz;
    void Start()
    {
    }
    void Update()
    {
    }
    public void Play(int Index)
    {
        var entry = Soundz[Index];
        sound.Play(entry.s).volume = entry.volume;
    }
}
