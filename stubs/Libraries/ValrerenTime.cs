// Stand-in for the time library ValrerenTimeHandling, which can't be had here: only the member
// this project calls.
using System;

namespace ValrerenTimeHandling
{
    public static class ValrerenTime
    {
        /// <summary>
        /// The current time in UTC.
        /// </summary>
        public static DateTime UtcNow
        { get { return DateTime.UtcNow; } }
    }
}
