/*
 * Maps one row of the CustomFields.EntityRelationshipForeignKey table. Each row ties a foreign
 * key's name and schema to an entity relationship by EntityRelationshipID and carries IsNew and
 * IsDeleted flags; the Table attribute leaves out the custom-fields and settings companion tables.
 */
using System.ComponentModel;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Entity Relationship Foreign Key")]
    [Table("EntityRelationshipForeignKey", "CustomFields", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class CustomEntityRelationshipForeignKey : DatabaseEntity
    {
        [Column(nameof(IsNew), System.Data.SqlDbType.Bit)]
        [DisplayName("Is New")]
        public bool IsNew { get; set; }

        [Column(nameof(IsDeleted), System.Data.SqlDbType.Bit)]
        [DisplayName("Is Deleted")]
        public bool IsDeleted { get; set; }

        [Column(nameof(EntityRelationshipID), System.Data.SqlDbType.Int)]
        public int EntityRelationshipID { get; set; } = -1;

        [Column(nameof(ForeignKeyName), System.Data.SqlDbType.VarChar, 127)]
        [Browsable(false)]
        public string ForeignKeyName { get; set; } = "";

        [Column(nameof(ForeignKeySchema), System.Data.SqlDbType.VarChar, 127)]
        [Browsable(false)]
        public string ForeignKeySchema { get; set; } = "";
    }
}
