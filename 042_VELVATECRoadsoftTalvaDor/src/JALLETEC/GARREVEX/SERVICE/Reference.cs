/// <summary>
/// Fetches road treatment records from a remote WCF service and defines the data contracts those
/// records arrive in. ImcgiClient gets channel creation and endpoint lookup from ClientBase, and
/// getRoadTreatments forwards its two arguments through that channel, so each call is one request
/// and one reply. The DataContractSerializer reads the reply into an array of Treatment objects,
/// and each of those can hold an array of Segment objects. Both contract classes implement
/// IExtensibleDataObject, so incoming elements that match no property are kept in ExtensionData
/// rather than dropped, and are written out again if the same object is serialized later.
/// </summary>
[global::System.Diagnostics.DebuggerStepThroughAttribute()]
[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "3.0.0.0")]
public class ImcgiClient : global::System.ServiceModel.ClientBase<Imcgi>, Imcgi {
    
    /// <summary>
    /// Uses the client endpoint in the application configuration whose contract is Imcgi.
    /// ClientBase throws if no such endpoint is configured, or if more than one is.
    /// </summary>
    public ImcgiClient() {
    }
    
    /// <summary>
    /// Picks the configured endpoint whose name equals endpointConfigurationName, so several
    /// endpoints for the same contract can sit side by side in configuration.
    /// </summary>
    public ImcgiClient(string endpointConfigurationName) : 
            base(endpointConfigurationName) {
    }
    
    /// <summary>
    /// Takes binding and behaviors from the named configured endpoint but sends to remoteAddress
    /// instead of the configured address, so one configuration entry can point at different
    /// servers.
    /// </summary>
    public ImcgiClient(string endpointConfigurationName, string remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Same as the string overload, except the address is an EndpointAddress, which can also carry
    /// identity and address headers.
    /// </summary>
    public ImcgiClient(string endpointConfigurationName, global::System.ServiceModel.EndpointAddress remoteAddress) : 
            base(endpointConfigurationName, remoteAddress) {
    }
    
    /// <summary>
    /// Reads no configuration at all. Timeouts, security and message size limits come only from the
    /// binding object the caller passes in.
    /// </summary>
    public ImcgiClient(global::System.ServiceModel.Channels.Binding binding, global::System.ServiceModel.EndpointAddress remoteAddress) : 
            base(binding, remoteAddress) {
    }
    
    /// <summary>
    /// Passes fips and token through unchanged and returns whatever array the service sends back,
    /// which may be null or empty. The first call opens the channel. A service fault or transport
    /// error surfaces as an exception here, and after the channel faults this client instance
    /// cannot be reused: call Abort and create a new one.
    /// </summary>
    public JALLETEC.GARREVEX.SERVICE.Treatment[] getRoadTreatments(string fips, string token) {
        return base.Channel.getRoadTreatments(fips, token);
    }
}

namespace JALLETEC.GARREVEX.SERVICE {
    
    
    /// <summary>
    /// The serializer matches Treatment to the wire by the Name and Namespace in this attribute,
    /// not by the CLR class or namespace, so both strings must equal the service's. No member sets
    /// an Order, so members are expected in ordinal name order, with uppercase before lowercase.
    /// For example, tmp_treat comes after Unit_of_Measure because 't' sorts after every uppercase
    /// letter. An element that arrives out of that order is not bound to its property.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Treatment", Namespace="http://schemas.datacontract.org/2004/07/JALLETEC.GARREVEX.SERVICE")]
    public class Treatment : global::System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Filled by the serializer on read with any elements that match no property, and written
        /// back when this object is serialized again.
        /// </summary>
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private string commentField;
        
        private System.Nullable<decimal> costField;
        
        private System.Nullable<bool> costItemDrainField;
        
        private System.Nullable<bool> costItemE2EField;
        
        private System.Nullable<bool> costItemEnhanField;
        
        private System.Nullable<bool> costItemEnvField;
        
        private System.Nullable<bool> costItemGuardField;
        
        private System.Nullable<bool> costItemOtherField;
        
        private System.Nullable<bool> costItemPedField;
        
        private System.Nullable<bool> costItemSubField;
        
        private System.Nullable<bool> costItemTrafficField;
        
        private System.Nullable<bool> costItemUtlField;
        
        private System.Nullable<System.DateTime> create_DateTimeField;
        
        private string create_EntityField;
        
        private string create_UserField;
        
        private string descriptionField;
        
        private string improvement_TypeField;
        
        private string jurisdictionField;
        
        private System.Nullable<System.DateTime> last_Update_DateTimeField;
        
        private string last_Update_EntityField;
        
        private string last_Update_UserField;
        
        private System.Nullable<int> life_ExpectancyField;
        
        /// <summary>
        /// Only the property name reaches the wire; this field's own spelling has no effect on
        /// serialization.
        /// </summary>
        private System.Nullable<long> jalleTecJobIDField;
        
        private System.Nullable<bool> plannedField;
        
        private string projectIDField;
        
        private string project_ClassificationField;
        
        private System.Nullable<decimal> quantityField;
        
        private Segment[] segmentsField;
        
        private string surfaceTypeAfterField;
        
        private System.Nullable<System.DateTime> treatment_DateField;
        
        /// <summary>
        /// The only value-type field of Treatment that is not Nullable, so it cannot represent "not
        /// sent".
        /// </summary>
        private int treatment_IDField;
        
        private string unit_of_MeasureField;
        
        private System.Nullable<int> tmp_treatField;
        
        /// <summary>
        /// Not a DataMember; the serializer reaches it through the IExtensibleDataObject interface
        /// instead. Replacing or clearing it discards any preserved unknown elements from later
        /// serialization.
        /// </summary>
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// A plain string: null when the element is missing or nil, and an empty string stays
        /// empty, so callers must handle both cases.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Comment {
            get {
                return this.commentField;
            }
            set {
                this.commentField = value;
            }
        }
        
        /// <summary>
        /// Nullable, so a missing or nil element reads as null rather than 0, which keeps "no cost
        /// given" separate from a cost of zero.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Cost {
            get {
                return this.costField;
            }
            set {
                this.costField = value;
            }
        }
        
        /// <summary>
        /// Each CostItem flag has three states: true, false, or null when the service omits it.
        /// Test these with == true or GetValueOrDefault() rather than .Value, which throws on null.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemDrain {
            get {
                return this.costItemDrainField;
            }
            set {
                this.costItemDrainField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemE2E {
            get {
                return this.costItemE2EField;
            }
            set {
                this.costItemE2EField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemEnhan {
            get {
                return this.costItemEnhanField;
            }
            set {
                this.costItemEnhanField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemEnv {
            get {
                return this.costItemEnvField;
            }
            set {
                this.costItemEnvField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemGuard {
            get {
                return this.costItemGuardField;
            }
            set {
                this.costItemGuardField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemOther {
            get {
                return this.costItemOtherField;
            }
            set {
                this.costItemOtherField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemPed {
            get {
                return this.costItemPedField;
            }
            set {
                this.costItemPedField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemSub {
            get {
                return this.costItemSubField;
            }
            set {
                this.costItemSubField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemTraffic {
            get {
                return this.costItemTrafficField;
            }
            set {
                this.costItemTrafficField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> CostItemUtl {
            get {
                return this.costItemUtlField;
            }
            set {
                this.costItemUtlField = value;
            }
        }
        
        /// <summary>
        /// The Create_ members form a DateTime, entity and user triple, as do the Last_Update_
        /// members. Each member can be null on its own, because nothing here ties the three
        /// together.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Create_DateTime {
            get {
                return this.create_DateTimeField;
            }
            set {
                this.create_DateTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Create_Entity {
            get {
                return this.create_EntityField;
            }
            set {
                this.create_EntityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Create_User {
            get {
                return this.create_UserField;
            }
            set {
                this.create_UserField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.descriptionField;
            }
            set {
                this.descriptionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Improvement_Type {
            get {
                return this.improvement_TypeField;
            }
            set {
                this.improvement_TypeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Jurisdiction {
            get {
                return this.jurisdictionField;
            }
            set {
                this.jurisdictionField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Last_Update_DateTime {
            get {
                return this.last_Update_DateTimeField;
            }
            set {
                this.last_Update_DateTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Last_Update_Entity {
            get {
                return this.last_Update_EntityField;
            }
            set {
                this.last_Update_EntityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Last_Update_User {
            get {
                return this.last_Update_UserField;
            }
            set {
                this.last_Update_UserField = value;
            }
        }
        
        /// <summary>
        /// An absent element gives null, which is not the same as 0. No range is checked here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Life_Expectancy {
            get {
                return this.life_ExpectancyField;
            }
            set {
                this.life_ExpectancyField = value;
            }
        }
        
        /// <summary>
        /// The property name sets the element name "JALLETECJobID". It must stay spelled exactly
        /// this way to match the service.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<long> JALLETECJobID {
            get {
                return this.jalleTecJobIDField;
            }
            set {
                this.jalleTecJobIDField = value;
            }
        }
        
        /// <summary>
        /// Three-state like the CostItem flags; null means the service did not say.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<bool> Planned {
            get {
                return this.plannedField;
            }
            set {
                this.plannedField = value;
            }
        }
        
        /// <summary>
        /// Kept as a string, so leading zeros or non-numeric text survive exactly as sent.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string ProjectID {
            get {
                return this.projectIDField;
            }
            set {
                this.projectIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Project_Classification {
            get {
                return this.project_ClassificationField;
            }
            set {
                this.project_ClassificationField = value;
            }
        }
        
        /// <summary>
        /// Unit_of_Measure is a separate free-text member, and nothing here checks that it is set
        /// when Quantity is.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> Quantity {
            get {
                return this.quantityField;
            }
            set {
                this.quantityField = value;
            }
        }
        
        /// <summary>
        /// Null when the element is missing and an empty array when it is present with no items, so
        /// check for null before iterating. The getter returns the stored array itself, so changes
        /// to its elements change this Treatment.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public Segment[] Segments {
            get {
                return this.segmentsField;
            }
            set {
                this.segmentsField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SurfaceTypeAfter {
            get {
                return this.surfaceTypeAfterField;
            }
            set {
                this.surfaceTypeAfterField = value;
            }
        }
        
        /// <summary>
        /// Nullable, unlike Segment's BMP and EMP. A treatment with no date reads as null, not
        /// DateTime.MinValue.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Treatment_Date {
            get {
                return this.treatment_DateField;
            }
            set {
                this.treatment_DateField = value;
            }
        }
        
        /// <summary>
        /// If the service omits this element, it reads as 0, and that cannot be told apart from a
        /// real ID of 0.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Treatment_ID {
            get {
                return this.treatment_IDField;
            }
            set {
                this.treatment_IDField = value;
            }
        }
        
        /// <summary>
        /// Passed through as received; no check relates it to Quantity.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Unit_of_Measure {
            get {
                return this.unit_of_MeasureField;
            }
            set {
                this.unit_of_MeasureField = value;
            }
        }
        
        /// <summary>
        /// The element name is exactly this lowercase property name. Renaming the property changes
        /// both the wire name and its position in the ordinal member order.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> tmp_treat {
            get {
                return this.tmp_treatField;
            }
            set {
                this.tmp_treatField = value;
            }
        }
    }
    
    /// <summary>
    /// Segment uses the same contract namespace as Treatment and is read as the items of
    /// Treatment.Segments. Its members follow the same ordinal order. For example, PASER_Rating
    /// comes before PR because 'A' sorts before 'R', and SegmentID comes before SurfaceType because
    /// 'e' sorts before 'u'.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Segment", Namespace="http://schemas.datacontract.org/2004/07/JALLETEC.GARREVEX.SERVICE")]
    public class Segment : global::System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// Keeps unknown Segment elements for re-serialization, in the same way as Treatment's
        /// extension data.
        /// </summary>
        private global::System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        private System.Nullable<decimal> actualLengthField;
        
        /// <summary>
        /// BMP and EMP are plain decimals, so an absent element reads as 0m and null cannot be
        /// expressed.
        /// </summary>
        private decimal bMPField;
        
        private System.Nullable<System.DateTime> create_DateTimeField;
        
        private string create_EntityField;
        
        private string create_UserField;
        
        private decimal eMPField;
        
        private System.Nullable<int> lanesField;
        
        private System.Nullable<System.DateTime> last_Update_DateTimeField;
        
        private string last_Update_EntityField;
        
        private string last_Update_UserField;
        
        private System.Nullable<int> pASER_RatingField;
        
        private string pRField;
        
        private string roadNameField;
        
        private int segmentIDField;
        
        private string surfaceTypeField;
        
        private int treatment_IDField;
        
        private string versionField;
        
        public global::System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// Nullable and stored separately. Nothing here computes it from BMP and EMP or checks it
        /// against them.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<decimal> ActualLength {
            get {
                return this.actualLengthField;
            }
            set {
                this.actualLengthField = value;
            }
        }
        
        /// <summary>
        /// Defaults to 0m when missing, so a real value of 0 and a missing one look the same.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal BMP {
            get {
                return this.bMPField;
            }
            set {
                this.bMPField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Create_DateTime {
            get {
                return this.create_DateTimeField;
            }
            set {
                this.create_DateTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Create_Entity {
            get {
                return this.create_EntityField;
            }
            set {
                this.create_EntityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Create_User {
            get {
                return this.create_UserField;
            }
            set {
                this.create_UserField = value;
            }
        }
        
        /// <summary>
        /// Nothing here relates EMP to BMP; any ordering or difference between them is up to
        /// callers.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public decimal EMP {
            get {
                return this.eMPField;
            }
            set {
                this.eMPField = value;
            }
        }
        
        /// <summary>
        /// Null when absent; no lower or upper bound is enforced here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> Lanes {
            get {
                return this.lanesField;
            }
            set {
                this.lanesField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.DateTime> Last_Update_DateTime {
            get {
                return this.last_Update_DateTimeField;
            }
            set {
                this.last_Update_DateTimeField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Last_Update_Entity {
            get {
                return this.last_Update_EntityField;
            }
            set {
                this.last_Update_EntityField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Last_Update_User {
            get {
                return this.last_Update_UserField;
            }
            set {
                this.last_Update_UserField = value;
            }
        }
        
        /// <summary>
        /// Nullable int with no range check; callers must handle null and any value the service
        /// sends.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> PASER_Rating {
            get {
                return this.pASER_RatingField;
            }
            set {
                this.pASER_RatingField = value;
            }
        }
        
        /// <summary>
        /// Passed through as received; the name is used as it stands.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string PR {
            get {
                return this.pRField;
            }
            set {
                this.pRField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string RoadName {
            get {
                return this.roadNameField;
            }
            set {
                this.roadNameField = value;
            }
        }
        
        /// <summary>
        /// Non-nullable, so it is 0 when absent, the same problem as Treatment_ID on Treatment.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int SegmentID {
            get {
                return this.segmentIDField;
            }
            set {
                this.segmentIDField = value;
            }
        }
        
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string SurfaceType {
            get {
                return this.surfaceTypeField;
            }
            set {
                this.surfaceTypeField = value;
            }
        }
        
        /// <summary>
        /// Each Segment carries its own copy of this value. Deserialization does not set it from
        /// the parent Treatment, and nothing checks that the two match.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int Treatment_ID {
            get {
                return this.treatment_IDField;
            }
            set {
                this.treatment_IDField = value;
            }
        }
        
        /// <summary>
        /// Kept as an opaque string; it is neither parsed nor compared here.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public string Version {
            get {
                return this.versionField;
            }
            set {
                this.versionField = value;
            }
        }
    }
}
