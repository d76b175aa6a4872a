using NLib;

/// <summary>
/// The game's vibrations: each reaches the device only while the user's vibration option is on.
/// </summary>
public static class VibrationManager
{
    public static void triggerSelection() { trigger("Selection"); }

    public static void triggerFailure() { trigger("Failure"); }

    public static void triggerWarning() { trigger("Warning"); }

    public static void triggerLightImpact() { trigger("LightImpact"); }

    static void trigger(string type)
    {
        if (NonMonoSingleton<User>.instance.userInfo.isActiveVibration)
        {
            Haptics.trigger(type);
        }
    }
}
