using game;
using UnityEngine;

/// <summary>
/// Unit sounds from Resources/Sounds/{uid}_{type}, loaded on first use.
/// </summary>
public static class SoundManager
{
    public enum TYPE
    {
        MOVE,
        DIE
    }

    private const float VOLUME = 1.0f;

    public static bool BGM_ENABLED = true;

    private static MultiKeyDictionary<UID, TYPE, SoundObject> _sounds = new MultiKeyDictionary<UID, TYPE, SoundObject>();

    /// <summary>
    /// Plays on the sound's own source.
    /// </summary>
    public static void Play(UID uid, TYPE type)
    {
        Get(uid, type).Play();
    }

    /// <summary>
    /// Plays on the given source, so the sound follows its object.
    /// </summary>
    public static void Play(UID uid, TYPE type, AudioSource source)
    {
        source.clip = Get(uid, type).audio.clip;
        source.Play();
    }

    private static SoundObject Get(UID uid, TYPE type)
    {
        if (!_sounds.ContainsKey(uid, type))
            _sounds[uid].Add(type, new SoundObject(Resources.Load<AudioClip>("Sounds/" + uid + "_" + type), VOLUME));
        return _sounds[uid][type];
    }
}
