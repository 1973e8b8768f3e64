/*
 * Attribute that holds one ModulePermissions value, given to the constructor and read back through
 * Permissions. It is allowed once per element and is not inherited.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class ModuleDefaultPermissionsAttribute : Attribute
	{
		private readonly ModulePermissions _Permissions;

		public ModuleDefaultPermissionsAttribute(ModulePermissions permissions)
		{
			_Permissions = permissions;
		}

		public ModulePermissions Permissions
		{ get { return _Permissions; } }
	}
}
