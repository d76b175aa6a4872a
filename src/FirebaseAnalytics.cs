/// <summary>
/// The game's analytics calls, forwarded to the Firebase Analytics SDK.
/// </summary>
public static class FirebaseAnalytics
{
    /// <summary>
    /// Logs a bare event under the given name, with no parameters.
    /// </summary>
    public static void logEvent(string name)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(name);
    }

    public static void logEvent(string name, string parameterName, string parameterValue)
    {
        Firebase.Analytics.FirebaseAnalytics.LogEvent(name, parameterName, parameterValue);
    }

    public static void setUserPropertyGold(long gold)
    {
        // Gold goes to the User_Gold user property as its decimal text.
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("User_Gold", gold.ToString());
    }

    public static void setUserPropertyUpgrade(string name, int level)
    {
        // The upgrade's name is itself the property name, and its level is sent as text.
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty(name, level.ToString());
    }

    public static void setUserPropertyCaughtFish(long caughtFishCount)
    {
        // The caught count is sent as text under User_CaughtFish.
        Firebase.Analytics.FirebaseAnalytics.SetUserProperty("User_CaughtFish", caughtFishCount.ToString());
    }
}
