// Stand-in for the device's haptic feedback: prints each vibration asked for.
public static class Haptics
{
    public static void trigger(string type)
    {
        System.Console.WriteLine("[Vibration] " + type);
    }
}
