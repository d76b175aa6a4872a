// Stand-in for the maker's NLib: SystemHelper, the network check and time left until a saved date.
using System;
using System.Net.NetworkInformation;

namespace NLib
{
    public static class SystemHelper
    {
        public static bool isInternetReachable()
        {
            return NetworkInterface.GetIsNetworkAvailable();
        }

        /// <summary>Seconds from now until the date (as DateTime.ToString() wrote it); 0 when there is none.</summary>
        public static double getRemainSecondFromNow(string dateTime)
        {
            DateTime time;
            if (string.IsNullOrEmpty(dateTime) || DateTime.TryParse(dateTime, out time) == false)
                return 0;
            return (time - DateTime.Now).TotalSeconds;
        }
    }
}
