/*
 * Carries a snapshot of system state with an event; every value is set once by the constructor and
 * can be read but not written by handlers.
 */
using System;

namespace LocalGPRSserver
{
    public class LGPRS_SystemUpdatedEventArgs : EventArgs
    {
        public bool IsActive { get; private set; }
        public bool IsOK { get; private set; }
        public bool CMNconnected { get; private set; }
        public string LastContainer { get; private set; }
        public TimeSpan TimeSinceActivity { get; private set; }

        /// <summary>
        /// Arguments are stored unchecked, so a null lastContainer stays null.
        /// </summary>
        public LGPRS_SystemUpdatedEventArgs(bool isActive, bool isOK, bool cmnConnected, string lastContainer, TimeSpan timeSinceActivity)
        {
            this.IsActive = isActive;
            this.IsOK = isOK;
            this.CMNconnected = cmnConnected;
            this.LastContainer = lastContainer;
            this.TimeSinceActivity = timeSinceActivity;
        }
    }
}
