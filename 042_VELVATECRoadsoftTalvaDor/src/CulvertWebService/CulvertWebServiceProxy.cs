namespace VELVATEC.Roadsoft.TalvaDor.CulvertWebService {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CulvertData", Namespace="http://schemas.datacontract.org/2004/07/")]
    [System.SerializableAttribute()]
    public class CulvertData : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private VELVATEC.Roadsoft.TalvaDor.CulvertWebService.Culvert_Data[] CulvertRecordsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string JurisdictionFipsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserIdField;
        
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
        public VELVATEC.Roadsoft.TalvaDor.CulvertWebService.Culvert_Data[] CulvertRecords {
            get {
                return this.CulvertRecordsField;
            }
            set {
                if ((object.ReferenceEquals(this.CulvertRecordsField, value) != true)) {
                    this.CulvertRecordsField = value;
                    this.RaisePropertyChanged("CulvertRecords");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string JurisdictionFips {
            get {
                return this.JurisdictionFipsField;
            }
            set {
                if ((object.ReferenceEquals(this.JurisdictionFipsField, value) != true)) {
                    this.JurisdictionFipsField = value;
                    this.RaisePropertyChanged("JurisdictionFips");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserId {
            get {
                return this.UserIdField;
            }
            set {
                if ((object.ReferenceEquals(this.UserIdField, value) != true)) {
                    this.UserIdField = value;
                    this.RaisePropertyChanged("UserId");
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Culvert_Data", Namespace="http://schemas.datacontract.org/2004/07/")]
    [System.SerializableAttribute()]
    public class Culvert_Data : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double DepCovrField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int DepCovrUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int FrameworkField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double HeigthDiamField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HeigthUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IntNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string InventoryIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double LatitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double LengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LengthUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double LongitudeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string MatlTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double MilepointField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int NumCulvsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PRNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int PRNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RatingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime RatingDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RatingMemoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double RefMilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double RiseField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RiseUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int RoadSoftIDField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadSurfField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string RoadSurfTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ShapeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SkewAngleField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double SpanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int SpanUnitField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string UserCvrtNoField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private double WidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int WidthUnitField;
        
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
        public double DepCovr {
            get {
                return this.DepCovrField;
            }
            set {
                if ((this.DepCovrField.Equals(value) != true)) {
                    this.DepCovrField = value;
                    this.RaisePropertyChanged("DepCovr");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int DepCovrUnit {
            get {
                return this.DepCovrUnitField;
            }
            set {
                if ((this.DepCovrUnitField.Equals(value) != true)) {
                    this.DepCovrUnitField = value;
                    this.RaisePropertyChanged("DepCovrUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Framework {
            get {
                return this.FrameworkField;
            }
            set {
                if ((this.FrameworkField.Equals(value) != true)) {
                    this.FrameworkField = value;
                    this.RaisePropertyChanged("Framework");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double HeigthDiam {
            get {
                return this.HeigthDiamField;
            }
            set {
                if ((this.HeigthDiamField.Equals(value) != true)) {
                    this.HeigthDiamField = value;
                    this.RaisePropertyChanged("HeigthDiam");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HeigthUnit {
            get {
                return this.HeigthUnitField;
            }
            set {
                if ((this.HeigthUnitField.Equals(value) != true)) {
                    this.HeigthUnitField = value;
                    this.RaisePropertyChanged("HeigthUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IntName {
            get {
                return this.IntNameField;
            }
            set {
                if ((object.ReferenceEquals(this.IntNameField, value) != true)) {
                    this.IntNameField = value;
                    this.RaisePropertyChanged("IntName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string InventoryID {
            get {
                return this.InventoryIDField;
            }
            set {
                if ((object.ReferenceEquals(this.InventoryIDField, value) != true)) {
                    this.InventoryIDField = value;
                    this.RaisePropertyChanged("InventoryID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Latitude {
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
        public double Length {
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
        public int LengthUnit {
            get {
                return this.LengthUnitField;
            }
            set {
                if ((this.LengthUnitField.Equals(value) != true)) {
                    this.LengthUnitField = value;
                    this.RaisePropertyChanged("LengthUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Longitude {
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
        public string MatlType {
            get {
                return this.MatlTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.MatlTypeField, value) != true)) {
                    this.MatlTypeField = value;
                    this.RaisePropertyChanged("MatlType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Milepoint {
            get {
                return this.MilepointField;
            }
            set {
                if ((this.MilepointField.Equals(value) != true)) {
                    this.MilepointField = value;
                    this.RaisePropertyChanged("Milepoint");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int NumCulvs {
            get {
                return this.NumCulvsField;
            }
            set {
                if ((this.NumCulvsField.Equals(value) != true)) {
                    this.NumCulvsField = value;
                    this.RaisePropertyChanged("NumCulvs");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string PRName {
            get {
                return this.PRNameField;
            }
            set {
                if ((object.ReferenceEquals(this.PRNameField, value) != true)) {
                    this.PRNameField = value;
                    this.RaisePropertyChanged("PRName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int PRNo {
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
        public int Rating {
            get {
                return this.RatingField;
            }
            set {
                if ((this.RatingField.Equals(value) != true)) {
                    this.RatingField = value;
                    this.RaisePropertyChanged("Rating");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime RatingDate {
            get {
                return this.RatingDateField;
            }
            set {
                if ((this.RatingDateField.Equals(value) != true)) {
                    this.RatingDateField = value;
                    this.RaisePropertyChanged("RatingDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RatingMemo {
            get {
                return this.RatingMemoField;
            }
            set {
                if ((object.ReferenceEquals(this.RatingMemoField, value) != true)) {
                    this.RatingMemoField = value;
                    this.RaisePropertyChanged("RatingMemo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double RefMiles {
            get {
                return this.RefMilesField;
            }
            set {
                if ((this.RefMilesField.Equals(value) != true)) {
                    this.RefMilesField = value;
                    this.RaisePropertyChanged("RefMiles");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Rise {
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
        public int RiseUnit {
            get {
                return this.RiseUnitField;
            }
            set {
                if ((this.RiseUnitField.Equals(value) != true)) {
                    this.RiseUnitField = value;
                    this.RaisePropertyChanged("RiseUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int RoadSoftID {
            get {
                return this.RoadSoftIDField;
            }
            set {
                if ((this.RoadSoftIDField.Equals(value) != true)) {
                    this.RoadSoftIDField = value;
                    this.RaisePropertyChanged("RoadSoftID");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadSurf {
            get {
                return this.RoadSurfField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadSurfField, value) != true)) {
                    this.RoadSurfField = value;
                    this.RaisePropertyChanged("RoadSurf");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadSurfType {
            get {
                return this.RoadSurfTypeField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadSurfTypeField, value) != true)) {
                    this.RoadSurfTypeField = value;
                    this.RaisePropertyChanged("RoadSurfType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Shape {
            get {
                return this.ShapeField;
            }
            set {
                if ((object.ReferenceEquals(this.ShapeField, value) != true)) {
                    this.ShapeField = value;
                    this.RaisePropertyChanged("Shape");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double SkewAngle {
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
        public double Span {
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
        public int SpanUnit {
            get {
                return this.SpanUnitField;
            }
            set {
                if ((this.SpanUnitField.Equals(value) != true)) {
                    this.SpanUnitField = value;
                    this.RaisePropertyChanged("SpanUnit");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string UserCvrtNo {
            get {
                return this.UserCvrtNoField;
            }
            set {
                if ((object.ReferenceEquals(this.UserCvrtNoField, value) != true)) {
                    this.UserCvrtNoField = value;
                    this.RaisePropertyChanged("UserCvrtNo");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public double Width {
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
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int WidthUnit {
            get {
                return this.WidthUnitField;
            }
            set {
                if ((this.WidthUnitField.Equals(value) != true)) {
                    this.WidthUnitField = value;
                    this.RaisePropertyChanged("WidthUnit");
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
