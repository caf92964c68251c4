/*
 * Returns the audio source's playback position as a percentage of its clip length.
 */
using System;
using UnityEngine;
using Object = System.Object;
using Random = UnityEngine.Random;

public static class AudioUtil
{
    public static float GetAudioPlayedPercentage(AudioSource source)
    {
        return (source.time / source.clip.length) * 100;
    }
}
