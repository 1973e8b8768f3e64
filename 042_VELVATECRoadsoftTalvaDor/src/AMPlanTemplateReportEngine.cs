/*
 * Builds the data sets for the road reports in the "AM Plan Template" display group by calling SQL
 * stored procedures, and adds the options those reports offer to a property grid. The constructor
 * drops every other report from the inherited list and strips "_AMP" from the IDs it keeps.
 * SetupReportOptions appends grid rows that are bound by property name to MileType, the three
 * GroupBy properties and RtgYearRange on this object. GenerateReportDataSet then reads those same
 * fields. A grouped report therefore needs its setup run first, or its GroupBy field is still null
 * when the generate step looks it up.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.Reports;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.SmartPropertyGrid;
using VisualHint.SmartPropertyGrid;
using System.Linq;


namespace VELVATEC.Roadsoft.TalvaDor
{
    public class AMPlanTemplateReportEngine : ReportEngine
    {
    	private enum LookupCacheItem
    	{
    		MinMaxRatingYear
    	}

    	private string _MileType;
    	/// <summary>
    	/// ClearLookupCache replaces this list with a new empty one.
    	/// </summary>
    	private List<LookupCacheItem> _LookupCache = new List<LookupCacheItem>();
    
        /// <summary>
        /// Every report from this engine gets the same base file name.
        /// </summary>
        public override string ReportFilenameWithoutExtension
        {
            get
            {
                return "Road";
            }
        }

        /// <summary>
        /// Maps the labels shown in the "Group By" lists to the suffixes that are appended to the
        /// stored procedure names. A label missing from this map makes the lookup in a generate
        /// method throw KeyNotFoundException.
        /// </summary>
        private readonly Dictionary<string, string> _ReportGrouping = new Dictionary<string, string>() 
        {
    		{ "Legal System", "Act51" }
    		, { "City/Twp", "CityTwp" }
		};

		/// <summary>
		/// The keys are the labels offered in the "Mileage Type" list and the values stored in
		/// _MileType. The first key enumerated becomes the default in
		/// SetupReportOptions_MileageType.
		/// </summary>
		private readonly Dictionary<string, string> _MileageType = new Dictionary<string, string>() 
        {
			{ "Centerline", "Center" }
			, { "Lane", "Lane" }
		};

		public AMPlanTemplateReportEngine(ReportEngineSettings reportFormSettings) : base(RoadsoftLayerType.Road, reportFormSettings) 
        {
            // The loop walks backwards so that removing an entry never shifts the indexes still to
            // be visited.
            for (int i = (base.ReportInfoList.Count - 1); i >= 0; i--)
            {
                ReportInfo ri = base.ReportInfoList[i];
                if (ri.DisplayGroup == "AM Plan Template")
                {
                    // For example, "RtgHist_IBR_AMP" gets OverrideID "RtgHist_IBR" and default
                    // export name "RtgHistIBR", since underscores are also removed for the file
                    // name.
                    ri.OverrideID = ri.ID.Replace("_AMP", string.Empty);
                    ri.DefaultExportFileName = ri.OverrideID.Replace("_", string.Empty);
                }
                else 
                {
                    base.ReportInfoList.Remove(ri);    
                }
            }

            // Goes through the property setter, so OnPropertyChanged fires for the initial value
            // of 10.
            this.RtgYearRange = 10;
        }

        public override void ClearLookupCache()
        {
        	_LookupCache = new List<LookupCacheItem>();
        }

        protected override bool GenerateReportDataSet(string reportID, SqlConnection connection, bool isFiltered)
        {
            RoadReportID roadReportID;
            // The result of TryParse is ignored. On failure roadReportID holds the enum's default
            // value, and the switch acts only if that value matches one of the cases.
            Enum.TryParse(reportID, true, out roadReportID);
            switch (roadReportID)
            {
                case RoadReportID.Act51Twp_AMP:
                    GenerateReportDataSet_Act51Twp(connection, isFiltered);
                    break;
                case RoadReportID.LatestIBRSum_AMP:
                    GenerateReportDataSet_LatestIBRSum(connection, isFiltered);
                    break;

                case RoadReportID.LatestSurfSum_AMP:
                    GenerateReportDataSet_LatestSurfSum(connection, isFiltered);
                    break;

                case RoadReportID.RtgHist_IBR_AMP:
                    GenerateReportDataSet_RtgHistIBR(connection, isFiltered);
                    break;

                case RoadReportID.RtgSumRange_AMP:
                    GenerateReportDataSet_RtgSumRange(connection, isFiltered);
                    break;

                case RoadReportID.SurfTwp_AMP:
                    GenerateReportDataSet_SurfTwp(connection, isFiltered);
                    break;
            }

            // Reports success only when the first table has at least one row. An empty result
            // counts the same as no data set.
            return (base.ReportDataSet != null && base.ReportDataSet.Tables.Count > 0 && base.ReportDataSet.Tables[0].Rows.Count > 0);
        }

        private void GenerateReportDataSet_Act51Twp(SqlConnection connection, bool isFiltered)
        {
            bool isLaneMileage = false;
        	// _MileType holds a key of _MileageType, so only "Lane" turns on lane mileage and
        	// anything else means centerline.
        	if (_MileType == "Lane")
	    	{
	    		isLaneMileage = true;
	    	}

            // Parameters are passed as alternating name/value pairs.
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_Act51Twp", 0x1, new object[] { "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage });
        }

        private void GenerateReportDataSet_LatestIBRSum(SqlConnection connection, bool isFiltered)
        {
	    	// Translates the grid label into a procedure suffix. A null label, meaning the options
	    	// were never set up, throws ArgumentNullException here.
	    	string latestIBRSumGroupBy = _ReportGrouping[this.LatestIBRSumGroupBy];
	    	// The suffix is concatenated into the procedure name, so only these five names can
	    	// reach the call. For example, "City/Twp" maps to "CityTwp" and calls
	    	// dbo.ROADRPT_LatestIBRSum_CityTwp.
	    	if (latestIBRSumGroupBy != "Act51" 
	    		&& latestIBRSumGroupBy != "NFC" 
	    		&& latestIBRSumGroupBy != "SurfType" 
	    		&& latestIBRSumGroupBy != "SurfSubType" 
	    		&& latestIBRSumGroupBy != "CityTwp"
	    		)
	       	{
	       		throw new ArgumentOutOfRangeException("Invalid Grouping value: " + this.LatestIBRSumGroupBy);
	       	}

	       	bool isLaneMileage = false;
        	if (_MileType == "Lane")
	    	{
	    		isLaneMileage = true;
	    	}

            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_LatestIBRSum_" + latestIBRSumGroupBy, 0x1, new object[] { "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage });
        }
        
        private void GenerateReportDataSet_LatestSurfSum(SqlConnection connection, bool isFiltered)
        {
	    	// "Legal System" maps to "Act51", which calls dbo.ROADRPT_LatestSurfSum_Act51.
	    	string latestSurfSumGroupBy = _ReportGrouping[this.LatestSurfSumGroupBy];
	    	if (latestSurfSumGroupBy != "Act51" 
	    		&& latestSurfSumGroupBy != "NFC" 
	    		&& latestSurfSumGroupBy != "SurfType" 
	    		&& latestSurfSumGroupBy != "SurfSubType" 
	    		&& latestSurfSumGroupBy != "CityTwp"
	    		)
	       	{
	       		throw new ArgumentOutOfRangeException("Invalid Grouping value: " + this.LatestSurfSumGroupBy);
	       	}

	       	bool isLaneMileage = false;
        	if (_MileType == "Lane")
	    	{
	    		isLaneMileage = true;
	    	}

            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_LatestSurfSum_" + latestSurfSumGroupBy, 0x1, new object[] { "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage });
        }

        
        private void GenerateReportDataSet_RtgHistIBR(SqlConnection connection, bool isFiltered)
        {
            // This report takes no mileage or grouping parameters, matching the empty case for it
            // in SetupReportOptions.
            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgHistIBR", 0x1, new object[] { "@IsFiltered", isFiltered });
        }

        private void GenerateReportDataSet_RtgSumRange(SqlConnection connection, bool isFiltered)
        {
        	string rtgSumGroupBy = _ReportGrouping[this.RtgSumGroupBy];
	    	if (rtgSumGroupBy != "Act51" 
	    		&& rtgSumGroupBy != "NFC" 
	    		&& rtgSumGroupBy != "SurfType" 
	    		&& rtgSumGroupBy != "SurfSubType" 
	    		&& rtgSumGroupBy != "CityTwp"
	    		)
	       	{
	       		throw new ArgumentOutOfRangeException("Invalid Grouping value: " + this.RtgSumGroupBy);
	       	}

	       	bool isLaneMileage = false;
        	if (_MileType == "Lane")
	    	{
	    		isLaneMileage = true;
	    	}

		 	// Only negative values fall back to 10. The grid validator keeps edits within 1 to 10,
		 	// but the property setter itself accepts any short.
		 	if (_RtgYearRange < 0)
	    	{
	    		_RtgYearRange = 10;
	    	}
            
        	// calcualte the years based on the current date
        	int endYear = DateTime.Now.Year;
        	// January through March still count as the previous year. In March of year Y, endYear
        	// is Y-1; in April, it is Y.
        	if (DateTime.Now.Month <= 3)
        	{
        		endYear -= 1;
        	}
        	
        	// The start year is inclusive: with a range of 10 and endYear Y, the start is Y-9, so
        	// ten years are passed in total.
        	int i = (endYear - _RtgYearRange) + 1;

            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_RtgSumRange_" + rtgSumGroupBy, 0x1, new object[] 
            { 
            	"@IsFiltered", isFiltered,
            	"@IsLaneMileage", isLaneMileage,
            	"@RSMStartYear", i,
            	"@RSMEndYear", endYear
            });
        }
        
        private void GenerateReportDataSet_SurfTwp(SqlConnection connection, bool isFiltered)
        {
	    	bool isLaneMileage = false;
        	if (_MileType == "Lane")
	    	{
	    		isLaneMileage = true;
	    	}

            base.ReportDataSet = Procs.GetDataSet(connection, "dbo.ROADRPT_SurfTwp", 0x1, new object[] { "@IsFiltered", isFiltered, "@IsLaneMileage", isLaneMileage });
        }

        public override void SetupReportOptions(ReportInfo reportInfo, PropertyGrid propertyGrid, PropertyEnumerator rootEnum)
        {
            RoadReportID roadReportID;
            // Report IDs that do not parse get no extra options.
            if (!Enum.TryParse(reportInfo.ID, true, out roadReportID))
            {
                return;
            }
            switch (roadReportID)
            {
                case RoadReportID.Act51Twp_AMP:
                case RoadReportID.SurfTwp_AMP:
                	SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
					
                case RoadReportID.LatestIBRSum_AMP:
					SetupReportOptions_LatestIBRSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                	break;

                case RoadReportID.LatestSurfSum_AMP:
					SetupReportOptions_LatestSurfSum(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
                	break;
                	
                case RoadReportID.RtgHist_IBR_AMP:
                    break;

                case RoadReportID.RtgSumRange_AMP:
                	SetupReportOptions_RtgSumRange(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					SetupReportOptions_MileageType(propertyGrid, rootEnum, reportInfo as UserReportInfo);
					break;
            }           
        }

        /// <summary>
        /// Restores the saved "MileType" parameter only if it is a known key. Otherwise it keeps
        /// the current _MileType, and if that is empty it takes the first key.
        /// </summary>
        private void SetupReportOptions_MileageType(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
            if (reportInfo != null)
            {
                string value = reportInfo.GetParameterValue("MileType");
                // IsNullOrEmpty is called as an extension, so a null parameter value does not
                // throw here.
                if (!value.IsNullOrEmpty() && _MileageType.ContainsKey(value))
                {
                    _MileType = value;
                }
            }

            if (_MileType.IsNullOrEmpty())
            {
				// set to default if not initialized, the first element
                _MileType = _MileageType.First().Key;
            }
            
            // The row is bound by name to the MileType property on this object. It is shown as a
            // list restricted to the _MileageType keys.
            PropertyEnumerator dr = propertyGrid.AppendProperty(
            	rootEnum,
            	0,
                "Mileage Type", 
                this, 
                "MileType", 
                string.Empty,
                new PropertyValueDisplayedAsAttribute(_MileageType.Keys));
            dr.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }

        public string MileType
        {
            [DebuggerStepThrough]
            get
            {
                return this._MileType;
            }

            // The setter does not check the value against _MileageType. It raises
            // OnPropertyChanged only on an actual change.
            set
            {
                if (_MileType != value)
                {
                    _MileType = value;
                    OnPropertyChanged("MileType");
                }
            }
        }

		private string _LatestIBRSumGroupBy;
		
        /// <summary>
        /// The saved report parameter is not read. Each setup resets the grouping to "City/Twp",
        /// the only option offered.
        /// </summary>
        private void SetupReportOptions_LatestIBRSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
			List<string> latestIBRSumGroupOptions = new List<string>()
			{
				"City/Twp"
			};
            _LatestIBRSumGroupBy = "City/Twp";

			PropertyEnumerator dr = propertyGrid.AppendProperty(
				rootEnum,
				0,
				"Group By",
				this,
				"LatestIBRSumGroupBy",
				string.Empty,
				new PropertyValueDisplayedAsAttribute(latestIBRSumGroupOptions)
			);
			dr.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }
        
		public string LatestIBRSumGroupBy
        {
            [DebuggerStepThrough]
            get
            {
                return this._LatestIBRSumGroupBy;
            }

            set
            {
                if (_LatestIBRSumGroupBy != value)
                {
                    _LatestIBRSumGroupBy = value;
                    OnPropertyChanged("LatestIBRSumGroupBy");
                }
            }
        }


		private string _LatestSurfSumGroupBy;
		
        /// <summary>
        /// Restores a saved "LatestSurfSumGroupBy" value if it is one of the listed labels, and
        /// otherwise keeps the previous value or defaults to "City/Twp". The labels must match keys
        /// of _ReportGrouping for the generate step.
        /// </summary>
        private void SetupReportOptions_LatestSurfSum(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
	    	List<string> latestSurfSumGroupOptions = new List<string>()
	    	{
	    		"City/Twp"
	    		, "Legal System"
			};

        	if (reportInfo != null)
        	{
        		string param = reportInfo.GetParameterValue("LatestSurfSumGroupBy");
        		if (!param.IsNullOrEmpty() && latestSurfSumGroupOptions.Contains(param))
        		{
        			_LatestSurfSumGroupBy = param;
        		}
        	}
            
            if (_LatestSurfSumGroupBy.IsNullOrEmpty())
            {
				// set to default, the first element
				_LatestSurfSumGroupBy = latestSurfSumGroupOptions.First();;
            }

			PropertyEnumerator dr = propertyGrid.AppendProperty(
            	rootEnum,
            	0,
                "Group By", 
                this,
                "LatestSurfSumGroupBy",
                string.Empty,
                new PropertyValueDisplayedAsAttribute(latestSurfSumGroupOptions)
            );
            dr.Property.Feel = propertyGrid.GetRegisteredFeel("list");
        }
        
		public string LatestSurfSumGroupBy
        {
            [DebuggerStepThrough]
            get
            {
                return this._LatestSurfSumGroupBy;
            }

            set
            {
                if (_LatestSurfSumGroupBy != value)
                {
                    _LatestSurfSumGroupBy = value;
                    OnPropertyChanged("LatestSurfSumGroupBy");
                }
            }
        }        

		private string _RtgSumGroupBy;
        
        /// <summary>
        /// Grouping is fixed to "Legal System". The year count is edited with an up-down control
        /// whose validator limits it to 1 through 10.
        /// </summary>
        private void SetupReportOptions_RtgSumRange(PropertyGrid propertyGrid, PropertyEnumerator rootEnum, UserReportInfo reportInfo)
        {
			List<string> RtgSumGroupOptions = new List<string>()
			{
	    		"Legal System"
			};
        	_RtgSumGroupBy = "Legal System";
        	PropertyEnumerator dr1 = propertyGrid.AppendProperty(
				rootEnum,
				0,
				"Group By",
				this,
				"RtgSumGroupBy",
				string.Empty,
				new PropertyValueDisplayedAsAttribute(RtgSumGroupOptions)
			);
			dr1.Property.Feel = propertyGrid.GetRegisteredFeel("list");

            // Binds to RtgYearRange, which is the value GenerateReportDataSet_RtgSumRange reads
            // through _RtgYearRange.
            PropertyEnumerator dr = propertyGrid.AppendProperty(rootEnum, 0, "# of Years", this, "RtgYearRange", string.Empty);
            dr.Property.Value.Validator = new PropertyValidatorMinMaxEx(1, 10);
            dr.Property.Feel = propertyGrid.GetRegisteredFeel("editupdown");
        }
        
		public string RtgSumGroupBy
        {
            [DebuggerStepThrough]
            get
            {
                return this._RtgSumGroupBy;
            }

            set
            {
                if (_RtgSumGroupBy != value)
                {
                    _RtgSumGroupBy = value;
                    OnPropertyChanged("RtgSumGroupBy");
                }
            }
        }

		/// <summary>
		/// Set to 10 in the constructor and read directly by GenerateReportDataSet_RtgSumRange.
		/// </summary>
		private short _RtgYearRange;
		
		public short RtgYearRange
        {
            get
            {
                return this._RtgYearRange;
            }

            set
            {
                if (_RtgYearRange != value)
                {
                    _RtgYearRange = value;
                    OnPropertyChanged("RtgYearRange");
                }
            }
        }
    }
}
