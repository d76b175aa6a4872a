// Stand-in for the CrossApp cross-promotion SDK (CrossApp, CrossApp.UGUI): records and prints its requests; there are no apps to show.
using System;
using UnityEngine;

namespace CrossApp
{
    public enum Log
    {
        RequestAppData,
    }
}

namespace CrossApp.UGUI
{
    public class UILandScapeController : MonoBehaviour
    {
        public Action<CrossApp.Log, string> onLog;

        public void RequestAppData()
        {
            System.Console.WriteLine("[CrossApp] request app data");
            if (onLog != null)
                onLog(CrossApp.Log.RequestAppData, "no apps");
        }
    }
}
