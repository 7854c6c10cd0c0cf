using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays the game's sounds through AudioSources added to the sound holder, one for each sound,
/// with the clips from Resources "Sounds/name".
/// </summary>
public class SoundController
{
    Dictionary<string, AudioSource> sources = new Dictionary<string, AudioSource>();
    AudioSource specialPowerSound;

    AudioSource GetSource(GameObject holder, string soundName)
    {
        AudioSource source;
        if (!sources.TryGetValue(soundName, out source) || source == null)
        {
            source = holder.AddComponent<AudioSource>();
            source.clip = Resources.Load<AudioClip>("Sounds/" + soundName);
            sources[soundName] = source;
        }
        return source;
    }

    /// <summary>
    /// Plays a sound once; with randomPitch the pitch varies a little from one play to the next.
    /// </summary>
    public void AddFxSound(GameObject holder, string soundName, bool randomPitch = true)
    {
        AudioSource source = GetSource(holder, soundName);
        source.pitch = randomPitch ? Random.Range(0.9f, 1.1f) : 1f;
        source.Play();
    }

    /// <summary>
    /// A sound that loops for the whole run, such as the footsteps.
    /// </summary>
    public void AddSpecialSound(GameObject holder, string soundName)
    {
        AudioSource source = GetSource(holder, soundName);
        source.loop = true;
        source.Play();
    }

    /// <summary>
    /// The looping sound of the special power, whose volume SetVolumeOnSpecialPowerSound sets.
    /// </summary>
    public void AddSpecialPowerSound(GameObject holder, string soundName)
    {
        specialPowerSound = GetSource(holder, soundName);
        specialPowerSound.loop = true;
        specialPowerSound.Play();
    }

    public void SetVolumeOnSpecialPowerSound(float volume)
    {
        if (specialPowerSound != null)
        {
            specialPowerSound.volume = volume;
        }
    }
}
