/*
 * Manages generic slave modules: it reports the generic module type, offers no lookup manager and
 * keeps one settings object that Settings and PluginSettings both return. That object stays null
 * until InitializeSettings creates it and binds it to this manager and its module type.
 */
using System;
using DALRINOR.Common.WinForms.Interfaces;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	public class GenericModuleManager : SlaveModuleManagerBase, ISlaveModuleManager
	{
		#region Fields

		private GenericModuleSettings _Settings;

		#endregion

		#region Properties

		public override ILookupManager Lookups 
		{ 
			get 
			{ 
				return null; 
			}
		}

		public override IModuleSettings Settings
		{
			get { return this._Settings; }
		}
		public GenericModuleSettings PluginSettings
		{
			get { return this._Settings; }
		}
		#endregion

		#region Methods

		public override void Close()
		{
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.Generic;
		}

		protected override void InitializeSettings()
		{
			this._Settings = new GenericModuleSettings();
			this._Settings.Initialize(this, this.ImplementsModule());
		}

		public override bool IsModuleOpen()
		{
			throw new NotImplementedException();
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
			throw new NotImplementedException();
		}
		public override void Show()
		{
			// The parameterless overload passes a null argument on to Show(object).
			Show(null);
		}
		public override void Show(object args)
		{
			throw new NotImplementedException();
		}
		#endregion
	}
}
