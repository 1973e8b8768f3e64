/*
 * Marker attribute with no data, allowed once on any element and not inherited.
 */
using System;
using System.Linq;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	[AttributeUsage(AttributeTargets.All, Inherited = false, AllowMultiple = false)]
	public sealed class BasemapLayerAttribute: Attribute
	{
	}
}
