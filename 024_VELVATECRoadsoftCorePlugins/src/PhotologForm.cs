/*
 * Dockable panel that lists photolog images for the road segments selected on the map, shows the
 * chosen image in a docked preview form, and edits per-log viewer settings. The constructor takes
 * a master module manager and a view manager. The ViewManager setter cascades through CurrentView,
 * CurrentViewMapLayers and RoadLayer, and each setter detaches handlers from the old object before
 * attaching to the new one. A road-layer selection change, a newly selected log or a removed log
 * leads to PopulateRoadLayerSelections, which queries the database once per known log and hands
 * the entries to the tree view. Selecting a log rebinds the title, tree view, preview form and
 * option controls through BindModuleInfo and BindCurrentSettings.
 */
using DALRINOR.Common;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.ExceptionHandling.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using D = System.Diagnostics;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core.Plugins
{
	public class PhotologForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
	{
		#region Members

		/// <summary>
		/// Docked preview form. It is created in the Load handler and set back to null when this
		/// form closes, so code that uses it before Load or after closing must check for null
		/// first.
		/// </summary>
		private PhotologImagePreviewForm _ImagePreviewForm;

        /// <summary>
        /// Logs known to this panel. The PhotologInfo setter always replaces this list with a fresh
        /// copy rather than changing it in place.
        /// </summary>
        private List<PhotologSlaveModuleInfo> _PhotologInfo;

        /// <summary>
        /// The log whose settings and module manager are currently bound to the controls. It is
        /// also the key used by CurrentPhotologModuleManager.
        /// </summary>
        private PhotologSlaveModuleInfo _SelectedPhotologInfo;

		/// <summary>
		/// Source of the slave module managers and of the per-log settings, both looked up by the
		/// selected log.
		/// </summary>
		private PhotologMasterModuleManager _PLMaster;
		/// <summary>
		/// Settings object currently data-bound to the option controls. Its setter rebinds only
		/// when the reference changes.
		/// </summary>
		private PhotologSlaveSettings _CurrentPLSettings;

		/// <summary>
		/// Top of the event chain. Replacing it cascades into CurrentView, CurrentViewMapLayers and
		/// RoadLayer.
		/// </summary>
		private ViewManager _ViewManager;
		private View _CurrentView;
		private RSMapLayerBindingList _CurrentViewMapLayers;
		/// <summary>
		/// The road-type map layer whose SelectionChanged event drives PopulateRoadLayerSelections.
		/// While it is null, that method returns without doing anything.
		/// </summary>
		private RSMapLayer _RoadLayer;
		/// <summary>
		/// Entries built by the last populate pass. The list is cleared and refilled in place, and
		/// that same list instance is what the tree view receives.
		/// </summary>
		private List<PhotologEntry> _PhotologsFromRoadList;

		#endregion

		#region Protected Constructors

		/// <summary>
		/// Used only by the designer path and the public constructor. It builds the controls and
		/// assigns the button images from resources.
		/// </summary>
		protected PhotologForm()
		{
			this.InitializeComponent();

			this._PhotostoreCancelButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.cancel;
			this._ChangePhotostoreButton.Image = Properties.Resources.wrench;
			this._PhotostoreOkButton.Image = VELVATEC.Roadsoft.Shared.Properties.Resources.accept;
		}

		#endregion

		#region Public Constructors

		public PhotologForm(PhotologMasterModuleManager plMaster, ViewManager viewManager)
			: this()
		{
			// Both checks run before any field is set, so a rejected call never attaches any event
			// handlers.
			if (plMaster == null) { throw new ArgumentNullException("plMaseter", "Parameter 'plMaseter' can not be null."); }
			if (viewManager == null) { throw new ArgumentNullException("viewManager", "Parameter 'viewManager' can not be null."); }

			this._PLMaster = plMaster;


			// Goes through the property setter so that the view manager's Disposing event, the
			// current view, its map layers and the road layer all get hooked here.
			this.ViewManager = viewManager;

			this._PhotologsFromRoadList = new List<PhotologEntry>();
			// Binds the slideshow row's Visible property to the checkbox's Checked property, so
			// the interval controls appear only while the slideshow is on.
			this._SlideshowTableLayoutPanel.DataBindings.Add("Visible", this._SlideshowCheckbox, "Checked", false, DataSourceUpdateMode.OnPropertyChanged);
		}

		#endregion

		#region Event Handlers (Others)

		void _CurrentView_ActiveLayerChanged(object sender, Tatuk.ActiveLayerChangedEventArgs<RSMapLayer> e)
		{
		}

        /// <summary>
        /// Keeps RoadLayer in step with the current view's layer list. An added road-type layer
        /// replaces the current one. A deletion clears RoadLayer only when the list's Contains
        /// check for the road layer type reports that none is left.
        /// </summary>
        void _CurrentViewMapLayers_ListChanged(object sender, ListChangedEventArgs e)
		{
			try
			{
				if (e.ListChangedType == ListChangedType.ItemAdded)
				{
					// NewIndex is valid for ItemAdded, so the newly added layer is read straight
					// from the list.
					if (this.CurrentViewMapLayers[e.NewIndex].RSLayerType == (LookupValue)RoadsoftLayerType.Road)
					{
						this.RoadLayer = this.CurrentViewMapLayers[e.NewIndex];
					}
				}
				else if (e.ListChangedType == ListChangedType.ItemDeleted)
				{
					if (this.RoadLayer != null && !this.CurrentViewMapLayers.Contains(RoadsoftLayerType.Road))
					{
						this.RoadLayer = null;
					}
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// The preview form is closed together with this panel and the reference is dropped, so
		/// later null checks see it as gone.
		/// </summary>
		private void PhotologForm_FormClosing(object sender, FormClosingEventArgs e)
		{
			try
			{
				if (this._ImagePreviewForm != null)
				{
					this._ImagePreviewForm.Close();
					this._ImagePreviewForm = null;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Creates the preview form and docks it beside this panel by splitting the pane that holds
		/// it. Bottom, top and floating panels split to the right; left, right and document panels
		/// split below. The 0.5 proportion gives each side half the space.
		/// </summary>
		private void PhotologForm_Load(object sender, EventArgs e)
		{
			try
			{
				this._ImagePreviewForm = new PhotologImagePreviewForm();

				var dockPanel = this.DockPanel;
				var alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Bottom;
				WeifenLuo.WinFormsUI.Docking.DockPane nestedPane = null;
				// The auto-hide state is matched together with the plain state, so a panel docked
				// at the bottom in either form finds the same bottom pane.
				switch (this.DockState)
				{
					case WeifenLuo.WinFormsUI.Docking.DockState.DockBottom:
					case WeifenLuo.WinFormsUI.Docking.DockState.DockBottomAutoHide:
						nestedPane = dockPanel.Panes.FirstOrDefault(
							pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockBottomAutoHide ||
									pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockBottom
						);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Right;
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.DockLeft:
					case WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide:
						nestedPane = dockPanel.Panes.FirstOrDefault(
							pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockLeftAutoHide ||
									pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockLeft
						);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Bottom;
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.DockRight:
					case WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide:
						nestedPane = dockPanel.Panes.FirstOrDefault(
							pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRightAutoHide ||
									pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockRight
						);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Bottom;
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.DockTop:
					case WeifenLuo.WinFormsUI.Docking.DockState.DockTopAutoHide:
						nestedPane = dockPanel.Panes.FirstOrDefault(
							pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockTopAutoHide ||
									pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.DockTop
						);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Right;
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.Document:
						nestedPane = dockPanel.Panes.FirstOrDefault(pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.Document);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Bottom;
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.Float:
						nestedPane = dockPanel.Panes.FirstOrDefault(pane => pane.DockState == WeifenLuo.WinFormsUI.Docking.DockState.Float);
						alignment = WeifenLuo.WinFormsUI.Docking.DockAlignment.Right;
						break;

					// Unknown and Hidden leave nestedPane null, so the throw below runs and the
					// error is shown to the user.
					case WeifenLuo.WinFormsUI.Docking.DockState.Unknown:
						break;

					case WeifenLuo.WinFormsUI.Docking.DockState.Hidden:
						break;
				}

				if (nestedPane == null)
				{
					throw new Exception("Couldn't find the dock pane to dock preview window into.");
				}

				this._ImagePreviewForm.Show(nestedPane, alignment, 0.5);

				// The handler is attached only after Show succeeds. If docking fails, the
				// preview's options request is never wired.
				this._ImagePreviewForm.OptionsRequest += this._ImagePreviewForm_OptionsRequest;
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		#endregion

		/// <summary>
		/// Rebuilds the log list without any entry whose ID matches the removed module. If the
		/// selected log was the one removed, the selection is cleared, which unbinds the controls.
		/// The road-selection list is then rebuilt from the remaining logs.
		/// </summary>
		internal void deleteModule(ISlaveModuleInfo slaveModule)
		{
            List<PhotologSlaveModuleInfo> photologInfo = new List<PhotologSlaveModuleInfo>();
            foreach (PhotologSlaveModuleInfo plInfo in this.PhotologInfo)
            {
                if (plInfo.ID != slaveModule.ID)
                {
                    photologInfo.Add(plInfo);
                }
            }

            this.PhotologInfo = photologInfo;

            if(this.SelectedPhotologInfo != null && this.SelectedPhotologInfo.ID == slaveModule.ID)
            {
                this.SelectedPhotologInfo = null;
            }

            this.PopulateRoadLayerSelections();
		}

		/// <summary>
		/// Shows the given log: it joins the list of logs when it is not in it yet and becomes the selected one.
		/// </summary>
		internal void SetPhotologInfo(PhotologSlaveModuleInfo moduleInfo)
		{
			// Containment is checked by reference, or by the type's own Equals. The list is copied
			// before the add so that it goes through the PhotologInfo setter.
			if (this.PhotologInfo == null || !this.PhotologInfo.Contains(moduleInfo))
			{
				List<PhotologSlaveModuleInfo> photologInfo = new List<PhotologSlaveModuleInfo>(this.PhotologInfo ?? new List<PhotologSlaveModuleInfo>());
				photologInfo.Add(moduleInfo);
				this.PhotologInfo = photologInfo;
			}
			this.SelectedPhotologInfo = moduleInfo;
		}

		#region Event Handlers (Others)

		/// <summary>
		/// Requires a selected log before the form is shown, because CurrentPhotologModuleManager
		/// looks up the manager by SelectedPhotologInfo.
		/// </summary>
		private void PhotologForm_Shown(object sender, EventArgs e)
		{
			try
			{
				this._PLStoreLocationTextbox.Text = this.CurrentPhotologModuleManager.GetUsersPhotostore();

				this._ImagePreviewForm.PLManager = this.CurrentPhotologModuleManager;
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}

		/// <summary>
		/// The preview form raises this event to bring the Options tab forward.
		/// </summary>
		private void _ImagePreviewForm_OptionsRequest(object sender, EventArgs e)
		{
			try
			{
				this._TabControl.SelectedTab = this._OptionsTabPage;
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}

		private void _ImageViewerRadioButton_CheckedChanged(object sender, EventArgs e)
		{
			try
			{
				// The file chooser for a custom viewer executable is visible only while the Custom
				// radio button is checked.
				this._ImageViewerFileChooser.Visible = this._ImageViewerCustomRadioButton.Checked;
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		/// <summary>
		/// Both radio buttons bind Checked to the same UseDefaultOSViewer flag. The OS-default
		/// button passes the value through unchanged, and the Custom button inverts it. For
		/// example, a flag of true checks the OS-default button and unchecks Custom.
		/// </summary>
		private void imageViewerRadioButtonBinding_Format(object sender, ConvertEventArgs e)
		{
			Binding binding = (Binding)sender;
			if (binding.Control == this._ImageViewerOSDefaultRadioButton)
			{
				e.Value = e.Value;
			}
			else if (binding.Control == this._ImageViewerCustomRadioButton)
			{
				e.Value = !((bool)e.Value);
			}
		}
		/// <summary>
		/// The inverse of the Format handler. A checked Custom button writes false back into
		/// UseDefaultOSViewer.
		/// </summary>
		private void imageViewerRadioButtonBinding_Parse(object sender, ConvertEventArgs e)
		{
			Binding binding = (Binding)sender;
			if (binding.Control == this._ImageViewerOSDefaultRadioButton)
			{
				e.Value = e.Value;
			}
			else if (binding.Control == this._ImageViewerCustomRadioButton)
			{
				e.Value = !((bool)e.Value);
			}
		}

		private void _PRLSelectionsTreeView_SelectedPhotologItemSelected(object sender, PhotologEntry plInfo)
		{
			try
			{
				// Forwards the tree view's chosen entry only while the preview form exists and is
				// not being torn down.
				if (this._ImagePreviewForm != null && !this._ImagePreviewForm.IsDisposed && !this._ImagePreviewForm.IsDisposing)
				{
					this._ImagePreviewForm.PhotologInfo = plInfo;
				}
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}

		private void _ChangePhotostoreButton_Click(object sender, EventArgs e)
		{
			try
			{
				//Determine type of photostore and populate controls appropriately
				String currentStoreLocation = this.CurrentPhotologModuleManager.GetUsersPhotostore();
				// The stored location string is compared with the name of the URI enum value. Any
				// other string is treated as a file path and preloaded into the editor.
				if (currentStoreLocation == PhotoStoreLocationControl.StoreLocation.URI.ToString())
				{
					this._PhotoStoreLocationControl.StoreLocationType = PhotoStoreLocationControl.StoreLocation.URI;
				}
				else
				{
					this._PhotoStoreLocationControl.StoreLocationType = PhotoStoreLocationControl.StoreLocation.File;
					this._PhotoStoreLocationControl.FileStoreLocation = currentStoreLocation;
				}


				this.ToggleChangeStoreControls(true);
			}
			catch (Exception ex)
			{
				CommonUtils.DisplayException(ex, this);
			}
		}

		private void _PhotostoreCancelButton_Click(object sender, EventArgs e)
		{
			try
			{
				this.ToggleChangeStoreControls(false);
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}
		private void _PhotostoreOkButton_Click(object sender, EventArgs e)
		{
			try
			{
				// An invalid or Unknown store asks for confirmation. Answering No returns, but the
				// finally block still hides the editing controls.
				if (!this._PhotoStoreLocationControl.PhotostoreIsValid || this._PhotoStoreLocationControl.StoreLocationType == PhotoStoreLocationControl.StoreLocation.Unknown)
				{
					if (MessageBox.Show(this, "Specified photostore type/location is possibly invalid. Continue anyway?", "Continue Anyway?", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
					{
						return;
					}
				}


				// Only the read-only textbox is updated here, with the editor's file location.
				String photoStore = this._PhotoStoreLocationControl.FileStoreLocation;

				this._PLStoreLocationTextbox.Text = photoStore;

			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
			finally
			{
				this.ToggleChangeStoreControls(false);
			}
		}

        /// <summary>
        /// When the RoadLayer's selection changes, populate the itemTreeView with the photolog images of the selected routes
        /// </summary>
        private void _RoadLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                this.PopulateRoadLayerSelections();
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
        }

        private void _SlideshowCheckbox_CheckedChanged(object sender, EventArgs e)
        {
            try
            {
                // The up-down holds seconds, so the interval is that value times 1000. The
                // up-down's range of 2 to 3600 gives 2000 to 3,600,000 ms.
                this._SlideshowTimer.Interval = (Convert.ToInt32(this._SlideshowUpDown.Value) * 1000);
                this._SlideshowTimer.Enabled = this._SlideshowCheckbox.Checked;
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
        }

        private void _SlideshowTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // Each tick moves one node through the tree, backward when Reverse Slideshow is
                // checked.
                if (this._ReverseSlideshowCheckbox.Checked == true) { this._RLSelectionsTreeView.SelectPreviousNode(); }
                else { this._RLSelectionsTreeView.SelectNextNode(); }
            }
            catch (Exception ex)
            {
                try
                {
                    // Unchecking the box disables the timer through its CheckedChanged handler,
                    // which stops repeated error dialogs. If unchecking also throws, the timer is
                    // disabled directly.
                    this._SlideshowCheckbox.Checked = false;
                }
                catch (Exception iex)
                {
                    this._SlideshowTimer.Enabled = false;
                    CommonUtils.DisplayException(iex, this);
                }

                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _SlideshowUpDown_ValueChanged(object sender, EventArgs e)
        {
            try
            {
                int current = Convert.ToInt32(this._SlideshowUpDown.Value);
                // The step grows with the value: 1 below 10, 5 from 10 to 29, and 10 above 30. A
                // value of exactly 30 matches no branch, so the step keeps its previous value.
                if (current < 10)
                {
                    this._SlideshowUpDown.Increment = 1;
                }
                else if ((current >= 10) && (current < 30))
                {
                    this._SlideshowUpDown.Increment = 5;
                }
                else if (current > 30)
                {
                    this._SlideshowUpDown.Increment = 10;
                }

                const string DELAYED_COMMAND = "ValueChanged";
                // Debounces rapid changes. Only when the two-argument check returns false is a new
                // callback scheduled on the current synchronization context. After 500 ms it
                // copies the up-down's value at that moment into the timer interval.
                if (!DelayedEventHandler.DelayedEvent(this._SlideshowUpDown, DELAYED_COMMAND))
                {
                    DelayedEventHandler.DelayedEvent(this._SlideshowUpDown, DELAYED_COMMAND, System.Threading.SynchronizationContext.Current, 500,
                        () =>
                        {
                            this._SlideshowTimer.Interval = (Convert.ToInt32(_SlideshowUpDown.Value) * 1000);
                        });
                }
            }
            catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
        }

		/// <summary>
		/// Closes this panel when the view manager it listens to is being disposed.
		/// </summary>
		private void _ViewManager_Disposing(object sender, EventArgs e)
		{
			try
			{
				this.Close();
			}
			catch (Exception ex) { CommonUtils.DisplayException(ex, this); }
		}

		#endregion

		#region Properties (Non-Designer)

		/// <summary>
		/// Casts the slave module registered for the selected log. Callers need a selected log that
		/// has an entry in the master's SlaveModules.
		/// </summary>
		PhotologModuleManager CurrentPhotologModuleManager { get { return (PhotologModuleManager)this.MasterModuleManager.SlaveModules[this.SelectedPhotologInfo]; } }

		private PhotologSlaveSettings CurrentPLSettings
		{
			get { return this._CurrentPLSettings; }
			set
			{
				if (this._CurrentPLSettings != value)
				{
					this._CurrentPLSettings = value;

					this.BindCurrentSettings(this._CurrentPLSettings);
				}
			}
		}

		private RSMapLayerBindingList CurrentViewMapLayers
		{
			get { return this._CurrentViewMapLayers; }
			set
			{
				// The old layer list loses its handler and RoadLayer is cleared before the new
				// list is taken. The ListChanged handler is attached only if PhotologInfo is
				// already set at that moment. RoadLayer is then set to the first road-type layer,
				// or to null if there is none.
				if (this._CurrentViewMapLayers != value)
				{
					if (this.CurrentViewMapLayers != null)
					{
						this._CurrentViewMapLayers.ListChanged -= this._CurrentViewMapLayers_ListChanged;
						this.RoadLayer = null;
					}
					this._CurrentViewMapLayers = value;
					if (this._CurrentViewMapLayers != null)
					{
						if (this.PhotologInfo != null)
						{
							this._CurrentViewMapLayers.ListChanged += this._CurrentViewMapLayers_ListChanged;
						}

						this.RoadLayer = this._CurrentViewMapLayers.FirstOrDefault(lyr => lyr.RSLayerType == (LookupValue)RoadsoftLayerType.Road);
					}
				}
			}
		}

		private View CurrentView
		{
			get { return this._CurrentView; }
			set
			{
				// When the view changes, the old view's handler is removed and its layer list
				// released. The new view's MapLayers then flow into CurrentViewMapLayers.
				if (this._CurrentView != value)
				{
					if (this.CurrentView != null)
					{
						this._CurrentView.ActiveLayerChanged -= this._CurrentView_ActiveLayerChanged;
                        this.CurrentViewMapLayers = null;
					}
					this._CurrentView = value;
					if (this._CurrentView != null)
					{
						this.CurrentViewMapLayers = this._CurrentView.MapLayers;
						this._CurrentView.ActiveLayerChanged += this._CurrentView_ActiveLayerChanged;
					}
				}
			}
		}

		private PhotologMasterModuleManager MasterModuleManager { get { return this._PLMaster; } }

		internal PhotologSlaveModuleInfo SelectedPhotologInfo
		{
			get { return this._SelectedPhotologInfo; }
			set
			{
				// Rebinding happens only when the reference changes, so assigning the same log
				// again does nothing. The rebind runs inside a HushHelper scope on
				// _ModuleInfoHushSync.
				if (this._SelectedPhotologInfo != value)
				{
					this._SelectedPhotologInfo = value;
                    using (new HushHelper(_ModuleInfoHushSync))
                    {
                        this.BindModuleInfo(this._SelectedPhotologInfo);
                    }
				}
			}
		}

		internal List<PhotologSlaveModuleInfo> PhotologInfo
		{
			get { return this._PhotologInfo; }
			set
			{
                // Each element is copied into a new list, so later changes to the caller's list do
                // not reach this panel. A null value throws from the foreach.
                this._PhotologInfo = new List<PhotologSlaveModuleInfo>();
                foreach (var info in value)
                {
                    this._PhotologInfo.Add(info);
                }

                using (new HushHelper(_ModuleInfoHushSync))
				{
				}
			}
		}

		private RSMapLayer RoadLayer
		{
			get { return this._RoadLayer; }
			set
			{
				// The old layer's handler is removed before the swap, so at most one road layer
				// drives repopulation.
				if (this._RoadLayer != value)
				{
					if (this.RoadLayer != null)
					{
                        this._RoadLayer.SelectionChanged -= this._RoadLayer_SelectionChanged;
					}
					this._RoadLayer = value;
					if (this._RoadLayer != null)
					{
                        this._RoadLayer.SelectionChanged += this._RoadLayer_SelectionChanged;
					}
				}
			}
		}

		private ViewManager ViewManager
		{
			get { return this._ViewManager; }
			set
			{
				// In Dispose, assigning null here runs the whole unhook cascade: Disposing, the
				// current view, its map layers, the road layer and the tree view's manager.
				if (this._ViewManager != value)
				{
					if (this._ViewManager != null)
					{
						this._ViewManager.Disposing -= this._ViewManager_Disposing;
						this.CurrentView = null;

						this._RLSelectionsTreeView.ViewManager = null;
					}
					this._ViewManager = value;
					if (this._ViewManager != null)
					{
						this._ViewManager.Disposing += this._ViewManager_Disposing;
						this.CurrentView = this._ViewManager.CurrentView;

						this._RLSelectionsTreeView.ViewManager = this._ViewManager;
					}
				}
			}
		}

		#endregion

        private object _ModuleInfoHushSync = new object();
		/// <summary>
		/// Everything is first reset to an unbound state: a bare title, no settings, and no manager
		/// on the tree view or the preview. A null module therefore leaves the panel empty.
		/// Otherwise the title shows the log's layer name, and both views get the selected manager.
		/// The log's settings are bound and the road selections are reloaded.
		/// </summary>
		private void BindModuleInfo(PhotologSlaveModuleInfo moduleInfo)
		{
			this.Text = "Photolog : ";
			this.CurrentPLSettings = null;
			this._RLSelectionsTreeView.CurrentPLModuleManager = null;

			if (this._ImagePreviewForm != null)
			{
				this._ImagePreviewForm.PLManager = null;
			}

			if (moduleInfo == null) { return; }

			this.Text = "Photolog : " + moduleInfo.TTKLayerName;
			if (this._ImagePreviewForm != null)
			{
				this._ImagePreviewForm.PLManager = this.CurrentPhotologModuleManager;
			}
			this._RLSelectionsTreeView.CurrentPLModuleManager = this.CurrentPhotologModuleManager;
			
            this.CurrentPLSettings = this.MasterModuleManager.PluginSettings.SlaveSettings[moduleInfo];
			this.PopulateRoadLayerSelections();
		}

		/// <summary>
		/// Old bindings are cleared first. Adding a second binding for the same control property
		/// would otherwise throw when switching between logs. The preview form's settings are set
		/// to null before rebinding and reassigned at the end, but only while that form is alive.
		/// </summary>
		private void BindCurrentSettings(PhotologSlaveSettings settings)
		{
			this._ImageViewerOSDefaultRadioButton.DataBindings.Clear();
			this._ImageViewerCustomRadioButton.DataBindings.Clear();
			this._ImageViewerFileChooser.DataBindings.Clear();

			this._AutoViewCheckbox.DataBindings.Clear();
			this._LimitViewersCheckBox.DataBindings.Clear();

			if (this._ImagePreviewForm != null && !this._ImagePreviewForm.IsDisposed && !this._ImagePreviewForm.IsDisposing)
			{
				this._ImagePreviewForm.Settings = null;
			}

			if (settings == null) { return; }

			// formattingEnabled is true on these two bindings so that the Format and Parse
			// handlers run and can invert the value for the Custom button.
			var binding = new Binding("Checked", settings, "UseDefaultOSViewer", true, DataSourceUpdateMode.OnPropertyChanged);
			binding.Parse += this.imageViewerRadioButtonBinding_Parse;
			binding.Format += this.imageViewerRadioButtonBinding_Format;
			this._ImageViewerOSDefaultRadioButton.DataBindings.Add(binding);

			binding = new Binding("Checked", settings, "UseDefaultOSViewer", true, DataSourceUpdateMode.OnPropertyChanged);
			binding.Parse += this.imageViewerRadioButtonBinding_Parse;
			binding.Format += this.imageViewerRadioButtonBinding_Format;
			this._ImageViewerCustomRadioButton.DataBindings.Add(binding);

			this._ImageViewerFileChooser.DataBindings.Add("Path", settings, "ImageViewerExecutable", false, DataSourceUpdateMode.OnPropertyChanged);

			this._AutoViewCheckbox.DataBindings.Add("Checked", settings, "SingleSelectionAutoView", false, DataSourceUpdateMode.OnPropertyChanged);
			this._LimitViewersCheckBox.DataBindings.Add("Checked", settings, "LimitToOneViewer", false, DataSourceUpdateMode.OnPropertyChanged);

			if (this._ImagePreviewForm != null && !this._ImagePreviewForm.IsDisposed && !this._ImagePreviewForm.IsDisposing)
			{
				this._ImagePreviewForm.Settings = settings;
			}
		}

        /// <summary>
        /// Gets the selected route layers and stuffs the itemsTree with the associated photolog images
        /// </summary>
        private void PopulateRoadLayerSelections()
        {
            // Without a road layer nothing is cleared, so the tree view keeps its previous
            // entries.
            if (this._RoadLayer == null) { return; } 

			this._PhotologsFromRoadList.Clear();

			// With no logs, the list stays empty and the slideshow is switched off. Either way,
			// the tree view receives the list at the end.
			if (this.PhotologInfo.Count > 0)
            {
                D::Debug.WriteLine("start");

                DataTable tbl = new DataTable();
                foreach (var pm in this._PhotologInfo)
                {
                    // Any "]" in the module name is doubled so the name stays inside the bracketed
                    // identifier. For example, the name a]b gives dbo.[PL_import_a]]b].
                    String tableName = "dbo.[PL_import_" + (pm.Name ?? String.Empty).Replace("]", "]]") + "]";
                    // Joins the referenced points of one module with its import table, the user's
                    // current map selection, the store location, the module row and the default
                    // segment alias. The session ID is passed as a parameter, while the module ID
                    // is written into the text as an integer.
                    String query = @"SELECT dbo.PL_ReferencedPoints.PRNo, "
                                    + "dbo.PL_ReferencedPoints.FWSegID, "
									+ "dbo.PL_ReferencedPoints.PtID, "
                                    + "dbo.PL_ReferencedPoints.RefMiles, "
                                    + "dbo.PL_ReferencedPoints.MP, "
                                    + "dbo.PL_StoreLocation.StoreLocation, "
									+ "dbo.PL_Modules.TTKPhotoFieldName, "
                                    + "dbo.FW_AliasFWSeg.FullName, "
                                    + tableName + ".* "
                                + "FROM dbo.PL_ReferencedPoints "
                                + "INNER JOIN " + tableName + " "
                                + "on dbo.PL_ReferencedPoints.ModuleID = " + pm.ID.ToString() +
                                    " AND " + tableName + ".ID = dbo.PL_ReferencedPoints.ShapeID "
                                + "INNER JOIN RSUser.TTK_RptSeg_FEA "
                                + "on RSUser.TTK_RptSeg_FEA.FWSegID = PL_ReferencedPoints.FWSegID "
                                + "INNER JOIN dbo.MapSelection "
                                + "on dbo.MapSelection.UID = RSUser.TTK_RptSeg_FEA.UID "
                                + "INNER JOIN dbo.PL_StoreLocation "
                                + "on dbo.PL_StoreLocation.PhotologID = " + pm.ID.ToString() + " "
                                + "INNER JOIN dbo.PL_Modules "
                                + "on dbo.PL_Modules.ID = " + pm.ID.ToString() + " "
                                + "INNER JOIN dbo.FW_AliasFWSeg "
                                + "on dbo.FW_AliasFWSeg.FWSegID = PL_ReferencedPoints.FWSegID "
                                + "WHERE dbo.MapSelection.LayerID=17 "
                                + "AND dbo.MapSelection.UserSessionID = @SessionID "
                                + "AND dbo.FW_AliasFWSeg.fDefault = 1";

                    using (var conn = CoreUtils.GlobalUserInfo.ConnectionInfo.CreateConnection())
                    using (var cmd = conn.CreateCommand())
                    {
                        cmd.CommandText = query;
                        var sessionParam = cmd.CreateParameter();
                        sessionParam.ParameterName = "@SessionID";
                        sessionParam.Value = CoreUtils.GlobalUserInfo.SessionID.ToString();
                        cmd.Parameters.Add(sessionParam);

                        conn.Open();
                        tbl = new DataTable();
                        using (var reader = cmd.ExecuteReader())
                        {
                            tbl.Load(reader);
                        }
                        conn.Close();

                    }

                    // SetOrdinal fixes the first twelve columns by position so the row reads below
                    // can use indexes 0 to 11. ModuleID, ID, user_X and user_Y are not in the
                    // explicit select list, so they must come from the import table through the .*
                    // part. If a named column is missing, its indexer returns null and this line
                    // throws.
                    tbl.Columns["ModuleID"].SetOrdinal(0);
                    tbl.Columns["ID"].SetOrdinal(1);
                    tbl.Columns["PRNo"].SetOrdinal(2);
                    tbl.Columns["FWSegID"].SetOrdinal(3);
                    tbl.Columns["PtID"].SetOrdinal(4);
                    tbl.Columns["MP"].SetOrdinal(5);
                    tbl.Columns["RefMiles"].SetOrdinal(6);
                    tbl.Columns["user_X"].SetOrdinal(7);
                    tbl.Columns["user_Y"].SetOrdinal(8);
                    tbl.Columns["StoreLocation"].SetOrdinal(9);
                    tbl.Columns["TTKPhotoFieldName"].SetOrdinal(10);
                    tbl.Columns["FullName"].SetOrdinal(11);

                    
                    Dictionary<String, String> colDictionary = new Dictionary<String, String>();
                    foreach (DataRow row in tbl.Rows)
                    {
                        colDictionary.Clear();
                        //Dictionary of all columns that start after the FullName
                        //column (those are the import columns)
                        for (int col = 12; col < tbl.Columns.Count; col++)
                        {
                            colDictionary.Add(tbl.Columns[col].ColumnName, row[col].ToString());

                        }
                        //get the Photolog column name
                        String photoName = colDictionary[(String)row[10]];

                        // The unboxing casts need exact column types: int, string, decimal and
                        // double. A DBNull in any of these columns throws InvalidCastException.
                        this._PhotologsFromRoadList.Add(new PhotologEntry((int)row[0],(int)row[1], (int)row[2], (int)row[3], (string)row[4], (decimal)row[5],
                            (decimal)row[6], (double)row[7], (double)row[8], (string)row[9], photoName, pm.Name, pm.TTKLayerName, (String)row[11], colDictionary));
                    }
                }
                
                D::Debug.WriteLine("done");
            }
            else
            {

                this._SlideshowCheckbox.Checked = false;
            }
            this._RLSelectionsTreeView.SetPLInfos(this._PhotologsFromRoadList);

        }
		#region UI Support

		/// <summary>
		/// True shows the store editor with OK and Cancel and hides the read-only location display.
		/// False does the reverse.
		/// </summary>
		private void ToggleChangeStoreControls(bool changeStore)
		{
			this._ChangePhotostoreButton.Visible = !changeStore;
			this._PLStoreLocationTextbox.Visible = !changeStore;
			this._PLStoreLabel.Visible = !changeStore;
			
			this._PhotoStoreLocationControl.Visible = changeStore;
			this._PhotostoreCancelButton.Visible = changeStore;
			this._PhotostoreOkButton.Visible = changeStore;
		}

		#endregion

		#region Dispose Boiler-plate

		/// <summary>
		/// IsDisposing is true while the cascade runs, so the handlers that check it skip the
		/// preview form. An exception while releasing the view manager is traced and swallowed so
		/// that the base Dispose still runs.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				this.IsDisposing = true;

				try { this.ViewManager = null; }
				catch (Exception ex) { D.Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of ViewManager: " + ex.ToString(), typeof(PhotologForm).Name); }

				if (this.components != null) { this.components.Dispose(); }
			}

			base.Dispose(disposing);

			this.IsDisposing = false;
		}

		[System.ComponentModel.Browsable(false)]
		public bool IsDisposing { get; protected set; }

		#endregion

		#region Windows Form Designer generated code

		private System.ComponentModel.IContainer components;
		private TableLayoutPanel _NestedRootTableLayoutPanel;
		private TabControl _TabControl;
		private TabPage _RoadSelectionsTabPage;
		private TabPage _OptionsTabPage;
		private TableLayoutPanel _PhotostoreTableLayoutPanel;
		private PhotoStoreLocationControl _PhotoStoreLocationControl;
		private Button _PhotostoreOkButton;
		private Button _ChangePhotostoreButton;
		private Button _PhotostoreCancelButton;
		private Panel _PhotostoreChangePanel;
		private TableLayoutPanel _PhotostoreChangeTableLayoutPanel;
		private ToolTip _ToolTips;
		private TextBox _PLStoreLocationTextbox;
		private Label _PLStoreLabel;
		private TableLayoutPanel _OtherSettingsTableLayoutPanel;
		private CheckBox _LimitViewersCheckBox;
		private Panel _ImageViewerOptionsPanel;
		private TableLayoutPanel _ImageViewerOptionatTableLayoutPanel;
		private RadioButton _ImageViewerOSDefaultRadioButton;
		private RadioButton _ImageViewerCustomRadioButton;
		private Label _ImageViewerLabel;
		private DALRINOR.WinForms.Controls.FileDirectoryChooser _ImageViewerFileChooser;
		private TableLayoutPanel _RoadTabTableLayoutPanel;
		private CheckBox _SlideshowCheckbox;
		private TableLayoutPanel _SlideshowTableLayoutPanel;
		private Label label2;
		private Label label1;
		private NumericUpDown _SlideshowUpDown;
		private System.Windows.Forms.Timer _SlideshowTimer;
		private Panel panel1;
		private TableLayoutPanel tableLayoutPanel1;
		private CheckBox _AutoViewCheckbox;
		private PhotologTreeView _RLSelectionsTreeView;
		private CheckBox _ReverseSlideshowCheckbox;

		/// <summary>
		/// Builds two tabs. The first holds the slideshow controls and the photolog tree. The
		/// second holds the photostore editor and the image viewer options. The method wires the
		/// event handlers used above and sets the slideshow delay to 10 seconds, within a range of
		/// 2 to 3600.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._NestedRootTableLayoutPanel = new TableLayoutPanel();
			this._TabControl = new TabControl();
			this._RoadSelectionsTabPage = new TabPage();
			this._RoadTabTableLayoutPanel = new TableLayoutPanel();
			this._SlideshowCheckbox = new CheckBox();
			this._SlideshowTableLayoutPanel = new TableLayoutPanel();
			this.label2 = new Label();
			this.label1 = new Label();
			this._SlideshowUpDown = new NumericUpDown();
			this._ReverseSlideshowCheckbox = new CheckBox();
			this._OptionsTabPage = new TabPage();
			this._PhotostoreTableLayoutPanel = new TableLayoutPanel();
			this._PhotostoreChangePanel = new Panel();
			this._PhotostoreChangeTableLayoutPanel = new TableLayoutPanel();
			this._PhotostoreCancelButton = new Button();
			this._PhotostoreOkButton = new Button();
			this._ChangePhotostoreButton = new Button();
			this._PLStoreLocationTextbox = new TextBox();
			this._PLStoreLabel = new Label();
			this._OtherSettingsTableLayoutPanel = new TableLayoutPanel();
			this.panel1 = new Panel();
			this.tableLayoutPanel1 = new TableLayoutPanel();
			this._AutoViewCheckbox = new CheckBox();
			this._ImageViewerOptionsPanel = new Panel();
			this._ImageViewerOptionatTableLayoutPanel = new TableLayoutPanel();
			this._ImageViewerOSDefaultRadioButton = new RadioButton();
			this._LimitViewersCheckBox = new CheckBox();
			this._ImageViewerCustomRadioButton = new RadioButton();
			this._ImageViewerLabel = new Label();
			this._ImageViewerFileChooser = new DALRINOR.WinForms.Controls.FileDirectoryChooser();
			this._ToolTips = new ToolTip(this.components);
			this._SlideshowTimer = new System.Windows.Forms.Timer(this.components);
			this._RLSelectionsTreeView = new PhotologTreeView();
			this._PhotoStoreLocationControl = new PhotoStoreLocationControl();
			this._NestedRootTableLayoutPanel.SuspendLayout();
			this._TabControl.SuspendLayout();
			this._RoadSelectionsTabPage.SuspendLayout();
			this._RoadTabTableLayoutPanel.SuspendLayout();
			this._SlideshowTableLayoutPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this._SlideshowUpDown)).BeginInit();
			this._OptionsTabPage.SuspendLayout();
			this._PhotostoreTableLayoutPanel.SuspendLayout();
			this._PhotostoreChangePanel.SuspendLayout();
			this._PhotostoreChangeTableLayoutPanel.SuspendLayout();
			this._OtherSettingsTableLayoutPanel.SuspendLayout();
			this.panel1.SuspendLayout();
			this.tableLayoutPanel1.SuspendLayout();
			this._ImageViewerOptionsPanel.SuspendLayout();
			this._ImageViewerOptionatTableLayoutPanel.SuspendLayout();
			this.SuspendLayout();
			// 
			// _NestedRootTableLayoutPanel
			// 
			this._NestedRootTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._NestedRootTableLayoutPanel.ColumnCount = 1;
			this._NestedRootTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._NestedRootTableLayoutPanel.Controls.Add(this._TabControl, 0, 0);
			this._NestedRootTableLayoutPanel.Dock = DockStyle.Fill;
			this._NestedRootTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._NestedRootTableLayoutPanel.Margin = new Padding(3, 0, 3, 3);
			this._NestedRootTableLayoutPanel.Name = "_NestedRootTableLayoutPanel";
			this._NestedRootTableLayoutPanel.RowCount = 1;
			this._NestedRootTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this._NestedRootTableLayoutPanel.Size = new System.Drawing.Size(394, 888);
			this._NestedRootTableLayoutPanel.TabIndex = 0;
			// 
			// _TabControl
			// 
			this._TabControl.Controls.Add(this._RoadSelectionsTabPage);
			this._TabControl.Controls.Add(this._OptionsTabPage);
			this._TabControl.Dock = DockStyle.Fill;
			this._TabControl.Location = new System.Drawing.Point(3, 0);
			this._TabControl.Margin = new Padding(3, 0, 3, 3);
			this._TabControl.Name = "_TabControl";
			this._TabControl.SelectedIndex = 0;
			this._TabControl.Size = new System.Drawing.Size(388, 885);
			this._TabControl.TabIndex = 2;
			// 
			// _RoadSelectionsTabPage
			// 
			this._RoadSelectionsTabPage.BackColor = System.Drawing.SystemColors.Control;
			this._RoadSelectionsTabPage.Controls.Add(this._RoadTabTableLayoutPanel);
			this._RoadSelectionsTabPage.Location = new System.Drawing.Point(4, 22);
			this._RoadSelectionsTabPage.Name = "_RoadSelectionsTabPage";
			this._RoadSelectionsTabPage.Padding = new Padding(3);
			this._RoadSelectionsTabPage.Size = new System.Drawing.Size(380, 859);
			this._RoadSelectionsTabPage.TabIndex = 1;
			this._RoadSelectionsTabPage.Text = "Road Selections";
			// 
			// _RoadTabTableLayoutPanel
			// 
			this._RoadTabTableLayoutPanel.ColumnCount = 1;
			this._RoadTabTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._RoadTabTableLayoutPanel.Controls.Add(this._SlideshowCheckbox, 0, 0);
			this._RoadTabTableLayoutPanel.Controls.Add(this._SlideshowTableLayoutPanel, 0, 1);
			this._RoadTabTableLayoutPanel.Controls.Add(this._RLSelectionsTreeView, 0, 2);
			this._RoadTabTableLayoutPanel.Dock = DockStyle.Fill;
			this._RoadTabTableLayoutPanel.Location = new System.Drawing.Point(3, 3);
			this._RoadTabTableLayoutPanel.Name = "_RoadTabTableLayoutPanel";
			this._RoadTabTableLayoutPanel.RowCount = 3;
			this._RoadTabTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._RoadTabTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._RoadTabTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 50F));
			this._RoadTabTableLayoutPanel.Size = new System.Drawing.Size(374, 853);
			this._RoadTabTableLayoutPanel.TabIndex = 3;
			// 
			// _SlideshowCheckbox
			// 
			this._SlideshowCheckbox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this._SlideshowCheckbox.AutoSize = true;
			this._SlideshowCheckbox.Location = new System.Drawing.Point(3, 3);
			this._SlideshowCheckbox.Name = "_SlideshowCheckbox";
			this._SlideshowCheckbox.Size = new System.Drawing.Size(368, 17);
			this._SlideshowCheckbox.TabIndex = 0;
			this._SlideshowCheckbox.Text = "Slideshow";
			this._SlideshowCheckbox.UseVisualStyleBackColor = true;
			this._SlideshowCheckbox.CheckedChanged += new EventHandler(this._SlideshowCheckbox_CheckedChanged);
			// 
			// _SlideshowTableLayoutPanel
			// 
			this._SlideshowTableLayoutPanel.AutoSize = true;
			this._SlideshowTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._SlideshowTableLayoutPanel.ColumnCount = 4;
			this._SlideshowTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._SlideshowTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._SlideshowTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._SlideshowTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._SlideshowTableLayoutPanel.Controls.Add(this.label2, 2, 0);
			this._SlideshowTableLayoutPanel.Controls.Add(this.label1, 0, 0);
			this._SlideshowTableLayoutPanel.Controls.Add(this._SlideshowUpDown, 1, 0);
			this._SlideshowTableLayoutPanel.Controls.Add(this._ReverseSlideshowCheckbox, 3, 0);
			this._SlideshowTableLayoutPanel.Location = new System.Drawing.Point(3, 26);
			this._SlideshowTableLayoutPanel.Name = "_SlideshowTableLayoutPanel";
			this._SlideshowTableLayoutPanel.RowCount = 1;
			this._SlideshowTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._SlideshowTableLayoutPanel.Size = new System.Drawing.Size(341, 26);
			this._SlideshowTableLayoutPanel.TabIndex = 3;
			// 
			// label2
			// 
			this.label2.Anchor = AnchorStyles.Right;
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(166, 6);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(49, 13);
			this.label2.TabIndex = 2;
			this.label2.Text = "Seconds";
			// 
			// label1
			// 
			this.label1.Anchor = AnchorStyles.Right;
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(3, 6);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(94, 13);
			this.label1.TabIndex = 0;
			this.label1.Text = "Next Image Every ";
			// 
			// _SlideshowUpDown
			// 
			this._SlideshowUpDown.Anchor = AnchorStyles.None;
			this._SlideshowUpDown.Location = new System.Drawing.Point(103, 3);
			this._SlideshowUpDown.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
			this._SlideshowUpDown.Minimum = new decimal(new int[] { 2, 0, 0, 0 });
			this._SlideshowUpDown.Name = "_SlideshowUpDown";
			this._SlideshowUpDown.Size = new System.Drawing.Size(57, 20);
			this._SlideshowUpDown.TabIndex = 1;
			this._SlideshowUpDown.Value = new decimal(new int[] { 10, 0, 0, 0 });
			this._SlideshowUpDown.ValueChanged += new EventHandler(this._SlideshowUpDown_ValueChanged);
			// 
			// _ReverseSlideshowCheckbox
			// 
			this._ReverseSlideshowCheckbox.AutoSize = true;
			this._ReverseSlideshowCheckbox.Location = new System.Drawing.Point(221, 3);
			this._ReverseSlideshowCheckbox.Name = "_ReverseSlideshowCheckbox";
			this._ReverseSlideshowCheckbox.Size = new System.Drawing.Size(117, 17);
			this._ReverseSlideshowCheckbox.TabIndex = 3;
			this._ReverseSlideshowCheckbox.Text = "Reverse Slideshow";
			this._ReverseSlideshowCheckbox.UseVisualStyleBackColor = true;
			// 
			// _OptionsTabPage
			// 
			this._OptionsTabPage.BackColor = System.Drawing.SystemColors.Control;
			this._OptionsTabPage.Controls.Add(this._PhotostoreTableLayoutPanel);
			this._OptionsTabPage.Location = new System.Drawing.Point(4, 22);
			this._OptionsTabPage.Name = "_OptionsTabPage";
			this._OptionsTabPage.Size = new System.Drawing.Size(380, 859);
			this._OptionsTabPage.TabIndex = 2;
			this._OptionsTabPage.Text = "Options";
			// 
			// _PhotostoreTableLayoutPanel
			// 
			this._PhotostoreTableLayoutPanel.AutoSize = true;
			this._PhotostoreTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreTableLayoutPanel.ColumnCount = 1;
			this._PhotostoreTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._PhotostoreTableLayoutPanel.Controls.Add(this._PhotostoreChangePanel, 0, 0);
			this._PhotostoreTableLayoutPanel.Controls.Add(this._OtherSettingsTableLayoutPanel, 0, 1);
			this._PhotostoreTableLayoutPanel.Dock = DockStyle.Fill;
			this._PhotostoreTableLayoutPanel.Location = new System.Drawing.Point(0, 0);
			this._PhotostoreTableLayoutPanel.Name = "_PhotostoreTableLayoutPanel";
			this._PhotostoreTableLayoutPanel.RowCount = 2;
			this._PhotostoreTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._PhotostoreTableLayoutPanel.Size = new System.Drawing.Size(380, 859);
			this._PhotostoreTableLayoutPanel.TabIndex = 0;
			// 
			// _PhotostoreChangePanel
			// 
			this._PhotostoreChangePanel.AutoSize = true;
			this._PhotostoreChangePanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreChangePanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this._PhotostoreChangePanel.Controls.Add(this._PhotostoreChangeTableLayoutPanel);
			this._PhotostoreChangePanel.Dock = DockStyle.Fill;
			this._PhotostoreChangePanel.Location = new System.Drawing.Point(3, 3);
			this._PhotostoreChangePanel.Name = "_PhotostoreChangePanel";
			this._PhotostoreChangePanel.Padding = new Padding(1);
			this._PhotostoreChangePanel.Size = new System.Drawing.Size(374, 284);
			this._PhotostoreChangePanel.TabIndex = 5;
			// 
			// _PhotostoreChangeTableLayoutPanel
			// 
			this._PhotostoreChangeTableLayoutPanel.AutoSize = true;
			this._PhotostoreChangeTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreChangeTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._PhotostoreChangeTableLayoutPanel.ColumnCount = 2;
			this._PhotostoreChangeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._PhotostoreChangeTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._PhotostoreCancelButton, 0, 4);
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._PhotostoreOkButton, 1, 4);
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._PhotoStoreLocationControl, 0, 3);
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._ChangePhotostoreButton, 0, 2);
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._PLStoreLocationTextbox, 0, 1);
			this._PhotostoreChangeTableLayoutPanel.Controls.Add(this._PLStoreLabel, 0, 0);
			this._PhotostoreChangeTableLayoutPanel.Dock = DockStyle.Fill;
			this._PhotostoreChangeTableLayoutPanel.Location = new System.Drawing.Point(1, 1);
			this._PhotostoreChangeTableLayoutPanel.Name = "_PhotostoreChangeTableLayoutPanel";
			this._PhotostoreChangeTableLayoutPanel.RowCount = 5;
			this._PhotostoreChangeTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreChangeTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreChangeTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreChangeTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreChangeTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._PhotostoreChangeTableLayoutPanel.Size = new System.Drawing.Size(372, 282);
			this._PhotostoreChangeTableLayoutPanel.TabIndex = 0;
			// 
			// _PhotostoreCancelButton
			// 
			this._PhotostoreCancelButton.Anchor = AnchorStyles.Right;
			this._PhotostoreCancelButton.AutoSize = true;
			this._PhotostoreCancelButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreCancelButton.Location = new System.Drawing.Point(237, 250);
			this._PhotostoreCancelButton.Name = "_PhotostoreCancelButton";
			this._PhotostoreCancelButton.Padding = new Padding(3);
			this._PhotostoreCancelButton.Size = new System.Drawing.Size(72, 29);
			this._PhotostoreCancelButton.TabIndex = 4;
			this._PhotostoreCancelButton.Text = "Cancel";
			this._PhotostoreCancelButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._PhotostoreCancelButton.UseVisualStyleBackColor = true;
			this._PhotostoreCancelButton.Visible = false;
			this._PhotostoreCancelButton.Click += new EventHandler(this._PhotostoreCancelButton_Click);
			// 
			// _PhotostoreOkButton
			// 
			this._PhotostoreOkButton.Anchor = AnchorStyles.Right;
			this._PhotostoreOkButton.AutoSize = true;
			this._PhotostoreOkButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreOkButton.Location = new System.Drawing.Point(315, 250);
			this._PhotostoreOkButton.Name = "_PhotostoreOkButton";
			this._PhotostoreOkButton.Padding = new Padding(3);
			this._PhotostoreOkButton.Size = new System.Drawing.Size(54, 29);
			this._PhotostoreOkButton.TabIndex = 2;
			this._PhotostoreOkButton.Text = "OK";
			this._PhotostoreOkButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._PhotostoreOkButton.UseVisualStyleBackColor = true;
			this._PhotostoreOkButton.Visible = false;
			this._PhotostoreOkButton.Click += new EventHandler(this._PhotostoreOkButton_Click);
			// 
			// _ChangePhotostoreButton
			// 
			this._ChangePhotostoreButton.Anchor = AnchorStyles.Right;
			this._ChangePhotostoreButton.AutoSize = true;
			this._ChangePhotostoreButton.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotostoreChangeTableLayoutPanel.SetColumnSpan(this._ChangePhotostoreButton, 2);
			this._ChangePhotostoreButton.Location = new System.Drawing.Point(190, 42);
			this._ChangePhotostoreButton.Name = "_ChangePhotostoreButton";
			this._ChangePhotostoreButton.Padding = new Padding(3);
			this._ChangePhotostoreButton.Size = new System.Drawing.Size(179, 29);
			this._ChangePhotostoreButton.TabIndex = 3;
			this._ChangePhotostoreButton.Text = "Change Photo Store Location";
			this._ChangePhotostoreButton.TextImageRelation = TextImageRelation.ImageBeforeText;
			this._ChangePhotostoreButton.UseVisualStyleBackColor = true;
			this._ChangePhotostoreButton.Click += new EventHandler(this._ChangePhotostoreButton_Click);
			// 
			// _PLStoreLocationTextbox
			// 
			this._PLStoreLocationTextbox.Anchor = AnchorStyles.Left | AnchorStyles.Right;
			this._PhotostoreChangeTableLayoutPanel.SetColumnSpan(this._PLStoreLocationTextbox, 2);
			this._PLStoreLocationTextbox.Location = new System.Drawing.Point(3, 16);
			this._PLStoreLocationTextbox.Name = "_PLStoreLocationTextbox";
			this._PLStoreLocationTextbox.ReadOnly = true;
			this._PLStoreLocationTextbox.Size = new System.Drawing.Size(366, 20);
			this._PLStoreLocationTextbox.TabIndex = 5;
			// 
			// _PLStoreLabel
			// 
			this._PLStoreLabel.AutoSize = true;
			this._PLStoreLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._PLStoreLabel.Location = new System.Drawing.Point(3, 0);
			this._PLStoreLabel.Name = "_PLStoreLabel";
			this._PLStoreLabel.Size = new System.Drawing.Size(113, 13);
			this._PLStoreLabel.TabIndex = 6;
			this._PLStoreLabel.Text = "Local Photo Store:";
			// 
			// _OtherSettingsTableLayoutPanel
			// 
			this._OtherSettingsTableLayoutPanel.ColumnCount = 1;
			this._OtherSettingsTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._OtherSettingsTableLayoutPanel.Controls.Add(this.panel1, 0, 1);
			this._OtherSettingsTableLayoutPanel.Controls.Add(this._ImageViewerOptionsPanel, 0, 0);
			this._OtherSettingsTableLayoutPanel.Dock = DockStyle.Fill;
			this._OtherSettingsTableLayoutPanel.Location = new System.Drawing.Point(3, 293);
			this._OtherSettingsTableLayoutPanel.Name = "_OtherSettingsTableLayoutPanel";
			this._OtherSettingsTableLayoutPanel.RowCount = 3;
			this._OtherSettingsTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._OtherSettingsTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._OtherSettingsTableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this._OtherSettingsTableLayoutPanel.Size = new System.Drawing.Size(374, 563);
			this._OtherSettingsTableLayoutPanel.TabIndex = 6;
			// 
			// panel1
			// 
			this.panel1.AutoSize = true;
			this.panel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.panel1.BackColor = System.Drawing.SystemColors.ControlDark;
			this.panel1.Controls.Add(this.tableLayoutPanel1);
			this.panel1.Dock = DockStyle.Fill;
			this.panel1.Location = new System.Drawing.Point(3, 108);
			this.panel1.Name = "panel1";
			this.panel1.Padding = new Padding(1);
			this.panel1.Size = new System.Drawing.Size(368, 25);
			this.panel1.TabIndex = 5;
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.AutoSize = true;
			this.tableLayoutPanel1.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.tableLayoutPanel1.BackColor = System.Drawing.SystemColors.Control;
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new ColumnStyle());
			this.tableLayoutPanel1.Controls.Add(this._AutoViewCheckbox, 0, 0);
			this.tableLayoutPanel1.Dock = DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(1, 1);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 1;
			this.tableLayoutPanel1.RowStyles.Add(new RowStyle());
			this.tableLayoutPanel1.Size = new System.Drawing.Size(366, 23);
			this.tableLayoutPanel1.TabIndex = 3;
			// 
			// _AutoViewCheckbox
			// 
			this._AutoViewCheckbox.AutoSize = true;
			this._AutoViewCheckbox.Location = new System.Drawing.Point(3, 3);
			this._AutoViewCheckbox.Name = "_AutoViewCheckbox";
			this._AutoViewCheckbox.Size = new System.Drawing.Size(191, 17);
			this._AutoViewCheckbox.TabIndex = 5;
			this._AutoViewCheckbox.Text = "Auto-View Upon Singular Selection";
			this._ToolTips.SetToolTip(this._AutoViewCheckbox, "When checked, and a single Photolog point becomes selected on the map, the related image will automatically open in the external viewer.");
			this._AutoViewCheckbox.UseVisualStyleBackColor = true;
			// 
			// _ImageViewerOptionsPanel
			// 
			this._ImageViewerOptionsPanel.AutoSize = true;
			this._ImageViewerOptionsPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._ImageViewerOptionsPanel.BackColor = System.Drawing.SystemColors.ControlDark;
			this._ImageViewerOptionsPanel.Controls.Add(this._ImageViewerOptionatTableLayoutPanel);
			this._ImageViewerOptionsPanel.Dock = DockStyle.Fill;
			this._ImageViewerOptionsPanel.Location = new System.Drawing.Point(3, 3);
			this._ImageViewerOptionsPanel.Name = "_ImageViewerOptionsPanel";
			this._ImageViewerOptionsPanel.Padding = new Padding(1);
			this._ImageViewerOptionsPanel.Size = new System.Drawing.Size(368, 99);
			this._ImageViewerOptionsPanel.TabIndex = 4;
			// 
			// _ImageViewerOptionatTableLayoutPanel
			// 
			this._ImageViewerOptionatTableLayoutPanel.AutoSize = true;
			this._ImageViewerOptionatTableLayoutPanel.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._ImageViewerOptionatTableLayoutPanel.BackColor = System.Drawing.SystemColors.Control;
			this._ImageViewerOptionatTableLayoutPanel.ColumnCount = 2;
			this._ImageViewerOptionatTableLayoutPanel.ColumnStyles.Add(new ColumnStyle());
			this._ImageViewerOptionatTableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
			this._ImageViewerOptionatTableLayoutPanel.Controls.Add(this._ImageViewerOSDefaultRadioButton, 0, 1);
			this._ImageViewerOptionatTableLayoutPanel.Controls.Add(this._LimitViewersCheckBox, 0, 3);
			this._ImageViewerOptionatTableLayoutPanel.Controls.Add(this._ImageViewerCustomRadioButton, 1, 1);
			this._ImageViewerOptionatTableLayoutPanel.Controls.Add(this._ImageViewerLabel, 0, 0);
			this._ImageViewerOptionatTableLayoutPanel.Controls.Add(this._ImageViewerFileChooser, 0, 2);
			this._ImageViewerOptionatTableLayoutPanel.Dock = DockStyle.Fill;
			this._ImageViewerOptionatTableLayoutPanel.Location = new System.Drawing.Point(1, 1);
			this._ImageViewerOptionatTableLayoutPanel.Name = "_ImageViewerOptionatTableLayoutPanel";
			this._ImageViewerOptionatTableLayoutPanel.RowCount = 4;
			this._ImageViewerOptionatTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._ImageViewerOptionatTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._ImageViewerOptionatTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._ImageViewerOptionatTableLayoutPanel.RowStyles.Add(new RowStyle());
			this._ImageViewerOptionatTableLayoutPanel.Size = new System.Drawing.Size(366, 97);
			this._ImageViewerOptionatTableLayoutPanel.TabIndex = 3;
			// 
			// _ImageViewerOSDefaultRadioButton
			// 
			this._ImageViewerOSDefaultRadioButton.AutoSize = true;
			this._ImageViewerOSDefaultRadioButton.Checked = true;
			this._ImageViewerOSDefaultRadioButton.Location = new System.Drawing.Point(3, 16);
			this._ImageViewerOSDefaultRadioButton.Name = "_ImageViewerOSDefaultRadioButton";
			this._ImageViewerOSDefaultRadioButton.Size = new System.Drawing.Size(77, 17);
			this._ImageViewerOSDefaultRadioButton.TabIndex = 1;
			this._ImageViewerOSDefaultRadioButton.TabStop = true;
			this._ImageViewerOSDefaultRadioButton.Text = "OS Default";
			this._ToolTips.SetToolTip(this._ImageViewerOSDefaultRadioButton, "Use whatever Windows would use as your default image viewer application.");
			this._ImageViewerOSDefaultRadioButton.UseVisualStyleBackColor = true;
			this._ImageViewerOSDefaultRadioButton.CheckedChanged += new EventHandler(this._ImageViewerRadioButton_CheckedChanged);
			// 
			// _LimitViewersCheckBox
			// 
			this._LimitViewersCheckBox.AutoSize = true;
			this._LimitViewersCheckBox.Checked = true;
			this._LimitViewersCheckBox.CheckState = CheckState.Checked;
			this._ImageViewerOptionatTableLayoutPanel.SetColumnSpan(this._LimitViewersCheckBox, 2);
			this._LimitViewersCheckBox.Location = new System.Drawing.Point(3, 77);
			this._LimitViewersCheckBox.Name = "_LimitViewersCheckBox";
			this._LimitViewersCheckBox.Size = new System.Drawing.Size(121, 17);
			this._LimitViewersCheckBox.TabIndex = 0;
			this._LimitViewersCheckBox.Text = "Limit To One Viewer";
			this._ToolTips.SetToolTip(this._LimitViewersCheckBox, "Toggle to limit to one/multiple instance of the imag viewer executable.");
			this._LimitViewersCheckBox.UseVisualStyleBackColor = true;
			// 
			// _ImageViewerCustomRadioButton
			// 
			this._ImageViewerCustomRadioButton.AutoSize = true;
			this._ImageViewerCustomRadioButton.Location = new System.Drawing.Point(86, 16);
			this._ImageViewerCustomRadioButton.Name = "_ImageViewerCustomRadioButton";
			this._ImageViewerCustomRadioButton.Size = new System.Drawing.Size(60, 17);
			this._ImageViewerCustomRadioButton.TabIndex = 2;
			this._ImageViewerCustomRadioButton.Text = "Custom";
			this._ImageViewerCustomRadioButton.UseVisualStyleBackColor = true;
			this._ImageViewerCustomRadioButton.CheckedChanged += new EventHandler(this._ImageViewerRadioButton_CheckedChanged);
			// 
			// _ImageViewerLabel
			// 
			this._ImageViewerLabel.AutoSize = true;
			this._ImageViewerOptionatTableLayoutPanel.SetColumnSpan(this._ImageViewerLabel, 2);
			this._ImageViewerLabel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._ImageViewerLabel.Location = new System.Drawing.Point(3, 0);
			this._ImageViewerLabel.Name = "_ImageViewerLabel";
			this._ImageViewerLabel.Size = new System.Drawing.Size(87, 13);
			this._ImageViewerLabel.TabIndex = 3;
			this._ImageViewerLabel.Text = "Image Viewer:";
			// 
			// _ImageViewerFileChooser
			// 
			this._ImageViewerFileChooser.BrowseCaption = "Choose your image viewer executable:";
			this._ImageViewerFileChooser.BrowseFileFilter = "Executable Files (*.exe)|*.exe";
			this._ImageViewerOptionatTableLayoutPanel.SetColumnSpan(this._ImageViewerFileChooser, 2);
			this._ImageViewerFileChooser.Dock = DockStyle.Fill;
			this._ImageViewerFileChooser.Label = "Viewer:";
			this._ImageViewerFileChooser.Location = new System.Drawing.Point(3, 39);
			this._ImageViewerFileChooser.MinimumSize = new System.Drawing.Size(128, 30);
			this._ImageViewerFileChooser.Name = "_ImageViewerFileChooser";
			this._ImageViewerFileChooser.Size = new System.Drawing.Size(360, 32);
			this._ImageViewerFileChooser.TabIndex = 4;
			this._ImageViewerFileChooser.Visible = false;
			// 
			// _SlideshowTimer
			// 
			this._SlideshowTimer.Tick += new EventHandler(this._SlideshowTimer_Tick);
			// 
			// _RLSelectionsTreeView
			// 
			this._RLSelectionsTreeView.Dock = DockStyle.Fill;
			this._RLSelectionsTreeView.Location = new System.Drawing.Point(3, 58);
			this._RLSelectionsTreeView.Name = "_RLSelectionsTreeView";
			this._RLSelectionsTreeView.Size = new System.Drawing.Size(368, 792);
			this._RLSelectionsTreeView.TabIndex = 4;
			this._RLSelectionsTreeView.SelectedPhotologItemSelected += new PhotologEntryEventHandler(this._PRLSelectionsTreeView_SelectedPhotologItemSelected);
			// 
			// _PhotoStoreLocationControl
			// 
			this._PhotoStoreLocationControl.AutoSize = true;
			this._PhotoStoreLocationControl.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this._PhotoStoreLocationControl.BorderStyle = BorderStyle.FixedSingle;
			this._PhotostoreChangeTableLayoutPanel.SetColumnSpan(this._PhotoStoreLocationControl, 2);
			this._PhotoStoreLocationControl.Dock = DockStyle.Fill;
			this._PhotoStoreLocationControl.Location = new System.Drawing.Point(3, 77);
			this._PhotoStoreLocationControl.Name = "_PhotoStoreLocationControl";
			this._PhotoStoreLocationControl.Size = new System.Drawing.Size(366, 167);
			this._PhotoStoreLocationControl.StoreLocationType = PhotoStoreLocationControl.StoreLocation.File;
			this._PhotoStoreLocationControl.TabIndex = 0;
			this._PhotoStoreLocationControl.TopLabelText = "Photostore:";
			this._PhotoStoreLocationControl.TopLabelVisible = false;
			this._PhotoStoreLocationControl.Visible = false;
			// 
			// PhotologForm
			// 
			this.AutoHidePortion = 0.75;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(394, 888);
			this.Controls.Add(this._NestedRootTableLayoutPanel);
			this.Icon = Properties.Resources.images_icon;
			this.Name = "PhotologForm";
			this.ShowHint = WeifenLuo.WinFormsUI.Docking.DockState.DockRight;
			this.Text = "Photolog";
			this.FormClosing += new FormClosingEventHandler(this.PhotologForm_FormClosing);
			this.Load += new EventHandler(this.PhotologForm_Load);
			this.Shown += new EventHandler(this.PhotologForm_Shown);
			this._NestedRootTableLayoutPanel.ResumeLayout(false);
			this._TabControl.ResumeLayout(false);
			this._RoadSelectionsTabPage.ResumeLayout(false);
			this._RoadTabTableLayoutPanel.ResumeLayout(false);
			this._RoadTabTableLayoutPanel.PerformLayout();
			this._SlideshowTableLayoutPanel.ResumeLayout(false);
			this._SlideshowTableLayoutPanel.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this._SlideshowUpDown)).EndInit();
			this._OptionsTabPage.ResumeLayout(false);
			this._OptionsTabPage.PerformLayout();
			this._PhotostoreTableLayoutPanel.ResumeLayout(false);
			this._PhotostoreTableLayoutPanel.PerformLayout();
			this._PhotostoreChangePanel.ResumeLayout(false);
			this._PhotostoreChangePanel.PerformLayout();
			this._PhotostoreChangeTableLayoutPanel.ResumeLayout(false);
			this._PhotostoreChangeTableLayoutPanel.PerformLayout();
			this._OtherSettingsTableLayoutPanel.ResumeLayout(false);
			this._OtherSettingsTableLayoutPanel.PerformLayout();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.tableLayoutPanel1.ResumeLayout(false);
			this.tableLayoutPanel1.PerformLayout();
			this._ImageViewerOptionsPanel.ResumeLayout(false);
			this._ImageViewerOptionsPanel.PerformLayout();
			this._ImageViewerOptionatTableLayoutPanel.ResumeLayout(false);
			this._ImageViewerOptionatTableLayoutPanel.PerformLayout();
			this.ResumeLayout(false);
		}

		#endregion

	}
}
