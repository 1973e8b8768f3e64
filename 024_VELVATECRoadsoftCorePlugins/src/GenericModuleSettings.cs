using System.Xml.Serialization;
using System.Drawing.Design;
using System.Windows.Forms.Design;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Common.WinForms;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	/// <summary>
	/// This is a class to represent plugin settings.
	/// </summary>
	public class GenericModuleSettings : ModuleSettingsBase
	{
		/// <summary>
		/// Holds nothing beyond the base settings; Initialize supplies the owning manager and
		/// module type.
		/// </summary>
		public GenericModuleSettings()
		{

		}
	}



}
