namespace LocalGPRSserver.RmmPlus.Task {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://coldchain-monitor.example/rmmplus")]
    public enum DataLogType {
        
        CommentLog,
        
        MPxxxxTempLog,
        
        MPxxxxEventLog,
        
        MPxxxxPTILog,
        
        MPxxxxAllInOneLog,
        
        CarrierAllInOneLog,
        
        CarrierAllInOneDCXLog,
        
        DaikinDECOSAllInOneLog,
        
        DaikinDECOSIdAndHeader,
        
        DaikinDECOSTripLog,
        
        DaikinDECOSEventLog,
        
        DaikinDECOSPTILog,
        
        DaikinDECOSAlarmLog,
        
        DaikinDECOSUSDALog,
        
        StarCoolAllInOneLog,
        
        DiagnosticsLog1,
        
        DiagnosticsLog2,
        
        DiagnosticsLog3,
        
        DiagnosticsLog4,
        
        DiagnosticsLog5,
        
        DiagnosticsLog6,
        
        DiagnosticsLog7,
        
        DiagnosticsLog8,
        
        DiagnosticsLog9,
        
        DiagnosticsLog10,
        
        DiagnosticsLog11,
        
        DiagnosticsLog12,
        
        DiagnosticsLog13,
        
        DiagnosticsLog14,
        
        DiagnosticsLog15,
        
        DiagnosticsLog16,
    }
}
