/*
 * Two lookup entities for work-order statuses and priorities, each mapped to its own table without
 * settings or custom-field tables, and each holding an abbreviation and a description.
 */
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.View.Core;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Entity.Storage;
using DALRINOR.Common.Extensions.PCL;
using JetBrains.Annotations;
using DialogResult = DALRINOR.Entity.View.Core.DialogResult;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    [Table("zlkWO_Status", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public class WorkOrderStatus : LookupValue
    {
        /// <summary>
        /// Declares a length of 1 to 50 characters and maps the property to a VarChar column named
        /// Abbreviation; the description below allows 1 to 75 characters.
        /// </summary>
        [StringLength(50, MinimumLength = 1)]
        [Column("Abbreviation", SqlDbType.VarChar)]
        public string Abbreviation { get; set; }

        [StringLength(75, MinimumLength = 1)]
        [Column("Description", SqlDbType.VarChar)]
        public override string Description
        {
            get { return base.Description; }
            // Raises a Description change notification after the base setter has stored the value.
            set
            {
                base.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public WorkOrderStatus()
        {
        }

        /// <summary>
        /// Description is set through the override, so this constructor raises its change
        /// notification too.
        /// </summary>
        public WorkOrderStatus(int id, string abbr, string desc)
        {
            ID = id;
            Abbreviation = abbr;
            Description = desc;
        }
    }

    /// <summary>
    /// Same shape and rules as WorkOrderStatus, but over the priority table.
    /// </summary>
    [Table("zlkWO_Priority", IncludeSettingsTable = false, IncludeCustomFieldsTable = false)]
    public class WorkOrderPriority : LookupValue
    {
        [StringLength(50, MinimumLength = 1)]
        [Column("Abbreviation", SqlDbType.VarChar)]
        public string Abbreviation { get; set; }

        [StringLength(75, MinimumLength = 1)]
        [Column("Description", SqlDbType.VarChar)]
        public override string Description
        {
            get { return base.Description; }
            set
            {
                // As with status, the value is stored by the base setter before the notification
                // is raised.
                base.Description = value;
                OnPropertyChanged("Description");
            }
        }

        public WorkOrderPriority()
        {
        }

        public WorkOrderPriority(int id, string abbr, string desc)
        {
            ID = id;
            Abbreviation = abbr;
            Description = desc;
        }
    }
}
