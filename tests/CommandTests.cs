using System;
using System.Linq;
using LocalGPRSserver.RmmPlus.Task;
using StandInServices;
using Xunit;

namespace LocalGPRSserver.Tests
{
    /// <summary>
    /// Shares the one ServerFixture with the other classes of the "Server" collection; xUnit runs
    /// the classes of one collection one after another, not in parallel.
    /// </summary>
    [Collection("Server")]
    public class CommandTests
    {
        private readonly ServerFixture F;

        public CommandTests(ServerFixture fixture)
        { F = fixture; }

        /// <summary>
        /// Waits up to 10 s for a command event with this container and status among the events
        /// recorded since mark, and fails the test if none comes.
        /// </summary>
        private CommandExecutionEventArgs WaitForResult(string containerID, TaskStatus status, int mark)
        { return F.WaitFor<CommandExecutionEventArgs>(e => e.ContainerID == containerID && e.Status == status, 10, mark); }

        [Fact]
        public void Command_SetpointRunsAsATaskUpToCompleted()
        {
            int mark = F.Mark();
            Assert.True(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CMCU0000001", ContainerCommands.ChangeTempSetpoint, -18.5, 7)));
            CommandExecutionEventArgs pending = WaitForResult("CMCU0000001", TaskStatus.Pending, mark);
            Assert.Equal(ContainerCommands.ChangeTempSetpoint, pending.Command);
            Assert.Equal("Change Temperature setpoint to -18.5", pending.Text);
            F.Pass();
            WaitForResult("CMCU0000001", TaskStatus.Executing, mark);
            F.Pass();
            WaitForResult("CMCU0000001", TaskStatus.Completed, mark);
        }

        [Theory]
        [InlineData(ContainerCommands.StartDefrost, 0, "Controller command StartDefrost")]
        [InlineData(ContainerCommands.ChangeHumSetpoint, 60, "Change Humidity setpoint to 60")]
        [InlineData(ContainerCommands.SetEfficiencyMode, 5, "Change efficiency mode to MP4000Optimized")]
        [InlineData(ContainerCommands.QuickPoll, 0, "Ping")]
        public void Command_BecomesTheTaskOfItsKind(ContainerCommands command, double value, string description)
        {
            int mark = F.Mark();
            Assert.True(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CKCU0000001", command, value)));
            Assert.Equal(description, WaitForResult("CKCU0000001", TaskStatus.Pending, mark).Text);
        }

        [Fact]
        public void Command_CancelledWhileItRuns()
        {
            int mark = F.Mark();
            Assert.True(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CNCU0000001", ContainerCommands.StartFullPTI)));
            WaitForResult("CNCU0000001", TaskStatus.Pending, mark);
            F.Server.CancelCommand();
            WaitForResult("CNCU0000001", TaskStatus.Cancelled, mark);
        }

        [Fact]
        public void Command_WithoutATaskOnTheService_IsRefused()
        {
            // Both commands are refused at once: ExecuteCommand returns false, and the test waits
            // for no event.
            Assert.False(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CRCU0000001", ContainerCommands.StartSmartPTI)));
            Assert.False(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CRCU0000001", ContainerCommands.ChangeContainerID)));
        }

        [Fact]
        public void Command_TaskServiceStopped_RaisesTheCommandError_UntilItWorksAgain()
        {
            int mark = F.Mark();
            // With the host closed, every call to the task service address fails until the service
            // is hosted again.
            F.TaskService.Close();
            try
            {
                Assert.False(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CECU0000001", ContainerCommands.QuickPoll)));
                // The failed call must raise an alarm event that has the command error set and
                // NoLGMSconnection left null, and a system event that is not OK.
                F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.LGPRScommandExecutionError == true && e.NoLGMSconnection == null, 5, mark);
                F.WaitFor<LGPRS_SystemUpdatedEventArgs>(e => !e.IsOK, 5, mark);
            }
            finally
            {
                // Rehosted in finally so later tests still find the service even when an assertion
                // fails; the field is replaced so that the fixture's Dispose aborts this new host.
                F.TaskService = TaskServiceStandIn.Host(ServerFixture.TaskServiceAddress);
            }
            // A new mark keeps the error events from the failure out of the recovery wait.
            mark = F.Mark();
            Assert.True(F.Server.ExecuteCommand(new ContainerCommandByLGPRS("CECU0000001", ContainerCommands.QuickPoll)));
            // With the service back, the next command succeeds and the server must clear the
            // command error.
            F.WaitFor<LGPRS_AlarmUpdatedEventArgs>(e => e.LGPRScommandExecutionError == false, 5, mark);
        }

        [Fact]
        public void TaskServiceClient_QueuesReadsCancelsAndTransfersFiles()
        {
            const string c = "TSCU0000001";
            // The window starts one minute back and ends ten minutes ahead, so it covers every
            // task this test creates.
            DateTime from = DateTime.UtcNow.AddMinutes(-1), to = DateTime.UtcNow.AddMinutes(10);
            using (TaskServiceClient client = new TaskServiceClient())
            {
                byte[] content = { 1, 2, 3, 250 };
                int fileId = client.UploadControllerFile(7, "controller.bin", content, new byte[] { 9 });
                ControllerFile file = client.DownloadControllerFile(fileId);
                Assert.Equal("controller.bin", file.FileName);
                Assert.Equal(content, file.FileContent);

                Task[] queued =
                {
                    client.AddPingTask(new PingTaskParams { ContainerId = c, UserId = 7 }),
                    client.AddChangeSetpointTask(new ChangeSetpointTaskParams { ContainerId = c, SetpointType = SetpointType.CO2, Value = 5 }),
                    client.AddControllerCommandTask(new ControllerCommandTaskParams { ContainerId = c, CommandType = ControllerCommandType.StartBriefPTI }),
                    client.AddChangeAliveIntervalTask(new ChangeAliveIntervalTaskParams { ContainerId = c, AliveInterval = 60 }),
                    client.AddFlashLoadTask(new FlashLoadTaskParams { ContainerId = c, Action = FlashLoadAction.TransferFile, Target = FlashLoadTarget.MP4000Controller, FileId = fileId }),
                    client.AddRetrieveDataLogTask(new RetrieveDataLogTaskParams { ContainerId = c, DataLogType = DataLogType.CommentLog, DataLogScope = DataLogScope.FullLog }),
                    client.AddChangeEfficiencyModeTask(new ChangeEfficiencyModeTaskParams { ContainerId = c, EfficiencyMode = EfficiencyModeType.CarrierFull }),
                    client.AddRefreshSettingsTask(new RefreshSettingsTaskParams { ContainerId = c }),
                };
                Assert.Equal(new[] { TaskType.Ping, TaskType.ChangeSetpoint, TaskType.ControllerCommand, TaskType.ChangeAliveInterval,
                                     TaskType.FlashLoad, TaskType.RetrieveDataLog, TaskType.ChangeEfficiencyMode, TaskType.RefreshSettings },
                             queued.Select(t => t.TaskType).ToArray());
                Assert.IsType<FlashLoadTask>(queued[4]);
                Assert.Equal("Flash load TransferFile of file " + fileId + " to MP4000Controller", queued[4].Description);
                Assert.All(queued, t => Assert.Equal(TaskStatus.Pending, t.Status));

                // Each GetTask read moves the task one step: the first read takes it from Pending
                // to Executing, the second from Executing to Completed.
                Assert.Equal(TaskStatus.Executing, client.GetTask(queued[0].TaskId).Status);
                Assert.Equal(TaskStatus.Completed, client.GetTask(queued[0].TaskId).Status);
                // The second task has not ended yet, so CancelTask marks it Cancelled.
                Task cancelled = client.CancelTask(queued[1].TaskId, 7);
                Assert.Equal(TaskStatus.Cancelled, cancelled.Status);

                Assert.Equal(queued.Select(t => t.TaskId), client.GetTasks(c, from, to).Select(t => t.TaskId));
                // Page 2 of 3 tasks: (2 - 1) * 3 = 3 tasks are skipped, which gives the fourth to
                // sixth of the 8, while TotalCount still counts all 8.
                PagedTasks page = client.GetPagedTasks(2, 3, c, from, to);
                Assert.Equal(8, page.TotalCount);
                Assert.Equal(queued.Skip(3).Take(3).Select(t => t.TaskId), page.Tasks.Select(t => t.TaskId));
                // Only the first task (Completed) and the second (Cancelled) have left Pending, so
                // the other six remain.
                Assert.Equal(queued.Skip(2).Select(t => t.TaskId), client.GetPendingTasks(c).Select(t => t.TaskId));
                // The cancellation is the newest status change among this container's tasks, so it
                // gives the last update time.
                Assert.Equal(cancelled.StatusUpdated, client.GetLastTaskUpdateTime(c));
            }
        }
    }
}
