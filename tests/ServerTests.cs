/*
 * Tests that drive one shared server fixture by changing the gateway state, database rows and
 * container registry, then wait for the events the server raises. Each test takes a mark from the
 * fixture before it changes anything, and waits for or lists only the events recorded after that
 * mark, so events left by earlier tests cannot satisfy it. Pass() follows each row change before
 * the wait. The last theory instead starts an example process with one changed parameter and reads
 * the lines it prints.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Text;
using RMMPlus.Telegrams;
using Xunit;

namespace LocalGPRSserver.Tests
{
    /// <summary>
    /// Every test class named with this collection runs in one xUnit collection whose tests run one
    /// at a time, so server state such as known containers and the obsoletion limit carries over
    /// from one test to the next.
    /// </summary>
    [Collection("Server")]
    public class ServerTests
    {
        /// <summary>
        /// The fixture shared across the collection; each test uses its own IMEIs and container ids
        /// so that its events stay apart from those of other tests.
        /// </summary>
        private readonly ServerFixture F;

        public ServerTests(ServerFixture fixture)
        { F = fixture; }

        [Fact]
        public void Start_ReachesDatabaseAndGatewayThroughItsParameters()
        {
            // Every alarm reported false once, by the database read (D= U= P=) and the status poll (A= B=)
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.NoLGMSconnection == false && e.LGMSloginFailed == false && e.LGMScannotOpenDatabase == false, 20);
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.NoCMNconnection == false, 20);
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => e.IsOK && e.CMNconnected, 20);
            // The log line shows that the uid, VIN and port given as start parameters reached the
            // gateway client.
            Assert.Contains("CMN uid CMN-7, VIN VIN-7, CMN port 21007", ServerFixture.CMNlog());
        }

        [Fact]
        public void GatewayStatus_StoppedDownAndBackRunning()
        {
            // Being active first means the stop below is a change the server reports.
            F.EnsureActive();
            F.KnownByT17("GW-IMEI", 1, "GWCU0000001");

            int mark = F.Mark();
            F.Gateway.State = "stopped";
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => !e.IsActive, 20, mark);
            // A stopped gateway ends monitoring, but the container's data stays OK.
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "GWCU0000001" && !e.LGPRSmonitored && e.LGPRSdataOK, 5, mark);
            Assert.False(F.Server.IsContainerMonitored("GWCU0000001"));

            // Four failed polls in a row, 2.8 s apart, before the alarm
            mark = F.Mark();
            Stopwatch watch = Stopwatch.StartNew();
            F.Gateway.State = "down";
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.NoCMNconnection == true, 25, mark);
            // Four polls 2.8 s apart span at least three gaps, 3 × 2.8 = 8.4 s, so an alarm before
            // 8 s would mean fewer failed polls.
            Assert.True(watch.Elapsed.TotalSeconds > 8, "alarm after " + watch.Elapsed);
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => !e.CMNconnected && !e.IsOK, 5, mark);
            Assert.Contains("WebException when polling CMN JSON web service", ServerFixture.CMNlog());

            // Going active again hastens the online read: no Pass() here
            ServerFixture.SetOnline("GWCU0000001", true);
            mark = F.Mark();
            F.Gateway.State = "running";
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.NoCMNconnection == false, 10, mark);
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => e.IsActive && e.CMNconnected, 20, mark);
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "GWCU0000001" && e.LGPRSmonitored, 10, mark);
        }

        [Fact]
        public void T17_BecomesContainerUpdated_WithTheUnitsEarlierT17s()
        {
            F.EnsureActive();
            int mark = F.Mark();
            DateTime now = DateTime.UtcNow;
            // Sequence 1 is two minutes older than sequence 2, so it becomes the historic T17 of
            // the later event.
            ServerFixture.InsertT17("DT-IMEI", 1, "DTCU0000001", now.AddMinutes(-2));
            ServerFixture.InsertT17("DT-IMEI", 2, "DTCU0000001", now);
            // The same T17 stored twice, read in one pass, is raised once
            ServerFixture.InsertT17("DT-IMEI", 2, "DTCU0000001", now);
            F.Pass();
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "DTCU0000001" && e.Tlg17actual != null && e.Tlg17actual.SequenceNumber == 2, 10, mark);
            // A later read's event: the read above has raised all it will
            F.KnownByT17("DT2-IMEI", 1, "DTCU0000002");

            var events = F.EventsSince<LGPRS_ContainerUpdatedEventArgs>(mark).Where(e => e.ContainerID == "DTCU0000001" && e.Tlg17actual != null).ToList();
            // Exactly the sequences 1 then 2 means the duplicated sequence 2 raised a single
            // event.
            Assert.Equal(new long[] { 1, 2 }, events.Select(e => e.Tlg17actual.SequenceNumber));
            Assert.Empty(events[0].Tlg17historic);
            // The second event's history holds only sequence 1, not the duplicate.
            Assert.Equal(1, new Telegram_17(events[1].Tlg17historic.Single()).SequenceNumber);
            Assert.True(events[1].LGPRSdataOK && events[1].LGPRSmonitored);
            Assert.True(F.Server.IsContainerDataOK("DTCU0000001"));
            DateTime lastUpdated = DateTime.MinValue;
            Assert.True(F.Server.IsContainerMonitored("DTCU0000001", ref lastUpdated));
            // The ref argument receives the UTC time of the newest T17.
            Assert.Equal(events[1].Tlg17actual.UTC_DateTime, lastUpdated);
        }

        [Fact]
        public void T17_OlderThanTheObsoletionLimit_IsNotDataOK()
        {
            int mark = F.Mark();
            // Ten minutes past the limit: with the 90 that other tests restore, the T17 is 100
            // minutes old.
            ServerFixture.InsertT17("OT-IMEI", 1, "OTCU0000001", DateTime.UtcNow.AddMinutes(-(F.Server.ObsoletionLimit + 10)));
            F.Pass();
            var e17 = F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "OTCU0000001", 10, mark);
            Assert.False(e17.LGPRSdataOK);
            Assert.False(e17.LGPRSmonitored);
            Assert.False(F.Server.IsContainerDataOK("OTCU0000001"));
        }

        [Fact]
        public void Obsoletion_TickClearsDataOKWhenTheDataAges()
        {
            // With a one-minute limit, a T17 50 s old is still data OK when read, and goes stale
            // about 10 s later.
            F.Server.ObsoletionLimit = 1;
            try
            {
                int mark = F.Mark();
                ServerFixture.InsertT17("OB-IMEI", 1, "OBCU0000001", DateTime.UtcNow.AddSeconds(-50));
                F.Pass();
                Assert.True(F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "OBCU0000001", 10, mark).LGPRSdataOK);
                // The 35 s wait lets the obsoletion tick see the T17 at up to 85 s old, well past
                // 60 s; the tick's event carries no T17.
                F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "OBCU0000001" && e.Tlg17actual == null && !e.LGPRSdataOK && !e.LGPRSmonitored, 35, mark);
                Assert.False(F.Server.IsContainerDataOK("OBCU0000001"));
            }
            finally
            {
                // Restored in finally so later tests in the collection get the normal limit even
                // after a failed assertion.
                F.Server.ObsoletionLimit = 90;
            }
        }

        [Fact]
        public void T33_OnHasten_ReachesTheContainerKnownWithThatImei()
        {
            // The container must already be known by this IMEI for the T33s to find it.
            F.KnownByT17("VR-IMEI", 1, "VRCU0000001");
            int mark = F.Mark();
            ServerFixture.InsertT33("VR-IMEI", "1.0");
            ServerFixture.InsertT33("VR-IMEI", "2.0");
            // The pause between reads is two minutes: only the hastened read brings them now.
            F.Server.HastenT33read();
            var e33 = F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "VRCU0000001" && e.NewestT33 != null && e.NewestT33.RMMplusSWversion == "2.0", 10, mark);
            // The older list holds only version 1.0; 2.0 is the newest.
            Assert.Equal("1.0", new Telegram_33(e33.OlderTlg33s.Single().TheTelegram).RMMplusSWversion);
            Assert.True(e33.LGPRSdataOK);
        }

        [Fact]
        public void Online_ChangesAKnownContainersMonitoredState()
        {
            F.EnsureActive();
            // After EnsureActive a container known by a fresh T17 is monitored.
            Assert.True(F.KnownByT17("ON-IMEI", 1, "ONCU0000001").LGPRSmonitored);

            int mark = F.Mark();
            ServerFixture.SetOnline("ONCU0000001", false);
            F.Pass();
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "ONCU0000001" && !e.LGPRSmonitored, 10, mark);
            Assert.False(F.Server.IsContainerMonitored("ONCU0000001"));

            mark = F.Mark();
            ServerFixture.SetOnline("ONCU0000001", true);
            F.Pass();
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "ONCU0000001" && e.LGPRSmonitored, 10, mark);
            Assert.True(F.Server.IsContainerMonitored("ONCU0000001"));
        }

        [Fact]
        public void Online_ContainerWithStaleDataDoesNotGoOnline()
        {
            // Recreated with data 200 minutes old, well beyond the 90-minute limit, before its
            // online flag is set.
            F.Server.ContainerRecreated("ONCU0000002", DateTime.UtcNow.AddMinutes(-200), "ON2-IMEI");
            ServerFixture.SetOnline("ONCU0000002", true);
            int mark = F.Mark();
            // The same read's T17 shows that the online rows were handled before it
            F.KnownByT17("ON3-IMEI", 1, "ONCU0000003");
            Assert.DoesNotContain(F.EventsSince<LGPRS_ContainerUpdatedEventArgs>(mark), e => e.ContainerID == "ONCU0000002");
        }

        [Fact]
        public void Registry_DeletedContainerIsForgotten_RecreatedOneKnownByItsImei()
        {
            F.KnownByT17("RG-IMEI", 1, "RGCU0000001");
            Assert.True(F.Server.IsContainerDataOK("RGCU0000001"));
            F.Server.ContainerDeleted("RGCU0000001");
            // Deleting forgets the container, and creating it again does not restore data OK.
            Assert.False(F.Server.IsContainerDataOK("RGCU0000001"));
            F.Server.ContainerCreated("RGCU0000001");
            Assert.False(F.Server.IsContainerDataOK("RGCU0000001"));

            // A recreated container carries an IMEI, so a T33 reaches it without any T17.
            F.Server.ContainerRecreated("RGCU0000002", DateTime.UtcNow, "RG2-IMEI");
            int mark = F.Mark();
            ServerFixture.InsertT33("RG2-IMEI", "3.0");
            F.Pass();
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "RGCU0000002" && e.NewestT33 != null, 10, mark);

            // Containers deleted and created while a read looks among the known ones for a T33's container
            for (int i = 0; i < 100000; i++)
                F.Server.ContainerCreated("RGCU1" + i);
            F.Server.ContainerRecreated("RGCU0000003", DateTime.UtcNow, "RG3-IMEI");
            mark = F.Mark();
            ServerFixture.InsertT33("RG3-IMEI", "3.0");
            F.Pass();
            F.WaitFor<LGPRS_ContainerUpdatedEventArgs>(e => e.ContainerID == "RGCU0000003" && e.NewestT33 != null, 10, mark, () =>
            {
                for (int i = 0; i < 100; i++)
                {
                    F.Server.ContainerDeleted("RGCU1" + i);
                    F.Server.ContainerCreated("RGCU1" + i);
                }
            });
            // Removing the extra containers keeps later tests from reading among them.
            for (int i = 0; i < 100000; i++)
                F.Server.ContainerDeleted("RGCU1" + i);
            // An LGPRSotherError alarm since the mark would show that the read failed while the
            // registry changed during it.
            Assert.DoesNotContain(F.EventsSince<LGPRS_AlarmUpdatedEventArgs>(mark), e => e.LGPRSotherError == true);
        }

        [Fact]
        public void Alarm_DatabaseErrorRaisesOtherError_AndClearsWhenRepaired()
        {
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => e.IsOK, 20);
            int mark = F.Mark();
            // Without this table the next read fails with a database error; the rename back sits
            // in finally so later tests keep the table even if a wait fails.
            ServerFixture.Sql("RENAME TABLE OnlineContainers TO OnlineContainersAway");
            try
            {
                F.Pass();
                F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.LGPRSotherError == true, 10, mark);
                F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => !e.IsOK, 5, mark);
            }
            finally
            {
                ServerFixture.Sql("RENAME TABLE OnlineContainersAway TO OnlineContainers");
            }
            mark = F.Mark();
            F.Pass();
            // The pass after the repair must clear the error alarm and report the database
            // reachable again.
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.LGPRSotherError == false && e.NoLGMSconnection == false, 10, mark);
            F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => e.IsOK, 5, mark);
        }

        [Theory]
        [InlineData("P=not-the-password", "LGMSloginFailed=True")]
        [InlineData("I=NoSuchDatabase", "LGMScannotOpenDatabase=True")]
        [InlineData("D=127.0.0.2", "LGMSservicesNotRunning=True NoLGMSconnection=True")]
        public void Alarm_DatabaseErrorsOfTheExample(string parameter, string alarm)
        {
            // Disposal at the end of the using block ends the example process even when a wait
            // throws.
            using (ExampleProcess example = new ExampleProcess(parameter))
            {
                example.WaitForLine(l => l.StartsWith("AlarmDataUpdated") && l.Contains(alarm));
                example.WaitForLine(l => l.StartsWith("SystemDataUpdated") && l.Contains("IsOK=False"));
            }
        }
    }
}
