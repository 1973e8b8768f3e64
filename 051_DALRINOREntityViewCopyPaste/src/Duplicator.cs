/*
 * Keeps one clipboard per runtime type for copying and pasting entity data. On the first copy of a
 * type, Copy creates a holder instance and a list of property wrappers. The list holds the
 * browsable, writable columns plus the holder's custom columns. Both are cached by type, and the
 * source's values are then written into the holder. Paste reads those values back into a target of
 * the same runtime type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Entity.Storage;

namespace DALRINOR.Entity.View.CopyPaste
{
	public static class Duplicator
	{
		/// <summary>
		/// Key = Model object type
		/// Value = Model object instance
		/// </summary>
		private static readonly Dictionary<Type, object> _TypeObjectDictionary = new Dictionary<Type, object>();

		/// <summary>
		/// Key = Model object type
		/// Value = Enumerable of browsable, writable column properties and custom columns
		/// </summary>
		private static readonly Dictionary<Type, IEnumerable<PropertyDefinitionWrapper>> _TypeValuesDictionary = new Dictionary<Type, IEnumerable<PropertyDefinitionWrapper>>();

		/// <summary>
		/// Keyed by exact runtime type, so a derived type does not see data copied from its base
		/// type.
		/// </summary>
		public static bool HasCopyData(Type type) => _TypeObjectDictionary.ContainsKey(type);
		public static bool HasCopyData<T>() => HasCopyData(typeof(T));

		public static void Copy(IDefaultableType copyFrom, EntityDBInitializer initializer)
		{
			if (copyFrom == null)
			{
				throw new NullReferenceException();
			}

			Type type = copyFrom.GetType();

			object to;
			IEnumerable<PropertyDefinitionWrapper> fromPaired;
			// Once a type's list is built, later copies reuse the same holder, so each copy
			// overwrites the previous one.
			if (!_TypeValuesDictionary.TryGetValue(type, out fromPaired))
			{
				// Needs a parameterless constructor; this instance becomes the holder that Paste
				// reads from.
				to = Activator.CreateInstance(type);
				InitializeDictionaries(type, to, initializer);
				_TypeValuesDictionary.TryGetValue(type, out fromPaired);
			}
			else
			{
				_TypeObjectDictionary.TryGetValue(type, out to);
			}

			fromPaired.EditPropertyInclusion();

			// Every wrapper is written here; the IncludeInCopyPaste filter is applied only on
			// Paste.
			foreach(PropertyDefinitionWrapper pdw in fromPaired)
			{
				pdw.SetValue(to, pdw.GetValue(copyFrom));
			}
		}

		private static void InitializeDictionaries(Type type, object container, EntityDBInitializer initializer)
		{
			object firstContainer;
			// Removes any earlier pair so the Add calls at the end do not throw on a duplicate
			// key.
			if (_TypeObjectDictionary.TryGetValue(type, out firstContainer))
			{
				_TypeObjectDictionary.Remove(type);
				_TypeValuesDictionary.Remove(type);
			}

			// Create copy pairings
			List<PropertyDefinitionWrapper> fromPaired = new List<PropertyDefinitionWrapper>();

			// Add browsable, writable column properties
			foreach (var kvp in initializer.ColumnAttributes)
			{
				if (kvp.Key.IsBrowsable() && !kvp.Key.IsReadOnly())
				{
					fromPaired.Add(new PropertyDefinitionWrapper(kvp.Key));
				}
			}

			// Create custom column pairings
			if (container is IInstanceDataEntity ide)
			{
				// Read from the new holder, so the list reflects its custom columns at first copy
				// and is not rebuilt later.
				foreach (CustomColumn cc in ide.CustomData.CustomColumns)
				{
					fromPaired.Add(new PropertyDefinitionWrapper(cc));
				}
			}

			_TypeValuesDictionary.Add(type, fromPaired);
			_TypeObjectDictionary.Add(type, container);
		}

		public static void Paste(IDefaultableType copyTo, EntityDBInitializer initializer)
		{
			Type type = copyTo.GetType();

			object from;
			// Nothing has been copied for this exact type, so the target is left untouched.
			if (!_TypeObjectDictionary.TryGetValue(type, out from))
			{
				// Data wasn't copied
				return;
			}

			_TypeValuesDictionary.TryGetValue(type, out IEnumerable<PropertyDefinitionWrapper> toPaired);

			// Copy property values
			foreach (PropertyDefinitionWrapper pair in toPaired)
			{
				if (pair.IncludeInCopyPaste)
				{
					pair.SetValue(copyTo, pair.GetValue(from));
				}
			}
		}
	}
}
