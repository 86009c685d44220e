using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.ServiceModel;
using System.Xml.Serialization;

namespace LocalGPRSserver.RmmPlus.Task
{
    #region GetTask
    /// <summary>
    /// Class for Task14-42 communication of GetTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int taskId;
    }

    /// <summary>
    /// Class for Task14-42 communication of GetTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Task @return;
    }
    #endregion

    #region GetTasks
    /// <summary>
    /// Class for Task14-42 communication of GetTasks(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetTasks", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetTasksRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containerId;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 1)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime fromCreated;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 2)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime toCreated;
    }

    /// <summary>
    /// Class for Task14-42 communication of GetTasks(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetTasksResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetTasksResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Task[] @return;
    }
    #endregion

    #region GetPagedTasks
    /// <summary>
    /// Class for Task14-42 communication of GetPagedTasks(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetPagedTasks", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetPagedTasksRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int page;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 1)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int maxTasks;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 2)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containerId;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 3)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime fromCreated;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 4)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime toCreated;
    }

    /// <summary>
    /// Class for Task14-42 communication of GetPagedTasks(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetPagedTasksResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetPagedTasksResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PagedTasks @return;
    }
    #endregion

    #region GetPendingTasks
    /// <summary>
    /// Class for Task14-42 communication of GetPendingTasks(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetPendingTasks", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetPendingTasksRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containerId;
    }

    /// <summary>
    /// Class for Task14-42 communication of GetPendingTasks(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetPendingTasksResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetPendingTasksResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement("return", Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Task[] @return;
    }
    #endregion

    #region CancelTask
    /// <summary>
    /// Class for Task14-42 communication of CancelTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "CancelTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class CancelTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int taskId;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 1)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int userId;
    }

    /// <summary>
    /// Class for Task14-42 communication of CancelTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "CancelTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class CancelTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public Task @return;
    }
    #endregion

    #region AddFlashLoadTask
    /// <summary>
    /// Class for Task14-42 communication of AddFlashLoadTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddFlashLoadTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddFlashLoadTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FlashLoadTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddFlashLoadTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddFlashLoadTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddFlashLoadTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public FlashLoadTask @return;
    }
    #endregion

    #region AddChangeAliveIntervalTask
    /// <summary>
    /// Class for Task14-42 communication of AddChangeAliveIntervalTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeAliveIntervalTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeAliveIntervalTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeAliveIntervalTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddChangeAliveIntervalTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeAliveIntervalTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeAliveIntervalTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeAliveIntervalTask @return;
    }
    #endregion

    #region AddChangeSetpointTask
    /// <summary>
    /// Class for Task14-42 communication of AddChangeSetpointTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeSetpointTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeSetpointTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeSetpointTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddChangeSetpointTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeSetpointTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeSetpointTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeSetpointTask @return;
    }
    #endregion

    #region AddControllerCommandTask
    /// <summary>
    /// Class for Task14-42 communication of AddControllerCommandTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddControllerCommandTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddControllerCommandTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ControllerCommandTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddControllerCommandTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddControllerCommandTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddControllerCommandTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ControllerCommandTask @return;
    }
    #endregion

    #region AddRetrieveDataLogTask
    /// <summary>
    /// Class for Task14-42 communication of AddRetrieveDataLogTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddRetrieveDataLogTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddRetrieveDataLogTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RetrieveDataLogTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddRetrieveDataLogTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddRetrieveDataLogTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddRetrieveDataLogTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RetrieveDataLogTask @return;
    }
    #endregion

    #region AddPingTask
    /// <summary>
    /// Class for Task14-42 communication of AddPingTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddPingTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddPingTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PingTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddPingTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddPingTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddPingTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public PingTask @return;
    }
    #endregion

    #region AddRefreshSettingsTask
    /// <summary>
    /// Class for Task14-42 communication of AddRefreshSettingsTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddRefreshSettingsTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddRefreshSettingsTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RefreshSettingsTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddRefreshSettingsTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddRefreshSettingsTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddRefreshSettingsTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public RefreshSettingsTask @return;
    }
    #endregion

    #region AddChangeEfficiencyModeTask
    /// <summary>
    /// Class for Task14-42 communication of AddChangeEfficiencyModeTask(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeEfficiencyModeTask", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeEfficiencyModeTaskRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeEfficiencyModeTaskParams @params;
    }

    /// <summary>
    /// Class for Task14-42 communication of AddChangeEfficiencyModeTask(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "AddChangeEfficiencyModeTaskResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class AddChangeEfficiencyModeTaskResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ChangeEfficiencyModeTask @return;
    }
    #endregion

    #region DownloadControllerFile
    /// <summary>
    /// Class for Task14-42 communication of DownloadControllerFile(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "DownloadControllerFile", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class DownloadControllerFileRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int fileId;
    }

    /// <summary>
    /// Class for Task14-42 communication of DownloadControllerFile(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "DownloadControllerFileResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class DownloadControllerFileResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public ControllerFile @return;
    }
    #endregion

    #region UploadControllerFile
    /// <summary>
    /// Class for Task14-42 communication of UploadControllerFile(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "UploadControllerFile", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class UploadControllerFileRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int userId;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 1)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string fileName;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 2)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte[] fileContent;

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 3)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public byte[] fileChecksum;
    }

    /// <summary>
    /// Class for Task14-42 communication of UploadControllerFile(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "UploadControllerFileResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class UploadControllerFileResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public int @return;
    }
    #endregion

}
