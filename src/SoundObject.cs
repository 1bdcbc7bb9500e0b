using UnityEngine;

/// <summary>
/// A clip with its own AudioSource, kept across scenes.
/// </summary>
public class SoundObject
{
    public AudioSource audio;

    public SoundObject(AudioClip clip, float vol, bool loop = false)
    {
        GameObject obj = new GameObject("Sound " + clip.name);
        Object.DontDestroyOnLoad(obj);
        audio = obj.AddComponent<AudioSource>();
        audio.clip = clip;
        audio.volume = vol;
        audio.loop = loop;
    }

    public virtual void Play()
    {
        audio.Play();
    }
}
