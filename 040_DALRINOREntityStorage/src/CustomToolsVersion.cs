/*
 * Maps a single version string to the CustomToolsVersion table in the CustomFields schema. The
 * string is up to 127 characters and hidden from property browsing, and neither the custom fields
 * table nor the settings table is included.
 */
using System.Data.SqlClient;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Data.Common;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;

namespace DALRINOR.Entity.Storage
{
    [Table("CustomToolsVersion", "CustomFields", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class CustomToolsVersion : DatabaseEntity
    {
        [Column("VersionString", SqlDbType.VarChar, 127), Browsable(false)]
        public string VersionString { get; set; } = "";

        public CustomToolsVersion()
        {
        }
    }
}
