// Stand-in for the RmmPlus task service (a server that commands the containers' modems, not
// rebuilt here): it keeps the tasks and controller files in memory, and a task moves one step on
// (Pending, Executing, Completed) each time it is read, as a modem carrying it out would.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.Xml;
using LocalGPRSserver.RmmPlus.Task;

namespace StandInServices
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class TaskServiceStandIn : ITaskService
    {
        private readonly List<Task> m_Tasks = new List<Task>();
        private readonly List<ControllerFile> m_Files = new List<ControllerFile>();

        /// <summary>
        /// Hosts a new stand-in on basicHttpBinding at the address, for example
        /// http://127.0.0.1:8731/TaskService
        /// </summary>
        public static ServiceHost Host(string address)
        {
            ServiceHost host = new ServiceHost(new TaskServiceStandIn(), new Uri(address));
            ServiceEndpoint endpoint = host.AddServiceEndpoint(typeof(ITaskService), new BasicHttpBinding(), "");
            endpoint.Behaviors.Add(new OperationByBodyName());
            host.Open();
            return host;
        }

        private T Add<T>(T task, TaskType taskType, TaskParams taskParams, string description) where T : Task
        {
            lock (m_Tasks)
            {
                task.TaskId = m_Tasks.Count + 1;
                task.ContainerId = taskParams.ContainerId;
                task.UserId = taskParams.UserId;
                task.TaskType = taskType;
                task.Created = task.StatusUpdated = DateTime.UtcNow;
                task.Status = TaskStatus.Pending;
                task.Description = description;
                m_Tasks.Add(task);
            }
            return task;
        }

        private static bool HasEnded(Task task)
        {
            return task.Status == TaskStatus.Completed || task.Status == TaskStatus.Cancelled ||
                   task.Status == TaskStatus.Failed || task.Status == TaskStatus.Aborted;
        }

        private static void SetStatus(Task task, TaskStatus status)
        {
            task.Status = status;
            task.StatusUpdated = DateTime.UtcNow;
        }

        private Task[] Select(string containerId, DateTime fromCreated, DateTime toCreated)
        {
            lock (m_Tasks)
                return m_Tasks.Where(t => t.ContainerId == containerId && t.Created >= fromCreated && t.Created <= toCreated).ToArray();
        }

        public GetLastTaskUpdateTimeResponse GetLastTaskUpdateTime(GetLastTaskUpdateTimeRequest request)
        {
            Task[] tasks = Select(request.containerId, DateTime.MinValue, DateTime.MaxValue);
            return new GetLastTaskUpdateTimeResponse(tasks.Length == 0 ? DateTime.MinValue : tasks.Max(t => t.StatusUpdated));
        }

        public GetTaskResponse GetTask(GetTaskRequest request)
        {
            lock (m_Tasks)
            {
                Task task = m_Tasks.FirstOrDefault(t => t.TaskId == request.taskId);
                if (task != null && task.Status == TaskStatus.Executing)
                    SetStatus(task, TaskStatus.Completed);
                else if (task != null && task.Status == TaskStatus.Pending)
                    SetStatus(task, TaskStatus.Executing);
                return new GetTaskResponse { @return = task };
            }
        }

        public GetTasksResponse GetTasks(GetTasksRequest request)
        {
            return new GetTasksResponse { @return = Select(request.containerId, request.fromCreated, request.toCreated) };
        }

        /// <summary>
        /// Pages count from 1.
        /// </summary>
        public GetPagedTasksResponse GetPagedTasks(GetPagedTasksRequest request)
        {
            Task[] tasks = Select(request.containerId, request.fromCreated, request.toCreated);
            PagedTasks paged = new PagedTasks { TotalCount = tasks.Length };
            paged.Tasks = tasks.Skip((request.page - 1) * request.maxTasks).Take(request.maxTasks).ToArray();
            return new GetPagedTasksResponse { @return = paged };
        }

        public GetPendingTasksResponse GetPendingTasks(GetPendingTasksRequest request)
        {
            Task[] tasks = Select(request.containerId, DateTime.MinValue, DateTime.MaxValue);
            return new GetPendingTasksResponse { @return = tasks.Where(t => t.Status == TaskStatus.Pending || t.Status == TaskStatus.PendingRetry).ToArray() };
        }

        public CancelTaskResponse CancelTask(CancelTaskRequest request)
        {
            lock (m_Tasks)
            {
                Task task = m_Tasks.FirstOrDefault(t => t.TaskId == request.taskId);
                if (task != null && !HasEnded(task))
                    SetStatus(task, TaskStatus.Cancelled);
                return new CancelTaskResponse { @return = task };
            }
        }

        public AddFlashLoadTaskResponse AddFlashLoadTask(AddFlashLoadTaskRequest request)
        {
            FlashLoadTaskParams p = request.@params;
            return new AddFlashLoadTaskResponse { @return = Add(new FlashLoadTask(), TaskType.FlashLoad, p, "Flash load " + p.Action + " of file " + p.FileId + " to " + p.Target) };
        }

        public AddChangeAliveIntervalTaskResponse AddChangeAliveIntervalTask(AddChangeAliveIntervalTaskRequest request)
        {
            ChangeAliveIntervalTaskParams p = request.@params;
            return new AddChangeAliveIntervalTaskResponse { @return = Add(new ChangeAliveIntervalTask(), TaskType.ChangeAliveInterval, p, "Change alive interval to " + p.AliveInterval) };
        }

        public AddChangeSetpointTaskResponse AddChangeSetpointTask(AddChangeSetpointTaskRequest request)
        {
            ChangeSetpointTaskParams p = request.@params;
            return new AddChangeSetpointTaskResponse { @return = Add(new ChangeSetpointTask(), TaskType.ChangeSetpoint, p, "Change " + p.SetpointType + " setpoint to " + p.Value) };
        }

        public AddControllerCommandTaskResponse AddControllerCommandTask(AddControllerCommandTaskRequest request)
        {
            ControllerCommandTaskParams p = request.@params;
            return new AddControllerCommandTaskResponse { @return = Add(new ControllerCommandTask(), TaskType.ControllerCommand, p, "Controller command " + p.CommandType) };
        }

        public AddRetrieveDataLogTaskResponse AddRetrieveDataLogTask(AddRetrieveDataLogTaskRequest request)
        {
            RetrieveDataLogTaskParams p = request.@params;
            return new AddRetrieveDataLogTaskResponse { @return = Add(new RetrieveDataLogTask(), TaskType.RetrieveDataLog, p, "Retrieve " + p.DataLogType + " " + p.DataLogScope) };
        }

        public AddPingTaskResponse AddPingTask(AddPingTaskRequest request)
        {
            return new AddPingTaskResponse { @return = Add(new PingTask(), TaskType.Ping, request.@params, "Ping") };
        }

        public AddRefreshSettingsTaskResponse AddRefreshSettingsTask(AddRefreshSettingsTaskRequest request)
        {
            return new AddRefreshSettingsTaskResponse { @return = Add(new RefreshSettingsTask(), TaskType.RefreshSettings, request.@params, "Refresh settings") };
        }

        public AddChangeEfficiencyModeTaskResponse AddChangeEfficiencyModeTask(AddChangeEfficiencyModeTaskRequest request)
        {
            ChangeEfficiencyModeTaskParams p = request.@params;
            return new AddChangeEfficiencyModeTaskResponse { @return = Add(new ChangeEfficiencyModeTask(), TaskType.ChangeEfficiencyMode, p, "Change efficiency mode to " + p.EfficiencyMode) };
        }

        public DownloadControllerFileResponse DownloadControllerFile(DownloadControllerFileRequest request)
        {
            lock (m_Files)
                return new DownloadControllerFileResponse { @return = m_Files.FirstOrDefault(f => f.FileId == request.fileId) };
        }

        public UploadControllerFileResponse UploadControllerFile(UploadControllerFileRequest request)
        {
            lock (m_Files)
            {
                ControllerFile file = new ControllerFile { FileId = m_Files.Count + 1, FileName = request.fileName, FileContent = request.fileContent, FileChecksum = request.fileChecksum };
                m_Files.Add(file);
                return new UploadControllerFileResponse { @return = file.FileId };
            }
        }

        /// <summary>
        /// Every operation of the contract has the SOAP action "", so the operation is chosen by
        /// the name of the request's body element, which is the operation's name. The inspector
        /// reads it from a copy of the message, before the operation is selected.
        /// </summary>
        private class OperationByBodyName : IEndpointBehavior, IDispatchMessageInspector, IDispatchOperationSelector
        {
            private const string c_BodyName = "BodyName";

            public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
            {
                MessageBuffer buffer = request.CreateBufferedCopy(int.MaxValue);
                request = buffer.CreateMessage();
                using (Message copy = buffer.CreateMessage())
                {
                    XmlDictionaryReader reader = copy.GetReaderAtBodyContents();
                    reader.MoveToContent();
                    request.Properties[c_BodyName] = reader.LocalName;
                }
                return null;
            }

            public string SelectOperation(ref Message message)
            { return (string)message.Properties[c_BodyName]; }

            public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
            { endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
              endpointDispatcher.DispatchRuntime.OperationSelector = this;
            }

            public void BeforeSendReply(ref Message reply, object correlationState) { }

            public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }
            public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }
            public void Validate(ServiceEndpoint endpoint) { }
        }
    }
}
