/// <summary>
/// The upload contract that RSSendFilesClient calls: the three operations its methods hand on.
/// No file shows the service's own namespace, so the contract keeps the default one.
/// </summary>
[global::System.ServiceModel.ServiceContractAttribute(ConfigurationName="IRSSendFiles")]
public interface IRSSendFiles {
    
    [global::System.ServiceModel.OperationContractAttribute()]
    int sendRoadTreatments(string userId, string userLocation, string fileName, string fileType, string fileComments, string token, byte[] transferFile);
    
    [global::System.ServiceModel.OperationContractAttribute()]
    int sendBridgeTreatments(string userId, string userLocation, string fileName, string fileType, string fileComments, string token, byte[] transferFile);
    
    [global::System.ServiceModel.OperationContractAttribute()]
    int xferFile(telbelix.syterix.state.mi.us.ws_rsRallanexFileTransfer.SendFile myFile, string token);
}
