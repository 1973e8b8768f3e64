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

		/// <summary>
		/// Copies the values of the set's columns from one record onto another (the key too), so a record held
		/// elsewhere shows what was saved through another instance of it.
		/// </summary>
		public static void CopyTo<T>(this DBSetInternal<T> dbSet, T source, T target) where T : IEntityModel, new()
		{
			foreach (PropertyInfo prop in dbSet.EntityInitializer.ColumnAttributes.Keys)
			{
				if (prop.CanRead && prop.CanWrite)
					prop.SetValue(target, prop.GetValue(source));
			}
		}
	}
}
