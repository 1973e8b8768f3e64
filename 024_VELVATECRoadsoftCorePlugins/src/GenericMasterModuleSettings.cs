namespace VELVATEC.Roadsoft.Core.Plugins
{
	/// <summary>
	/// Settings for the generic master module.
	/// </summary>
	public class GenericMasterModuleSettings : ModuleSettingsBase
	{
		/// <summary>
		/// Holds nothing beyond the base settings for the generic master module.
		/// </summary>
		public GenericMasterModuleSettings()
		{

		}
	}
}
