/*
 * Carries the reflected property and the object owning it, both fixed at construction.
 */
using System;
using System.Reflection;

namespace DALRINOR.Entity.Storage
{
	public class LookupEditEventArgs : EventArgs
	{
		public LookupEditEventArgs( PropertyInfo propertyInfo, object targetInstance )
		{
			PropertyInfo = propertyInfo;
			TargetInstance = targetInstance;
		}

		public PropertyInfo PropertyInfo { get; }

		public object TargetInstance { get; }
	}
}
