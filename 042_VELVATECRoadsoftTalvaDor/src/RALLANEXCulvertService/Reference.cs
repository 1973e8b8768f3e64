#pragma warning disable 1591

namespace VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService {
    
    /// <summary>
    /// Represents a culvert
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Culvert", Namespace="http://schemas.datacontract.org/2004/07/RoadsoftCulvertService.DTO")]
    [System.SerializableAttribute()]
    public class Culvert : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string BarrelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContributorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ContributorFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CustodianFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> DateInstalledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> DepthCoverField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> DownstreamElevationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.DateTime> InspectionDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LatitudeEntranceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LatitudeExitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LongitudeEntranceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> LongitudeExitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> MPField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MaterialTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> NumberOfBarrelsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OwnerCodeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string OwnerFIPSField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> PRNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> RiseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadSurfaceTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadsoftUIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShapeTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<short> SkewAngleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SourceField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> SpanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> UpstreamElevationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string VicinityAndAppurtenantStructuresField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<double> WidthField;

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
        public string Barrel {
            get {
                return this.BarrelField;
            }
            set {
                if ((object.ReferenceEquals(this.BarrelField, value) != true)) {
                    this.BarrelField = value;
                    this.RaisePropertyChanged("Barrel");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Contributor {
            get {
                return this.ContributorField;
            }
            set {
                if ((object.ReferenceEquals(this.ContributorField, value) != true)) {
                    this.ContributorField = value;
                    this.RaisePropertyChanged("Contributor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ContributorFIPS {
            get {
                return this.ContributorFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.ContributorFIPSField, value) != true)) {
                    this.ContributorFIPSField = value;
                    this.RaisePropertyChanged("ContributorFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CustodianFIPS {
            get {
                return this.CustodianFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.CustodianFIPSField, value) != true)) {
                    this.CustodianFIPSField = value;
                    this.RaisePropertyChanged("CustodianFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> DateInstalled {
            get {
                return this.DateInstalledField;
            }
            set {
                if ((this.DateInstalledField.Equals(value) != true)) {
                    this.DateInstalledField = value;
                    this.RaisePropertyChanged("DateInstalled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> DepthCover {
            get {
                return this.DepthCoverField;
            }
            set {
                if ((this.DepthCoverField.Equals(value) != true)) {
                    this.DepthCoverField = value;
                    this.RaisePropertyChanged("DepthCover");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> DownstreamElevation {
            get {
                return this.DownstreamElevationField;
            }
            set {
                if ((this.DownstreamElevationField.Equals(value) != true)) {
                    this.DownstreamElevationField = value;
                    this.RaisePropertyChanged("DownstreamElevation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> InspectionDate {
            get {
                return this.InspectionDateField;
            }
            set {
                if ((this.InspectionDateField.Equals(value) != true)) {
                    this.InspectionDateField = value;
                    this.RaisePropertyChanged("InspectionDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Latitude {
            get {
                return this.LatitudeField;
            }
            set {
                if ((this.LatitudeField.Equals(value) != true)) {
                    this.LatitudeField = value;
                    this.RaisePropertyChanged("Latitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LatitudeEntrance {
            get {
                return this.LatitudeEntranceField;
            }
            set {
                if ((this.LatitudeEntranceField.Equals(value) != true)) {
                    this.LatitudeEntranceField = value;
                    this.RaisePropertyChanged("LatitudeEntrance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LatitudeExit {
            get {
                return this.LatitudeExitField;
            }
            set {
                if ((this.LatitudeExitField.Equals(value) != true)) {
                    this.LatitudeExitField = value;
                    this.RaisePropertyChanged("LatitudeExit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Length {
            get {
                return this.LengthField;
            }
            set {
                if ((this.LengthField.Equals(value) != true)) {
                    this.LengthField = value;
                    this.RaisePropertyChanged("Length");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                if ((this.LongitudeField.Equals(value) != true)) {
                    this.LongitudeField = value;
                    this.RaisePropertyChanged("Longitude");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LongitudeEntrance {
            get {
                return this.LongitudeEntranceField;
            }
            set {
                if ((this.LongitudeEntranceField.Equals(value) != true)) {
                    this.LongitudeEntranceField = value;
                    this.RaisePropertyChanged("LongitudeEntrance");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> LongitudeExit {
            get {
                return this.LongitudeExitField;
            }
            set {
                if ((this.LongitudeExitField.Equals(value) != true)) {
                    this.LongitudeExitField = value;
                    this.RaisePropertyChanged("LongitudeExit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> MP {
            get {
                return this.MPField;
            }
            set {
                if ((this.MPField.Equals(value) != true)) {
                    this.MPField = value;
                    this.RaisePropertyChanged("MP");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string MaterialType {
            get {
                return this.MaterialTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.MaterialTypeField, value) != true)) {
                    this.MaterialTypeField = value;
                    this.RaisePropertyChanged("MaterialType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> NumberOfBarrels {
            get {
                return this.NumberOfBarrelsField;
            }
            set {
                if ((this.NumberOfBarrelsField.Equals(value) != true)) {
                    this.NumberOfBarrelsField = value;
                    this.RaisePropertyChanged("NumberOfBarrels");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OwnerCode {
            get {
                return this.OwnerCodeField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnerCodeField, value) != true)) {
                    this.OwnerCodeField = value;
                    this.RaisePropertyChanged("OwnerCode");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string OwnerFIPS {
            get {
                return this.OwnerFIPSField;
            }
            set {
                if ((object.ReferenceEquals(this.OwnerFIPSField, value) != true)) {
                    this.OwnerFIPSField = value;
                    this.RaisePropertyChanged("OwnerFIPS");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PRNo {
            get {
                return this.PRNoField;
            }
            set {
                if ((this.PRNoField.Equals(value) != true)) {
                    this.PRNoField = value;
                    this.RaisePropertyChanged("PRNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Rise {
            get {
                return this.RiseField;
            }
            set {
                if ((this.RiseField.Equals(value) != true)) {
                    this.RiseField = value;
                    this.RaisePropertyChanged("Rise");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadSurfaceType {
            get {
                return this.RoadSurfaceTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadSurfaceTypeField, value) != true)) {
                    this.RoadSurfaceTypeField = value;
                    this.RaisePropertyChanged("RoadSurfaceType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Roadname {
            get {
                return this.RoadnameField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadnameField, value) != true)) {
                    this.RoadnameField = value;
                    this.RaisePropertyChanged("Roadname");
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
        public string ShapeType {
            get {
                return this.ShapeTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.ShapeTypeField, value) != true)) {
                    this.ShapeTypeField = value;
                    this.RaisePropertyChanged("ShapeType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<short> SkewAngle {
            get {
                return this.SkewAngleField;
            }
            set {
                if ((this.SkewAngleField.Equals(value) != true)) {
                    this.SkewAngleField = value;
                    this.RaisePropertyChanged("SkewAngle");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Source {
            get {
                return this.SourceField;
            }
            set {
                if ((object.ReferenceEquals(this.SourceField, value) != true)) {
                    this.SourceField = value;
                    this.RaisePropertyChanged("Source");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Span {
            get {
                return this.SpanField;
            }
            set {
                if ((this.SpanField.Equals(value) != true)) {
                    this.SpanField = value;
                    this.RaisePropertyChanged("Span");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> UpstreamElevation {
            get {
                return this.UpstreamElevationField;
            }
            set {
                if ((this.UpstreamElevationField.Equals(value) != true)) {
                    this.UpstreamElevationField = value;
                    this.RaisePropertyChanged("UpstreamElevation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string VicinityAndAppurtenantStructures {
            get {
                return this.VicinityAndAppurtenantStructuresField;
            }
            set {
                if ((object.ReferenceEquals(this.VicinityAndAppurtenantStructuresField, value) != true)) {
                    this.VicinityAndAppurtenantStructuresField = value;
                    this.RaisePropertyChanged("VicinityAndAppurtenantStructures");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<double> Width {
            get {
                return this.WidthField;
            }
            set {
                if ((this.WidthField.Equals(value) != true)) {
                    this.WidthField = value;
                    this.RaisePropertyChanged("Width");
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

    /// <summary>
    /// Represents the result of a data submission
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="SubmissionResult", Namespace="http://schemas.datacontract.org/2004/07/RoadsoftCulvertService.DTO")]
    [System.SerializableAttribute()]
    public class SubmissionResult : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int InsertsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MessageField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NoChangesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private StatusesSubmissionStatus StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SubmissionIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TotalRowsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int UpdatesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ValidationIssuesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ValidationResult[] ValidationResultsField;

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
        public int Inserts {
            get {
                return this.InsertsField;
            }
            set {
                if ((this.InsertsField.Equals(value) != true)) {
                    this.InsertsField = value;
                    this.RaisePropertyChanged("Inserts");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Message {
            get {
                return this.MessageField;
            }
            set {
                if ((object.ReferenceEquals(this.MessageField, value) != true)) {
                    this.MessageField = value;
                    this.RaisePropertyChanged("Message");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NoChanges {
            get {
                return this.NoChangesField;
            }
            set {
                if ((this.NoChangesField.Equals(value) != true)) {
                    this.NoChangesField = value;
                    this.RaisePropertyChanged("NoChanges");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public StatusesSubmissionStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int SubmissionID {
            get {
                return this.SubmissionIDField;
            }
            set {
                if ((this.SubmissionIDField.Equals(value) != true)) {
                    this.SubmissionIDField = value;
                    this.RaisePropertyChanged("SubmissionID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int TotalRows {
            get {
                return this.TotalRowsField;
            }
            set {
                if ((this.TotalRowsField.Equals(value) != true)) {
                    this.TotalRowsField = value;
                    this.RaisePropertyChanged("TotalRows");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Updates {
            get {
                return this.UpdatesField;
            }
            set {
                if ((this.UpdatesField.Equals(value) != true)) {
                    this.UpdatesField = value;
                    this.RaisePropertyChanged("Updates");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ValidationIssues {
            get {
                return this.ValidationIssuesField;
            }
            set {
                if ((this.ValidationIssuesField.Equals(value) != true)) {
                    this.ValidationIssuesField = value;
                    this.RaisePropertyChanged("ValidationIssues");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ValidationResult[] ValidationResults {
            get {
                return this.ValidationResultsField;
            }
            set {
                if ((object.ReferenceEquals(this.ValidationResultsField, value) != true)) {
                    this.ValidationResultsField = value;
                    this.RaisePropertyChanged("ValidationResults");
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
}

#pragma warning restore 1591
