using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	/// <summary>
	/// Internal: only this assembly and those that it names in InternalsVisibleTo can name this attribute.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	sealed class ModuleAttribute : Attribute
	{
		readonly RoadsoftModuleTypeLookup.RoadsoftModule _Module;

		public ModuleAttribute(RoadsoftModuleTypeLookup.RoadsoftModule module)
		{
			_Module = module;
		}

		public RoadsoftModuleTypeLookup.RoadsoftModule Module { get { return _Module; } }
	}
}
