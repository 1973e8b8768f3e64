using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using C1.Win.FlexReport;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.Filter;

using VisualHint.SmartPropertyGrid;
using PropertyChangedEventArgs = System.ComponentModel.PropertyChangedEventArgs;

namespace VELVATEC.Roadsoft.Core.Reports
{
	public abstract class ReportEngine : IDisposable, INotifyPropertyChanged
	{
		#region Properties
		public virtual bool AllowsEmptyReport
		{
			get
			{
				return false;
			}
		}

		public List<string> DisplayGroupList
		{
			get
			{
				// Groups are compared after trimming for the empty and "Dashboard" checks, but the
				// untrimmed value is what gets returned and deduplicated.
				return ReportInfoList
					.Where(ri => !ri.DisplayGroup.Trim().IsNullOrEmpty() && ri.DisplayGroup.Trim() != "Dashboard")
					.Select(ri => ri.DisplayGroup)
					.Distinct()
					.OrderBy(i => i)
					.ToList();
			}
		}

		public ReportEngineOptions Options { get; set; }

		public virtual DataTable ReportDataTable
		{
			get
			{
				if (ReportDataSet == null)
				{
					return null;
				}
                // Only the first table is exposed. Derived engines with more tables map subreports
                // through SubreportDataSourceIndexes.
                return ReportDataSet.Tables[0];
			}
		}

		public DataSet ReportDataSet { get; set; }

		public virtual Dictionary<string, Image> ReportFieldImageValues
		{
			get
			{
				return new Dictionary<string, Image>();
			}
		}

		public virtual Dictionary<string, string> ReportFieldTextValues
		{
			get
			{
				return new Dictionary<string, string>();
			}
		}

		public virtual Dictionary<string, bool> ReportFieldVisibility
		{
			get
			{
				return new Dictionary<string, bool>();
			}
		}

		[Obsolete("ReportFilenameWithoutExtension replaces Report File")]
		public string ReportFile
		{
			get
			{
				// Built from ReportFilenameWithoutExtension, so this throws in any engine that
				// doesn't override it.
				return Path.Combine(CoreUtils.ReportsPath, this.ReportFilenameWithoutExtension + ".xml");
			}
		}

		public virtual string ReportFilenameWithoutExtension
		{
			get
			{
				throw new NotImplementedException(GetType().Name + " hasn't implemented ReportFilenameWithoutExtension");
			}
		}

		public virtual bool HasReportFile
		{
			get
			{
				return true;
			}
		}

		public virtual void BuildReport(C1FlexReport flexReport, FilterBuilder filterBuilder, Graphics graphics)
		{
		}

		public ReportEngineSettings ReportFormSettings { get; }

		public List<ReportInfo> ReportInfoList { get; protected set; }

		public RoadsoftLayerType RSLayerType { get; }

		public virtual Dictionary<string, byte> SubreportDataSourceIndexes
		{
			get
			{
				return new Dictionary<string, byte>();
			}
		}

		private List<UserReportInfo> UserReportInfoList
		{
			get
			{
				return ReportInfoList.Where(ri => ri is UserReportInfo).Select(ri => ri as UserReportInfo).ToList();
			}
		}
		#endregion

		protected ReportEngine(RoadsoftLayerType rsLayertype, ReportEngineSettings reportFormSettings)
		{
			// The Type is passed in, then used to get the list of reports
			RSLayerType = rsLayertype;
			// With Unknown, ReportInfoList stays null. Members that enumerate it, such as
			// DisplayGroupList and the user report methods, would then throw.
			if (rsLayertype != RoadsoftLayerType.Unknown)
			{
				ReportInfoList = ReportInfo.GetReportList(RSLayerType);
			}
			ReportFormSettings = reportFormSettings;
		}

		protected ReportEngine(RoadsoftLayerType rsLayertype, ReportEngineSettings reportFormSettings, List<ReportInfo> reportInfoList)
		{
			// The Type is passed in, then use the list provided
			RSLayerType = rsLayertype;
			ReportInfoList = reportInfoList;
			ReportFormSettings = reportFormSettings;
		}

		protected static Dictionary<string, string> CreateDictionaryWithUniqueLabels(List<string> labels)
		{
			// Iterate through the passed in labels.
			// If the label doesn't already have an entry in the dictionary, then add it to the Dictionary with the value being its 1-based position
			// If the label already has an entry, then loop through trying to create a new label by appending a number to the end: ex. "Label - 1" "Label - 2"
			// Return back a dictionary that has the unique labels as the keys and the 1-based position of the label in the list as the values
			var labelDictionary = new Dictionary<string, string>();
			for (var i = 0; i < labels.Count; i++)
			{
				if (!labelDictionary.ContainsKey(labels[i]))
				{
					// Keys are the labels, values the 1-based position as text. For
					// ["A","B","A","A"] the result is A=1, B=2, "A - 1"=3, "A - 2"=4.
					labelDictionary.Add(labels[i], string.Format("{0}", i + 1));
				}
				else
				{
					// A repeated label gets the lowest free " - n" suffix, counting from 1. The
					// loop always ends because each pass tries a new suffix.
					var j = 1; // postfix
					while (true)
					{
						var s = string.Format("{0} - {1}", labels[i], j);
						if (!labelDictionary.ContainsKey(s))
						{
							labelDictionary.Add(s, string.Format("{0}", i + 1));
							break;
						}
						j++;
					}
				}
			}
			return labelDictionary;
		}

		public virtual void ClearLookupCache()
		{
			// Do nothing by default
		}

		public bool GenerateReportData(string reportID, FilterBuilder filterBuilder)
		{
			// Clear the data first
			ReportDataSet = null;

			using (var connection = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
			{
				connection.Open();

				// Check if there is a Filter
				var hasFilter = filterBuilder != null && filterBuilder.HasCriteria;

				// Generate the Filter RoadList if there is a filter. Note: It's CRITICAL that CreateFilterTempTable is called on the same connection
				if (hasFilter)
				{
					// The temp table holds the filtered road list and lives only on this
					// connection. GenerateReportDataSet must get this same open connection, or the
					// filtered query cannot see it.
					filterBuilder.CreateFilterTempTable(connection);
				}

				// Populate the Report DataSet
				return GenerateReportDataSet(reportID, connection, hasFilter);
			}
		}

		// Allows the caller to pass its own connection into the report generation
		public bool GenerateReportDataFromInterface(ref ReportInfo reportInfo, SqlConnection connection)
		{
			// Nuke the data
			ReportDataSet = null;
			// This path always reports the data as filtered. The caller's connection is expected
			// to already carry the filter temp table.
			bool hasFilter = true;
			// Populate the Report DataSet
			bool success = GenerateReportDataSet(reportInfo.ID, connection, hasFilter);
			// Options must be set before this call, otherwise this line throws after the data has
			// already been built.
			reportInfo.OverrideID = Options.OverrideReportID;
			return success;
		}

		// Gets the User Report Info found by the name and type specified.
		// Returns Null if not found.
		private UserReportInfo GetUserReportInfo(string name, string reportID)
		{
			// Check if the list has anything in it first
			var uriList = UserReportInfoList;
			// An empty list gives null early, so callers treat "no user reports" the same as "not
			// found".
			if ((uriList == null) || (uriList.Count == 0))
			{
				return null;
			}

			// Search through the list for the Named report
			return uriList.FirstOrDefault(i => i.ID.EqualsIgnoreCase(reportID) && i.Name.EqualsIgnoreCase(name));
		}

		public virtual void InitializeReportOptions(string reportID, object[] args)
		{
			throw new NotImplementedException("InitializeReportOptions has not been implemented for this ReportEngine.");
		}

		// Gets called when the user hyper-link property is clicked
		public virtual void PropertyGrid_HyperLinkPropertyClicked(PropertyGrid propertyGrid, string propertyTag)
		{
			// Do nothing by default
		}

		// Report engine needs to override this and verify that the correct options are set before printing
		public virtual bool RequiredReportOptionsSet(string reportID, bool isFiltered, out string message)
		{
			message = string.Empty;
			return true;
		}

		public virtual void SetupC1ReportCustomLayout(C1FlexReport c1Report)
		{
			// Do nothing by default
		}

		// Return a list of names in alphabetical order
		public Dictionary<string, List<string>> UserExportLayoutGetList(string reportID)
		{
			var userNames = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
			const string query = "SELECT LayoutName, ColumnNames FROM dbo.RPT_ExportFieldLayout WHERE ReportID=@ReportID AND LayerID=@LayerID ORDER BY LayoutName";
			using (var dataTable = DAL.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, query, "@ReportID", reportID, "@LayerID", (int)RSLayerType))
			{
				foreach (DataRow row in dataTable.Rows)
				{
					var colNames = row["ColumnNames"].ToString();
					// Keys compare case-insensitively, so two layouts whose names differ only in
					// case make Add throw. An empty ColumnNames value gives a list holding one
					// empty string.
					userNames.Add(row["LayoutName"].ToString(), colNames.Split(',').ToList());
				}
			}

			return userNames;
		}

		public void UserExportLayoutDelete(string reportID, string layoutName)
		{
			// LayoutName is trimmed here as in save, so the delete matches a name saved with
			// surrounding spaces.
			const string query = "DELETE FROM dbo.RPT_ExportFieldLayout " +
								 "WHERE LayerID=@LayerID AND ReportID=@ReportID AND LayoutName=@LayoutName";

			DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, query,
										"@LayerID", (int)RSLayerType,
										"@ReportID", reportID,
										"@LayoutName", layoutName.Trim());
		}

		public void UserExportLayoutSave(string reportID, string layoutName, List<string> visibleColumnNames, bool layoutExists)
		{
			string query;
			// The caller decides between UPDATE and INSERT. If layoutExists is wrong, the update
			// changes no row, or the insert adds a second row with the same name.
			if (layoutExists)
			{
				query = "UPDATE dbo.RPT_ExportFieldLayout " +
						"SET ColumnNames=@ColumnNames " +
						"WHERE LayerID=@LayerID AND ReportID=@ReportID AND LayoutName=@LayoutName";

				DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, query,
											"@LayerID", (int)RSLayerType,
											"@ReportID", reportID,
											"@LayoutName", layoutName.Trim(),
											"@ColumnNames", String.Join(",", visibleColumnNames.ToArray()));
			}
			else
			{
				// The INSERT lists no columns, so values go in table column order: LayerID,
				// ReportID, LayoutName, ColumnNames.
				query = "INSERT INTO dbo.RPT_ExportFieldLayout " +
						"SELECT @LayerID, @ReportID, @LayoutName, @ColumnNames";

				DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, query,
											"@LayerID", (int)RSLayerType,
											"@ReportID", reportID,
											"@LayoutName", layoutName.Trim(),
											"@ColumnNames", String.Join(",", visibleColumnNames.ToArray()));
			}
		}

		// Checks to see if the name exists
		public bool UserReportNameExists(string name, string reportID)
		{
			return GetUserReportInfo(name, reportID) != null;
		}

		protected virtual string UserReportParameterValueList(string reportID)
		{
			// Do nothing by default
			return String.Empty;
		}

		// Delete the report from the User Reports data table and then remove it from the List in memory
		public void UserReportDelete(string reportID, string name)
		{
			// Name is not trimmed here, unlike the layout methods, so it must match the stored
			// name exactly as saved.
			const string query = "DELETE FROM dbo.RPT_UserDefined " +
				                 "WHERE LayerID=@LayerID AND ReportID=@ReportID AND Name=@Name";

			DAL.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, query,
													"@LayerID", (int)RSLayerType,
													"@ReportID", reportID,
													"@Name", name);

			// Remove it from the memory
			var uri = GetUserReportInfo(name, reportID);
			// The row is deleted first. If the report is not in memory, only the database row
			// goes.
			if (uri != null)
			{
				ReportInfoList.Remove(uri);
			}
		}

		public ReportInfo UserReportSave(string reportID, string name, string description, short filterID, bool includeCoverSheet, ReportInfo reportInfo)
		{
			// Get the Parameter List
			var parameterList = UserReportParameterValueList(reportID);
			// Separate parameters by a TAB
			if (!parameterList.IsNullOrEmpty())
			{
				// Name/value pairs are tab-separated. The tab goes in only when the engine
				// supplied parameters, so the list never starts with an empty entry.
				parameterList += "\t";
			}

			// Add IncludeCoverSheet
			parameterList = parameterList + "IncludeCoverSheet\t" + includeCoverSheet + "\tUseDefinedHeadings\t" + reportInfo.UseDefinedHeadings;

			DAL.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.RPT_UserReportSave",
															"@LayerID", (int)RSLayerType,
															"@ReportID", reportID,
															"@Name", name,
															"@Description", description,
															"@FilterID", filterID,
															"@Heading", reportInfo.UserHeading,
															"@SubHeading", reportInfo.UserSubHeading,
															"@Footer", reportInfo.UserFooter,
															"@ParameterList", parameterList);

			// Check to see if UserReportInfo exists in memory - if it doesn't then create it
			var uri = GetUserReportInfo(name, reportID);
			if (uri == null)
			{
				uri = new UserReportInfo(reportID, name, reportInfo.Title, description, filterID, reportInfo.UserHeading, reportInfo.UserSubHeading, reportInfo.UserFooter, parameterList, reportInfo.AllowFilter, reportInfo.WarnNoFilter, RSLayerType);
				// Set again after the constructor so the value copied from reportInfo is what ends
				// up on the entry.
				uri.AllowFilter = reportInfo.AllowFilter;
				ReportInfoList.Add(uri);
			}
			else
			{
				// If it does - just update the properties
				uri.Description = description;
				uri.FilterID = filterID;
				uri.UserHeading = reportInfo.UserHeading;
				uri.UserSubHeading = reportInfo.UserSubHeading;
				uri.UserFooter = reportInfo.UserFooter;
				uri.ParameterList = parameterList;
				uri.AllowFilter = reportInfo.AllowFilter;
			}
			return uri;
		}

		protected abstract bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered);

		public abstract void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum);

	    #region IDisposable/INotifyPropertyChanged Implementation

		[NonSerialized]
		bool _Disposed;

		[NonSerialized]
		bool _IsDisposing;

		[NonSerialized]
		protected object _DisposeLock;

		[NonSerialized]
		bool _OnDisposingRaised;

		[field: NonSerialized]
		public event EventHandler Disposed;

		[field: NonSerialized]
		public event EventHandler Disposing;

		[Browsable(false)]
		public bool IsDisposed
		{
			get
			{
				return _Disposed;
			}
		}

		[Browsable(false)]
		public bool IsDisposing
		{
			[DebuggerStepThrough]
			get
			{
				return _IsDisposing;
			}

			[DebuggerStepThrough]
			protected set
			{
				_IsDisposing = value;
			}
		}

		public void Dispose()
		{
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		void IDisposable.Dispose()
		{
			Dispose();
		}

		protected virtual void Dispose(bool disposing)
		{
			if (disposing)
			{
				// A second Dispose call returns here without raising events again.
				if (Equals(_Disposed, true))
				{
					return;
				}

				// The lock object is created lazily and only once, even if threads race to
				// dispose.
				Interlocked.CompareExchange(ref _DisposeLock, new object(), null);

				lock (_DisposeLock)
				{
					// IsDisposing is true only while Disposing handlers run. Disposed is raised
					// after the flags are final.
					_IsDisposing = true;

					OnDisposing();

					_Disposed = true;
					_IsDisposing = false;

					OnDisposed();
				}
			}
		}

		protected virtual void OnDisposed()
		{
			var eh = Disposed;

			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}
		}

		protected virtual void OnDisposing()
		{
			// Guards against raising Disposing twice if a derived class calls this directly.
			if (_OnDisposingRaised)
			{
				return;
			}

			var eh = Disposing;

			if (eh != null)
			{
				eh(this, EventArgs.Empty);
			}

			_OnDisposingRaised = true;
		}

		[field: NonSerialized]
		public event PropertyChangedEventHandler PropertyChanged;

		protected virtual void OnPropertyChanged(string propertyName)
		{
			PropertyChangedEventHandler eh = PropertyChanged;

			if (eh != null)
			{
				eh(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		/// <summary>
		/// The explicit interface event forwards to the public event, so both subscription paths
		/// share one handler list.
		/// </summary>
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			[DebuggerStepThrough]
			add
			{
				PropertyChanged += value;
			}
			[DebuggerStepThrough]
			remove
			{
				PropertyChanged -= value;
			}
		}

		#endregion IDisposable/INotifyPropertyChanged Implementation
	}
}
