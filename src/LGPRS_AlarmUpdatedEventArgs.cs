using System;
using System.Linq;

namespace LocalGPRSserver
{
    /// <summary>
    /// Returned by the AlarmDataUpdated event
    /// </summary>
    public class LGPRS_AlarmUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// True: We cannot find the LGMS services we need.
        /// </summary>
        public bool? LGMSservicesNotRunning { get; set; }

        /// <summary>
        /// True: cannot get a connection to the LGMS service
        /// </summary>
        public bool? NoLGMSconnection { get; set; }

        /// <summary>
        /// True: The LGMS service cannot open the database it uses
        /// </summary>
        public bool? LGMScannotOpenDatabase { get; set; }

        /// <summary>
        /// True: The LGMS service is ok, but login failed using creditionals specified in Web.config
        /// </summary>
        public bool? LGMSloginFailed { get; set; }

        /// <summary>
        /// True: The LGMS service is on awaiting connection from the CMN transmitter, but no CMN connected
        /// </summary>
        public bool? NoCMNconnection { get; set; }

        /// <summary>
        /// True: If we encounter some other kind of error 
        /// </summary>
        public bool? LGPRSotherError { get; set; }
        
        /// <summary>
        /// True: We cannot listen to LGMS event notifications
        /// </summary>
        public bool? LGPRScommandExecutionError { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="lGMSservicesNotRunning"></param>
        /// <param name="noLGMSconnection"></param>
        /// <param name="lGMScannotOpenDatabase"></param>
        /// <param name="lGMSloginFailed"></param>
        /// <param name="noCMNconnection"></param>
        /// <param name="lGPRSotherError"></param>
        /// <param name="lGPRScommandExecutionError"></param>
        public LGPRS_AlarmUpdatedEventArgs(bool? lGMSservicesNotRunning = null,
            bool? noLGMSconnection = null,
            bool? lGMScannotOpenDatabase = null,
            bool? lGMSloginFailed = null,
            bool? noCMNconnection = null,
            bool? lGPRSotherError = null,
            bool? lGPRScommandExecutionError = null)
        {
            // Each flag is a three-state value: null means this event says nothing about that
            // condition, so a receiver should only update the alarms that carry true or false. For
            // example, new LGPRS_AlarmUpdatedEventArgs(noCMNconnection: false) clears only the CMN
            // alarm and leaves the other six untouched.
            LGMSservicesNotRunning = lGMSservicesNotRunning;
            NoLGMSconnection = noLGMSconnection;
            LGMScannotOpenDatabase = lGMScannotOpenDatabase;
            LGMSloginFailed = lGMSloginFailed;
            NoCMNconnection = noCMNconnection;
            LGPRSotherError = lGPRSotherError;
            // Every parameter defaults to null, so a call with no arguments creates an event that
            // changes no alarm state.
            LGPRScommandExecutionError = lGPRScommandExecutionError;
        }

    }//eoc LGPRS_AlarmUpdatedEventArgs
}//eons LocalGPRSserver
