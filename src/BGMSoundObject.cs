/*
 * A sound object whose Play starts audio only while SoundManager.BGM_ENABLED is true.
 */
using UnityEngine;

public class BGMSoundObject : SoundObject
{
    public BGMSoundObject(AudioClip clip, float vol, bool loop = false)
        : base(clip, vol, loop)
    {

    }

    public override void Play()
    {
        if (SoundManager.BGM_ENABLED)
        {
            audio.Play();
        }
    }

}
