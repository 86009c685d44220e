/*
 * Tracks which containers the gateway is monitoring and whether their data is still fresh, and
 * passes interfacer events on to the host as static events. The constructor builds a database
 * connection string and a status URL from configuration and "X=value" parameters. It then starts
 * the interfacer and subscribes to its telegram, online-list, command and error events. Two timers
 * drive the rest: a 2.8 s poller reads the gateway state from a JSON web service with retry
 * hysteresis, and a 15 s obsoletion check turns that state into the active flag and clears data
 * that has aged past the limit. The container dictionary is shared by timer threads, interfacer
 * callbacks and public callers, so each access to it takes its lock.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Configuration;
using System.Timers;
using System.Net;
using System.Runtime.Serialization.Json;
using System.IO;

using ValrerenTimeHandling;
using RMMPlus.Telegrams;




namespace LocalGPRSserver
{
    /// <summary>
    /// The public events are static while the state is per instance, so every instance raises into
    /// the same subscriber lists.
    /// </summary>
    public class LGPRSserver
    {
        #region Private fields and types

        /// <summary>
        /// Per-container state held in m_KnownContainers. A new entry starts unmonitored, with data
        /// not OK, an empty IMEI and LastUpdateTime at DateTime.MinValue, which the online handler
        /// treats as never updated.
        /// </summary>
        class ContainerStatusData
        { bool m_IsMonitored;
          bool m_IsDataOK;
          DateTime m_LastUpdateTime;
          string m_IMEInumber;
        
          public bool IsMonitored
          { get { return m_IsMonitored; } set { m_IsMonitored = value; } }
          public bool IsDataOK
          { get { return m_IsDataOK; } set { m_IsDataOK = value; } }
          public DateTime LastUpdateTime
          { get { return m_LastUpdateTime; } set { m_LastUpdateTime = value; } }
          public string IMEInumber
          { get { return m_IMEInumber; } set { m_IMEInumber = value; } }

          public ContainerStatusData()
          { IsMonitored = false;
            IsDataOK = false;
            LastUpdateTime = DateTime.MinValue;
            IMEInumber = string.Empty;
          }
        }

        /// <summary>
        /// The constructor joins these parts in order into m_StatusRequest. The address, port, path
        /// and request parts can each be replaced by the A=, B=, C= and S= parameters.
        /// </summary>
        private const string c_StandardBasicURLpart1 = "http://";
        private const string c_StandardBasicURLaddress = "203.0.113.10";
        private const string c_StandardBasicURLpart3 = ":";
        private const string c_StandardBasicURLport = "8000";
        private const string c_StandardBasicURLpart5 = "/";
        private const string c_StandardBasicURLremainder = "emerson/v1/";
        private const string c_StandardBasicURLstatusRequest = "status";
        private const string c_StatusRequest = "status";

        // Official events:
        public static event EventHandler<LGPRS_ContainerUpdatedEventArgs> ContainerUpdated;
        /// <summary>
        /// Static events are raised with a null sender, so subscribers can tell containers apart
        /// only by the event arguments.
        /// </summary>
        private void On_ContainerUpdated(LGPRS_ContainerUpdatedEventArgs args) 
        { if (ContainerUpdated != null)
              ContainerUpdated(null, args);
        }
        public static event EventHandler<LGPRS_SystemUpdatedEventArgs> SystemDataUpdated;
        private void On_SystemDataUpdated(LGPRS_SystemUpdatedEventArgs args) 
        { if (SystemDataUpdated != null)
              SystemDataUpdated(null, args);
        }
        public static event EventHandler<LGPRS_AlarmUpdatedEventArgs> AlarmDataUpdated;
        /// <summary>
        /// Running merge of every alarm report. It starts with all flags null, so the combined
        /// state counts as not OK until each of the seven flags has been reported false at least
        /// once.
        /// </summary>
        LGPRS_AlarmUpdatedEventArgs m_CurrentAlarmStatus = new LGPRS_AlarmUpdatedEventArgs(null, null, null, null, null, null, false);
        private void On_AlarmDataUpdated(LGPRS_AlarmUpdatedEventArgs args)
        { if (AlarmDataUpdated != null)
              AlarmDataUpdated(null, args);
          // Only flags that a report sets (non-null) overwrite the stored value, and null means
          // unchanged. Example: a report with only NoCMNconnection = true leaves the six other
          // stored flags as they were.
          if (args.LGMSservicesNotRunning != null)
              m_CurrentAlarmStatus.LGMSservicesNotRunning = args.LGMSservicesNotRunning.Value;
          if (args.LGMScannotOpenDatabase != null)
              m_CurrentAlarmStatus.LGMScannotOpenDatabase = args.LGMScannotOpenDatabase.Value;
          if (args.LGMSloginFailed != null)
              m_CurrentAlarmStatus.LGMSloginFailed = args.LGMSloginFailed.Value;
          if (args.LGPRScommandExecutionError != null)
              m_CurrentAlarmStatus.LGPRScommandExecutionError = args.LGPRScommandExecutionError.Value;
          if (args.LGPRSotherError != null)
              m_CurrentAlarmStatus.LGPRSotherError = args.LGPRSotherError.Value;
          if (args.NoCMNconnection != null)
              m_CurrentAlarmStatus.NoCMNconnection = args.NoCMNconnection.Value;
          if (args.NoLGMSconnection != null)
              m_CurrentAlarmStatus.NoLGMSconnection = args.NoLGMSconnection.Value;
          // These are comparisons on nullable flags, where null == false is false, so a flag that
          // has never been reported keeps allOK false.
          bool allOK = ((m_CurrentAlarmStatus.LGMSservicesNotRunning == false) &&
                        (m_CurrentAlarmStatus.LGMScannotOpenDatabase == false) &&
                        (m_CurrentAlarmStatus.LGMSloginFailed == false) &&
                        (m_CurrentAlarmStatus.LGPRScommandExecutionError == false) &&
                        (m_CurrentAlarmStatus.LGPRSotherError == false) &&
                        (m_CurrentAlarmStatus.NoCMNconnection == false) &&
                        (m_CurrentAlarmStatus.NoLGMSconnection == false));
          // CMN counts as in alarm only when NoCMNconnection has been reported true; null (never
          // reported) counts as not in alarm.
          UpdateStatus(allOK, ((m_CurrentAlarmStatus.NoCMNconnection != null) && 
                               (m_CurrentAlarmStatus.NoCMNconnection == true)));
        }
        /// <summary>
        /// ExecuteCommand and CancelCommand check for a subscriber here and do nothing without one.
        /// </summary>
        public static event EventHandler<CommandExecutionEventArgs> CommandResult;

        #endregion

        /// <summary>
        /// Each of these public wrappers takes the dictionary lock before calling the private
        /// helper, which assumes the lock is already held.
        /// </summary>
        public void ContainerDeleted(string containerID)
        { lock (m_KnownContainers) ForgetContainer(containerID); }
        /// <summary>
        /// For a container that is already known, this resets IsMonitored to false and the IMEI to
        /// empty, while keeping its last update time and data flag.
        /// </summary>
        public void ContainerCreated(string containerID)
        { lock (m_KnownContainers) KnowContainer(containerID); }
        /// <summary>
        /// Only adds an unknown container, seeded with a persisted last time and IMEI; an existing
        /// entry is left as it is.
        /// </summary>
        public void ContainerRecreated(string containerID, DateTime lastMonitoredTime, string IMEInumber)
        { lock (m_KnownContainers) ReKnowContainer(containerID, lastMonitoredTime, IMEInumber); }
        private void LGPRSserver_CommandResult(object sender, CommandExecutionEventArgs e)
        {
        }

        /// <summary>
        /// Convenience overload that discards the last update time.
        /// </summary>
        public bool IsContainerMonitored(string containerID) 
        { DateTime dummyLastUpdated = DateTime.MinValue;
          return IsContainerMonitored(containerID, ref dummyLastUpdated);
        }
        /// <summary>
        /// Returns false while the system is inactive, whatever the container's own flag says.
        /// lastUpdated is only written for a known container on an active system; otherwise the
        /// caller's value stays.
        /// </summary>
        public bool IsContainerMonitored(string containerID, ref DateTime lastUpdated)
        {
          if (!m_IsActive)
            return false;
          lock (m_KnownContainers)
          { if (!m_KnownContainers.ContainsKey(containerID))
              return false;
            lastUpdated = m_KnownContainers[containerID].LastUpdateTime;
            return m_KnownContainers[containerID].IsMonitored;
          }
        }
        
        public void HastenT33read()
        { LGPRSinterfacer.Instance.HastenT33read(); }

        /// <summary>
        /// Unlike IsContainerMonitored, this does not depend on the active flag; unknown containers
        /// give false.
        /// </summary>
        public bool IsContainerDataOK(string containerID)
        {
          lock (m_KnownContainers)
          { if (!m_KnownContainers.ContainsKey(containerID))
               return false;
            return m_KnownContainers[containerID].IsDataOK;
          }
        }

        /// <summary>
        /// Returns false without calling the interfacer when CommandResult has no subscriber;
        /// otherwise it returns the interfacer's result.
        /// </summary>
        public bool ExecuteCommand(ContainerCommandByLGPRS containerCommandByLGPRS)
        { if (CommandResult == null)
              return false;
          return LGPRSinterfacer.Instance.ExecuteCommand(containerCommandByLGPRS);
        }

        public void CancelCommand()
        { if (CommandResult == null)
             return;
          LGPRSinterfacer.Instance.CancelCommand();
        }

        public void AcknowledgeT17handling(string imei, long sequenceNumber)
        { LGPRShistorian.AcknowledgeT17handling(imei, sequenceNumber, true); }
        public void AcknowledgeT17handling(Dictionary<string, List<long>> handledT17s)
        { LGPRShistorian.AcknowledgeT17handling(handledT17s); }

        public void AcknowledgeT33handling(Dictionary<string, List<byte[]>> handledT33s)
        { LGPRShistorian.AcknowledgeT33handling(handledT33s); }

        public void AfterReeferContainersPersist()
        { LGPRShistorian.AfterReeferContainersPersist(); }


        public void Test()
        {
        }

        public void DoCMNlog(string logText, bool debugOnly = true)
        { LGPRSinterfacer.DoCMNlog(logText, debugOnly); }
        

        #region Simple properties

        /// <summary>
        /// Minutes a telegram may age before its data counts as obsolete. Values of zero or less
        /// are ignored and leave the current limit.
        /// </summary>
        public int ObsoletionLimit
        { get { return m_ObsoletionLimit; }
          set { if (value > 0)
                    if (m_ObsoletionLimit != value)
                        m_ObsoletionLimit = value;
              }
        }

        #endregion


        #region Construction


        /// <summary>
        /// parms entries are "X=value" strings. Later entries of the same kind overwrite earlier
        /// ones, entries starting with "//" are skipped and unknown prefixes are ignored.
        /// pauseTimeSeconds and noOfFeedbackers go straight to the interfacer.
        /// </summary>
        public LGPRSserver(string[] parms, int pauseTimeSeconds, int noOfFeedbackers)
        {
            // The obsoletion check runs every 15 s; the CMN status poll runs 2.8 s after each
            // previous poll finishes.
            m_ObsoletionCheckTimer = new System.Timers.Timer(15000.0);
            m_CMNstatusCheckTimer = new System.Timers.Timer(2800.0);
            m_LastUpdated = DateTime.MinValue;
            m_IsActive = false;
            m_IsOK = true;
            m_CMNconnected = false;
            m_LastContainer = "";
            // MaxValue stands for no activity measured yet; the first obsoletion tick replaces it.
            m_TimeSinceActivity = TimeSpan.MaxValue;
            m_LastNoConnectionToCMN = false;
            m_LastNoLGMSconnection = false;
            m_LastLGMScannotOpenDatabase = false;
            m_LastLGMSloginFailed = false;
            m_LastInterfaceOtherError = false;
            // NeverDetermined lets the poller recognise the first successful poll, so the first
            // known state clears the CMN alarm.
            m_BTSstate = BTSstates.NeverDetermined;
            // Accepted serves as the no-error value: each poll presets it, and only an HTTP error
            // response replaces it.
            m_HttpStatusCode = HttpStatusCode.Accepted;
            m_WebErrorMessage = string.Empty;
            m_WebClient = new WebClient();
            m_ErrorAlreadyLogged = false;
            // Number of failed polls absorbed before the CMN alarm is raised.
            m_CMNpollRetries = 3;

            // Get the CMN/LGPRS connection info
            string s = ConfigurationManager.ConnectionStrings["Valreren.DataEngineSvc.Properties.Settings.LGPRSConnectionString"].ConnectionString;
            // Data Source defaults to this machine's name and User ID to a fixed login; D= and U=
            // parameters can still override both.
            string machineName = System.Environment.MachineName;
            s = ReplaceTag(s, "Data Source=", machineName);

            s = ReplaceTag(s, "User ID=", "sa");
            string str = "PASSWORD_SEED";
            string adminPwd = str.Substring(0, 1) + str + str.Substring(1);
            adminPwd = adminPwd.Substring(0, 2) + str + adminPwd.Substring(2);
            s = ReplaceTag(s, "Password=", adminPwd);

            // Defaults used when no matching parameter is given.
            string foundCMNuid = string.Empty;
            string foundCMNaddress = c_StandardBasicURLaddress;
            string foundCMNaddressPort = c_StandardBasicURLport;
            string foundCMNaddressRest = c_StandardBasicURLremainder;
            string foundCMNstatusRequest = c_StandardBasicURLstatusRequest;
            string foundVINnumber = string.Empty;

            // Default port passed to the interfacer when no valid R= parameter is given.
            int foundCMNport = 21000;
            int intValue;
            if (parms != null && parms.Length > 0)
                foreach (string oneC in parms)
                { 
			        // Entries starting with "//" act as commented-out parameters. The prefixes are
			        // checked in order, and each entry sets at most one value.
			        if (oneC.StartsWith("//"))
                        continue;
                    // Connection-string parameters rewrite the value after their tag. A tag
                    // missing from the configured string leaves the string unchanged (see
                    // ReplaceTag).
                    if (oneC.StartsWith("D="))
                        s = ReplaceTag(s, "Data Source=", oneC.Substring("D=".Length));
                    else if (oneC.StartsWith("I="))
                        s = ReplaceTag(s, "Initial Catalog=", oneC.Substring("I=".Length));
                    else if (oneC.StartsWith("P="))
                        s = ReplaceTag(s, "Password=", oneC.Substring("P=".Length));
                    else if (oneC.StartsWith("U="))
                        s = ReplaceTag(s, "User ID=", oneC.Substring("U=".Length));
                    else if (oneC.StartsWith("E="))
                        foundCMNuid = oneC.Substring("E=".Length);
                    else if (oneC.StartsWith("A="))
                        foundCMNaddress = oneC.Substring("A=".Length);
                    else if (oneC.StartsWith("B="))
                        foundCMNaddressPort = oneC.Substring("B=".Length);
                    else if (oneC.StartsWith("C="))
                        foundCMNaddressRest = oneC.Substring("C=".Length);
                    else if (oneC.StartsWith("S="))
                        foundCMNstatusRequest = oneC.Substring("S=".Length);
                    else if (oneC.StartsWith("V="))
                        foundVINnumber = oneC.Substring("V=".Length);
                    else if (oneC.StartsWith("R="))
                    {   // A port that is not an integer is ignored, and the last valid value
                        // (21000 by default) is kept.
                        if (int.TryParse(oneC.Substring("R=".Length), out intValue))
                           foundCMNport = intValue;
                    }
                }

            m_StatusRequest = c_StandardBasicURLpart1 + foundCMNaddress + c_StandardBasicURLpart3 + foundCMNaddressPort +
                              c_StandardBasicURLpart5 + foundCMNaddressRest + foundCMNstatusRequest;

            // Initialize async I/O with CMN, if necessary...
            LGPRSinterfacer.InitLGPRSinterfacer(s, foundCMNuid, pauseTimeSeconds, noOfFeedbackers, foundVINnumber, foundCMNport);


            // Create event handler references for CMN connection monitoring
            LGPRSinterfacer.Instance.ErrorDetected             += new EventHandler<LGPRS_AlarmUpdatedEventArgs>(Interface_ErrorDetected);
            // Handlers are attached only after the interfacer has been initialised. Each handler
            // that touches the container dictionary takes its lock.
            LGPRSinterfacer.Instance.T17received               += new EventHandler<LGPRS_ContainerUpdatedEventArgs>(Interface_T17received);
            LGPRSinterfacer.Instance.CommandResult             += new EventHandler<CommandExecutionEventArgs>(Interface_CommandResult);
            LGPRSinterfacer.Instance.OnlineContainers          += new EventHandler<LGPRS_OnlineContainersEventArgs>(Interface_OnlineContainers);
            LGPRSinterfacer.Instance.T33received               += new EventHandler<LGPRS_Telegram33UpdatedEventArgs>(Interface_T33received);

            // The timers start last, once m_StatusRequest and the interfacer are set up, because
            // their handlers use both.
            m_ObsoletionCheckTimer.AutoReset = true;
            m_ObsoletionCheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.m_ObsoletionCheckTimer_Elapsed);
            m_ObsoletionCheckTimer.Start();

            m_CMNstatusCheckTimer.AutoReset = false;  // each time elapsed we must start it!!
            // A one-shot timer that is restarted at the end of each poll means a slow DownloadData
            // never overlaps the next poll.
            m_CMNstatusCheckTimer.Elapsed += new System.Timers.ElapsedEventHandler(this.m_CMNstatusCheckTimer_Elapsed);
            m_CMNstatusCheckTimer.Start();
        }
        #endregion

        #region Private methods (and overrides)

        /// <summary>
        /// The caller must hold the dictionary lock. The method adds the container if missing, then
        /// always overwrites IsMonitored and the IMEI. justUpdated stamps the current time and
        /// marks the data OK, and justObsoleted marks it not OK. With neither, the time and data
        /// flag are kept; if both are true, justUpdated wins.
        /// </summary>
        private void KnowContainer(string containerID, bool isMonitored = false, bool justUpdated = false, bool justObsoleted = false, string IMEInumber = "")
        {
          ContainerStatusData csd;

          if (!m_KnownContainers.ContainsKey(containerID))
          { csd = new ContainerStatusData();
            m_KnownContainers.Add(containerID, csd);
          }

          m_KnownContainers[containerID].IsMonitored = isMonitored;
          m_KnownContainers[containerID].IMEInumber = IMEInumber;
          if (justUpdated)
          { m_KnownContainers[containerID].LastUpdateTime = ValrerenTime.UtcNow;
            m_KnownContainers[containerID].IsDataOK = true;
          }
          else if (justObsoleted)
            m_KnownContainers[containerID].IsDataOK = false;
        }

        /// <summary>
        /// The caller must hold the lock. IsDataOK starts false, so a restored container needs a
        /// new T17 before its data counts as OK.
        /// </summary>
        private void ReKnowContainer(string containerID, DateTime lastMonitoredTime, string IMEInumber)
        { if (!m_KnownContainers.ContainsKey(containerID))
          { ContainerStatusData csd = new ContainerStatusData();
            csd.LastUpdateTime = lastMonitoredTime;
            csd.IMEInumber = IMEInumber;
            m_KnownContainers.Add(containerID, csd);
          }
        }
      
        /// <summary>
        /// The caller holds the lock; unknown IDs are ignored.
        /// </summary>
        private void ForgetContainer(string containerID)
        {
          if (m_KnownContainers.ContainsKey(containerID))
              m_KnownContainers.Remove(containerID);
        }



        /// <summary>
        /// Full status URL, built once in the constructor and read by each poll.
        /// </summary>
        private readonly string m_StatusRequest = null;



        // Locked at each use: the timers, the interfacer's thread and the caller all reach it.
	    private Dictionary<string, ContainerStatusData> m_KnownContainers = new Dictionary<string, ContainerStatusData>();

        /// <summary>Gets or sets the obsoletion limit in minutes</summary>
        private int m_ObsoletionLimit = 90;


        private System.Timers.Timer m_ObsoletionCheckTimer;
        // CMN connection monitoring "status" poller:
	    System.Timers.Timer m_CMNstatusCheckTimer;
        /// <summary>
        /// Arrival time of the latest T17, used to compute m_TimeSinceActivity.
        /// </summary>
        private DateTime m_LastUpdated;
        /// <summary>
        /// True while the gateway is Active. Every obsoletion tick re-derives it, and a T17 arrival
        /// also sets it early.
        /// </summary>
        private bool m_IsActive;
        private bool m_IsOK;
        /// <summary>
        /// Only written by UpdateStatus(bool, bool), as the inverse of the CMN alarm.
        /// </summary>
        private bool m_CMNconnected;
        private string m_LastContainer;
        private TimeSpan m_TimeSinceActivity;
   	    private bool m_LastNoConnectionToCMN = false;
        private bool m_LastNoLGMSconnection = false;
	    private bool m_LastLGMScannotOpenDatabase = false;
        private bool m_LastLGMSloginFailed = false;
	    private bool m_LastInterfaceOtherError = false;
	    /// <summary>
	    /// Latest gateway state from the poller, read by the obsoletion tick.
	    /// </summary>
	    private BTSstates m_BTSstate;
	    private HttpStatusCode m_HttpStatusCode;
	    private string m_WebErrorMessage;
	    private readonly WebClient m_WebClient;
	    /// <summary>
	    /// Makes sure only the first error in a run of failing polls is logged; a successful poll
	    /// resets it.
	    /// </summary>
	    private bool m_ErrorAlreadyLogged;
	    private int m_CMNpollRetries = 3;


        /// <summary>
        /// Event handler to update the internal containers list for obsoletion purposes
        /// </summary>
        private void Interface_T17received(object sender, LGPRS_ContainerUpdatedEventArgs e)
        {
            // Updates without a telegram are dropped without any event.
            if (e.Tlg17actual == null)
                return;

            // If Actual Telegram 17 is obsolete due to latency in CMN servers:
            TimeSpan ts = ValrerenTime.UtcNow.Subtract(e.Tlg17actual.UTC_DateTime);
            e.LGPRSdataOK = ((ts.TotalMinutes <= m_ObsoletionLimit));
            e.LGPRSmonitored = ((e.LGPRSdataOK) && (m_IsActive));  // Also fail if not connected to Gateway
            // The event is raised before the dictionary update and outside the lock.
            On_ContainerUpdated(e);  // Map to Official Event

            // KnowContainer with both flags false keeps the old values, so the next two lines set
            // the data flag and time explicitly. The stored time is the telegram time, so the
            // obsoletion check ages it the same way.
            lock (m_KnownContainers)
            { KnowContainer(e.ContainerID, e.LGPRSmonitored, false, false, e.Tlg17actual.IMEINumber);
              m_KnownContainers[e.ContainerID].IsDataOK = e.LGPRSdataOK;
              m_KnownContainers[e.ContainerID].LastUpdateTime = e.Tlg17actual.UTC_DateTime;
            }

            m_LastUpdated = ValrerenTime.UtcNow;
            // Any received T17 marks the system active at once, ahead of the next obsoletion tick,
            // which re-derives the flag from the gateway state.
            UpdateStatus(e.ContainerID);
        }

        /// <summary>
        /// Maps CMN/LGMS events to official events
        /// </summary>
        private void Interface_ErrorDetected(object sender, LGPRS_AlarmUpdatedEventArgs e)
        {
            // Besides raising the event, this merges the flags into the running alarm state and
            // may raise a system update.
            On_AlarmDataUpdated(e);  // Just Raise Event
        }

        /// <summary>
        /// Forwards command results to wcf service for actual use
        /// </summary>

        private void Interface_CommandResult(object sender, CommandExecutionEventArgs e)
        {
          // The sender is passed through unchanged, unlike the other forwarded events, which use
          // null.
          if (CommandResult != null)
              CommandResult(sender, e);
        }


        /// <summary>
        /// Forwards updated OnlineContainers to wcf service for actual use
        /// </summary>

        private void Interface_OnlineContainers(object sender, LGPRS_OnlineContainersEventArgs e)
        {
           // The lock is held for the whole list, so the events below are raised while it is held.
           // Containers that are not already known are skipped, as are those whose monitored flag
           // already matches.
           lock (m_KnownContainers) foreach (KeyValuePair<string, LGPRS_OnlineContainersEventArgs.OnlineData> oneOnlineContainer in e.OnlineContainersList)
           { if (!m_KnownContainers.ContainsKey(oneOnlineContainer.Key))
               continue;
             if (m_KnownContainers[oneOnlineContainer.Key].IsMonitored == oneOnlineContainer.Value.SeemsOnline)
               continue;
             if (oneOnlineContainer.Value.SeemsOnline)
             { // Going online sets IsMonitored only when the container has a last update younger
               // than the limit. Otherwise nothing changes and no event is raised. Going offline
               // always clears it and raises an event.
               if (!(((m_KnownContainers[oneOnlineContainer.Key].LastUpdateTime.Equals(DateTime.MinValue)) ||
                      (ValrerenTime.UtcNow.Subtract(m_KnownContainers[oneOnlineContainer.Key].LastUpdateTime).TotalMinutes >= m_ObsoletionLimit))))
               { m_KnownContainers[oneOnlineContainer.Key].IsMonitored = true;
                 // The event carries the stored data flag unchanged.
                 LGPRS_ContainerUpdatedEventArgs e1 = new LGPRS_ContainerUpdatedEventArgs(oneOnlineContainer.Key, true, m_KnownContainers[oneOnlineContainer.Key].IsDataOK);
                 On_ContainerUpdated(e1);  // Map to Official Event
               }
             }
             else
             { m_KnownContainers[oneOnlineContainer.Key].IsMonitored = false;
               LGPRS_ContainerUpdatedEventArgs e1 = new LGPRS_ContainerUpdatedEventArgs(oneOnlineContainer.Key, false, m_KnownContainers[oneOnlineContainer.Key].IsDataOK);
               On_ContainerUpdated(e1);  // Map to Official Event
             }
           }
        }

        /// <summary>
        /// Forwards T33 update event to stay in sync
        /// </summary>

        private void Interface_T33received(object sender, LGPRS_Telegram33UpdatedEventArgs e)
        {
           // Updates without a newest T33 are dropped.
           if (e.NewestT33 == null)
              return;
           string t33IMEI = e.NewestT33.IMEINumber;
           // Because of the break, only the first known container with the same IMEI gets the
           // event; a T33 whose IMEI matches no container raises nothing.
           lock (m_KnownContainers) foreach (KeyValuePair<string, ContainerStatusData> pair in m_KnownContainers)
           { if (pair.Value.IMEInumber == t33IMEI)
              { LGPRS_ContainerUpdatedEventArgs e1 = new LGPRS_ContainerUpdatedEventArgs(pair.Key, m_KnownContainers[pair.Key].IsMonitored, m_KnownContainers[pair.Key].IsDataOK);
                e1.NewestT33 = e.NewestT33;
                e1.UTCupdateTimeOfNewestT33 = e.UTCupdateTimeOfNewestT33;
                e1.OlderTlg33s = e.OlderTlg33s;
                On_ContainerUpdated(e1);  // Map to Official Event
                break;
              }
           }
        }

        /// <summary>
        /// Runs every 15 s on a timer thread.
        /// </summary>
        void m_ObsoletionCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            // Before any T17 arrives, m_LastUpdated is MinValue, so this span is very large.
            m_TimeSinceActivity = ValrerenTime.UtcNow.Subtract(m_LastUpdated);
            bool wasActive = m_IsActive;
            // The poller's hysteresis keeps the previous state during the first failed polls, so a
            // short outage does not deactivate the system here.
            m_IsActive = m_BTSstate == BTSstates.Active;

            // On the tick that turns the system active, the interfacer is asked to refresh the
            // online list early.
            if (m_IsActive & !wasActive)
               LGPRSinterfacer.Instance.HastenOnlineRead();
            if (m_IsActive)
               wasActive = false;  // Only force an update of all containers when just deactivated

            // A system event is raised on every tick, whether or not anything changed.
            LGPRS_SystemUpdatedEventArgs e1 = new LGPRS_SystemUpdatedEventArgs(m_IsActive, m_IsOK, m_CMNconnected, m_LastContainer, m_TimeSinceActivity);
            On_SystemDataUpdated(e1);

            lock (m_KnownContainers) foreach (KeyValuePair<string, ContainerStatusData> pair in m_KnownContainers)
            {
                TimeSpan ts = ValrerenTime.UtcNow.Subtract(pair.Value.LastUpdateTime);
                // Data stays OK only while it is both fresh and already OK, so this check can only
                // clear the flag; a new T17 is what sets it again. Example: with a limit of 90, a
                // last update 91 minutes ago with IsDataOK true gives false and an event.
                bool isDataOK = ((ts.TotalMinutes <= m_ObsoletionLimit) && (pair.Value.IsDataOK == true));
                bool isMonitored = isDataOK && m_IsActive;
                // An event goes out for a container when its data flag changes, and for all
                // containers on the tick that deactivates the system.
                if ((isDataOK != pair.Value.IsDataOK) || (wasActive))
                {
                    pair.Value.IsDataOK = isDataOK;
                    // IsMonitored is only ever cleared here; it is set by the T17 and online-list
                    // handlers.
                    if ((pair.Value.IsMonitored == true) && (isMonitored == false))
                        pair.Value.IsMonitored = false;

                    LGPRS_ContainerUpdatedEventArgs e2 = new LGPRS_ContainerUpdatedEventArgs(pair.Key, pair.Value.IsMonitored, pair.Value.IsDataOK);
                    On_ContainerUpdated(e2);  // Map to Official Event
                }
            }
        }

        /// <summary>
        /// Runs on a timer thread 2.8 s after the previous poll finished.
        /// </summary>
        private void m_CMNstatusCheckTimer_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            m_HttpStatusCode = HttpStatusCode.Accepted;  // Preset!
            m_WebErrorMessage = string.Empty;
            BTSstates prevBTSstate = m_BTSstate;

            DataContractJsonSerializer jsonSerializer = new DataContractJsonSerializer(typeof(BTSrootObject));

            try
            {
                // Blocking download of the status JSON; any exception from it or from parsing
                // lands in the catch blocks.
                byte[] jsonData = m_WebClient.DownloadData(m_StatusRequest);
                BTSrootObject bts = null;
                using (MemoryStream ms = new MemoryStream(jsonData))
                {
                    bts = (BTSrootObject)jsonSerializer.ReadObject(ms);
                }

                // A null response, or one without a bts part, counts as Unknown, like a failed
                // request, but it does not count as a logged error.
                if ((bts == null) || (bts.bts == null))
                {
                    m_BTSstate = BTSstates.Unknown;
                    DoCMNlog("Unexpected null reponse from CMN JSON web service", true);
                }
                else
                    m_BTSstate = bts.bts.BTSstate;

                m_ErrorAlreadyLogged = false;
            }
            catch (WebException wex)
            {
                m_WebErrorMessage = wex.Message;
                // The status code is only taken from an HTTP response; other failures leave the
                // preset Accepted.
                if (wex.Response is HttpWebResponse)
                    m_HttpStatusCode = ((HttpWebResponse)wex.Response).StatusCode;

                m_BTSstate = BTSstates.Unknown;
                if (!m_ErrorAlreadyLogged)
                { m_ErrorAlreadyLogged = true;
                  DoCMNlog("WebException when polling CMN JSON web service:\r\n   " + m_WebErrorMessage + "\r\n   StatusCode = " + m_HttpStatusCode.ToString(), true);
                }
            }
            catch (Exception ex)
            { m_WebErrorMessage = ex.Message;
              m_BTSstate = BTSstates.Unknown;
              if (!m_ErrorAlreadyLogged)
              { m_ErrorAlreadyLogged = true;
                DoCMNlog("Exception when polling CMN JSON web service:\r\n   " + m_WebErrorMessage, true);
              }
            }

            // Only state changes are acted on. On a change to Unknown, while retries remain the
            // previous state is restored, so the next failure is again a change and uses another
            // retry. Example: three failing polls in a row are absorbed and the fourth raises the
            // alarm; further Unknown polls are then no change and stay silent.
            if (m_BTSstate != prevBTSstate)  // Hysteresis to prevent RMMTEK errors during system change over
            { if (m_BTSstate == BTSstates.Unknown)
              { if (m_CMNpollRetries > 0)
                { m_CMNpollRetries--;
                  m_BTSstate = prevBTSstate;
                }
                else
                { LGPRS_AlarmUpdatedEventArgs e1 = new LGPRS_AlarmUpdatedEventArgs(null, null, null, null, true, null, null);
                  On_AlarmDataUpdated(e1);
                }
              }
              else
              { if ((prevBTSstate == BTSstates.Unknown) ||
                    (prevBTSstate == BTSstates.NeverDetermined))
                { m_CMNpollRetries = 3;
                  LGPRS_AlarmUpdatedEventArgs e1 = new LGPRS_AlarmUpdatedEventArgs(null, null, null, null, false, null, null);
                  On_AlarmDataUpdated(e1);
                }
              }
            }
            m_CMNstatusCheckTimer.Start();  // Timer must be manually restarted, if elapsed timer will stop indiscriminately
        }
        /// <summary>
        /// Raises a system event only when the OK flag or the CMN connection changes. Example:
        /// m_IsOK true and m_CMNconnected true with allOK true and CMNinAlarm false returns at
        /// once.
        /// </summary>
        private void UpdateStatus(bool allOK, bool CMNinAlarm)
        {
          if ((m_IsOK == allOK) && (m_CMNconnected != CMNinAlarm))
             return;
          m_IsOK = allOK;
          m_CMNconnected = !CMNinAlarm;
          UpdateStatus();
        }
        /// <summary>
        /// Always records the last container, but raises an event only when the system goes from
        /// inactive to active.
        /// </summary>
        private void UpdateStatus(string lastContainer)
        {
          m_LastContainer = lastContainer;
          if (m_IsActive)
             return;
          m_IsActive = true;
          UpdateStatus();
        }
        /// <summary>
        /// Sends a snapshot of the current flags, last container and activity span.
        /// </summary>
        private void UpdateStatus()
        {
          LGPRS_SystemUpdatedEventArgs e = new LGPRS_SystemUpdatedEventArgs(m_IsActive, m_IsOK, m_CMNconnected, m_LastContainer, m_TimeSinceActivity);
          On_SystemDataUpdated(e);
        }

        /// <summary>
        /// Replaces the text between the first occurrence of the tag and the next semicolon, or up
        /// to the end of the string if no semicolon follows. Example: "Data Source=a;User ID=b"
        /// with tag "User ID=" and replacement "c" gives "Data Source=a;User ID=c". A missing tag
        /// returns the source unchanged.
        /// </summary>
        internal static string ReplaceTag(string source, string tag, string replacement)
        { int i1 = source.IndexOf(tag);
          if (i1 < 0)
              return source;
          i1 += tag.Length;
          int i2 = source.IndexOf(";", i1);
          // IndexOf returns -1 when no semicolon follows, which is below i1.
          if (i2 < i1)
              return source.Substring(0, i1) + replacement;
          return source.Substring(0, i1) + replacement + source.Substring(i2);
        }
		

        #endregion
    }
}
