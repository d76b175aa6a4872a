// Stand-in for the Firebase Analytics SDK (Firebase.Analytics): prints each event and user property it is given.
namespace Firebase.Analytics
{
    public static class FirebaseAnalytics
    {
        public static void LogEvent(string name)
        {
            System.Console.WriteLine("[Firebase] event " + name);
        }

        public static void LogEvent(string name, string parameterName, string parameterValue)
        {
            System.Console.WriteLine("[Firebase] event " + name + " " + parameterName + "=" + parameterValue);
        }

        public static void SetUserProperty(string name, string property)
        {
            System.Console.WriteLine("[Firebase] user property " + name + "=" + property);
        }
    }
}
