namespace VELVATEC.Roadsoft.TalvaDor.CulvertWebService {
    
    // The culvert web service's contract, client and result types that the module manager's culvert uploads
    // use, with the members they use. The endpoint comes from the configuration's endpoint element that the
    // caller names; no file shows the service's own namespace, so the contract keeps the default one.
    
    [System.Runtime.Serialization.DataContractAttribute(Name="CulvertUploadResult", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class CulvertUploadResult {
        
        /// <summary>
        /// Members take their wire names from the property names, so renaming a property changes
        /// the contract and the service no longer fills that member.
        /// </summary>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberRecordsUploaded { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
    }
    
    /// <summary>
    /// This has the same shape as CulvertUploadResult but is a separate contract; the segment
    /// upload returns this one.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="CollectionAreaResult", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class CollectionAreaResult {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumberRecordsUploaded { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="Culvert_CollectionArea_Data", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class Culvert_CollectionArea_Data {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RoadsoftID { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ColctYear { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PRNo { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double BMP { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double EMP { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PRName { get; set; }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Framework { get; set; }
    }
    
    [System.Runtime.Serialization.DataContractAttribute(Name="LRSSegments", Namespace="http://schemas.datacontract.org/2004/07/")]
    public class LRSSegments {
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public Culvert_CollectionArea_Data[] CollectionSegments { get; set; }
    }
    
    /// <summary>
    /// The endpoint element named in the constructor must give this string as its contract, or no
    /// endpoint is found for it.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="CulvertWebService.IService")]
    public interface IService {
        
        [System.ServiceModel.OperationContractAttribute()]
        CulvertUploadResult UploadCulverts(CulvertData culverts);
        
        [System.ServiceModel.OperationContractAttribute()]
        CollectionAreaResult UploadCulvertSegments(LRSSegments segments);
    }
    
    public class ServiceClient : System.ServiceModel.ClientBase<IService>, IService {
        
        /// <summary>
        /// ClientBase reads the named endpoint from the application configuration here, so an
        /// unknown name throws at construction.
        /// </summary>
        public ServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public CulvertUploadResult UploadCulverts(CulvertData culverts) {
            // After a communication failure the channel is faulted and further calls on this
            // client fail, so a new client is needed.
            return base.Channel.UploadCulverts(culverts);
        }
        
        public CollectionAreaResult UploadCulvertSegments(LRSSegments segments) {
            return base.Channel.UploadCulvertSegments(segments);
        }
    }
}
