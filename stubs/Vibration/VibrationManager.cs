// Stand-in for the device's haptic feedback: records and prints each vibration asked for.
using System.Collections.Generic;

public static class VibrationManager
{
    public static List<string> triggered { get; } = new List<string>();

    public static void triggerSelection() { trigger("Selection"); }

    public static void triggerFailure() { trigger("Failure"); }

    public static void triggerWarning() { trigger("Warning"); }

    public static void triggerLightImpact() { trigger("LightImpact"); }

    static void trigger(string type)
    {
        triggered.Add(type);
        System.Console.WriteLine("[Vibration] " + type);
    }
}
