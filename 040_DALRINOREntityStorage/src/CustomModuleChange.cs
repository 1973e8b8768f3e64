/*
 * Persists an applied CustomChange as a row in CustomFields.CustomModuleChangeEntry, keeping its
 * three queries, module ID and version, and its Action and ChangeType as integer columns. The
 * parameterless constructor serves row loading, while the internal one copies a CustomChange and
 * stamps the time.
 */
using System;
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Entity Relationship Foreign Key")]
    [Table("CustomModuleChangeEntry", "CustomFields")]
    public sealed class CustomModuleChange : DatabaseEntity
    {
        [Column(nameof(IsAppliedQuery), System.Data.SqlDbType.VarChar)]
        public string IsAppliedQuery { get; set; } = "";
        [Column(nameof(ApplyQuery), System.Data.SqlDbType.VarChar)]
        public string ApplyQuery { get; set; } = "";
        [Column(nameof(RemoveQuery), System.Data.SqlDbType.VarChar)]
        public string RemoveQuery { get; set; } = "";

        public CustomModuleChange()
        {
        }

        internal CustomModuleChange(CustomChange change)
        {
            ModuleID = change.ModuleID;
            ModuleVersion = change.ModuleVersion;
            IsAppliedQuery = change.IsAppliedQuery;
            ApplyQuery = change.ApplyQuery;
            RemoveQuery = change.RemoveQuery;
            Action = change.Action;
            Change = change.Change;
            // Local time from DateTime.Now; the SmallDateTime column keeps it only to the minute.
            ChangeAppliedDate = DateTime.Now;
        }
        
        [Column(nameof(ChangeAppliedDate), System.Data.SqlDbType.SmallDateTime)]
        public System.DateTime ChangeAppliedDate { get; set; }

        [Column(nameof(ModuleVersion), System.Data.SqlDbType.Int)]
        public int ModuleVersion { get; set; }

        [Column(nameof(ModuleID), System.Data.SqlDbType.Int)]
        public int ModuleID { get; set; }

        /// <summary>
        /// Stored as its enum integer, for example ChangeType.Column as 3 and Action.Drop as 2.
        /// </summary>
        [Column(nameof(Change), System.Data.SqlDbType.Int)]
        public CustomExtensions.ChangeType Change { get; set; }
        [Column(nameof(Action), System.Data.SqlDbType.Int)]
        public CustomExtensions.Action Action { get; set; }
    }
}
