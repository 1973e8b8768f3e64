namespace ZENRELOR.CulvertInventory.SERVICE {
    using System.Runtime.Serialization;

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Span", Namespace="http://schemas.datacontract.org/2004/07/ZENRELOR.CulvertInventory.SERVICE")]
    public class Span : object, System.Runtime.Serialization.IExtensibleDataObject {

        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        private short SpanNumberField;

        private System.Nullable<decimal> LengthField;

        private System.Nullable<decimal> WidthField;

        private System.Nullable<decimal> HeightField;

        private string MaterialField;

        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public short SpanNumber {
            get {
                return this.SpanNumberField;
            }
            set {
                this.SpanNumberField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public System.Nullable<decimal> Length {
            get {
                return this.LengthField;
            }
            set {
                this.LengthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public System.Nullable<decimal> Width {
            get {
                return this.WidthField;
            }
            set {
                this.WidthField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public System.Nullable<decimal> Height {
            get {
                return this.HeightField;
            }
            set {
                this.HeightField = value;
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public string Material {
            get {
                return this.MaterialField;
            }
            set {
                this.MaterialField = value;
            }
        }
    }
}
