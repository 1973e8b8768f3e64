/*
 * Gathers labelled counts from the current Roadsoft database, packages them with user, version and
 * jurisdiction details, and moves the result to and from Azure blob storage. The main constructor
 * runs a statistics procedure and adds per-module rows to one table, which ToDataTable, ToString
 * and Upload then read. Upload saves the object as XML under a name of the form date~jurisdiction.
 * GetUploadedStats lists such blobs and DownloadStatsFile loads one back into an instance. A small
 * class at the end exposes the release version as one shared AppVersion.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Threading.Tasks;
using DALRINOR.AzureStorage;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using System.Xml.Serialization;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.EntityMirroring;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Holds one snapshot: the labelled stats table, plus the version, user settings and map
    /// version info that the helper tables and reports read.
    /// </summary>
    [Serializable()]
    public class RoadsoftDataStats
    {
        /// <summary>
        /// Every storage helper created in this class is built from this one connection string.
        /// </summary>
        private const string AZURE_STORAGE_CONNECTION_STRING = "DefaultEndpointsProtocol=https;"+
                                                               "AccountName=<storage-account>;AccountKey=" +
                                                               "<storage-account-key>";

        /// <summary>
        /// Lists the containers that callers can list, read or delete from; uploads go only to
        /// AZURE_CONTAINER_CURRENT, which is also the last entry here.
        /// </summary>
        public static readonly List<string> AZURE_CONTAINERS = new List<string>() { "2018-stats", "2020-stats", "2021-stats", "2022-stats", "2023-stats", "2024-stats", "2026-stats" };
        /// <summary>
        /// This is the only container that Upload writes to.
        /// </summary>
        private const string AZURE_CONTAINER_CURRENT = "2026-stats";

        /// <summary>
        /// Removes one blob by name from whichever container the caller names, for example one
        /// taken from AZURE_CONTAINERS.
        /// </summary>
        public static void DeleteStatsFile(string fileName, string azureContainer)
        {
            var azureHelper = new AzureStorageHelper(AZURE_STORAGE_CONNECTION_STRING);
            azureHelper.DeleteFileFromContainer(azureContainer, fileName);
        }

        /// <summary>
        /// The file is then read from the temp folder under the blob's own name, so that is where
        /// the download has to land.
        /// </summary>
        public static async Task<RoadsoftDataStats> DownloadStatsFile(string fileName, string azureContainer)
        {
            RoadsoftDataStats stats = null;
            var azureHelper = new AzureStorageHelper(AZURE_STORAGE_CONNECTION_STRING);
            await azureHelper.DownloadFileFromContainer(azureContainer,fileName,Path.GetTempPath());
            var filePath = Path.Combine(Path.GetTempPath(), fileName);

            // The extension check ignores case, so ".StatsXml" also goes down the XML path; any
            // other extension uses the other loader. The as cast yields null when the loaded
            // object is of another type.
            if(Path.GetExtension(fileName).EqualsIgnoreCase(".statsxml"))
            {
                stats = PortableUtils.LoadSavedXmlSettings(filePath, typeof(RoadsoftDataStats)) as RoadsoftDataStats;
            }
            else
            {
                stats = PortableUtils.LoadSavedSettings(filePath) as RoadsoftDataStats;
            }

            // The temp copy is removed after loading; a failure here is only traced, so the loaded
            // stats are still returned.
            try
            {
                File.Delete(filePath);
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Removing temp stats file: " +
                                                   ex.ToHumanReadableString(), typeof(RoadsoftDataStats).Name);
            }

            return stats;
        }

        /// <summary>
        /// Lists the stats files uploaded to a container.
        /// </summary>
        /// <returns>A view of the upload date, jurisdiction and file name, newest first</returns>
        public static async Task<DataView>  GetUploadedStats(string azureContainer)
        {
            var table = new DataTable();
            table.Columns.Add(new DataColumn("Date", typeof(DateTime)));
            table.Columns.Add(new DataColumn("Jurisdiction", typeof(string)));
            table.Columns.Add(new DataColumn("Filename", typeof(string)));
            var azureHelper = new AzureStorageHelper(AZURE_STORAGE_CONNECTION_STRING);
            var blobs = await azureHelper.GetBlobList(azureContainer);

            // Each blob costs one extra storage call for its last-modified time, and these calls
            // are awaited one after another.
            foreach (var blob in blobs)
            {
                var lastModified = await azureHelper.GetLastModfiedDateForFile(blob);
                // Example: a blob named "yyyy-MM-dd~Name Type.statsxml", as built by Upload,
                // splits into "yyyy-MM-dd" and "Name Type", so the Jurisdiction column holds both
                // name and type. Every blob name therefore needs at least one '~'.
                var fileNameSegments = Path.GetFileNameWithoutExtension(blob).Split('~');
                var tableRow = table.NewRow();
                // The view sorts on the storage last-modified time, not on the date in the name,
                // and shows it in local time.
                tableRow["Date"] = lastModified.LocalDateTime;
                tableRow["Jurisdiction"] = fileNameSegments[1];
                tableRow["Filename"] = blob;
                table.Rows.Add(tableRow);
            }

            return new DataView(table) { Sort= "Date DESC" };
        }
        /// <summary>
        /// Backing field for FWInfoTable; it stays null until the property is first read or set.
        /// </summary>
        private DataTable _FWInfoTable;
        

        


        /// <summary>
        /// XmlIgnore keeps this table out of the saved XML, so on an instance loaded from a file
        /// the getter rebuilds it from VersionInfo.
        /// </summary>
        [XmlIgnore]
        public DataTable FWInfoTable
        {
            get
            {
                // The table is built once, on first read, as a single row of jurisdiction name,
                // type and map version. VersionInfo must be set by then, and later changes to
                // VersionInfo do not show up in the table.
                if(_FWInfoTable == null)
                {
                    _FWInfoTable = new DataTable();
                    _FWInfoTable.TableName = "FWInfo";

                    _FWInfoTable.Columns.Add(new DataColumn("Name", typeof(string)));
                    _FWInfoTable.Columns.Add(new DataColumn("Type", typeof(string)));
                    _FWInfoTable.Columns.Add(new DataColumn("FWVer", typeof(string)));

                    var row = _FWInfoTable.NewRow();
                    row["Name"] = _VersionInfo.JurisdictionName;
                    row["Type"] = _VersionInfo.JurisdictionType.ToString();
                    row["FWVer"] = _VersionInfo.MapVersion;
                
                    _FWInfoTable.Rows.Add(row);
                }

                return _FWInfoTable;
            }
            set { _FWInfoTable = value; }
        }


        /// <summary>
        /// These fields back the properties below, and the two helper tables are built from them.
        /// </summary>
        private Version _RoadsoftVersion;
        private DataTable _StatsTable;
        private DataTable _UserInfoTable;
        private UserSettings _UserSettings;
        private FWVersionInfo _VersionInfo;

        public Version RoadsoftVersion
        {
            [DebuggerStepThrough]
            get { return _RoadsoftVersion; }
            set { _RoadsoftVersion = value; }
        }

        /// <summary>
        /// Holds one row per statistic, with the label in column 0 and the value in column 1; this
        /// is the layout ToDataTable and ToString read.
        /// </summary>
        public DataTable StatsTable
        {
            [DebuggerStepThrough]
            get { return _StatsTable; }
            set { _StatsTable = value; }
        }

        public DataTable UserInfoTable
        {
            get
            {
                // Built once on first read, like FWInfoTable, but from RoadsoftVersion and
                // UserSettings, so both must be set before the first access; unlike FWInfoTable it
                // carries no XmlIgnore.
                if(_UserInfoTable == null)
                {
                    _UserInfoTable = new DataTable();
                    _UserInfoTable.TableName = "UserInfo";

                    _UserInfoTable.Columns.Add(new DataColumn("RSVersion", typeof(string)));
                    _UserInfoTable.Columns.Add(new DataColumn("Name", typeof(string)));
                    _UserInfoTable.Columns.Add(new DataColumn("Agency", typeof(string)));
                    _UserInfoTable.Columns.Add(new DataColumn("Email", typeof(string)));

                    var row = _UserInfoTable.NewRow();
                    row["RSVersion"] = _RoadsoftVersion.ToString();
                    row["Name"] = _UserSettings.UserName;
                    row["Agency"] = _UserSettings.UserAgency;
                    row["Email"] = _UserSettings.EmailAddress;
                
                    _UserInfoTable.Rows.Add(row);
                }

                return _UserInfoTable;
            }
            set { _UserInfoTable = value; }
        }

        public UserSettings UserSettings
        {
            [DebuggerStepThrough]
            get { return _UserSettings; }
            set { _UserSettings = value; }
        }
        
        public FWVersionInfo VersionInfo
        {
            [DebuggerStepThrough]
            get { return _VersionInfo; }
            set { _VersionInfo = value; }
        }
        
        /// <summary>
        /// Building an instance runs queries against the database of the global user connection, so
        /// construction has that cost and depends on that connection.
        /// </summary>
        public RoadsoftDataStats(FWVersionInfo versionInfo, UserSettings userSettings)
        {
            _RoadsoftVersion = CoreUtils.ReleaseVersion;
            // The procedure's result supplies the Data, Count, Index, SortBy and ID columns that
            // the module rows below are added into.
            var fullTable = Procs.GetDataTable(
                CoreUtils.GlobalUserInfo.ConnectionInfo,                  
                "dbo.RoadsoftDataStatistics", null);

            // Each module of each registered provider adds the rows from its own shape data set's
            // statistics.
            foreach (EntityMirrorModuleProvider dmp in EntityMirrorModuleProviderManager.DBContextModuleManagers.Values)
            {
                foreach (var mod in dmp.Modules)
                {
                    RoadsoftLayerType layer = RoadsoftLayerType.Modules.GetByID(mod.LayerID);
                    var ds = EntityMirroring.GenericModuleUtilities.PluginManager.GetShapeDBSet(layer);
                    foreach (DataRow stat in ds.GetRoadsoftDataStatistics().Rows)
                    {
                        DataRow newRow = fullTable.NewRow();
                        newRow["Data"] = stat["Data"];
                        newRow["Count"] = stat["Count"];
                        // Module rows get Index 0 and their module type name as SortBy, so the
                        // sort below orders them by module name among the other Index 0 rows.
                        newRow["Index"] = 0;
                        newRow["SortBy"] = ds.RoadsoftModuleType.Name;
                        fullTable.Rows.Add(newRow);
                    }
                }
            }

            // Sorting by Index, then SortBy, then ID fixes the report order; the three helper
            // columns are dropped afterwards because they are needed only for ordering.
            DataTable sortTable = new DataView(fullTable) { Sort = "Index, SortBy, ID" }.ToTable();
            sortTable.Columns.Remove("Index");
            sortTable.Columns.Remove("ID");
            sortTable.Columns.Remove("SortBy");
            _StatsTable = sortTable;
            _StatsTable.TableName = "Stats";
            // versionInfo and userSettings are only stored here; the helper tables that read them
            // are built later, on demand.
            _VersionInfo = versionInfo;
            _UserSettings = userSettings;
        }

        /// <summary>
        /// XmlSerializer needs a public parameterless constructor; an instance made this way has no
        /// stats or details until its properties are set.
        /// </summary>
        public RoadsoftDataStats() {}

        /// <summary>
        /// A DataTable containing the name of the agency or user, the date of the report,
        /// the roadnetwork name and number of lane miles the agency has in its Roadsoft database.
        /// </summary>
        public DataTable ToDataTable(string date)
        {
            // Produces a single row; each column keeps its default (0, empty, or no value) unless
            // a matching label is found.
            DataTable table = new DataTable();
            SetupDataTableColumns(table);
            
            DataRow row = table.NewRow();
            // The date text is parsed with DateTime.Parse under the current culture, and text that
            // does not parse throws FormatException.
            row["MigrationDate"] = DateTime.Parse(date);
            row["RSVersion"] = RoadsoftVersion.ToString();
            row["UserName"] = UserSettings.UserName;
            row["Agency"] = UserSettings.UserAgency;
            row["Email"] = UserSettings.EmailAddress;
            row["JurisdictionName"] = VersionInfo.JurisdictionName;
            row["JurisdictionType"] = VersionInfo.JurisdictionType.ToString();
            

            // Every stats row is checked against every test, so one label can fill more than one
            // column. Tests with == must match exactly, including any leading spaces, while the
            // others use Contains or StartsWith.
            foreach (DataRow srow in StatsTable.Rows)            
            {
                if(srow[0].ToString() == "Road - Lane Miles")
                {
                    row["LaneMiles"] = srow[1];
                }

                if(srow[0].ToString() == "   Surface Rated (Ln Miles)")
                {
                    row["MilesRated"] = srow[1];
                }

                if (srow[0].ToString().StartsWith("Road - Latest Rating Year"))
                {
                    // "Road - Latest Rating Year" is 25 characters long. A longer label carries
                    // the year in its own text, taken from position 27, which skips the two
                    // characters after the prefix; otherwise the value column holds the year.
                    if(srow[0].ToString().Length > 25)
                    {
                        row["LastRatingYear"] = srow[0].ToString().Substring(27) ?? string.Empty;
                    }
                    else
                    {
                        row["LastRatingYear"] = srow[1];
                    }   
                }

                if (srow[0].ToString().StartsWith("Road - Latest Treatment Year"))
                {
                    // The same rule applies to treatment, where the prefix is 28 characters and
                    // the text from position 30 is used.
                    if (srow[0].ToString().Length > 28)
                    {
                        row["LastTreatmentYear"] = srow[0].ToString().Substring(30) ?? string.Empty;
                    }
                    else
                    {
                        row["LastTreatmentYear"] = srow[1];
                    }
                }

                if(srow[0].ToString().Contains("Good (Ln Miles)"))
                {
                    row["GoodMiles"] = srow[1];
                }
                
                if(srow[0].ToString().Contains("Fair (Ln Miles)"))
                {
                    row["FairMiles"] = srow[1];
                }

                if(srow[0].ToString().Contains("Poor (Ln Miles)"))
                {
                    row["PoorMiles"] = srow[1];
                }

                if(srow[0].ToString() == "Culverts")
                {
                    row["Culverts"] = srow[1];
                }

                if(srow[0].ToString().Contains("Culverts Rated"))
                {
                    row["CulvertsRated"] = srow[1];
                }

                if(srow[0].ToString().Contains("Culverts Inspected"))
                {
                    row["CulvertsInspected"] = srow[1];
                }

                if(srow[0].ToString().Contains("Culverts Work Orders"))
                {
                    // Work-order columns add up every matching row instead of keeping the last
                    // one: two rows containing "Culverts Work Orders" with values 3 and 4 give 7,
                    // starting from the column default of 0.
                    row["CulvertWorkOrders"] = decimal.Parse(row["CulvertWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if(srow[0].ToString() == "Drainage Basins")
                {
                    row["DrainageBasins"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Basins Inspected"))
                {
                    row["DrainageBasinInspections"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Basin Work Orders"))
                {
                    row["DrainageBasinWorkOrders"] = decimal.Parse(row["DrainageBasinWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if (srow[0].ToString() == "Drainage Pipes")
                {
                    row["DrainagePipes"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Pipes Inspected"))
                {
                    row["DrainagePipeInspections"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Pipe Work Orders"))
                {
                    row["DrainagePipeWorkOrders"] = decimal.Parse(row["DrainagePipeWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if (srow[0].ToString() == "Drainage Points")
                {
                    row["DrainagePoints"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Points Inspected"))
                {
                    row["DrainagePointInspections"] = srow[1];
                }

                if (srow[0].ToString().Contains("Drainage Point Work Orders"))
                {
                    row["DrainagePointWorkOrders"] = decimal.Parse(row["DrainagePointWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if (srow[0].ToString() == "Driveways")
                {
                    row["Driveways"] = srow[1];
                }
                if (srow[0].ToString() == "Guardrails")
                {
                    row["Guardrails"] = srow[1];
                }

                if (srow[0].ToString().Contains("Guardrails Inspected"))
                {
                    row["GuardrailInspections"] = srow[1];
                }

                if (srow[0].ToString().Contains("Guardrail Work Orders"))
                {
                    row["GuardrailWorkOrders"] = decimal.Parse(row["GuardrailWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if (srow[0].ToString() == "Linear PMarks")
                {
                    row["LinearPMarks"] = srow[1];
                }

                if (srow[0].ToString() == "Linear PMarks (miles)")
                {
                    row["LinearPMarkMiles"] = srow[1];
                }

                if(srow[0].ToString() == "Point PMarks")
                {
                    row["PointPMarks"] = srow[1];
                }

                if (srow[0].ToString() == "Sidewalks")
                {
                    row["Sidewalks"] = srow[1];
                }

                if (srow[0].ToString() == "Sign Supports")
                {
                    row["SignSupports"] = srow[1];
                }

                if (srow[0].ToString() == "   Supports Inspected")
                {
                    row["SupportInspections"] = srow[1];
                }

                if (srow[0].ToString() == "Signs")
                {
                    row["Signs"] = srow[1];
                }

                if (srow[0].ToString() == "   Signs Inspected")
                {
                    row["SignInspections"] = srow[1];
                }

                // The leading spaces are part of the text searched for, so a label without them
                // does not match.
                if (srow[0].ToString().Contains("   Sign Work Orders"))
                {
                    row["SignWorkOrders"] = decimal.Parse(row["SignWorkOrders"].ToSafeString()) + decimal.Parse(srow[1].ToSafeString());
                }

                if (srow[0].ToString() == "Traffic Count Stations")
                {
                    row["TrafficCountStations"] = srow[1];
                }

                if (srow[0].ToString() == "Traffic Signals")
                {
                    row["TrafficSignalLocations"] = srow[1];
                }

                if (srow[0].ToString() == "Filters")
                {
                    row["Filters"] = srow[1];
                }

                if (srow[0].ToString() == "Legends")
                {
                    row["Legends"] = srow[1];
                }

                // For the two SQL lines the value sits inside the label itself: "SQL Server
                // Version: X" gives "X" once the prefix is removed and the rest is trimmed.
                var sqlVersionPrefix = "SQL Server Version:";

                if (srow[0].ToString().Contains(sqlVersionPrefix))
                {
                    row["SQLVersion"] = srow[0].ToString().Replace(sqlVersionPrefix,string.Empty).Trim();
                }

                // The same variable is reused for the server-name prefix.
                sqlVersionPrefix = "SQL Server Name:";

                if (srow[0].ToString().Contains(sqlVersionPrefix))
                {
                    row["SQLName"] = srow[0].ToString().Replace(sqlVersionPrefix, string.Empty).Trim();
                }
            }
            
            table.Rows.Add(row);            
            return table;
        }

        /// <summary>
        /// Fixes the column order and types. Numeric columns default to 0, so work-order sums start
        /// from 0 and counts with no matching label show 0. The two year columns have no default
        /// and stay DBNull when no label matches.
        /// </summary>
        private void SetupDataTableColumns(DataTable table)
        {
            table.Columns.Add(new DataColumn("MigrationDate", typeof(DateTime)));
            table.Columns.Add(new DataColumn("RSVersion", typeof(string)));
            table.Columns.Add(new DataColumn("UserName", typeof(string)));
            table.Columns.Add(new DataColumn("Agency", typeof(string)));
            table.Columns.Add(new DataColumn("Email", typeof(string)));
            table.Columns.Add(new DataColumn("JurisdictionName", typeof(string)));
            table.Columns.Add(new DataColumn("JurisdictionType", typeof(string)));
            var col = new DataColumn("LaneMiles", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("MilesRated", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            table.Columns.Add(new DataColumn("LastRatingYear", typeof(string)));
            table.Columns.Add(new DataColumn("LastTreatmentYear", typeof(string)));
            col = new DataColumn("GoodMiles", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("FairMiles", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("PoorMiles", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Culverts", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("CulvertsRated", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("CulvertsInspected", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("CulvertWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Driveways", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Guardrails", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("GuardrailInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("GuardrailWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("LinearPMarks", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("LinearPMarkMiles", typeof(decimal)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("PointPMarks", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Sidewalks", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("SignSupports", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("SupportInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Signs", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("SignInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("SignWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("TrafficCountStations", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("TrafficSignalLocations", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainageBasins", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainageBasinInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainageBasinWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePipes", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePipeInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePipeWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePoints", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePointInspections", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("DrainagePointWorkOrders", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Filters", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("Legends", typeof(int)) { DefaultValue = 0 };
            table.Columns.Add(col);
            col = new DataColumn("SQLVersion", typeof(string)) {DefaultValue = string.Empty};
            table.Columns.Add(col);
            col = new DataColumn("SQLName", typeof(string)) { DefaultValue = string.Empty };
            table.Columns.Add(col);
        }

        /// <summary>
        /// Returns the same text as ToString, so it also copies that text to the clipboard; each
        /// "\n" becomes the percent-encoded CR LF "%0D%0A".
        /// </summary>
        public string ToEmailString()
        {
            return ToString().Replace("\n", "%0D%0A");
        }

        /// <summary>
        /// Produces a short text summary: a jurisdiction line, then one line per selected
        /// statistic. Rows not named in the switch and not matching any of its text tests are left
        /// out.
        /// </summary>
        public override string ToString()
        {
            string toCopy = "Jurisdiction: " + _VersionInfo.JurisdictionName.ToString()
                                +" "+_VersionInfo.JurisdictionType.ToString()+"\n";
            foreach(DataRow srow in StatsTable.Rows)            
            {
                string description = srow[0].ToSafeString();
                switch (description)
                {
                    // Three labels are renamed here; the eight labels in the next group are
                    // printed as they are.
                    case "Road - Lane Miles":
                        description = "Road (Ln) Miles";
                        toCopy += "\n" + description + ": " + srow[1].ToSafeString();
                        break;
                    case "   Surface Rated (Ln Miles)":
                        description = " - Miles Rated";
                        toCopy += "\n" + description + ": " + srow[1].ToSafeString();
                        break;
                    case "Traffic Count Stations":
                        description = "TC Stations";
                        toCopy += "\n" + description + ": " + srow[1].ToSafeString();
                        break;
                    case "Culverts":
                    case "Signs":
                    case "Driveways":
                    case "Sidewalks":
                    case "Guardrails":
                    case "Linear PMarks":
                    case "Point PMarks":
                    case "Traffic Signals":
                        toCopy += "\n" + description + ": " + srow[1].ToSafeString();
                        break;
                    default:
                            // The tests compare lower-cased text, so "Work Orders" also matches.
                            // Work-order labels keep their leading spaces while the three later
                            // groups are trimmed, and a label matching more than one test takes
                            // only the first branch.
                            if(description.ToLower().Contains("work order"))
                            {
                                toCopy += "\n" + description + ": " + srow[1].ToSafeString();
                            }
                            else if(description.ToLower().Contains("crashes edited"))
                            {
                                toCopy += "\n" + description.Trim() + ": " + srow[1].ToSafeString();
                            }
                            else if(description.ToLower().Contains("filter"))
                            {
                                toCopy += "\n" + description.Trim() + ": " + srow[1].ToSafeString();
                            }
                            else if(description.ToLower().Contains("legend"))
                            {
                                toCopy += "\n" + description.Trim() + ": " + srow[1].ToSafeString();
                            }
                        break;
                }
            }
            // Every ToString call, including the one from ToEmailString, sets the clipboard;
            // Windows Forms clipboard access needs an STA thread.
            System.Windows.Forms.Clipboard.SetText(toCopy);
            return toCopy;
        }
        
        /// <summary>
        /// Saves this object as XML in the temp folder, uploads that file to the current container,
        /// and then removes the local copy.
        /// </summary>
        public void Upload()
        {
            // Example: for jurisdiction name N and type T the name is "yyyy-MM-dd~N T" in today's
            // date, with invalid path characters removed, and then ".statsxml". GetUploadedStats
            // splits on the '~', and the extension makes DownloadStatsFile use the XML loader.
            var fileName = PortableUtils.RemoveInvalidFilePathCharacters(
                DateTime.Now.ToString("yyyy-MM-dd")
                + "~"
                + _VersionInfo.JurisdictionName.ToString() + " " + _VersionInfo.JurisdictionType.ToString()) + ".statsxml";

            var filePath = Path.Combine(Path.GetTempPath(), fileName);

            PortableUtils.SaveSettingsToXmlFile(this, filePath);

            var azureHelper = new AzureStorageHelper(AZURE_STORAGE_CONNECTION_STRING);    
            azureHelper.UploadFileToContainer(AZURE_CONTAINER_CURRENT, filePath, ""); //upload it

            // As in DownloadStatsFile, only the temp copy is deleted here, and a failure is traced
            // rather than raised.
            try
            {
                File.Delete(filePath);
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Removing temp backup file: " +
                                                   ex.ToHumanReadableString(), typeof(RoadsoftDataStats).Name);
            }
        }

        /// <summary>
        /// Wraps Upload so that any failure, whether in saving or uploading, is traced instead of
        /// reaching the caller, who then cannot tell whether the upload succeeded.
        /// </summary>
        public void Upload_SwallowExceptions()
        {
            try
            {
                Upload();
            }
            catch(Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Uploading RoadsoftDataStats: " +
                                                   ex.ToHumanReadableString(), typeof(RoadsoftDataStats).Name);
            }
        }
    }

    /// <summary>
    /// Exposes CoreUtils.ReleaseVersion as an AppVersion, with one shared instance available
    /// through Current.
    /// </summary>
    public class RoadsoftVersion : DALRINOR.UpdatePackage.AppVersion
    {
        private static RoadsoftVersion _Current;

        public override System.Version CurrentAppVersion
        {
            get
            {
                return CoreUtils.ReleaseVersion;
            }
        }

        public static RoadsoftVersion Current
        {
            get
            {
                // The instance is created on first access and reused for every later access.
                return _Current ?? (_Current = new RoadsoftVersion());
            }
        }

        public RoadsoftVersion() { }
    }
}
