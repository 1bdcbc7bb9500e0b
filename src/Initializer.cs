/*
 * Static startup. Awake runs its settings only once because of the _awaked guard. Init loads
 * resources, the balance stat data and the language table, and throws if either loader reports
 * failure.
 */
using System;
using UnityEngine;

public static class Initializer
{
    private static bool _awaked = false;
    private static bool _inited = false;

    public static void Awake()
    {
        if (_awaked == true)
        {
            return;
        }
        _awaked = true;

        // Unity honours targetFrameRate only while vSyncCount is 0, so both lines are needed to
        // cap at 30.
        QualitySettings.vSyncCount = 0;
        Application.targetFrameRate = 30;
    }
    public static void Init()
    {
        Res.Load();

        //load from resource: stat file
        TextAsset statFile = Resources.Load<TextAsset>("Data/balance");
        if (false == game.Stat.LoadData(statFile.bytes))
        {
            throw new Exception("load from local statFile FAILED !!!");
        }

        //load from resource: langstr file
        string language;
        // Any system language other than Korean falls back to the "English" column.
        if (Application.systemLanguage == SystemLanguage.Korean)
        {
            language = "Korean";
        }
        else
        {
            language = "English";
        }

        TextAsset langFile = Resources.Load<TextAsset>("Data/lang");
        if (false == Lang.Init(language, langFile.text))
        {
            throw new Exception("load from local langstr FAILED !!!");
        }
        
    }
}
