using System;
using System.Diagnostics;
using VELVATEC.Roadsoft.Core;

namespace VELVATEC.Roadsoft.Bridge
{
	/// <summary>
	/// Marked serializable so the per-user setting can be stored and restored along with the other
	/// module settings.
	/// </summary>
	[Serializable]
	public class BridgeModuleSettings : ModuleSettingsBase
	{
		private bool _SimpleSelection = true;

		/// <summary>
		/// Gets/sets SimpleSelection. If true (the default value), then for map selections,
		/// only the very first selected feature on each layer is returned. If false the
		/// multiple selected features are returned (typically, when the user shift-clicks).
		/// </summary>
		public bool SimpleSelection
		{
			[DebuggerStepThrough()]
			get { return _SimpleSelection; }
			set
			{
				// Only a real change raises the property-changed notification, so setting the same
				// value again does not notify listeners.
				if (_SimpleSelection != value)
				{
					_SimpleSelection = value;
					OnPropertyChanged("SimpleSelection");
				}
			}
		}
	}
}
