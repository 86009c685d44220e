namespace LocalGPRSserver.RmmPlus.Task {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://coldchain-monitor.example/rmmplus")]
    public enum TaskStatus {
        
        Pending,
        
        PendingRetry,
        
        Executing,
        
        AwaitingConfirmation,
        
        Completed,
        
        Cancelled,
        
        Failed,
        
        Aborted,
        
        Unknown,
    }
}
