/// <summary>
/// Resources paths of the sounds.
/// </summary>
public class eResource
{
    /// <summary>
    /// The paths are relative to a Resources folder and have no file extension, and each constant
    /// is named after the last part of its path.
    /// </summary>
    public const string BgmCartoon = "Sound/BgmCartoon";
    public const string SeBite = "Sound/SeBite";
    public const string SeDiscovery = "Sound/SeDiscovery";
    public const string SeFail = "Sound/SeFail";
    public const string SeFishFlap = "Sound/SeFishFlap";
    public const string SeGetCoin = "Sound/SeGetCoin";
    public const string SeSuccess = "Sound/SeSuccess";
    public const string SeWhip = "Sound/SeWhip";
}
