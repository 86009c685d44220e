namespace LocalGPRSserver.RmmPlus.Task {
    using System.Xml.Serialization;

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.18408")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://coldchain-monitor.example/rmmplus")]
    public enum FlashLoadTarget {
        
        RmmPlusApplication,
        
        RmmPlusFirmware,
        
        RmmPlusHybrid,
        
        RmmPlusPowerlineCoProcessor,
        
        MP3000Controller,
        
        DaikinController,
        
        StarCoolController,
        
        MP4000Controller,
        
        CarrierController,
    }
}
