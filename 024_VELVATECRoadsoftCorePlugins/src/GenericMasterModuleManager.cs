/*
 * Manages the generic master module: it reports the generic master type and name, names
 * GenericModuleManager as the manager type for its slaves, and reads the slave list from the
 * database. Settings and PluginSettings hand out the same settings object, which stays null until
 * InitializeSettings builds it and binds it to this manager and its module type. IsModuleOpen
 * always reports false, and Close does nothing.
 */
#region Namespace Imports

using System;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Roadsoft.Shared.PCL;
using System.Diagnostics;
using System.Data;
using System.Linq;
using System.Collections.Generic;

#endregion

namespace VELVATEC.Roadsoft.Core.Plugins
{
	public class GenericMasterModuleManager : MasterModuleManagerBase, IMasterModuleManager
	{
		/// <summary>
		/// Set only by InitializeSettings; both settings properties return this field.
		/// </summary>
		private GenericMasterModuleSettings _Settings;

		public GenericMasterModuleManager()
		{

		}

		#region Properties

		public override ILookupManager Lookups
		{
			get
			{
				return null;
			}
		}
		public override string Name
		{
			get { return RoadsoftModuleType.GenericMaster.Description; }
		}
		public override IModuleSettings Settings
		{
			get { return _Settings; }
		}
		public GenericMasterModuleSettings PluginSettings
		{
			get { return this._Settings; }
		}

		#endregion

		#region Slave Module Management


		public override void AddSlaveToView(ISlaveModuleInfo slaveModuleInfo, ref View view)
		{
			throw new NotImplementedException();
		}


		public override void Close()
		{
			//nothing
		}

		public override void CreateNewSlaveModule()
		{
			throw new NotImplementedException();
		}

		public override void DeleteSlaveModule(ISlaveModuleInfo slaveModule)
		{
			throw new NotImplementedException();
		}

		public override Type GetSlaveModuleManagerType()
		{
			// Names GenericModuleManager as the manager type for this master's slave modules.
			return typeof(GenericModuleManager);
		}

		public override IEnumerable<ISlaveModuleInfo> GetSlaveModuleInfos()
		{
			
			SlaveModuleInfo[] genericModuleInfos = null;
			// Calls the GM_Modules_DURPSert procedure with no parameters on the global user's
			// connection; the table is disposed only after ToArray has copied every row out.
			using (DataTable dt = VELVATEC.Common.DB.DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "GM_Modules_DURPSert", null))
			{
				// Each row becomes one SlaveModuleInfo; ID, GUID and both dates are cast directly,
				// so a DBNull in those columns throws InvalidCastException, while the text columns
				// go through ToSafeString. An empty table gives an empty array, not null.
				genericModuleInfos = dt.AsEnumerable().Select(row => new SlaveModuleInfo(
					 (int)row["ID"],
					 (Guid)row["GUID"],
					 row["Name"].ToSafeString(),
					 row["TTKLayerName"].ToSafeString(),
					 row["DefinedBy"].ToSafeString(),
					 (DateTime)row["DefinedDate"],
					 (DateTime)row["LastModifiedDate"]
					 )).ToArray();
			}

			return genericModuleInfos;

		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.GenericMaster;
		}

		protected override void InitializeSettings()
		{
			Trace.WriteLine("Initializing Generic Master Module Manager Settings to default values.", typeof(GenericMasterModuleManager).Name);
			this._Settings = new GenericMasterModuleSettings();
			this._Settings.Initialize(this, this.ImplementsModule());
		}

		public override bool IsModuleOpen()
		{
			return false;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
			throw new NotImplementedException();
		}

		public override void Show()
		{
			Show(null);
		}

		public override void Show(object args)
		{
			throw new NotImplementedException();
		}


		public override void RegisterSlaveModuleSettings(ISlaveModuleManager module, ISlaveModuleInfo moduleInfo)
		{
			//allow derived class to manage this
		}

		public override ISlaveModuleInfo RenameSlaveModule(ISlaveModuleInfo slaveModule)
		{
			throw new NotImplementedException();
		}

		#endregion


	}
}
