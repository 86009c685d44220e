using System;
using System.Collections.Generic;
using System.Linq;

namespace LocalGPRSserver
{
    /// <summary>
    /// Returned by the interfacer's OnlineContainers event
    /// </summary>
    public class LGPRS_OnlineContainersEventArgs : EventArgs
    {
        /// <summary>
        /// Container ID will be key in this dictionary, value is data below from LGMS
        /// </summary>
        public Dictionary<string, OnlineData> OnlineContainersList = new Dictionary<string, OnlineData>();

        /// <summary>
        /// Retrieves online Data class items from LGMS, puts data into a dictionary
        /// </summary>
        /// <param name="containerID"></param>
        /// <param name="seemsOnline"></param>
        /// <param name="lastContactUTC"></param>
        /// <param name="lastConnectUTC"></param>
        /// <param name="lastDisconnectUTC"></param>
        public void AddOnlineData(string containerID, bool seemsOnline, DateTime lastContactUTC, DateTime lastConnectUTC, DateTime lastDisconnectUTC)
        {
            // Null, empty or whitespace-only IDs are silently dropped, because the ID is the
            // dictionary key.
            if (!string.IsNullOrWhiteSpace(containerID))
            {
                // If the same ID is added twice, the first entry wins; the later data is thrown
                // away and only a debug message is written, which does not show in release builds.
                if (!this.OnlineContainersList.ContainsKey(containerID))
                {
                    this.OnlineContainersList.Add(containerID, new OnlineData(seemsOnline, lastContactUTC, lastConnectUTC, lastDisconnectUTC));
                }
                else
                {
                    //Can only happen in the first LGMSclient.ConnectionThreadMethod()
                    System.Diagnostics.Debug.WriteLine("LGMSclient.Online(): containerID already exists in the online list!");
                }
            }//eoif
        }//eom

        /// <summary>
        /// Data structure for the LGPRS_OnlineContainersEventArgs container
        /// </summary>
        public class OnlineData
        {
            /// <summary>
            /// True: we know that this containers has an active connection through GPRS (has TCP protocol ESTABLISHED)
            /// </summary>
            public bool SeemsOnline { get; set; }

            /// <summary>
            /// UTC time of last data exchange (T1, T17 or T33  OR T18 or T34 / i.e. send or receive)
            /// </summary>
            public DateTime LastContactUTC { get; set; }

            /// <summary>
            /// UTC time of the GPRS connection set in the GPRS network
            /// </summary>
            public DateTime LastConnectUTC { get; set; }

            /// <summary>
            /// UTC time of the GPRS disconnect set in the GPRS network
            /// </summary>
            public DateTime LastDisconnectUTC { get; set; }

            /// <summary>
            /// Constructor
            /// </summary>
            /// <param name="seemsOnline"></param>
            /// <param name="lastContactUTC"></param>
            /// <param name="lastConnectUTC"></param>
            /// <param name="lastDisconnectUTC"></param>
            public OnlineData(bool seemsOnline, DateTime lastContactUTC, DateTime lastConnectUTC, DateTime lastDisconnectUTC)
            {
                // Times are taken as given and not converted, so callers must pass UTC values to
                // match the property names.
                this.SeemsOnline = seemsOnline;
                this.LastContactUTC = lastContactUTC;
                this.LastConnectUTC = lastConnectUTC;
                this.LastDisconnectUTC = lastDisconnectUTC;
            }
        }//eoc LGPRS_OnlineContainersEventArgs.OnlineData

    }//eoc LGPRS_OnlineContainersEventArgs
}//eons LocalGPRSserver
