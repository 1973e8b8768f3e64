using System;
using System.Collections.Generic;
using System.Linq;

namespace DALRINOR.Entity.Storage
{
	/// <summary>
	/// Brings the custom-field tables of a database up to the tools version: each registered step
	/// newer than the version stored in CustomToolsVersion runs in version order, and the newest
	/// version is stored afterwards.
	/// </summary>
	internal static class CustomFieldDBUpgrades
	{
		private static readonly SortedDictionary<Version, Action<CustomFieldDBContext>> _Steps = new SortedDictionary<Version, Action<CustomFieldDBContext>>();

		/// <summary>Registers the step that upgrades the tables to version.</summary>
		public static void Register(Version version, Action<CustomFieldDBContext> step) => _Steps[version] = step;

		public static void ApplyApplicableDBUpgrades(CustomFieldDBContext dbContext)
		{
			if (_Steps.Count == 0)
			{
				return;
			}

			CustomToolsVersion stored = dbContext.CustomToolVersion.Retrieve().FirstOrDefault();
			Version current = stored != null && Version.TryParse(stored.VersionString, out Version parsed) ? parsed : new Version(0, 0);
			List<KeyValuePair<Version, Action<CustomFieldDBContext>>> pending = _Steps.Where(step => step.Key > current).ToList();
			if (pending.Count == 0)
			{
				return;
			}

			foreach (var step in pending)
			{
				step.Value(dbContext);
			}

			string newest = pending.Last().Key.ToString();
			if (stored == null)
			{
				dbContext.CustomToolVersion.Create(new CustomToolsVersion { VersionString = newest });
			}
			else
			{
				stored.VersionString = newest;
				dbContext.CustomToolVersion.Update(stored);
			}
		}
	}
}
