using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    /// <summary>
    /// Marks a model property as a filter field (or, with false, keeps it off the filter) and can fix
    /// its format and type; a format or type left at its default is derived from the column.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, Inherited = true, AllowMultiple = false)]
    public sealed class FilterFieldAttribute : Attribute
    {
        public FilterFieldAttribute(bool isFilterable)
        {
            IsFilterable = isFilterable;
        }

        public bool IsFilterable { get; }

        public FilterFieldFormat FieldFormat { get; set; }

        public FilterFieldType FilterType { get; set; }

        /// <summary>
        /// The field's name, description and the source its listed values are read from, where
        /// they are not the ones read from the property and its column.
        /// </summary>
        public string FieldName { get; set; }
        public string FieldDescription { get; set; }
        public string RecordSource { get; set; }
    }
}
