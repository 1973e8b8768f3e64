using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.DB.PCL
{
	/// <summary>
	/// Keeps the values of a model's [Cache] properties in another instance of the model (the
	/// store), so an edit can be undone: SaveToCache copies them into the store, LoadFromCache
	/// writes them back through the setters.
	/// </summary>
	public class ModelCache
	{
		private readonly object _Store;

		public ModelCache(object store)
		{
			_Store = store;
		}

		public void SaveToCache(object model) => Copy(model, _Store);

		public void LoadFromCache(object model) => Copy(_Store, model);

		private static void Copy(object from, object to)
		{
			var properties = from.GetType().GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
				.Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && p.IsDefined(typeof(CacheAttribute), true));
			foreach (var property in properties)
			{
				object value = property.GetValue(from);
				if (!Equals(property.GetValue(to), value))
					property.SetValue(to, value);
			}
		}
	}
}
