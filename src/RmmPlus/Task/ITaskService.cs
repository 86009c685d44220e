namespace LocalGPRSserver.RmmPlus.Task {
    using System.ServiceModel;
    
    
    [System.ServiceModel.ServiceContractAttribute(Namespace="http://coldchain-monitor.example/rmmplus", ConfigurationName="RmmPlus.Task.ITaskService")]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public interface ITaskService {
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        GetLastTaskUpdateTimeResponse GetLastTaskUpdateTime(GetLastTaskUpdateTimeRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        GetTaskResponse GetTask(GetTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        GetTasksResponse GetTasks(GetTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        GetPagedTasksResponse GetPagedTasks(GetPagedTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        GetPendingTasksResponse GetPendingTasks(GetPendingTasksRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        CancelTaskResponse CancelTask(CancelTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddFlashLoadTaskResponse AddFlashLoadTask(AddFlashLoadTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddChangeAliveIntervalTaskResponse AddChangeAliveIntervalTask(AddChangeAliveIntervalTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddChangeSetpointTaskResponse AddChangeSetpointTask(AddChangeSetpointTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddControllerCommandTaskResponse AddControllerCommandTask(AddControllerCommandTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddRetrieveDataLogTaskResponse AddRetrieveDataLogTask(AddRetrieveDataLogTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddPingTaskResponse AddPingTask(AddPingTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddRefreshSettingsTaskResponse AddRefreshSettingsTask(AddRefreshSettingsTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        AddChangeEfficiencyModeTaskResponse AddChangeEfficiencyModeTask(AddChangeEfficiencyModeTaskRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        DownloadControllerFileResponse DownloadControllerFile(DownloadControllerFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="", ReplyAction="*")]
        [System.ServiceModel.XmlSerializerFormatAttribute(SupportFaults=true)]
        [System.ServiceModel.ServiceKnownTypeAttribute(typeof(TaskParams))]
        [return: System.ServiceModel.MessageParameterAttribute(Name="return")]
        UploadControllerFileResponse UploadControllerFile(UploadControllerFileRequest request);
    }
}
