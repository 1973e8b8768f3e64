namespace VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService {
    using System.Runtime.Serialization;
    using System;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="Submission", Namespace="http://schemas.datacontract.org/2004/07/RoadsoftCulvertService.DTO")]
    public partial class Submission : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        /// <remarks/>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        [System.NonSerialized()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalField()]
        private string ClientKeyField;

        [System.Runtime.Serialization.OptionalField()]
        private VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService.Culvert[] CulvertsField;

        [System.Runtime.Serialization.OptionalField()]
        private int FrameworkVersionField;

        [System.Runtime.Serialization.OptionalField()]
        private string RoadsoftVersionField;

        [System.Runtime.Serialization.OptionalField()]
        private string SubmissionDescriptionField;

        [System.Runtime.Serialization.OptionalField()]
        private System.Nullable<int> SubmissionIDField;

        [System.Runtime.Serialization.OptionalField()]
        private string SubmitterEmailField;

        [System.Runtime.Serialization.OptionalField()]
        private string SubmitterFIPSField;
        
        /// <remarks/>
        [System.ComponentModel.Browsable(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ClientKey {
            get {
                return this.ClientKeyField;
            }
            set {
                if ((object.ReferenceEquals(this.ClientKeyField, value) != true)) {
                    this.ClientKeyField = value;
                    this.RaisePropertyChanged("ClientKey");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public VELVATEC.Roadsoft.TalvaDor.RALLANEXCulvertService.Culvert[] Culverts {
            get {
                return this.CulvertsField;
            }
            set {
                if ((object.ReferenceEquals(this.CulvertsField, value) != true)) {
                    this.CulvertsField = value;
                    this.RaisePropertyChanged("Culverts");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int FrameworkVersion {
            get {
                return this.FrameworkVersionField;
            }
            set {
                if ((this.FrameworkVersionField.Equals(value) != true)) {
                    this.FrameworkVersionField = value;
                    this.RaisePropertyChanged("FrameworkVersion");
                }
            }
        }
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadsoftVersion {
            get {
                return this.RoadsoftVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.RoadsoftVersionField, value) != true)) {
                    this.RoadsoftVersionField = value;
                    this.RaisePropertyChanged("RoadsoftVersion");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> SubmissionID {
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
        
        /// <remarks/>
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubmitterEmail {
            get {
                return this.SubmitterEmailField;
            }
            set {
                if ((object.ReferenceEquals(this.SubmitterEmailField, value) != true)) {
                    this.SubmitterEmailField = value;
                    this.RaisePropertyChanged("SubmitterEmail");
                }
            }
        }
        
        /// <remarks/>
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
        
        /// <remarks/>
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
