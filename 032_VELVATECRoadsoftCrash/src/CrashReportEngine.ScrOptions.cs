/*
 * Restores saved options for the crash reports into this engine's backing fields and binds those
 * options as rows in a property grid. It also defines the ranking option properties that these
 * rows edit. Each SetupReportOptions_* routine first fills in defaults (an empty PR, a default
 * radius, lookup lists), then overwrites fields from the saved parameter strings, and finally
 * appends rows. Those rows read and write the public properties through the grid. Where a "top N"
 * count pairs with a unit, the two setters work together so that a Percent unit never holds a
 * count above 100.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using VELVATEC.Roadsoft.Core.Reports;
using VELVATEC.Roadsoft.Shared.OM;
using VisualHint.SmartPropertyGrid;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash
{
	public partial class CrashReportEngine : ReportEngine
	{
		#region Intchg Rank

		#region IntchgRankTopNemp
		/// <summary>
		/// Count of items the interchange ranking keeps; the validator limits edits to 0–999, and
		/// the setter lowers anything above 100 to 100 while the unit is Percent.
		/// </summary>
		[PropertyLook(typeof(PropertyUnitLook))]
		[PropertyFeel("editunit")]
		[PropertyValidator(typeof(PropertyValidatorMinMax), new object[] { (Int16)0, (Int16)999 })]
		public Int16 IntchgRankTopN
		{
			[DebuggerStepThrough]
			get { return _IntchgRankTopN; }
			set 
			{
				if (_IntchgRankTopN != value)
				{
					// The clamp runs after the change test, so a current value of 100 with a new
					// value of 250 in Percent mode stores 100 and still raises the notification.
					if (value > 100 && _IntchgRankTopWhat == IntchgRankTopWhatUnit.Percent)
						value = 100;

					_IntchgRankTopN = value;
					OnPropertyChanged("IntchgRankTopN");
				}
			}
		}
		#endregion

		#region IntchgRankTopWhat
		/// <summary>
		/// Shown as the unit part of the IntchgRankTopN row. Switching to Percent re-caps the
		/// count, so 250 items becomes 100 percent.
		/// </summary>
		[ValueAddedToProperty("unit", "IntchgRankTopN")]
		public IntchgRankTopWhatUnit IntchgRankTopWhat
		{
			[DebuggerStepThrough]
			get { return _IntchgRankTopWhat; }
			set 
			{
				if (_IntchgRankTopWhat != value)
				{
					_IntchgRankTopWhat = value;
					// The unit is stored before this check, so the call to the IntchgRankTopN
					// setter sees Percent and raises its own notification ahead of this one.
					if (_IntchgRankTopN > 100 && _IntchgRankTopWhat == IntchgRankTopWhatUnit.Percent)
						IntchgRankTopN = 100;

					OnPropertyChanged("IntchgRankTopWhat");
				}
			}
		}
		#endregion

		/// <summary>
		/// Restores the date range, road and milepoints, then adds the road and milepoint-range
		/// rows plus a link row tagged FIND_PR_MP_RANGE.
		/// </summary>
		private void SetupReportOptions_OneLineListing(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

			// The grid row binds to UserPR, so an empty PR is created when none exists yet.
			if (_UserPR == null) _UserPR = new PR();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				// TryParse writes straight into the field. A non-empty string that does not parse
				// therefore leaves DateTime.MinValue there rather than the earlier value; the
				// decimal, integer and enum reads in this file behave the same way with their zero
				// or default values.
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserPR");
				if (!s.IsNullOrEmpty())
				{
					// The saved road is "number : name"; for example "1234 : Main St" gives
					// PR(1234, "Main St"). If the split gives any count other than two parts, or
					// the number fails to parse, _UserPR stays as it was.
					string[] arr = s.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length == 2)
					{
						int prNo = 0;
						if (Int32.TryParse(arr[0], out prNo))
							_UserPR = new PR(prNo, arr[1]);
					}
				}

				s = reportInfo.GetParameterValue("UserBmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserBmp);

				s = reportInfo.GetParameterValue("UserEmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserEmp);
			}
			#endregion

			propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
			propertyGrid.AppendProperty(rootEnum, 0, "Milepoint Range", this, "UserMPRange", string.Empty);

			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road/Milepoint Range...", string.Empty).Property.Tag = FIND_PR_MP_RANGE;
		}

		/// <summary>
		/// Intersection report setup: restores the road and intersection, then adds road,
		/// intersection, a link tagged FIND_PR_INT and a radius picker.
		/// </summary>
		private void SetupReportOptions_SCR_Int(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...
			// The radius list is filled before defaulting, so a zero radius takes the first listed
			// value; with an empty list the radius stays zero.
			PopulateIntersectionRadiusList();
			if (_IntersectionRadiusList.Count > 0 && _UserIntRadius == decimal.Zero) _UserIntRadius = _IntersectionRadiusList[0];
			if (_UserPR == null) _UserPR = new PR();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserPR");
				if (!s.IsNullOrEmpty())
				{
					string[] arr = s.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length == 2)
					{
						int prNo = 0;
						if (Int32.TryParse(arr[0], out prNo))
							_UserPR = new PR(prNo, arr[1]);
					}
				}

				s = reportInfo.GetParameterValue("UserIntersectionInfo");
				if (!s.IsNullOrEmpty())
				{
					// The saved intersection is "milepoint~name~id". For example "1.25~Main St~7"
					// sets UserIntMp to 1.25, UserIntName to "Main St" and _UserIntPtID to "7".
					// Only a split into exactly three parts is applied, and a bad milepoint skips
					// only the milepoint.
					string[] arr = s.Split(new[] { '~' }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length == 3)
					{
						decimal mp;
						if (decimal.TryParse(arr[0], out mp))
							UserIntMp = mp;

						UserIntName = arr[1];
						_UserIntPtID = arr[2];
					}
				}
			}
			#endregion

			propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
			propertyGrid.AppendProperty(rootEnum, 0, "Intersection", this, "UserIntersectionInfo", string.Empty);

			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find PR/Intersection...", string.Empty).Property.Tag = FIND_PR_INT;

			// The radii are boxed into an object array because PropertyValueDisplayedAsAttribute
			// takes the allowed values that way. The row then uses the "list" feel so it acts as a
			// drop-down of those values.
			var intRadii = new List<Object>(_IntersectionRadiusList.Select(i => (object)i)).ToArray();
			propertyGrid.AppendProperty(rootEnum, -1000, "Radius (feet)", this, "UserIntRadius", string.Empty
				, new Attribute[] { new PropertyValueDisplayedAsAttribute(false, intRadii) }
				).Property.Feel = propertyGrid.GetRegisteredFeel("list");
		}

		/// <summary>
		/// Milepoint report setup restores and shows the same options as the one-line listing:
		/// dates, road, begin and end milepoints, and a link tagged FIND_PR_MP_RANGE.
		/// </summary>
		private void SetupReportOptions_SCR_Mp(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

			if (_UserPR == null) _UserPR = new PR();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserPR");
				if (!s.IsNullOrEmpty())
				{
					string[] arr = s.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length == 2)
					{
						int prNo = 0;
						if (Int32.TryParse(arr[0], out prNo))
							_UserPR = new PR(prNo, arr[1]);
					}
				}

				s = reportInfo.GetParameterValue("UserBmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserBmp);

				s = reportInfo.GetParameterValue("UserEmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserEmp);
			}
			#endregion

			propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
			propertyGrid.AppendProperty(rootEnum, 0, "Milepoint Range", this, "UserMPRange", string.Empty);
			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road/Milepoint Range...", string.Empty).Property.Tag = FIND_PR_MP_RANGE;
		}

		/// <summary>
		/// Control-section milepoint setup restores the dates, control section and milepoints. It
		/// does not touch _UserPR.
		/// </summary>
		private void SetupReportOptions_SCR_MpCtlSec(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

			if (_UserPR == null) _UserPR = new PR();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserCtlSec");
				if (!s.IsNullOrEmpty()) Int32.TryParse(s, out _UserCtlSec);

				s = reportInfo.GetParameterValue("UserBmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserBmp);

				s = reportInfo.GetParameterValue("UserEmp");
				if (!s.IsNullOrEmpty())
					Decimal.TryParse(s, out _UserEmp);
			}
			#endregion

			// The control section row is read-only, so in this grid only the link row tagged
			// FIND_CTLSEC_MP_RANGE sits beside it for choosing a value.
			propertyGrid.AppendProperty(rootEnum, 0, "Control Section", this, "UserCtlSec", string.Empty).SetPropertyReadOnly();
			propertyGrid.AppendProperty(rootEnum, 0, "Milepoint Range", this, "UserMPRange", string.Empty);
			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Control Section/Milepoint Range...", string.Empty).Property.Tag = FIND_CTLSEC_MP_RANGE;
		}

		/// <summary>
		/// Network report setup only resolves the crash date range and appends no rows of its own.
		/// </summary>
		private void SetupReportOptions_SCR_Network(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

            // Saved dates are read after this call, so a stored range replaces whatever
            // PopulateMinMaxCrashDates set.
            PopulateMinMaxCrashDates();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);
			}
			#endregion
		}

		/// <summary>
		/// Control-section setup creates no defaults first; it restores the dates and control
		/// section and adds a read-only row with a link tagged FIND_CTLSEC.
		/// </summary>
		private void SetupReportOptions_SCR_CtlSec(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserCtlSec");
				if (!s.IsNullOrEmpty()) Int32.TryParse(s, out _UserCtlSec);
			}
			#endregion

			propertyGrid.AppendProperty(rootEnum, 0, "Control Section", this, "UserCtlSec", string.Empty).SetPropertyReadOnly();
			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Control Section...", string.Empty).Property.Tag = FIND_CTLSEC;
		}

		/// <summary>
		/// Road-only setup restores the dates and road, then adds the road row and a link tagged
		/// FIND_PR.
		/// </summary>
		private void SetupReportOptions_SCR_PR(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

			if (_UserPR == null) _UserPR = new PR();
			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserPR");
				if (!s.IsNullOrEmpty())
				{
					string[] arr = s.Split(new string[] { " : " }, StringSplitOptions.RemoveEmptyEntries);
					if (arr.Length == 2)
					{
						int prNo = 0;
						if (Int32.TryParse(arr[0], out prNo))
							_UserPR = new PR(prNo, arr[1]);
					}
				}
			}
			#endregion

			propertyGrid.AppendProperty(rootEnum, 0, "Road Name (PR)", this, "UserPR", string.Empty);
			propertyGrid.AppendHyperLinkProperty(rootEnum, 0, "Find Road...", string.Empty).Property.Tag = FIND_PR;
		}

		/// <summary>
		/// Segment ranking setup restores dates, the three typical accident costs, two sort keys
		/// with directions, and the top-N limit. It then builds a "Limit to Top" row plus "Typical
		/// Accident Costs" and "Sorting" subcategories.
		/// </summary>
		private void SetupReportOptions_SegRank(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			#region Validate minimum required options are supplied...

			// The sort-column list is filled first because the Sorting rows below read the SegRank
			// entry of _SortColumnsByReportID.
			this.PopulateSortColumnsList();

			#endregion

			#region "Read" existing user-supplied report input, if available...
			if (reportInfo != null)
			{
				string s = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MinUserCrashDate);

				s = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!s.IsNullOrEmpty())
					DateTime.TryParse(s, out _MaxUserCrashDate);

				s = reportInfo.GetParameterValue("UserTCPDO");
				if (!s.IsNullOrEmpty())
					Int32.TryParse(s, out _UserTCPDO);

				s = reportInfo.GetParameterValue("UserTCIA");
				if (!s.IsNullOrEmpty())
					Int32.TryParse(s, out _UserTCIA);

				s = reportInfo.GetParameterValue("UserTCFA");
				if (!s.IsNullOrEmpty())
					Int32.TryParse(s, out _UserTCFA);
			
				// Saved sort column names are copied without checking them against the column
				// list.
				s = reportInfo.GetParameterValue("SegRankSortCol1");
				if (!s.IsNullOrEmpty())
					_SegRankSortCol1 = s;

				s = reportInfo.GetParameterValue("SegRankSortDir1");
				if (!s.IsNullOrEmpty())
					Enum.TryParse(s, out _SegRankSortDir1);

				s = reportInfo.GetParameterValue("SegRankSortCol2");
				if (!s.IsNullOrEmpty())
					_SegRankSortCol2 = s;

				s = reportInfo.GetParameterValue("SegRankSortDir2");
				if (!s.IsNullOrEmpty())
					Enum.TryParse(s, out _SegRankSortDir2);
				
				// The saved count goes into the field directly and skips the SegRankTopN setter. A
				// saved 250 with a Percent unit therefore stays at 250 until the count or unit is
				// next set.
				s = reportInfo.GetParameterValue("SegRankTopN");
				if (!s.IsNullOrEmpty())
					Int16.TryParse(s, out _SegRankTopN);

				s = reportInfo.GetParameterValue("SegRankTopWhat");
				if (!s.IsNullOrEmpty())
					Enum.TryParse(s, out _SegRankTopWhat);
			}
			#endregion

			PropertyEnumerator prop;
			prop = propertyGrid.AppendProperty(rootEnum, 0, "Limit to Top", this, "SegRankTopN", string.Empty);
			// The unit is attached to the count row by hand as its "unit" value, so both are
			// edited in one cell.
			prop.Property.AddValue("unit", this, "SegRankTopWhat", null);

			var subCat = propertyGrid.AppendSubCategory(rootEnum, 0, "Typical Accident Costs");

			// The costs are edited through their string properties. Each must be between 1 and
			// 2147000000, which is just under Int32.MaxValue (2147483647), the range of the
			// integer backing fields.
			prop = propertyGrid.AppendProperty(subCat, 0, "TCPDO ($)", this, "UserTCPDOString", string.Empty);
			prop.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

			prop = propertyGrid.AppendProperty(subCat, 0, "TCIA ($)", this, "UserTCIAString", string.Empty);
			prop.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

			prop = propertyGrid.AppendProperty(subCat, 0, "TCFA ($)", this, "UserTCFAString", string.Empty);
			prop.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 2147000000);

			subCat = propertyGrid.AppendSubCategory(rootEnum, 0, "Sorting");

			var cols = new List<string>(_SortColumnsByReportID[CrashReportID.SegRank.ToString()].Keys);
			// The first sort key must name a column, so an empty one defaults to "Total Crashes".
			if (_SegRankSortCol1.IsNullOrEmpty()) _SegRankSortCol1 = "Total Crashes";

			// ToArray copies the list here, before "None" is inserted. The first column therefore
			// cannot be set to "None", while the second column can.
			prop = propertyGrid.AppendProperty(subCat, 0, "1st Column", this, "SegRankSortCol1", string.Empty,
					new System.Attribute[] { new PropertyValueDisplayedAsAttribute(false, cols.ToArray()) });

			cols.Insert(0, "None");
			// The direction row is a child of the column row just added; prop is reused to point
			// at it.
			prop = propertyGrid.AppendProperty(prop, 0, "Direction", this, "SegRankSortDir1", string.Empty);

			// An empty second key becomes "None", the entry just put at the front of the list.
			if (_SegRankSortCol2.IsNullOrEmpty()) _SegRankSortCol2 = "None";
			prop = propertyGrid.AppendProperty(subCat, 0, "2nd Column", this, "SegRankSortCol2", string.Empty,
					new System.Attribute[] { new PropertyValueDisplayedAsAttribute(false, cols.ToArray()) });
			prop = propertyGrid.AppendProperty(prop, 0, "Direction", this, "SegRankSortDir2", string.Empty);
		}

		#region SegRankSortCol1
		/// <summary>
		/// Sort column names use the "list" feel, and their choices come from the
		/// PropertyValueDisplayedAsAttribute set up in SegRank setup.
		/// </summary>
		[PropertyFeel("list")]
		public String SegRankSortCol1
		{
			[DebuggerStepThrough]
			get	{ return this._SegRankSortCol1; }
			set	
			{
				if (this._SegRankSortCol1 != value)
				{
					this._SegRankSortCol1 = value;
					this.OnPropertyChanged("SegRankSortCol1");
				}
			}
		}
		#endregion

		#region SegRankSortDir1
		/// <summary>
		/// The first sort direction is edited as a drop-down of the SortOrder values.
		/// </summary>
		[PropertyFeel("list")]
		public SortOrder SegRankSortDir1
		{
			[DebuggerStepThrough]
			get	{ return this._SegRankSortDir1; }
			set	
			{
				if (this._SegRankSortDir1 != value)
				{
					this._SegRankSortDir1 = value;
					OnPropertyChanged("SegRankSortDir1");
				}
			}
		}
		#endregion

		#region SegRankSortCol2
		/// <summary>
		/// Second sort column, which may be "None".
		/// </summary>
		[PropertyFeel("list")]
		public String SegRankSortCol2
		{
			[DebuggerStepThrough]
			get	{ return this._SegRankSortCol2; }
			set	
			{
				if (this._SegRankSortCol2 != value)
				{
					this._SegRankSortCol2 = value;
					this.OnPropertyChanged("SegRankSortCol2");
				}
			}
		}
		#endregion

		#region SegRankSortDir2
		/// <summary>
		/// Direction for the second sort column.
		/// </summary>
		[PropertyFeel("list")]
		public SortOrder SegRankSortDir2
		{
			[DebuggerStepThrough]
			get	{ return this._SegRankSortDir2; }
			set	
			{
				if (this._SegRankSortDir2 != value)
				{
					this._SegRankSortDir2 = value;
					this.OnPropertyChanged("SegRankSortDir2");
				}
			}
		}
		#endregion

		#region SegRankTopN
		/// <summary>
		/// Count of segments to keep, with the same rule as IntchgRankTopN: validated to 0–999 and
		/// capped at 100 while SegRankTopWhat is Percent.
		/// </summary>
		[PropertyLook(typeof(PropertyUnitLook))]
		[PropertyFeel("editunit")]
		[PropertyValidator(typeof(PropertyValidatorMinMax), new object[] { (Int16)0, (Int16)999 })]
		public Int16 SegRankTopN
		{
			[DebuggerStepThrough]
			get
			{
				return this._SegRankTopN;
			}
			set
			{
				if (this._SegRankTopN != value)
				{
					// The unit is read from the field here, so the count is judged against
					// whatever unit is already stored.
					if (value > 100 && _SegRankTopWhat == SegRankTopWhatUnit.Percent)
						value = 100;

					this._SegRankTopN = value;
					this.OnPropertyChanged("SegRankTopN");
				}
			}
		}
		#endregion

		#region SegRankTopWhat
		/// <summary>
		/// Shown as the unit part of the SegRankTopN row.
		/// </summary>
		[ValueAddedToProperty("unit", "SegRankTopN")]
		public SegRankTopWhatUnit SegRankTopWhat
		{
			[DebuggerStepThrough]
			get
			{
				return this._SegRankTopWhat;
			}
			set
			{
				if (this._SegRankTopWhat != value)
				{
					this._SegRankTopWhat = value;
					// Calling the property setter rather than the field makes the capped count
					// raise its own change notification before the unit's.
					if (_SegRankTopN > 100 && _SegRankTopWhat == SegRankTopWhatUnit.Percent)
						SegRankTopN = 100;

					this.OnPropertyChanged("SegRankTopWhat");
				}
			}
		}
		#endregion
		#endregion
	}
}
