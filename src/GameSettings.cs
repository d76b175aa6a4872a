/*
 * Parses the settings text with Json.NET into nested section objects whose properties match the
 * JSON keys; a section missing from the file stays null.
 */
using Newtonsoft.Json;
using UnityEngine;

/// <summary>
/// Settings from Resources/GameSettings.json, read on first use.
/// </summary>
public class GameSettings
{
    public class MsgSetting
    {
        public int oneTimeProcessCount { get; set; }
    }

    public class FishingLineSetting
    {
        public float defaultFishLineDistance { get; set; }
    }

    public class FishingSetting
    {
        public FishingLineSetting fishingLine { get; set; }
    }

    public class AppSetting
    {
        /// <summary>
        /// Json.NET reads an enum from either its name as a string or its number.
        /// </summary>
        public eLanguage language { get; set; }
    }

    private static GameSettings s_instance;

    public static GameSettings instance
    {
        get
        {
            if (s_instance == null)
            {
                // The asset is loaded by name without the extension, and the parsed object is
                // reused by every later call.
                s_instance = JsonConvert.DeserializeObject<GameSettings>(Resources.Load<TextAsset>("GameSettings").text);
            }
            return s_instance;
        }
    }

    public MsgSetting msg { get; set; }
    public FishingSetting fishing { get; set; }
    public AppSetting app { get; set; }
}
