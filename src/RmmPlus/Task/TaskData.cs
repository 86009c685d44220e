using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Xml.Serialization;

namespace LocalGPRSserver.RmmPlus.Task
{
    #region RmmPlus Task kinds
    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class PingTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeSetpointTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ControllerCommandTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeAliveIntervalTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class FlashLoadTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class RetrieveDataLogTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeEfficiencyModeTask : Task
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class RefreshSettingsTask : Task
    {
    }

    #endregion //RmmPlus Task kinds

    #region RmmPlus Task parameters
    /// <summary>
    /// What every task is queued with: the container and the user that asks for it
    /// </summary>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [XmlInclude(typeof(PingTaskParams))]
    [XmlInclude(typeof(ChangeSetpointTaskParams))]
    [XmlInclude(typeof(ControllerCommandTaskParams))]
    [XmlInclude(typeof(ChangeAliveIntervalTaskParams))]
    [XmlInclude(typeof(FlashLoadTaskParams))]
    [XmlInclude(typeof(RetrieveDataLogTaskParams))]
    [XmlInclude(typeof(ChangeEfficiencyModeTaskParams))]
    [XmlInclude(typeof(RefreshSettingsTaskParams))]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public abstract class TaskParams : INotifyPropertyChanged
    {
        private string containerIdField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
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

        private int userIdField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class PingTaskParams : TaskParams
    {
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeSetpointTaskParams : TaskParams
    {
        private SetpointType setpointTypeField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public SetpointType SetpointType
        {
            get
            {
                return this.setpointTypeField;
            }
            set
            {
                this.setpointTypeField = value;
                this.RaisePropertyChanged("SetpointType");
            }
        }

        private double valueField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public double Value
        {
            get
            {
                return this.valueField;
            }
            set
            {
                this.valueField = value;
                this.RaisePropertyChanged("Value");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ControllerCommandTaskParams : TaskParams
    {
        private ControllerCommandType commandTypeField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public ControllerCommandType CommandType
        {
            get
            {
                return this.commandTypeField;
            }
            set
            {
                this.commandTypeField = value;
                this.RaisePropertyChanged("CommandType");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeAliveIntervalTaskParams : TaskParams
    {
        private int aliveIntervalField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int AliveInterval
        {
            get
            {
                return this.aliveIntervalField;
            }
            set
            {
                this.aliveIntervalField = value;
                this.RaisePropertyChanged("AliveInterval");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class FlashLoadTaskParams : TaskParams
    {
        private FlashLoadAction actionField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public FlashLoadAction Action
        {
            get
            {
                return this.actionField;
            }
            set
            {
                this.actionField = value;
                this.RaisePropertyChanged("Action");
            }
        }

        private FlashLoadTarget targetField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public FlashLoadTarget Target
        {
            get
            {
                return this.targetField;
            }
            set
            {
                this.targetField = value;
                this.RaisePropertyChanged("Target");
            }
        }

        private int fileIdField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public int FileId
        {
            get
            {
                return this.fileIdField;
            }
            set
            {
                this.fileIdField = value;
                this.RaisePropertyChanged("FileId");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class RetrieveDataLogTaskParams : TaskParams
    {
        private DataLogType dataLogTypeField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public DataLogType DataLogType
        {
            get
            {
                return this.dataLogTypeField;
            }
            set
            {
                this.dataLogTypeField = value;
                this.RaisePropertyChanged("DataLogType");
            }
        }

        private DataLogScope dataLogScopeField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public DataLogScope DataLogScope
        {
            get
            {
                return this.dataLogScopeField;
            }
            set
            {
                this.dataLogScopeField = value;
                this.RaisePropertyChanged("DataLogScope");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ChangeEfficiencyModeTaskParams : TaskParams
    {
        private EfficiencyModeType efficiencyModeField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public EfficiencyModeType EfficiencyMode
        {
            get
            {
                return this.efficiencyModeField;
            }
            set
            {
                this.efficiencyModeField = value;
                this.RaisePropertyChanged("EfficiencyMode");
            }
        }
    }

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class RefreshSettingsTaskParams : TaskParams
    {
    }

    #endregion //RmmPlus Task parameters

    #region RmmPlus Task service data
    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class PagedTasks : INotifyPropertyChanged
    {
        private Task[] tasksField;

        /// <remarks/>
        [XmlElement("Tasks", Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public Task[] Tasks
        {
            get
            {
                return this.tasksField;
            }
            set
            {
                this.tasksField = value;
                this.RaisePropertyChanged("Tasks");
            }
        }

        private int totalCountField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public int TotalCount
        {
            get
            {
                return this.totalCountField;
            }
            set
            {
                this.totalCountField = value;
                this.RaisePropertyChanged("TotalCount");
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

    /// <remarks/>
    [GeneratedCode("System.Xml", "4.0.30319.18408")]
    [DebuggerStepThrough()]
    [DesignerCategory("code")]
    [Serializable()]
    [XmlType(Namespace = "http://reefers-online.com/rmmplus")]
    public class ControllerFile : INotifyPropertyChanged
    {
        private int fileIdField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 0)]
        public int FileId
        {
            get
            {
                return this.fileIdField;
            }
            set
            {
                this.fileIdField = value;
                this.RaisePropertyChanged("FileId");
            }
        }

        private string fileNameField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 1)]
        public string FileName
        {
            get
            {
                return this.fileNameField;
            }
            set
            {
                this.fileNameField = value;
                this.RaisePropertyChanged("FileName");
            }
        }

        private byte[] fileContentField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 2)]
        public byte[] FileContent
        {
            get
            {
                return this.fileContentField;
            }
            set
            {
                this.fileContentField = value;
                this.RaisePropertyChanged("FileContent");
            }
        }

        private byte[] fileChecksumField;

        /// <remarks/>
        [XmlElement(Form = System.Xml.Schema.XmlSchemaForm.Unqualified, Order = 3)]
        public byte[] FileChecksum
        {
            get
            {
                return this.fileChecksumField;
            }
            set
            {
                this.fileChecksumField = value;
                this.RaisePropertyChanged("FileChecksum");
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
    #endregion //RmmPlus Task service data
}
