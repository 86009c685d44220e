using System;
using System.Collections.Generic;
using RMMPlus.Telegrams;

namespace LocalGPRSserver
{
    /// <summary>
    /// Returned by the ContainerUpdated event
    /// </summary>
    public class LGPRS_ContainerUpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Container ID
        /// </summary>
        public string ContainerID { get; set; }
            
        /// <summary>
        /// Container monitored (up to date)
        /// </summary>
        public bool LGPRSmonitored { get; set; }

        /// <summary>
        /// Container data OK which implies LGPRSmonitored=true
        /// </summary>
        public bool LGPRSdataOK { get; set; }

        /// <summary>
        /// Tlg17 received
        /// </summary>
        public Telegram_17 Tlg17actual { get; set; }

        /// <summary>
        /// Historic/old Tlg17s in RAW form (for displaying)
        /// </summary>
        public List<byte[]> Tlg17historic { get; set; }

        /// <summary>
        /// T33 associated with the T17
        /// </summary>
        public Telegram_33 NewestT33 { get; set; }

        /// <summary>
        /// Time for T33 file update setting in UTC
        /// </summary>
        public DateTime UTCupdateTimeOfNewestT33 { get; set; }

        /// <summary>
        /// Historic/old Tlg33s (and associated receive time) for this container
        /// </summary>
        public List<LGPRS_Telegram33info> OlderTlg33s { get; set; }

        /// <summary>
        /// Constructor prefilling most fields
        /// </summary>
        /// <param name="t17"></param>
        public LGPRS_ContainerUpdatedEventArgs(Telegram_17 t17)
        {
            // Throws NullReferenceException if t17 is null, so callers without a telegram must use
            // the other constructor.
            ContainerID = t17.ContainerID;
            // A processed Tlg17 means the container is both monitored and has data, so both flags
            // are forced true here regardless of any earlier state.
            LGPRSmonitored = true; //if Tlg17 is processed, container is both monitored and has data available
            LGPRSdataOK = true;
            Tlg17actual = t17;
            // History and T33 data start out null, not empty; the caller fills them in afterwards,
            // and consumers must check for null before use.
            Tlg17historic = null;
            NewestT33 = null;
            OlderTlg33s = null;
        }

        /// <summary>
        /// Constuctor for situations where there is no T17 to process
        /// </summary>
        /// <param name="containerID"></param>
        /// <param name="isMonitored"></param>
        /// <param name="isDataOK"></param>
        public LGPRS_ContainerUpdatedEventArgs(string containerID, bool isMonitored, bool isDataOK)
        {
            // Nothing enforces the documented rule that LGPRSdataOK implies LGPRSmonitored; a
            // caller passing (false, true) gets exactly that combination.
            ContainerID = containerID;
            LGPRSmonitored = isMonitored;
            LGPRSdataOK = isDataOK;

            // With no T17 there is no telegram payload, so every data field stays null and only
            // the ID and the two flags carry information.
            Tlg17actual = null;
            Tlg17historic = null;
            NewestT33 = null;
            OlderTlg33s = null;
        }

    }//eoc LGPRS_ContainerUpdatedEventArgs


    /// <summary>
    /// Container for a T33 and the time it was received (UTC)
    /// </summary>
    [Serializable]
    public class LGPRS_Telegram33info
    {
        /// <summary>
        /// Raw Telegram33 as bytes
        /// </summary>
        public byte[] TheTelegram { get; private set; }

        /// <summary>
        /// RX Datetime for the Telegram33 (UTC)
        /// </summary>
        public DateTime RXdt { get; private set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="data"></param>
        /// <param name="rx_time"></param>
        public LGPRS_Telegram33info(byte[] data, DateTime rx_time)
        {
            // The array reference is stored as given, so later changes to the caller's array show
            // up in this object too.
            TheTelegram = data;
            RXdt = rx_time;
        }
    }//eoc LGPRS_Telegram33info


    /// <summary>
    /// Returned when a T33 has been updated
    /// </summary>
    public class LGPRS_Telegram33UpdatedEventArgs : EventArgs
    {
        /// <summary>
        /// Newest T33
        /// </summary>
        public Telegram_33 NewestT33 { get; set; }

        /// <summary>
        /// Time for T33 file update setting in UTC
        /// </summary>
        public DateTime UTCupdateTimeOfNewestT33 { get; set; }

        /// <summary>
        /// Historic/old Tlg33s (and associated receive time)
        /// </summary>
        public List<LGPRS_Telegram33info> OlderTlg33s { get; set; }

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="newestT33"></param>
        /// <param name="utcUpdateTimeOfNewestT33"></param>
        public LGPRS_Telegram33UpdatedEventArgs(Telegram_33 newestT33, DateTime utcUpdateTimeOfNewestT33)
        {
            // OlderTlg33s is left null; subscribers must handle a missing history list.
            NewestT33 = newestT33;
            UTCupdateTimeOfNewestT33 = utcUpdateTimeOfNewestT33;
            OlderTlg33s = null;
        }
    }//eoc LGPRS_Telegram33UpdatedEventArgs

}//eons LocalGPRSserver
