/*
 * Reads and writes stream-crossing survey records for a culvert. The two reads return the stored
 * procedure's DataTable unchanged, one with all surveys of a culvert and one with a single survey,
 * and leave mapping the rows and disposing the table to the caller. Save sends the fields of a
 * StreamCrossingSurvey to one procedure in a single call, as a flat list of alternating parameter
 * names and values.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using VELVATEC.Roadsoft.Culvert.OM.PCL;

namespace VELVATEC.Roadsoft.Culvert
{
	/// <summary>
	/// Unlike the erosion and span classes, this one builds no objects from the rows it reads.
	/// </summary>
	public class StreamCrossingSurveyDAL : DALBase, IStreamCrossingSurveyDAL
	{
		/// <summary>
		/// The provider goes to DALBase and is read back through ConnectionProvider on every call.
		/// </summary>
		public StreamCrossingSurveyDAL(IDBConnectionProvider connectionProvider)
			: base(connectionProvider)
		{
		}

		/// <summary>
		/// The table is returned without being disposed, so the caller owns it; a culvert with no
		/// surveys gives an empty table.
		/// </summary>
		public DataTable GetStreamCrossingSurveys(int culvertID)
		{
			return DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_SurveyList",
											   "@CulvertID", culvertID);
		}

		/// <summary>
		/// No row count is checked here, so a missing survey gives an empty table rather than an
		/// exception.
		/// </summary>
		public DataTable GetStreamCrossingSurvey(int culvertID, int surveyID)
		{
			// The culvert ID is sent with the survey ID, so a survey is found only under its own
			// culvert.
			return DALUtils.Procs.GetDataTable(ConnectionProvider, true, "CulvertStreamCrossing_SurveySelect",
											   "@CulvertID", culvertID, "@SurveyID", surveyID);
		}

		/// <summary>
		/// The argument list is read as name and value pairs, so each name must sit directly before
		/// its value, and a new field needs a pair of its own.
		/// </summary>
		public void Save(StreamCrossingSurvey streamCrossing)
		{
			// These names have no "@" prefix, unlike the erosion and span calls, and a new name
			// here should match the rest of this list. A name does not always spell its property
			// the same way: RiffleBankfullWidth takes RiffleBankFullWidth. Most values go in as
			// the property returns them. The one exception is OutletType, which is cast to
			// LookupValue so that only its ID is sent and not the object itself.
			DALUtils.Procs.ExecuteNonQuery(ConnectionProvider, true, "CulvertStreamCrossing_SurveyUpsert",
												  "ID", streamCrossing.ID,
												  "CulvertID", streamCrossing.CulvertID,
												  "SiteID", streamCrossing.SiteID,
												  "Observers", streamCrossing.Observers,
												  "SurveyDate", streamCrossing.SurveyDate,
												  "AdjacentLandowner", streamCrossing.AdjacentLandowner,
												  "LocationComments", streamCrossing.LocationComments,
												  "CrossingType", streamCrossing.CrossingType,
												  "OutletType", ((LookupValue)streamCrossing.OutletType).ID,
												  "SubstrateInStructure", streamCrossing.SubstrateInStructure,
												  "GeneralCondition", streamCrossing.GeneralCondition,
												  "PluggedPercent", streamCrossing.PluggedPercent,
												  "PluggedLocation", streamCrossing.PluggedLocation,
												  "CrushedPercent", streamCrossing.CrushedPercent,
												  "CrushedLocation", streamCrossing.CrushedLocation,
												  "IsRustedThrough", streamCrossing.IsRustedThrough,
												  "StructureInterior", streamCrossing.StructureInterior,
												  "StructureWaterDepthInlet", streamCrossing.StructureWaterDepthInlet,
												  "StructureWaterDepthOutlet", streamCrossing.StructureWaterDepthOutlet,
												  "StructureEmbeddedDepthInlet", streamCrossing.StructureEmbeddedDepthInlet,
												  "StructureEmbeddedDepthOutlet", streamCrossing.StructureEmbeddedDepthOutlet,
												  "StructureWaterVelocityInlet", streamCrossing.StructureWaterVelocityInlet,
												  "StructureWaterVelocityOutlet", streamCrossing.StructureWaterVelocityOutlet,
												  "StructureWaterVelocityMeasured", streamCrossing.StructureWaterVelocityMeasured,
												  "StructureWaterVelocityMeasuredWith", streamCrossing.StructureWaterVelocityMeasuredWith,
												  "IsPerched", streamCrossing.IsPerched,
												  "PerchHeight", streamCrossing.PerchHeight,
												  "StreamFlow", streamCrossing.StreamFlow,
												  "IsScourPoolPresent", streamCrossing.IsScourPoolPresent,
												  "ScourPoolLength", streamCrossing.ScourPoolLength,
												  "ScourPoolWidth", streamCrossing.ScourPoolWidth,
												  "ScourPoolDepth", streamCrossing.ScourPoolDepth,
												  "IsUpstreamPondPresent", streamCrossing.IsUpstreamPondPresent,
												  "UpstreamPondLength", streamCrossing.UpstreamPondLength,
												  "UpstreamPondWidth", streamCrossing.UpstreamPondWidth,
												  "RiffleWaterDepth", streamCrossing.RiffleWaterDepth,
												  "RiffleBankfullWidth", streamCrossing.RiffleBankFullWidth,
												  "RiffleWettedWidth", streamCrossing.RiffleWettedWidth,
												  "RiffleWaterVelocity", streamCrossing.RiffleWaterVelocity,
												  "RiffleMeasuredWith", streamCrossing.RiffleMeasuredWith,
												  "RiffleSubstrate", streamCrossing.RiffleSubstrate,
												  "RoadSurface", streamCrossing.RoadSurface,
												  "RoadCondition", streamCrossing.RoadCondition,
												  "RoadWidth", streamCrossing.RoadWidth,
												  "LocationOfLowPoint", streamCrossing.LocationOfLowPoint,
												  "RunOffPath", streamCrossing.RunOffPath,
												  "FillDepthUpStream", streamCrossing.FillDepthUpStream,
												  "FillDepthDownStream", streamCrossing.FillDepthDownStream,
												  "SlopeUpStream", streamCrossing.SlopeUpStream,
												  "SlopeDownStream", streamCrossing.SlopeDownStream,
												  "ApproachLengthLeft", streamCrossing.ApproachLengthLeft,
												  "ApproachLengthRight", streamCrossing.ApproachLengthRight,
												  "ApproachSlopeLeft", streamCrossing.ApproachSlopeLeft,
												  "ApproachSlopeRight", streamCrossing.ApproachSlopeRight,
												  "VegetationDitchLeft", streamCrossing.VegetationDitchLeft,
												  "VegetationDitchRight", streamCrossing.VegetationDitchRight,
												  "IsErosionPresent", streamCrossing.IsErosionPresent,
												  "IsErosionCorrectable", streamCrossing.IsErosionCorrectable,
												  "ErosionExtent", streamCrossing.ErosionExtent,
												  "ErosionNotes", streamCrossing.ErosionNotes,
												  "IsPrioritySite", streamCrossing.IsPrioritySite,
												  "PriorityReason", streamCrossing.PriorityReason,
												  "PriorityComments", streamCrossing.PriorityComments,
												  "FutureVisit", streamCrossing.FutureVisit,
												  "FutureComments", streamCrossing.FutureComments,
												  "NonNativeInvasiveSpecies", streamCrossing.NonNativeInvasiveSpecies,
												  "SpeciesObserved", streamCrossing.SpeciesObserved,
												  "IsHeadChanged", streamCrossing.IsHeadChanged,
												  "HeadChangeComments", streamCrossing.HeadChangeComments,
												  "IsBackwatered", streamCrossing.IsBackwatered,
												  "BackwaterComments", streamCrossing.BackwaterComments,
												  "IsOvertopping", streamCrossing.IsOvertopping,
												  "OvertoppingComments", streamCrossing.OvertoppingComments,
												  "IsSubstrateEntireLength", streamCrossing.IsSubstrateEntireLength,
												  "CalculatedPassability", streamCrossing.CalculatedPassability,
												  "DefinedPassability", streamCrossing.DefinedPassability,
												  "PassabilityComments", streamCrossing.PassabilityComments
												 );
		}
	}
}
