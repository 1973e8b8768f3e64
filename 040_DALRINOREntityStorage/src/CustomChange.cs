/*
 * Wraps one schema change as three SQL texts (a check, an apply and an undo), together with its
 * module ID and version and a callback to run once the change has gone through. Each constructor
 * that takes an item passes a custom entity, relationship, column, validation or schema name to
 * the matching CustomExtensions.BuildQueries overload through the private constructor. It then
 * sets a callback that clears the item's IsNew flag and stores the item through
 * EntityStorageManager.CustomFieldDBContext in the caller's transaction.
 */
using System;
using System.Data.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.DAL;
using DALRINOR.Entity.View.Core.Entities;

namespace DALRINOR.Entity.Storage
{
    public class CustomChange
    {
        /// <summary>
        /// Set by each constructor that takes a changed item. The three-query constructor leaves it
        /// null, so WasApplied must not be called on instances built that way.
        /// </summary>
        readonly Action<DbTransaction> _WasApplied;

        /// <summary>
        /// Sets only the three queries; the module fields, Action and Change keep their defaults.
        /// </summary>
        internal CustomChange(string isAppliedQuery, string applyQuery, string removeQuery)
        {
            IsAppliedQuery = isAppliedQuery;
            ApplyQuery = applyQuery;
            RemoveQuery = removeQuery;
        }

        /// <summary>
        /// Shared by the chained constructors. BuildQueries has already run before this body
        /// executes, and the calling constructor's body sets _WasApplied only afterwards.
        /// </summary>
        CustomChange(CustomExtensions.QueryChanges changes, int moduleVersion, int moduleID)
        {
            ModuleVersion = moduleVersion;
            ModuleID = moduleID;

            IsAppliedQuery = changes.IsAppliedQuery;
            ApplyQuery = changes.ApplyQuery;
            RemoveQuery = changes.RemoveQuery;

            // Undefined means none of the item's IsNew, IsUpdated or IsDeleted flags was set, so
            // there is nothing to apply and construction fails.
            if (changes.Action == CustomExtensions.Action.Undefined)
                throw new NotImplementedException();
            Action = changes.Action;
            Change = changes.Change;
        }

        internal CustomChange(CustomEntity changedEntity, int moduleVersion, int moduleID)
            : this(changedEntity.BuildQueries(), moduleVersion, moduleID)
        {
            // Clearing IsNew before Update stores the item as no longer new, so a later
            // BuildQueries on it will not choose Add again.
            _WasApplied = (trans) =>
            {
                changedEntity.IsNew = false;
                EntityStorageManager.CustomFieldDBContext.Entity.Update(changedEntity, trans);
            };
        }

        internal CustomChange(CustomEntityRelationship changedRelationship, int moduleVersion, int moduleID)
            : this(changedRelationship.BuildQueries(), moduleVersion, moduleID)
        {
            _WasApplied = (trans) =>
            {
                changedRelationship.IsNew = false;
                EntityStorageManager.CustomFieldDBContext.EntityRelationship.Update(changedRelationship, trans);
            };
        }

        internal CustomChange(CustomColumn changedColumn, int moduleVersion, int moduleID)
            : this(changedColumn.BuildQueries(), moduleVersion, moduleID)
        {
            _WasApplied = (trans) =>
            {
                changedColumn.IsNew = false;
                EntityStorageManager.CustomFieldDBContext.CustomColumns.Update(changedColumn, trans);
            };
        }

        internal CustomChange(CustomColumnValidation changedValidation, int moduleVersion, int moduleID)
        : this(changedValidation.BuildQueries(), moduleVersion, moduleID)
        {
            _WasApplied = (trans) =>
            {
                changedValidation.IsNew = false;
                EntityStorageManager.CustomFieldDBContext.ColumnValidation.Update(changedValidation, trans);
            };
        }

        /// <summary>
        /// A schema has no stored record to mark, so its callback does nothing.
        /// </summary>
        public CustomChange(ISQLLanguageService language, string schema, int moduleVersion, int moduleID) : this(schema.BuildQueries(language), moduleVersion, moduleID) 
        {
            _WasApplied = (trans) =>
            {
            };
        }

        public int ModuleVersion { get; }
        public int ModuleID { get; }
        public string IsAppliedQuery { get; }
        public string ApplyQuery { get; }
        public string RemoveQuery { get; }
        public CustomExtensions.ChangeType Change { get; }

        public CustomExtensions.Action Action { get; }

        public void WasApplied(DbTransaction trans)
        {
            _WasApplied(trans);
        }
    }
}
