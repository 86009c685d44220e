using RMMPlus.Telegrams;
using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.ServiceModel;
using System.Xml.Serialization;

namespace LocalGPRSserver.RmmPlus.Task
{
    #region GetLastTaskUpdateTime
    /// <summary>
    /// Class for Task14-42 communication of GetLastTaskUpdateTime(), request from WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetLastTaskUpdateTime", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetLastTaskUpdateTimeRequest
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public string containerId;

        /// <remarks/>
        public GetLastTaskUpdateTimeRequest()
        {
        }

        /// <remarks/>
        public GetLastTaskUpdateTimeRequest(string containerId)
        {
            this.containerId = containerId;
        }
    }

    /// <summary>
    /// Class for Task14-42 communication of GetLastTaskUpdateTime(), response to WCF
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [DebuggerStepThrough()]
    [EditorBrowsable(EditorBrowsableState.Advanced)]
    [MessageContract(WrapperName = "GetLastTaskUpdateTimeResponse", WrapperNamespace = "http://reefers-online.com/rmmplus", IsWrapped = true)]
    public class GetLastTaskUpdateTimeResponse
    {

        /// <remarks/>
        [MessageBodyMember(Namespace = "http://reefers-online.com/rmmplus", Order = 0)]
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified)]
        public System.DateTime @return;

        /// <remarks/>
        public GetLastTaskUpdateTimeResponse()
        {
        }

        /// <remarks/>
        public GetLastTaskUpdateTimeResponse(System.DateTime @return)
        {
            this.@return = @return;
        }
    }
    #endregion

    #region RmmPlus Task classes
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlInclude(typeof(PingTask))]
    [XmlInclude(typeof(ChangeSetpointTask))]
    [XmlInclude(typeof(ControllerCommandTask))]
    [XmlInclude(typeof(ChangeAliveIntervalTask))]
    [XmlInclude(typeof(FlashLoadTask))]
    [XmlInclude(typeof(RetrieveDataLogTask))]
    [XmlInclude(typeof(ChangeEfficiencyModeTask))]
    [XmlInclude(typeof(RefreshSettingsTask))]
    [Serializable()]
    [XmlTypeAttribute(Namespace = "http://reefers-online.com/rmmplus")]
    public abstract class Task : INotifyPropertyChanged
    {

        private int attemptsField;

        private string containerIdField;

        private System.DateTime createdField;

        private System.DateTime deadlineField;

        private string descriptionField;

        private string imeiNoField;

        private TaskLogEntry[] logEntriesField;

        private int maxAttemptsField;

        private int? progressField;

        private TaskStatus statusField;

        private System.DateTime statusUpdatedField;

        private int taskIdField;

        private TaskType taskTypeField;

        private int userIdField;

        private string userNameField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int Attempts
        {
            get
            {
                return this.attemptsField;
            }
            set
            {
                this.attemptsField = value;
                this.RaisePropertyChanged("Attempts");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string ContainerId
        {
            get
            {
                return this.containerIdField;
            }
            set
            {
                this.containerIdField = value;
                this.RaisePropertyChanged("ContainerId");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public System.DateTime Created
        {
            get
            {
                return this.createdField;
            }
            set
            {
                this.createdField = value;
                this.RaisePropertyChanged("Created");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public System.DateTime Deadline
        {
            get
            {
                return this.deadlineField;
            }
            set
            {
                this.deadlineField = value;
                this.RaisePropertyChanged("Deadline");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 4)]
        public string Description
        {
            get
            {
                return this.descriptionField;
            }
            set
            {
                this.descriptionField = value;
                this.RaisePropertyChanged("Description");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 5)]
        public string ImeiNo
        {
            get
            {
                return this.imeiNoField;
            }
            set
            {
                this.imeiNoField = value;
                this.RaisePropertyChanged("ImeiNo");
            }
        }

        /// <remarks/>
        [XmlElement("LogEntries", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 6)]
        public TaskLogEntry[] LogEntries
        {
            get
            {
                return this.logEntriesField;
            }
            set
            {
                this.logEntriesField = value;
                this.RaisePropertyChanged("LogEntries");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 7)]
        public int MaxAttempts
        {
            get
            {
                return this.maxAttemptsField;
            }
            set
            {
                this.maxAttemptsField = value;
                this.RaisePropertyChanged("MaxAttempts");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 8)]
        public int? Progress
        {
            get
            {
                return this.progressField;
            }
            set
            {
                this.progressField = value;
                this.RaisePropertyChanged("Progress");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 9)]
        public TaskStatus Status
        {
            get
            {
                return this.statusField;
            }
            set
            {
                this.statusField = value;
                this.RaisePropertyChanged("Status");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 10)]
        public System.DateTime StatusUpdated
        {
            get
            {
                return this.statusUpdatedField;
            }
            set
            {
                this.statusUpdatedField = value;
                this.RaisePropertyChanged("StatusUpdated");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 11)]
        public int TaskId
        {
            get
            {
                return this.taskIdField;
            }
            set
            {
                this.taskIdField = value;
                this.RaisePropertyChanged("TaskId");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 12)]
        public TaskType TaskType
        {
            get
            {
                return this.taskTypeField;
            }
            set
            {
                this.taskTypeField = value;
                this.RaisePropertyChanged("TaskType");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 13)]
        public int UserId
        {
            get
            {
                return this.userIdField;
            }
            set
            {
                this.userIdField = value;
                this.RaisePropertyChanged("UserId");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 14)]
        public string UserName
        {
            get
            {
                return this.userNameField;
            }
            set
            {
                this.userNameField = value;
                this.RaisePropertyChanged("UserName");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    } //eoc Task

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class TaskLogEntry : INotifyPropertyChanged
    {
        private string detailsField;

        private TaskStatus newStatusField;

        private TaskStatus? oldStatusField;

        private System.DateTime timestampField;

        private string updatedByField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 0)]
        public string Details
        {
            get
            {
                return this.detailsField;
            }
            set
            {
                this.detailsField = value;
                this.RaisePropertyChanged("Details");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public TaskStatus NewStatus
        {
            get
            {
                return this.newStatusField;
            }
            set
            {
                this.newStatusField = value;
                this.RaisePropertyChanged("NewStatus");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, IsNullable = true, Order = 2)]
        public TaskStatus? OldStatus
        {
            get
            {
                return this.oldStatusField;
            }
            set
            {
                this.oldStatusField = value;
                this.RaisePropertyChanged("OldStatus");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public System.DateTime Timestamp
        {
            get
            {
                return this.timestampField;
            }
            set
            {
                this.timestampField = value;
                this.RaisePropertyChanged("Timestamp");
            }
        }

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 4)]
        public string UpdatedBy
        {
            get
            {
                return this.updatedByField;
            }
            set
            {
                this.updatedByField = value;
                this.RaisePropertyChanged("UpdatedBy");
            }
        }

        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName)
        {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null))
            {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }

    #endregion //RmmPlus Task classes
}
