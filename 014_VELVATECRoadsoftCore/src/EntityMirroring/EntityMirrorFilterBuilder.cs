using System.Collections.Generic;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core.Filter;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
	/// <summary>
	///		Helper class for sub sections to make their own filterbuilders
	/// </summary>
	public abstract class EntityMirrorFilterBuilder : FilterBuilder
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="EntityMirrorFilterBuilder" /> class.
		/// </summary>
		/// <param name="rsLayertype">Type of the rs layer.</param>
		/// <param name="filterFields">The filter fields.</param>
		protected EntityMirrorFilterBuilder(RoadsoftLayerType rsLayertype, List<FilterField> filterFields) : base(rsLayertype, filterFields)
		{

		}

        protected EntityMirrorFilterBuilder(RoadsoftLayerType rsLayertype, string zlkTableName)
            : base(rsLayertype, zlkTableName)
        {
            //Update the operators on filter fields
            for (var i = 0; i < FilterFields.Count; i++)
            {
                // Only fields grouped under this layer's name are rebuilt, regrouping them under
                // the layer description with the final flag set to false; other fields are left as
                // the base built them.
                if (FilterFields[i].DisplayGroup.Equals(rsLayertype.Name))
                    FilterFields[i] = new FilterField(FilterFields[i].Name, FilterFields[i].Table, FilterFields[i].Description, FilterFields[i].Type, FilterFields[i].Format, FilterFields[i].Columns, FilterFields[i].LimitToList, 
                        FilterFields[i].AllowMultipleValues, FilterFields[i].Operators.ToSafeString(), rsLayertype.Description, FilterFields[i].LookupSource, false);
            }
        }
    }
}
