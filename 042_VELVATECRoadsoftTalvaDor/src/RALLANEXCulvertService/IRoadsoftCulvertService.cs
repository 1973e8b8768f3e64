namespace VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService {
    
    /// <summary>
    /// The culvert service's contract, as its client RoadsoftCulvertServiceClient calls it: a
    /// submission of culverts, and the status of an earlier submission by its ID. The endpoint
    /// comes from the client endpoint configuration the caller names.
    /// </summary>
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="RALLANEXCulvertService.IRoadsoftCulvertService")]
    public interface IRoadsoftCulvertService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoadsoftCulvertService/SubmitCulverts", ReplyAction="http://tempuri.org/IRoadsoftCulvertService/SubmitCulvertsResponse")]
        SubmissionResult SubmitCulverts(Submission submission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoadsoftCulvertService/SubmitCulverts", ReplyAction="http://tempuri.org/IRoadsoftCulvertService/SubmitCulvertsResponse")]
        System.Threading.Tasks.Task<SubmissionResult> SubmitCulvertsAsync(Submission submission);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoadsoftCulvertService/SubmissionStatus", ReplyAction="http://tempuri.org/IRoadsoftCulvertService/SubmissionStatusResponse")]
        SubmissionResult SubmissionStatus(int SubmissionID);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IRoadsoftCulvertService/SubmissionStatus", ReplyAction="http://tempuri.org/IRoadsoftCulvertService/SubmissionStatusResponse")]
        System.Threading.Tasks.Task<SubmissionResult> SubmissionStatusAsync(int SubmissionID);
    }
    
    /// <summary>
    /// Where the service has a submission: received, being processed, taken in, or turned down.
    /// The submission form shows it by name.
    /// </summary>
    [System.Runtime.Serialization.DataContractAttribute(Name="Statuses.SubmissionStatus", Namespace="http://schemas.datacontract.org/2004/07/RoadsoftCulvertService.DTO")]
    public enum StatusesSubmissionStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Received = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Processing = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Completed = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Failed = 3,
    }
}
