/*
 * Manages photolog slave modules. It adds their map layers to views, lists them from the database,
 * and handles creating, renaming and deleting them. It also docks the photolog viewer and the
 * management form in the host's dock panel. Per-slave settings live in
 * PhotologMasterModuleSettings, which InitializeSettings loads and which the PluginSettings
 * property exposes. Only one photolog form and one management form are kept at a time: the fields
 * hold them while open, and their FormClosed handlers clear the fields. ShowPhotologForm only
 * works for infos already present as keys in SlaveModules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.Common;
using System.Diagnostics;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using Enums = DALRINOR.Roadsoft.Shared.PCL.Enums;
using VELVATEC.Common.DB;
using VELVATEC.Common.DB.DALUtils;
using VELVATEC.Roadsoft.Core.Plugins.Properties;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public class PhotologMasterModuleManager : MasterModuleManagerBase
    {
        #region Fields

        /// <summary>
        /// Loaded or defaulted in InitializeSettings; both Settings and PluginSettings return this
        /// same instance.
        /// </summary>
        private PhotologMasterModuleSettings _Settings;

        /// <summary>
        /// Null until ShowPhotologManagementForm creates it, and reset to null when that form
        /// closes.
        /// </summary>
        private SlaveModuleManagementForm _PhotologManagementForm;

        /// <summary>
        /// Single shared viewer; ShowPhotologForm reuses it for any module while it is non-null,
        /// and its FormClosed handler resets it to null.
        /// </summary>
        private PhotologForm _PhotologForm;

        #endregion Fields

        #region Constructors

        public PhotologMasterModuleManager() : base()
        {
        }
        #endregion Constructors

        #region Methods

        /// <summary>
        /// Arguments are checked before anything else, so a null or wrongly typed info throws
        /// before any layer is built or added to the view.
        /// </summary>
        public override void AddSlaveToView(ISlaveModuleInfo slaveModuleInfo, ref View view)
        {
            if (slaveModuleInfo == null) throw new ArgumentNullException("slaveModuleInfo", "Parameter 'slaveModuleInfo' can not be null.");
            if (view == null) throw new ArgumentNullException("view", "Parameter 'view' can not be null.");
            if (!(slaveModuleInfo is PhotologSlaveModuleInfo)) throw new ArgumentException("Specified slave module info is not a " + typeof(PhotologSlaveModuleInfo).Name);

            PhotologMapLayer ttkPhotoLayer = new PhotologMapLayer((PhotologSlaveModuleInfo)slaveModuleInfo);
            view.AddMapLayer(ttkPhotoLayer, true, null);
        }

        public override void Close()
        {
        }

        /// <summary>
        /// Exceptions from building or showing the create form are shown to the user against
        /// HostingForm rather than propagated.
        /// </summary>
        public override void CreateNewSlaveModule()
        {
            try
            {
                this.ShowCreatePhotologForm();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Cleanup happens in stages. First the open viewer drops the module. Then one transaction
        /// removes the map layer, the settings, the module row and the procedure. After that the
        /// import table is dropped on a separate connection, and last the TTK layer record is
        /// deleted.
        /// </summary>
        public override void DeleteSlaveModule(ISlaveModuleInfo slaveModule)
        {
            PhotologSlaveModuleInfo plModuleInfo = (PhotologSlaveModuleInfo)slaveModule;

            // The viewer is told only when one is open; with no open form this step is skipped.
            if( _PhotologForm!=null )
            {
                _PhotologForm.deleteModule(slaveModule);

            }

            // The layer is removed from the current view only when that view contains a layer
            // under the module's TTK layer name.
            DALBase.ExecuteDbTransaction(transaction =>
            {
                if (this.ViewManager.CurrentView.MapLayers.Contains(plModuleInfo.TTKLayerName))
                {
                    RSMapLayer ttkPhotoLayer = this.ViewManager.CurrentView.MapLayers[plModuleInfo.TTKLayerName];
                    this.ViewManager.CurrentView.RemoveMapLayer(ttkPhotoLayer, transaction);
                }

                // Settings are removed before the row is deleted; RemoveSlaveSettings does nothing
                // if no entry exists for this info.
                PluginSettings.RemoveSlaveSettings(plModuleInfo);

                // The same procedure GetSlaveModuleInfos calls with no arguments is called here
                // with the module's @ID.
                object[] args = { "@ID", slaveModule.ID };
                Procs.ExecuteNonQuery(transaction, "PL_Modules_DURPSert", args);

                // Drop the photolog specific procedures
                transaction.DropStoredProcedure(plModuleInfo.PLsFromRoadSelProcName);
            }, CoreUtils.GlobalUserInfo.ConnectionInfo, null);

            // Drop the photolog table
            string sqlstring = "DROP TABLE [dbo].[PL_import_" + (plModuleInfo.Name ?? string.Empty).Replace("]", "]]") + "]";

            // The table name cannot be passed as a parameter, so it is built from the module name
            // with "]" doubled. For example, the name a]b gives [dbo].[PL_import_a]]b]. A null
            // name gives [PL_import_].
            SqlServerConnectionInfo connInfo = (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo;
            using (DbConnection conn = connInfo.CreateConnection())
            {
                conn.Open();
                Inline.ExecuteNonQuery(conn, sqlstring);
                conn.Close();
            }

            // Drop the record from the TTK table
            SqlMapLayer.DeleteDBLayer(CoreUtils.GlobalUserInfo.ConnectionInfo, plModuleInfo.TTKLayerName);
                
        }

        /// <summary>
        /// The dictionary is returned empty, so this manager adds no menu items of its own.
        /// </summary>
        protected override Dictionary<Enums.MenuType, List<ToolStripItem>> GenerateMenus()
        {
            Dictionary<Enums.MenuType, List<ToolStripItem>> dict = new Dictionary<Enums.MenuType, List<ToolStripItem>>();

            return dict;
        }

        public override Type GetSlaveModuleManagerType()
        {
            return typeof(PhotologModuleManager);
        }

        /// <summary>
        /// Each row of the procedure's result becomes a PhotologSlaveModuleInfo. ID, GUID and the
        /// two dates are cast directly, so a DBNull in any of them throws InvalidCastException; the
        /// string columns go through ToSafeString.
        /// </summary>
        public override IEnumerable<ISlaveModuleInfo> GetSlaveModuleInfos()
        {
            SlaveModuleInfo[] results = null;

            // ToArray forces the lazy Select to run while the DataTable is still alive, before the
            // using block disposes it.
            using (DataTable dt = Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "PL_Modules_DURPSert"))
            {
                // save it to an array so we can dispose of the data inside
                results = dt.AsEnumerable().Select(row => new PhotologSlaveModuleInfo((int)row["ID"], (Guid)row["GUID"], row["Name"].ToSafeString(), row["TTKLayerName"].ToSafeString(), row["TTKPhotoFieldName"].ToSafeString(), row["DefinedBy"].ToSafeString(), (DateTime)row["DefinedDate"], (DateTime)row["LastModifiedDate"])).ToArray<SlaveModuleInfo>(); 

            }
            // return the array
            return results;
        }

        public override RoadsoftModuleType ImplementsModule()
        {
            return RoadsoftModuleType.PhotologMaster;
        }

        /// <summary>
        /// Both paths end in Initialize, so a freshly defaulted object and a deserialized one are
        /// wired to this manager the same way.
        /// </summary>
        protected override void InitializeSettings()
        {
            object obj = PhotologMasterModuleSettings.LoadFromDatabase(RoadsoftModuleType.PhotologMaster, typeof(PhotologMasterModuleSettings));
            // A null from LoadFromDatabase is treated as "nothing saved yet", and default settings
            // are created instead.
            if (obj == null)
            {
                // Need to create the object
                Trace.WriteLine("Initializing settings to their default state.", typeof(PhotologMasterModuleManager).Name);
                _Settings = new PhotologMasterModuleSettings();
            }
            else
            {
                // need to assign settings from the deserialized object
                Trace.WriteLine("Initializing settings to their saved state.", typeof(PhotologMasterModuleManager).Name);
                _Settings = (PhotologMasterModuleSettings)obj;
            }

            _Settings.Initialize(this, RoadsoftModuleType.PhotologMaster);
        }

        public override bool IsModuleOpen()
        {
            return false;
        }

        /// <summary>
        /// Settings are added only when none exist for the info. This keeps a second registration
        /// from reaching Dictionary.Add, which throws on a duplicate key.
        /// </summary>
        public override void RegisterSlaveModuleSettings(ISlaveModuleManager module, ISlaveModuleInfo moduleInfo)
        {
            PhotologSlaveModuleInfo info = (PhotologSlaveModuleInfo)moduleInfo;
            if (!PluginSettings.SlaveSettings.ContainsKey(info))
            {
                PhotologSlaveSettings settings = new PhotologSlaveSettings();
                PluginSettings.AddSlaveSettings(info, settings);
            }
        }

        /// <summary>
        /// Returns null when the user cancels. Otherwise it returns a new info that replaces the
        /// old one in SlaveModules, in the settings and in PL_Modules.TTKLayerName, and then
        /// reopens the viewer on it.
        /// </summary>
        public override ISlaveModuleInfo RenameSlaveModule(ISlaveModuleInfo slaveModule)
        {
            string inputText = string.Empty;
            // The validator rejects empty or whitespace-only text, so OK cannot return a blank
            // name.
            InputBoxValidatingHandler handler = new InputBoxValidatingHandler(delegate(InputBoxValidatingArgs e)
            {

                if (string.IsNullOrEmpty(e.Text.Trim()))
                {
                    e.Cancel = true;
                    e.Message = "Must specify a new module name.";
                }
            });
            DialogResult result = InputBoxForm.Show("Rename Module", "Please specify new module name.", handler, this.HostingForm, out inputText);
            if (result == DialogResult.Cancel) return null;
            // Update info object
            PhotologSlaveModuleInfo oldSlaveModule = (PhotologSlaveModuleInfo)slaveModule;
            // The entered text goes into the TTK layer name position; ID, GUID, Name, photo field
            // and dates are copied from the old info.
            PhotologSlaveModuleInfo newSlaveModule = new PhotologSlaveModuleInfo(oldSlaveModule.ID, oldSlaveModule.GUID, oldSlaveModule.Name, inputText, oldSlaveModule.TTKPhotoFieldName, oldSlaveModule.DefinedBy, oldSlaveModule.DefinedDate, oldSlaveModule.LastModified);

            // dispose of the current photolog - note that it is only being disposed if a photolog has been selected.
            if(_PhotologForm!=null) _PhotologForm.Close();
            // Update module manager reference
            // Copy dictionary
            Dictionary<ISlaveModuleInfo, ISlaveModuleManager> modules = this.SlaveModules.ToDictionary(entry => entry.Key, entry => entry.Value);
            // Add new ISlaveModuleInfo
            modules.Add(newSlaveModule, this.SlaveModules[oldSlaveModule]);
            // Remove old entry
            modules.Remove(oldSlaveModule);

            // SlaveModules is rebuilt as a copy with the key swapped and then reassigned. The new
            // key maps to the old slave manager, and it must be present before ShowPhotologForm
            // below checks ContainsKey.
            this.SlaveModules = modules;

            // replace the settings with the new ISlaveModuleInfo
            PluginSettings.AddSlaveSettings(newSlaveModule, new PhotologSlaveSettings());
            // The replacement settings are a new default PhotologSlaveSettings, so values stored
            // under the old info are not carried over.
            PluginSettings.RemoveSlaveSettings(oldSlaveModule);

            // The new name is passed as @TTKLayerName and the row is matched by @ID.
            string sSQL = "UPDATE dbo.PL_Modules set dbo.PL_Modules.TTKLayerName = @TTKLayerName WHERE dbo.PL_Modules.ID = @ID";
            SqlServerConnectionInfo connInfo = (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo;
            using (DbConnection conn = connInfo.CreateConnection())
            {
                conn.Open();
                Inline.ExecuteNonQuery(conn, sSQL, "@TTKLayerName", inputText, "@ID", slaveModule.ID);
                conn.Close();
            }

            // re-open the photolog
            PhotologSlaveModuleInfo slModuleInfo = newSlaveModule;
            this.ShowPhotologForm(slModuleInfo);


            return newSlaveModule; 
        }

        public override void SetCurrentModuleInfo(ModuleInfo info)
        {
            throw new NotImplementedException();
        }
        public override void Show()
        {
            this.Show(null);
        }

        /// <summary>
        /// A null argument returns without doing anything, so the parameterless Show overload never
        /// opens a form. A non-null argument that is not a PhotologSlaveModuleInfo throws
        /// InvalidCastException on the cast.
        /// </summary>
        public override void Show(object args)
        {
            if (args == null) return;
            PhotologSlaveModuleInfo slaveModuleInfo = (PhotologSlaveModuleInfo)args;
            this.ShowPhotologForm(slaveModuleInfo);
        }

        private void ShowCreatePhotologForm()
        {
            CreatePhotologForm createForm = new CreatePhotologForm(this.ViewManager, this, _PhotologManagementForm);
            createForm.FormClosed += createForm_FormClosed;
            DockPanel dockPanel = this.ViewManager.HostFormDockPanel;
            createForm.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.Document);
        }

        /// <summary>
        /// The first call with no open form creates and docks the form, then calls itself once. The
        /// second call finds _PhotologForm set and hands it the module through SetPhotologInfo.
        /// </summary>
        private void ShowPhotologForm(PhotologSlaveModuleInfo moduleInfo)
        {
            // Raised for infos without a bootstrapped manager, such as a photolog created or
            // imported in this session.
            if( !SlaveModules.ContainsKey(moduleInfo)) 
            {
                throw new PluginException("A module-manager has not been bootstraped for the '" + moduleInfo.Name + "' photolog. If you have not restarted Roadsoft after creation/import of a photolog, you must do so.  If you have already restarted Roadsoft, please contact technical support." + Environment.NewLine + Environment.NewLine + AssemblyTechSupportAttribute.GetAssemblySupportInfo());
            }

            // An existing viewer is reused instead of opening a second one.
            if( this._PhotologForm!=null)
            {

                this._PhotologForm.SetPhotologInfo(moduleInfo);
            }
            else
            {

                this._PhotologForm = new PhotologForm(this, this.ViewManager);
                this._PhotologForm.FormClosed += _PhotologForm_FormClosed;
                DockPanel dockPanel = this.ViewManager.HostFormDockPanel;
                // The form is docked beside existing right-side content only if a right-docked or
                // right-auto-hide pane already has content; that pane is then set to 300 wide.
                WeifenLuo.WinFormsUI.Docking.DockPane dockPane = dockPanel.Panes.FirstOrDefault(pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRight || pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide );
                if(dockPane!=null)
                {
                    if (dockPane.Contents.Count > 0)
                    {
                        WeifenLuo.WinFormsUI.Docking.IDockContent dockContent = dockPane.Contents[0];
                        this._PhotologForm.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
                        dockPane.Width = 300;
                    }
                }

                // If the step above did not dock the form, for example because no right pane had
                // content, it is docked on the right by itself.
                if (this._PhotologForm.DockPanel == null)
                {
                    this._PhotologForm.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
                }

                ShowPhotologForm(moduleInfo);
            }
        }

        private void ShowPhotologManagementForm()
        {
            // The management form is created only once while open. Later calls skip this block and
            // go straight to the photolog check below.
            if (_PhotologManagementForm == null)
            {
                SlaveModuleManagementForm.SlaveModuleFormSettings settings = new SlaveModuleManagementForm.SlaveModuleFormSettings()
                {
                    Caption = "Photolog Management",
                    Icon = Resources.images_icon,
                    MasterModule = this
                };
                _PhotologManagementForm = new SlaveModuleManagementForm(this.ViewManager, settings);
                _PhotologManagementForm.FormClosed += _PhotologManagementForm_FormClosed;
                _PhotologManagementForm.CheckedModulesChanged += _PhotologManagementForm_CheckedModulesChanged;
                DockPanel dockPanel = this.ViewManager.HostFormDockPanel;
                WeifenLuo.WinFormsUI.Docking.DockPane dockPane = dockPanel.Panes.FirstOrDefault(pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRight || pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide);
                if (dockPane != null)
                {
                    if (dockPane.Contents.Count > 0)
                    {
                        WeifenLuo.WinFormsUI.Docking.IDockContent dockContent = dockPane.Contents[0];
                        // When right-side content exists, the form takes the top half (0.5) of
                        // that pane instead of a new pane.
                        _PhotologManagementForm.Show(dockPane, WeifenLuo.WinFormsUI.Docking.DockAlignment.Top, 0.5);
                    }
                }

                if (_PhotologManagementForm.DockPanel == null)
                {
                    _PhotologManagementForm.Show(dockPanel, WeifenLuo.WinFormsUI.Docking.DockState.DockRight);
                }

            }
            // If the photolog form is null then lets pick the first photolog and show it
            // If the count of loaded slaves is zero lets check the count of available slave 
            // modules and go from there
            if (_PhotologForm == null && !SlaveModules.IsEmpty())
            {
                // If we have no idea which slave module to show we simply show the first one and call it a day
                PhotologSlaveModuleInfo slaveModuleInfo = (PhotologSlaveModuleInfo)GetSlaveModuleInfos().First();
                // The info comes from a fresh database query, not from SlaveModules. First throws
                // if the query returns no rows, and ShowPhotologForm throws if that info has no
                // manager in SlaveModules.
                this.ShowPhotologForm(slaveModuleInfo);
            }
        }
        #endregion Methods

        #region Events
        private void createForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                Form form = (Form)sender;
                form.FormClosed -= createForm_FormClosed;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Clearing the field lets the next ShowPhotologForm build and dock a new viewer instead of
        /// calling a closed one.
        /// </summary>
        private void _PhotologForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                this._PhotologForm.FormClosed -= _PhotologForm_FormClosed;
                _PhotologForm = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Clearing the field lets the next ShowPhotologManagementForm create and dock a new
        /// management form.
        /// </summary>
        private void _PhotologManagementForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                _PhotologManagementForm.FormClosed -= _PhotologManagementForm_FormClosed;
                _PhotologManagementForm = null;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        private void ManagePhotologs_Click(object sender, EventArgs e)
        {
            try
            {
                // The form opens only with ReadWrite permission on PhotologMaster or for a power
                // user; everyone else gets a warning box.
                if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.PhotologMaster] == ModulePermissions.ReadWrite || CoreUtils.GlobalUserInfo.IsPowerUser)
                {
                    this.ShowPhotologManagementForm();
                }
                else
                {
                    MessageBox.Show(this.HostingForm, "You do not have sufficient privileges to create photologs.", "Insufficient Privileges", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.HostingForm);
            }
        }

        /// <summary>
        /// Every checked module is cast to PhotologSlaveModuleInfo, so any other info type throws.
        /// The list and the current module are pushed to the viewer only if one is open.
        /// </summary>
        private void _PhotologManagementForm_CheckedModulesChanged(object sender, EventArgs e)
        {
            List<PhotologSlaveModuleInfo> photologInfo = new List<PhotologSlaveModuleInfo>();
            foreach(ISlaveModuleInfo module in _PhotologManagementForm.CheckedModules)
            {
                photologInfo.Add((PhotologSlaveModuleInfo)module);
            }

            if( _PhotologForm != null)
            {
                _PhotologForm.PhotologInfo = photologInfo;
                _PhotologForm.SelectedPhotologInfo = (PhotologSlaveModuleInfo)this._PhotologManagementForm.CurrrentSlaveModule;
            }
        }
    #endregion Events

    /// <summary>
    /// No lookups are provided; callers receive null.
    /// </summary>
    public override ILookupManager Lookups
    {
        get
        {
            return null;
        }
    }

    public override string Name
    {
        get
        {
            return RoadsoftModuleType.PhotologMaster.Description;
        }
    }

    /// <summary>
    /// Exposes the same settings instance as PluginSettings, typed as the interface.
    /// </summary>
    public override IModuleSettings Settings
    {
        [DebuggerStepThrough]
        get
        {
            return _Settings;
        }
    }

    /// <summary>
    /// Typed access to the settings, so slave settings can be added and removed without casting.
    /// </summary>
    public PhotologMasterModuleSettings PluginSettings
    {
        [DebuggerStepThrough]
        get
        {
            return _Settings;
        }
    }



}
}
