/*
 * Parses a tab-separated string table. The header row names the language columns, and each later
 * row maps its first column to the cell in the chosen language's column. Init must run before Get
 * or DebugPrint, because _map is created there. Get returns null for unknown keys.
 */
using System.IO;
using System.Text;
using System.Collections.Generic;
using UnityEngine;
using game;

public static class Lang
{
    private static string _lang;
    private static Dictionary <string, string> _map;

    public static bool Init(string language, string text)
    {
        _lang = language;
        _map = new Dictionary<string, string> ();

        MemoryStream memoryStream = new MemoryStream(Encoding.UTF8.GetBytes(text));
        StreamReader reader = new StreamReader(memoryStream);

        // Reading the header here consumes it, so the loop below sees only data rows.
        int l = GetHeaderColumnNoByLang(reader);
        if (l == -1)
        {
            // The map has already been reset to empty when this returns false.
            return false;
        }

        string line;
        while ((line = reader.ReadLine()) != null)
        {
            string[] columns = line.Split('\t');
            // Short rows are skipped: with l = 2, the row "KEY\tHello" has 2 columns, which is not
            // more than 2.
            if (columns.Length > l)
            {
                // Keys in the first column must be unique, because Dictionary.Add throws on a
                // repeat.
                _map.Add(columns[0], columns[l]);
            }
        }

        reader.Dispose();
        memoryStream.Dispose();
        return true;
    }

    public static string Get(string key)
    {
        if (false == _map.ContainsKey(key))
        {
            return null;
        }
        return _map[key];
    }

    public static void DebugPrint()
    {
        foreach (var kvp in _map)
        {
            Debug.Log("LangStr:" + kvp.Key + "/" + kvp.Value);
        }
    }

    private static int GetHeaderColumnNoByLang(StreamReader reader)
    {
        string headerLine = reader.ReadLine();
        if(null == headerLine)
        {
            return -1;
        }

        string[] header = headerLine.Split('\t');
        for (int i = 0; i < header.Length; i++)
        {
            // The match is exact and case-sensitive.
            if (_lang == header[i])
            {
                return i;
            }
        }
        return -1;
    }
}
