using System.Data;
using System.IO;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.DALUtils;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// The framework (map data) licence of a Roadsoft database: its state and jurisdiction, read from the
    /// database's FW_VersionInfo table or from the framework licence file of a distribution.
    /// </summary>
    public partial class FWVersionInfo
    {
        /// <summary>Reads the licence that the database holds (its FW_VersionInfo table).</summary>
        public FWVersionInfo(IDBConnectionProvider connectionInfo)
        {
            const string sql = @"SELECT StateCode, JurisdictionCode, JurisdictionName FROM FW_VersionInfo";
            using (DataTable tblVersionInfo = Inline.GetDataTable(connectionInfo, sql))
            {
                if (tblVersionInfo.Rows.Count <= 0)
                    throw new CoreException("FW_VersionInfo table is empty.");

                DataRow row = tblVersionInfo.Rows[0];
                StateCode = int.Parse(row["StateCode"].ToString());
                JurisdictionCode = int.Parse(row["JurisdictionCode"].ToString());
                JurisdictionName = row["JurisdictionName"].ToString();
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

        /// <summary>The jurisdiction's name, with its code in brackets when asked.</summary>
        public string ToString(bool withCode)
        {
            return withCode ? $"{JurisdictionName} ({JurisdictionCode})" : JurisdictionName;
        }

        public override string ToString() => ToString(false);
    }
}
