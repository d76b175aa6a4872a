using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Text by string id from String/&lt;GameSettings app.language&gt;.json, read on first use; with arguments the
/// text is a format string.
/// </summary>
public static class StringHelper
{
    private static Dictionary<int, string> s_strings;

    public static string get(eString id, params object[] args)
    {
        return get((int)id, args);
    }

    public static string get(int id, params object[] args)
    {
        if (s_strings == null)
        {
            s_strings = JsonConvert.DeserializeObject<Dictionary<int, string>>(
                Resources.Load<TextAsset>("String/" + GameSettings.instance.app.language).text);
        }

        string text = s_strings[id];
        return args.Length == 0 ? text : string.Format(text, args);
    }
}
