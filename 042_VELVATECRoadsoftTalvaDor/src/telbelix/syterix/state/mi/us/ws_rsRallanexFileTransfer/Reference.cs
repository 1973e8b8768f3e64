/// <summary>
/// Uploads file contents to a remote WCF service. RSSendFilesClient gets its channel and endpoint
/// handling from ClientBase, and each of its three operations passes its arguments to that channel
/// unchanged and returns the service's integer reply. sendRoadTreatments and sendBridgeTreatments
/// take the file and its details as separate parameters, while xferFile takes them bundled in a
/// SendFile, with the token passed beside it.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class RSSendFilesClient : global::System.ServiceModel.ClientBase<IRSSendFiles>, IRSSendFiles {
    
    /// <summary>
    /// Needs exactly one configured client endpoint for the IRSSendFiles contract; ClientBase
    /// throws otherwise.
    /// </summary>
    public RSSendFilesClient() {
    }
    
    public RSSendFilesClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    public RSSendFilesClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    public RSSendFilesClient(string endpointConfigurationName, global::System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Reads no configuration; the caller's binding and address alone define how the uploads are
    /// sent.
    /// </summary>
    public RSSendFilesClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    /// <summary>
    /// The whole transferFile array is held in memory and sent inside one request message. The
    /// returned int comes straight from the service, and this client gives it no meaning of its
    /// own.
    /// </summary>
    public int sendRoadTreatments(string userId, string userLocation, string fileName, string fileType, string fileComments, string token, byte[] transferFile) {
        return base.Channel.sendRoadTreatments(userId, userLocation, fileName, fileType, fileComments, token, transferFile);
    }
    
    /// <summary>
    /// Same parameters and forwarding as sendRoadTreatments; only the service operation that is
    /// invoked differs.
    /// </summary>
    public int sendBridgeTreatments(string userId, string userLocation, string fileName, string fileType, string fileComments, string token, byte[] transferFile) {
        return base.Channel.sendBridgeTreatments(userId, userLocation, fileName, fileType, fileComments, token, transferFile);
    }
    
    /// <summary>
    /// The token travels as a separate argument, because SendFile has no member for it.
    /// </summary>
    public int xferFile(telbelix.syterix.state.mi.us.ws_rsRallanexFileTransfer.SendFile myFile, string token) {
        return base.Channel.xferFile(myFile, token);
    }
}

namespace telbelix.syterix.state.mi.us.ws_rsRallanexFileTransfer {
    
    
    /// <summary>
    /// Matched to the wire by the Name and Namespace in this attribute, which differ from those
    /// used by the treatment contracts. Members are ordered by ordinal name, so fileComments comes
    /// first and userLocation last.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="SendFile", Namespace="http://telbelix.syterix.state.mi.us/ws_rsRallanexFileTransfer")]
    public class SendFile : global::System.Runtime.Serialization.IExtensibleDataObject {
        
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string fileCommentsField;
        
        private string fileNameField;
        
        private string fileTypeField;
        
        /// <summary>
        /// The DataContractSerializer writes a byte array as base64 text, which takes 4 characters
        /// for every 3 bytes. For example, a 3,000-byte file becomes 4,000 characters in the
        /// message.
        /// </summary>
        private byte[] transferFileField;
        
        private string userIdField;
        
        private string userLocationField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fileComments {
            get {
                return this.fileCommentsField;
            }
            set {
                this.fileCommentsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fileName {
            get {
                return this.fileNameField;
            }
            set {
                this.fileNameField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string fileType {
            get {
                return this.fileTypeField;
            }
            set {
                this.fileTypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public byte[] transferFile {
            get {
                return this.transferFileField;
            }
            set {
                this.transferFileField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string userId {
            get {
                return this.userIdField;
            }
            set {
                this.userIdField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string userLocation {
            get {
                return this.userLocationField;
            }
            set {
                this.userLocationField = value;
            }
        }
    }
}
