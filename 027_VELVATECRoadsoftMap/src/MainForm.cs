using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;
using DALRINOR.DockPanelSuite;
using DALRINOR.WinForms.Controls;
using DALRINOR.Common;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.PCL.Enums;
using Microsoft.SqlServer.MessageBox;
using VELVATEC.Common;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using View = VELVATEC.Roadsoft.Core.View;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Map
{
    public class MainForm : RSLDCBaseForm
    {
        private ViewManager _ViewManager;
        private TraceForm _TraceForm;
        private MapDockParentForm _MapDockParent;
        private FormState _FormState;
        private bool _ResettingDockState;
        private bool _Updating;
        private RestartMode _RestartMode;
        private UpdateWizard _AsyncUpdateWizard;
        private bool _DidTheFrigginThingActuallyShow;
        private bool _AppliedDefaultDockState;
        private View _CurrentView;
        private const string DELAYED_BOOTSTRAP_PLUGIN_KEY = "DELAYED_BOOTSTRAP_PLUGIN_KEY";

        private Dictionary<MenuType, List<ToolStripItem>> _DefaultMenuItems;

        private System.ComponentModel.IContainer components;
        private WeifenLuo.WinFormsUI.Docking.DockPanel _DockPanel;
        private System.Windows.Forms.MenuStrip _MainMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem _FileMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FileExitMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FooMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ToolsMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SettingsMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _HelpMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DebugToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ToggleTraceLoggingToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ReportingMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FileImportMenuItem;
        private System.Windows.Forms.ToolStripSeparator _FileMenuSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _IncludeLTSEventsToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator _DebugSeperator;
        private System.Windows.Forms.ToolStripMenuItem _ViewTraceWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FileExportMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _LDCMenuParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _AssetManagementParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SafetyAnalysisParentMenuItem;
        private System.Windows.Forms.ToolStripSeparator _DebugSeperator2;
        private System.Windows.Forms.ToolStripMenuItem _AboutToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator _HelpSeperator1;
        private System.Windows.Forms.ToolStripMenuItem _UpdateHistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem _SettingsDebugRemoveHourglassMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _FilePrintMapMenuItem;
        private System.Windows.Forms.ToolStripSeparator _FileMenuSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _SettingsScalebarVisibleMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripMenuItem _SupportUtilitiesToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SettingsPromptConfirmExitMenuItem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem _CheckForUpdatesMenuItem;
        private C1.Win.C1SuperTooltip.C1SuperTooltip _BalloonKnotTips;
        private System.Windows.Forms.StatusStrip _StatusStrip;
        private System.Windows.Forms.StatusStrip _ReminderStrip;
        private System.Windows.Forms.ToolStripStatusLabel _StatusUpdateLabel;
        private System.Windows.Forms.ToolStripStatusLabel _ReminderLabel;
        private System.Windows.Forms.ToolStripMenuItem _SettingsResetTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ReDockMapWindowToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ConnectionLabel;
        private System.Windows.Forms.ToolStripMenuItem importHistoryToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SystemInfoMenuItem;
        private System.Windows.Forms.Button _ShowMapButton;
        private System.Windows.Forms.ToolStripMenuItem _SettingsMapSettingsMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ResetMapWindowDockLayoutToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _RoadsoftOnlineManualToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ResetModuleSettingsTopMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dockPanelThemeToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DockThemeLightMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DockThemeBlueMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _DockThemeDarkMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _SettingsFiltersSharedByDefaultToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _PavementManagementParentMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ThemeMenuItem;
        private System.Windows.Forms.ToolStripMenuItem _ApplyDatabaseHotfixToolStripMenuItem;

        /// <summary>
        /// Initializes Roadsoft Map form
        /// </summary>
        /// <remarks>Many silly things are done in here....best not to dig in too deep as it will
        /// only make you want to depress yourself.
        /// I bet you you won't actually read what's written in here though.</remarks>
        public MainForm()
        {
            InitializeComponent();
            ThemeUtils.SetDockPanelGlobalTheme(this);


            if (Settings.Default.ModuleDocumentStates == null)
            {
                Settings.Default.ModuleDocumentStates = new ModuleDocumentStates();
            }

            var cloudKey = DALUtils.Procs.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_GetGlobalSetting", "@newKey", "CloudKey").ToSafeString();

            if (String.IsNullOrEmpty(cloudKey) && !String.IsNullOrEmpty(Settings.Default.OnlineBackupKey))
            {
                //Migrate the users key
                SharedUtils.AzureContainerKey = Settings.Default.OnlineBackupKey;

                DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_ChangeGlobalSetting", "@newKey", "CloudKey", "@newValue", SharedUtils.AzureContainerKey);

                Settings.Default.OnlineBackupKey = "";
            }
            else
            {
                SharedUtils.AzureContainerKey = cloudKey;
            }

            SharedUtils.AzureConnectionString = Settings.Default.OnlineBackupConnectionString;

            SharedUtils.AzureContainerKeyChanged += (sender, args) => DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, "SETTINGS_ChangeGlobalSetting", "@newKey", "CloudKey", "@newValue", SharedUtils.AzureContainerKey);

            //APPLY NAGGIN' DEBUG KEY HANDLER???
            KeyDown += DebugModeKeyDown;


            _SettingsFiltersSharedByDefaultToolStripMenuItem.Enabled = Utils.UserInfo.IsPowerUser;
		}

		private MapDockParentForm MapDockParent {
			get {
				if (_MapDockParent == null) {
					MapDockParent = new MapDockParentForm();
				}
				return _MapDockParent;
			}
            set {
				if (_MapDockParent != value) {
					_MapDockParent = value;
				}
			}
		}
        /// <summary>
        /// Gets whether Roadsoft should restart
        /// </summary>
        /// <returns>Returns a true or false after checking if Roadsoft should restart</returns>
        internal RestartMode RestartMode
        {
            get { return _RestartMode; }
        }

        private TraceForm TraceForm
        {
            get
            {
                if (_TraceForm == null)
                {
                    _TraceForm = new TraceForm(_ViewManager);
                    _TraceForm.FormClosed += (foo, ee) => { _TraceForm = null; };
                }
                return _TraceForm;
            }
        }

        private ViewManager ViewManager
        {
            [DebuggerStepThrough]
            get { return _ViewManager; }
            set
            {
                if (_ViewManager != null)
                {
                    _ViewManager.PropertyChanged -= _ViewManager_PropertyChanged;
                    _ViewManager.MainFormReloadRequest -= _ViewManager_MainFormReloadRequest;
                    _ViewManager.ModuleRequested -= _ViewManager_ModuleRequested;
                    _ViewManager.FindRequested -= _ViewManager_FindRequested;
                    _ViewManager.PostImportProcessingRequested -= _ViewManager_PostImportProcessingRequested;
                    _ViewManager.ShowMapFormsEventHandler -= _ViewManager_ShowMapFormsRequest;
                    _ViewManager.CurrentViewChanged -= ViewManager_CurrentViewChanged;
                }

                _ViewManager = value;

                if (value != null)
                {
                    _CurrentView = value.CurrentView;
                }
                else
                {
                    CurrentView = null;
                }

                if (_ViewManager != null)
                {
                    _ViewManager.PropertyChanged += _ViewManager_PropertyChanged;
                    _ViewManager.MainFormReloadRequest += _ViewManager_MainFormReloadRequest;
                    _ViewManager.ModuleRequested += _ViewManager_ModuleRequested;
                    _ViewManager.FindRequested += _ViewManager_FindRequested;
                    _ViewManager.PostImportProcessingRequested += _ViewManager_PostImportProcessingRequested;
                    _ViewManager.ShowMapFormsEventHandler += _ViewManager_ShowMapFormsRequest;
                    _ViewManager.CurrentViewChanged += ViewManager_CurrentViewChanged;

                    _ViewManager.CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                }
            }
        }
		
        private View CurrentView {
            get {
                return _CurrentView;
            }
            set {

                if(_CurrentView != null)
                {
                    _CurrentView.MapLayers.ListChanged -= MapLayers_ListChanged;
                }

                _CurrentView = value;

                if(_CurrentView != null)
                {
                    BootstrapPluginMenus();

                    _CurrentView.MapLayers.ListChanged += MapLayers_ListChanged;
                }
            }
        }

        private void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
        {
            if(e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted)
            {
                if(ViewManager != null && !ViewManager.IsDisposed && !ViewManager.IsDisposing)
                {
                    DelayedAction(sender, DELAYED_BOOTSTRAP_PLUGIN_KEY, BootstrapPluginMenus);
                }
            }
        }



        private void DelayedAction(object sender, string key, Action action)
        {
            //Commmon bootstrapping of the plugin menus can cause multiple 'bursts' of Plugin Find Menus
            if(!DelayedEventHandler.DelayedEvent(sender, key, true))
            {
                DelayedEventHandler.DelayedEvent(sender, key, SynchronizationContext.Current, 500, () =>
                {
                    if(_RestartMode != RestartMode.Normal)
                    {
                        return;
                    }

                    action();
                }, true);
            }
        }

        private void ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            CurrentView = ViewManager.CurrentView;
        }


        private void _ViewManager_ShowMapFormsRequest(object sender, EventArgs e)
        {
            if(ViewManager.QuickLoad)
            {
                ApplyDockPanelSavedState();
            }

            MapDockParent.Show();
        }

        private void _ApplyDatabaseHotfixToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var msg = "This utility is for applying a database hotfix(or 'patch') and should only be performed under the direct instruction of Technical Support. It must be used with caution." + Environment.NewLine + Environment.NewLine + "Continue?";
                if (MessageBox.Show(this, msg, @"PLEASE NOTE:", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
                {
                    return;
                }

                using (var hotfixForm = new HotfixForm(CoreUtils.GlobalUserInfo.ConnectionInfo, CoreDBUtils.IsRSDB))
                {
                    hotfixForm.SuccessfulHotfixApplied += (ss, ee) => CoreDBUtils.AuditDBHotfixApplied();
                    hotfixForm.ShowDialog(this);
                }
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ConnectionLabel_Click(object sender, EventArgs e)
        {
            ShowSystemInfoForm();
        }

        private void _DockPanel_ContentAdded(object sender, DockContentEventArgs e)
        {
            try
            {
                //if the tip has already shown once in the settings - never show it .
                if (Settings.Default.SeenModuleDockingNag)
                    return;

                //Trigger only on content that is shown as a document.
                if((e.Content.DockHandler.DockAreas & DockAreas.Document) == DockAreas.Document &&
                   e.Content.DockHandler.ShowHint == DockState.Document)
                {
                    //If it's a Viewer form - we don't want to trigger this tip
                    if(e.Content.GetType() == typeof(MapViewerForm))
                        return;
                        

                    const string key = "DockPanel_ContentAdded";
                    if (!DelayedEventHandler.DelayedEvent(this, key, true))
                    {
                        DelayedEventHandler.DelayedEvent(this, key, SynchronizationContext.Current, 500, () =>
                        {
                            var msg = "You can drag module tabs in order to undock them, and place them wherever you would like on your screen(s).";
                            _BalloonKnotTips.Show(msg, _DockPanel, 16, 16, 2000);
                            Settings.Default.SeenModuleDockingNag = true;
                        }, true);
                    }
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _DockPanelThemeMenu_Click(object sender, EventArgs e)
        {
            try
            {
                if (((ToolStripMenuItem)sender).Checked)
                    return;

                _DockThemeBlueMenuItem.Checked = false;
                _DockThemeDarkMenuItem.Checked = false;
                _DockThemeLightMenuItem.Checked = false;

                if (sender.Equals(_DockThemeBlueMenuItem))
                {
                    Settings.Default.DockPanelTheme = DockTheme.Blue;
                }
                else if (sender.Equals(_DockThemeDarkMenuItem))
                {
                    Settings.Default.DockPanelTheme = DockTheme.Dark;
                }
                else if (sender.Equals(_DockThemeLightMenuItem))
                {
                    Settings.Default.DockPanelTheme = DockTheme.Light;
                }

                ((ToolStripMenuItem)sender).Checked = true;

                ThemeUtils.DockPanelTheme = Settings.Default.DockPanelTheme;

                if (
                    MessageBox.Show(this,
                                    "Theme will be applied upon restart. Roadsoft will now restart to reflect the theme change.",
                                    "Theme Applied - Restart required", MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Information) == DialogResult.Cancel)
                {
                    return;
                }

                _RestartMode = RestartMode.Reload;

                //Restart Roadsoft
                _FileExitMenuItem_Click(_FileExitMenuItem, EventArgs.Empty);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _FilePrintMapMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                MapDockParent.PrintMap();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _FileExitMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                if (!_ResettingDockState && !ViewManager.MigrationFailed)
                {
                    if (!_DidTheFrigginThingActuallyShow && Utils.UserSessionInfo != null)
                    {
                        Utils.UserSessionInfo.Dispose();
                    }

                    if (_DidTheFrigginThingActuallyShow)
                    {
                        if (_RestartMode == RestartMode.Normal &&
                            Settings.Default.PromptToExitRoadsoft && _Updating != true)
                        {
                            var msgBox = new ExceptionMessageBox(Translation.Localization.ExitRoadsoftConfirm, "Exit",
                                                                 ExceptionMessageBoxButtons.YesNo,
                                                                 ExceptionMessageBoxSymbol.Question)
                            {
                                ShowToolBar = false,
                                ShowCheckBox = true,
                                CheckBoxText = Translation.Localization.DontShowMessageAgain
                            };
                            var result = msgBox.Show(this);
                            Settings.Default.PromptToExitRoadsoft = !msgBox.IsCheckBoxChecked;
                            if (result == DialogResult.No)
                            {
                                e.Cancel = true;
                                return;
                            }
                        }
                        if (Utils.UserSessionInfo != null)
                        {
                            Utils.UserSessionInfo.Dispose();
                        }
                        var tempFilePath = CoreUtils.LocalAppDataPath +
                                           Path.GetFileName(Path.GetTempFileName());
                        if (Utils.Plugins != null)
                        {
                            Utils.Plugins.CloseAllModules();
                            Utils.Plugins.Dispose();
                        }
                        try
                        {
                            _DockPanel.SaveAsXml(tempFilePath);
                            string state = File.ReadAllText(tempFilePath);
                            Settings.Default.DockPanelStateXML = state;
                            Settings.Default.Save();
                        }
                        finally
                        {
                            try
                            {
                                File.Delete(tempFilePath);
                            }
                            catch
                            {
                                Trace.WriteLine("Failed to delete temp dockpanel state persistance file: " + tempFilePath);
                            }
                        }                        
                    }
                }

                if (Utils.Plugins != null && !Utils.Plugins.IsDisposed &&
                    !Utils.Plugins.IsDisposing)
                {
                    Utils.Plugins.Dispose();
                }

                try
                {
                    ViewManager = null;
                }
                catch (Exception foo)
                {
                    Trace.WriteLine("MainForm.Dispose(bool) swallowed exception (" + foo.GetType().Name + ") releasing the ViewManager: " + foo.ToHumanReadableString(), typeof(MainForm).Name);
                }

                try
                {
                    if(Directory.Exists(CoreUtils.TempDocsPath))
                    {
                        var files = Directory.GetFiles(CoreUtils.TempDocsPath);

                        foreach(var file in files)
                        {
                            File.Delete(file);
                        }

                        Directory.Delete(CoreUtils.TempDocsPath);
                    }
                }
                catch(Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") emptying/removing TempDocsFolder: " + ex.ToHumanReadableString(), typeof(MainForm).Name);
                }
                
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            try
            {
                this.Cursor = Cursors.WaitCursor;
                this.Enabled = false;

                if(DeviceDpi > 96)
                {
                    _DockPanel.BackgroundImage = _DockPanel.BackgroundImage.RescaleImageForHighDPI(this);
                }

                

                using (var progHelp = new ProgressHelper("Initializing Plugins"))
                {
                    progHelp.SetMainStatus("Initializing Map: Setting up View Manager");

                    Utils.InitializeViewManager(this, MapDockParent.Viewer);
                    ViewManager = Utils.ViewManager;
                    MapDockParent.ViewManager = ViewManager;

                    //the 'FocusedXRef' issue was invalid data
                    //We're doing the fix here because sometimes the FindReferencePR can prevent the Viewer Form from being displayed.
                    //Therefore - bad data can 'hide' the data we need to fix
                    ValidateDataUtils.FixNetworkPointData_FindReferencePR(ViewManager);

                    progHelp.SetMainStatus("Initializing Map: Loading Plugins");
                    Utils.InitializePluginManager();
                    Utils.Plugins.ModuleFormOpened += Plugins_ModuleFormOpened;

                    if (IsDisposed)
                    {
                        return;
                    }

                    progHelp.SetMainStatus("Loading Plugin Menus");
                    BootstrapPluginMenus();

                    _FormState = Settings.Default.MainFormState;
                    if (_FormState == null)
                    {
                        WindowState = FormWindowState.Maximized;
                        _FormState = new FormState(this);
                    }
                    else
                    {
                        _FormState.BindTo(this);
                        _FormState.Apply();
                    }

                    _ToggleTraceLoggingToolStripMenuItem.Checked = Settings.Default.TraceEnabled;
                    _IncludeLTSEventsToolStripMenuItem.Checked = Settings.Default.LTSTraceEnabled;

                    Text = String.Format("Roadsoft: v{0}   :   {1}", Utils.ReleaseVersionString,
                            _ViewManager.CurrentFrameworkVersionInfo);

                    if (CoreUtils.GlobalUserInfo.ReadOnly)
                        Text += "  [READ-ONLY]";

                    _ConnectionLabel.Text = String.Format("Connection: [{0}] on [{1}] as {2} (FW{3})",
                                                          CoreUtils.GlobalUserInfo.ConnectionInfo.Database,
                                                          CoreUtils.GlobalUserInfo.ConnectionInfo.Server,
                                                          CoreUtils.GlobalUserInfo.UserName, _ViewManager.CurrentFrameworkMapVersion);
                }

                _FileMenuParentMenuItem.Text = Translation.Localization.File;
                _AssetManagementParentMenuItem.Text = Translation.Localization.AssetManagement;
                _ReportingMenuParentMenuItem.Text = Translation.Localization.Reporting;
                _ToolsMenuParentMenuItem.Text = Translation.Localization.Tools;
                _SettingsMenuParentMenuItem.Text = Translation.Localization.Settings;
                _HelpMenuParentMenuItem.Text = Translation.Localization.Help;

                _FileImportMenuItem.Text = Translation.Localization.Import;
                _FilePrintMapMenuItem.Text = Translation.Localization.PrintMap;
                _FileExitMenuItem.Text = Translation.Localization.Exit;
                _SettingsScalebarVisibleMenuItem.Text = Translation.Localization.MapScalebarVisible;
                _SettingsPromptConfirmExitMenuItem.Text = Translation.Localization.PromptToConfirmExitRoadsoft;
                _AboutToolStripMenuItem.Text = Translation.Localization.About;
                _SupportUtilitiesToolStripMenuItem.Text = Translation.Localization.SupportUtilities;

                switch (Settings.Default.DockPanelTheme)
                {
                    case DockTheme.Light:
                        _DockThemeLightMenuItem.Checked = true;
                        break;
                    case DockTheme.Dark:
                        _DockThemeDarkMenuItem.Checked = true;
                        break;
                    case DockTheme.Blue:
                        _DockThemeBlueMenuItem.Checked = true;
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this, false);
                Environment.FailFast("Unable to start Roadsoft.");
            }
            finally
            {
                if (!this.Disposing && !this.IsDisposed)
                {
                    this.Enabled = true;
                    this.Cursor = Cursors.Default;
                }
            }
        }

        private void MainForm_Shown(object sender, EventArgs e)
        {
            try
            {
                //Check if user's are still using - /roadsoft
                try
                {
                    if(CoreUtils.GlobalUserInfo.Password.EqualsIgnoreCase(CoreUtils.GlobalUserInfo.UserName))
                    {
                        string msg = "You should change your password.<br><br>You can do so by clicking 'Change My Password'<br>in the Tools->User Options menu.";
                        _BalloonKnotTips.Show(msg, MapDockParent, 5000);
                    }
                }
                catch(Exception exx)
                {
                    Trace.WriteLine("Swallowed exception (" + exx.GetType().Name + ") Showing Password change tooltip: " + exx.ToHumanReadableString(), typeof(MainForm).Name);
                }
                

                try
                {
                    if(_ViewManager.CurrentDistributionInfo.FrameworkVersionInfo.IsRenteno &&
                        !Settings.Default.DontShowCondVisMsg)
                    {
                        string msg = "Some features on the map may not be visible at the<br>current zoom level. Right-click the map and click<br>Conditional Visibility for more info.";
                        _BalloonKnotTips.Show(msg, MapDockParent, 0, 0, 10000);
                        Settings.Default.DontShowCondVisMsg = true;
                    }
                }
                catch (Exception exx)
                {
                    Trace.WriteLine("Swallowed exception (" + exx.GetType().Name + ") Showing condvis tooltip: " + exx.ToHumanReadableString(), typeof(MainForm).Name);
                }
                

                //Show the main Roadsoft Map View Form - after loading is complete (so it doesn't hang UI while loading)
                if(ViewManager.QuickLoad)
                {
                    _ShowMapButton.Visible = true;
                }
                else
                {
                    ApplyDockPanelSavedState();
                }

                _FormState.PropertyChanged += _FormState_PropertyChanged;
                _DidTheFrigginThingActuallyShow = true;

                //Asynchronously check for schedule reminders
                CheckForRemindersAsync();

                //Asynchronously check for program updates
                if(_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType != FWJurisdictionType.None)
                {
                    CheckForUpdatesAsync();
                }
                else
                {
                    _CheckForUpdatesMenuItem.Enabled = false;
                }
            }
            catch (Exception exx)
            {
                exx.DisplayException(this);
            }
        }

        private void _FormState_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            try
            {
                Settings.Default.MainFormState = _FormState;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _AboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var message = "Release Version: " + Utils.ReleaseVersionString + Environment.NewLine +
                              Environment.NewLine +
                              "This product was developed using the LorlaRel Developer Kernel." +
                              Environment.NewLine + "Portions Copyright © VelteNor, LLC 1987-2015. All Rights Reserved." +
                              Environment.NewLine + "Some icons by FatCow/CC by 3.0 http://www.fatcow.com/free-icons" +
                              Environment.NewLine + "Some icons by Icons8/CC by 3.0 http://icons8.com" +
                              Environment.NewLine + Environment.NewLine + "Technical Support: " +
                              Utils.TechSupportInfo + Environment.NewLine;

                using (var aboutForm = new AboutForm(new VersionInfoProvider(), Resources.logo, message))
                {
                    aboutForm.ShowDialog(this);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private async void _CheckForUpdatesMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                var update = await UpdateWizard.CheckForUpdatesAsync(
                        Settings.Default.UpdatesConnString,
                        Settings.Default.UpdatesContainer,
                        Utils.ReleaseVersion);
                switch (update.CheckForUpdateResult)
                {
                    case UpdateWizardResult.NotAvailable:
                        MessageBox.Show(this, "No new update available.", "Check for Updates", MessageBoxButtons.OK,
                                        MessageBoxIcon.Information);
                        break;
                    case UpdateWizardResult.FileNotFound:
                        MessageBox.Show(this, "Unable to check for updates (error 404: file not found).", "Check for Updates",
                                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                        break;
                    case UpdateWizardResult.RequiresUpdate:
                        if (MessageBox.Show(this, "An update is available.  Do you want to view it?", "Check for Updates",
                                            MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                        {
                            return;
                        }
                        var updateFile = UpdateWizardForm.ShowUpdate(update, this);
                        if (!updateFile.IsNullOrEmpty())
                        {
                            RunUpdate(update, updateFile);
                        }
                        break;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void _RoadsoftOnlineManualToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Process.Start("http://manual.example/help");
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SystemInfoMenuItem_Click(object sender, EventArgs e)
        {
            ShowSystemInfoForm();
        }

        private void _UpdateHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new UpdateHistoryForm())
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void importHistoryToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new ImportHistoryForm())
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void moduleForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                var asForm = sender as System.Windows.Forms.Form;
                asForm.FormClosed -= moduleForm_FormClosed;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void Plugins_ModuleFormOpened(IModuleManager moduleManager, ModuleFormOpenedEventArgs e)
        {
            try
            {
                if (e.IsDockable)
                {
                    var moduleForm = e.ModuleForm as DockContent;
                    if (moduleForm == null)
                    {
                        throw new MapException("ModuleFormOpenedEventArgs.IsDockable falsified information!");
                    }

                    var state = moduleManager.Settings.FormStateIsFloating ? DockState.Float : DockState.Document;
                    if (moduleManager.Settings.FormStateReset)
                    {
                        state = DockState.Document;
                        moduleManager.Settings.FormStateIsFloating = false;
                        moduleManager.Settings.FormStateReset = false;
                    }

                    try
                    {
                        moduleForm.Show(_DockPanel, state);
                        if (state == DockState.Document && e.OpenSplitDocked)
                        {
                            var pane = MapDockParent.Pane;
                            moduleForm.DockTo(pane, DockStyle.Right, 1);
                        }
                    }
                    catch(Exception ex)
                    {
                        Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Showing the Dockable Form: " + ex.ToString(), "MainForm");
                    }
                }
                else
                {
                    var moduleForm = e.ModuleForm;
                    moduleForm.Show(this);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsMenuParentMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            try
            {
                _SettingsScalebarVisibleMenuItem.Checked = Settings.Default.ScalebarVisible;
                _SettingsPromptConfirmExitMenuItem.Checked = Settings.Default.PromptToExitRoadsoft;
                _SettingsFiltersSharedByDefaultToolStripMenuItem.Checked = CoreDBUtils.FilterSharedByDefault;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _IncludeLTSEventsToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.LTSTraceEnabled = _IncludeLTSEventsToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsDebugRemoveHourglassMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Application.UseWaitCursor = false;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ToggleTraceLoggingToolStripMenuItem_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.TraceEnabled = _ToggleTraceLoggingToolStripMenuItem.Checked;
                if (Settings.Default.TraceEnabled)
                {
                    _ToggleTraceLoggingToolStripMenuItem.Text = "Disable Trace Logging";
                    var msg = string.Format("Trace logging enabled.{1}{1}A trace log at '{0}' will capture any additional error/debugging information.{1}{1}You may toggle this off from the Settings->Debug menu.", CoreUtils.TraceLogPath, Environment.NewLine);
                    MessageBox.Show(this, msg, "Trace Logging Enabled", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                {
                    _ToggleTraceLoggingToolStripMenuItem.Text = "Enable Trace Logging";
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ViewTraceWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                var msg =
                    "This console window is for debug-purposes only.  Please only use if instructed to by technical support." +
                    Environment.NewLine + Environment.NewLine +
                    "Using this console window any other time may result in unexpected program execution, lockups, or errors.";

                DialogResult result = MessageBox.Show(this, msg, "Note:", MessageBoxButtons.OKCancel, MessageBoxIcon.Stop);

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                TraceForm.Show(_DockPanel);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsFiltersSharedByDefaultToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                _SettingsFiltersSharedByDefaultToolStripMenuItem.Checked =
                    !_SettingsFiltersSharedByDefaultToolStripMenuItem.Checked;

                CoreDBUtils.FilterSharedByDefault = _SettingsFiltersSharedByDefaultToolStripMenuItem.Checked;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsScalebarVisibleMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_MapDockParent != null && !_MapDockParent.Disposing && !_MapDockParent.IsDisposed)
                {
                    _SettingsScalebarVisibleMenuItem.Checked = !_SettingsScalebarVisibleMenuItem.Checked;
                    MapDockParent.MapViewerForm.ScalebarVisible = _SettingsScalebarVisibleMenuItem.Checked;
                    Settings.Default.ScalebarVisible = _SettingsScalebarVisibleMenuItem.Checked;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsMapSettingsMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new MapSettingsForm(_ViewManager.CurrentView))
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _SettingsPromptConfirmExitMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                Settings.Default.PromptToExitRoadsoft = !Settings.Default.PromptToExitRoadsoft;
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Re-docks the map form in the event the form is in a floating state and it is not accessible by the user
        /// </summary>
        /// <param name="sender">Map Form</param>
        /// <param name="e">Event Arguments</param>
        private void _ReDockMapWindowToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (_MapDockParent == null)
                return;

            try
            {
                _MapDockParent.DockState = DockState.Document;
            }
            catch(Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ResetMapWindowDockLayoutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            try
            {
                if (_MapDockParent == null)
                    return;

                ResetDockedState();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        /// <summary>
        /// Displays a list of scheduled reminders
        /// </summary>
        /// <param name="sender">Map Form</param>
        /// <param name="e">Event Arguments</param>
        private void _ReminderLabel_Click(object sender, EventArgs e)
        {
            try
            {
                using (var form = new ReminderListForm(_ViewManager))
                {
                    form.ShowDialog(this); //NOTE: This is a ShowDialog so that the user has to read the reminders 
                                           //and make changes before - rather than having a non-focused fund dialog open
                                           //requriing them to switch focus from the map, to the reminders, then back to the 
                                           //map - then repeat all over again

                    CheckForRemindersAsync();
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _StatusUpdateLabel_Click(object sender, EventArgs e)
        {
            try
            {
                if (_AsyncUpdateWizard == null)
                    return;

                var updateFile = UpdateWizardForm.ShowUpdate(_AsyncUpdateWizard, this);
                if (!updateFile.IsNullOrEmpty())
                {
                    RunUpdate(_AsyncUpdateWizard, updateFile);
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        internal void _ViewManager_MainFormReloadRequest(ViewManager.ReloadRequestEventArgs e)
        {
            _RestartMode = e.Mode;
            Debug.WriteLine(_RestartMode.ToString());
            
            _FileExitMenuItem_Click(_ViewManager, EventArgs.Empty);
        }

        private void _ViewManager_ModuleRequested(object requestor, RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            try
            {
                ViewModule(module, moduleInfo);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ViewManager_FindRequested(RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            try
            {
                ViewFindForm(module, moduleInfo);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void _ViewManager_PostImportProcessingRequested(object[] parms)
        {
            Utils.Plugins.ProcessPostImport(parms);
        }

        private void _ViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (e.PropertyName.Equals("ReferenceDistanceUnits", StringComparison.OrdinalIgnoreCase))
                {
                    Settings.Default.ReferenceDistanceUnits = _ViewManager.ReferenceDistanceUnits;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        private void ApplyDefaultDockPanelState()
        {
            Trace.WriteLine("Applying default Dock Panel state", typeof(MainForm).Name);

            MapDockParent.Show(_DockPanel, DockState.Document);
            MapDockParent.Show(_DockPanel, DockState.Float);
            MapDockParent.Show(_DockPanel, DockState.Document);
            ViewManager.QuickLoad = false;
            _ShowMapButton.Visible = false;
            MapDockParent.Shown += (sender, e) =>
            {//HACK 
                MapDockParent.IsFloat = false;
                MapDockParent.DockState = DockState.Document;

                MapDockParent.DockStateChanged -= MapDockParent_DockStateChanged;

            };

            MapDockParent.DockStateChanged += MapDockParent_DockStateChanged;
        }

        private void MapDockParent_DockStateChanged(object sender, EventArgs e)
        {
            if(Disposing || IsDisposed || _MapDockParent == null)
            {
                return;
            }

            if(_MapDockParent.Disposing || _MapDockParent.IsDisposed)
            {
                return;
            }

            if(_MapDockParent.DockState != DockState.Document && _MapDockParent.DockState != DockState.Unknown)
            {
                _MapDockParent.DockState = DockState.Document;
            }
        }

        private void ApplyDockPanelSavedState()
        {
            var state = Settings.Default.DockPanelStateXML;            
            if (state.IsNullOrEmpty())
            {
                ApplyDefaultDockPanelState();
                return;
            }

            List<Type> loadedFormTypes = new List<Type>();
            DeserializeDockContent deserialize = persistString =>
                {
                    if (persistString == typeof(MapDockParentForm).ToString())
                    {                        
                        loadedFormTypes.Add(typeof(MapDockParentForm));
                        return MapDockParent;
                    }
                    if (persistString == typeof(TraceForm).ToString())
                    {
                        loadedFormTypes.Add(typeof(TraceForm));
                        return TraceForm;
                    }
                    return null;
                };
            try
            {
                Trace.WriteLine("Applying saved dock panel state.", typeof(MainForm).Name);
                using (MemoryStream m = new MemoryStream())
                {
                    using (StreamWriter w = new StreamWriter(m, System.Text.Encoding.Unicode))
                    {
                        w.Write(state);
                        w.Flush();
                        m.Seek(0, System.IO.SeekOrigin.Begin);
                        _DockPanel.LoadFromXml(m, deserialize);
                    }
                }
                var formTypes = new Type[] { typeof (MapDockParentForm)};
                foreach (var formType in formTypes)
                {
                    if (!loadedFormTypes.Contains(formType))
                    {
                        Trace.WriteLine("Reverting DockPanelState to default", typeof(MainForm).Name);
                        Settings.Default.DockPanelStateXML = String.Empty;
                        ApplyDefaultDockPanelState();
                        break;
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Loading Saved DockPanelState: " + e.ToHumanReadableString(), typeof(MainForm).Name);
                Settings.Default.DockPanelStateXML = String.Empty;
                ApplyDefaultDockPanelState();
            }
            ViewManager.QuickLoad = false;
            _ShowMapButton.Visible = false;
        }

        private DockState BindToModuleDockState(DockContent moduleForm)
        {
            var dockParent = moduleForm as IModuleDockParent;
            if (dockParent == null)
            {
                var message = "Silly developer, if you're going to make your module-form a DockContent (which you should do, good job!) You should also implement IModuleDockParent - which is pretty easy. 2/3 of it is already implemented for you.";
                throw new MapException(message);
            }

            moduleForm.FormClosed += moduleForm_FormClosed;

            if (Settings.Default.ModuleDocumentStates[dockParent.Module] == null)
            {
                //Create a new ModuleDocmentState with default values
                var newState = new ModuleDocumentState(dockParent.Module, false);
                Settings.Default.ModuleDocumentStates.Add(newState);
            }

            //Set the module's initial Floating property
            var moduleDocumentState = Settings.Default.ModuleDocumentStates[dockParent.Module];
            var dockState = moduleDocumentState.Floating ? DockState.Float : DockState.Document;

            return dockState;
        }

        private void BootstrapPluginMenus()
        {
            //HACK: Ensure any newly created menu items by plugins have the same font
            MapDockParent.MapViewerForm._MapMenuStrip.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);
            MapDockParent.MapViewerForm._AddFeatureButton.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);
            MapDockParent.MapViewerForm._AddFeatureMenuItem.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);
            MapDockParent.MapViewerForm._NetworkDropDownButton.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);
            MapDockParent.MapViewerForm._ProjectDropDownButton.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);
            MapDockParent.MapViewerForm._RMaintDropDownButton.Font = new Font(DALRINOR.WinForms.Controls.Utilities.DefaultFormFont.FontFamily, Utilities.DefaultFormFont.Size);

            var parentMenus = new Dictionary<MenuType, ToolStripItemCollection>
                                  {
                                      {MenuType.FileMenu, _FileMenuParentMenuItem.DropDownItems},
                                      {MenuType.ToolsMenu, _ToolsMenuParentMenuItem.DropDownItems},
                                      {MenuType.AddFeatureMenu, MapDockParent.MapViewerForm._AddFeatureButton.DropDownItems},
                                      {MenuType.TopLevel, _MainMenuStrip.Items},
                                      {MenuType.ParentMenu, _SettingsMenuParentMenuItem.DropDownItems},
                                      {MenuType.ParentMenu_2, _HelpMenuParentMenuItem.DropDownItems},
                                      {MenuType.ParentMenu_3, _FooMenuParentMenuItem.DropDownItems},
                                      {MenuType.ReportMenu, _ReportingMenuParentMenuItem.DropDownItems},
                                      {MenuType.MapMenu, MapDockParent.MapViewerForm._MapMenuStrip.Items},
                                      {MenuType.AddFeatureMenuItem, MapDockParent.MapViewerForm._AddFeatureMenuItem.DropDownItems},
                                      {MenuType.AddNetworkMenuItem, MapDockParent.MapViewerForm._NetworkDropDownButton.DropDownItems},
                                      {MenuType.AddProjectMenuItem, MapDockParent.MapViewerForm._ProjectDropDownButton.DropDownItems},
                                      {MenuType.AddRoutineMaintenanceMenuItem, MapDockParent.MapViewerForm._RMaintDropDownButton.DropDownItems},
                                      {MenuType.ImportMenu, _FileImportMenuItem.DropDownItems},
                                      {MenuType.ExportMenu, _FileExportMenuItem.DropDownItems},
                                      {MenuType.ParentLDCMenu, _LDCMenuParentMenuItem.DropDownItems},
                                      {MenuType.ParentAMMenu, _AssetManagementParentMenuItem.DropDownItems},
                                      {MenuType.ParentPMMenu, _PavementManagementParentMenuItem.DropDownItems},
                                      {MenuType.ParentSAMenu, _SafetyAnalysisParentMenuItem.DropDownItems},
                                      {MenuType.SupportUtility, _SupportUtilitiesToolStripMenuItem.DropDownItems},
                                      {MenuType.ModuleSettings, _SettingsResetTopMenuItem.DropDownItems},
                                      {MenuType.ModuleSettingsReset, _ResetModuleSettingsTopMenuItem.DropDownItems}
                                  };
            
            

            
            if(_DefaultMenuItems == null)
            {
                _DefaultMenuItems = new Dictionary<MenuType, List<ToolStripItem>>();

                foreach(var pkv in parentMenus)
                {
                    var menuItems = new List<ToolStripItem>();

                    foreach(ToolStripItem item in pkv.Value)
                    {
                        menuItems.Add(item);
                    }

                    _DefaultMenuItems.Add(pkv.Key, menuItems);
                }
            }
            else
            {
                foreach(var pkv in parentMenus)
                {
                    pkv.Value.Clear();

                    List<ToolStripItem> defaultMenus;
                    _DefaultMenuItems.TryGetValue(pkv.Key, out defaultMenus);

                    foreach(var item in defaultMenus)
                    {
                        pkv.Value.Add(item);
                    }
                }
            }

            Utils.Plugins.BootstrapPluginMenus(parentMenus);

            _SafetyAnalysisParentMenuItem.Visible = _SafetyAnalysisParentMenuItem.DropDownItems.Count > 0;

            if(_ViewManager.CurrentFrameworkVersionInfo.JurisdictionType == FWJurisdictionType.None && !CoreDBUtils.IsJALLETECCrashDB)
            {
                if(!CommonDBUtils.TableExists(CoreUtils.GlobalUserInfo.ConnectionInfo, "ROAD_PaserQR"))
                {
                    _LDCMenuParentMenuItem.Visible = false; //Hide LDC Menu if non state agency....
                }
            }
        }

        private void CheckForRemindersAsync()
        {
            _ReminderStrip.Visible = false;
            bool reminderActivated = false;
            MethodInvoker doIt = () =>
                {
                    try
                    {
                        string sql = @"IF EXISTS(SELECT count(*) FROM dbo.Reminder WHERE CreatedBy=@UserName AND ScheduledDate<=GETDATE() GROUP BY CreatedBy HAVING COUNT(*)>0)
	                              SELECT 1
                              ELSE
	                              SELECT 0";
                        object resObj = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, 3600,
                                                                  "@UserName",
                                                                  CoreUtils.GlobalUserInfo
                                                                           .UserName);
                        
                        int res = 0;
                        int.TryParse(resObj.ToSafeString(), out res);
                        if (res == 1)
                        {
                            reminderActivated = true;
                        }
                    }
                    catch (Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Checking for Reminders (async): " + ex.ToHumanReadableString(), typeof(MainForm).Name);
                        
                    }
                };
            AsyncCallback form = ar =>
                {
                    try
                    {
                        doIt.EndInvoke(ar);
                        this.DoOnUIThread(() =>
                            {
                                if (!Disposing && !IsDisposed)
                                    _ReminderStrip.Visible = reminderActivated;
                            }, false);
                    }
                    catch(Exception ex)
                    {
                        System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Checking for Reminders (async): " + ex.ToHumanReadableString(), typeof(MainForm).Name);
                    }
                };
            doIt.BeginInvoke(form, null);
        }

        private async void CheckForUpdatesAsync()
        {
            _StatusStrip.Visible = false;
            _AsyncUpdateWizard = null;

            await Task.Run(async () =>
            {
                try
                {
                    _AsyncUpdateWizard = await UpdateWizard.CheckForUpdatesAsync(
                    Settings.Default.UpdatesConnString, Settings.Default.UpdatesContainer, Utils.ReleaseVersion);
                }
                catch (Exception ex)
                {
                    System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Checking for Updates (async): " + ex.ToHumanReadableString(), typeof(MainForm).Name);
                    _AsyncUpdateWizard = null;
                }
            });

            if (_AsyncUpdateWizard == null)
                return;

            if (!Disposing && !IsDisposed)
                _StatusStrip.Visible = _AsyncUpdateWizard.CheckForUpdateResult == UpdateWizardResult.RequiresUpdate;
        }

        private void CheckLicenseExpiration()
        {
            ThreadStart sleepyTime = () => Thread.Sleep(5000);
            AsyncCallback yourFace = ar =>
                {
                    sleepyTime.EndInvoke(ar);
                    var license = _ViewManager.CurrentFrameworkVersionInfo.License;
                    var nagTime = RSLicense.DefaultNagTimeSpan;
                    #if DEBUG
                            nagTime = TimeSpan.FromDays(9999);
                    #endif
                    var nextNag = Settings.Default.NextLicenseNagDate;
                    // ReSharper disable RedundantAssignment
                    bool nag = false;
                    // ReSharper restore RedundantAssignment
                    string message = string.Empty;
                    string caption = string.Empty;
                    var symbol = ExceptionMessageBoxSymbol.Exclamation;
                    if (license.IsExpired)
                    {
                        message = "Your Roadsoft license expired on " + license.ExpireDate.ToShortDateString() + "." +
                                  Environment.NewLine + Environment.NewLine +
                                  "Certain Roadsoft features have been disabled." + Environment.NewLine +
                                  Environment.NewLine +
                                  "Please contact technical support at " + Utils.TechSupportInfo +
                                  " if you believe this to be in error or if you'd like to renew your license.";
                        caption = "License Expired";
                        nag = true;
                    }
                    else if (license.ExpiresWithin(nagTime))
                    {
                        message = "Your Roadsoft license expires soon!." + Environment.NewLine + Environment.NewLine +
                                  "Certain Roadsoft features will be disabled after " + license.ExpireDate.ToShortDateString() +
                                  "." + Environment.NewLine + Environment.NewLine + "Please contact technical support at " +
                                  Utils.TechSupportInfo + " if you believe this to be in error or if you'd like to renew your license.";
                        caption = "License Expires Soon!";
                        symbol = ExceptionMessageBoxSymbol.Exclamation;
                        nag = true;
                    }
                    else
                    {
                        nag = false;
                        Trace.WriteLine(
                            "License valid as of " + RSLicense.Now.ToShortDateString() + ". Expires on " +
                            license.ExpireDate.ToShortDateString(), typeof (MainForm).Name);
                    }
                    if (nag && RSLicense.Now >= Settings.Default.NextLicenseNagDate)
                    {
                        this.DoOnUIThread(() =>
                            {
                                try
                                {
                                    var emb = new ExceptionMessageBox(message, caption, ExceptionMessageBoxButtons.OK,
                                                                      symbol);
                                    emb.ShowCheckBox = true;
                                    emb.CheckBoxText = "Don't nag me about this for 5 more days.";
                                    emb.ShowToolBar = false;
                                    emb.Show(this);
                                    if (emb.IsCheckBoxChecked)
                                    {
                                        var next = (RSLicense.Now + TimeSpan.FromDays(5)).Date;
                                        Settings.Default.NextLicenseNagDate = next;
                                    }
                                }
                                catch (Exception ex)
                                {
                                    ex.DisplayException(this);
                                }
                            }, false);
                    }
                    
                };
            sleepyTime.BeginInvoke(yourFace, null);
        }

        private void RemoveUpdate(string updateFile)
        {
            try
            {
                File.Delete(updateFile);
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") removing update file: " + ex.ToHumanReadableString(), typeof(MainForm).Name);
            }
        }

        private void ResetDockedState()
        {
            var msg = "Reseting the state of your docked map forms will reset their docked positions back to their initial state." + Environment.NewLine +
                "(This will not affect any of your data.)" + Environment.NewLine + Environment.NewLine +
                "Would you like to reset your form docking state and restart Roadsoft now?";

            DialogResult result = MessageBox.Show(this, msg, "Reset and Restart Now?", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (result == DialogResult.No)
            {
                return;
            }

            MapDockParent.ResetDockWindowState();

            _RestartMode = RestartMode.Reload;

            //Restart Roadsoft
            _FileExitMenuItem_Click(_FileExitMenuItem, EventArgs.Empty);
        }

        private void RunUpdate(UpdateWizard update, string updateFile)
        {
            if (updateFile.IsNullOrEmpty() || !File.Exists(updateFile))
            {
                RemoveUpdate(updateFile);
                return;
            }

            if (!Utils.UserInfo.IsPowerUser)
            {
                MessageBox.Show(this, "You must be a Power User or 'Admin' to update Roadsoft." + Environment.NewLine +
                                      "Contact your Roadsoft Administrator to update Roadsoft.",
                                "Insufficient Rights to Run Update", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }

            if (MessageBox.Show(this, "Close Roadsoft and install updates?", "Install Updates", MessageBoxButtons.YesNo,
                                MessageBoxIcon.Question) == DialogResult.No)
            {
                RemoveUpdate(updateFile);
                return;
            }

            Cursor = Cursors.WaitCursor;
            try
            {
                var processStart = new ProcessStartInfo(updateFile, "/qn") { UseShellExecute = true, Verb = "runas" };
                Process.Start(processStart);
                _Updating = true;
                Close();
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
                Cursor = Cursors.Default;
            }
        }

        /// <summary>
        /// Shows the System Information Form
        /// </summary>
        private void ShowSystemInfoForm()
        {
            try
            {
                using (var form = new SystemInfoForm(_ViewManager))
                    form.ShowDialog(this);
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }

        internal void ViewModule(RoadsoftModuleType module, object args)
        {
            var previousCursor = Cursor;

            MethodInvoker doIt = delegate
                {
                    this.DoOnUIThread(() =>
                        {
                            try
                            {
                                #region START HACK!!!
                                //00222: Hide/Disable the Administration Modules menus if the 
                                //user doesn't have sufficient rights
                                if (CoreUtils.GlobalUserInfo[module] == ModulePermissions.None)
                                {
                                    MessageBox.Show(this, "You do not have sufficient rights to view the module.",
                                                    "Insufficient Module Rights", MessageBoxButtons.OK,
                                                    MessageBoxIcon.Warning);
                                    return;
                                }
                                #endregion END HACK!!!

                                if (Utils.Plugins.PluginExistsForModule(module))
                                {
                                    Utils.Plugins.ShowModule(module, args);
                                }
                                else
                                {
                                    string moduleDescription = module.Description;
                                    string msg = string.Format(
                                        "You do not have a plugin installed for the '{0}'{1}{1}If you believe this to be in error, please contact technical support at {2}"
                                        , moduleDescription, Environment.NewLine, Utils.TechSupportInfo);
                                    MessageBox.Show(this, msg,
                                                    "Module Plugin Not Found:", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                }
                            }
                            catch (Exception ex)
                            {
                                ex.DisplayException(this);
                            }
                        }, false);
                };

            AsyncCallback j = ar =>
                {
                    doIt.EndInvoke(ar);

                    //Restore Cursor
                    this.DoOnUIThread(() =>
                        {
                            try
                            {
                                Cursor = previousCursor;
                                MapDockParent.Enabled = true;
                            }
                            catch (Exception ex)
                            {
                                ex.DisplayException(this);
                            }
                        }, false);
                };

            Cursor = Cursors.WaitCursor;
            MapDockParent.Enabled = false;
            doIt.BeginInvoke(j, null);
        }

        private void ViewFindForm(RoadsoftModuleType module, ModuleInfo moduleInfo)
        {
            Utils.Plugins.ShowFind(module, moduleInfo);
        }

        private void ActivatePreviousDocumentWindow()
        {
            DockContentCollection contents = _DockPanel.ActivePane.Contents;
            DockPanel d = _DockPanel;
            IDockContent content = null;
            bool found = false;

            foreach (IDockContent co in contents.Reverse<IDockContent>())
            {
                if (co.DockHandler.DockState != DockState.Float)
                {
                    content = co;
                    if (found)
                        break;
                }
                if (co == _DockPanel.ActiveContent)
                {
                    found = true;
                    content = null;
                }
            }

            if (found)
            {
                if (content == null)
                    content = contents.Last(co => co.DockHandler.DockState != DockState.Float);

                content.DockHandler.Show();
            }
        }

        private void ActivateNextDocumentWindow()
        {
            DockContentCollection contents = _DockPanel.ActivePane.Contents;
            IDockContent content = null;
            bool found = false;

            foreach (IDockContent co in contents)
            {
                if (co.DockHandler.DockState != DockState.Float)
                {
                    content = co;
                    if (found)
                        break;
                }
                if (co == _DockPanel.ActiveContent)
                {
                    found = true;
                    content = null;
                }
            }

            if (found)
            {
                if (content == null)
                    content = contents.First(
                        co => co.DockHandler.DockState != DockState.Float);

                content.DockHandler.Show();
            }
        }

        private void _ShowMapButton_Click(object sender, EventArgs e)
        {
            ApplyDockPanelSavedState();
            _ViewManager.RequestShowMapForms();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && !IsDisposed)
            {
                if (components != null)
                {
                    components.Dispose();
                }                
            }

            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
            this._DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
            this._MainMenuStrip = new System.Windows.Forms.MenuStrip();
            this._FileMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FileImportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FileExportMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FileMenuSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._FilePrintMapMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FileMenuSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._FileExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AssetManagementParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._PavementManagementParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SafetyAnalysisParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ReportingMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._LDCMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToolsMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsMapSettingsMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsResetTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ReDockMapWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ResetMapWindowDockLayoutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ResetModuleSettingsTopMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DebugToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ToggleTraceLoggingToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._IncludeLTSEventsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DebugSeperator = new System.Windows.Forms.ToolStripSeparator();
            this._ViewTraceWindowToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DebugSeperator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this._SettingsDebugRemoveHourglassMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this._SettingsScalebarVisibleMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsPromptConfirmExitMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SettingsFiltersSharedByDefaultToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ThemeMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DockThemeLightMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DockThemeBlueMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._DockThemeDarkMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._HelpMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._RoadsoftOnlineManualToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._AboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._SystemInfoMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._CheckForUpdatesMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._HelpSeperator1 = new System.Windows.Forms.ToolStripSeparator();
            this._UpdateHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this._SupportUtilitiesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ApplyDatabaseHotfixToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.importHistoryToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._FooMenuParentMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this._ConnectionLabel = new System.Windows.Forms.ToolStripMenuItem();
            this._BalloonKnotTips = new C1.Win.C1SuperTooltip.C1SuperTooltip(this.components);
            this._StatusStrip = new System.Windows.Forms.StatusStrip();
            this._ReminderStrip = new System.Windows.Forms.StatusStrip();
            this._StatusUpdateLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._ReminderLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this._ShowMapButton = new System.Windows.Forms.Button();
            this._MainMenuStrip.SuspendLayout();
            this._StatusStrip.SuspendLayout();
            this._ReminderStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // _DockPanel
            // 
            this._DockPanel.BackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.BackgroundImage = global::VELVATEC.Roadsoft.Map.Properties.Resources.RS_Splash_Screen;
            this._DockPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this._DockPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
            this._DockPanel.Location = new System.Drawing.Point(0, 24);
            this._DockPanel.Name = "_DockPanel";
            this._DockPanel.ShowDocumentIcon = true;
            this._DockPanel.Size = new System.Drawing.Size(866, 570);
            this._DockPanel.TabIndex = 1;
            this._DockPanel.ContentAdded += new System.EventHandler<WeifenLuo.WinFormsUI.Docking.DockContentEventArgs>(this._DockPanel_ContentAdded);
            // 
            // _MainMenuStrip
            // 
            this._MainMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FileMenuParentMenuItem,
            this._AssetManagementParentMenuItem,
            this._PavementManagementParentMenuItem,
            this._SafetyAnalysisParentMenuItem,
            this._ReportingMenuParentMenuItem,
            this._LDCMenuParentMenuItem,
            this._ToolsMenuParentMenuItem,
            this._SettingsMenuParentMenuItem,
            this._ThemeMenuItem,
            this._HelpMenuParentMenuItem,
            this._FooMenuParentMenuItem,
            this._ConnectionLabel});
            this._MainMenuStrip.Location = new System.Drawing.Point(0, 0);
            this._MainMenuStrip.Name = "_MainMenuStrip";
            this._MainMenuStrip.Size = new System.Drawing.Size(866, 24);
            this._MainMenuStrip.TabIndex = 0;
            // 
            // _FileMenuParentMenuItem
            // 
            this._FileMenuParentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._FileImportMenuItem,
            this._FileExportMenuItem,
            this._FileMenuSeparator1,
            this._FilePrintMapMenuItem,
            this._FileMenuSeparator2,
            this._FileExitMenuItem});
            this._FileMenuParentMenuItem.Name = "_FileMenuParentMenuItem";
            this._FileMenuParentMenuItem.Size = new System.Drawing.Size(37, 20);
            this._FileMenuParentMenuItem.Text = "&File";
            // 
            // _FileImportMenuItem
            // 
            this._FileImportMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.ImportToDatabase_16x16;
            this._FileImportMenuItem.Name = "_FileImportMenuItem";
            this._FileImportMenuItem.Size = new System.Drawing.Size(151, 22);
            this._FileImportMenuItem.Text = "&Import";
            // 
            // _FileExportMenuItem
            // 
            this._FileExportMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.ExportFromDatabase_16x1ExportFromDatabase_16x16;
            this._FileExportMenuItem.Name = "_FileExportMenuItem";
            this._FileExportMenuItem.Size = new System.Drawing.Size(151, 22);
            this._FileExportMenuItem.Text = "&Export/Upload";
            // 
            // _FileMenuSeparator1
            // 
            this._FileMenuSeparator1.Name = "_FileMenuSeparator1";
            this._FileMenuSeparator1.Size = new System.Drawing.Size(148, 6);
            // 
            // _FilePrintMapMenuItem
            // 
            this._FilePrintMapMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_FilePrintMapMenuItem.Image")));
            this._FilePrintMapMenuItem.Name = "_FilePrintMapMenuItem";
            this._FilePrintMapMenuItem.Size = new System.Drawing.Size(151, 22);
            this._FilePrintMapMenuItem.Text = "&Print Map...";
            this._FilePrintMapMenuItem.Click += new System.EventHandler(this._FilePrintMapMenuItem_Click);
            // 
            // _FileMenuSeparator2
            // 
            this._FileMenuSeparator2.Name = "_FileMenuSeparator2";
            this._FileMenuSeparator2.Size = new System.Drawing.Size(148, 6);
            // 
            // _FileExitMenuItem
            // 
            this._FileExitMenuItem.Name = "_FileExitMenuItem";
            this._FileExitMenuItem.Size = new System.Drawing.Size(151, 22);
            this._FileExitMenuItem.Text = "&Exit";
            this._FileExitMenuItem.Click += new System.EventHandler(this._FileExitMenuItem_Click);
            // 
            // _AssetManagementParentMenuItem
            // 
            this._AssetManagementParentMenuItem.Name = "_AssetManagementParentMenuItem";
            this._AssetManagementParentMenuItem.Size = new System.Drawing.Size(121, 20);
            this._AssetManagementParentMenuItem.Text = "&Asset Management";
            // 
            // _PavementManagementParentMenuItem
            // 
            this._PavementManagementParentMenuItem.Name = "_PavementManagementParentMenuItem";
            this._PavementManagementParentMenuItem.Size = new System.Drawing.Size(146, 20);
            this._PavementManagementParentMenuItem.Text = "Pavement Management";
            // 
            // _SafetyAnalysisParentMenuItem
            // 
            this._SafetyAnalysisParentMenuItem.Name = "_SafetyAnalysisParentMenuItem";
            this._SafetyAnalysisParentMenuItem.Size = new System.Drawing.Size(97, 20);
            this._SafetyAnalysisParentMenuItem.Text = "Safety Analysis";
            // 
            // _ReportingMenuParentMenuItem
            // 
            this._ReportingMenuParentMenuItem.Name = "_ReportingMenuParentMenuItem";
            this._ReportingMenuParentMenuItem.Size = new System.Drawing.Size(71, 20);
            this._ReportingMenuParentMenuItem.Text = "&Reporting";
            // 
            // _LDCMenuParentMenuItem
            // 
            this._LDCMenuParentMenuItem.Name = "_LDCMenuParentMenuItem";
            this._LDCMenuParentMenuItem.Size = new System.Drawing.Size(41, 20);
            this._LDCMenuParentMenuItem.Text = "&LDC";
            // 
            // _ToolsMenuParentMenuItem
            // 
            this._ToolsMenuParentMenuItem.Name = "_ToolsMenuParentMenuItem";
            this._ToolsMenuParentMenuItem.Size = new System.Drawing.Size(46, 20);
            this._ToolsMenuParentMenuItem.Text = "&Tools";
            // 
            // _SettingsMenuParentMenuItem
            // 
            this._SettingsMenuParentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._SettingsMapSettingsMenuItem,
            this._SettingsResetTopMenuItem,
            this._ResetModuleSettingsTopMenuItem,
            this._DebugToolStripMenuItem,
            this.toolStripSeparator3,
            this._SettingsScalebarVisibleMenuItem,
            this._SettingsPromptConfirmExitMenuItem,
            this._SettingsFiltersSharedByDefaultToolStripMenuItem});
            this._SettingsMenuParentMenuItem.Name = "_SettingsMenuParentMenuItem";
            this._SettingsMenuParentMenuItem.Size = new System.Drawing.Size(61, 20);
            this._SettingsMenuParentMenuItem.Text = "&Settings";
            this._SettingsMenuParentMenuItem.DropDownOpening += new System.EventHandler(this._SettingsMenuParentMenuItem_DropDownOpening);
            // 
            // _SettingsMapSettingsMenuItem
            // 
            this._SettingsMapSettingsMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("_SettingsMapSettingsMenuItem.Image")));
            this._SettingsMapSettingsMenuItem.Name = "_SettingsMapSettingsMenuItem";
            this._SettingsMapSettingsMenuItem.Size = new System.Drawing.Size(247, 22);
            this._SettingsMapSettingsMenuItem.Text = "Map Settings...";
            this._SettingsMapSettingsMenuItem.Click += new System.EventHandler(this._SettingsMapSettingsMenuItem_Click);
            // 
            // _SettingsResetTopMenuItem
            // 
            this._SettingsResetTopMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ReDockMapWindowToolStripMenuItem,
            this._ResetMapWindowDockLayoutToolStripMenuItem});
            this._SettingsResetTopMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.arrow_refresh_small;
            this._SettingsResetTopMenuItem.Name = "_SettingsResetTopMenuItem";
            this._SettingsResetTopMenuItem.Size = new System.Drawing.Size(247, 22);
            this._SettingsResetTopMenuItem.Text = "Reset Window Layout";
            // 
            // _ReDockMapWindowToolStripMenuItem
            // 
            this._ReDockMapWindowToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.arrow_refresh_small;
            this._ReDockMapWindowToolStripMenuItem.Name = "_ReDockMapWindowToolStripMenuItem";
            this._ReDockMapWindowToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this._ReDockMapWindowToolStripMenuItem.Text = "&Re-Dock Map Window";
            this._ReDockMapWindowToolStripMenuItem.ToolTipText = "Re-docks the map form and sub forms in the event of a \'lost\' map.";
            this._ReDockMapWindowToolStripMenuItem.Click += new System.EventHandler(this._ReDockMapWindowToolStripMenuItem_Click);
            // 
            // _ResetMapWindowDockLayoutToolStripMenuItem
            // 
            this._ResetMapWindowDockLayoutToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.arrow_refresh_small;
            this._ResetMapWindowDockLayoutToolStripMenuItem.Name = "_ResetMapWindowDockLayoutToolStripMenuItem";
            this._ResetMapWindowDockLayoutToolStripMenuItem.Size = new System.Drawing.Size(245, 22);
            this._ResetMapWindowDockLayoutToolStripMenuItem.Text = "Reset Map Dock Window Layout";
            this._ResetMapWindowDockLayoutToolStripMenuItem.Click += new System.EventHandler(this._ResetMapWindowDockLayoutToolStripMenuItem_Click);
            // 
            // _ResetModuleSettingsTopMenuItem
            // 
            this._ResetModuleSettingsTopMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.arrow_refresh_small;
            this._ResetModuleSettingsTopMenuItem.Name = "_ResetModuleSettingsTopMenuItem";
            this._ResetModuleSettingsTopMenuItem.Size = new System.Drawing.Size(247, 22);
            this._ResetModuleSettingsTopMenuItem.Text = "Reset Module Settings";
            // 
            // _DebugToolStripMenuItem
            // 
            this._DebugToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ToggleTraceLoggingToolStripMenuItem,
            this._IncludeLTSEventsToolStripMenuItem,
            this._DebugSeperator,
            this._ViewTraceWindowToolStripMenuItem,
            this._DebugSeperator2,
            this.toolStripSeparator1,
            this._SettingsDebugRemoveHourglassMenuItem});
            this._DebugToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.bug;
            this._DebugToolStripMenuItem.Name = "_DebugToolStripMenuItem";
            this._DebugToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this._DebugToolStripMenuItem.Text = "&Debug";
            // 
            // _ToggleTraceLoggingToolStripMenuItem
            // 
            this._ToggleTraceLoggingToolStripMenuItem.CheckOnClick = true;
            this._ToggleTraceLoggingToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.page_edit;
            this._ToggleTraceLoggingToolStripMenuItem.Name = "_ToggleTraceLoggingToolStripMenuItem";
            this._ToggleTraceLoggingToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._ToggleTraceLoggingToolStripMenuItem.Text = "Enable Trace Logging";
            this._ToggleTraceLoggingToolStripMenuItem.CheckedChanged += new System.EventHandler(this._ToggleTraceLoggingToolStripMenuItem_CheckedChanged);
            // 
            // _IncludeLTSEventsToolStripMenuItem
            // 
            this._IncludeLTSEventsToolStripMenuItem.CheckOnClick = true;
            this._IncludeLTSEventsToolStripMenuItem.Name = "_IncludeLTSEventsToolStripMenuItem";
            this._IncludeLTSEventsToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._IncludeLTSEventsToolStripMenuItem.Text = "Include LTS Events";
            this._IncludeLTSEventsToolStripMenuItem.CheckedChanged += new System.EventHandler(this._IncludeLTSEventsToolStripMenuItem_CheckedChanged);
            // 
            // _DebugSeperator
            // 
            this._DebugSeperator.Name = "_DebugSeperator";
            this._DebugSeperator.Size = new System.Drawing.Size(183, 6);
            // 
            // _ViewTraceWindowToolStripMenuItem
            // 
            this._ViewTraceWindowToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.computer;
            this._ViewTraceWindowToolStripMenuItem.Name = "_ViewTraceWindowToolStripMenuItem";
            this._ViewTraceWindowToolStripMenuItem.Size = new System.Drawing.Size(186, 22);
            this._ViewTraceWindowToolStripMenuItem.Text = "View Console";
            this._ViewTraceWindowToolStripMenuItem.ToolTipText = "Visually captures trace data.";
            this._ViewTraceWindowToolStripMenuItem.Click += new System.EventHandler(this._ViewTraceWindowToolStripMenuItem_Click);
            // 
            // _DebugSeperator2
            // 
            this._DebugSeperator2.Name = "_DebugSeperator2";
            this._DebugSeperator2.Size = new System.Drawing.Size(183, 6);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(183, 6);
            // 
            // _SettingsDebugRemoveHourglassMenuItem
            // 
            this._SettingsDebugRemoveHourglassMenuItem.Name = "_SettingsDebugRemoveHourglassMenuItem";
            this._SettingsDebugRemoveHourglassMenuItem.Size = new System.Drawing.Size(186, 22);
            this._SettingsDebugRemoveHourglassMenuItem.Text = "Remove hourglass";
            this._SettingsDebugRemoveHourglassMenuItem.Click += new System.EventHandler(this._SettingsDebugRemoveHourglassMenuItem_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(244, 6);
            // 
            // _SettingsScalebarVisibleMenuItem
            // 
            this._SettingsScalebarVisibleMenuItem.Name = "_SettingsScalebarVisibleMenuItem";
            this._SettingsScalebarVisibleMenuItem.Size = new System.Drawing.Size(247, 22);
            this._SettingsScalebarVisibleMenuItem.Text = "Map Scalebar Visible";
            this._SettingsScalebarVisibleMenuItem.Click += new System.EventHandler(this._SettingsScalebarVisibleMenuItem_Click);
            // 
            // _SettingsPromptConfirmExitMenuItem
            // 
            this._SettingsPromptConfirmExitMenuItem.Name = "_SettingsPromptConfirmExitMenuItem";
            this._SettingsPromptConfirmExitMenuItem.Size = new System.Drawing.Size(247, 22);
            this._SettingsPromptConfirmExitMenuItem.Text = "Prompt to Confirm Exit Roadsoft";
            this._SettingsPromptConfirmExitMenuItem.Click += new System.EventHandler(this._SettingsPromptConfirmExitMenuItem_Click);
            // 
            // _SettingsFiltersSharedByDefaultToolStripMenuItem
            // 
            this._SettingsFiltersSharedByDefaultToolStripMenuItem.Name = "_SettingsFiltersSharedByDefaultToolStripMenuItem";
            this._SettingsFiltersSharedByDefaultToolStripMenuItem.Size = new System.Drawing.Size(247, 22);
            this._SettingsFiltersSharedByDefaultToolStripMenuItem.Text = "Filters Shared by Default";
            this._SettingsFiltersSharedByDefaultToolStripMenuItem.ToolTipText = "On saving a new filter, whether Shared should be checked by default.";
            this._SettingsFiltersSharedByDefaultToolStripMenuItem.Click += new System.EventHandler(this._SettingsFiltersSharedByDefaultToolStripMenuItem_Click);
            // 
            // _ThemeMenuItem
            // 
            this._ThemeMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._DockThemeLightMenuItem,
            this._DockThemeBlueMenuItem,
            this._DockThemeDarkMenuItem});
            this._ThemeMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.smartart_change_color_gallery;
            this._ThemeMenuItem.Name = "_ThemeMenuItem";
            this._ThemeMenuItem.Size = new System.Drawing.Size(71, 20);
            this._ThemeMenuItem.Text = "Theme";
            // 
            // _DockThemeLightMenuItem
            // 
            this._DockThemeLightMenuItem.Name = "_DockThemeLightMenuItem";
            this._DockThemeLightMenuItem.Size = new System.Drawing.Size(101, 22);
            this._DockThemeLightMenuItem.Text = "Light";
            this._DockThemeLightMenuItem.Click += new System.EventHandler(this._DockPanelThemeMenu_Click);
            // 
            // _DockThemeBlueMenuItem
            // 
            this._DockThemeBlueMenuItem.Name = "_DockThemeBlueMenuItem";
            this._DockThemeBlueMenuItem.Size = new System.Drawing.Size(101, 22);
            this._DockThemeBlueMenuItem.Text = "Blue";
            this._DockThemeBlueMenuItem.Click += new System.EventHandler(this._DockPanelThemeMenu_Click);
            // 
            // _DockThemeDarkMenuItem
            // 
            this._DockThemeDarkMenuItem.Name = "_DockThemeDarkMenuItem";
            this._DockThemeDarkMenuItem.Size = new System.Drawing.Size(101, 22);
            this._DockThemeDarkMenuItem.Text = "Dark";
            this._DockThemeDarkMenuItem.Click += new System.EventHandler(this._DockPanelThemeMenu_Click);
            // 
            // _HelpMenuParentMenuItem
            // 
            this._HelpMenuParentMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._RoadsoftOnlineManualToolStripMenuItem,
            this._AboutToolStripMenuItem,
            this._SystemInfoMenuItem,
            this._CheckForUpdatesMenuItem,
            this._HelpSeperator1,
            this._UpdateHistoryToolStripMenuItem,
            this.toolStripSeparator2,
            this._SupportUtilitiesToolStripMenuItem});
            this._HelpMenuParentMenuItem.Name = "_HelpMenuParentMenuItem";
            this._HelpMenuParentMenuItem.Size = new System.Drawing.Size(44, 20);
            this._HelpMenuParentMenuItem.Text = "&Help";
            // 
            // _RoadsoftOnlineManualToolStripMenuItem
            // 
            this._RoadsoftOnlineManualToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.help;
            this._RoadsoftOnlineManualToolStripMenuItem.Name = "_RoadsoftOnlineManualToolStripMenuItem";
            this._RoadsoftOnlineManualToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this._RoadsoftOnlineManualToolStripMenuItem.Text = "Roadsoft Online Manual...";
            this._RoadsoftOnlineManualToolStripMenuItem.ToolTipText = "Opens default browser to the Roadsoft Online Manual site.";
            this._RoadsoftOnlineManualToolStripMenuItem.Click += new System.EventHandler(this._RoadsoftOnlineManualToolStripMenuItem_Click);
            // 
            // _AboutToolStripMenuItem
            // 
            this._AboutToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.information;
            this._AboutToolStripMenuItem.Name = "_AboutToolStripMenuItem";
            this._AboutToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this._AboutToolStripMenuItem.Text = "&About...";
            this._AboutToolStripMenuItem.Click += new System.EventHandler(this._AboutToolStripMenuItem_Click);
            // 
            // _SystemInfoMenuItem
            // 
            this._SystemInfoMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.information;
            this._SystemInfoMenuItem.Name = "_SystemInfoMenuItem";
            this._SystemInfoMenuItem.Size = new System.Drawing.Size(211, 22);
            this._SystemInfoMenuItem.Text = "System Information...";
            this._SystemInfoMenuItem.Click += new System.EventHandler(this._SystemInfoMenuItem_Click);
            // 
            // _CheckForUpdatesMenuItem
            // 
            this._CheckForUpdatesMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.download;
            this._CheckForUpdatesMenuItem.Name = "_CheckForUpdatesMenuItem";
            this._CheckForUpdatesMenuItem.Size = new System.Drawing.Size(211, 22);
            this._CheckForUpdatesMenuItem.Text = "Check for Updates...";
            this._CheckForUpdatesMenuItem.Click += new System.EventHandler(this._CheckForUpdatesMenuItem_Click);
            // 
            // _HelpSeperator1
            // 
            this._HelpSeperator1.Name = "_HelpSeperator1";
            this._HelpSeperator1.Size = new System.Drawing.Size(208, 6);
            // 
            // _UpdateHistoryToolStripMenuItem
            // 
            this._UpdateHistoryToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.book_open;
            this._UpdateHistoryToolStripMenuItem.Name = "_UpdateHistoryToolStripMenuItem";
            this._UpdateHistoryToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this._UpdateHistoryToolStripMenuItem.Text = "Update History...";
            this._UpdateHistoryToolStripMenuItem.Click += new System.EventHandler(this._UpdateHistoryToolStripMenuItem_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(208, 6);
            // 
            // _SupportUtilitiesToolStripMenuItem
            // 
            this._SupportUtilitiesToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ApplyDatabaseHotfixToolStripMenuItem,
            this.importHistoryToolStripMenuItem});
            this._SupportUtilitiesToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.help;
            this._SupportUtilitiesToolStripMenuItem.Name = "_SupportUtilitiesToolStripMenuItem";
            this._SupportUtilitiesToolStripMenuItem.Size = new System.Drawing.Size(211, 22);
            this._SupportUtilitiesToolStripMenuItem.Text = "Support Utilities";
            // 
            // _ApplyDatabaseHotfixToolStripMenuItem
            // 
            this._ApplyDatabaseHotfixToolStripMenuItem.Name = "_ApplyDatabaseHotfixToolStripMenuItem";
            this._ApplyDatabaseHotfixToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this._ApplyDatabaseHotfixToolStripMenuItem.Text = "Apply Database Hotfix...";
            this._ApplyDatabaseHotfixToolStripMenuItem.Click += new System.EventHandler(this._ApplyDatabaseHotfixToolStripMenuItem_Click);
            // 
            // importHistoryToolStripMenuItem
            // 
            this.importHistoryToolStripMenuItem.Image = global::VELVATEC.Roadsoft.Map.Properties.Resources.table_history;
            this.importHistoryToolStripMenuItem.Name = "importHistoryToolStripMenuItem";
            this.importHistoryToolStripMenuItem.Size = new System.Drawing.Size(201, 22);
            this.importHistoryToolStripMenuItem.Text = "Import History...";
            this.importHistoryToolStripMenuItem.Click += new System.EventHandler(this.importHistoryToolStripMenuItem_Click);
            // 
            // _FooMenuParentMenuItem
            // 
            this._FooMenuParentMenuItem.Name = "_FooMenuParentMenuItem";
            this._FooMenuParentMenuItem.Size = new System.Drawing.Size(61, 20);
            this._FooMenuParentMenuItem.Text = "(debug)";
            this._FooMenuParentMenuItem.Visible = false;
            // 
            // _ConnectionLabel
            // 
            this._ConnectionLabel.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this._ConnectionLabel.Name = "_ConnectionLabel";
            this._ConnectionLabel.Size = new System.Drawing.Size(255, 20);
            this._ConnectionLabel.Text = "Connected to [database] on [server] as [user]";
            this._ConnectionLabel.Click += new System.EventHandler(this._ConnectionLabel_Click);
            // 
            // _BalloonKnotTips
            // 
            this._BalloonKnotTips.Font = new System.Drawing.Font("Tahoma", 8F);
            this._BalloonKnotTips.RightToLeft = System.Windows.Forms.RightToLeft.Inherit;
            // 
            // _StatusStrip
            // 
            this._StatusStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._StatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._StatusUpdateLabel});
            this._StatusStrip.Location = new System.Drawing.Point(0, 0);
            this._StatusStrip.Name = "_StatusStrip";
            this._StatusStrip.Size = new System.Drawing.Size(866, 22);
            this._StatusStrip.SizingGrip = false;
            this._StatusStrip.Stretch = false;
            this._StatusStrip.TabIndex = 4;
            this._StatusStrip.Visible = false;
            // 
            // _ReminderStrip
            // 
            this._ReminderStrip.Dock = System.Windows.Forms.DockStyle.Top;
            this._ReminderStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this._ReminderLabel});
            this._ReminderStrip.Location = new System.Drawing.Point(0, 0);
            this._ReminderStrip.Name = "_ReminderStrip";
            this._ReminderStrip.Size = new System.Drawing.Size(866, 22);
            this._ReminderStrip.SizingGrip = false;
            this._ReminderStrip.Stretch = false;
            this._ReminderStrip.TabIndex = 4;
            this._ReminderStrip.Visible = false;
            // 
            // _StatusUpdateLabel
            // 
            this._StatusUpdateLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._StatusUpdateLabel.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._StatusUpdateLabel.IsLink = true;
            this._StatusUpdateLabel.Name = "_StatusUpdateLabel";
            this._StatusUpdateLabel.Size = new System.Drawing.Size(851, 17);
            this._StatusUpdateLabel.Spring = true;
            this._StatusUpdateLabel.Text = "An update to Roadsoft is available. Click to view.";
            this._StatusUpdateLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._StatusUpdateLabel.ToolTipText = "Click to view the update.";
            this._StatusUpdateLabel.Click += new System.EventHandler(this._StatusUpdateLabel_Click);
            // 
            // _ReminderLabel
            // 
            this._ReminderLabel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this._ReminderLabel.Font = new System.Drawing.Font("Segoe UI", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this._ReminderLabel.IsLink = true;
            this._ReminderLabel.Name = "_ReminderLabel";
            this._ReminderLabel.Size = new System.Drawing.Size(851, 17);
            this._ReminderLabel.Spring = true;
            this._ReminderLabel.Text = "A scheduled reminder has been activated. Click to view.";
            this._ReminderLabel.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._ReminderLabel.ToolTipText = "Click to view the reminder.";
            this._ReminderLabel.Click += new System.EventHandler(this._ReminderLabel_Click);
            // 
            // _ShowMapButton
            // 
            this._ShowMapButton.FlatAppearance.BorderSize = 0;
            this._ShowMapButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this._ShowMapButton.ForeColor = System.Drawing.SystemColors.HotTrack;
            this._ShowMapButton.Location = new System.Drawing.Point(12, 27);
            this._ShowMapButton.Name = "_ShowMapButton";
            this._ShowMapButton.Size = new System.Drawing.Size(71, 24);
            this._ShowMapButton.TabIndex = 5;
            this._ShowMapButton.Text = "Show Map";
            this._ShowMapButton.UseVisualStyleBackColor = true;
            this._ShowMapButton.Visible = false;
            this._ShowMapButton.Click += new System.EventHandler(this._ShowMapButton_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(866, 594);
            this.Controls.Add(this._ShowMapButton);
            this.Controls.Add(this._DockPanel);
            this.Controls.Add(this._MainMenuStrip);
            this.Controls.Add(this._StatusStrip);
            this.Controls.Add(this._ReminderStrip);
            this.Icon = global::VELVATEC.Roadsoft.Map.Properties.Resources.RSIcon;
            this.KeyPreview = true;
            this.MainMenuStrip = this._MainMenuStrip;
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Roadsoft Map";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MainForm_FormClosing);
            this.Load += new System.EventHandler(this.MainForm_Load);
            this.Shown += new System.EventHandler(this.MainForm_Shown);
            this._MainMenuStrip.ResumeLayout(false);
            this._MainMenuStrip.PerformLayout();
            this._StatusStrip.ResumeLayout(false);
            this._StatusStrip.PerformLayout();
            this._ReminderStrip.ResumeLayout(false);
            this._ReminderStrip.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        void DebugModeKeyDown(object o, KeyEventArgs e)
        {
            try
            {
                if (e.Control && e.Shift && e.Alt && e.KeyCode == Keys.D)
                {
                    string key = string.Empty;
                    DALRINOR.Common.WinForms.InputBoxForm.Show("Debug Mode Password", "Enter the password to enable debug mode:", out key);
                    if (key != "DEBUG_MODE_PASSWORD_PLACEHOLDER")
                    {
                        MessageBox.Show(this, "Incorrect Password", "Debug Mode Password", MessageBoxButtons.OK, MessageBoxIcon.Information);
                        return;
                    }
                    _FooMenuParentMenuItem.Visible = true;
                }
            }
            catch (Exception ex)
            {
                ex.DisplayException(this);
            }
        }
    }
}
