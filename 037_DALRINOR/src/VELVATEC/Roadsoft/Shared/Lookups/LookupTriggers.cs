using System;

namespace VELVATEC.Roadsoft.Shared.Lookups
{
	/// <summary>
	/// The signal that the lookup lists changed; the module dock parents subscribe to RefreshLookups
	/// to reload their lookups. The code that raised it is lost.
	/// </summary>
	public static class LookupTriggers
	{
#pragma warning disable 67
		public static event EventHandler RefreshLookups;
#pragma warning restore 67
	}
}
