using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using MySqlConnector;
using RMMPlus.Telegrams;
using ValrerenTimeHandling;
using LocalGPRSserver.RmmPlus.Task;

namespace LocalGPRSserver
{
    /// <summary>
    /// Single link to the LGPRS database and the RmmPlus task service, created by
    /// InitLGPRSinterfacer. Its connection thread reads the database and follows the current
    /// command's task; the events go to LGPRSserver.
    /// </summary>
    internal class LGPRSinterfacer
    {
        #region Instance Definition
        private static LGPRSinterfacer m_Instance = null;
        private static readonly object m_LogLock = new object();

        private readonly string m_ConnectionString;
        private readonly int m_PauseTimeSeconds;
        private readonly AutoResetEvent m_Hasten = new AutoResetEvent(false);
        private readonly object m_CommandLock = new object();
        private ContainerCommandByLGPRS m_CurrentCommand = null;
        private Task m_CurrentTask = null;
        private bool m_CommandErrorReported = false;
        /// <summary>
        /// The five database flags as last raised, in the order of the alarm constructor; empty
        /// until the first pass.
        /// </summary>
        private bool[] m_LastDatabaseAlarms = new bool[0];

        private LGPRSinterfacer(string connectionString, int pauseTimeSeconds)
        {
            m_ConnectionString = connectionString;
            m_PauseTimeSeconds = pauseTimeSeconds;
        }

        internal static LGPRSinterfacer Instance
        { get { return m_Instance; } }

        internal event EventHandler<LGPRS_AlarmUpdatedEventArgs> ErrorDetected;
        internal event EventHandler<LGPRS_ContainerUpdatedEventArgs> T17received;
        internal event EventHandler<CommandExecutionEventArgs> CommandResult;
        internal event EventHandler<LGPRS_OnlineContainersEventArgs> OnlineContainers;
        internal event EventHandler<LGPRS_Telegram33UpdatedEventArgs> T33received;

        /// <summary>
        /// One telegram row of the LGPRS database
        /// </summary>
        private class TelegramRow
        {
            internal long Id;
            internal string IMEI;
            internal DateTime ReceivedUTC;
            internal byte[] Data;
        }
        #endregion Instance Definition

        #region Functions
        internal static void InitLGPRSinterfacer(string connectionString, string cmnUid, int pauseTimeSeconds, int noOfFeedbackers, string vinNumber, int cmnPort)
        {
            // Repeated calls leave the running interfacer as it is.
            if (m_Instance != null)
                return;
            m_Instance = new LGPRSinterfacer(connectionString, pauseTimeSeconds);
            LGPRShistorian.InitLGPRShistorian(noOfFeedbackers);
            DoCMNlog("LGPRS interfacer started for CMN uid " + cmnUid + ", VIN " + vinNumber + ", CMN port " + cmnPort, false);
            Thread connectionThread = new Thread(m_Instance.ConnectionThreadMethod);
            connectionThread.IsBackground = true;
            connectionThread.Name = "LGPRS connection";
            connectionThread.Start();
        }

        internal static void DoCMNlog(string logText, bool debugOnly)
        {
#if !DEBUG
            if (debugOnly)
                return;
#endif
            lock (m_LogLock)
                File.AppendAllText(Path.Combine(LGPRShistorian.LGPRSfilesFolder, "CMNlog.txt"),
                                   ValrerenTime.UtcNow.ToString("yyyy-MM-dd HH:mm:ss.fff") + " UTC  " + logText + "\r\n");
        }

        internal void HastenT33read()
        { m_Hasten.Set(); }

        internal void HastenOnlineRead()
        { m_Hasten.Set(); }

        internal bool ExecuteCommand(ContainerCommandByLGPRS command)
        {
            // StartSmartPTI and ChangeContainerID have no task on the RmmPlus task service.
            if ((command.Command == ContainerCommands.StartSmartPTI) || (command.Command == ContainerCommands.ChangeContainerID))
                return false;
            Task task;
            if (!CallTaskService(client => AddTask(client, command), out task))
                return false;
            TaskUpdated(command, null, task);
            return true;
        }

        internal void CancelCommand()
        { CallForCurrentTask((client, command, task) => client.CancelTask(task.TaskId, command.UserID), true); }
        #endregion Functions

        #region Connection thread
        private void ConnectionThreadMethod()
        {
            while (true)
            {
                ReadLGPRSdatabase();
                FollowCurrentCommand();
                // A Hasten call ends the pause at once.
                m_Hasten.WaitOne(m_PauseTimeSeconds * 1000);
            }
        }

        private void ReadLGPRSdatabase()
        {
            try
            {
                using (MySqlConnection connection = new MySqlConnection(m_ConnectionString))
                {
                    connection.Open();
                    ReadOnlineContainers(connection);
                    // A telegram read is logged as queried, so it waits until someone listens.
                    if (T17received != null)
                        ReadT17s(connection);
                    if (T33received != null)
                        ReadT33s(connection);
                }
                ReportDatabaseAlarms(null, false, false, false, false, false);
            }
            catch (MySqlException mex)
            {
                switch (mex.ErrorCode)
                {
                    case MySqlErrorCode.UnableToConnectToHost:
                        ReportDatabaseAlarms(mex, true, true, false, false, false);
                        break;
                    case MySqlErrorCode.AccessDenied:
                        ReportDatabaseAlarms(mex, false, false, false, true, false);
                        break;
                    case MySqlErrorCode.UnknownDatabase:
                    case MySqlErrorCode.DatabaseAccessDenied:
                        ReportDatabaseAlarms(mex, false, false, true, false, false);
                        break;
                    default:
                        ReportDatabaseAlarms(mex, false, false, false, false, true);
                        break;
                }
            }
            catch (Exception ex)
            {
                ReportDatabaseAlarms(ex, false, false, false, false, true);
            }
        }

        private void ReadOnlineContainers(MySqlConnection connection)
        {
            LGPRS_OnlineContainersEventArgs online = new LGPRS_OnlineContainersEventArgs();
            using (MySqlCommand cmd = new MySqlCommand("SELECT ContainerID, SeemsOnline, LastContactUTC, LastConnectUTC, LastDisconnectUTC FROM OnlineContainers", connection))
            using (MySqlDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                    online.AddOnlineData(reader.GetString(0), reader.GetBoolean(1), reader.GetDateTime(2), reader.GetDateTime(3), reader.GetDateTime(4));
            if (OnlineContainers != null)
                OnlineContainers(this, online);
        }

        private void ReadT17s(MySqlConnection connection)
        {
            DateTime queryTime = ValrerenTime.UtcNow;
            List<TelegramRow> rows = ReadTelegrams(connection, "T17telegrams", "ReceivedUTC >= @time", LGPRShistorian.GetLatestT17QueryTime(), null, 0);
            LGPRShistorian.SetLatestT17QueryTime(queryTime);
            foreach (IGrouping<string, TelegramRow> unitRows in rows.GroupBy(r => r.IMEI))
            {
                Dictionary<TelegramRow, Telegram_17> telegrams = unitRows.ToDictionary(r => r, r => new Telegram_17(r.Data));
                List<long> newNumbers = LGPRShistorian.GetNewSequenceNumbers(unitRows.Key, telegrams.Values.Select(t => t.SequenceNumber).ToList());
                // Logged before they are raised, so that a handler can acknowledge them at once.
                LGPRShistorian.LogT17Query(unitRows.Key, newNumbers);
                // A T17 stored twice is raised once, by its first row.
                foreach (TelegramRow row in unitRows.Where(r => newNumbers.Contains(telegrams[r].SequenceNumber)).GroupBy(r => telegrams[r].SequenceNumber).Select(g => g.First()))
                {
                    LGPRS_ContainerUpdatedEventArgs args = new LGPRS_ContainerUpdatedEventArgs(telegrams[row]);
                    args.Tlg17historic = ReadTelegrams(connection, "T17telegrams", "IMEI = @imei AND Id < @id", DateTime.MinValue, row.IMEI, row.Id).Select(r => r.Data).ToList();
                    T17received(this, args);
                }
            }
        }

        private void ReadT33s(MySqlConnection connection)
        {
            DateTime queryTime = ValrerenTime.UtcNow;
            List<TelegramRow> rows = ReadTelegrams(connection, "T33telegrams", "ReceivedUTC >= @time", LGPRShistorian.GetLatestT33QueryTime(), null, 0);
            LGPRShistorian.SetLatestT33QueryTime(queryTime);
            foreach (IGrouping<string, TelegramRow> unitRows in rows.GroupBy(r => r.IMEI))
            {
                List<string> newFingerprints = new List<string>();
                List<TelegramRow> newRows = new List<TelegramRow>();
                foreach (TelegramRow row in unitRows)
                {
                    string fingerprint;
                    if (LGPRShistorian.IsT33new(row.IMEI, row.Data, out fingerprint) && !newFingerprints.Contains(fingerprint))
                    { newFingerprints.Add(fingerprint);
                      newRows.Add(row);
                    }
                }
                LGPRShistorian.LogT33Query(unitRows.Key, newFingerprints);
                foreach (TelegramRow row in newRows)
                {
                    LGPRS_Telegram33UpdatedEventArgs args = new LGPRS_Telegram33UpdatedEventArgs(new Telegram_33(row.Data), row.ReceivedUTC);
                    args.OlderTlg33s = ReadTelegrams(connection, "T33telegrams", "IMEI = @imei AND Id < @id", DateTime.MinValue, row.IMEI, row.Id)
                                           .Select(r => new LGPRS_Telegram33info(r.Data, r.ReceivedUTC)).ToList();
                    T33received(this, args);
                }
            }
        }

        /// <summary>
        /// The rows of a telegram table that meet the condition, oldest first
        /// </summary>
        private static List<TelegramRow> ReadTelegrams(MySqlConnection connection, string table, string condition, DateTime time, string imei, long id)
        {
            List<TelegramRow> rows = new List<TelegramRow>();
            using (MySqlCommand cmd = new MySqlCommand("SELECT Id, IMEI, ReceivedUTC, Data FROM " + table + " WHERE " + condition + " ORDER BY Id", connection))
            {
                cmd.Parameters.AddWithValue("@time", time);
                cmd.Parameters.AddWithValue("@imei", imei);
                cmd.Parameters.AddWithValue("@id", id);
                using (MySqlDataReader reader = cmd.ExecuteReader())
                    while (reader.Read())
                        rows.Add(new TelegramRow { Id = reader.GetInt64(0), IMEI = reader.GetString(1), ReceivedUTC = reader.GetDateTime(2), Data = (byte[])reader[3] });
            }
            return rows;
        }

        /// <summary>
        /// Raises the database flags only when they differ from the ones raised last
        /// </summary>
        private void ReportDatabaseAlarms(Exception ex, bool servicesNotRunning, bool noConnection, bool cannotOpenDatabase, bool loginFailed, bool otherError)
        {
            bool[] alarms = new bool[] { servicesNotRunning, noConnection, cannotOpenDatabase, loginFailed, otherError };
            if (m_LastDatabaseAlarms.SequenceEqual(alarms))
                return;
            m_LastDatabaseAlarms = alarms;
            DoCMNlog(ex == null ? "LGPRS database OK" : "LGPRS database error: " + ex.Message, false);
            if (ErrorDetected != null)
                ErrorDetected(this, new LGPRS_AlarmUpdatedEventArgs(servicesNotRunning, noConnection, cannotOpenDatabase, loginFailed, null, otherError, null));
        }
        #endregion Connection thread

        #region Commands
        private static Task AddTask(TaskServiceClient client, ContainerCommandByLGPRS command)
        {
            SetpointType setpointType;
            switch (command.Command)
            {
                case ContainerCommands.StartDefrost:
                    return client.AddControllerCommandTask(Params(new ControllerCommandTaskParams { CommandType = ControllerCommandType.StartDefrost }, command));
                case ContainerCommands.StartFullPTI:
                    return client.AddControllerCommandTask(Params(new ControllerCommandTaskParams { CommandType = ControllerCommandType.StartFullPTI }, command));
                case ContainerCommands.StartBriefPTI:
                    return client.AddControllerCommandTask(Params(new ControllerCommandTaskParams { CommandType = ControllerCommandType.StartBriefPTI }, command));
                case ContainerCommands.SetEfficiencyMode:
                    return client.AddChangeEfficiencyModeTask(Params(new ChangeEfficiencyModeTaskParams { EfficiencyMode = (EfficiencyModeType)(int)command.Value }, command));
                case ContainerCommands.QuickPoll:
                    return client.AddPingTask(Params(new PingTaskParams(), command));
                case ContainerCommands.ChangeHumSetpoint:
                    setpointType = SetpointType.Humidity;
                    break;
                case ContainerCommands.ChangeO2Setpoint:
                    setpointType = SetpointType.O2;
                    break;
                case ContainerCommands.ChangeCO2Setpoint:
                    setpointType = SetpointType.CO2;
                    break;
                case ContainerCommands.ChangeVentAbsSetpoint:
                    setpointType = SetpointType.Ventilation;
                    break;
                default:
                    setpointType = SetpointType.Temperature;
                    break;
            }
            return client.AddChangeSetpointTask(Params(new ChangeSetpointTaskParams { SetpointType = setpointType, Value = command.Value }, command));
        }

        private static T Params<T>(T taskParams, ContainerCommandByLGPRS command) where T : TaskParams
        {
            taskParams.ContainerId = command.ContainerID;
            taskParams.UserId = command.UserID;
            return taskParams;
        }

        private void FollowCurrentCommand()
        { CallForCurrentTask((client, command, task) => client.GetTask(task.TaskId), false); }

        /// <summary>
        /// Calls the task service for the current command's task, and hands on the task that
        /// comes back: always, or only when its status has changed.
        /// </summary>
        private void CallForCurrentTask(Func<TaskServiceClient, ContainerCommandByLGPRS, Task, Task> call, bool always)
        {
            ContainerCommandByLGPRS command;
            Task task;
            lock (m_CommandLock)
            { command = m_CurrentCommand;
              task = m_CurrentTask;
            }
            Task newTask;
            if ((task == null) || !CallTaskService(client => call(client, command, task), out newTask) || (newTask == null))
                return;
            if (always || (newTask.Status != task.Status))
                TaskUpdated(command, task, newTask);
        }

        /// <summary>
        /// One call to the task service through the caller's App.config endpoint; false when it
        /// fails.
        /// </summary>
        private bool CallTaskService(Func<TaskServiceClient, Task> call, out Task task)
        {
            try
            {
                using (TaskServiceClient client = new TaskServiceClient())
                    task = call(client);
            }
            catch (Exception ex)
            {
                task = null;
                ReportCommandError(ex);
                return false;
            }
            ReportCommandError(null);
            return true;
        }

        /// <summary>
        /// Makes newTask the current one until it ends, and raises CommandResult with its status;
        /// oldTask is null for a new command, which takes the place of any other.
        /// </summary>
        private void TaskUpdated(ContainerCommandByLGPRS command, Task oldTask, Task newTask)
        {
            bool ended = (newTask.Status == TaskStatus.Completed) || (newTask.Status == TaskStatus.Cancelled) ||
                         (newTask.Status == TaskStatus.Failed) || (newTask.Status == TaskStatus.Aborted);
            lock (m_CommandLock)
            { if ((oldTask != null) && (m_CurrentTask != oldTask))
                  return;  // Another command took its place meanwhile
              m_CurrentCommand = command;
              m_CurrentTask = ended ? null : newTask;
            }
            if (CommandResult != null)
                CommandResult(this, new CommandExecutionEventArgs(command.ContainerID, command.Command, newTask.Status, newTask.Description));
        }

        /// <summary>
        /// A failed call to the task service raises the command error; the next call that works
        /// clears it.
        /// </summary>
        private void ReportCommandError(Exception ex)
        {
            if ((ex == null) && !m_CommandErrorReported)
                return;
            m_CommandErrorReported = (ex != null);
            DoCMNlog(ex == null ? "RmmPlus task service OK" : "RmmPlus task service error: " + ex.Message, false);
            if (ErrorDetected != null)
                ErrorDetected(this, new LGPRS_AlarmUpdatedEventArgs(null, null, null, null, null, null, m_CommandErrorReported));
        }
        #endregion Commands
    }
}
