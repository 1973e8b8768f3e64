namespace ZENRELOR.CulvertInventory.SERVICE {
    using System.Runtime.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Erosion", Namespace="http://schemas.datacontract.org/2004/07/ZENRELOR.CulvertInventory.SERVICE")]
    public class Erosion : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private short ErosionNumberField;

        private string LocationField;

        private System.Nullable<decimal> LengthField;

        private System.Nullable<decimal> WidthField;

        private System.Nullable<decimal> DepthField;

        private System.Nullable<bool> IsReachingStreamField;

        private string MaterialErodedField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short ErosionNumber {
            get {
                return this.ErosionNumberField;
            }
            set {
                this.ErosionNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Location {
            get {
                return this.LocationField;
            }
            set {
                this.LocationField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<decimal> Length {
            get {
                return this.LengthField;
            }
            set {
                this.LengthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<decimal> Width {
            get {
                return this.WidthField;
            }
            set {
                this.WidthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public System.Nullable<decimal> Depth {
            get {
                return this.DepthField;
            }
            set {
                this.DepthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public System.Nullable<bool> IsReachingStream {
            get {
                return this.IsReachingStreamField;
            }
            set {
                this.IsReachingStreamField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string MaterialEroded {
            get {
                return this.MaterialErodedField;
            }
            set {
                this.MaterialErodedField = value;
            }
        }
    }
}
