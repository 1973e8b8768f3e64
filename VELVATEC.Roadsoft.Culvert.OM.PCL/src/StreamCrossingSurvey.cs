using System;
using System.Data;
using DALRINOR.Common.Extensions.PCL;
using System.Collections.ObjectModel;
using DALRINOR.Common.DB.PCL;

namespace VELVATEC.Roadsoft.Culvert.OM.PCL
{
    /// <summary>
    /// One stream crossing survey of a culvert (CULV_StreamCrossingSurvey, saved by CulvertStreamCrossing_SurveyUpsert).
    /// </summary>
    public class StreamCrossingSurvey : StreamCrossingModelBase
    {
        private int _ID;
        private int _CulvertID;
        private string _SiteID;
        private string _Observers;
        private DateTime _SurveyDate;
        private string _AdjacentLandowner;
        private string _LocationComments;
        private short _CrossingType;
        private LookupValue _OutletType;
        private short _SubstrateInStructure;
        private short _GeneralCondition;
        private short _PluggedPercent;
        private LocationPluggedCrushed _PluggedLocation;
        private short _CrushedPercent;
        private LocationPluggedCrushed _CrushedLocation;
        private bool _IsRustedThrough;
        private short _StructureInterior;
        private decimal _StructureWaterDepthInlet;
        private decimal _StructureWaterDepthOutlet;
        private decimal _StructureEmbeddedDepthInlet;
        private decimal _StructureEmbeddedDepthOutlet;
        private decimal _StructureWaterVelocityInlet;
        private decimal _StructureWaterVelocityOutlet;
        private decimal _StructureWaterVelocityMeasured;
        private MeasureWith _StructureWaterVelocityMeasuredWith;
        private bool _IsPerched;
        private decimal _PerchHeight;
        private short _StreamFlow;
        private bool _IsScourPoolPresent;
        private decimal _ScourPoolLength;
        private decimal _ScourPoolWidth;
        private decimal _ScourPoolDepth;
        private bool _IsUpstreamPondPresent;
        private decimal _UpstreamPondLength;
        private decimal _UpstreamPondWidth;
        private decimal _RiffleWaterDepth;
        private decimal _RiffleBankFullWidth;
        private decimal _RiffleWettedWidth;
        private decimal _RiffleWaterVelocity;
        private MeasureWith _RiffleMeasuredWith;
        private short _RiffleSubstrate;
        private short _RoadSurface;
        private short _RoadCondition;
        private decimal _RoadWidth;
        private short _LocationOfLowPoint;
        private short _RunOffPath;
        private decimal _FillDepthUpStream;
        private decimal _FillDepthDownStream;
        private short _SlopeUpStream;
        private short _SlopeDownStream;
        private decimal _ApproachLengthLeft;
        private decimal _ApproachLengthRight;
        private short _ApproachSlopeLeft;
        private short _ApproachSlopeRight;
        private short _VegetationDitchLeft;
        private short _VegetationDitchRight;
        private bool _IsErosionPresent;
        private bool _IsErosionCorrectable;
        private short _ErosionExtent;
        private string _ErosionNotes;
        private bool _IsPrioritySite;
        private short _PriorityReason;
        private string _PriorityComments;
        private bool _FutureVisit;
        private string _FutureComments;
        private bool _NonNativeInvasiveSpecies;
        private string _SpeciesObserved;
        private bool _IsHeadChanged;
        private string _HeadChangeComments;
        private bool _IsBackwatered;
        private string _BackwaterComments;
        private bool _IsOvertopping;
        private string _OvertoppingComments;
        private bool _IsSubstrateEntireLength;
        private decimal _CalculatedPassability;
        private decimal _DefinedPassability;
        private string _PassabilityComments;

        /// <summary>The survey with these keys, read from CulvertStreamCrossing_SurveySelect when it is stored.</summary>
        public StreamCrossingSurvey(int culvertID, int surveyID)
        {
            // Both keys must be set before ReadSurvey, because it uses them to select the row.
            // They are written to the fields, so SetField does not run for them.
            _CulvertID = culvertID;
            _ID = surveyID;
            ReadSurvey();
        }

        /// <summary>
        /// Reads the survey's row; its columns are named as the parameters of CulvertStreamCrossing_SurveyUpsert.
        /// A survey not stored yet (no row) keeps its unset values.
        /// </summary>
        private void ReadSurvey()
        {
            // Every value is copied out of the row before the table is disposed at the end of this
            // block.
            using (DataTable dt = DAL.OMDAL.StreamCrossingSurvey.GetStreamCrossingSurvey(_CulvertID, _ID))
            {
                // This early return skips the DataChanged reset at the end of the method. A survey
                // with no row keeps the values it was given and whatever DataChanged it had.
                if (dt.Rows.Count == 0)
                    return;
                DataRow row = dt.Rows[0];
                // Values go through the property setters here, so SetField runs for each
                // assignment.
                SiteID = row["SiteID"].ToValueOrDefault<string>();
                Observers = row["Observers"].ToValueOrDefault<string>();
                SurveyDate = row["SurveyDate"].ToValueOrDefault<DateTime>();
                AdjacentLandowner = row["AdjacentLandowner"].ToValueOrDefault<string>();
                LocationComments = row["LocationComments"].ToValueOrDefault<string>();
                CrossingType = row["CrossingType"].ToValueOrDefault<short>();
                // Only the outlet type code is read from the row. The display text of the lookup
                // value is left empty.
                OutletType = new LookupValue(row["OutletType"].ToValueOrDefault<int>(), string.Empty);
                SubstrateInStructure = row["SubstrateInStructure"].ToValueOrDefault<short>();
                GeneralCondition = row["GeneralCondition"].ToValueOrDefault<short>();
                PluggedPercent = row["PluggedPercent"].ToValueOrDefault<short>();
                // The stored code is cast as it is, with no range check. A code that has no member
                // in LocationPluggedCrushed is kept as that plain number.
                PluggedLocation = (LocationPluggedCrushed)row["PluggedLocation"].ToValueOrDefault<short>();
                CrushedPercent = row["CrushedPercent"].ToValueOrDefault<short>();
                CrushedLocation = (LocationPluggedCrushed)row["CrushedLocation"].ToValueOrDefault<short>();
                IsRustedThrough = row["IsRustedThrough"].ToValueOrDefault<bool>();
                StructureInterior = row["StructureInterior"].ToValueOrDefault<short>();
                StructureWaterDepthInlet = row["StructureWaterDepthInlet"].ToValueOrDefault<decimal>();
                StructureWaterDepthOutlet = row["StructureWaterDepthOutlet"].ToValueOrDefault<decimal>();
                StructureEmbeddedDepthInlet = row["StructureEmbeddedDepthInlet"].ToValueOrDefault<decimal>();
                StructureEmbeddedDepthOutlet = row["StructureEmbeddedDepthOutlet"].ToValueOrDefault<decimal>();
                StructureWaterVelocityInlet = row["StructureWaterVelocityInlet"].ToValueOrDefault<decimal>();
                StructureWaterVelocityOutlet = row["StructureWaterVelocityOutlet"].ToValueOrDefault<decimal>();
                StructureWaterVelocityMeasured = row["StructureWaterVelocityMeasured"].ToValueOrDefault<decimal>();
                // The stored code is cast to MeasureWith as it is, with no range check. The same
                // holds for RiffleMeasuredWith below.
                StructureWaterVelocityMeasuredWith = (MeasureWith)row["StructureWaterVelocityMeasuredWith"].ToValueOrDefault<short>();
                IsPerched = row["IsPerched"].ToValueOrDefault<bool>();
                PerchHeight = row["PerchHeight"].ToValueOrDefault<decimal>();
                StreamFlow = row["StreamFlow"].ToValueOrDefault<short>();
                IsScourPoolPresent = row["IsScourPoolPresent"].ToValueOrDefault<bool>();
                ScourPoolLength = row["ScourPoolLength"].ToValueOrDefault<decimal>();
                ScourPoolWidth = row["ScourPoolWidth"].ToValueOrDefault<decimal>();
                ScourPoolDepth = row["ScourPoolDepth"].ToValueOrDefault<decimal>();
                IsUpstreamPondPresent = row["IsUpstreamPondPresent"].ToValueOrDefault<bool>();
                UpstreamPondLength = row["UpstreamPondLength"].ToValueOrDefault<decimal>();
                UpstreamPondWidth = row["UpstreamPondWidth"].ToValueOrDefault<decimal>();
                RiffleWaterDepth = row["RiffleWaterDepth"].ToValueOrDefault<decimal>();
                // The column is named RiffleBankfullWidth, with a lower-case f, unlike the
                // property. DataRow lookup by name falls back to a case-insensitive match.
                RiffleBankFullWidth = row["RiffleBankfullWidth"].ToValueOrDefault<decimal>();
                RiffleWettedWidth = row["RiffleWettedWidth"].ToValueOrDefault<decimal>();
                RiffleWaterVelocity = row["RiffleWaterVelocity"].ToValueOrDefault<decimal>();
                RiffleMeasuredWith = (MeasureWith)row["RiffleMeasuredWith"].ToValueOrDefault<short>();
                RiffleSubstrate = row["RiffleSubstrate"].ToValueOrDefault<short>();
                RoadSurface = row["RoadSurface"].ToValueOrDefault<short>();
                RoadCondition = row["RoadCondition"].ToValueOrDefault<short>();
                RoadWidth = row["RoadWidth"].ToValueOrDefault<decimal>();
                LocationOfLowPoint = row["LocationOfLowPoint"].ToValueOrDefault<short>();
                RunOffPath = row["RunOffPath"].ToValueOrDefault<short>();
                FillDepthUpStream = row["FillDepthUpStream"].ToValueOrDefault<decimal>();
                FillDepthDownStream = row["FillDepthDownStream"].ToValueOrDefault<decimal>();
                SlopeUpStream = row["SlopeUpStream"].ToValueOrDefault<short>();
                SlopeDownStream = row["SlopeDownStream"].ToValueOrDefault<short>();
                ApproachLengthLeft = row["ApproachLengthLeft"].ToValueOrDefault<decimal>();
                ApproachLengthRight = row["ApproachLengthRight"].ToValueOrDefault<decimal>();
                ApproachSlopeLeft = row["ApproachSlopeLeft"].ToValueOrDefault<short>();
                ApproachSlopeRight = row["ApproachSlopeRight"].ToValueOrDefault<short>();
                VegetationDitchLeft = row["VegetationDitchLeft"].ToValueOrDefault<short>();
                VegetationDitchRight = row["VegetationDitchRight"].ToValueOrDefault<short>();
                IsErosionPresent = row["IsErosionPresent"].ToValueOrDefault<bool>();
                IsErosionCorrectable = row["IsErosionCorrectable"].ToValueOrDefault<bool>();
                ErosionExtent = row["ErosionExtent"].ToValueOrDefault<short>();
                ErosionNotes = row["ErosionNotes"].ToValueOrDefault<string>();
                IsPrioritySite = row["IsPrioritySite"].ToValueOrDefault<bool>();
                PriorityReason = row["PriorityReason"].ToValueOrDefault<short>();
                PriorityComments = row["PriorityComments"].ToValueOrDefault<string>();
                FutureVisit = row["FutureVisit"].ToValueOrDefault<bool>();
                FutureComments = row["FutureComments"].ToValueOrDefault<string>();
                NonNativeInvasiveSpecies = row["NonNativeInvasiveSpecies"].ToValueOrDefault<bool>();
                SpeciesObserved = row["SpeciesObserved"].ToValueOrDefault<string>();
                IsHeadChanged = row["IsHeadChanged"].ToValueOrDefault<bool>();
                HeadChangeComments = row["HeadChangeComments"].ToValueOrDefault<string>();
                IsBackwatered = row["IsBackwatered"].ToValueOrDefault<bool>();
                BackwaterComments = row["BackwaterComments"].ToValueOrDefault<string>();
                IsOvertopping = row["IsOvertopping"].ToValueOrDefault<bool>();
                OvertoppingComments = row["OvertoppingComments"].ToValueOrDefault<string>();
                IsSubstrateEntireLength = row["IsSubstrateEntireLength"].ToValueOrDefault<bool>();
                // The calculated passability is read from the stored row. Nothing else in this
                // class sets it.
                CalculatedPassability = row["CalculatedPassability"].ToValueOrDefault<decimal>();
                DefinedPassability = row["DefinedPassability"].ToValueOrDefault<decimal>();
                PassabilityComments = row["PassabilityComments"].ToValueOrDefault<string>();
            }
            // This must stay after every assignment above. It runs after all the setters, so a
            // survey loaded from its row starts out marked unchanged.
            DataChanged = false;
        }

        /// <summary>
        /// Every setter goes through SetField with its own property name. A property added here
        /// needs its column read in ReadSurvey to be loaded.
        /// </summary>
        public int ID { get { return _ID; } set { SetField(ref _ID, value, nameof(ID)); } }
        public int CulvertID { get { return _CulvertID; } set { SetField(ref _CulvertID, value, nameof(CulvertID)); } }
        public string SiteID { get { return _SiteID; } set { SetField(ref _SiteID, value, nameof(SiteID)); } }
        public string Observers { get { return _Observers; } set { SetField(ref _Observers, value, nameof(Observers)); } }
        public DateTime SurveyDate { get { return _SurveyDate; } set { SetField(ref _SurveyDate, value, nameof(SurveyDate)); } }
        public string AdjacentLandowner { get { return _AdjacentLandowner; } set { SetField(ref _AdjacentLandowner, value, nameof(AdjacentLandowner)); } }
        public string LocationComments { get { return _LocationComments; } set { SetField(ref _LocationComments, value, nameof(LocationComments)); } }
        public short CrossingType { get { return _CrossingType; } set { SetField(ref _CrossingType, value, nameof(CrossingType)); } }
        public LookupValue OutletType { get { return _OutletType; } set { SetField(ref _OutletType, value, nameof(OutletType)); } }
        public short SubstrateInStructure { get { return _SubstrateInStructure; } set { SetField(ref _SubstrateInStructure, value, nameof(SubstrateInStructure)); } }
        public short GeneralCondition { get { return _GeneralCondition; } set { SetField(ref _GeneralCondition, value, nameof(GeneralCondition)); } }
        public short PluggedPercent { get { return _PluggedPercent; } set { SetField(ref _PluggedPercent, value, nameof(PluggedPercent)); } }
        public LocationPluggedCrushed PluggedLocation { get { return _PluggedLocation; } set { SetField(ref _PluggedLocation, value, nameof(PluggedLocation)); } }
        public short CrushedPercent { get { return _CrushedPercent; } set { SetField(ref _CrushedPercent, value, nameof(CrushedPercent)); } }
        public LocationPluggedCrushed CrushedLocation { get { return _CrushedLocation; } set { SetField(ref _CrushedLocation, value, nameof(CrushedLocation)); } }
        public bool IsRustedThrough { get { return _IsRustedThrough; } set { SetField(ref _IsRustedThrough, value, nameof(IsRustedThrough)); } }
        public short StructureInterior { get { return _StructureInterior; } set { SetField(ref _StructureInterior, value, nameof(StructureInterior)); } }
        public decimal StructureWaterDepthInlet { get { return _StructureWaterDepthInlet; } set { SetField(ref _StructureWaterDepthInlet, value, nameof(StructureWaterDepthInlet)); } }
        public decimal StructureWaterDepthOutlet { get { return _StructureWaterDepthOutlet; } set { SetField(ref _StructureWaterDepthOutlet, value, nameof(StructureWaterDepthOutlet)); } }
        public decimal StructureEmbeddedDepthInlet { get { return _StructureEmbeddedDepthInlet; } set { SetField(ref _StructureEmbeddedDepthInlet, value, nameof(StructureEmbeddedDepthInlet)); } }
        public decimal StructureEmbeddedDepthOutlet { get { return _StructureEmbeddedDepthOutlet; } set { SetField(ref _StructureEmbeddedDepthOutlet, value, nameof(StructureEmbeddedDepthOutlet)); } }
        public decimal StructureWaterVelocityInlet { get { return _StructureWaterVelocityInlet; } set { SetField(ref _StructureWaterVelocityInlet, value, nameof(StructureWaterVelocityInlet)); } }
        public decimal StructureWaterVelocityOutlet { get { return _StructureWaterVelocityOutlet; } set { SetField(ref _StructureWaterVelocityOutlet, value, nameof(StructureWaterVelocityOutlet)); } }
        public decimal StructureWaterVelocityMeasured { get { return _StructureWaterVelocityMeasured; } set { SetField(ref _StructureWaterVelocityMeasured, value, nameof(StructureWaterVelocityMeasured)); } }
        public MeasureWith StructureWaterVelocityMeasuredWith { get { return _StructureWaterVelocityMeasuredWith; } set { SetField(ref _StructureWaterVelocityMeasuredWith, value, nameof(StructureWaterVelocityMeasuredWith)); } }
        public bool IsPerched { get { return _IsPerched; } set { SetField(ref _IsPerched, value, nameof(IsPerched)); } }
        public decimal PerchHeight { get { return _PerchHeight; } set { SetField(ref _PerchHeight, value, nameof(PerchHeight)); } }
        public short StreamFlow { get { return _StreamFlow; } set { SetField(ref _StreamFlow, value, nameof(StreamFlow)); } }
        public bool IsScourPoolPresent { get { return _IsScourPoolPresent; } set { SetField(ref _IsScourPoolPresent, value, nameof(IsScourPoolPresent)); } }
        public decimal ScourPoolLength { get { return _ScourPoolLength; } set { SetField(ref _ScourPoolLength, value, nameof(ScourPoolLength)); } }
        public decimal ScourPoolWidth { get { return _ScourPoolWidth; } set { SetField(ref _ScourPoolWidth, value, nameof(ScourPoolWidth)); } }
        public decimal ScourPoolDepth { get { return _ScourPoolDepth; } set { SetField(ref _ScourPoolDepth, value, nameof(ScourPoolDepth)); } }
        public bool IsUpstreamPondPresent { get { return _IsUpstreamPondPresent; } set { SetField(ref _IsUpstreamPondPresent, value, nameof(IsUpstreamPondPresent)); } }
        public decimal UpstreamPondLength { get { return _UpstreamPondLength; } set { SetField(ref _UpstreamPondLength, value, nameof(UpstreamPondLength)); } }
        public decimal UpstreamPondWidth { get { return _UpstreamPondWidth; } set { SetField(ref _UpstreamPondWidth, value, nameof(UpstreamPondWidth)); } }
        public decimal RiffleWaterDepth { get { return _RiffleWaterDepth; } set { SetField(ref _RiffleWaterDepth, value, nameof(RiffleWaterDepth)); } }
        public decimal RiffleBankFullWidth { get { return _RiffleBankFullWidth; } set { SetField(ref _RiffleBankFullWidth, value, nameof(RiffleBankFullWidth)); } }
        public decimal RiffleWettedWidth { get { return _RiffleWettedWidth; } set { SetField(ref _RiffleWettedWidth, value, nameof(RiffleWettedWidth)); } }
        public decimal RiffleWaterVelocity { get { return _RiffleWaterVelocity; } set { SetField(ref _RiffleWaterVelocity, value, nameof(RiffleWaterVelocity)); } }
        public MeasureWith RiffleMeasuredWith { get { return _RiffleMeasuredWith; } set { SetField(ref _RiffleMeasuredWith, value, nameof(RiffleMeasuredWith)); } }
        public short RiffleSubstrate { get { return _RiffleSubstrate; } set { SetField(ref _RiffleSubstrate, value, nameof(RiffleSubstrate)); } }
        public short RoadSurface { get { return _RoadSurface; } set { SetField(ref _RoadSurface, value, nameof(RoadSurface)); } }
        public short RoadCondition { get { return _RoadCondition; } set { SetField(ref _RoadCondition, value, nameof(RoadCondition)); } }
        public decimal RoadWidth { get { return _RoadWidth; } set { SetField(ref _RoadWidth, value, nameof(RoadWidth)); } }
        public short LocationOfLowPoint { get { return _LocationOfLowPoint; } set { SetField(ref _LocationOfLowPoint, value, nameof(LocationOfLowPoint)); } }
        public short RunOffPath { get { return _RunOffPath; } set { SetField(ref _RunOffPath, value, nameof(RunOffPath)); } }
        public decimal FillDepthUpStream { get { return _FillDepthUpStream; } set { SetField(ref _FillDepthUpStream, value, nameof(FillDepthUpStream)); } }
        public decimal FillDepthDownStream { get { return _FillDepthDownStream; } set { SetField(ref _FillDepthDownStream, value, nameof(FillDepthDownStream)); } }
        public short SlopeUpStream { get { return _SlopeUpStream; } set { SetField(ref _SlopeUpStream, value, nameof(SlopeUpStream)); } }
        public short SlopeDownStream { get { return _SlopeDownStream; } set { SetField(ref _SlopeDownStream, value, nameof(SlopeDownStream)); } }
        public decimal ApproachLengthLeft { get { return _ApproachLengthLeft; } set { SetField(ref _ApproachLengthLeft, value, nameof(ApproachLengthLeft)); } }
        public decimal ApproachLengthRight { get { return _ApproachLengthRight; } set { SetField(ref _ApproachLengthRight, value, nameof(ApproachLengthRight)); } }
        public short ApproachSlopeLeft { get { return _ApproachSlopeLeft; } set { SetField(ref _ApproachSlopeLeft, value, nameof(ApproachSlopeLeft)); } }
        public short ApproachSlopeRight { get { return _ApproachSlopeRight; } set { SetField(ref _ApproachSlopeRight, value, nameof(ApproachSlopeRight)); } }
        public short VegetationDitchLeft { get { return _VegetationDitchLeft; } set { SetField(ref _VegetationDitchLeft, value, nameof(VegetationDitchLeft)); } }
        public short VegetationDitchRight { get { return _VegetationDitchRight; } set { SetField(ref _VegetationDitchRight, value, nameof(VegetationDitchRight)); } }
        public bool IsErosionPresent { get { return _IsErosionPresent; } set { SetField(ref _IsErosionPresent, value, nameof(IsErosionPresent)); } }
        public bool IsErosionCorrectable { get { return _IsErosionCorrectable; } set { SetField(ref _IsErosionCorrectable, value, nameof(IsErosionCorrectable)); } }
        public short ErosionExtent { get { return _ErosionExtent; } set { SetField(ref _ErosionExtent, value, nameof(ErosionExtent)); } }
        public string ErosionNotes { get { return _ErosionNotes; } set { SetField(ref _ErosionNotes, value, nameof(ErosionNotes)); } }
        public bool IsPrioritySite { get { return _IsPrioritySite; } set { SetField(ref _IsPrioritySite, value, nameof(IsPrioritySite)); } }
        public short PriorityReason { get { return _PriorityReason; } set { SetField(ref _PriorityReason, value, nameof(PriorityReason)); } }
        public string PriorityComments { get { return _PriorityComments; } set { SetField(ref _PriorityComments, value, nameof(PriorityComments)); } }
        public bool FutureVisit { get { return _FutureVisit; } set { SetField(ref _FutureVisit, value, nameof(FutureVisit)); } }
        public string FutureComments { get { return _FutureComments; } set { SetField(ref _FutureComments, value, nameof(FutureComments)); } }
        public bool NonNativeInvasiveSpecies { get { return _NonNativeInvasiveSpecies; } set { SetField(ref _NonNativeInvasiveSpecies, value, nameof(NonNativeInvasiveSpecies)); } }
        public string SpeciesObserved { get { return _SpeciesObserved; } set { SetField(ref _SpeciesObserved, value, nameof(SpeciesObserved)); } }
        public bool IsHeadChanged { get { return _IsHeadChanged; } set { SetField(ref _IsHeadChanged, value, nameof(IsHeadChanged)); } }
        public string HeadChangeComments { get { return _HeadChangeComments; } set { SetField(ref _HeadChangeComments, value, nameof(HeadChangeComments)); } }
        public bool IsBackwatered { get { return _IsBackwatered; } set { SetField(ref _IsBackwatered, value, nameof(IsBackwatered)); } }
        public string BackwaterComments { get { return _BackwaterComments; } set { SetField(ref _BackwaterComments, value, nameof(BackwaterComments)); } }
        public bool IsOvertopping { get { return _IsOvertopping; } set { SetField(ref _IsOvertopping, value, nameof(IsOvertopping)); } }
        public string OvertoppingComments { get { return _OvertoppingComments; } set { SetField(ref _OvertoppingComments, value, nameof(OvertoppingComments)); } }
        public bool IsSubstrateEntireLength { get { return _IsSubstrateEntireLength; } set { SetField(ref _IsSubstrateEntireLength, value, nameof(IsSubstrateEntireLength)); } }
        public decimal CalculatedPassability { get { return _CalculatedPassability; } set { SetField(ref _CalculatedPassability, value, nameof(CalculatedPassability)); } }
        public decimal DefinedPassability { get { return _DefinedPassability; } set { SetField(ref _DefinedPassability, value, nameof(DefinedPassability)); } }
        public string PassabilityComments { get { return _PassabilityComments; } set { SetField(ref _PassabilityComments, value, nameof(PassabilityComments)); } }
        /// <summary>
        /// These are text forms of the decimal measures for binding. Setting one goes through the
        /// decimal property, so SetField runs for it, and the decimal stays the stored value.
        /// </summary>
        public string ApproachLengthLeftString { get { return MeasureToString(ApproachLengthLeft); } set { ApproachLengthLeft = MeasureFromString(value); } }
        public string ApproachLengthRightString { get { return MeasureToString(ApproachLengthRight); } set { ApproachLengthRight = MeasureFromString(value); } }
        public string FillDepthDownStreamString { get { return MeasureToString(FillDepthDownStream); } set { FillDepthDownStream = MeasureFromString(value); } }
        public string FillDepthUpStreamString { get { return MeasureToString(FillDepthUpStream); } set { FillDepthUpStream = MeasureFromString(value); } }
        public string PerchHeightString { get { return MeasureToString(PerchHeight); } set { PerchHeight = MeasureFromString(value); } }
        public string RiffleBankFullWidthString { get { return MeasureToString(RiffleBankFullWidth); } set { RiffleBankFullWidth = MeasureFromString(value); } }
        public string RiffleWaterDepthString { get { return MeasureToString(RiffleWaterDepth); } set { RiffleWaterDepth = MeasureFromString(value); } }
        public string RiffleWaterVelocityString { get { return MeasureToString(RiffleWaterVelocity); } set { RiffleWaterVelocity = MeasureFromString(value); } }
        public string RiffleWettedWidthString { get { return MeasureToString(RiffleWettedWidth); } set { RiffleWettedWidth = MeasureFromString(value); } }
        public string RoadWidthString { get { return MeasureToString(RoadWidth); } set { RoadWidth = MeasureFromString(value); } }
        public string ScourPoolDepthString { get { return MeasureToString(ScourPoolDepth); } set { ScourPoolDepth = MeasureFromString(value); } }
        public string ScourPoolLengthString { get { return MeasureToString(ScourPoolLength); } set { ScourPoolLength = MeasureFromString(value); } }
        public string ScourPoolWidthString { get { return MeasureToString(ScourPoolWidth); } set { ScourPoolWidth = MeasureFromString(value); } }
        public string StructureEmbeddedDepthInletString { get { return MeasureToString(StructureEmbeddedDepthInlet); } set { StructureEmbeddedDepthInlet = MeasureFromString(value); } }
        public string StructureEmbeddedDepthOutletString { get { return MeasureToString(StructureEmbeddedDepthOutlet); } set { StructureEmbeddedDepthOutlet = MeasureFromString(value); } }
        public string StructureWaterDepthInletString { get { return MeasureToString(StructureWaterDepthInlet); } set { StructureWaterDepthInlet = MeasureFromString(value); } }
        public string StructureWaterDepthOutletString { get { return MeasureToString(StructureWaterDepthOutlet); } set { StructureWaterDepthOutlet = MeasureFromString(value); } }
        public string StructureWaterVelocityInletString { get { return MeasureToString(StructureWaterVelocityInlet); } set { StructureWaterVelocityInlet = MeasureFromString(value); } }
        public string StructureWaterVelocityMeasuredString { get { return MeasureToString(StructureWaterVelocityMeasured); } set { StructureWaterVelocityMeasured = MeasureFromString(value); } }
        public string StructureWaterVelocityOutletString { get { return MeasureToString(StructureWaterVelocityOutlet); } set { StructureWaterVelocityOutlet = MeasureFromString(value); } }
        public string UpstreamPondLengthString { get { return MeasureToString(UpstreamPondLength); } set { UpstreamPondLength = MeasureFromString(value); } }
        public string UpstreamPondWidthString { get { return MeasureToString(UpstreamPondWidth); } set { UpstreamPondWidth = MeasureFromString(value); } }
        public string DefinedPassabilityString { get { return MeasureToString(DefinedPassability); } set { DefinedPassability = MeasureFromString(value); } }

        /// <summary>
        /// The percent is a short, so the decimal from MeasureFromString is cast. The cast drops
        /// any fraction, so 12.7 is stored as 12, and a value outside the short range throws
        /// OverflowException.
        /// </summary>
        public string PluggedPercentString { get { return MeasureToString(PluggedPercent); } set { PluggedPercent = (short)MeasureFromString(value); } }
        /// <summary>
        /// This is the same cast as for PluggedPercent: the fraction is dropped, and a value
        /// outside the short range throws OverflowException.
        /// </summary>
        public string CrushedPercentString { get { return MeasureToString(CrushedPercent); } set { CrushedPercent = (short)MeasureFromString(value); } }

        /// <summary>The spans of the structure, read by PopulateSpanList.</summary>
        public ObservableCollection<StreamCrossingSpan> SpanList { get; private set; } = new ObservableCollection<StreamCrossingSpan>();

        /// <summary>The eroding areas, read by PopulateErosionList.</summary>
        public ObservableCollection<StreamCrossingErosion> ErosionList { get; private set; } = new ObservableCollection<StreamCrossingErosion>();

        /// <summary>Reads the survey's spans again from the database.</summary>
        public void PopulateSpanList()
        {
            // This replaces the whole collection instead of filling the one already there. A
            // listener attached to the previous instance sees none of the new spans, and the
            // auto-property raises no change notice for SpanList.
            SpanList = DAL.OMDAL.StreamCrossingSpan.GetStreamCrossingSpanItems(ID);
        }

        /// <summary>Reads the survey's eroding areas again from the database.</summary>
        public void PopulateErosionList()
        {
            // This replaces the whole collection instead of filling the one already there. A
            // listener attached to the previous instance sees none of the new items, and the
            // auto-property raises no change notice for ErosionList.
            ErosionList = DAL.OMDAL.StreamCrossingErosion.GetStreamCrossingErosionItems(ID);
        }

        /// <summary>Stores the survey through the culvert data access layer.</summary>
        public void Save()
        {
            // The spans and eroding areas are not part of this call. They are saved one by one
            // through their own Save methods.
            DAL.OMDAL.StreamCrossingSurvey.Save(this);
            // This comes after the save, so a save that throws leaves DataChanged as it was.
            DataChanged = false;
        }

        /// <summary>
        /// The passability the survey's measurements give. It raises: its scoring (the weights and score
        /// tables of the measurements) is data that no file holds and no table the code reads can hold.
        /// </summary>
        public decimal GeneratePassability()
        {
            throw new NotSupportedException("StreamCrossingSurvey.GeneratePassability is lost: the passability scoring (the weights and score tables of the survey measurements) is in no file.");
        }
    }
}
