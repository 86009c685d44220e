/*
 * Keeps a record, per unit IMEI, of which telegram 17 sequence numbers and telegram 33
 * fingerprints have been queried and handled, so a restarted server can tell new telegrams from
 * ones it already processed. InitLGPRShistorian must run first: it sets the folder and file paths
 * and loads the single shared instance from the persist file, and the other static members work on
 * that instance. Callers log queries, check for new items and then acknowledge handling. An
 * acknowledgement that completes an item makes SavePersistedFile rewrite the whole history. Saving
 * writes a temporary file and copies it over the main file, and loading falls back to that
 * temporary copy when the main file is missing or unreadable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Runtime.CompilerServices;

namespace LocalGPRSserver
{
    /// <summary>
    /// Only one instance exists, reached only through static members; its fields hold the state
    /// that is read from and written to the persist file.
    /// </summary>
    internal class LGPRShistorian
    {
        #region Instance Definition
        private static LGPRShistorian m_Instance = null;
        /// <summary>
        /// Passed to each unit's LogT17Query and LogT33Query; the default of 2 holds only until
        /// InitLGPRShistorian replaces it.
        /// </summary>
        private static int m_NoOfFeedbackers = 2;

        /// <summary>
        /// Keyed by IMEI. An entry is created when a query is first logged for a unit or when a
        /// persisted line first names it, and no member here removes one.
        /// </summary>
        private Dictionary<string, LGPRSunitData> m_AllUnitsData = new Dictionary<string, LGPRSunitData>();

        private LGPRShistorian() { }

        /// <summary>
        /// Callers set the latest query times, and each unit gets them when a query is logged.
        /// SavePersistedFile writes only the completed times. On load, both times of a pair start
        /// from the persisted value, so after a restart the getters return the last persisted
        /// completed time.
        /// </summary>
        private DateTime m_LatestT17QueryTime { get; set; }
        private DateTime m_LatestCompletedT17QueryTime { get; set; }
        private DateTime m_LatestT33QueryTime { get; set; }
        private DateTime m_LatestCompletedT33QueryTime { get; set; }

        /// <summary>
        /// Set when an acknowledgement completes an item and cleared by SavePersistedFile. While it
        /// stays set, any later single acknowledgement with persistNow saves, even if that call
        /// completed nothing.
        /// </summary>
        private bool m_AnyChange = false;

        /// <summary>
        /// Creates the instance once and fills it from the persist file; when neither file exists,
        /// it starts with an empty history and every time at DateTime.MinValue.
        /// </summary>
        private static void ReadPersistedFile()
        {
            if (m_Instance != null) return;
            m_Instance = new LGPRShistorian();
            if (!File.Exists(m_PersistFilePath) && !File.Exists(m_PersistTemporaryFilePath))
            {
                m_Instance.m_LatestT17QueryTime = DateTime.MinValue;
                m_Instance.m_LatestCompletedT17QueryTime = DateTime.MinValue;
                m_Instance.m_LatestT33QueryTime = DateTime.MinValue;
                m_Instance.m_LatestCompletedT33QueryTime = DateTime.MinValue;
                m_Instance.m_AllUnitsData = new Dictionary<string, LGPRSunitData>();
            }
            else
            {
                // When only the temporary file is left, it is moved to the main path and read from
                // there.
                if (!File.Exists(m_PersistFilePath) && File.Exists(m_PersistTemporaryFilePath))
                    File.Move(m_PersistTemporaryFilePath, m_PersistFilePath);
                char[] sp = new char[] { ';' };
                // Attempt marker: 2 means the main file has not failed yet. After the first parse
                // failure it becomes 3, so a second failure resets to an empty history instead of
                // retrying forever.
                int n = 2;
                while (true)
                {
                    try
                    {
                        string[] lines = File.ReadAllLines(m_PersistFilePath);
                        foreach (string line in lines)
                        {
                            // Skips blank lines and the header line that SavePersistedFile writes
                            // with a leading "//".
                            if (string.IsNullOrWhiteSpace(line) || line.StartsWith("//")) continue;
                            if (line.StartsWith(c_LatestT17Query))
                            {
                                // Times are written with DateTime.ToString and read back with
                                // DateTime.Parse, both using the current culture, so reading
                                // relies on the same culture settings that were used to write.
                                string s = line.Substring(c_LatestT17Query.Length);
                                m_Instance.m_LatestT17QueryTime = DateTime.Parse(s);
                                m_Instance.m_LatestCompletedT17QueryTime = m_Instance.m_LatestT17QueryTime;
                                continue;
                            }
                            if (line.StartsWith(c_LatestT33Query))
                            {
                                string s = line.Substring(c_LatestT33Query.Length);
                                m_Instance.m_LatestT33QueryTime = DateTime.Parse(s);
                                m_Instance.m_LatestCompletedT33QueryTime = m_Instance.m_LatestT33QueryTime;
                                continue;
                            }
                            // Unit lines have the form IMEI;kind;values. One IMEI may appear on
                            // many lines, and their values build up in a single entry.
                            string[] s2 = line.Split(sp);
                            string imei = s2[0];
                            if (!m_Instance.m_AllUnitsData.ContainsKey(imei))
                                m_Instance.m_AllUnitsData.Add(imei, new LGPRSunitData());
                            // Each number goes into both sets, so it also counts as already
                            // queried and GetNewSequenceNumbers drops it. Any second field other
                            // than 17 is read as a T33 line.
                            if (s2[1] == "17")    // sequence numbers
                            {
                                for (int i = 2; i < s2.Length; i++)
                                {
                                    long l = long.Parse(s2[i]);
                                    m_Instance.m_AllUnitsData[imei].HandledT17SequenceNumbers.Add(l);
                                    m_Instance.m_AllUnitsData[imei].QueriedT17SequenceNumbers.Add(l);
                                }
                            }
                            else       // T33s
                            {
                                for (int i = 2; i < s2.Length; i++)
                                {
                                    m_Instance.m_AllUnitsData[imei].HandledT33s.Add(s2[i]);
                                }
                            }
                        }
                        break;
                    }
                    catch (Exception)
                    {
                        // After the first failure, an existing temporary file replaces the main
                        // one and parsing starts again. Without a temporary file, or after a
                        // second failure, the history resets to empty.
                        if (n == 2)
                        {
                            n = 3;
                            if (File.Exists(m_PersistTemporaryFilePath))
                            {
                                File.Delete(m_PersistFilePath);
                                File.Move(m_PersistTemporaryFilePath, m_PersistFilePath);
                                continue;
                            }
                        }
                        m_Instance.m_LatestT17QueryTime = DateTime.MinValue;
                        m_Instance.m_LatestCompletedT17QueryTime = DateTime.MinValue;
                        m_Instance.m_LatestT33QueryTime = DateTime.MinValue;
                        m_Instance.m_LatestCompletedT33QueryTime = DateTime.MinValue;
                        m_Instance.m_AllUnitsData = new Dictionary<string, LGPRSunitData>();
                        break;
                    }
                }
            }
        }

        /// <summary>
        /// Folds the units' completion times into the instance's completed times, then rewrites the
        /// whole history. The earliest completed T17 time among units, ignoring MinValue, becomes
        /// the persisted T17 time, and units at that time are cleared to MinValue. For example,
        /// units at 10:00, 10:05 and MinValue give 10:00, clear the first unit and keep 10:05 for a
        /// later save. T33 times go through the same steps.
        /// </summary>
        private void SavePersistedFile()
        {
            DateTime dt = DateTime.MaxValue;
            foreach (KeyValuePair<string, LGPRSunitData> kv in m_AllUnitsData)
            {
                if (kv.Value.LatestCompletedT17query != DateTime.MinValue && kv.Value.LatestCompletedT17query < dt)
                    dt = kv.Value.LatestCompletedT17query;
            }
            if (dt != DateTime.MaxValue)
            {
                m_LatestCompletedT17QueryTime = dt;
                foreach (KeyValuePair<string, LGPRSunitData> kv in m_AllUnitsData)
                {
                    if (kv.Value.LatestCompletedT17query != DateTime.MinValue && kv.Value.LatestCompletedT17query <= dt)
                        kv.Value.LatestCompletedT17query = DateTime.MinValue;
                }
            }
            DateTime dt2 = DateTime.MaxValue;
            foreach (KeyValuePair<string, LGPRSunitData> kv in m_AllUnitsData)
            {
                if (kv.Value.LatestCompletedT33query != DateTime.MinValue && kv.Value.LatestCompletedT33query < dt2)
                    dt2 = kv.Value.LatestCompletedT33query;
            }
            if (dt2 != DateTime.MaxValue)
            {
                m_LatestCompletedT33QueryTime = dt2;
                foreach (KeyValuePair<string, LGPRSunitData> kv in m_AllUnitsData)
                {
                    if (kv.Value.LatestCompletedT33query != DateTime.MinValue && kv.Value.LatestCompletedT33query <= dt2)
                        kv.Value.LatestCompletedT33query = DateTime.MinValue;
                }
            }

            // Everything is written to the temporary file first, and the main file changes only at
            // the final copy, so an interrupted write leaves the previous main file as it was.
            File.WriteAllText(m_PersistTemporaryFilePath, "//Persistation of CMN history\r\n");
            File.AppendAllText(m_PersistTemporaryFilePath, c_LatestT17Query + m_LatestCompletedT17QueryTime.ToString() + "\r\n");
            File.AppendAllText(m_PersistTemporaryFilePath, c_LatestT33Query + m_LatestCompletedT33QueryTime.ToString() + "\r\n");

            foreach (KeyValuePair<string, LGPRSunitData> kv in m_AllUnitsData)
            {
                string s = kv.Key;
                string s2 = s;
                int i = 0;
                // Each line holds at most 8 numbers and starts with IMEI;17. For example, 19
                // numbers give lines of 8, 8 and 3. A unit with no handled numbers writes no 17
                // line.
                foreach (long l in kv.Value.HandledT17SequenceNumbers)
                {
                    if (i == 0) s2 += ";17";
                    s2 += ";" + l.ToString();
                    i++;
                    if (i == 8)
                    {
                        File.AppendAllText(m_PersistTemporaryFilePath, s2 + "\r\n");
                        s2 = s;
                        i = 0;
                    }
                }
                if (i > 0)
                    File.AppendAllText(m_PersistTemporaryFilePath, s2 + "\r\n");

                // Each T33 fingerprint gets a line of its own in the form IMEI;33;fingerprint.
                foreach (string t33 in kv.Value.HandledT33s)
                {
                    s2 = s + ";33;" + t33 ;
                    File.AppendAllText(m_PersistTemporaryFilePath, s2 + "\r\n");
                }
                
            }
            // Copies with overwrite and then deletes. If the process stops between the two steps,
            // both files remain and the next load reads the main one.
            File.Copy(m_PersistTemporaryFilePath, m_PersistFilePath, true);
            File.Delete(m_PersistTemporaryFilePath);
            m_AnyChange = false;
        }
        #endregion Instance Definition

        #region Variable
        private const string c_LatestT17Query = "Latest telegram 17 query: ";
        private const string c_LatestT33Query = "Latest telegram 33 query: ";
        /// <summary>
        /// Stays null until InitLGPRShistorian sets it to Data\CMNlogFiles under the application
        /// base directory.
        /// </summary>
        internal static string LGPRSfilesFolder;
        private static string m_PersistFilePath;
        private static string m_PersistTemporaryFilePath;
        #endregion Variable

        #region Functions
        /// <summary>
        /// Does anything only while no instance exists, so later calls keep the first feedbacker
        /// count and paths. The folder is created if it is missing, before the history is loaded.
        /// </summary>
        internal static void InitLGPRShistorian(int noOfFeedbackers)
        {
            if (m_Instance == null)
            {
                m_NoOfFeedbackers = noOfFeedbackers;
                string s = AppDomain.CurrentDomain.BaseDirectory;
                s = Path.Combine(s, "Data");
                LGPRSfilesFolder = Path.Combine(s, "CMNlogFiles");
                if (!Directory.Exists(LGPRSfilesFolder)) Directory.CreateDirectory(LGPRSfilesFolder);
                m_PersistFilePath = Path.Combine(LGPRSfilesFolder, "CMNhistoric.txt");
                m_PersistTemporaryFilePath = Path.Combine(LGPRSfilesFolder, "CMNhistoricTemporary.txt");
                ReadPersistedFile();
            }
        }

        /// <summary>
        /// Like the other accessors, this needs InitLGPRShistorian to have run, because m_Instance
        /// is used without a null check.
        /// </summary>
        internal static DateTime GetLatestT17QueryTime()
        {
            return m_Instance.m_LatestT17QueryTime;
        }
        internal static DateTime GetLatestT33QueryTime()
        {
            return m_Instance.m_LatestT33QueryTime;
        }
        internal static void SetLatestT17QueryTime(DateTime utc)
        {
            m_Instance.m_LatestT17QueryTime = utc;
            m_Instance.m_AnyChange = false;
        }
        internal static void SetLatestT33QueryTime(DateTime utc)
        {
            m_Instance.m_LatestT33QueryTime = utc;
        }

        // The units' data is logged by the interfacer's thread and acknowledged by the caller's,
        // so the members that use it run one at a time.
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static List<long> GetNewSequenceNumbers(string imei, List<long> investigatedNumbers)
        {
            // Returns null before initialization. For an unknown IMEI it returns the caller's own
            // list, not a copy. Otherwise, with queried numbers {5, 6}, an input of [4, 5, 7]
            // yields [4, 7].
            if (m_Instance == null) return null;
            if (!m_Instance.m_AllUnitsData.ContainsKey(imei)) return investigatedNumbers;
            List<long> l = new List<long>();
            foreach (long _l in investigatedNumbers)
            {
                if (!m_Instance.m_AllUnitsData[imei].QueriedT17SequenceNumbers.Contains(_l))
                    l.Add(_l);
            }
            return l;
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void LogT17Query(string imei, List<long> usedSequenceNumbers)
        {
            // A null or empty list logs nothing and creates no unit entry. Otherwise the unit gets
            // the current latest T17 query time and the feedbacker count.
            if (m_Instance == null || usedSequenceNumbers == null || usedSequenceNumbers.Count == 0) return;
            if (!m_Instance.m_AllUnitsData.ContainsKey(imei))
                m_Instance.m_AllUnitsData.Add(imei, new LGPRSunitData());
            m_Instance.m_AllUnitsData[imei].LogT17Query(usedSequenceNumbers, m_Instance.m_LatestT17QueryTime, m_NoOfFeedbackers);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static bool AcknowledgeT17handling(string imei, long sequenceNumber, bool persistNow = true)
        {
            // Returns false for an unknown IMEI or a number already handled, so a repeated
            // acknowledgement changes nothing and does not save.
            if (m_Instance == null || !m_Instance.m_AllUnitsData.ContainsKey(imei) || m_Instance.m_AllUnitsData[imei].HandledT17SequenceNumbers.Contains(sequenceNumber))
                return false;
            bool completed;
            // The unit reports whether this acknowledgement completed the number, and that value
            // is the result.
            m_Instance.m_AllUnitsData[imei].Feedback(sequenceNumber, out completed);
            if (completed) m_Instance.m_AnyChange = true;
            if (m_Instance.m_AnyChange && persistNow) m_Instance.SavePersistedFile();
            return completed;
        }
        /// <summary>
        /// Synchronized on a static method locks on the type. The calls below re-enter the single
        /// overload on the same thread, which the monitor permits.
        /// </summary>
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void AcknowledgeT17handling(Dictionary<string, List<long>> handledT17s)
        {
            if (m_Instance == null || handledT17s == null || handledT17s.Count == 0) return;
            bool anyChange = false;
            foreach (KeyValuePair<string, List<long>> kv in handledT17s)
            {
                if (kv.Value == null || kv.Value.Count == 0) continue;
                foreach (long l in kv.Value)
                {
                    // Passing persistNow false delays saving, so the whole batch is written once
                    // after the loop.
                    if (AcknowledgeT17handling(kv.Key, l, false)) anyChange = true;
                }
            }
            if (anyChange) m_Instance.SavePersistedFile();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static bool IsT33new(string imei, byte[] t33, out string fingerprint)
        {
            // A unit with no entry has no history, so every T33 counts as new; the fingerprint is
            // still computed for the out parameter.
            if (!m_Instance.m_AllUnitsData.ContainsKey(imei))
            {
                fingerprint = LGPRSunitData.GetT33fingerprint(t33);
                return true;
            }
            return (m_Instance.m_AllUnitsData[imei].IsT33new(t33, out fingerprint));
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static bool IsT33new(string imei, string t33fingerPrint)
        {
            // Same rule as the overload above, for a fingerprint the caller already holds.
            if (!m_Instance.m_AllUnitsData.ContainsKey(imei)) return true;
            return (m_Instance.m_AllUnitsData[imei].IsT33new(t33fingerPrint));
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void LogT33Query(string imei, List<string> queriedT33s)
        {
            if (m_Instance == null || queriedT33s == null || queriedT33s.Count == 0) return;
            if (!m_Instance.m_AllUnitsData.ContainsKey(imei))
                m_Instance.m_AllUnitsData.Add(imei, new LGPRSunitData());
            // Gives the unit the current latest T33 query time and the feedbacker count, like the
            // T17 path.
            m_Instance.m_AllUnitsData[imei].LogT33Query(queriedT33s, m_Instance.m_LatestT33QueryTime, m_NoOfFeedbackers);
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static bool AcknowledgeT33handling(string imei, byte[] t33, bool persistNow = true)
        {
            if (m_Instance == null || !m_Instance.m_AllUnitsData.ContainsKey(imei))
            {
                // Unlike the T17 path, an unknown IMEI is logged before returning false.
                LGPRSinterfacer.DoCMNlog("LGPRShistorian.AcknowledgeT33handling, unknown imei " + imei, true);
                return false;
            }
            bool completed;
            m_Instance.m_AllUnitsData[imei].Feedback(t33, out completed);
            if (completed) m_Instance.m_AnyChange = true;
            if (m_Instance.m_AnyChange && persistNow) m_Instance.SavePersistedFile();
            return completed;
        }
        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void AcknowledgeT33handling(Dictionary<string, List<byte[]>> handledT33s)
        {
            if (m_Instance == null || handledT33s == null || handledT33s.Count == 0) return;
            bool anyChange = false;
            foreach (KeyValuePair<string, List<byte[]>> kv in handledT33s)
            {
                if (kv.Value == null || kv.Value.Count == 0) continue;
                foreach (byte[] b in kv.Value)
                {
                    // Saving is delayed here as well, so one file write covers every completed T33
                    // in the batch.
                    if (AcknowledgeT33handling(kv.Key, b, false)) anyChange = true;
                }
            }
            if (anyChange) m_Instance.SavePersistedFile();
        }

        [MethodImpl(MethodImplOptions.Synchronized)]
        internal static void AfterReeferContainersPersist()
        {
            bool anyChange = false;
            // Runs each unit's FeedbackAfterPersist, and saves once if any unit reports
            // timeReached; setting m_AnyChange first matches the state that SavePersistedFile
            // clears.
            foreach (KeyValuePair<string, LGPRSunitData> kv in m_Instance.m_AllUnitsData)
            {
                bool timeReached;
                kv.Value.FeedbackAfterPersist(out timeReached);
                if (timeReached)
                    anyChange = true;
            }
            if (anyChange)
            {
                m_Instance.m_AnyChange = true;
                m_Instance.SavePersistedFile();
            }
        }
        #endregion Functions
    }
}
