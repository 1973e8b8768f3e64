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

        public FilterFieldTypePCL FilterType { get; set; }
    }

    /// <summary>
    /// The kind of value a filter field holds, where the column alone does not tell it.
    /// </summary>
    public enum FilterFieldTypePCL
    {
        Default = 0,
        Decimal,
        ClassType
    }
}
