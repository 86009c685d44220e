// The library's caller's part: creates one LGPRSserver with the command-line arguments as its
// parameters, prints its events, acknowledges each new T17, and sends the commands read from
// standard input: "<containerID> <ContainerCommands member> [value]", or "cancel".
using System;
using System.Globalization;
using System.Linq;
using LocalGPRSserver;

namespace Example
{
    /// <summary>
    /// Reads command lines on the main thread while the server's static events print what they
    /// carry. All four handlers are subscribed before the server is built, so events raised during
    /// construction are not missed. The only shared state is s_Server, guarded by s_ServerLock.
    /// Main holds the lock while the constructor runs, and OnContainerUpdated takes it before its
    /// first call on s_Server, so it waits until the field is assigned. The loop, and the program,
    /// end when standard input ends.
    /// </summary>
    public static class Program
    {
        private static LGPRSserver s_Server;
        private static readonly object s_ServerLock = new object();

        public static void Main(string[] args)
        {
            LGPRSserver.SystemDataUpdated += (sender, e) =>
                Console.WriteLine("SystemDataUpdated IsActive={0} IsOK={1} CMNconnected={2} LastContainer={3}", e.IsActive, e.IsOK, e.CMNconnected, e.LastContainer);
            LGPRSserver.AlarmDataUpdated += (sender, e) =>
                Console.WriteLine("AlarmDataUpdated LGMSservicesNotRunning={0} NoLGMSconnection={1} LGMScannotOpenDatabase={2} LGMSloginFailed={3} NoCMNconnection={4} LGPRSotherError={5} LGPRScommandExecutionError={6}",
                                  e.LGMSservicesNotRunning, e.NoLGMSconnection, e.LGMScannotOpenDatabase, e.LGMSloginFailed, e.NoCMNconnection, e.LGPRSotherError, e.LGPRScommandExecutionError);
            LGPRSserver.ContainerUpdated += OnContainerUpdated;
            LGPRSserver.CommandResult += (sender, e) =>
                Console.WriteLine("CommandResult {0} {1} {2} {3}", e.ContainerID, e.Command, e.Status, e.Text);

            // Events may come before the constructor returns; the handlers wait for it.
            lock (s_ServerLock)
                s_Server = new LGPRSserver(args, 5, 1);

            string line;
            while ((line = Console.ReadLine()) != null)
            {
                // Runs of spaces give no empty words. A blank line gives no words at all, so it
                // matches no branch and is skipped silently.
                string[] words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                ContainerCommands command;
                // Stays 0.0 when only two words are given.
                double value = 0.0;
                // "cancel" counts only as the sole word. A command name must match a
                // ContainerCommands member case-sensitively. A third word is parsed in the
                // invariant culture with thousands separators, so "C1 ChangeO2Setpoint 1,000.5"
                // sends 1000.5. Any words after the third are ignored.
                if (words.Length == 1 && words[0] == "cancel")
                    s_Server.CancelCommand();
                else if (words.Length >= 2 && Enum.TryParse(words[1], out command) &&
                         (words.Length == 2 || double.TryParse(words[2], NumberStyles.Float | NumberStyles.AllowThousands, CultureInfo.InvariantCulture, out value)))
                {
                    // The value is sent even for commands that do not use it.
                    bool taken = s_Server.ExecuteCommand(new ContainerCommandByLGPRS(words[0], command, value));
                    Console.WriteLine("ExecuteCommand {0} {1} {2}: {3}", words[0], command, value, taken);
                }
                else if (words.Length > 0)
                    Console.WriteLine("Not understood: " + line);
            }
        }

        private static void OnContainerUpdated(object sender, LGPRS_ContainerUpdatedEventArgs e)
        {
            string text = string.Format("ContainerUpdated {0} LGPRSmonitored={1} LGPRSdataOK={2}", e.ContainerID, e.LGPRSmonitored, e.LGPRSdataOK);
            // A missing T17 history list is printed as a count of 0.
            if (e.Tlg17actual != null)
                text += string.Format(" T17 IMEI={0} Sequence={1} UTC={2:u} Historic={3}", e.Tlg17actual.IMEINumber, e.Tlg17actual.SequenceNumber,
                                      e.Tlg17actual.UTC_DateTime, e.Tlg17historic == null ? 0 : e.Tlg17historic.Count);
            if (e.NewestT33 != null)
                text += string.Format(" T33 IMEI={0} RMMplusSW={1} ControllerSW={2} Older={3}", e.NewestT33.IMEINumber, e.NewestT33.RMMplusSWversion,
                                      e.NewestT33.ControllerSWversion, e.OlderTlg33s == null ? 0 : e.OlderTlg33s.Count);
            Console.WriteLine(text);
            // Only updates carrying a T17 are acknowledged, using that telegram's IMEI and
            // sequence number. Each acknowledgement is followed by AfterReeferContainersPersist.
            if (e.Tlg17actual != null)
            {
                // The data service saves the data, then acknowledges it.
                lock (s_ServerLock)
                    s_Server.AcknowledgeT17handling(e.Tlg17actual.IMEINumber, e.Tlg17actual.SequenceNumber);
                s_Server.AfterReeferContainersPersist();
            }
        }
    }
}
