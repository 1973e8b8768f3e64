namespace VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService {
    using System.Runtime.Serialization;
    using System;
    using System.ComponentModel;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ValidationResult", Namespace="http://schemas.datacontract.org/2004/07/RoadsoftCulvertService.DTO")]
    [System.SerializableAttribute()]
    public class ValidationResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime DateOfMarkupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrBarrelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrContributorFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrCustodianFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> ErrDateInstalledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrJurisdictionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrLatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrLengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrLongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrMPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrMaterialTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> ErrNumberOfBarrelsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrOwnerFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> ErrPRNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrRiseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrRoadnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrRoadsoftUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrShapeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> ErrSkewAngleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrSpanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> ErrWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorCategoryField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ErrorMessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HasErrorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RevisedUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RoadsoftSubmissionIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadsoftUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubmissionDescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubmitterFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubmitterJurisdictionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ValidationCodeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime DateOfMarkup {
            get {
                return this.DateOfMarkupField;
            }
            set {
                if ((this.DateOfMarkupField.Equals(value) != true)) {
                    this.DateOfMarkupField = value;
                    this.RaisePropertyChanged("DateOfMarkup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrBarrel {
            get {
                return this.ErrBarrelField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrBarrelField, value) != true)) {
                    this.ErrBarrelField = value;
                    this.RaisePropertyChanged("ErrBarrel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrContributorFIPS {
            get {
                return this.ErrContributorFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrContributorFIPSField, value) != true)) {
                    this.ErrContributorFIPSField = value;
                    this.RaisePropertyChanged("ErrContributorFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrCustodianFIPS {
            get {
                return this.ErrCustodianFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrCustodianFIPSField, value) != true)) {
                    this.ErrCustodianFIPSField = value;
                    this.RaisePropertyChanged("ErrCustodianFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> ErrDateInstalled {
            get {
                return this.ErrDateInstalledField;
            }
            set {
                if ((this.ErrDateInstalledField.Equals(value) != true)) {
                    this.ErrDateInstalledField = value;
                    this.RaisePropertyChanged("ErrDateInstalled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrFIPS {
            get {
                return this.ErrFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrFIPSField, value) != true)) {
                    this.ErrFIPSField = value;
                    this.RaisePropertyChanged("ErrFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrJurisdiction {
            get {
                return this.ErrJurisdictionField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrJurisdictionField, value) != true)) {
                    this.ErrJurisdictionField = value;
                    this.RaisePropertyChanged("ErrJurisdiction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrLatitude {
            get {
                return this.ErrLatitudeField;
            }
            set {
                if ((this.ErrLatitudeField.Equals(value) != true)) {
                    this.ErrLatitudeField = value;
                    this.RaisePropertyChanged("ErrLatitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrLength {
            get {
                return this.ErrLengthField;
            }
            set {
                if ((this.ErrLengthField.Equals(value) != true)) {
                    this.ErrLengthField = value;
                    this.RaisePropertyChanged("ErrLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrLongitude {
            get {
                return this.ErrLongitudeField;
            }
            set {
                if ((this.ErrLongitudeField.Equals(value) != true)) {
                    this.ErrLongitudeField = value;
                    this.RaisePropertyChanged("ErrLongitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrMP {
            get {
                return this.ErrMPField;
            }
            set {
                if ((this.ErrMPField.Equals(value) != true)) {
                    this.ErrMPField = value;
                    this.RaisePropertyChanged("ErrMP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrMaterialType {
            get {
                return this.ErrMaterialTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrMaterialTypeField, value) != true)) {
                    this.ErrMaterialTypeField = value;
                    this.RaisePropertyChanged("ErrMaterialType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> ErrNumberOfBarrels {
            get {
                return this.ErrNumberOfBarrelsField;
            }
            set {
                if ((this.ErrNumberOfBarrelsField.Equals(value) != true)) {
                    this.ErrNumberOfBarrelsField = value;
                    this.RaisePropertyChanged("ErrNumberOfBarrels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrOwnerFIPS {
            get {
                return this.ErrOwnerFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrOwnerFIPSField, value) != true)) {
                    this.ErrOwnerFIPSField = value;
                    this.RaisePropertyChanged("ErrOwnerFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> ErrPRNo {
            get {
                return this.ErrPRNoField;
            }
            set {
                if ((this.ErrPRNoField.Equals(value) != true)) {
                    this.ErrPRNoField = value;
                    this.RaisePropertyChanged("ErrPRNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrRise {
            get {
                return this.ErrRiseField;
            }
            set {
                if ((this.ErrRiseField.Equals(value) != true)) {
                    this.ErrRiseField = value;
                    this.RaisePropertyChanged("ErrRise");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrRoadname {
            get {
                return this.ErrRoadnameField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrRoadnameField, value) != true)) {
                    this.ErrRoadnameField = value;
                    this.RaisePropertyChanged("ErrRoadname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrRoadsoftUID {
            get {
                return this.ErrRoadsoftUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrRoadsoftUIDField, value) != true)) {
                    this.ErrRoadsoftUIDField = value;
                    this.RaisePropertyChanged("ErrRoadsoftUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrShapeType {
            get {
                return this.ErrShapeTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrShapeTypeField, value) != true)) {
                    this.ErrShapeTypeField = value;
                    this.RaisePropertyChanged("ErrShapeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> ErrSkewAngle {
            get {
                return this.ErrSkewAngleField;
            }
            set {
                if ((this.ErrSkewAngleField.Equals(value) != true)) {
                    this.ErrSkewAngleField = value;
                    this.RaisePropertyChanged("ErrSkewAngle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrSpan {
            get {
                return this.ErrSpanField;
            }
            set {
                if ((this.ErrSpanField.Equals(value) != true)) {
                    this.ErrSpanField = value;
                    this.RaisePropertyChanged("ErrSpan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> ErrWidth {
            get {
                return this.ErrWidthField;
            }
            set {
                if ((this.ErrWidthField.Equals(value) != true)) {
                    this.ErrWidthField = value;
                    this.RaisePropertyChanged("ErrWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorCategory {
            get {
                return this.ErrorCategoryField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorCategoryField, value) != true)) {
                    this.ErrorCategoryField = value;
                    this.RaisePropertyChanged("ErrorCategory");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ErrorMessage {
            get {
                return this.ErrorMessageField;
            }
            set {
                if ((object.ReferenceEquals(this.ErrorMessageField, value) != true)) {
                    this.ErrorMessageField = value;
                    this.RaisePropertyChanged("ErrorMessage");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HasError {
            get {
                return this.HasErrorField;
            }
            set {
                if ((this.HasErrorField.Equals(value) != true)) {
                    this.HasErrorField = value;
                    this.RaisePropertyChanged("HasError");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RevisedUID {
            get {
                return this.RevisedUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.RevisedUIDField, value) != true)) {
                    this.RevisedUIDField = value;
                    this.RaisePropertyChanged("RevisedUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RoadsoftSubmissionID {
            get {
                return this.RoadsoftSubmissionIDField;
            }
            set {
                if ((this.RoadsoftSubmissionIDField.Equals(value) != true)) {
                    this.RoadsoftSubmissionIDField = value;
                    this.RaisePropertyChanged("RoadsoftSubmissionID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadsoftUID {
            get {
                return this.RoadsoftUIDField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadsoftUIDField, value) != true)) {
                    this.RoadsoftUIDField = value;
                    this.RaisePropertyChanged("RoadsoftUID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubmissionDescription {
            get {
                return this.SubmissionDescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.SubmissionDescriptionField, value) != true)) {
                    this.SubmissionDescriptionField = value;
                    this.RaisePropertyChanged("SubmissionDescription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubmitterFIPS {
            get {
                return this.SubmitterFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.SubmitterFIPSField, value) != true)) {
                    this.SubmitterFIPSField = value;
                    this.RaisePropertyChanged("SubmitterFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubmitterJurisdiction {
            get {
                return this.SubmitterJurisdictionField;
            }
            set {
                if ((object.ReferenceEquals(this.SubmitterJurisdictionField, value) != true)) {
                    this.SubmitterJurisdictionField = value;
                    this.RaisePropertyChanged("SubmitterJurisdiction");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ValidationCode {
            get {
                return this.ValidationCodeField;
            }
            set {
                if ((this.ValidationCodeField.Equals(value) != true)) {
                    this.ValidationCodeField = value;
                    this.RaisePropertyChanged("ValidationCode");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class RoadsoftCulvertServiceClient : System.ServiceModel.ClientBase<IRoadsoftCulvertService>, IRoadsoftCulvertService {
        
        public RoadsoftCulvertServiceClient() {
        }
        
        public RoadsoftCulvertServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public RoadsoftCulvertServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RoadsoftCulvertServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public RoadsoftCulvertServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public SubmissionResult SubmitCulverts(Submission submission) {
            return base.Channel.SubmitCulverts(submission);
        }
        
        public System.Threading.Tasks.Task<SubmissionResult> SubmitCulvertsAsync(Submission submission) {
            return base.Channel.SubmitCulvertsAsync(submission);
        }
        
        public SubmissionResult SubmissionStatus(int SubmissionID) {
            return base.Channel.SubmissionStatus(SubmissionID);
        }
        
        public System.Threading.Tasks.Task<SubmissionResult> SubmissionStatusAsync(int SubmissionID) {
            return base.Channel.SubmissionStatusAsync(SubmissionID);
        }
    }
}
