/*
 * Stores one validation rule for a custom field in the ColumnValidation table of the CustomFields
 * schema, linked to its field by CustomFieldID. The rule is rebuilt on each read of
 * ValidationAttribute: TypeString is resolved to a Type and passed, with the serialized arguments,
 * to the strategy of the chosen ValidationType.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Data;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
    [Common.DB.PCL.Table("ColumnValidation", "CustomFields", IncludeSettingsTable = false)]
    [DisplayName("Custom Column Validation")]
    public sealed class CustomColumnValidation : DatabaseEntity, ICustomColumnValidation
    {
        [Foreign("E1A09AE8-FE26-44FE-A0C4-1B6F322A9051", nameof(ValidationType), ForeignAttribute.TableAttributeSource.Definition)]
        public CustomValidationType ValidationType { get; set; } = CustomValidationType.Default;
        [Browsable(false)]
        [Column("TypeString", SqlDbType.VarChar)]
        public string TypeString { get; set; } = "";
        [DisplayName("Searialized Attribute Arguments")]
        [Column("SerializedAttributeArguments", SqlDbType.VarChar)]
        public string SerializedAttributeArguments { get; set; } = "";

        /// <summary>
        /// Binds the row to a storage context and set through the base constructor; the
        /// parameterless constructor below does not.
        /// </summary>
        public CustomColumnValidation(CustomFieldDBContext storageContext, DBSet<CustomColumnValidation> dbSet)
            : base(storageContext, dbSet)
        {
        }

        public CustomColumnValidation()
        {
        }

        [Column("CustomFieldID", SqlDbType.Int)]
        public int CustomFieldID { get; set; }
        [Browsable(false)]
        public Type Type => Type.GetType(TypeString);
        public ValidationAttribute ValidationAttribute { get { return ValidationType.Strategy.BuildAttribute(Type, SerializedAttributeArguments); } }

        [DisplayName("Is New")]
        [Column("IsNew", SqlDbType.Bit)]
        public bool IsNew { get; set; }

        [DisplayName("Is Deleted")]
        [Column("IsDeleted", SqlDbType.Bit)]
        public bool IsDeleted { get; set; }

        [DisplayName("Is Updated")]
        [Column("IsUpdated", SqlDbType.Bit)]
        public bool IsUpdated { get; set; }

        ICustomValidationType ICustomColumnValidation.ValidationType
        {
            get { return ValidationType; }
            // Any value that is not a CustomValidationType throws InvalidCastException here.
            set { ValidationType = ((CustomValidationType)value); }
        }
    }
}
