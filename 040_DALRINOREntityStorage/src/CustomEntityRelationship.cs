/*
 * Describes one stored link between a host entity table and a foreign entity table in the
 * CustomFields schema, as a DatabaseEntity mapped to the EntityRelationship table. Flag and name
 * properties map to columns one by one. The relationship type, foreign keys and key columns are
 * attached through Foreign attributes, and the two child collections name the property on the
 * child that points back to this row. Actions folds the four across-relationship flags into one
 * RelationalAction value, and ForeignAttribute packages that value with the relationship name and
 * key column into a fresh attribute each time it is read.
 */
using System;
using System.Data.SqlClient;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Data.Common;
using System.Collections.Generic;
using System.Linq;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL.CustomFields;
using DALRINOR.Common.DB.PCL.Beta;
using System.Collections.ObjectModel;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Custom Entity Relationship")]
    [Table("EntityRelationship", "CustomFields", IncludeSettingsTable = false)]
    public sealed class CustomEntityRelationship: DatabaseEntity
    {

		#region Configuration Settings
		
        /// <summary>
        /// The configuration flags in this region all start true except ShowCollectionForm, so a
        /// newly built relationship is browsable, read-only and included in reports, annotations,
        /// import/export and filters until a caller turns something off.
        /// </summary>
        [Column("IsBrowsable", SqlDbType.Bit)]
        public bool IsBrowsable { get; set; } = true;

        [Column("IsReadOnly", SqlDbType.Bit)]
        public bool IsReadOnly { get; set; } = true;

        [Column("IncludeInReports", SqlDbType.Bit)]
        public bool IncludeInReports { get; set; } = true;

        [Column("IncludeInAnnotations", SqlDbType.Bit)]
        public bool IncludeInAnnotations { get; set; } = true;

        [Column("IncludeImportExport", SqlDbType.Bit)]
        public bool IncludeImportExport { get; set; } = true;

        [Column("IncludeInFilters", SqlDbType.Bit)]
        public bool IncludeInFilters { get; set; } = true;

        [DisplayName("Show Collection Form")]
        [Column("ShowCollectionForm", SqlDbType.Bit)]
        public bool ShowCollectionForm { get; set; } = false;

		#endregion

        /// <summary>
        /// CreateForeignKey and ForeignPropertyKeyName are copied straight into the attribute that
        /// the ForeignAttribute property builds.
        /// </summary>
        [Column("CreateForeignKey", SqlDbType.Bit)]
        public bool CreateForeignKey { get; set; } = true;

        [Column("ForeignPropertyKeyName", SqlDbType.VarChar)]
        public string ForeignPropertyKeyName { get; set; } = "";

        [Column("RelationshipName", SqlDbType.VarChar)]
        public string RelationshipName { get; set; } = "";

        /// <summary>
        /// The four flags from here down to DeleteEntityAcrossRelationship feed the Actions
        /// property, and each one that is enabled adds its matching RelationalAction.
        /// </summary>
        [Column("CreateEntityAcrossRelationship", SqlDbType.Bit)]
        public bool CreateEntityAcrossRelationship { get; set; } = true;

        [Column("RetrieveEntityAcrossRelationship", SqlDbType.Bit)]
        public bool RetrieveEntityAcrossRelationship { get; set; } = true;

        [Column("UpdateEntityAcrossRelationship", SqlDbType.Bit)]
        public bool UpdateEntityAcrossRelationship { get; set; } = true;

        [Column("DeleteEntityAcrossRelationship", SqlDbType.Bit)]
        public bool DeleteEntityAcrossRelationship { get; set; } = true;
        
        [Column("IsCollection", SqlDbType.Bit)]
        public bool IsCollection { get; set; } = true;

        /// <summary>
        /// Table and schema names on both sides, and on the join table further down, are capped at
        /// 127 characters by their column definitions.
        /// </summary>
        [Column("HostEntityDisplayName", SqlDbType.VarChar, 127)]
        public string HostEntityDisplayName { get; set; } = "";

        [Column("HostEntityTable", SqlDbType.VarChar, 127)]
        public string HostEntityTable { get; set; } = "";

        [Column("HostEntitySchema", SqlDbType.VarChar, 127)]
        public string HostEntitySchema { get; set; } = "";

        [Column("ForeignEntityDisplayName", SqlDbType.VarChar, 127)]
        public string ForeignEntityDisplayName { get; set; } = "";

        [Column("ForeignEntityTable", SqlDbType.VarChar, 127)]
        public string ForeignEntityTable { get; set; } = "";

        [Column("ForeignEntitySchema", SqlDbType.VarChar, 127)]
        public string ForeignEntitySchema { get; set; } = "";

        /// <summary>
        /// Starts as Undefined, a blank CustomEntityRelationshipType, until a loaded or assigned
        /// value replaces it.
        /// </summary>
        [Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_HOST, "RelationshipType")]
        public CustomEntityRelationshipType RelationshipType { get; set; } = CustomEntityRelationshipType.Undefined;

        /// <summary>
        /// Child rows point back to this relationship through their EntityRelationshipID property,
        /// which is named here as the leaf key. The collection starts empty rather than null.
        /// </summary>
        [Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_FOREIGN, "ForeignKeys", LeafKeyPropertyName = nameof(CustomEntityRelationshipForeignKey.EntityRelationshipID))]
        public ObservableCollection<CustomEntityRelationshipForeignKey> ForeignKeys { get; set; } = new ObservableCollection<CustomEntityRelationshipForeignKey>();

        [Column("JoinTableName", SqlDbType.VarChar, 127)]
        public string JoinTableName { get; set; } = "";

        [Column("JoinTableSchema", SqlDbType.VarChar, 127)]
        public string JoinTableSchema { get; set; } = "";

        /// <summary>
        /// Key columns link back through RelationshipID on CustomEntityRelationshipKeyColumn,
        /// following the same pattern as ForeignKeys.
        /// </summary>
        [Foreign(CustomEntityRelationshipType.BuiltIn.ONE_TO_MANY_ID_IN_FOREIGN, "KeyColumns", LeafKeyPropertyName = nameof(CustomEntityRelationshipKeyColumn.RelationshipID))]
        public ObservableCollection<CustomEntityRelationshipKeyColumn> KeyColumns { get; set; } = new ObservableCollection<CustomEntityRelationshipKeyColumn>();

        [Column("IsJoinTableEntity", SqlDbType.Bit)]
        public bool IsJoinTableEntity { get; set; } = false;

        /// <summary>
        /// IsNew, IsDeleted and IsUpdated all default to false and are plain persisted columns;
        /// nothing in this class sets them.
        /// </summary>
        [DisplayName("Is New")]
        [Column("IsNew", SqlDbType.Bit)]
        public bool IsNew { get; set; } = false;
        
        [DisplayName("Is Deleted")]
        [Column("IsDeleted", SqlDbType.Bit)]
        public bool IsDeleted { get; set; } = false;

        [DisplayName("Is Updated")]
        [Column("IsUpdated", SqlDbType.Bit)]
        public bool IsUpdated { get; set; } = false;

        /// <summary>
        /// The category shared with custom entities (CustomEntity.Category redirects here).
        /// </summary>
        [ForeignLookup(CustomEntity.ENTITY_CATEGORY_LOOKUP_VALUE_TABLE, "CustomFields")]
        public EntityStorageLookupValue<CustomEntity.CategoryProperty> Category { get; set; } = EntityStorageLookupValue<CustomEntity.CategoryProperty>.Undefined;

        /// <summary>
        /// Browsable(false) hides this from property browsing while it stays mapped to the IsActive
        /// column.
        /// </summary>
        [Column("IsActive", SqlDbType.Bit), Browsable(false)]
        public bool IsActive { get; set; } = true;


        [Browsable(false)]
        public ForeignAttribute ForeignAttribute
        {
            // A new attribute is built on every read, so changes to the flags or names show up on
            // the next access. The foreign property key name serves as both the leaf key and the
            // one-to-one foreign column name.
            get => new ForeignAttribute(Guid, RelationshipName, ForeignAttribute.TableAttributeSource.CustomFields)
            {
                LeafKeyPropertyName = ForeignPropertyKeyName,
                OneToOneForeignColumnName = ForeignPropertyKeyName,
                CreateForeignKey = CreateForeignKey,
                Actions = Actions
            };
        }

        public ForeignAttribute.RelationalAction Actions
        {
            get
            {
                // Read is the fallback: when none of the four flags is set, the list stays empty
                // and Read is returned unchanged.
                var val = ForeignAttribute.RelationalAction.Read;
                List<ForeignAttribute.RelationalAction> actions = new List<ForeignAttribute.RelationalAction>();
                if (RetrieveEntityAcrossRelationship)
                {
                    actions.Add(ForeignAttribute.RelationalAction.Read);
                }

                if (CreateEntityAcrossRelationship)
                {
                    actions.Add(ForeignAttribute.RelationalAction.Add);
                }

                if (UpdateEntityAcrossRelationship)
                {
                    actions.Add(ForeignAttribute.RelationalAction.Update);
                }

                if (DeleteEntityAcrossRelationship)
                {
                    actions.Add(ForeignAttribute.RelationalAction.Delete);
                }

                // With Create and Delete on and the others off, actions is [Add, Delete]. val
                // becomes Add, then Add | Add | Delete gives Add | Delete, with no Read bit.
                if (actions.Any())
                {
                    val = actions.First();
                }

                foreach (var action in actions)
                {
                    val = val | action;
                }

                return val;
            }
        }

        /// <summary>
        /// A shared static instance built with the parameterless constructor, so it carries only
        /// the property defaults.
        /// </summary>
        [Browsable(false)]
        public static CustomEntityRelationship Default { get; } = new CustomEntityRelationship();

        /// <summary>
        /// Binds the entity to a CustomFieldDBContext and its DBSet through DatabaseEntity; the
        /// parameterless form leaves it unbound.
        /// </summary>
        public CustomEntityRelationship(CustomFieldDBContext storageContext, DBSet<CustomEntityRelationship> dbSet) : base(storageContext, dbSet) { }
        
        public CustomEntityRelationship() { }
    }
}
