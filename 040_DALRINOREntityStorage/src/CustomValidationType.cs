/*
 * Defines the kinds of column validation as strategy models, each tied by Guid to a validation
 * strategy in the shared ToolBox. The static constructor creates Default and registers
 * RangeValidationStrategy and StringLengthValidationStrategy against the two built-in instances,
 * so their Strategy lookup resolves without further setup.
 */
using System.ComponentModel;
using System.Threading;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
    [DisplayName("Column Validation Types")]
    [Table("ValidationType", "CustomFields", IncludeCustomFieldsTable = false, IncludeSettingsTable = false)]
    public sealed class CustomValidationType : StrategyModel<CustomValidationType, ValidationTypeStrategy>, ICustomValidationType
    {
        public CustomValidationType(CustomFieldDBContext storageContext, DBSet<CustomValidationType> dbSet)
            : base(storageContext, dbSet)
        {
        }

        public CustomValidationType()
        {
            // A new instance starts with the Range ID, 1, while its Guid stays empty.
            ID = (int) BuiltInTypes.Range;
        }

        public static class BuiltIn
        {
            public const string RANGE = "F091A01F-65CF-446F-93E5-63E6C8450BAA";
            public const string STRING_LENGTH = "B7780129-E707-4728-9E99-3A343B41FF54";

            private static CustomValidationType _Range;

            private static CustomValidationType _StringLength;

            /// <summary>
            /// Lazy singleton that tolerates races. If _Range is null, a candidate is created and
            /// stored only if the field is still null; CompareExchange returns null when it stored
            /// the candidate, so the ?? falls back to the field, and every thread gets the one
            /// stored instance.
            /// </summary>
            internal static CustomValidationType Range => _Range ?? Interlocked.CompareExchange(ref _Range, new CustomValidationType
            {
                Guid = RANGE,
                ID = (int) BuiltInTypes.Range,
                DisplayName = "Range Validation",
                DetailedDescription = ""
            }, null) ?? _Range;

            internal static CustomValidationType StringLength => _StringLength ?? Interlocked.CompareExchange(ref _StringLength, new
                CustomValidationType
                {
                    Guid = STRING_LENGTH,
                    ID = (int) BuiltInTypes.StringLength,
                    DisplayName = "String Length Validation",
                    DetailedDescription = ""
                }, null) ?? _StringLength;
        }

        public static CustomValidationType Default { get; }

        /// <summary>
        /// Range is 1 and StringLength 2, the IDs given to the built-in instances.
        /// </summary>
        private enum BuiltInTypes
        {
            Range = 1,
            StringLength
        }

        static CustomValidationType()
        {
            Default = new CustomValidationType();

            ToolBox.RegisterDefault(BuiltIn.Range, new RangeValidationStrategy());
            ToolBox.RegisterDefault(BuiltIn.StringLength, new StringLengthValidationStrategy());
        }

        /// <summary>
        /// Exposes the typed Strategy through the interface.
        /// </summary>
        IValidationTypeStrategy ICustomValidationType.Strategy => Strategy;
    }
}
