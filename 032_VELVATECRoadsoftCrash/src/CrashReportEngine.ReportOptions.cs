/*
 * Builds, fills and checks the user options for crash reports. InitializeReportOptions pre-fills
 * an intersection or a PR milepoint range from caller arguments, looking up names in the database.
 * SetupReportOptions loads the cached crash date bounds, adds the common date and animal-crash
 * rows to the property grid, then hands off to a per-report setup method.
 * PropertyGrid_HyperLinkPropertyClicked copies choices from selection dialogs into the user
 * fields, and RequiredReportOptionsSet checks each report's required selections before it runs.
 * The lookup loaders record themselves in _LookupCache, so each query runs only while its entry is
 * absent.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared.OM;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Reports;
using static VELVATEC.Roadsoft.Core.CoreUtils;
using VisualHint.SmartPropertyGrid;
using PropertyGrid = VisualHint.SmartPropertyGrid.PropertyGrid;
using DALRINOR.SmartPropertyGrid;
using DALRINOR.Common.Extensions.PCL;
using VELVATEC.Common.DB.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Crash
{
	public partial class CrashReportEngine :ReportEngine
	{
		/// <summary>
		/// The report ID is parsed case-insensitively; an unknown ID, or any report other than
		/// SCR_Int and SCR_Mp, returns without touching the current selections.
		/// </summary>
		public override void InitializeReportOptions(string reportID, object[] args)
		{
			CrashReportID id;
			if (Enum.TryParse(reportID, true, out id) == false)
				return;

			switch (id)
			{
				case CrashReportID.SCR_Int:
					InitializeReportOptions_SCR_Int(args);
					break;
				case CrashReportID.SCR_Mp:
					InitializeReportOptions_SCR_Mp(args);
					break;
				default:
					//do nothing
					break;
			}
		}

		/// <summary>
		/// args[0] is the intersection point ID. If the intersection query finds no row, the method
		/// returns before changing any field.
		/// </summary>
		private void InitializeReportOptions_SCR_Int(object[] args)
		{
			string ptid = args[0].ToString();
			string sql = @"SELECT TOP 1 PRNo, Name from dbo.FW_Intersection WHERE PtID=@PtID";
			using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PtID", ptid))
			{
				if (dt.Rows.Count == 0)
					return;
				DataRow row = dt.Rows[0];
				UserIntName = row["Name"].ToSafeString();
				// The cast needs PRNo to be a non-null integer; a DBNull value would throw
				// InvalidCastException.
				_UserPR = new PR((int)row["PRNo"]);
				_UserIntPtID = ptid;
			}

			// The PR name comes from the alias table, not from the intersection row, and
			// overwrites whatever the new PR held.
			object result = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT FullName FROM dbo.ROAD_AliasPR WHERE PRNo=@PRNo"
				, "@PRNo", _UserPR.PRNo);
			_UserPR.Name = result.ToSafeString(); //we assume the PR name is the alias PR
		}
		

		
		/// <summary>
		/// The arguments must be a boxed int followed by two boxed decimals; unboxing any other
		/// type, such as a double, throws InvalidCastException.
		/// </summary>
		private void InitializeReportOptions_SCR_Mp(object[] args)
		{
			int prNo = (int)args[0];
			decimal mpBegin = (decimal)args[1];
			decimal mpEnd = (decimal)args[2];
			_UserPR = new PR(prNo);

			object result = DAL.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT FullName FROM dbo.ROAD_AliasPR WHERE PRNo=@PRNo"
				, "@PRNo", _UserPR.PRNo);
			_UserPR.Name = result.ToSafeString(); //we assume the PR name is the alias PR

			// The milepoints go straight into the backing fields rather than through the UserBmp
			// and UserEmp properties.
			_UserBmp = mpBegin;
			_UserEmp = mpEnd;
		}

		private void PopulateIntersectionRadiusList()
		{
			// Runs the query only on the first call; the cache entry added at the end stops later
			// reloads.
			if (_LookupCache.Contains(LookupCacheItem.IntRadius) == false)
			{
				_IntersectionRadiusList = new List<decimal>();

				using (DataTable dt = DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.CRASH_GetRadiusValues"))
				{
					if (dt.Rows.Count > 0)
					{
						foreach (DataRow row in dt.Rows)
						{
							// Rows whose Radius does not parse are skipped and equal values are
							// dropped, so the list holds distinct radii in row order. For example,
							// rows "0.5", "0.50" and "abc" give one entry, because 0.5 and 0.50
							// are equal decimals.
							decimal intRadius = 0;
							if (Decimal.TryParse(row["Radius"].ToSafeString(), out intRadius))
								if (!_IntersectionRadiusList.Contains(intRadius))
									_IntersectionRadiusList.Add(intRadius);
						}
					}
				}

				// The entry is added even when the procedure returned no rows, so an empty list is
				// not queried again.
				_LookupCache.Add(LookupCacheItem.IntRadius);
			}
		}

		private void PopulateMinMaxCrashDates()
		{
			// The bounds only narrow. _MinCrashDate rises to the earliest crash date if that date
			// is later, and _MaxCrashDate falls to the latest crash date if that date is earlier.
			if (_LookupCache.Contains(LookupCacheItem.MinMaxCrashDates) == false)
			{

				using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo,
					"SELECT MIN(CrashDate), MAX(CrashDate) FROM dbo.CRASH"))
				{
					if (dt.Rows.Count > 0)
					{
						DataRow row = dt.Rows[0];
						if (row[0] != DBNull.Value)
						{
							DateTime result;
							// A failed parse leaves result at DateTime.MinValue, which is never
							// later than _MinCrashDate, so the lower bound stays as it was.
							DateTime.TryParse(row[0].ToSafeString(), out result);
							if (result.Date > _MinCrashDate)
								_MinCrashDate = result.Date;
						}

						if (row[1] != DBNull.Value)
						{
							DateTime result;
							DateTime.TryParse(row[1].ToSafeString(), out result);
							if (result.Date < _MaxCrashDate)
								_MaxCrashDate = result.Date;
						}
					}
				}

				// Because the cache entry is set here, the user range below is reset to the full
				// bounds only on this first load; later calls keep what the user picked.
				_LookupCache.Add(LookupCacheItem.MinMaxCrashDates);

				// Defaults
				_MinUserCrashDate = _MinCrashDate;
				_MaxUserCrashDate = _MaxCrashDate;
			}
		}

		private void PopulateSortColumnsList()
		{
			if (_LookupCache.Contains(LookupCacheItem.SortColumns) == false)
			{
				// The outer key is the report ID; each inner map goes from the displayed sort
				// heading to the column name.
				_SortColumnsByReportID = new Dictionary<string, Dictionary<string, string>>();

				string sql =
@"SELECT ReportID, SortColumn, SortHeading FROM dbo.zlk_ReportsSorts WHERE ReportType='Crash' ORDER BY ReportID, SortHeading";

				using (DataTable dt = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql))
				{
					foreach (DataRow row in dt.Rows)
					{
						var reportID = row["ReportID"].ToString();
						var sortColumn = row["SortColumn"].ToString();
						var sortHeading = row["SortHeading"].ToString();

						if (!_SortColumnsByReportID.ContainsKey(reportID))
							_SortColumnsByReportID.Add(reportID, new Dictionary<string, string>());

						// Dictionary.Add throws ArgumentException if one report has the same
						// heading twice.
						_SortColumnsByReportID[reportID].Add(sortHeading, sortColumn);
					}
				}

				_LookupCache.Add(LookupCacheItem.SortColumns);
			}
		}

		/// <summary>
		/// Each hyperlink tag opens a selection dialog. A cancelled dialog (0 or null) returns
		/// before any field changes, and each choice is stored through the User* properties.
		/// </summary>
		public override void PropertyGrid_HyperLinkPropertyClicked(PropertyGrid propertyGrid, string propertyTag)
		{
			PR pr = null;
			int ctlsec = 0;

			switch (propertyTag)
			{
				case FIND_CTLSEC:
					int prno = SelectControlSectionForm.GetControlSection();
					if (prno == 0)
						return;
					UserCtlSec = prno;
					break;

				case FIND_CTLSEC_MP_RANGE:
					object[] res1 = SelectControlSectionRangeForm.GetCtlSecMpRange(UserCtlSec);
					if (res1 == null)
						return;
					ctlsec = (int)res1[0];
					// decimal.Parse throws FormatException if the dialog returns a milepoint that
					// is not numeric.
					decimal bmp = decimal.Parse(res1[1].ToString());
					decimal emp = decimal.Parse(res1[2].ToString());
					UserCtlSec = ctlsec;
					UserBmp = bmp;
					UserEmp = emp;
					break;

				case FIND_PR:
					pr = SelectPRForm.GetPR();
					
					if (pr == null)
						return;
					UserPR = pr;
					break;


				case FIND_PR_INT:
					object[] res = SelectPrIntersectionForm.GetPrIntersection(UserPR,propertyGrid);
					if (res == null)
						return;

					pr = res[0] as PR;
					if (pr == null)
						return;

					// Choosing a PR intersection clears the control section, and the FIND_CS_INT
					// branch clears the PR, so only one road reference stays set.
					UserControlSection = null;
					UserPR = pr;

					decimal intMp = 0;
					if (Decimal.TryParse(res[1].ToSafeString(), out intMp) == false)
						return;

					UserIntMp = intMp;
					UserIntName = res[2].ToSafeString();
					_UserIntPtID = res[3].ToSafeString();   // internal assertID used for reference
					break;

				case FIND_CS_INT:
					SelectPrIntersectionForm.IntersectionSelection r = SelectPrIntersectionForm.GetCSIntersection(UserCtlSec, propertyGrid);
					if (r == null)
						return;

					// A road path numbered 0 is treated as no selection.
					if (r.RoadPath.Number == 0)
						return;

					UserPR = null;
					UserControlSection = (ControlSection)r.RoadPath;
					UserIntMp = r.MP;
					UserIntName = r.IntersectionName;
					_UserIntPtID = r.PointID;   // internal assertID used for reference
					break;

				case FIND_PR_MP_RANGE:
					object[] res2 = SelectPrMpRangeForm.GetPrMpRange(UserPR);
					if (res2 == null)
						return;
					pr = (PR)res2[0];
					decimal bmp2 = decimal.Parse(res2[1].ToString());
					decimal emp2 = decimal.Parse(res2[2].ToString());
					UserPR = pr;
					UserBmp = bmp2;
					UserEmp = emp2;
					break;

				case CLEAR_PR_MP_RANGE:
					// Resets UserPR from the value 0 through PR's explicit conversion, then
					// refreshes the grid so the change shows.
					UserPR = (PR)0;
					propertyGrid.Refresh();
					break;
			}
		}
		/// <summary>
		/// Returns false with an empty message when the ID does not parse. Otherwise each report
		/// group checks its required selections in order and returns the message of the first one
		/// missing.
		/// </summary>
		public override bool RequiredReportOptionsSet(string reportID, bool isFiltered, out string message)
		{
			message = string.Empty;
			CrashReportID id;
			bool validated = Enum.TryParse(reportID, true, out id);
			if (validated == false)
				return false;

			switch (id)
			{
				case  CrashReportID.IntRank:
					// A radius of zero or less counts as not chosen.
					if (_UserIntRadius <= 0.0M)
					{
						message = "You must select/enter an intersection radius for this report.";
						return false; 
					}
					break;
				case CrashReportID.SCR_Int:
				case CrashReportID.SCR_IntYr:
				case CrashReportID.SCR_OneLine:
					if (_UserIntPtID.IsNullOrEmpty())
					{
						message = "You must select a Road/Intersection for this report.";
						return false;
					}
					else if (_UserIntRadius <= 0.0M)
					{
						message = "You must select/enter an intersection radius for this report.";
						return false;
					}
					break;

				case CrashReportID.OneLineListing:
				case CrashReportID.SCR_Mp:
				case CrashReportID.SCR_Mp_Det:
					// A PR counts as chosen only when it is non-null and its PRNo is positive.
					if (this.UserPR == null || this.UserPR.PRNo <= 0)
					{
						message = "You must select a Road Name (PR) for this report.";
						return false;
					}
					else if (UserMPRange.IsNullOrEmpty() == true)
					{
						message = "You must select a milepoint range for this report.";
						return false;
					}
					break;

				case CrashReportID.SCR_Network:
					// isFiltered comes from the caller; the network report refuses to run on the
					// date range alone.
					if (isFiltered == false)
					{
						message = "You must select Report Criteria (other than date) to run this report";
						return false;
					}
					break;

				case CrashReportID.SCR_PR:
					if (this.UserPR == null || this.UserPR.PRNo <= 0)
					{
						message = "You must select a Road Name (PR) for this report.";
						return false;
					}
					break;


				case CrashReportID.SCR_CtlSec:
				case CrashReportID.SCR_MpCtlSec:
				case CrashReportID.SCR_Mp_DetCtlSec:
				case CrashReportID.SumStCtlSec:
					if (this.UserCtlSec <= 0)
					{
						message = "You must select a control section for this report.";
						return false;
					}
					break;

				case CrashReportID.SumStInt:
					if (_UserIntPtID.IsNullOrEmpty())
					{
						message = "You must select a Road/Intersection for this report.";
						return false;
					}
					if (_UserIntRadius <= 0.0M)
					{
						message = "You must select/enter an intersection radius for this report.";
						return false;
					}
					break;

				case CrashReportID.SumStPR:
					if (this.UserPR == null || this.UserPR.PRNo <= 0)
					{
						message = "You must select a Road Name (PR) for this report.";
						return false;
					}
					break;

				// Alch, Unloc and every report not listed above have no required options and
				// always pass.
				case CrashReportID.Alch:
				case CrashReportID.Unloc:
				default:
					//no preconditions to enforce
					break;
			}

			return true;
		}
		/// <summary>
		/// DateTime.MinValue on either side marks an open bound. For example, a minimum of MinValue
		/// with a maximum set gives "Before" and the maximum's short date; both at MinValue gives
		/// "All dates".
		/// </summary>
		private string GetDateString()
		{
			string dateString = "";
			if (MinUserCrashDate == DateTime.MinValue && MaxUserCrashDate == DateTime.MinValue)
				dateString = "All dates";
			else if (MinUserCrashDate == DateTime.MinValue && MaxUserCrashDate != DateTime.MinValue)
				dateString = $"Before {_MaxUserCrashDate.ToShortDateString()}";
			else if (MinUserCrashDate != DateTime.MinValue && MaxUserCrashDate == DateTime.MinValue)
				dateString = $"After {_MinUserCrashDate.ToShortDateString()}";
			else
				dateString = $"{_MinUserCrashDate.ToShortDateString()} to {_MaxUserCrashDate.ToShortDateString()}";

			return dateString;
		}

		public void SetReportData(DataSet dataSet)
		{
			// Replaces the dataset the engine reports from; the caller's dataset is kept as the
			// same reference.
			ReportDataSet = dataSet;
		}

		/// <summary>
		/// Every report whose ID parses gets the two date rows and the animal-crash row first, then
		/// its own rows from the switch. IDs with no case get only these common rows.
		/// </summary>
		public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
		{
			CrashReportID id;
			if (Enum.TryParse(reportInfo.ID, true, out id) == false)
				return;

			// Must run before the validators below, because they read the _MinCrashDate and
			// _MaxCrashDate bounds it loads.
			PopulateMinMaxCrashDates();
			// The row is bound to this engine by the property name string, so renaming
			// MinUserCrashDateString breaks the binding only at run time.
			var p = propertyGrid.AppendProperty(rootEnum, 0, "Include Crashes From", this, "MinUserCrashDateString", string.Empty);
			p.Property.Value.Validator =
				new PropertyValidatorMinMaxEx(_MinCrashDate, _MaxCrashDate);

			p = propertyGrid.AppendProperty(rootEnum, 0, "Include Crashes To", this, "MaxUserCrashDateString", string.Empty);
			p.Property.Value.Validator =
				new PropertyValidatorMinMaxEx(_MinCrashDate, _MaxCrashDate);

			// A read-only row showing the crash module's animal-crash setting; this form cannot
			// change it.
			var ap = propertyGrid.AppendManagedProperty(rootEnum, -1, "Animal Crashes", typeof(string), _CrashModuleManager.AnimalCrashesIncluded ? "Included" : "Excluded", "");
			ap.SetPropertyReadOnly();

			switch (id)
			{
				case CrashReportID.Alch:
				case CrashReportID.Unloc:
					// reportInfo is cast with "as", so it is null for any other ReportInfo type.
					// The setup methods then keep current or default values, as
					// SetupReportOptions_DatesOnly and SetupReportOptions_ReferenceType do.
					SetupReportOptions_DatesOnly(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.AlchCtlSec:
					SetupReportOptions_DatesOnly(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.CurveRank:
					SetupReportOptions_CurveRank(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.IntRank:
					SetupReportOptions_IntRank(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.IntchgRank:
					SetupReportOptions_IntchRank(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.OneLineListing:
					SetupReportOptions_OneLineListing(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SCR_Int:
				case CrashReportID.SCR_IntYr:
				case CrashReportID.SCR_OneLine:
					SetupReportOptions_SCR_Int(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;

				case CrashReportID.SCR_Mp:
				case CrashReportID.SCR_Mp_Det:
					SetupReportOptions_SCR_Mp(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SCR_MpCtlSec:
				case CrashReportID.SCR_Mp_DetCtlSec:
					SetupReportOptions_SCR_MpCtlSec(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SCR_Network:
					SetupReportOptions_SCR_Network(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					// The network report is the only one shown here that also gets the
					// reference-type row.
					SetupReportOptions_ReferenceType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SCR_CtlSec:
				case CrashReportID.SumStCtlSec:
					SetupReportOptions_SCR_CtlSec(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SCR_PR:
					SetupReportOptions_SCR_PR(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SegRank:
					SetupReportOptions_SegRank(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SegRank_PerMile:
					SetupReportOptions_SegRank_PerMile(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SevTab:
					SetupReportOptions_DatesPRMPArea(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SumChar:
					SetupReportOptions_DatesPRMPArea(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SumDirYr:
					SetupReportOptions_DatesPRMPArea(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SumSt:
					SetupReportOptions_SumSt(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SumStInt:
					SetupReportOptions_SumStInt(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
				case CrashReportID.SumStPR:
					SetupReportOptions_SumStPR(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
			}
		}

		/// <summary>
		/// A saved RefType is restored only when it is one of ReferenceItems. If nothing is set,
		/// the first key of _ReferenceType becomes the default; First() throws if that dictionary
		/// is empty.
		/// </summary>
		private void SetupReportOptions_ReferenceType(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			if (reportInfo != null)
			{
				string refType = reportInfo.GetParameterValue("RefType");
				if (!refType.IsNullOrEmpty() && ReferenceItems.Contains(refType))
					_RefType = refType;
			}

			//assign defaults
			if (_RefType.IsNullOrEmpty())
				_RefType = _ReferenceType.First().Key;


			// The "list" feel shows the row as a drop-down of ReferenceItems, bound by name to
			// RefType.
			var prop = propertyGrid.AppendProperty(rootEnum, 0, "Reference Type", this, "RefType", string.Empty
				, new PropertyValueDisplayedAsAttribute(ReferenceItems));
			prop.Property.Feel = propertyGrid.GetRegisteredFeel("list");
		}
		public string RefType
		{
			get { return _RefType; }
			// Raises OnPropertyChanged only when the value actually changes, so setting the same
			// reference type again does nothing.
			set
			{
				if (_RefType != value)
				{
					_RefType = value;
					OnPropertyChanged("RefType");
				}
			}
		}


		private void SetupReportOptions_DatesOnly(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
		{
			if (reportInfo != null)
			{
				// A saved date that fails to parse sets its field to DateTime.MinValue, because
				// TryParse always writes the out value. GetDateString then shows that side as an
				// open bound.
				string min = reportInfo.GetParameterValue("MinUserCrashDate");
				if (!min.IsNullOrEmpty())
					DateTime.TryParse(min, out _MinUserCrashDate);
				string max = reportInfo.GetParameterValue("MaxUserCrashDate");
				if (!max.IsNullOrEmpty())
					DateTime.TryParse(max, out _MaxUserCrashDate);
			}
		}
	}
}
