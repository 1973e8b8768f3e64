/*
 * Attribute that records one Importable value, passed to the constructor and exposed through
 * ImportableType. It is allowed once per element and is not inherited.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class ImportableLayerAttribute : Attribute
	{
		private readonly Importable _ImportableType;

		public ImportableLayerAttribute(Importable imporatableType)
		{
			_ImportableType = imporatableType;
		}

		public Importable ImportableType { get { return _ImportableType; } }
	}
}
