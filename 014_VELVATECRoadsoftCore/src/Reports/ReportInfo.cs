using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Text.RegularExpressions;
using VELVATEC.Common.DB.DALUtils;

namespace VELVATEC.Roadsoft.Core.Reports
{
	/// <summary>
	/// Principal class of the reports structure, contains all the report (report definition) general information as well as the report specifications
	/// </summary>
	public class ReportInfo : IEquatable<ReportInfo>, INotifyPropertyChanged
	{
		#region members

		private bool _AllowFilter = false;
		private string _Description = string.Empty;
		private string _DisplayGroup = string.Empty;
		private string _ID = string.Empty;
		private string _Name = string.Empty;
		private string _OverrideID = string.Empty;
		private string _DefaultExportFileName = string.Empty;
		private string _Title = string.Empty;
		private string _UserFooter = string.Empty;
		private string _UserHeading = string.Empty;
		private string _UserSubHeading = string.Empty;
		private bool _UseDefinedHeadings = false;
		private bool _WarnNoFilter = false;
		private RoadsoftLayerType _RSLayerType;

		#endregion

		#region constructor functions

		/// <summary>
		/// The main reportID is the identity of the report in the database, andis required.  In addition to this, 
		/// the report definition can be generated from the  given RoadsoftLayerType, allowing both standard and user defined reports to be supported.
		/// The title is the default title for the report, although can it be overriden 
		/// </summary>
		/// <param name="reportID">The identity of the report in the database</param>
		/// <param name="name">A short name used to identify the report in the list</param>
		/// <param name="title">The report output Title</param>
		/// <param name="description">A detailed description of what the report does</param>
		/// <param name="displayGroup">The display group, or group heading under which the report is listed when selecting from the reports</param>
		/// <param name="allowFilter">Whether the user can override the report filter</param>
		/// <param name="warnNoFilter"> Whether the user is required to override the filter before the report can be run</param>
		/// <param name="userHeading">The user defined, or overridden, heading for the report output</param>
		/// <param name="userSubHeading">The user defined, or overridden, subheading for the report</param>
		/// <param name="userFooter">The useer defined footer for the report</param>
		/// <param name="rsLayerType">the RoadsoftLayerType identifier for the layer which generated the report</param>
		public ReportInfo(string id, string name, string title, string description, string displayGroup,
			bool allowFilter, bool warnNoFilter, string userHeading, string userSubHeading, string userFooter,
			RoadsoftLayerType rsLayerType)
		{
			_ID = id;
			_Name = name;
			_Title = title;
			_Description = description;
			_DisplayGroup = displayGroup;
			_AllowFilter = allowFilter;
			_WarnNoFilter = warnNoFilter;
			_UserHeading = userHeading;
			_UserSubHeading = userSubHeading;
			_UserFooter = userFooter;
			_RSLayerType = rsLayerType;
		}
		/// <summary>
		/// This protected constructor is used specifically for UserReports, which do not have a specified title
		/// </summary>
		protected ReportInfo(string id, string name, string description, string displayGroup, bool allowFilter,
			bool warnNoFilter, string userHeading, string userSubHeading, string userFooter, RoadsoftLayerType rsLayerType)
			: this(id, name, name, description, displayGroup, allowFilter, warnNoFilter, userHeading, userSubHeading, userFooter, rsLayerType)
		{
		}

		#endregion

		#region properties

		/// <summary>
		/// Gets/Sets the AllowFilter option of the report, determines whether the report Filter can be overriden by the user
		/// </summary>
		public bool AllowFilter
		{
			get { return _AllowFilter; }
			set
			{
				// Setters raise PropertyChanged only when the value actually changes, so bound
				// controls are not refreshed for repeated assignments.
				if (_AllowFilter != value)
				{
					_AllowFilter = value;
					OnPropertyChanged("AllowFilter");
				}
			}
		}
		/// <summary>
		/// Sets/Gets the default filename for the report output
		/// </summary>
		public string DefaultExportFileName
		{
			get
			{
				// Fallback chain: the explicit file name, then OverrideID, then ID. For example,
				// with no file name, no override and ID "R12", the export name is "R12".
				return (_DefaultExportFileName.IsNullOrEmpty()) ? OverrideID : _DefaultExportFileName;
			}
			// Unlike most setters here, this one raises no PropertyChanged.
			set
			{
				_DefaultExportFileName = value;
			}
		}
		/// <summary>
		/// Description of what the report does
		/// </summary>
		public string Description
		{
			get { return _Description; }
			set
			{
				if (_Description != value)
				{
					_Description = value;
					OnPropertyChanged("Description");
				}
			}
		}
		/// <summary>
		/// Display Group, sets the category heading under which the report name is displayed
		/// </summary>
		public string DisplayGroup
		{
			get
			{
				return _DisplayGroup;
			}
		}
		/// <summary>
		/// The identity of the report definition in the zlkREPORTS_(layertype)
		/// </summary>
		public string ID
		{
			get
			{
				return _ID;
			}
		}
		/// <summary>
		/// The Name, or short description , of the report
		/// </summary>
		public string Name
		{
			get
			{
				return _Name;
			}
		}
		/// <summary>
		/// Gets/Sets the OverrideID => the netfilename if defined
		/// </summary>
		public string OverrideID
		{
			// An unset or empty override falls back to the report ID, so this never returns an
			// empty value while ID is set.
			get { return (_OverrideID.IsNullOrEmpty()) ? _ID : _OverrideID; }
			set
			{
				_OverrideID = value;
			}

		}
		/// <summary>
		/// The Layertype identifier for the report, used to determine the report handler
		/// </summary>
		public RoadsoftLayerType RSLayerType
		{
			get { return _RSLayerType; }
		}
		/// <summary>
		/// Gets/Sets the report Title.  The default is to display the group Title
		/// </summary>
		public string Title
		{
			get { return _Title; }
			set
			{
				if (_Title != value)
				{
					_Title = value;
					OnPropertyChanged("Title");
				}
			}
		}
		/// <summary>
		/// Returns a boolean indicating whether any of the user defined headings exist
		/// </summary>
		public bool UserDefinedHeadingsAvailable
		{
			get
			{
				// C# string concatenation treats null as empty, so this is false only when all
				// three parts are null or empty.
				return !StringExtensions.IsNullOrEmpty(_UserFooter + _UserHeading + _UserSubHeading);
			}
		}
		/// <summary>
		/// Gets/Sets the UserDefined Footer for the report
		/// </summary>
		public string UserFooter
		{
			get { return _UserFooter; }
			set
			{
				if (_UserFooter != value)
				{
					_UserFooter = value;
					OnPropertyChanged("UserFooter");
				}
			}
		}
		/// <summary>
		/// Gets/Sets the User Defined Heading for the report
		/// </summary>
		public string UserHeading
		{
			get { return _UserHeading; }
			set
			{
				if (_UserHeading != value)
				{
					_UserHeading = value;
					OnPropertyChanged("UserHeading");
				}
			}
		}
		/// <summary>
		/// Gets/Sets the user defined subheading for the report
		/// </summary>
		public string UserSubHeading
		{
			get { return _UserSubHeading; }
			set
			{
				if (_UserSubHeading != value)
				{
					_UserSubHeading = value;
					OnPropertyChanged("UserSubHeading");
				}
			}
		}
		/// <summary>
		/// Gets/Sets the flag which indicates whether the user defined or the standard report definition should be used
		/// </summary>
		public bool UseDefinedHeadings
		{
			get { return _UseDefinedHeadings; }
			set
			{
				if (value != _UseDefinedHeadings)
				{
					_UseDefinedHeadings = value;
					OnPropertyChanged("UseDefinedHeadings");
				}
			}
		}
		/// <summary>
		/// Gets/Sets the Warn No Filter property
		/// </summary>
		public bool WarnNoFilter
		{
			get { return _WarnNoFilter; }
			set
			{
				if (_WarnNoFilter != value)
				{
					_WarnNoFilter = value;
					OnPropertyChanged("WarnNoFilter");
				}
			}
		}

		#endregion

		#region functions - static

		/// <summary>
		/// Retrieves a valid, current reportlist for the given layer name using the layers defined in the Filters(), correct connection information provider, and the dbconnection.  
		/// ReportInfo's are returned in a standardised list.
		/// As such, this provider can be similarly referenced.
		/// </summary>
		/// <param name="rsLayerType">RoadsoftLayerType enum</param>
		/// <returns>A standard reportinfo list</returns>
		public static List<ReportInfo> GetReportList(RoadsoftLayerType rsLayerType)
		{
			// Get the list of reports based on the Layer type being passed
			List<ReportInfo> reportList = new List<ReportInfo>();
			// TrafficCount returns an empty list straight away, so neither standard nor user
			// reports are listed for it.
			if (rsLayerType == RoadsoftLayerType.TrafficCount)
			{
				return reportList;
            }

            // Each layer type keeps its reports in its own table, named from the enum's string
            // form. For example, a layer type whose ToString gives Bridge reads
            // dbo.zlkREPORTS_Bridge. The name goes into the SQL text because a table name cannot
            // be passed as a parameter.
            string tablename = "dbo.zlkREPORTS_" + rsLayerType.ToString();
			// *** This layertype is used to report on all layertypes with a combined report showing all records in the same layer
			// *** Shown in route strategy.
			if (rsLayerType == RoadsoftLayerType.Unknown)
			{
				tablename = "dbo.zlkREPORTS_Strategy";
            }
            // The headings are filtered to this layer inside the CTE before the LEFT JOIN. This
            // keeps every report row even when it has no saved heading, and avoids duplicate rows
            // from headings saved for other layers.
            string query = $@";with cte AS (SELECT * FROM dbo.RPT_Headings WHERE LayerID=@LayerID)
SELECT r.ID, r.Name, r.Description, r.DisplayGroup, r.AllowFilter, r.WarnNoFilter, h.Heading, h.SubHeading, h.Footer 
FROM {tablename} r WITH (NOLOCK) LEFT JOIN cte h WITH (NOLOCK) ON r.ID=h.ReportID 
 ORDER BY r.DisplayGroup, r.Name";

			using var dt = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, new object[] { "@LayerID", rsLayerType.ID });
			foreach (DataRow row in dt.Rows)
			{
				ReportInfo info = LoadDataFromRow(row, rsLayerType);
				reportList.Add(info);
			}


			// Get the list of the user reports in those categories after the last standard report
			List<UserReportInfo> userReports = VELVATEC.Roadsoft.Core.Reports.UserReportInfo.GetUserReportList(CoreUtils.GlobalUserInfo.ConnectionInfo, rsLayerType);
			if (userReports.Count > 0)
			{
				reportList.AddRange(userReports);
			}
			return reportList;
		}
		/// <summary>
		/// Retrieves a report given the layer type, report id, provider and connection.
		/// </summary>
		/// <param name="rsLayerType">RoadsoftLayerType enum indicating the layer</param>
		/// <param name="reportID">the identity of the report</param>
		/// <returns>A report info object or null</returns>
		public static ReportInfo GetReportInfo(RoadsoftLayerType rsLayerType, string reportID)
		{
			ReportInfo reportInfo = null;
			string tablename = "dbo.zlkREPORTS_" + rsLayerType.ToString();
			if (rsLayerType == RoadsoftLayerType.Unknown)
			{
				tablename = "dbo.zlkREPORTS_Strategy";
            }
            // The layer test sits in the join condition so that a report without a heading row
            // still matches with NULL heading columns. The WHERE clause then keeps either the
            // matching heading or that NULL row.
            string query = $@"SELECT r.ID, r.Name, r.Description, r.DisplayGroup, r.AllowFilter, r.WarnNoFilter, h.Heading, h.SubHeading, h.Footer 
         FROM {tablename} r WITH (NOLOCK) LEFT JOIN dbo.RPT_Headings h WITH (NOLOCK) ON r.ID=h.ReportID AND @LayerID=h.LayerID
         WHERE (h.LayerID=@LayerID OR h.LayerID IS NULL) AND r.ID=@ReportID ";

			using var dt = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, new object[] { "@LayerID", rsLayerType.ID, "@ReportID", reportID });
			// If several rows come back, the last one wins. With no rows the method returns null.
			foreach (DataRow row in dt.Rows)
			{
				reportInfo = LoadDataFromRow(row, rsLayerType);
			}
			return reportInfo;
		}

		/// <summary>
		/// Loads a report info, standard, from the standard report definition tables
		/// </summary>
		/// <param name="row">datarow being loaded</param>
		/// <param name="rsLayerType">layer type</param>
		/// <returns>The loaded report info object</returns>
		public static ReportInfo LoadDataFromRow(DataRow row, RoadsoftLayerType rsLayerType)
		{
			// Ten arguments select the protected constructor, so Title is set to Name. Heading
			// columns come from a LEFT JOIN and may be DBNull, hence ToSafeString. The two (bool)
			// casts throw if AllowFilter or WarnNoFilter is NULL in the table.
			ReportInfo info = new ReportInfo(row["ID"].ToString(),
				row["Name"].ToString(),
				row["Description"].ToString(),
				row["DisplayGroup"].ToSafeString(),
				(bool)row["AllowFilter"],
				(bool)row["WarnNoFilter"],
				row["Heading"].ToSafeString(),
				row["SubHeading"].ToSafeString(),
				row["Footer"].ToSafeString(),
				rsLayerType);
			// A report with any saved heading, subheading or footer starts out using the user's
			// headings. Otherwise it starts with the standard definition.
			info.UseDefinedHeadings = info.UserDefinedHeadingsAvailable;
			return info;
		}
		/// <summary>
		/// Reports the list of valid report Groups (display groups) in Strategy report lists
		/// </summary>
		/// <returns>The list of strategy display groups.</returns>
		public static List<string> GetStrategyDisplayList()
		{
			List<string> dgList = new List<string>();
			// Display groups come only from the strategy table, distinct and sorted. A NULL group
			// is added as the ToSafeString result.
			string query = "SELECT distinct DisplayGroup FROM [dbo].[zlkREPORTS_Strategy] ORDER BY DisplayGroup";
			using var dt = VELVATEC.Common.DB.DALUtils.DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
			foreach (DataRow row in dt.Rows)
			{
				dgList.Add(row["DisplayGroup"].ToSafeString());
			}
			return dgList;
		}

		#endregion

		#region functions - logic

		public override bool Equals(object obj)
		{
			return this.Equals(obj as ReportInfo);
		}

		public bool Equals(ReportInfo other)
		{
			// The exact runtime type must match, so a ReportInfo and a derived report with the
			// same ID are not equal. ID comparison ignores case.
			return other != null &&
					GetType() == other.GetType() &&
					ID.EqualsIgnoreCase(other.ID);
		}

		public static bool operator ==(ReportInfo lhs, ReportInfo rhs)
		{
			// This null check on the left side is needed because lhs.Equals would throw on a null
			// reference. Two nulls compare equal.
			if (ReferenceEquals(lhs, null))
				return ReferenceEquals(rhs, null);
			return lhs.Equals(rhs);
		}

		public static bool operator !=(ReportInfo lhs, ReportInfo rhs)
		{
			return !(lhs == rhs);
		}

		public override int GetHashCode()
		{
			return StringComparer.OrdinalIgnoreCase.GetHashCode(ID ?? string.Empty);
		}

		public override string ToString()
		{
			// The format is "ID: Name", for example "R12: Pavement Summary".
			return string.Format("{0}: {1}", _ID, _Name);
		}

        #endregion

        #region INotifyPropertyChanged
        /// <summary>
        /// The event's backing field is excluded from serialization, so subscribers are not
        /// serialized along with the report.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            // The handler is copied to a local first, so an unsubscribe on another thread between
            // the null test and the call cannot cause a null invocation.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
                handler(this, new PropertyChangedEventArgs(propertyName));
        }
        #endregion
    }
}
