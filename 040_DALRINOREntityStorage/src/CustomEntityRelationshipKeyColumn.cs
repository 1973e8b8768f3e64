/*
 * Maps one key column name of a custom entity relationship, up to 80 characters, to the
 * EntityRelationshipKeyColumn table. RelationshipID carries no Column attribute and is the
 * property that CustomEntityRelationship.KeyColumns names as its link back to the parent.
 */
using System.Data.SqlClient;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Extensions.PCL;
using System.Data.Common;
using System.ComponentModel;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Custom Entity Relationship Key Column")]
    [Table("EntityRelationshipKeyColumn", "CustomFields", IncludeSettingsTable = false)]
    public sealed class CustomEntityRelationshipKeyColumn : DatabaseEntity
    {
        [Column("KeyColumn", SqlDbType.VarChar, 80)]
        public string KeyColumn { get; set; } = "";

        public int RelationshipID { get; set; }

        public CustomEntityRelationshipKeyColumn(CustomFieldDBContext storageContext, DBSet<CustomEntityRelationshipKeyColumn> dbSet) : base(storageContext, dbSet) { }

        public CustomEntityRelationshipKeyColumn() { }
    }
}
