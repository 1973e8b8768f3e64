namespace VELVATEC.Roadsoft.Core
{
	using System.Collections.Generic;
	using System.Linq;
	using DALRINOR.Common.Extensions.PCL;

	/// <summary>
	/// These options will be passed into the ReportEngine constructor to ensure consistency in the appearance of all reports.
	/// </summary>
	public class ReportEngineOptions
	{
		/// <summary>
		/// Null or empty means the override falls back to ReportID.
		/// </summary>
		string _OverrideReportID;
		const string JALLETEC_HEADER = "Northwind Highway Authority";
		const string JALLETEC_DISCLAIMER = "Disclaimer:  Crash information is conditioned upon your agreement to comply with the requirements of federal law.  JALLETEC provides access to this information with the understanding that it will be used strictly for scientific research purposes and/or for governmental purposes by governmental units.  JALLETEC authorizes no other use of this privileged information.  JALLETEC does not waive any privilege based on this limited release of information.";

		/// <summary>
		/// Gets or sets a value indicating whether the report allows a filter overlay to be displayed.
		/// </summary>
		public bool AllowsFilter
		{
			get;
			set;
		}

		/// <summary>
		/// If true, the report should only generate the report for exporting and not allow to be shown/printed directly.
		/// </summary>
		public bool ExportOnly
		{
			get;
			set;
		}

		/// <summary>
		/// Default string that will be inserted into the Footer section of the report when the report is displayed.
		/// </summary>
		public string Footer
		{
			get;
			set;
		}

		/// <summary>
		/// Header information that is displayed on the report as a section header, and used on export as the export document title.
		/// </summary>
		public string Header
		{
			get;
			set;
		}

		/// <summary>
		/// The master list of images that can be requested.
		/// </summary>
		public Dictionary<string, object> Images
		{
			get;
			set;
		}

		/// <summary>
		/// If true, a single-record report will have a summary title page.
		/// </summary>
		public bool IncludeCoverSheet
		{
			get;
			set;
		}

		/// <summary>
		/// These return fixed constants and have no setter, so every report shows the same agency
		/// header and disclaimer.
		/// </summary>
		public string MDOTdisclaimer
		{
			get { return JALLETEC_DISCLAIMER; }
		}

		public string MDOTheader
		{
			get { return JALLETEC_HEADER; }
		}

		/// <summary>
		/// Used in the event that during a turn around a report needs to modified.
		/// </summary>
		public string OverrideReportID 
		{
			// Both null and "" return ReportID, so setting an empty string clears the override and
			// does not blank the ID.
			get 
			{ 
				if(_OverrideReportID.IsNullOrEmpty())
					return this.ReportID;
				return _OverrideReportID; 
			}
			set { _OverrideReportID = value; }
		}

		/// <summary>
		/// ReportID is used to select the layout from legacy ReportGenerator
		/// </summary>
		public string ReportID
		{
			get;
			set;
		}

		/// <summary>
		/// Header information that is displayed on the report under the section header, but not used on export.
		/// </summary>
		public string Subheader
		{
			get;
			set;
		}

		/// <summary>
		/// If true, the report will allow groups/sections to be displayed on the report.
		/// </summary>
		public bool ShowGroups
		{
			get;
			set;
		}

		/// <summary>
		/// If true, the report will allow memo fields to be displayed on the report.
		/// </summary>
		public bool ShowMemos
		{
			get;
			set;
		}

		/// <summary>
		/// Initializes the report engine options.
		/// </summary>
		/// <param name="reportID">
		/// Id of the report to generate.
		/// </param>
		/// <param name="header">
		/// Header information that is displayed on the report as a section header, and used on export as the export document title.
		/// </param>
		/// <param name="includeCoverSheet">
		/// If true, a single-record report will have a summary title page.
		/// </param>
		/// <param name="overrideReportID">
		/// Used in the event that during a turn around a report needs to modified.
		/// </param>
		/// <param name="showGroups">
		/// If true, the report will allow groups/sections to be displayed on the report.
		/// </param>
		/// <param name="showMemos">
		/// If true, the report will allow memo fields to be displayed on the report.
		/// </param>
		public ReportEngineOptions(string reportID, string header = "", bool includeCoverSheet = false, string overrideReportID = "", bool showGroups = true, bool showMemos = true)
		{
			this.ReportID = reportID;
			this.Header = header;
			this.IncludeCoverSheet = includeCoverSheet;
			this._OverrideReportID = overrideReportID;
			this.ShowGroups = showGroups;
			this.ShowMemos = showMemos;

			// Always created here, so AddImage and readers never see a null collection unless a
			// caller assigns one later.
			Images = new Dictionary<string, object>();
		}

		/// <summary>
		/// Initializes the report engine options with all blank values.
		/// </summary>
		public ReportEngineOptions() : this(string.Empty, string.Empty, false, string.Empty, true, true)
		{
		}

		/// <summary>
		/// Add a new image if one does not exist in the Images collection already.
		/// </summary>
		/// <param name="fieldName">
		/// Image tag name.
		/// </param>
		/// <param name="image">
		/// Image object to insert into the collection.
		/// </param>
		public void AddImage(string fieldName, object image)
		{
			// The first image added under a name wins, and later ones for the same name are
			// dropped without error. A null fieldName throws from the dictionary.
			if (Images.ContainsKey(fieldName))
			{
				return;
			}

			Images.Add(fieldName, image);
		}
	}
}
