using System;
using System.Collections.Generic;

namespace DALRINOR.Common.PCL.UtilityTypes
{
	/// <summary>
	/// Compares strings without regard to case (ordinal), e.g. file extensions.
	/// </summary>
	public class CaselessStringComparer : IEqualityComparer<string>
	{
		public bool Equals(string x, string y)
		{
			return string.Equals(x, y, StringComparison.OrdinalIgnoreCase);
		}

		public int GetHashCode(string obj)
		{
			return obj == null ? 0 : StringComparer.OrdinalIgnoreCase.GetHashCode(obj);
		}
	}
}
