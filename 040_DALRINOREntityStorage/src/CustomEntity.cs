/*
 * Describes one user-defined entity in the Entity table of the CustomFields schema: its target
 * schema and table, its label and description, its Columns and Relations, and a Category lookup
 * value. Category reads from the lookup table named by ENTITY_CATEGORY_LOOKUP_VALUE_TABLE, and
 * CategoryProperty points that lookup at the Category property of CustomEntityRelationship.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.Beta;
using DALRINOR.Common.Extensions.PCL;

namespace DALRINOR.Entity.Storage
{
    [Common.DB.PCL.Table("Entity", "CustomFields", IncludeSettingsTable = false)]
    [DisplayName("Custom Entity")]
    public sealed class CustomEntity : DatabaseEntity
    {
        public const string ENTITY_CATEGORY_LOOKUP_VALUE_TABLE = "CustomEntity_Category";

        [Browsable(false)]
        [Column("Schema", SqlDbType.VarChar, 127)]
        public string Schema { get; set; } = "";

        [Browsable(false)]
        [Column("Table", SqlDbType.VarChar, 127)]
        public string Table { get; set; } = "";

        /// <summary>
        /// Validation accepts 3 to 25 characters, so the empty default fails until a name is given.
        /// </summary>
        [DisplayName("Name")]
        [StringLength(25, MinimumLength = 3)]
        [Column("DisplayName", SqlDbType.VarChar, 25)]
        public string DisplayName { get; set; } = "";

        /// <summary>
        /// At least 25 characters are required, so a short description such as "Stores orders" (13
        /// characters) fails validation, as does the empty default.
        /// </summary>
        [DisplayName("Description")]
        [StringLength(1000, MinimumLength = 25)]
        [Column("Description", SqlDbType.VarChar, 1000)]
        public string Description { get; set; } = "";

        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", nameof(Relations), ForeignAttribute.TableAttributeSource.Definition)]
        public ObservableCollection<CustomEntityRelationship> Relations { get; set; } = new ObservableCollection<CustomEntityRelationship>();

        [Foreign("3EE4C5BA-D44F-475A-AE7C-581A5B71D29C", "Columnns", ForeignAttribute.TableAttributeSource.Definition)]
        public ObservableCollection<CustomColumn> Columns { get; set; } = new ObservableCollection<CustomColumn>();

        [Browsable(false)]
        [Column("IsActive", SqlDbType.Bit)]
        public bool IsActive { get; set; } = true;

        /// <summary>
        /// Binds the entity to a storage context and set through the base constructor; the
        /// parameterless constructor below does not.
        /// </summary>
        public CustomEntity(CustomFieldDBContext storageContext, DBSet<CustomEntity> dbSet)
            : base(storageContext, dbSet)
        {
        }

        public CustomEntity()
        {
        }



        /// <summary>
        /// Starts at Undefined rather than null, so Category can be read before a value is loaded
        /// or chosen.
        /// </summary>
        private EntityStorageLookupValue<CategoryProperty> _Category = EntityStorageLookupValue<CategoryProperty>.Undefined;
        [ForeignLookup(ENTITY_CATEGORY_LOOKUP_VALUE_TABLE, "CustomFields")]
        public EntityStorageLookupValue<CategoryProperty> Category
        {
            get { return _Category; }
            set { _Category = value; OnPropertyChanged(nameof(Category)); }
        }

        /// <summary>
        /// Each read builds a new empty instance, so two reads never return the same reference and
        /// changing one leaves the other untouched.
        /// </summary>
        public static CustomEntity Undefined { get { return new CustomEntity(); } }


        /// <summary>
        /// Supplies the type and property name that the Category lookup is redirected to, here
        /// CustomEntityRelationship.Category.
        /// </summary>
        public class CategoryProperty : EntityStorageLookupValue<CategoryProperty>.IPropertyNameRedirect
        {
            public Type Type { get { return typeof(CustomEntityRelationship); } }
            public string PropertyName { get { return nameof(CustomEntityRelationship.Category); } }
        }

        [Column("IsPrimaryEntity", SqlDbType.Bit)]
        public bool IsPrimaryEntity { get; set; }

        [DisplayName("Is New")]
        [Column("IsNew", SqlDbType.Bit)]
        public bool IsNew { get; set; }

        [DisplayName("Is Deleted")]
        [Column("IsDeleted", SqlDbType.Bit)]
        public bool IsDeleted { get; set; }

        [DisplayName("Is Updated")]
        [Column("IsUpdated", SqlDbType.Bit)]
        public bool IsUpdated { get; set; }
    }
}
