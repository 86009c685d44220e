using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text;
using System.Threading;
using LocalGPRSserver;
using MySqlConnector;
using StandInServices;
using Xunit;

namespace LocalGPRSserver.Tests
{
    /// <summary>
    /// xUnit creates one ServerFixture for all classes marked [Collection("Server")] and disposes
    /// it after the last of them.
    /// </summary>
    [CollectionDefinition("Server")]
    public class ServerCollection : ICollectionFixture<ServerFixture> { }

    /// <summary>
    /// The one LGPRSserver of the test process, as the data service creates it, with the gateway
    /// and task service stand-ins on loopback. The pause between database reads is long, so every
    /// read a test needs is brought on by HastenT33read.
    /// </summary>
    public class ServerFixture : IDisposable
    {
        public const string DatabaseConnection = "Server=127.0.0.1;Database=LGPRS;User ID=lgprs;Password=lgprs-local;AutoEnlist=false";
        public const string TaskServiceAddress = "http://127.0.0.1:8732/TaskService";
        public static readonly string[] Parameters = { "D=127.0.0.1", "U=lgprs", "P=lgprs-local", "// A= and B= point the status poll here", "A=127.0.0.1", "B=18100", "E=CMN-7", "V=VIN-7", "R=21007" };
        /// <summary>
        /// The server's history and log folder under the test's base directory, deleted at startup
        /// so that each run starts with no history.
        /// </summary>
        public static readonly string DataFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "CMNlogFiles");

        public readonly GatewayStatusStandIn Gateway;
        /// <summary>
        /// Not readonly because CommandTests closes this host and replaces it with a new one.
        /// </summary>
        public ServiceHost TaskService;
        public readonly LGPRSserver Server;
        private readonly List<EventArgs> m_Events = new List<EventArgs>();

        public ServerFixture()
        {
            // Clears the three tables in one command, so data from earlier runs can't produce
            // events.
            Sql("DELETE FROM T17telegrams; DELETE FROM T33telegrams; DELETE FROM OnlineContainers");
            if (Directory.Exists(DataFolder))
                Directory.Delete(DataFolder, true);
            Gateway = new GatewayStatusStandIn(18100);
            TaskService = TaskServiceStandIn.Host(TaskServiceAddress);
            // These are static events, attached before the server is created so that events raised
            // while it starts are recorded too.
            LGPRSserver.ContainerUpdated += (sender, e) => Record(e);
            LGPRSserver.SystemDataUpdated += (sender, e) => Record(e);
            LGPRSserver.AlarmDataUpdated += (sender, e) => Record(e);
            LGPRSserver.CommandResult += (sender, e) => Record(e);
            Server = new LGPRSserver(Parameters, 120, 1);
        }

        /// <summary>
        /// Recording and reading share the list under one lock.
        /// </summary>
        private void Record(EventArgs e)
        { lock (m_Events) m_Events.Add(e); }

        /// <summary>
        /// Where the events from now on begin
        /// </summary>
        public int Mark()
        { lock (m_Events) return m_Events.Count; }

        /// <summary>
        /// A copy of the events of type T from index mark on.
        /// </summary>
        public List<T> EventsSince<T>(int mark)
        { lock (m_Events) return m_Events.Skip(mark).OfType<T>().ToList(); }

        /// <summary>
        /// The first matching event since mark; meanwhile, when given, is done in place of each pause
        /// </summary>
        public T WaitFor<T>(Func<T, bool> match, int seconds = 10, int mark = 0, Action meanwhile = null) where T : EventArgs
        {
            // Polls every 50 ms, or runs meanwhile in place of the sleep, until match finds an
            // event or the time runs out; the default mark 0 searches every event since the
            // fixture began.
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                T found = EventsSince<T>(mark).FirstOrDefault(match);
                if (found != null)
                    return found;
                if (meanwhile == null)
                    Thread.Sleep(50);
                else
                    meanwhile();
            }
            throw new Xunit.Sdk.XunitException("No matching " + typeof(T).Name + " within " + seconds + " s");
        }

        /// <summary>
        /// A database read now
        /// </summary>
        public void Pass()
        { Server.HastenT33read(); }

        /// <summary>
        /// The gateway running, and the server seeing it active
        /// </summary>
        public void EnsureActive()
        {
            Gateway.State = "running";
            // Only the newest system event overall counts; if there is none or it is inactive,
            // waits up to 20 s for an active one raised from now on.
            LGPRS_SystemUpdatedEventArgs last = EventsSince<LGPRS_SystemUpdatedEventArgs>(0).LastOrDefault();
            if (last == null || !last.IsActive)
                WaitFor<LGPRS_SystemUpdatedEventArgs>(e => e.IsActive, 20, Mark());
        }

        public static void Sql(string sql, params object[] values)
        {
            using (MySqlConnection connection = new MySqlConnection(DatabaseConnection))
            using (MySqlCommand command = new MySqlCommand(sql, connection))
            {
                connection.Open();
                // Values are bound in order as @p0, @p1 and so on, the names the insert statements
                // use.
                for (int i = 0; i < values.Length; i++)
                    command.Parameters.AddWithValue("@p" + i, values[i]);
                command.ExecuteNonQuery();
            }
        }

        public static void InsertT17(string imei, long sequenceNumber, string containerID, DateTime utc)
        {
            // For example, imei RS-IMEI, sequence 1 and container RSCU0000001 give
            // "17;RS-IMEI;1;RSCU0000001;" followed by the UTC time in ISO form ending in Z.
            string telegram = "17;" + imei + ";" + sequenceNumber + ";" + containerID + ";" + utc.ToString("yyyy-MM-ddTHH:mm:ssZ");
            // ReceivedUTC comes from the database clock, with millisecond precision.
            Sql("INSERT INTO T17telegrams (IMEI, ReceivedUTC, Data) VALUES (@p0, UTC_TIMESTAMP(3), @p1)", imei, Encoding.ASCII.GetBytes(telegram));
        }

        public static void InsertT33(string imei, string rmmPlusSWversion)
        {
            string telegram = "33;" + imei + ";" + rmmPlusSWversion + ";FW1;CTRL1;PLHW1;PLSW1;UID1;DIDA1";
            Sql("INSERT INTO T33telegrams (IMEI, ReceivedUTC, Data) VALUES (@p0, UTC_TIMESTAMP(3), @p1)", imei, Encoding.ASCII.GetBytes(telegram));
        }

        public static void SetOnline(string containerID, bool seemsOnline)
        {
            // REPLACE overwrites any existing row with the same key, so this can be called again
            // for the same container.
            Sql("REPLACE INTO OnlineContainers VALUES (@p0, @p1, UTC_TIMESTAMP(), UTC_TIMESTAMP(), UTC_TIMESTAMP())", containerID, seemsOnline);
        }

        /// <summary>
        /// Makes a container known through a fresh T17 and returns its event
        /// </summary>
        public LGPRS_ContainerUpdatedEventArgs KnownByT17(string imei, long sequenceNumber, string containerID)
        {
            // The mark is taken before the insert, so the event can't slip past the wait.
            int mark = Mark();
            InsertT17(imei, sequenceNumber, containerID, DateTime.UtcNow);
            Pass();
            // Matches on the sequence number too, so an older event of the same container is not
            // taken.
            return WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == containerID && e.Tlg17actual != null && e.Tlg17actual.SequenceNumber == sequenceNumber, 10, mark);
        }

        public static string CMNlog()
        { return File.ReadAllText(Path.Combine(DataFolder, "CMNlog.txt")); }

        public void Dispose()
        {
            // Aborts the current host, which may be the one CommandTests hosted again.
            TaskService.Abort();
        }
    }

    /// <summary>
    /// The example program run as its own process, as a user runs it
    /// </summary>
    public sealed class ExampleProcess : IDisposable
    {
        /// <summary>
        /// With a base directory &lt;root&gt;/tests/bin/Debug/net48/, the trailing slash is
        /// trimmed, the parent folder's name gives Debug, four levels up gives &lt;root&gt;, and
        /// the result is &lt;root&gt;/example/bin/Debug/net48.
        /// </summary>
        public static readonly string Folder = Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "..", "..", "..", "..", "example", "bin",
                                                                             Path.GetFileName(Path.GetDirectoryName(AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/'))), "net48"));
        private readonly Process m_Process;
        private readonly List<string> m_Lines = new List<string>();

        public ExampleProcess(params string[] extraParameters)
        {
            // The same parameters as the fixture's server minus the // entry, followed by any
            // extra ones.
            string arguments = "Example.exe " + string.Join(" ", ServerFixture.Parameters.Where(p => !p.StartsWith("//")).Concat(extraParameters));
            ProcessStartInfo start = new ProcessStartInfo("mono", arguments)
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = Folder };
            m_Process = Process.Start(start);
            // A null line marks the end of the output stream and is skipped.
            m_Process.OutputDataReceived += (sender, e) => { if (e.Data != null) lock (m_Lines) m_Lines.Add(e.Data); };
            m_Process.BeginOutputReadLine();
        }

        /// <summary>
        /// A copy taken under the lock, so callers can search it while output keeps arriving.
        /// </summary>
        public List<string> Lines
        { get { lock (m_Lines) return m_Lines.ToList(); } }

        public string WaitForLine(Func<string, bool> match, int seconds = 30)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                string found = Lines.FirstOrDefault(match);
                if (found != null)
                    return found;
                Thread.Sleep(50);
            }
            // The failure message includes every line received so far.
            throw new Xunit.Sdk.XunitException("No matching line within " + seconds + " s:\n" + string.Join("\n", Lines));
        }

        public void Dispose()
        {
            // Closes the example's input, gives it 10 s to exit, and kills it after that.
            m_Process.StandardInput.Close();
            if (!m_Process.WaitForExit(10000))
                m_Process.Kill();
        }
    }
}
