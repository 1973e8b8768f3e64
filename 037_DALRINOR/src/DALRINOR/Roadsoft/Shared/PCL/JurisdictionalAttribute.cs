using System;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	/// <summary>
	/// Decorates a route callback or type (if type, implicit for all public Get_xxx()) and indicates that the method has been converted to apply agency filtering via the AbstractShapeManager.CurrentContext.Settings.Agency property
	/// and AbstractShapeManager.CurrentContext.Settings.Jurisdiction property.
	/// </summary>
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class JurisdictionalAttribute: Attribute { }
}
