using System.Reflection;
using DALRINOR.Common.DB.PCL;

namespace DALRINOR.Entity.Storage
{
	public static class DBSetConvenienceExtensions
	{
		public static ColumnAttribute ColumnByPropertyName(this IDBSet dbSet, string propertyName)
		{
			var prop = dbSet.EntityInitializer.Type.GetRuntimeProperty(propertyName);
			ColumnAttribute col = null;
            // If the property name does not exist, prop is null and the result depends on
            // TryGetColumn. When no column is found, null is returned.
            dbSet.EntityInitializer.TryGetColumn(prop, out col);
			return col;
		}
	}
}
