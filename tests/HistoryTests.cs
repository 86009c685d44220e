/*
 * Checks how the server's T17 and T33 acknowledgements reach the history file CMNhistoric.txt,
 * which a later start reads so that handled telegrams are not raised again. The first three tests
 * use the shared ServerFixture and database. They make units known through inserted telegrams,
 * acknowledge them through the server and read the file back; the third of them runs the example
 * program twice as its own process over a fresh data folder. HistoryRuleTests instead drives one
 * LGPRSunitData directly, with no database or server, to pin down when a T17 query counts as
 * completed and when a T33 counts as new.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using Xunit;

namespace LocalGPRSserver.Tests
{
    [Collection("Server")]
    public class HistoryTests
    {
        private readonly ServerFixture F;

        public HistoryTests(ServerFixture fixture)
        { F = fixture; }

        /// <summary>
        /// Reads the whole history file of the given data folder.
        /// </summary>
        private static string Historic(string folder)
        { return File.ReadAllText(Path.Combine(folder, "CMNhistoric.txt")); }

        [Fact]
        public void History_AcknowledgedT17sArePersisted_OthersAreNot()
        {
            F.KnownByT17("HI-IMEI", 1, "HICU0000001");
            F.KnownByT17("HI-IMEI", 2, "HICU0000001");
            // Only sequence 1 is acknowledged before the persist, so the history line names 1 and
            // not 2.
            F.Server.AcknowledgeT17handling("HI-IMEI", 1);
            F.Server.AfterReeferContainersPersist();
            Assert.Contains("HI-IMEI;17;1\r\n", Historic(ServerFixture.DataFolder));

            F.Server.AcknowledgeT17handling(new Dictionary<string, List<long>> { { "HI-IMEI", new List<long> { 2 } } });
            Assert.Contains("HI-IMEI;17;1;2\r\n", Historic(ServerFixture.DataFolder));

            // Acknowledged while a read logs the T17s of new units
            int mark = F.Mark();
            // Adds 3000 new units, HN-IMEI1 to HN-IMEI3000, each sending sequence 1 for container
            // HNCU<n>; seq_1_to_3000 is a MariaDB sequence table holding the numbers 1 to 3000.
            ServerFixture.Sql("INSERT INTO T17telegrams (IMEI, ReceivedUTC, Data) SELECT CONCAT('HN-IMEI', seq), UTC_TIMESTAMP(3), " +
                              "CONCAT('17;HN-IMEI', seq, ';1;HNCU', seq, ';', DATE_FORMAT(UTC_TIMESTAMP(), '%Y-%m-%dT%H:%i:%sZ')) FROM seq_1_to_3000");
            F.Pass();
            // AfterReeferContainersPersist runs in place of each pause, so persisting overlaps the
            // read that logs these units' T17s; HNCU3000 is the last unit, and the wait allows 30
            // s.
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "HNCU3000", 30, mark, () => F.Server.AfterReeferContainersPersist());
            // Removes the 3000 rows so that later reads don't meet them.
            ServerFixture.Sql("DELETE FROM T17telegrams WHERE IMEI LIKE 'HN-IMEI%'");
        }

        [Fact]
        public void History_T33AcknowledgedIsPersisted()
        {
            F.KnownByT17("HT-IMEI", 1, "HTCU0000001");
            int mark = F.Mark();
            ServerFixture.InsertT33("HT-IMEI", "4.0");
            F.Pass();
            var e33 = F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "HTCU0000001" && e.NewestT33 != null, 10, mark);
            // These are the same bytes that InsertT33 wrote, so the acknowledgement matches the
            // T33 the server read.
            byte[] t33 = Encoding.ASCII.GetBytes("33;HT-IMEI;4.0;FW1;CTRL1;PLHW1;PLSW1;UID1;DIDA1");
            F.Server.AfterReeferContainersPersist();
            F.Server.AcknowledgeT33handling(new Dictionary<string, List<byte[]>> { { "HT-IMEI", new List<byte[]> { t33 } } });
            // The expected line holds the telegram's fields after the IMEI, joined in the order
            // CTRL1, UID1, DIDA1, PLHW1, PLSW1, FW1, 4.0.
            Assert.Contains("HT-IMEI;33;CTRL1UID1DIDA1PLHW1PLSW1FW14.0\r\n", Historic(ServerFixture.DataFolder));

            // A T33 completes at the time of the T33 read that found it, where the next start reads from
            DateTime t33Query = LGPRShistorian.GetLatestT17QueryTime().AddHours(-1);
            // Sets the T33 query time one hour before the latest T17 query time, then logs a query
            // for a 4.1 T33 so that acknowledging it completes that query.
            LGPRShistorian.SetLatestT33QueryTime(t33Query);
            t33 = Encoding.ASCII.GetBytes("33;HT-IMEI;4.1;FW1;CTRL1;PLHW1;PLSW1;UID1;DIDA1");
            LGPRShistorian.LogT33Query("HT-IMEI", new List<string> { LGPRSunitData.GetT33fingerprint(t33) });
            F.Server.AfterReeferContainersPersist();
            F.Server.AcknowledgeT33handling(new Dictionary<string, List<byte[]>> { { "HT-IMEI", new List<byte[]> { t33 } } });
            Assert.Contains("Latest telegram 33 query: " + t33Query + "\r\n", Historic(ServerFixture.DataFolder));
        }

        [Fact]
        public void History_RestartedExampleDoesNotRaiseAnAcknowledgedT17Again()
        {
            // The example's own data folder; deleting it means the first run starts with no
            // history.
            string folder = Path.Combine(ExampleProcess.Folder, "Data", "CMNlogFiles");
            if (Directory.Exists(folder))
                Directory.Delete(folder, true);
            ServerFixture.InsertT17("RS-IMEI", 1, "RSCU0000001", DateTime.UtcNow);
            // Leaving the using block closes the example's input and waits for it to exit before
            // the history is read.
            using (ExampleProcess example = new ExampleProcess())
                example.WaitForLine(l => l.Contains("RSCU0000001") && l.Contains("Sequence=1"));
            Assert.Contains("RS-IMEI;17;1\r\n", Historic(folder));

            ServerFixture.InsertT17("RS-IMEI", 2, "RSCU0000001", DateTime.UtcNow);
            using (ExampleProcess example = new ExampleProcess())
            {
                example.WaitForLine(l => l.Contains("RSCU0000001") && l.Contains("Sequence=2"));
                // Checked once Sequence=2 has appeared: the restarted run read the history and did
                // not report the acknowledged sequence 1 again.
                Assert.DoesNotContain(example.Lines, l => l.Contains("RSCU0000001") && l.Contains("Sequence=1"));
            }
        }
    }

    /// <summary>
    /// Plain unit tests outside the Server collection: they need no fixture, database or server.
    /// </summary>
    public class HistoryRuleTests
    {
        [Fact]
        public void T17Queries_CompleteOnlyWhenEveryEarlierQueryIsAcknowledged()
        {
            LGPRSunitData unit = new LGPRSunitData();
            DateTime first = new DateTime(2026, 1, 1, 10, 0, 0), second = first.AddMinutes(5);
            unit.LogT17Query(new List<long> { 1, 2 }, first, 1);
            unit.LogT17Query(new List<long> { 3 }, second, 1);
            bool doPersist;
            // Nothing has been acknowledged yet, so a persist now has nothing to write.
            unit.FeedbackAfterPersist(out doPersist);
            Assert.False(doPersist);

            // Acknowledging 3 completes nothing while the earlier query (1, 2) is still open, and
            // acknowledging 1 still leaves 2 open.
            unit.Feedback(3, out doPersist);
            Assert.False(doPersist);
            unit.Feedback(1, out doPersist);
            Assert.False(doPersist);
            unit.Feedback(2, out doPersist);
            // With 2 acknowledged, both queries are complete, so the later query's time (10:05)
            // becomes the latest completed one and all three numbers move from logged to handled.
            Assert.True(doPersist);
            Assert.Equal(second, unit.LatestCompletedT17query);
            Assert.Equal(new long[] { 1, 2, 3 }, unit.HandledT17SequenceNumbers);
            Assert.Empty(unit.LoggedT17SequenceNumbers);
        }

        [Fact]
        public void T33_QueriedOrHandledFingerprintIsNotNew()
        {
            LGPRSunitData unit = new LGPRSunitData();
            byte[] t33 = Encoding.ASCII.GetBytes("33;1;SW1;FW1;C1;H1;P1;U1;D1");
            string fingerprint;
            Assert.True(unit.IsT33new(t33, out fingerprint));
            unit.LogT33Query(new List<string> { fingerprint }, DateTime.UtcNow, 1);
            // Once its fingerprint is logged as queried the T33 is no longer new, while a T33 that
            // differs in one field gets another fingerprint and counts as new.
            Assert.False(unit.IsT33new(t33, out fingerprint));
            Assert.True(unit.IsT33new(Encoding.ASCII.GetBytes("33;1;SW2;FW1;C1;H1;P1;U1;D1"), out fingerprint));

            bool doPersist;
            // Feedback on the T33 alone does not ask for a persist; FeedbackAfterPersist then
            // does, and the handled T33 still counts as not new.
            unit.Feedback(t33, out doPersist);
            Assert.False(doPersist);
            unit.FeedbackAfterPersist(out doPersist);
            Assert.True(doPersist);
            Assert.False(unit.IsT33new(t33, out fingerprint));
        }
    }
}
