// Stand-in for the maker's NLib: TimeHelper, time spans as text.
using System;

namespace NLib
{
    public static class TimeHelper
    {
        /// <summary>"MM:SS", the minutes counted in full (75:05 for 1h15m5s).</summary>
        public static string timeSpan_MMSS(TimeSpan timeSpan)
        {
            return string.Format("{0:00}:{1:00}", (int)timeSpan.TotalMinutes, timeSpan.Seconds);
        }
    }
}
