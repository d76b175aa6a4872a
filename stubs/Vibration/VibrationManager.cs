// Stand-in for the device's haptic feedback: prints each vibration asked for.
public static class VibrationManager
{
    public static void triggerSelection() { trigger("Selection"); }

    public static void triggerFailure() { trigger("Failure"); }

    public static void triggerWarning() { trigger("Warning"); }

    public static void triggerLightImpact() { trigger("LightImpact"); }

    static void trigger(string type)
    {
        System.Console.WriteLine("[Vibration] " + type);
    }
}
