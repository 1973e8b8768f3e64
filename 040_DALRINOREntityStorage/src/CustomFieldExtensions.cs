using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using DALRINOR.Common.DB.PCL.CustomFields;

namespace DALRINOR.Entity.Storage
{
    /// <summary>
    /// The custom field extensions.
    /// </summary>
    public static class CustomFieldExtensions
    {
        /// <summary>
        /// Kept only so older callers still compile. It returns exactly what the column's
        /// CustomType.DefaultAttributes() gives, so a column whose CustomType is null fails here.
        /// </summary>
        [Obsolete("Use CustomType.DefaultAttributes() instead.")]

        /// <summary>
        /// Converts an Entity's CustomColumn's CustomType to the proper list of attributes to use.
        /// NOTE: Since the Custom Fields are dynamic, they not hard coded into the Type and thus we are unable to get the
        /// attributes.  This method returns the proper types to use for a given CustomType.
        /// </summary>
        /// <param name="customColumn">The custom column.</param>
        /// <returns></returns>
        public static IEnumerable<ValidationAttribute> ToAttributes(
            this ICustomColumn customColumn)
        {
            // This is obsolete but wasn't removed completely for backwards compatibility.
            return customColumn.CustomType.DefaultAttributes();
        }
    }
}
