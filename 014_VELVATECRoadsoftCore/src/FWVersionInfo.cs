using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.IO;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The framework (map data) licence of a Roadsoft database: its state and jurisdiction, read from the
    /// database's FW_VersionInfo table or from the framework licence file of a distribution.
    /// </summary>
    public partial class FWVersionInfo : IFWVersionInfo
    {
        /// <summary>
        /// The name of a distribution's framework licence file. No file shows the name the program used; this
        /// one is chosen (the file is an .ini file, its dialogs call it a FWVersionInfo file).
        /// </summary>
        public const string FWVER_FILE_NAME = "FWVersionInfo.ini";

        /// <summary>The FW_VersionInfo columns that Save writes, where the table has them.</summary>
        private static readonly string[] SavedColumns =
        {
            "StateCode", "JurisdictionCode", "JurisdictionName", "JurisdictionType", "MapVersion", "MapMigrationVersion",
            "DistributionVersion", "Projection", "LicenseString", "IsMetric", "CustomCountyCodes"
        };

        /// <summary>
        /// Reads the licence that the database holds (its FW_VersionInfo table). State, jurisdiction code and
        /// name must be there; the other values are read from the columns of the same name where the table has them.
        /// </summary>
        public FWVersionInfo(IDBConnectionProvider connectionInfo)
        {
            const string sql = @"SELECT * FROM FW_VersionInfo";
            using (DataTable tblVersionInfo = Inline.GetDataTable(connectionInfo, sql))
            {
                if (tblVersionInfo.Rows.Count <= 0)
                    throw new CoreException("FW_VersionInfo table is empty.");

                DataRow row = tblVersionInfo.Rows[0];
                StateCode = int.Parse(row["StateCode"].ToString());
                JurisdictionCode = int.Parse(row["JurisdictionCode"].ToString());
                JurisdictionName = row["JurisdictionName"].ToString();

                string value;
                if (TryColumn(row, "JurisdictionType", out value))
                    JurisdictionType = (FWJurisdictionType)int.Parse(value);
                if (TryColumn(row, "MapVersion", out value))
                    MapVersion = value;
                if (TryColumn(row, "MapMigrationVersion", out value))
                    MapMigrationVersion = value;
                if (TryColumn(row, "DistributionVersion", out value))
                    DistributionVersionString = value;
                if (TryColumn(row, "Projection", out value))
                    Projection = value;
                if (TryColumn(row, "LicenseString", out value))
                    LicenseString = value;
                if (TryColumn(row, "CustomCountyCodes", out value))
                    CustomCountyCodes = value;
                if (TryColumn(row, "IsMetric", out value))
                    IsMetric = Convert.ToBoolean(row["IsMetric"]);
                if (TryColumn(row, "OwnershipCode", out value))
                    OwnershipCode = int.Parse(value);
                if (TryColumn(row, "BridgeModuleEnabled", out value))
                    BridgeModuleEnabled = Convert.ToBoolean(row["BridgeModuleEnabled"]);
                if (TryColumn(row, "CrashModuleEnabled", out value))
                    CrashModuleEnabled = Convert.ToBoolean(row["CrashModuleEnabled"]);
            }
        }

        /// <summary>
        /// Reads a framework licence file. An absent file is refused; so is a present one, since the check
        /// that tells a valid licence (its format and key) is not in this repository: nothing passes unchecked.
        /// </summary>
        public FWVersionInfo(string fwVerInfoFile)
        {
            if (!File.Exists(fwVerInfoFile))
                throw new FileNotFoundException("The framework licence file was not found.", fwVerInfoFile);

            throw new CoreException("The framework licence file " + fwVerInfoFile + " is not a valid licence.");
        }

        public int StateCode { get; set; }
        public int JurisdictionCode { get; set; }
        public string JurisdictionName { get; set; }

        /// <summary>The jurisdiction's name without its spaces (for file names).</summary>
        public string JurisdictionNameNoSpaces => (JurisdictionName ?? string.Empty).Replace(" ", string.Empty);

        /// <summary>Michigan (state code 26) frameworks.</summary>
        public bool IsRenteno => StateCode == 26;

        /// <summary>Whether the framework covers a region of several counties (planning, JALLETEC or TSC region, MPO).</summary>
        public bool IsRegion =>
            JurisdictionType == FWJurisdictionType.PlanningRegion || JurisdictionType == FWJurisdictionType.JALLETECRegion ||
            JurisdictionType == FWJurisdictionType.TSCRegion || JurisdictionType == FWJurisdictionType.MPO;

        public string CustomCountyCodes { get; set; }
        public bool IsMetric { get; set; }
        public string MapVersion { get; set; }
        public string MapVersionGuidString { get; set; }
        public string MapMigrationVersion { get; set; }
        public string MapMigrationVersionGuidString { get; set; }
        public string LicenseString { get; set; }
        public int OwnershipCode { get; private set; }

        /// <summary>The framework's coordinate system: an EPSG number or WKT text.</summary>
        public string Projection { get; set; }

        /// <summary>The licence file this was read from; empty for a licence read from the database.</summary>
        public string FWVerInfoFile { get; private set; }

        public bool BridgeModuleEnabled { get; set; }
        public bool CrashModuleEnabled { get; set; }

        /// <summary>The distribution format version (compared with DistributionInfo.CURRENT_DISTRO_VERSION).</summary>
        public Version DistributionVersion { get; set; }

        public string DistributionVersionString
        {
            get { return DistributionVersion?.ToString(); }
            set { DistributionVersion = string.IsNullOrEmpty(value) ? null : new Version(value); }
        }

        /// <summary>
        /// The licence that LicenseString holds (its expiry). Lost: the licence string's format and key are not
        /// in this repository, so no licence is read from it and none passes unchecked.
        /// </summary>
        public RSLicense License
        {
            get { throw new NotSupportedException("FWVersionInfo.License is lost: the format of the licence string is not known."); }
        }

        /// <summary>
        /// The cloud storage container of this framework's distribution. Lost: the names under which the maker's
        /// storage holds the distributions are data that no file holds (and no table the code reads).
        /// </summary>
        public string CloudContainerName
        {
            get { throw new NotSupportedException("FWVersionInfo.CloudContainerName is lost: the naming of the framework containers on the maker's cloud storage is data that no file holds."); }
        }

        /// <summary>
        /// The file of this framework's distribution in its container. Lost: the names under which the maker's
        /// storage holds the distributions are data that no file holds (and no table the code reads).
        /// </summary>
        public string CloudFileName
        {
            get { throw new NotSupportedException("FWVersionInfo.CloudFileName is lost: the naming of the framework distribution files on the maker's cloud storage is data that no file holds."); }
        }

        /// <summary>
        /// Lost: the guid that the framework took as its default version is a fixed value that no file holds;
        /// nothing calls it.
        /// </summary>
        public string GetDefaultVersionGuid()
        {
            throw new NotSupportedException("FWVersionInfo.GetDefaultVersionGuid is lost: the default version guid is a value that no file holds.");
        }

        public FWVersionInfo Clone() => (FWVersionInfo)MemberwiseClone();

        /// <summary>Same state, jurisdiction and jurisdiction type; with includeExpiry, also the same licence expiry.</summary>
        public bool Equals(FWVersionInfo other, bool includeExpiry)
        {
            if (other == null)
                return false;
            return StateCode == other.StateCode && JurisdictionCode == other.JurisdictionCode && JurisdictionType == other.JurisdictionType
                && (!includeExpiry || License.ExpireDate == other.License.ExpireDate);
        }

        /// <summary>Writes the licence to the database's FW_VersionInfo table.</summary>
        public void Save(IDBConnectionProvider connectionInfo)
        {
            Save(sql => Inline.GetDataTable(connectionInfo, sql), (sql, args) => Inline.ExecuteNonQuery(connectionInfo, sql, args));
        }

        /// <summary>Writes the licence to the FW_VersionInfo table, within the transaction.</summary>
        public void Save(DbTransaction transaction)
        {
            Save(sql => Inline.GetDataTable(transaction, sql), (sql, args) => Inline.ExecuteNonQuery(transaction, sql, args));
        }

        /// <summary>
        /// Updates the table's one row (inserts it into an empty table), writing the saved columns that the table has.
        /// </summary>
        private void Save(Func<string, DataTable> getTable, Func<string, object[], int> execute)
        {
            List<string> columns;
            using (DataTable schema = getTable("SELECT TOP 0 * FROM FW_VersionInfo"))
                columns = SavedColumns.Where(schema.Columns.Contains).ToList();

            var args = new List<object>();
            foreach (string column in columns)
            {
                args.Add("@" + column);
                args.Add(ColumnValue(column) ?? DBNull.Value);
            }

            string update = "UPDATE FW_VersionInfo SET " + string.Join(", ", columns.Select(c => c + "=@" + c));
            if (execute(update, args.ToArray()) == 0)
            {
                string insert = "INSERT INTO FW_VersionInfo (" + string.Join(", ", columns) + ") VALUES (" +
                                string.Join(", ", columns.Select(c => "@" + c)) + ")";
                execute(insert, args.ToArray());
            }
        }

        private object ColumnValue(string column)
        {
            switch (column)
            {
                case "StateCode": return StateCode;
                case "JurisdictionCode": return JurisdictionCode;
                case "JurisdictionName": return JurisdictionName;
                case "JurisdictionType": return (int)JurisdictionType;
                case "MapVersion": return MapVersion;
                case "MapMigrationVersion": return MapMigrationVersion;
                case "DistributionVersion": return DistributionVersionString;
                case "Projection": return Projection;
                case "LicenseString": return LicenseString;
                case "IsMetric": return IsMetric;
                case "CustomCountyCodes": return CustomCountyCodes;
                default: throw new ArgumentOutOfRangeException(nameof(column), column, null);
            }
        }

        private static bool TryColumn(DataRow row, string column, out string value)
        {
            value = null;
            if (!row.Table.Columns.Contains(column) || row[column] is DBNull)
                return false;
            value = row[column].ToString();
            return true;
        }

        /// <summary>The jurisdiction's name and code, with the licence expiry when asked.</summary>
        public string ToString(bool includeExpiry)
        {
            string text = $"{JurisdictionName} ({JurisdictionCode})";
            return includeExpiry ? $"{text}, expires {License.ExpireDate:d}" : text;
        }

        public override string ToString() => ToString(false);

        /// <summary>The jurisdiction as shown to the user: its name.</summary>
        public string ToPrettyString() => JurisdictionName;
    }
}
