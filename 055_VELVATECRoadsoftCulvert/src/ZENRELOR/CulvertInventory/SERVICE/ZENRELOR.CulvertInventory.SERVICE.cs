#pragma warning disable 1591

namespace ZENRELOR.CulvertInventory.SERVICE {
    
    
    /// <summary>
    /// Represents the Survey.
    /// </summary>
    [global::System.Diagnostics.DebuggerStepThroughAttribute()]
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "3.0.0.0")]
    [global::System.Runtime.Serialization.DataContractAttribute(Name="Survey", Namespace="http://schemas.datacontract.org/2004/07/ZENRELOR.CulvertInventory.SERVICE")]
    public class Survey : object, System.Runtime.Serialization.IExtensibleDataObject {
        
        /// <summary>
        /// The serializer fills this with any incoming elements that match no declared member. It
        /// is kept only so those elements can be written back out if the same Survey object is
        /// serialized again.
        /// </summary>
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        /// <summary>
        /// CulvertID, PRNo, MP, RefMiles, FWVersion and SurveyDate are non-nullable value types, so
        /// they can never be absent on the wire. An unset one is sent as 0 or DateTime.MinValue,
        /// not left out.
        /// </summary>
        private int CulvertIDField;
        
        /// <summary>
        /// String members default to null. Because EmitDefaultValue keeps its default of true here,
        /// a null string is still written as an element marked nil rather than being dropped.
        /// </summary>
        private string CountyField;
        
        /// <summary>
        /// An empty string and null are different here: an empty string goes out as an empty
        /// element, null goes out as nil, and each reads back as what was sent.
        /// </summary>
        private string RoadNameField;
        
        /// <summary>
        /// PRNo, MP, FWVersion, CulvertID and SurveyDate are the same five values that
        /// StreamCrossingClient.GetSurveyByID takes as its lookup arguments.
        /// </summary>
        private int PRNoField;
        
        /// <summary>
        /// Held as decimal, so a value such as 12.345 keeps its exact digits through serialization
        /// instead of picking up binary floating-point rounding.
        /// </summary>
        private decimal MPField;
        
        /// <summary>
        /// Also a required decimal that goes out as 0 when unset, but unlike MP it is not one of
        /// the GetSurveyByID arguments.
        /// </summary>
        private decimal RefMilesField;
        
        /// <summary>
        /// A string identifier held apart from the integer CulvertID; nothing in this class keeps
        /// the two consistent.
        /// </summary>
        private string PtIDField;
        
        /// <summary>
        /// A short, so only values from -32768 to 32767 fit; it is also one of the GetSurveyByID
        /// lookup arguments.
        /// </summary>
        private short FWVersionField;
        
        /// <summary>
        /// Latitude and Longitude are nullable doubles: null means no value and is sent as nil,
        /// which is distinct from 0.0, a value that is sent as a number.
        /// </summary>
        private System.Nullable<double> LatitudeField;
        
        private System.Nullable<double> LongitudeField;
        
        private string WaterwayField;
        
        private string SiteIDField;
        
        /// <summary>
        /// One string holds all observers; any separator between entries is left to whoever sets
        /// it.
        /// </summary>
        private string ObserversField;
        
        /// <summary>
        /// No nullable wrapper here, so a survey whose date was never set carries DateTime.MinValue
        /// and serializes it like any other date.
        /// </summary>
        private System.DateTime SurveyDateField;
        
        private string AdjacentLandownerField;
        
        private string LocationCommentsField;
        
        /// <summary>
        /// A nullable short code rather than text; the meanings of the codes are not defined in
        /// this class.
        /// </summary>
        private System.Nullable<short> CrossingTypeField;
        
        private string StructureShapeField;
        
        private string InletStructureField;
        
        private string OutletStructureField;
        
        private string OutletTypeField;
        
        private string SubstrateInStructureField;
        
        private string GeneralConditionField;
        
        /// <summary>
        /// No range check is applied, so values below 0 or above 100 are stored and sent unchanged;
        /// the same holds for CrushedPercentField.
        /// </summary>
        private System.Nullable<short> PluggedPercentField;
        
        private string PluggedLocationField;
        
        private System.Nullable<short> CrushedPercentField;
        
        private string CrushedLocationField;
        
        /// <summary>
        /// A nullable bool has three states: true, false and null, the last sent as nil. Null does
        /// not read back as false.
        /// </summary>
        private System.Nullable<bool> IsRustedThroughField;
        
        private string StructureInteriorField;
        
        /// <summary>
        /// The depth, embedment and velocity decimals carry no unit in code; whatever unit the
        /// caller uses travels as is.
        /// </summary>
        private System.Nullable<decimal> StructureWaterDepthInletField;
        
        private System.Nullable<decimal> StructureWaterDepthOutletField;
        
        private System.Nullable<decimal> StructureEmbeddedDepthInletField;
        
        private System.Nullable<decimal> StructureEmbeddedDepthOutletField;
        
        private System.Nullable<decimal> StructureWaterVelocityInletField;
        
        private System.Nullable<decimal> StructureWaterVelocityOutletField;
        
        private System.Nullable<decimal> StructureWaterVelocityMeasuredField;
        
        /// <summary>
        /// Text paired by name with StructureWaterVelocityMeasuredField; nothing in this class ties
        /// the two, so either can be set without the other.
        /// </summary>
        private string StructureWaterVelocityMeasuredWithField;
        
        /// <summary>
        /// IsPerched and PerchHeight, like IsScourPoolPresent with its pool sizes and
        /// IsUpstreamPondPresent with its pond sizes, are independent. Setting a flag to false does
        /// not clear the related measurements.
        /// </summary>
        private System.Nullable<bool> IsPerchedField;
        
        private System.Nullable<decimal> PerchHeightField;
        
        private string StreamFlowField;
        
        private System.Nullable<bool> IsScourPoolPresentField;
        
        private System.Nullable<decimal> ScourPoolLengthField;
        
        private System.Nullable<decimal> ScourPoolWidthField;
        
        private System.Nullable<decimal> ScourPoolDepthField;
        
        private System.Nullable<bool> IsUpstreamPondPresentField;
        
        private System.Nullable<decimal> UpstreamPondLengthField;
        
        private System.Nullable<decimal> UpstreamPondWidthField;
        
        /// <summary>
        /// The riffle depth, widths and velocity are stored apart from the in-structure
        /// measurements above; no field in this class is derived from another.
        /// </summary>
        private System.Nullable<decimal> RiffleWaterDepthField;
        
        private System.Nullable<decimal> RiffleBankfullWidthField;
        
        private System.Nullable<decimal> RiffleWettedWidthField;
        
        private System.Nullable<decimal> RiffleWaterVelocityField;
        
        private string RiffleMeasuredWithField;
        
        private string RiffleSubstrateField;
        
        private string RoadSurfaceField;
        
        private string RoadConditionField;
        
        private System.Nullable<decimal> RoadWidthField;
        
        private string LocationOfLowPointField;
        
        private string RunOffPathField;
        
        /// <summary>
        /// Upstream and downstream values are kept as separate pairs here and in the slopes that
        /// follow; the depths are nullable decimals while the slopes are free text.
        /// </summary>
        private System.Nullable<decimal> FillDepthUpStreamField;
        
        private System.Nullable<decimal> FillDepthDownStreamField;
        
        private string SlopeUpStreamField;
        
        private string SlopeDownStreamField;
        
        /// <summary>
        /// Left and right approach values are stored independently, with lengths as nullable
        /// decimals and slopes as strings.
        /// </summary>
        private System.Nullable<decimal> ApproachLengthLeftField;
        
        private System.Nullable<decimal> ApproachLengthRightField;
        
        private string ApproachSlopeLeftField;
        
        private string ApproachSlopeRightField;
        
        private string VegetationDitchLeftField;
        
        private string VegetationDitchRightField;
        
        /// <summary>
        /// This flag and the Erosions array are separate members; setting one neither fills nor
        /// clears the other.
        /// </summary>
        private System.Nullable<bool> IsErosionPresentField;
        
        private System.Nullable<bool> IsErosionCorrectableField;
        
        private string ErosionExtentField;
        
        private string ErosionNotesField;
        
        /// <summary>
        /// The priority flag and its reason and comment texts are not linked, so PriorityReason can
        /// hold text while IsPrioritySite is null or false.
        /// </summary>
        private System.Nullable<bool> IsPrioritySiteField;
        
        private string PriorityReasonField;
        
        private string PriorityCommentsField;
        
        private System.Nullable<bool> FutureVisitField;
        
        private string FutureCommentsField;
        
        /// <summary>
        /// Like the head change, backwater and overtopping flags below, this bool has a companion
        /// text field that is set and sent on its own.
        /// </summary>
        private System.Nullable<bool> NonNativeInvasiveSpeciesField;
        
        private string SpeciesObservedField;
        
        private System.Nullable<bool> IsHeadChangedField;
        
        private string HeadChangeCommentsField;
        
        private System.Nullable<bool> IsBackwateredField;
        
        private string BackwaterCommentsField;
        
        private System.Nullable<bool> IsOvertoppingField;
        
        private string OvertoppingCommentsField;
        
        private System.Nullable<bool> IsSubstrateEntireLengthField;
        
        /// <summary>
        /// CalculatedPassability and DefinedPassability are both plain stored values; nothing in
        /// this class computes either one.
        /// </summary>
        private System.Nullable<decimal> CalculatedPassabilityField;
        
        private System.Nullable<decimal> DefinedPassabilityField;
        
        private string PassabilityCommentsField;
        
        /// <summary>
        /// Each photo is a byte array paired with a file name string. The serializer writes the
        /// bytes as base64, so an image takes about a third more space on the wire than its raw
        /// size.
        /// </summary>
        private byte[] PhotoInletField;
        
        private string PhotoInletFileNameField;
        
        private byte[] PhotoOutletField;
        
        private string PhotoOutletFileNameField;
        
        private byte[] PhotoUpstreamField;
        
        private string PhotoUpstreamFileNameField;
        
        private byte[] PhotoDownstreamField;
        
        private string PhotoDownstreamFileNameField;
        
        private byte[] PhotoRoadApproachLeftField;
        
        private string PhotoRoadApproachLeftFileNameField;
        
        private byte[] PhotoRoadApproachRightField;
        
        private string PhotoRoadApproachRightFileNameField;
        
        /// <summary>
        /// Unlike every other member, the Spans and Erosions properties set EmitDefaultValue=false,
        /// so a null array is left out of the XML entirely rather than written as nil.
        /// </summary>
        private Span[] SpansField;
        
        /// <summary>
        /// Held apart from the scalar IsErosionPresent, ErosionExtent and ErosionNotes fields; the
        /// class neither fills this array from them nor checks one against the other.
        /// </summary>
        private Erosion[] ErosionsField;
        
        /// <summary>
        /// Required by IExtensibleDataObject. It has no DataMember attribute because the serializer
        /// reads and writes it itself rather than as a named element.
        /// </summary>
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                // Replacing or clearing this between reading and re-sending a Survey drops the
                // unknown elements that would otherwise be written back.
                this.extensionDataField = value;
            }
        }
        
        /// <summary>
        /// The culvert id.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute()]
        public int CulvertID {
            // No Order is given on this member, so it takes the default and is written before
            // every ordered member, ahead of County at Order 1.
            get {
                // DataMember sits on the property, not the field, so the serializer goes through
                // these accessors; any logic added to them also runs during serialization.
                return this.CulvertIDField;
            }
            // Plain assignment with no check, so zero or negative ids are stored as given.
            set {
                this.CulvertIDField = value;
            }
        }
        
        /// <summary>
        /// The county.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=1)]
        public string County {
            // Order=1 is the first explicit position; the orders continue without gaps up to 102
            // on Erosions.
            get {
                return this.CountyField;
            }
            // The element name on the wire comes from the property name County, not from
            // CountyField, so renaming the property changes the XML.
            set {
                this.CountyField = value;
            }
        }
        
        /// <summary>
        /// The road name.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=2)]
        public string RoadName {
            get {
                return this.RoadNameField;
            }
            set {
                this.RoadNameField = value;
            }
        }
        
        /// <summary>
        /// The PR number.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=3)]
        public int PRNo {
            get {
                return this.PRNoField;
            }
            // Like every setter in this class, it stores the value as given; any int is accepted.
            set {
                this.PRNoField = value;
            }
        }
        
        /// <summary>
        /// The mile post.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=4)]
        public decimal MP {
            get {
                return this.MPField;
            }
            // Assigning a literal such as 12.5m keeps it exact; assigning from a double converts
            // it and can carry the double's rounding into the stored decimal.
            set {
                this.MPField = value;
            }
        }
        
        /// <summary>
        /// The reference miles.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=5)]
        public decimal RefMiles {
            get {
                return this.RefMilesField;
            }
            set {
                this.RefMilesField = value;
            }
        }
        
        /// <summary>
        /// The point id.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=6)]
        public string PtID {
            get {
                return this.PtIDField;
            }
            set {
                this.PtIDField = value;
            }
        }
        
        /// <summary>
        /// The FW version.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=7)]
        public short FWVersion {
            get {
                return this.FWVersionField;
            }
            // Values outside the short range cannot reach here without a cast, and an unchecked
            // cast from int wraps rather than throwing.
            set {
                this.FWVersionField = value;
            }
        }
        
        /// <summary>
        /// The Latitude.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=8)]
        public System.Nullable<double> Latitude {
            // Returns null when no value was set or when the received element was nil; reading
            // .Value on a null throws, so check HasValue first.
            get {
                return this.LatitudeField;
            }
            // Setting null is allowed and makes the element go out as nil on the next
            // serialization.
            set {
                this.LatitudeField = value;
            }
        }
        
        /// <summary>
        /// The Longitude.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=9)]
        public System.Nullable<double> Longitude {
            get {
                return this.LongitudeField;
            }
            set {
                this.LongitudeField = value;
            }
        }
        
        /// <summary>
        /// The waterway.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=10)]
        public string Waterway {
            get {
                return this.WaterwayField;
            }
            set {
                this.WaterwayField = value;
            }
        }
        
        /// <summary>
        /// The site id.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=11)]
        public string SiteID {
            get {
                return this.SiteIDField;
            }
            set {
                this.SiteIDField = value;
            }
        }
        
        /// <summary>
        /// The observers.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=12)]
        public string Observers {
            get {
                return this.ObserversField;
            }
            set {
                this.ObserversField = value;
            }
        }
        
        /// <summary>
        /// The survey date.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=13)]
        public System.DateTime SurveyDate {
            // A default DateTime read here means either DateTime.MinValue was sent or the element
            // was missing, since the field starts at its type default.
            get {
                return this.SurveyDateField;
            }
            // The DateTime's Kind travels with it: the serializer writes a UTC value with a Z
            // suffix, a local one with an offset, and an unspecified one with neither.
            set {
                this.SurveyDateField = value;
            }
        }
        
        /// <summary>
        /// The related adjacent landowner.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=14)]
        public string AdjacentLandowner {
            get {
                return this.AdjacentLandownerField;
            }
            set {
                this.AdjacentLandownerField = value;
            }
        }
        
        /// <summary>
        /// The location comments.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=15)]
        public string LocationComments {
            get {
                return this.LocationCommentsField;
            }
            set {
                this.LocationCommentsField = value;
            }
        }
        
        /// <summary>
        /// The crossing type.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=16)]
        public System.Nullable<short> CrossingType {
            // A comparison such as CrossingType == 3 is false when the value is null, so null
            // never matches any code.
            get {
                return this.CrossingTypeField;
            }
            set {
                this.CrossingTypeField = value;
            }
        }
        
        /// <summary>
        /// The structure shape.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=17)]
        public string StructureShape {
            get {
                return this.StructureShapeField;
            }
            set {
                this.StructureShapeField = value;
            }
        }
        
        /// <summary>
        /// The inlet structure.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=18)]
        public string InletStructure {
            get {
                return this.InletStructureField;
            }
            set {
                this.InletStructureField = value;
            }
        }
        
        /// <summary>
        /// The outlet structure.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=19)]
        public string OutletStructure {
            get {
                return this.OutletStructureField;
            }
            set {
                this.OutletStructureField = value;
            }
        }
        
        /// <summary>
        /// The outlet type.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=20)]
        public string OutletType {
            get {
                return this.OutletTypeField;
            }
            set {
                this.OutletTypeField = value;
            }
        }
        
        /// <summary>
        /// The structure substrate.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=21)]
        public string SubstrateInStructure {
            get {
                return this.SubstrateInStructureField;
            }
            set {
                this.SubstrateInStructureField = value;
            }
        }
        
        /// <summary>
        /// The general condition.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=22)]
        public string GeneralCondition {
            get {
                return this.GeneralConditionField;
            }
            set {
                this.GeneralConditionField = value;
            }
        }
        
        /// <summary>
        /// The percent that the structure is plugged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=23)]
        public System.Nullable<short> PluggedPercent {
            // Lifted arithmetic on a null gives null, so PluggedPercent + CrushedPercent is null
            // if either one is missing.
            get {
                return this.PluggedPercentField;
            }
            set {
                this.PluggedPercentField = value;
            }
        }
        
        /// <summary>
        /// The location that the structure is plugged.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=24)]
        public string PluggedLocation {
            // Stored as free text with no link to PluggedPercent; a location can be present while
            // the percent is null, or the reverse.
            get {
                return this.PluggedLocationField;
            }
            set {
                this.PluggedLocationField = value;
            }
        }
        
        /// <summary>
        /// The percent that the structure is crushed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=25)]
        public System.Nullable<short> CrushedPercent {
            get {
                return this.CrushedPercentField;
            }
            set {
                this.CrushedPercentField = value;
            }
        }
        
        /// <summary>
        /// The location that the structure is crushed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=26)]
        public string CrushedLocation {
            get {
                return this.CrushedLocationField;
            }
            set {
                this.CrushedLocationField = value;
            }
        }
        
        /// <summary>
        /// True, if the structure is rusted through.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=27)]
        public System.Nullable<bool> IsRustedThrough {
            // A bool? does not convert to bool, so a condition needs IsRustedThrough == true or
            // GetValueOrDefault(); both treat null as not true.
            get {
                return this.IsRustedThroughField;
            }
            set {
                this.IsRustedThroughField = value;
            }
        }
        
        /// <summary>
        /// The structure interior.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=28)]
        public string StructureInterior {
            get {
                return this.StructureInteriorField;
            }
            set {
                this.StructureInteriorField = value;
            }
        }
        
        /// <summary>
        /// The water depth at the inlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=29)]
        public System.Nullable<decimal> StructureWaterDepthInlet {
            // Returns the stored nullable decimal unchanged; the inlet and outlet values never
            // fall back to each other.
            get {
                return this.StructureWaterDepthInletField;
            }
            set {
                this.StructureWaterDepthInletField = value;
            }
        }
        
        /// <summary>
        /// The water depth at the outlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=30)]
        public System.Nullable<decimal> StructureWaterDepthOutlet {
            get {
                return this.StructureWaterDepthOutletField;
            }
            set {
                this.StructureWaterDepthOutletField = value;
            }
        }
        
        /// <summary>
        /// The embedded depth at the inlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=31)]
        public System.Nullable<decimal> StructureEmbeddedDepthInlet {
            get {
                return this.StructureEmbeddedDepthInletField;
            }
            set {
                this.StructureEmbeddedDepthInletField = value;
            }
        }
        
        /// <summary>
        /// The embedded depth at the outlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=32)]
        public System.Nullable<decimal> StructureEmbeddedDepthOutlet {
            get {
                return this.StructureEmbeddedDepthOutletField;
            }
            set {
                this.StructureEmbeddedDepthOutletField = value;
            }
        }
        
        /// <summary>
        /// The water velocity at the inlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=33)]
        public System.Nullable<decimal> StructureWaterVelocityInlet {
            get {
                return this.StructureWaterVelocityInletField;
            }
            set {
                this.StructureWaterVelocityInletField = value;
            }
        }
        
        /// <summary>
        /// The water velocity at the outlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=34)]
        public System.Nullable<decimal> StructureWaterVelocityOutlet {
            get {
                return this.StructureWaterVelocityOutletField;
            }
            set {
                this.StructureWaterVelocityOutletField = value;
            }
        }
        
        /// <summary>
        /// The water velocity measured.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=35)]
        public System.Nullable<decimal> StructureWaterVelocityMeasured {
            // Held apart from the inlet and outlet velocities; nothing here averages or picks
            // between them.
            get {
                return this.StructureWaterVelocityMeasuredField;
            }
            set {
                this.StructureWaterVelocityMeasuredField = value;
            }
        }
        
        /// <summary>
        /// The water velocity measured with.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=36)]
        public string StructureWaterVelocityMeasuredWith {
            get {
                return this.StructureWaterVelocityMeasuredWithField;
            }
            set {
                this.StructureWaterVelocityMeasuredWithField = value;
            }
        }
        
        /// <summary>
        /// True, if the structure outlet is perched.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=37)]
        public System.Nullable<bool> IsPerched {
            // Read with == true when branching, since null means the flag was never given a value
            // and is not the same as false.
            get {
                return this.IsPerchedField;
            }
            set {
                this.IsPerchedField = value;
            }
        }
        
        /// <summary>
        /// The perch height.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=38)]
        public System.Nullable<decimal> PerchHeight {
            get {
                return this.PerchHeightField;
            }
            // Stored even when IsPerched is false or null; consumers must check the flag
            // themselves if the pair should agree.
            set {
                this.PerchHeightField = value;
            }
        }
        
        /// <summary>
        /// The stream flow.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=39)]
        public string StreamFlow {
            get {
                return this.StreamFlowField;
            }
            set {
                this.StreamFlowField = value;
            }
        }
        
        /// <summary>
        /// True, if a scour pool is present.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=40)]
        public System.Nullable<bool> IsScourPoolPresent {
            // Like the other flags, it only records a value; the scour pool sizes below are kept
            // whether or not it is true.
            get {
                return this.IsScourPoolPresentField;
            }
            set {
                this.IsScourPoolPresentField = value;
            }
        }
        
        /// <summary>
        /// The scour pool length.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=41)]
        public System.Nullable<decimal> ScourPoolLength {
            get {
                return this.ScourPoolLengthField;
            }
            set {
                this.ScourPoolLengthField = value;
            }
        }
        
        /// <summary>
        /// The scour pool width.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=42)]
        public System.Nullable<decimal> ScourPoolWidth {
            get {
                return this.ScourPoolWidthField;
            }
            set {
                this.ScourPoolWidthField = value;
            }
        }
        
        /// <summary>
        /// The scour pool depth.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=43)]
        public System.Nullable<decimal> ScourPoolDepth {
            get {
                return this.ScourPoolDepthField;
            }
            set {
                // Accepts any decimal, including zero or negative depths, without a check.
                this.ScourPoolDepthField = value;
            }
        }
        
        /// <summary>
        /// True, if there is an upstream pond.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=44)]
        public System.Nullable<bool> IsUpstreamPondPresent {
            get {
                return this.IsUpstreamPondPresentField;
            }
            set {
                // Independent of UpstreamPondLength and UpstreamPondWidth; clearing this flag
                // leaves those values in place.
                this.IsUpstreamPondPresentField = value;
            }
        }
        
        /// <summary>
        /// The upstream pond length.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=45)]
        public System.Nullable<decimal> UpstreamPondLength {
            get {
                return this.UpstreamPondLengthField;
            }
            set {
                this.UpstreamPondLengthField = value;
            }
        }
        
        /// <summary>
        /// The upstream pond width.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=46)]
        public System.Nullable<decimal> UpstreamPondWidth {
            get {
                return this.UpstreamPondWidthField;
            }
            set {
                this.UpstreamPondWidthField = value;
            }
        }
        
        /// <summary>
        /// The riffle water depth.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=47)]
        public System.Nullable<decimal> RiffleWaterDepth {
            get {
                return this.RiffleWaterDepthField;
            }
            set {
                this.RiffleWaterDepthField = value;
            }
        }
        
        /// <summary>
        /// The riffle bankfull width.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=48)]
        public System.Nullable<decimal> RiffleBankfullWidth {
            get {
                return this.RiffleBankfullWidthField;
            }
            set {
                this.RiffleBankfullWidthField = value;
            }
        }
        
        /// <summary>
        /// The riffle wetted width.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=49)]
        public System.Nullable<decimal> RiffleWettedWidth {
            get {
                return this.RiffleWettedWidthField;
            }
            set {
                // Wetted and bankfull widths are stored separately; no rule here keeps one at or
                // below the other.
                this.RiffleWettedWidthField = value;
            }
        }
        
        /// <summary>
        /// The riffle water velocity.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=50)]
        public System.Nullable<decimal> RiffleWaterVelocity {
            get {
                return this.RiffleWaterVelocityField;
            }
            set {
                this.RiffleWaterVelocityField = value;
            }
        }
        
        /// <summary>
        /// The riffle measured with.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=51)]
        public string RiffleMeasuredWith {
            get {
                return this.RiffleMeasuredWithField;
            }
            set {
                this.RiffleMeasuredWithField = value;
            }
        }
        
        /// <summary>
        /// The riffle substrate.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=52)]
        public string RiffleSubstrate {
            get {
                return this.RiffleSubstrateField;
            }
            set {
                this.RiffleSubstrateField = value;
            }
        }
        
        /// <summary>
        /// The material at road surface.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=53)]
        public string RoadSurface {
            get {
                return this.RoadSurfaceField;
            }
            set {
                this.RoadSurfaceField = value;
            }
        }
        
        /// <summary>
        /// The road condition.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=54)]
        public string RoadCondition {
            get {
                return this.RoadConditionField;
            }
            // When reading, the serializer expects elements in Order sequence; an element that
            // arrives out of sequence is not assigned through this setter and goes to
            // ExtensionData instead.
            set {
                this.RoadConditionField = value;
            }
        }
        
        /// <summary>
        /// The road width.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=55)]
        public System.Nullable<decimal> RoadWidth {
            // The serializer builds a Survey without running a constructor, and IsRequired is
            // false on every member, so an element missing from incoming XML leaves this at null.
            get {
                return this.RoadWidthField;
            }
            set {
                this.RoadWidthField = value;
            }
        }
        
        /// <summary>
        /// The location of low point.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=56)]
        public string LocationOfLowPoint {
            get {
                return this.LocationOfLowPointField;
            }
            set {
                this.LocationOfLowPointField = value;
            }
        }
        
        /// <summary>
        /// The run off path.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=57)]
        public string RunOffPath {
            get {
                return this.RunOffPathField;
            }
            set {
                this.RunOffPathField = value;
            }
        }
        
        /// <summary>
        /// The fill depth upstream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=58)]
        public System.Nullable<decimal> FillDepthUpStream {
            get {
                return this.FillDepthUpStreamField;
            }
            set {
                // Only the upstream value is stored here; FillDepthDownStream is a separate member
                // with its own order.
                this.FillDepthUpStreamField = value;
            }
        }
        
        /// <summary>
        /// The fill depth down stream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=59)]
        public System.Nullable<decimal> FillDepthDownStream {
            get {
                return this.FillDepthDownStreamField;
            }
            set {
                this.FillDepthDownStreamField = value;
            }
        }
        
        /// <summary>
        /// The slope up stream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=60)]
        public string SlopeUpStream {
            get {
                return this.SlopeUpStreamField;
            }
            set {
                this.SlopeUpStreamField = value;
            }
        }
        
        /// <summary>
        /// The slope down stream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=61)]
        public string SlopeDownStream {
            get {
                return this.SlopeDownStreamField;
            }
            set {
                this.SlopeDownStreamField = value;
            }
        }
        
        /// <summary>
        /// The approach length left.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=62)]
        public System.Nullable<decimal> ApproachLengthLeft {
            get {
                return this.ApproachLengthLeftField;
            }
            set {
                // Left and right are only labels in the member names; nothing in the class defines
                // from which side they are taken.
                this.ApproachLengthLeftField = value;
            }
        }
        
        /// <summary>
        /// The approach length right.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=63)]
        public System.Nullable<decimal> ApproachLengthRight {
            get {
                return this.ApproachLengthRightField;
            }
            set {
                this.ApproachLengthRightField = value;
            }
        }
        
        /// <summary>
        /// The approach slope left.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=64)]
        public string ApproachSlopeLeft {
            get {
                return this.ApproachSlopeLeftField;
            }
            set {
                this.ApproachSlopeLeftField = value;
            }
        }
        
        /// <summary>
        /// The approach slope right.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=65)]
        public string ApproachSlopeRight {
            get {
                return this.ApproachSlopeRightField;
            }
            set {
                this.ApproachSlopeRightField = value;
            }
        }
        
        /// <summary>
        /// The vegetation in the left ditch.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=66)]
        public string VegetationDitchLeft {
            get {
                return this.VegetationDitchLeftField;
            }
            set {
                this.VegetationDitchLeftField = value;
            }
        }
        
        /// <summary>
        /// The vegetation on the right ditch.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=67)]
        public string VegetationDitchRight {
            get {
                return this.VegetationDitchRightField;
            }
            set {
                this.VegetationDitchRightField = value;
            }
        }
        
        /// <summary>
        /// True, if erosion present.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=68)]
        public System.Nullable<bool> IsErosionPresent {
            get {
                return this.IsErosionPresentField;
            }
            set {
                // Does not look at the Erosions array, so IsErosionPresent can be false while
                // erosion records are attached.
                this.IsErosionPresentField = value;
            }
        }
        
        /// <summary>
        /// True, if present erosion is able to be corrected.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=69)]
        public System.Nullable<bool> IsErosionCorrectable {
            get {
                return this.IsErosionCorrectableField;
            }
            set {
                // Holds its own three-state value even when IsErosionPresent is false or null.
                this.IsErosionCorrectableField = value;
            }
        }
        
        /// <summary>
        /// The extent of the erosion.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=70)]
        public string ErosionExtent {
            get {
                return this.ErosionExtentField;
            }
            set {
                this.ErosionExtentField = value;
            }
        }
        
        /// <summary>
        /// The notes about the erosion.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=71)]
        public string ErosionNotes {
            get {
                return this.ErosionNotesField;
            }
            set {
                this.ErosionNotesField = value;
            }
        }
        
        /// <summary>
        /// True, if identified as a priority site.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=72)]
        public System.Nullable<bool> IsPrioritySite {
            get {
                return this.IsPrioritySiteField;
            }
            set {
                // Null, false and true are all stored as given; nothing here derives this flag
                // from PriorityReason or PriorityComments.
                this.IsPrioritySiteField = value;
            }
        }
        
        /// <summary>
        /// The reason for being priority.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=73)]
        public string PriorityReason {
            get {
                return this.PriorityReasonField;
            }
            set {
                this.PriorityReasonField = value;
            }
        }
        
        /// <summary>
        /// The priority comments.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=74)]
        public string PriorityComments {
            get {
                return this.PriorityCommentsField;
            }
            set {
                this.PriorityCommentsField = value;
            }
        }
        
        /// <summary>
        /// True, if a future visit is needed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=75)]
        public System.Nullable<bool> FutureVisit {
            get {
                return this.FutureVisitField;
            }
            set {
                this.FutureVisitField = value;
            }
        }
        
        /// <summary>
        /// Comments on the future visit.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=76)]
        public string FutureComments {
            get {
                return this.FutureCommentsField;
            }
            set {
                this.FutureCommentsField = value;
            }
        }
        
        /// <summary>
        /// True, if there is a non-native invasive species present.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=77)]
        public System.Nullable<bool> NonNativeInvasiveSpecies {
            get {
                return this.NonNativeInvasiveSpeciesField;
            }
            set {
                // The species list in SpeciesObserved is a separate string and is kept whether
                // this flag is true, false or null.
                this.NonNativeInvasiveSpeciesField = value;
            }
        }
        
        /// <summary>
        /// The species observed.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=78)]
        public string SpeciesObserved {
            get {
                return this.SpeciesObservedField;
            }
            set {
                this.SpeciesObservedField = value;
            }
        }
        
        /// <summary>
        /// True, if there is a head change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=79)]
        public System.Nullable<bool> IsHeadChanged {
            get {
                return this.IsHeadChangedField;
            }
            set {
                // Head change, backwater and overtopping each pair a flag with a comments string,
                // and each pair is set independently.
                this.IsHeadChangedField = value;
            }
        }
        
        /// <summary>
        /// Comments on the head change.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=80)]
        public string HeadChangeComments {
            get {
                return this.HeadChangeCommentsField;
            }
            set {
                this.HeadChangeCommentsField = value;
            }
        }
        
        /// <summary>
        /// True, if there is a sign of backwatering.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=81)]
        public System.Nullable<bool> IsBackwatered {
            get {
                return this.IsBackwateredField;
            }
            set {
                this.IsBackwateredField = value;
            }
        }
        
        /// <summary>
        /// Comments on the backwatering.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=82)]
        public string BackwaterComments {
            get {
                return this.BackwaterCommentsField;
            }
            set {
                this.BackwaterCommentsField = value;
            }
        }
        
        /// <summary>
        /// True, if there is a sign of overtopping.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=83)]
        public System.Nullable<bool> IsOvertopping {
            get {
                return this.IsOvertoppingField;
            }
            set {
                this.IsOvertoppingField = value;
            }
        }
        
        /// <summary>
        /// Comments on the overtopping.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=84)]
        public string OvertoppingComments {
            get {
                return this.OvertoppingCommentsField;
            }
            set {
                this.OvertoppingCommentsField = value;
            }
        }
        
        /// <summary>
        /// True, if substrate throughout entire length.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=85)]
        public System.Nullable<bool> IsSubstrateEntireLength {
            get {
                return this.IsSubstrateEntireLengthField;
            }
            set {
                // Stored as given; it is not derived from SubstrateInStructure or the embedded
                // depth values.
                this.IsSubstrateEntireLengthField = value;
            }
        }
        
        /// <summary>
        /// The calculated passability.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=86)]
        public System.Nullable<decimal> CalculatedPassability {
            // Returns whatever value was last set or received; no calculation happens in this
            // getter.
            get {
                return this.CalculatedPassabilityField;
            }
            set {
                this.CalculatedPassabilityField = value;
            }
        }
        
        /// <summary>
        /// The defined passability.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=87)]
        public System.Nullable<decimal> DefinedPassability {
            get {
                return this.DefinedPassabilityField;
            }
            set {
                // Held separately from CalculatedPassability, so both can be present at once and
                // each is sent as given.
                this.DefinedPassabilityField = value;
            }
        }
        
        /// <summary>
        /// The passability comments.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=88)]
        public string PassabilityComments {
            get {
                return this.PassabilityCommentsField;
            }
            set {
                this.PassabilityCommentsField = value;
            }
        }
        
        /// <summary>
        /// The photo of the inlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=89)]
        public byte[] PhotoInlet {
            // Returns the held array itself, so a caller that edits its bytes edits this survey's
            // photo.
            get {
                return this.PhotoInletField;
            }
            // Stores the caller's array reference, not a copy, so later changes to that array also
            // change what this Survey sends.
            set {
                this.PhotoInletField = value;
            }
        }
        
        /// <summary>
        /// The photo inlet file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=90)]
        public string PhotoInletFileName {
            // The file name is stored apart from the bytes; setting one neither sets nor clears
            // the other, so a name can be sent without data.
            get {
                return this.PhotoInletFileNameField;
            }
            set {
                this.PhotoInletFileNameField = value;
            }
        }
        
        /// <summary>
        /// The photo of the outlet.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=91)]
        public byte[] PhotoOutlet {
            get {
                return this.PhotoOutletField;
            }
            set {
                // Null leaves the photo as a nil element; an empty array is written as an empty
                // element instead.
                this.PhotoOutletField = value;
            }
        }
        
        /// <summary>
        /// The photo outlet file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=92)]
        public string PhotoOutletFileName {
            get {
                return this.PhotoOutletFileNameField;
            }
            set {
                this.PhotoOutletFileNameField = value;
            }
        }
        
        /// <summary>
        /// The photo of the upstream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=93)]
        public byte[] PhotoUpstream {
            get {
                return this.PhotoUpstreamField;
            }
            set {
                this.PhotoUpstreamField = value;
            }
        }
        
        /// <summary>
        /// The photo upstream file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=94)]
        public string PhotoUpstreamFileName {
            get {
                return this.PhotoUpstreamFileNameField;
            }
            set {
                this.PhotoUpstreamFileNameField = value;
            }
        }
        
        /// <summary>
        /// The photo of the downstream.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=95)]
        public byte[] PhotoDownstream {
            get {
                return this.PhotoDownstreamField;
            }
            set {
                // Large byte arrays here make up most of a survey's serialized size when
                // SendStreamCrossingSurveys sends many surveys in one call.
                this.PhotoDownstreamField = value;
            }
        }
        
        /// <summary>
        /// The photo downstream file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=96)]
        public string PhotoDownstreamFileName {
            get {
                return this.PhotoDownstreamFileNameField;
            }
            set {
                this.PhotoDownstreamFileNameField = value;
            }
        }
        
        /// <summary>
        /// The photo of the road approach left.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=97)]
        public byte[] PhotoRoadApproachLeft {
            get {
                return this.PhotoRoadApproachLeftField;
            }
            set {
                this.PhotoRoadApproachLeftField = value;
            }
        }
        
        /// <summary>
        /// The photo road approach left file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=98)]
        public string PhotoRoadApproachLeftFileName {
            get {
                return this.PhotoRoadApproachLeftFileNameField;
            }
            set {
                this.PhotoRoadApproachLeftFileNameField = value;
            }
        }
        
        /// <summary>
        /// The photo of the road approach right.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=99)]
        public byte[] PhotoRoadApproachRight {
            get {
                return this.PhotoRoadApproachRightField;
            }
            set {
                // Same reference semantics as PhotoInlet: the array is shared with the caller.
                this.PhotoRoadApproachRightField = value;
            }
        }
        
        /// <summary>
        /// The photo road approach right file name
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(Order=100)]
        public string PhotoRoadApproachRightFileName {
            get {
                return this.PhotoRoadApproachRightFileNameField;
            }
            set {
                this.PhotoRoadApproachRightFileNameField = value;
            }
        }
        
        /// <summary>
        /// The surveyed spans.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=101)]
        public Span[] Spans {
            // Returns null, not an empty array, when the element was absent on read, because
            // EmitDefaultValue=false omits null arrays and nothing here replaces them.
            get {
                return this.SpansField;
            }
            // An empty array is not the default value, so it is still written as an empty element;
            // only null is left out.
            set {
                this.SpansField = value;
            }
        }
        
        /// <summary>
        /// The surveyed erosions.
        /// </summary>
        [global::System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=102)]
        public Erosion[] Erosions {
            // Like Spans, this is null when the sender omitted the element, so callers must check
            // for null before looping over it.
            get {
                return this.ErosionsField;
            }
            // Stores the array reference, so the Erosion objects inside stay shared with whoever
            // built the array.
            set {
                this.ErosionsField = value;
            }
        }
    }
}

#pragma warning restore 1591
