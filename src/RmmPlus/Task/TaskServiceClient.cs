namespace LocalGPRSserver.RmmPlus.Task {
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class TaskServiceClient : System.ServiceModel.ClientBase<ITaskService>, ITaskService {
        
        public TaskServiceClient() {
        }
        
        public TaskServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public TaskServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TaskServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public TaskServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetLastTaskUpdateTimeResponse LocalGPRSserver.RmmPlus.Task.ITaskService.GetLastTaskUpdateTime(GetLastTaskUpdateTimeRequest request) {
            return base.Channel.GetLastTaskUpdateTime(request);
        }
        
        public System.DateTime GetLastTaskUpdateTime(string containerId) {
            GetLastTaskUpdateTimeRequest inValue = new GetLastTaskUpdateTimeRequest();
            inValue.containerId = containerId;
            GetLastTaskUpdateTimeResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).GetLastTaskUpdateTime(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.GetTask(GetTaskRequest request) {
            return base.Channel.GetTask(request);
        }
        
        public Task GetTask(int taskId) {
            GetTaskRequest inValue = new GetTaskRequest();
            inValue.taskId = taskId;
            GetTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).GetTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetTasksResponse LocalGPRSserver.RmmPlus.Task.ITaskService.GetTasks(GetTasksRequest request) {
            return base.Channel.GetTasks(request);
        }
        
        public Task[] GetTasks(string containerId, System.DateTime fromCreated, System.DateTime toCreated) {
            GetTasksRequest inValue = new GetTasksRequest();
            inValue.containerId = containerId;
            inValue.fromCreated = fromCreated;
            inValue.toCreated = toCreated;
            GetTasksResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).GetTasks(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPagedTasksResponse LocalGPRSserver.RmmPlus.Task.ITaskService.GetPagedTasks(GetPagedTasksRequest request) {
            return base.Channel.GetPagedTasks(request);
        }
        
        public PagedTasks GetPagedTasks(int page, int maxTasks, string containerId, System.DateTime fromCreated, System.DateTime toCreated) {
            GetPagedTasksRequest inValue = new GetPagedTasksRequest();
            inValue.page = page;
            inValue.maxTasks = maxTasks;
            inValue.containerId = containerId;
            inValue.fromCreated = fromCreated;
            inValue.toCreated = toCreated;
            GetPagedTasksResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).GetPagedTasks(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GetPendingTasksResponse LocalGPRSserver.RmmPlus.Task.ITaskService.GetPendingTasks(GetPendingTasksRequest request) {
            return base.Channel.GetPendingTasks(request);
        }
        
        public Task[] GetPendingTasks(string containerId) {
            GetPendingTasksRequest inValue = new GetPendingTasksRequest();
            inValue.containerId = containerId;
            GetPendingTasksResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).GetPendingTasks(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        CancelTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.CancelTask(CancelTaskRequest request) {
            return base.Channel.CancelTask(request);
        }
        
        public Task CancelTask(int taskId, int userId) {
            CancelTaskRequest inValue = new CancelTaskRequest();
            inValue.taskId = taskId;
            inValue.userId = userId;
            CancelTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).CancelTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddFlashLoadTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddFlashLoadTask(AddFlashLoadTaskRequest request) {
            return base.Channel.AddFlashLoadTask(request);
        }
        
        public FlashLoadTask AddFlashLoadTask(FlashLoadTaskParams @params) {
            AddFlashLoadTaskRequest inValue = new AddFlashLoadTaskRequest();
            inValue.@params = @params;
            AddFlashLoadTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddFlashLoadTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddChangeAliveIntervalTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddChangeAliveIntervalTask(AddChangeAliveIntervalTaskRequest request) {
            return base.Channel.AddChangeAliveIntervalTask(request);
        }
        
        public ChangeAliveIntervalTask AddChangeAliveIntervalTask(ChangeAliveIntervalTaskParams @params) {
            AddChangeAliveIntervalTaskRequest inValue = new AddChangeAliveIntervalTaskRequest();
            inValue.@params = @params;
            AddChangeAliveIntervalTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddChangeAliveIntervalTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddChangeSetpointTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddChangeSetpointTask(AddChangeSetpointTaskRequest request) {
            return base.Channel.AddChangeSetpointTask(request);
        }
        
        public ChangeSetpointTask AddChangeSetpointTask(ChangeSetpointTaskParams @params) {
            AddChangeSetpointTaskRequest inValue = new AddChangeSetpointTaskRequest();
            inValue.@params = @params;
            AddChangeSetpointTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddChangeSetpointTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddControllerCommandTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddControllerCommandTask(AddControllerCommandTaskRequest request) {
            return base.Channel.AddControllerCommandTask(request);
        }
        
        public ControllerCommandTask AddControllerCommandTask(ControllerCommandTaskParams @params) {
            AddControllerCommandTaskRequest inValue = new AddControllerCommandTaskRequest();
            inValue.@params = @params;
            AddControllerCommandTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddControllerCommandTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddRetrieveDataLogTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddRetrieveDataLogTask(AddRetrieveDataLogTaskRequest request) {
            return base.Channel.AddRetrieveDataLogTask(request);
        }
        
        public RetrieveDataLogTask AddRetrieveDataLogTask(RetrieveDataLogTaskParams @params) {
            AddRetrieveDataLogTaskRequest inValue = new AddRetrieveDataLogTaskRequest();
            inValue.@params = @params;
            AddRetrieveDataLogTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddRetrieveDataLogTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddPingTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddPingTask(AddPingTaskRequest request) {
            return base.Channel.AddPingTask(request);
        }
        
        public PingTask AddPingTask(PingTaskParams @params) {
            AddPingTaskRequest inValue = new AddPingTaskRequest();
            inValue.@params = @params;
            AddPingTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddPingTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddRefreshSettingsTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddRefreshSettingsTask(AddRefreshSettingsTaskRequest request) {
            return base.Channel.AddRefreshSettingsTask(request);
        }
        
        public RefreshSettingsTask AddRefreshSettingsTask(RefreshSettingsTaskParams @params) {
            AddRefreshSettingsTaskRequest inValue = new AddRefreshSettingsTaskRequest();
            inValue.@params = @params;
            AddRefreshSettingsTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddRefreshSettingsTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        AddChangeEfficiencyModeTaskResponse LocalGPRSserver.RmmPlus.Task.ITaskService.AddChangeEfficiencyModeTask(AddChangeEfficiencyModeTaskRequest request) {
            return base.Channel.AddChangeEfficiencyModeTask(request);
        }
        
        public ChangeEfficiencyModeTask AddChangeEfficiencyModeTask(ChangeEfficiencyModeTaskParams @params) {
            AddChangeEfficiencyModeTaskRequest inValue = new AddChangeEfficiencyModeTaskRequest();
            inValue.@params = @params;
            AddChangeEfficiencyModeTaskResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).AddChangeEfficiencyModeTask(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DownloadControllerFileResponse LocalGPRSserver.RmmPlus.Task.ITaskService.DownloadControllerFile(DownloadControllerFileRequest request) {
            return base.Channel.DownloadControllerFile(request);
        }
        
        public ControllerFile DownloadControllerFile(int fileId) {
            DownloadControllerFileRequest inValue = new DownloadControllerFileRequest();
            inValue.fileId = fileId;
            DownloadControllerFileResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).DownloadControllerFile(inValue);
            return retVal.@return;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        UploadControllerFileResponse LocalGPRSserver.RmmPlus.Task.ITaskService.UploadControllerFile(UploadControllerFileRequest request) {
            return base.Channel.UploadControllerFile(request);
        }
        
        public int UploadControllerFile(int userId, string fileName, byte[] fileContent, byte[] fileChecksum) {
            UploadControllerFileRequest inValue = new UploadControllerFileRequest();
            inValue.userId = userId;
            inValue.fileName = fileName;
            inValue.fileContent = fileContent;
            inValue.fileChecksum = fileChecksum;
            UploadControllerFileResponse retVal = ((LocalGPRSserver.RmmPlus.Task.ITaskService)(this)).UploadControllerFile(inValue);
            return retVal.@return;
        }
    }
}
