/*
 * Marker attribute with no members; it carries meaning only by its presence.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
	public class LowerSpanRangeAttribute : Attribute
	{
		public LowerSpanRangeAttribute()
		{
		}
	}
}
