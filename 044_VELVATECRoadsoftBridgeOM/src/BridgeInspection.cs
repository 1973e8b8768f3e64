/*
 * Loads the inspection history of one bridge structure from a data table and exposes each
 * inspection as an editable object for a property grid. GetInspections asks the data layer for the
 * rows of one structure number and hands each row to the private constructor. The constructor
 * turns raw column values into lookup objects, comment strings, a date and a frequency, and falls
 * back to a fixed ID whenever a rated column is null or DBNull. After loading, callers change
 * values through property setters, which raise PropertyChanged only when the new value differs
 * from the stored one. Two inspections count as equal when their structure number and inspection
 * date match, and hashing, the == and != operators and ToString all use that same pair.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.ComponentModel;
using System.Drawing.Design;
using VELVATEC.Roadsoft.Shared;
using static VELVATEC.Roadsoft.Bridge.OM.DAL;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.DB.PCL;
using VisualHint.SmartPropertyGrid;
using static VELVATEC.Roadsoft.Bridge.OM.Lookups;

namespace VELVATEC.Roadsoft.Bridge.OM
{
	public class BridgeInspection : INotifyPropertyChanged, IEquatable<BridgeInspection>
	{
		#region Fields
		/// <summary>
		/// Assigned only in the constructor and exposed without a setter, so it stays fixed for the
		/// life of the object. Together with _InspectionDate it forms the identity used by Equals,
		/// GetHashCode and ToString.
		/// </summary>
		private int _StructureNumber;
		/// <summary>
		/// Rating fields hold lookup objects that were resolved by ID at load time, not the raw
		/// numbers from the row; a setter replaces the whole object.
		/// </summary>
		private RatingLookupValue _AbutmentsRating;
		/// <summary>
		/// Comment fields are filled with ToSafeString on the matching column and stored as read;
		/// only the notes text is trimmed at load.
		/// </summary>
		private string _AbutmentsRatingComments;
		/// <summary>
		/// Resolved through WaterwayAdequacyLookup, the same lookup used by _WaterAdequacyRating,
		/// rather than through the general RatingLookup.
		/// </summary>
		private WaterwayAdequacyLookupValue _ApproachAlignmentRating;
		private RatingLookupValue _ApproachPavementRating;
		private string _ApproachPavementRatingComments;
		private RatingLookupValue _ApproachShldrSWRating;
		private string _ApproachShldrSWRatingComments;
		/// <summary>
		/// Approach slopes, drainage, drainage culverts and utilities have a comment column only,
		/// so the constructor reads text for them and parses nothing.
		/// </summary>
		private string _ApproachSlopesComments; //No Approach Slopes Rating
		private RatingLookupValue _BearingsRating;
		private string _BearingsRatingComments;
		private ChannelRatingLookupValue _ChannelRating;
		private string _ChannelRatingComments;
		/// <summary>
		/// Filled by a direct enum cast of the column value instead of a lookup call, and exposed
		/// without a setter, so only loading sets it.
		/// </summary>
		private GoodFairPoorRating _CondBasedPerfMeasure;
		private CulvertRatingLookupValue _CulvertRating;
		private RatingLookupValue _DeckBottomSurfaceRating;
		/// <summary>
		/// Loaded from the DeckBottomSurfaceRatingComments column, so this field and its property
		/// are named differently from the column that fills them.
		/// </summary>
		private string _DeckBottomRatingComments;
		private RatingLookupValue _DeckRating;
		private string _DeckRatingComments;
		private string _DrainageComments;//No Drainage Rating
		private string _DrainageCulvertsComments;//No Drainage Culverts Rating
		private RatingLookupValue _ExpansionJointsRating;
		private string _ExpansionJointsRatingComments;
		/// <summary>
		/// The four guardrail fields share RailRatingLookup and fall back to ID 2 when their column
		/// is empty, unlike most ratings, which fall back to 10.
		/// </summary>
		private RailRatingLookupValue _GuardrailApproachRating;
		private RailRatingLookupValue _GuardrailEndRating;
		private RailRatingLookupValue _GuardrailRailingsRating;
		private RailRatingLookupValue _GuardrailTransitionsRating;
		private string _InspectorAgency;
		/// <summary>
		/// Half of the object's identity: changing it changes what Equals, GetHashCode, ToString
		/// and InspectionSummary return.
		/// </summary>
		private DateTime _InspectionDate;
		/// <summary>
		/// A byte, so it can hold values from 0 to 255 only.
		/// </summary>
		private byte _InspectionFrequency;
		private string _Notes;
		/// <summary>
		/// Falls back to ID 0 when its column is null or DBNull.
		/// </summary>
		private OpenPostedClosedLookupValue _OpenPostedClosed;
		private RatingLookupValue _OtherJointsRating;
		private string _OtherJointsRatingComments;
		/// <summary>
		/// At load an ID of 0 is replaced with 10 before the lookup, so this field never comes from
		/// PaintRatingLookup.GetByID(0) via the constructor.
		/// </summary>
		private PaintRatingLookupValue _PaintRating;
		private string _PaintRatingComments;
		/// <summary>
		/// Falls back to ID 1 when its column is null or DBNull.
		/// </summary>
		private NavPierProtLookupValue _PierProtection;
		private RatingLookupValue _PiersRating;
		private string _PiersRatingComments;
		private RatingLookupValue _RailingsRating;
		private string _RailingsRatingComments;
		private RatingLookupValue _ScourRating;
		private string _ScourRatingComments;
		private SectionLossRatingLookupValue _SectionLossRating;
		private string _SectionLossRatingComments;
		private RatingLookupValue _SidewalkCurbRating;
		private string _SidewalkCurbRatingComments;
		/// <summary>
		/// Resolved through ChannelRatingLookup, the same lookup as _ChannelRating.
		/// </summary>
		private ChannelRatingLookupValue _SlopeProtectionRating;
		private string _SlopeProtectionRatingComments;
		private RatingLookupValue _StringerRating;
		private string _StringerRatingComments;
		/// <summary>
		/// Besides backing its own property, this object's Description is read by
		/// InspectionSummary.
		/// </summary>
		private RatingLookupValue _StructureCondition;
		private RatingLookupValue _SubstructureRating;
		private RatingLookupValue _SuperstructureRating;
		private RatingLookupValue _SurfaceRating;
		private string _SurfaceRatingComments;
		private string _UtilitiesComments; //No Utility ratings
		private WaterwayAdequacyLookupValue _WaterAdequacyRating;
		#endregion

		#region String Resolution
		/// <summary>
		/// The as cast turns null and any object that is not a BridgeInspection into null, which
		/// the typed overload then reports as not equal.
		/// </summary>
		public override bool Equals(object obj)
		{
			return Equals(obj as BridgeInspection);
		}
		#endregion

		#region Events
		/// <summary>
		/// The field: target places NonSerialized on the compiler-generated delegate field behind
		/// the event, so subscribed handlers are left out when an instance goes through binary
		/// serialization.
		/// </summary>
		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Every setter calls this after storing the new value, passing the property name as a
		/// string literal; renaming a property without changing that literal leaves listeners
		/// waiting for a name that is never raised.
		/// </summary>
		protected virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate into a local before the null check means a handler removed on
			// another thread between the check and the call cannot cause a NullReferenceException.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Shared
		/// <summary>
		/// Gets the inspection records for a specific
		/// bridge.
		/// </summary>
		/// <param name="structureNumber">Structure number to retrieve inspections for.</param>
		/// <returns>Bridge Inspections.</returns>
		public static List<BridgeInspection> GetInspections(int structureNumber)
		{
			// The returned table must contain every column the constructor reads by name; the
			// DataRow string indexer throws ArgumentException for a missing column, which aborts
			// the whole call.
			DataTable table = DAL.OMDAL.BridgeInspection.GetBridgeInspectionData(structureNumber);
			List<BridgeInspection> list = new List<BridgeInspection>();
			// One object per row, in the table's row order; a structure with no rows yields an
			// empty list rather than null.
			foreach (DataRow dr in table.Rows)
			{
				// The constructor copies values out of the row and keeps no reference to it, so
				// later edits to an object do not reach the table.
				list.Add(new BridgeInspection(dr));
			}
			return list;
		}
		#endregion

		#region Constructors
		/// <summary>
		/// Private and the only constructor, so instances come only from GetInspections. Each rated
		/// column follows one pattern: set i to a fallback ID, parse the column text when the value
		/// is neither null nor DBNull, then pass i to the matching lookup's GetByID.
		/// </summary>
		private BridgeInspection(DataRow row)
		{
			this._StructureNumber = ObjectExtensions.ToValueOrDefault<Int32>(row["StructureNumber"]);
			int i = 10;//Default value in case if there is no data in the field.
			object lc_temp = null;

			lc_temp = row["AbutmentsRating"];
			// When the text is not a valid integer, int.TryParse still writes 0 into i, so a
			// non-numeric value reaches the lookup as ID 0 while a null or DBNull value keeps the
			// fallback. For example "7" gives 7, DBNull gives 10, and "N" gives 0.
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// Whatever GetByID returns for that ID is stored as is, with no check here.
			this._AbutmentsRating = Lookups.RatingLookup.GetByID(i);
			this._AbutmentsRatingComments = ObjectExtensions.ToSafeString(row["AbutmentsRatingComments"]);

			// i must be reset before every column; without the reset, a value parsed for the
			// previous column would become this column's fallback when this one is empty.
			i = 10;
			lc_temp = row["ApproachAlignmentRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ApproachAlignmentRating = Lookups.WaterwayAdequacyLookup.GetByID(i);

			i = 10;
			lc_temp = row["ApproachPavementRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ApproachPavementRating = Lookups.RatingLookup.GetByID(i);
			this._ApproachPavementRatingComments = ObjectExtensions.ToSafeString(row["ApproachPavementRatingComments"]);

			i = 10;
			lc_temp = row["ApproachShldrSWRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ApproachShldrSWRating = Lookups.RatingLookup.GetByID(i);
			this._ApproachShldrSWRatingComments = ObjectExtensions.ToSafeString(row["ApproachShldrSWRatingComments"]);

			// No rating column exists for approach slopes, so only the comment text is read.
			this._ApproachSlopesComments = ObjectExtensions.ToSafeString(row["ApproachSlopesComments"]);

			i = 10;
			lc_temp = row["BearingsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._BearingsRating = Lookups.RatingLookup.GetByID(i);
			this._BearingsRatingComments = ObjectExtensions.ToSafeString(row["BearingsRatingComments"]);

			i = 10;
			lc_temp = row["ChannelRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ChannelRating = Lookups.ChannelRatingLookup.GetByID(i);
			this._ChannelRatingComments = ObjectExtensions.ToSafeString(row["ChannelRatingComments"]);

			// This column falls back to 0 rather than 10 and becomes an enum by casting instead of
			// by lookup.
			i = 00;
			lc_temp = row["CondBasedPerfMeasure"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// The int is narrowed to a byte before the enum cast; in an unchecked context only the
			// low eight bits survive, so 300 would become 44. The cast accepts any byte value,
			// whether or not the enum declares a member for it.
			this._CondBasedPerfMeasure = (GoodFairPoorRating)(Byte)i;

			i = 10;
			lc_temp = row["CulvertRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// No comment column is read for the culvert rating.
			this._CulvertRating = Lookups.CulvertRatingLookup.GetByID(i);

			i = 10;
			lc_temp = row["DeckBottomSurfaceRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._DeckBottomSurfaceRating = Lookups.RatingLookup.GetByID(i);
			// The column name contains Surface while the field name does not; a rename on either
			// side has to keep this mapping in step.
			this._DeckBottomRatingComments = ObjectExtensions.ToSafeString(row["DeckBottomSurfaceRatingComments"]);

			i = 10;
			lc_temp = row["DeckRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._DeckRating = Lookups.RatingLookup.GetByID(i);
			this._DeckRatingComments = ObjectExtensions.ToSafeString(row["DeckRatingComments"]);

			this._DrainageComments = ObjectExtensions.ToSafeString(row["DrainageComments"]);
			this._DrainageCulvertsComments = ObjectExtensions.ToSafeString(row["DrainageCulvertsComments"]);

			i = 10;
			lc_temp = row["ExpansionJointsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ExpansionJointsRating = Lookups.RatingLookup.GetByID(i);
			this._ExpansionJointsRatingComments = ObjectExtensions.ToSafeString(row["ExpansionJointsRatingComments"]);

			// Guardrail columns fall back to ID 2 instead of 10; the same reset and parse pattern
			// follows for each of the four.
			i = 02;
			lc_temp = row["GuardrailApproachRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._GuardrailApproachRating = Lookups.RailRatingLookup.GetByID(i);

			i = 02;
			lc_temp = row["GuardrailEndRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._GuardrailEndRating = Lookups.RailRatingLookup.GetByID(i);

			i = 02;
			lc_temp = row["GuardrailRailingsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._GuardrailRailingsRating = Lookups.RailRatingLookup.GetByID(i);

			i = 02;
			lc_temp = row["GuardrailTransitionsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._GuardrailTransitionsRating = Lookups.RailRatingLookup.GetByID(i);

			this._InspectorAgency = ObjectExtensions.ToSafeString(row["InspectorAgency"]);

			// The inspection date uses DateTime parsing instead of the integer pattern.
			lc_temp = row["InspectionDate"];
			DateTime date = new DateTime(1900, 1, 1);
			// DateTime.TryParse reads the text with the current culture, and on text it cannot
			// read it sets date to DateTime.MinValue, so the fixed fallback above applies only
			// when the column is null or DBNull.
			if (lc_temp != null && lc_temp != DBNull.Value) { DateTime.TryParse(lc_temp.ToSafeString(), out date); }
			this._InspectionDate = date;

			// Frequency and structure number go through ToValueOrDefault rather than the parse
			// pattern used for ratings.
			this._InspectionFrequency = ObjectExtensions.ToValueOrDefault<Byte>(row["InspectionFrequency"]);
			// The only text column trimmed at load; the comment strings keep any leading or
			// trailing whitespace.
			this._Notes = ObjectExtensions.ToSafeString(row["Notes"]).Trim();

			i = 10;
			lc_temp = row["OtherJointsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._OtherJointsRating = Lookups.RatingLookup.GetByID(i);
			this._OtherJointsRatingComments = ObjectExtensions.ToSafeString(row["OtherJointsRatingComments"]);

			i = 10;
			lc_temp = row["PaintRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// A stored 0 and an unparsable value both end up as 10 here: "0" gives 10, "X" parses
			// to 0 and then becomes 10, and "4" stays 4.
			if (i == 00) { i = 10; }
			this._PaintRating = Lookups.PaintRatingLookup.GetByID(i);
			this._PaintRatingComments = ObjectExtensions.ToSafeString(row["PaintRatingComments"]);

			i = 10;
			lc_temp = row["PiersRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._PiersRating = Lookups.RatingLookup.GetByID(i);
			this._PiersRatingComments = ObjectExtensions.ToSafeString(row["PiersRatingComments"]);

			i = 10;
			lc_temp = row["RailingsRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._RailingsRating = Lookups.RatingLookup.GetByID(i);
			this._RailingsRatingComments = ObjectExtensions.ToSafeString(row["RailingsRatingComments"]);

			i = 10;
			lc_temp = row["ScourRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._ScourRating = Lookups.RatingLookup.GetByID(i);
			this._ScourRatingComments = ObjectExtensions.ToSafeString(row["ScourRatingComments"]);

			i = 10;
			lc_temp = row["SectionLossRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._SectionLossRating = Lookups.SectionLossRatingLookup.GetByID(i);
			this._SectionLossRatingComments = ObjectExtensions.ToSafeString(row["SectionLossRatingComments"]);

			i = 10;
			lc_temp = row["SidewalkCurbRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._SidewalkCurbRating = Lookups.RatingLookup.GetByID(i);
			this._SidewalkCurbRatingComments = ObjectExtensions.ToSafeString(row["SidewalkCurbRatingComments"]);

			i = 10;
			lc_temp = row["SlopeProtectionRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// Slope protection goes through ChannelRatingLookup, the same lookup as the channel
			// rating, with the usual fallback of 10.
			this._SlopeProtectionRating = Lookups.ChannelRatingLookup.GetByID(i);
			this._SlopeProtectionRatingComments = ObjectExtensions.ToSafeString(row["SlopeProtectionRatingComments"]);

			i = 10;
			lc_temp = row["StringerRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._StringerRating = Lookups.RatingLookup.GetByID(i);
			this._StringerRatingComments = ObjectExtensions.ToSafeString(row["StringerRatingComments"]);

			i = 10;
			lc_temp = row["StructureCondition"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// Loaded with fallback 10 like the element ratings, and the object InspectionSummary
			// reads its Description from.
			this._StructureCondition = Lookups.RatingLookup.GetByID(i);

			i = 10;
			lc_temp = row["SurfaceRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._SurfaceRating = Lookups.RatingLookup.GetByID(i);
			this._SurfaceRatingComments = ObjectExtensions.ToSafeString(row["SurfaceRatingComments"]);

			this._UtilitiesComments = ObjectExtensions.ToSafeString(row["UtilitiesComments"]);

			i = 10;
			lc_temp = row["WaterAdequacyRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			// The second rating resolved through WaterwayAdequacyLookup, after the approach
			// alignment rating.
			this._WaterAdequacyRating = Lookups.WaterwayAdequacyLookup.GetByID(i);

			i = 10;
			lc_temp = row["SuperstructureRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._SuperstructureRating = Lookups.RatingLookup.GetByID(i);

			i = 10;
			lc_temp = row["SubstructureRating"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._SubstructureRating = Lookups.RatingLookup.GetByID(i);

			// Falls back to ID 0, the same fallback as the performance measure.
			i = 00;
			lc_temp = row["OpenPostedClosed"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._OpenPostedClosed = Lookups.OpenPostedClosedLookup.GetByID(i);

			// Falls back to ID 1 and is resolved through NavPierProtectionLookup, called without
			// the Lookups prefix that the other lookups use.
			i = 01;
			lc_temp = row["PierProtection"];
			if (lc_temp != null && lc_temp != DBNull.Value) { int.TryParse(lc_temp.ToSafeString(), out i); }
			this._PierProtection = NavPierProtectionLookup.GetByID(i);
		}
		#endregion

		#region Public
		#region Substructure Properties
		/// <summary>
		/// Each settable property below has the same shape: the getter returns the backing field
		/// and the setter stores the value and raises PropertyChanged only when != reports a
		/// difference, so assigning the current value notifies no one. Category, DisplayName and
		/// Description set the group, label and help text shown in the property grid.
		/// </summary>
		[Category("Substructure Inspection"),
		 DisplayName("Abutments Rating"),
		 Description("Rating for the Abutments.")
		]
		public RatingLookupValue AbutmentsRating
		{
			get { return this._AbutmentsRating; }
			// For lookup-valued properties, != is whatever the lookup type defines, so whether two
			// distinct objects with the same ID count as a change depends on that type.
			set { if (this._AbutmentsRating != value) { this._AbutmentsRating = value; this.OnPropertyChanged("AbutmentsRating"); } }
		}

		/// <summary>
		/// PropertyFeel and PropertyLook from SmartPropertyGrid give the comment properties a
		/// multiline editor and display in the grid.
		/// </summary>
		[Category("Substructure Inspection"),
		DisplayName("Abutments Rating Comments"),
		Description("Notes for the Abutments rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string AbutmentsRatingComments
		{
			get { return this._AbutmentsRatingComments; }
			// String != compares ordinally and is case-sensitive, so a change of case alone counts
			// as a change and raises PropertyChanged.
			set { if (this._AbutmentsRatingComments != value) { this._AbutmentsRatingComments = value; this.OnPropertyChanged("AbutmentsRatingComments"); } }
		}

		/// <summary>
		/// Listed under Misc Inspection and typed as the waterway-adequacy lookup value, matching
		/// how the constructor loads it.
		/// </summary>
		[Category("Misc Inspection"),
		DisplayName("Approach Alignment Rating"),
		Description("Rating for the approach alignment.")
		]
		public WaterwayAdequacyLookupValue ApproachAlignmentRating
		{
			get { return this._ApproachAlignmentRating; }
			set { if (this._ApproachAlignmentRating != value) { this._ApproachAlignmentRating = value; this.OnPropertyChanged("ApproachAlignmentRating"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Approach Pavement Rating"),
		Description("Rating for the Approach Pavement.")
		]
		public RatingLookupValue ApproachPavementRating
		{
			get { return this._ApproachPavementRating; }
			set { if (this._ApproachPavementRating != value) { this._ApproachPavementRating = value; this.OnPropertyChanged("ApproachPavementRating"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Approach Pavement Rating Comments"),
		Description("Notes for the Approach Pavement rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ApproachPavementRatingComments
		{
			get { return this._ApproachPavementRatingComments; }
			set { if (this._ApproachPavementRatingComments != value) { this._ApproachPavementRatingComments = value; this.OnPropertyChanged("ApproachPavementRatingComments"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Approach Shldr/SW Rating"),
		Description("Rating for the Approach Shoulders/Sidewalks.")
		]
		public RatingLookupValue ApproachShldrSWRating
		{
			get { return this._ApproachShldrSWRating; }
			set { if (this._ApproachShldrSWRating != value) { this._ApproachShldrSWRating = value; this.OnPropertyChanged("ApproachShldrSWRating"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Approach Shldr/SW Rating Comments"),
		Description("Notes for the Approach Shoulders/Sidewalks rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ApproachShldrSWRatingComments
		{
			get { return this._ApproachShldrSWRatingComments; }
			set { if (this._ApproachShldrSWRatingComments != value) { this._ApproachShldrSWRatingComments = value; this.OnPropertyChanged("ApproachShldrSWRatingComments"); } }
		}

		/// <summary>
		/// Comment-only property: there is no matching rating property for approach slopes.
		/// </summary>
		[Category("Approach Inspection"),
		DisplayName("Approach Slopes Comments"),
		Description("Notes for the Approach Slopes."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ApproachSlopesComments
		{
			get { return this._ApproachSlopesComments; }
			set { if (this._ApproachSlopesComments != value) { this._ApproachSlopesComments = value; this.OnPropertyChanged("ApproachSlopesComments"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Bearings Rating"),
		Description("Rating for the Bearings.")
		]
		public RatingLookupValue BearingsRating
		{
			get { return this._BearingsRating; }
			set { if (this._BearingsRating != value) { this._BearingsRating = value; this.OnPropertyChanged("BearingsRating"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Bearings Rating Comments"),
		Description("Notes for the Bearings rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string BearingsRatingComments
		{
			get { return this._BearingsRatingComments; }
			set { if (this._BearingsRatingComments != value) { this._BearingsRatingComments = value; this.OnPropertyChanged("BearingsRatingComments"); } }
		}

		[Category("Culvert Inspection"),
		DisplayName("Channel Rating"),
		Description("Rating for the channel.")
		]
		public ChannelRatingLookupValue ChannelRating
		{
			get { return this._ChannelRating; }
			set { if (this._ChannelRating != value) { this._ChannelRating = value; this.OnPropertyChanged("ChannelRating"); } }
		}

		[Category("Culvert Inspection"),
		DisplayName("Channel Rating Comments"),
		Description("Notes for the channel rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ChannelRatingComments
		{
			get { return this._ChannelRatingComments; }
			set { if (this._ChannelRatingComments != value) { this._ChannelRatingComments = value; this.OnPropertyChanged("ChannelRatingComments"); } }
		}

		/// <summary>
		/// No setter, so the value comes only from the row and no PropertyChanged is ever raised
		/// for it.
		/// </summary>
		[Category("General"),
	    DisplayName("Cond-based Performance Measure"),
	    Description("Good/Fair/Poor Rating of the structure.")
	    ]
		public GoodFairPoorRating CondBasedPerfMeasure
		{
			get { return this._CondBasedPerfMeasure; }
		}

		[Category("Culvert Inspection"),
		DisplayName("Culvert Rating"),
		Description("Rating for the culvert.")
		]
		public CulvertRatingLookupValue CulvertRating
		{
			get { return this._CulvertRating; }
			set { if (this._CulvertRating != value) { this._CulvertRating = value; this.OnPropertyChanged("CulvertRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Deck Bottom Surface Rating"),
		Description("Rating for the Deck Bottom Surface.")
		]
		public RatingLookupValue DeckBottomSurfaceRating
		{
			get { return this._DeckBottomSurfaceRating; }
			set { if (this._DeckBottomSurfaceRating != value) { this._DeckBottomSurfaceRating = value; this.OnPropertyChanged("DeckBottomSurfaceRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Deck Bottom Rating Comments"),
		Description("Notes for the Deck Bottom rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string DeckBottomRatingComments
		{
			get { return this._DeckBottomRatingComments; }
			set { if (this._DeckBottomRatingComments != value) { this._DeckBottomRatingComments = value; this.OnPropertyChanged("DeckBottomRatingComments"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Deck Rating"),
		Description("Rating for the deck.")
		]
		public RatingLookupValue DeckRating
		{
			get { return this._DeckRating; }
			set { if (this._DeckRating != value) { this._DeckRating = value; this.OnPropertyChanged("DeckRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Deck Rating Comments"),
		Description("Notes for the Deck rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string DeckRatingComments
		{
			get { return this._DeckRatingComments; }
			set { if (this._DeckRatingComments != value) { this._DeckRatingComments = value; this.OnPropertyChanged("DeckRatingComments"); } }
		}

		/// <summary>
		/// Comment-only property; the constructor reads no drainage rating.
		/// </summary>
		[Category("Deck Inspection"),
		DisplayName("Drainage Comments"),
		Description("Notes for Drainage."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string DrainageComments
		{
			get { return this._DrainageComments; }
			set { if (this._DrainageComments != value) { this._DrainageComments = value; this.OnPropertyChanged("DrainageComments"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Drainage Culvert Comments"),
		Description("Notes for the Drainage Culvert."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string DrainageCulvertsComments
		{
			get { return this._DrainageCulvertsComments; }
			set { if (this._DrainageCulvertsComments != value) { this._DrainageCulvertsComments = value; this.OnPropertyChanged("DrainageCulvertsComments"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Expansion Joints Rating"),
		Description("Rating for the Expansion Joints.")
		]
		public RatingLookupValue ExpansionJointsRating
		{
			get { return this._ExpansionJointsRating; }
			set { if (this._ExpansionJointsRating != value) { this._ExpansionJointsRating = value; this.OnPropertyChanged("ExpansionJointsRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Expansion Joints Rating Comments"),
		Description("Notes for the Expansion Joints rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ExpansionJointsRatingComments
		{
			get { return this._ExpansionJointsRatingComments; }
			set { if (this._ExpansionJointsRatingComments != value) { this._ExpansionJointsRatingComments = value; this.OnPropertyChanged("ExpansionJointsRatingComments"); } }
		}

		/// <summary>
		/// The four guardrail properties share RailRatingLookupValue and the Misc Inspection group.
		/// </summary>
		[Category("Misc Inspection"),
		DisplayName("Guardrail Approach Rating"),
		Description("Rating for the guardrail approach.")
		]
		public RailRatingLookupValue GuardrailApproachRating
		{
			get { return this._GuardrailApproachRating; }
			set { if (this._GuardrailApproachRating != value) { this._GuardrailApproachRating = value; this.OnPropertyChanged("GuardrailApproachRating"); } }
		}

		[Category("Misc Inspection"),
		DisplayName("Guardrail End Rating"),
		Description("Rating for the guardrail end.")
		]
		public RailRatingLookupValue GuardrailEndRating
		{
			get { return this._GuardrailEndRating; }
			set { if (this._GuardrailEndRating != value) { this._GuardrailEndRating = value; this.OnPropertyChanged("GuardrailEndRating"); } }
		}

		[Category("Misc Inspection"),
		DisplayName("Guardrail Railings Rating"),
		Description("Rating for the guardrail railings.")
		]
		public RailRatingLookupValue GuardrailRailingsRating
		{
			get { return this._GuardrailRailingsRating; }
			set { if (this._GuardrailRailingsRating != value) { this._GuardrailRailingsRating = value; this.OnPropertyChanged("GuardrailRailingsRating"); } }
		}

		[Category("Misc Inspection"),
		DisplayName("Guardrail Transitions Rating"),
		Description("Rating for the guardrail transitions.")
		]
		public RailRatingLookupValue GuardrailTransitionsRating
		{
			get { return this._GuardrailTransitionsRating; }
			set { if (this._GuardrailTransitionsRating != value) { this._GuardrailTransitionsRating = value; this.OnPropertyChanged("GuardrailTransitionsRating"); } }
		}

		[Category("General"),
		DisplayName("Inspector Agency"),
		Description("The agency that performed the inspection.")
		]
		public string InspectorAgency
		{
			get { return this._InspectorAgency; }
			set { if (this._InspectorAgency != value) { this._InspectorAgency = value; this.OnPropertyChanged("InspectorAgency"); } }
		}

		/// <summary>
		/// Setting a new date changes the results of Equals, GetHashCode and ToString; a dictionary
		/// or hash set that already holds the instance looks for it under the new hash afterwards.
		/// </summary>
		[Category("General"),
		DisplayName("Inspection Date"),
		Description("Date of the inspection.")
		]
		public DateTime InspectionDate
		{
			get { return this._InspectionDate; }
			// DateTime != compares ticks, so a change in time of day alone raises PropertyChanged.
			set { if (this._InspectionDate != value) { this._InspectionDate = value; this.OnPropertyChanged("InspectionDate"); } }
		}

		[Category("General"),
		DisplayName("Inspector Frequency"),
		Description("How often (in months) an inspection is performed.")
		]
		public byte InspectionFrequency
		{
			get { return this._InspectionFrequency; }
			// The byte type limits assigned values to 0 through 255.
			set { if (this._InspectionFrequency != value) { this._InspectionFrequency = value; this.OnPropertyChanged("InspectionFrequency"); } }
		}

		/// <summary>
		/// Computed on every get from two other fields, so no PropertyChanged is raised for it; a
		/// listener showing this text has to react to the InspectionDate and StructureCondition
		/// notifications.
		/// </summary>
		[Browsable(false)]
		public string InspectionSummary
		{
			// This dereferences _StructureCondition, so it depends on Lookups.RatingLookup.GetByID
			// returning an object for the loaded ID. It is hidden from the grid and is used as a
			// one-line label, for example "5/1/2020: " followed by the condition description.
			get { return this._InspectionDate.ToShortDateString() + ": " + this._StructureCondition.Description; }
		}

		/// <summary>
		/// Besides the multiline feel and look used by the comment properties, Notes also registers
		/// an Editor attribute pairing TextBoxEditor with UITypeEditor.
		/// </summary>
		[Category("General"),
		DisplayName("Inspector Notes"),
		Description("Notes from the inspection."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook)),
        Editor(typeof(TextBoxEditor), typeof(UITypeEditor))
		]
		public string Notes
		{
			get { return this._Notes; }
			// A value set here is stored untrimmed; trimming happens only when loading from the
			// row.
			set { if (this._Notes != value) { this._Notes = value; this.OnPropertyChanged("Notes"); } }
		}

		/// <summary>
		/// Attribute order has no effect; DisplayName listed first here behaves the same as
		/// elsewhere.
		/// </summary>
		[DisplayName("Open, Posted, or Closed"),
		Category("General"),
		Description("The operational status of the bridge.")
		]
		public OpenPostedClosedLookupValue OpenPostedClosed
		{
			get { return this._OpenPostedClosed; }
			set { if (this._OpenPostedClosed != value) { this._OpenPostedClosed = value; this.OnPropertyChanged("OpenPostedClosed"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Other Joints Rating"),
		Description("Rating for the Other Joints.")
		]
		public RatingLookupValue OtherJointsRating
		{
			get { return this._OtherJointsRating; }
			set { if (this._OtherJointsRating != value) { this._OtherJointsRating = value; this.OnPropertyChanged("OtherJointsRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Other Joints Rating Comments"),
		Description("Notes for the Other Joints rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string OtherJointsRatingComments
		{
			get { return this._OtherJointsRatingComments; }
			set { if (this._OtherJointsRatingComments != value) { this._OtherJointsRatingComments = value; this.OnPropertyChanged("OtherJointsRatingComments"); } }
		}

		/// <summary>
		/// The 0-to-10 substitution happens only in the constructor; this setter stores whatever
		/// value it receives.
		/// </summary>
		[Category("Superstructure Inspection"),
		DisplayName("Paint Rating"),
		Description("Rating for the Paint.")
		]
		public PaintRatingLookupValue PaintRating
		{
			get { return this._PaintRating; }
			set { if (this._PaintRating != value) { this._PaintRating = value; this.OnPropertyChanged("PaintRating"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Paint Rating Comments"),
		Description("Notes for the Paint rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string PaintRatingComments
		{
			get { return this._PaintRatingComments; }
			set { if (this._PaintRatingComments != value) { this._PaintRatingComments = value; this.OnPropertyChanged("PaintRatingComments"); } }
		}

		/// <summary>
		/// Grouped under General rather than an inspection group.
		/// </summary>
		[Category("General"),
		DisplayName("Pier Protection"),
		Description("The presence and adequacy of pier or abutment protection features such as fenders, dolphins, etc.")
		]
		public NavPierProtLookupValue PierProtection
		{
			get { return this._PierProtection; }
			set { if (this._PierProtection != value) { this._PierProtection = value; this.OnPropertyChanged("PierProtection"); } }
		}

		[Category("Substructure Inspection"),
		DisplayName("Piers Rating"),
		Description("Rating for the Piers.")
		]
		public RatingLookupValue PiersRating
		{
			get { return this._PiersRating; }
			set { if (this._PiersRating != value) { this._PiersRating = value; this.OnPropertyChanged("PiersRating"); } }
		}

		[Category("Substructure Inspection"),
		DisplayName("Piers Rating Comments"),
		Description("Notes for the Piers rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string PiersRatingComments
		{
			get { return this._PiersRatingComments; }
			set { if (this._PiersRatingComments != value) { this._PiersRatingComments = value; this.OnPropertyChanged("PiersRatingComments"); } }
		}

		/// <summary>
		/// Deck railings use the general RatingLookupValue, separate from the four rail-rating
		/// guardrail properties.
		/// </summary>
		[Category("Deck Inspection"),
		DisplayName("Railings Rating"),
		Description("Rating for the deck railing.")
		]
		public RatingLookupValue RailingsRating
		{
			get { return this._RailingsRating; }
			set { if (this._RailingsRating != value) { this._RailingsRating = value; this.OnPropertyChanged("RailingsRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Railings Rating Comments"),
		Description("Notes for the railing rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string RailingsRatingComments
		{
			get { return this._RailingsRatingComments; }
			set { if (this._RailingsRatingComments != value) { this._RailingsRatingComments = value; this.OnPropertyChanged("RailingsRatingComments"); } }
		}

		[Category("Culvert Inspection"),
		DisplayName("Scour Rating"),
		Description("Rating for the culvert scour.")
		]
		public RatingLookupValue ScourRating
		{
			get { return this._ScourRating; }
			set { if (this._ScourRating != value) { this._ScourRating = value; this.OnPropertyChanged("ScourRating"); } }
		}

		[Category("Culvert Inspection"),
		DisplayName("Scour Rating Comments"),
		Description("Notes for the culvert scour rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string ScourRatingComments
		{
			get { return this._ScourRatingComments; }
			set { if (this._ScourRatingComments != value) { this._ScourRatingComments = value; this.OnPropertyChanged("ScourRatingComments"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Section Loss Rating"),
		Description("Rating for the Section Loss.")
		]
		public SectionLossRatingLookupValue SectionLossRating
		{
			get { return this._SectionLossRating; }
			set { if (this._SectionLossRating != value) { this._SectionLossRating = value; this.OnPropertyChanged("SectionLossRating"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Section Loss Rating Comments"),
		Description("Notes for the Section Loss rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string SectionLossRatingComments
		{
			get { return this._SectionLossRatingComments; }
			set { if (this._SectionLossRatingComments != value) { this._SectionLossRatingComments = value; this.OnPropertyChanged("SectionLossRatingComments"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Sidewalk/Curb Rating"),
		Description("Rating for the deck Sidewalk/Curb.")
		]
		public RatingLookupValue SidewalkCurbRating
		{
			get { return this._SidewalkCurbRating; }
			set { if (this._SidewalkCurbRating != value) { this._SidewalkCurbRating = value; this.OnPropertyChanged("SidewalkCurbRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Sidewalk/Curb Rating Comments"),
		Description("Notes for the Sidewal/kCurb rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string SidewalkCurbRatingComments
		{
			get { return this._SidewalkCurbRatingComments; }
			set { if (this._SidewalkCurbRatingComments != value) { this._SidewalkCurbRatingComments = value; this.OnPropertyChanged("SidewalkCurbRatingComments"); } }
		}

		[Category("Substructure Inspection"),
		DisplayName("Slope Protection Rating"),
		Description("Rating for the slope protection.")
		]
		public ChannelRatingLookupValue SlopeProtectionRating
		{
			get { return this._SlopeProtectionRating; }
			set { if (this._SlopeProtectionRating != value) { this._SlopeProtectionRating = value; this.OnPropertyChanged("SlopeProtectionRating"); } }
		}

		[Category("Substructure Inspection"),
		DisplayName("Slope Protection Rating Comments"),
		Description("Notes for the slope protection rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string SlopeProtectionRatingComments
		{
			get { return this._SlopeProtectionRatingComments; }
			set { if (this._SlopeProtectionRatingComments != value) { this._SlopeProtectionRatingComments = value; this.OnPropertyChanged("SlopeProtectionRatingComments"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Stringer Rating"),
		Description("Rating for the stringer.")
		]
		public RatingLookupValue StringerRating
		{
			get { return this._StringerRating; }
			set { if (this._StringerRating != value) { this._StringerRating = value; this.OnPropertyChanged("StringerRating"); } }
		}

		[Category("Superstructure Inspection"),
		DisplayName("Stringer Rating Comments"),
		Description("Notes for the stringer rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string StringerRatingComments
		{
			get { return this._StringerRatingComments; }
			set { if (this._StringerRatingComments != value) { this._StringerRatingComments = value; this.OnPropertyChanged("StringerRatingComments"); } }
		}

		/// <summary>
		/// The substructure and superstructure summary ratings sit under General with the structure
		/// condition, not in their element categories.
		/// </summary>
		[Category("General"),
		DisplayName("Substructure Rating"),
		Description("Rating of the substructure.")
		]
		public RatingLookupValue SubstructureRating
		{
			get { return this._SubstructureRating; }
			set { if (this._SubstructureRating != value) { this._SubstructureRating = value; this.OnPropertyChanged("SubstructureRating"); } }
		}

		[Category("General"),
		DisplayName("Superstructure Rating"),
		Description("Rating of the superstructure.")
		]
		public RatingLookupValue SuperstructureRating
		{
			get { return this._SuperstructureRating; }
			set { if (this._SuperstructureRating != value) { this._SuperstructureRating = value; this.OnPropertyChanged("SuperstructureRating"); } }
		}

		/// <summary>
		/// Changing this also changes the text InspectionSummary returns, though no notification
		/// names that property.
		/// </summary>
		[Category("General"),
		DisplayName("Structure Condition"),
		Description("Overall Condition of the structure.")
		]
		public RatingLookupValue StructureCondition
		{
			get { return this._StructureCondition; }
			set { if (this._StructureCondition != value) { this._StructureCondition = value; this.OnPropertyChanged("StructureCondition"); } }
		}

		/// <summary>
		/// Hidden from the grid by Browsable(false) and read-only, since it is half of the identity
		/// used for equality.
		/// </summary>
		[Category("General"),
		DisplayName("Structure #"),
		Description("The unique structure number for the bridge.")
         , Browsable(false)
		]
		public Int32 StructureNumber
		{
			get { return this._StructureNumber; }
		}

		[Category("Deck Inspection"),
		DisplayName("Surface Rating"),
		Description("Rating for the deck surface.")
		]
		public RatingLookupValue SurfaceRating
		{
			get { return this._SurfaceRating; }
			set { if (this._SurfaceRating != value) { this._SurfaceRating = value; this.OnPropertyChanged("SurfaceRating"); } }
		}

		[Category("Deck Inspection"),
		DisplayName("Surface Rating Comments"),
		Description("Notes for the surface rating."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string SurfaceRatingComments
		{
			get { return this._SurfaceRatingComments; }
			set { if (this._SurfaceRatingComments != value) { this._SurfaceRatingComments = value; this.OnPropertyChanged("SurfaceRatingComments"); } }
		}

		[Category("Approach Inspection"),
		DisplayName("Utilities Comments"),
		Description("Notes for the Utilities."),
		PropertyFeel("multilineedit"),
		PropertyLook(typeof(PropertyMultilineEditLook))
		]
		public string UtilitiesComments
		{
			get { return this._UtilitiesComments; }
			set { if (this._UtilitiesComments != value) { this._UtilitiesComments = value; this.OnPropertyChanged("UtilitiesComments"); } }
		}

		[Category("Misc Inspection"),
		DisplayName("Water Adequacy Rating"),
		Description("Rating for the waterway adequacy.")
		]
		public WaterwayAdequacyLookupValue WaterAdequacyRating
		{
			get { return this._WaterAdequacyRating; }
			set { if (this._WaterAdequacyRating != value) { this._WaterAdequacyRating = value; this.OnPropertyChanged("WaterAdequacyRating"); } }
		}
		#endregion
		#endregion

		#region Operators
	    /// <summary>
	    /// Only structure number and inspection date are compared, so two objects for the same
	    /// structure and the same date are equal even when every rating and comment differs.
	    /// </summary>
	    public bool Equals(BridgeInspection other)
	    {
            // other != null runs the overloaded != below, which null-checks through an object cast
            // before it calls Equals, so this check does not recurse. Date equality compares
            // ticks, so two inspections on the same day at different times are not equal.
            return (other != null && this._StructureNumber == other.StructureNumber && this._InspectionDate == other._InspectionDate);
	    }

        /// <summary>
        /// Casting to object makes the null test a reference check instead of a recursive call to
        /// this operator: null == null is true, null == x is false, and otherwise the typed Equals
        /// decides.
        /// </summary>
        public static bool operator ==(BridgeInspection lhs, BridgeInspection rhs)
        {
            if ((object)lhs == null)
                return (object)rhs == null;

            return lhs.Equals(rhs);
        }

        public static bool operator !=(BridgeInspection lhs, BridgeInspection rhs)
        {
            // Defined as the negation of ==, so the two operators always agree.
            return !(lhs == rhs);
        }

        public override Int32 GetHashCode()
	    {
            // XOR of the hashes of the same two fields Equals compares, so equal objects always
            // share a hash code; different inspections may collide, which hashed collections
            // tolerate.
            return this._StructureNumber.GetHashCode() ^ this._InspectionDate.GetHashCode();
	    }

	    public override String ToString()
	    {
            // Shows only the identity pair, with the date in the current culture's short format
            // and no time, so two inspections on the same day print alike even when Equals tells
            // them apart.
            return String.Format("BridgeInspection STRU: {0}, Date: {1}", _StructureNumber, _InspectionDate.ToShortDateString());
	    }
		#endregion
	}
}
