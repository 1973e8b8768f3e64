/*
 * Runs the URCI sample module: its settings, its filter builder, and at most one dock parent form
 * at a time. Show loads the layer if needed. It creates the form only when the active layer has a
 * selection; otherwise it passes new module info to the existing form and reshows it. The form's
 * FormClosed handler clears the reference, so the next Show builds a new form. Close closes and
 * disposes the form itself.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Forms;

using DALRINOR.Common;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using SmartPropertyGrid2010;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

using VELVATEC.Roadsoft.Road.OM;

namespace VELVATEC.Roadsoft.Road
{
	public class URCISampleModuleManager : ModuleManagerBase
	{
		#region --- Variables ---
        URCISampleDockParentForm _URCISampleDockParent;
        private URCISampleModuleSettings _Settings;
		#endregion --- Variables ---


		#region --- Methods ---
		public override DALRINOR.Roadsoft.Shared.PCL.ILookupManager Lookups
		{
			// This module supplies no lookup manager.
			get { return null; }
		}

		public override RoadsoftModuleType ImplementsModule()
		{
			return RoadsoftModuleType.URCISample;
		}

		public override String Name
		{
			get
			{
				return "URCI Sample Module";
			}
		}

		public override IModuleSettings Settings
		{
			get
			{
                return _Settings;
			}
		}

		public override void Close()
		{
			//Our Activate method isn't cool with a refernece to a disposed form
			if ( _URCISampleDockParent != null )
			{
				// The form is held in a local because Close raises FormClosed, whose handler sets
				// the field to null before Dispose is reached.
				URCISampleDockParentForm form = _URCISampleDockParent;
				form.Close();
				form.Dispose();
			}
			// Clears the field in case the FormClosed handler did not run.
			_URCISampleDockParent = null;
		}

		public override void Initialize(ViewManager viewManager)
		{
			base.Initialize(viewManager);
			// Replaces the data access layer shared by the Road OM each time the module
			// initializes.
			VELVATEC.Roadsoft.Road.OM.DAL.OMDAL = new RoadSQLServerDataAccessLayer(false);
		}

		protected override void InitializeSettings()
		{
			//Try and retreive our settings from the DATABASE
			object settings = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.URCISample, typeof(URCISampleModuleSettings));

			// Defaults are used when the database returns nothing; a saved object of another type
			// would fail the cast below.
			if ( settings == null )
			{
				Trace.WriteLine("Initializing settings to their default state.", typeof(URCISampleModuleManager).Name);
				_Settings = new URCISampleModuleSettings();
			}
			else
			{
				Trace.WriteLine("Initializing settings to their saved state.", typeof(URCISampleModuleManager).Name);
				_Settings = (URCISampleModuleSettings)settings;
			}

			// Both the default and the saved settings are bound to this module here.
			_Settings.Initialize(this, RoadsoftModuleType.URCISample);
		}

		protected override void InstantiateFilterBuilder()
		{
			FilterBuilder = new URCISampleFilterBuilder();
		}

		public override bool IsModuleOpen()
		{
			return _URCISampleDockParent != null;
		}

		public override void SetCurrentModuleInfo(ModuleInfo info)
		{
		}

        private void urciMenu_Click(object sender, EventArgs e)
        {
        }

        private List<int> _ComWindowHandles = new List<int>();

		/// <summary>
		/// Shows the Module
		/// </summary>
		public override void Show()
		{
			Show(null);
		}

		public override void Show(object args)
		{
			// Loads the module layer before the selection is checked.
			if ( ModuleLayer == null )
				SneakyLoadLayer();

			ModuleInfo curModInfo = null;

			// Only an object of exactly type ModuleInfo is used; any other argument is ignored.
			if ( args != null && args.GetType() == typeof(ModuleInfo) )
				curModInfo = (ModuleInfo)args;

			if ( _URCISampleDockParent == null )
			{
				//Tell the user if there's nothing selected
                if ( ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty )
				{
					MessageBox.Show(HostingForm, "Please select a URCI Sample to view in the module.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}

				_URCISampleDockParent = new URCISampleDockParentForm(ViewManager, _Settings, curModInfo);
				_URCISampleDockParent.FormClosed += new FormClosedEventHandler(_URCISampleDockParent_FormClosed);
				// When the form loads, the saved form state is applied to it.
				_URCISampleDockParent.Load += new EventHandler(_URCISampleDockParent_Load);
				ShowForm(_URCISampleDockParent);
			}
			else
			{
				//The form exists, so update the current module info and show it
				if ( curModInfo != null && curModInfo != ModuleInfo.Empty )
				{
					_URCISampleDockParent.SetCurrentModuleInfo(curModInfo);
				}
				_URCISampleDockParent.Show();
			}
		}
		#endregion Methods


        #region Events
        private void _URCISampleDockParent_FormClosed(object sender, FormClosedEventArgs e)
        {
            try
            {
                // Unhooks the handler and drops the reference, so IsModuleOpen reports false and
                // the next Show creates a new form.
                _URCISampleDockParent.FormClosed -= new FormClosedEventHandler(_URCISampleDockParent_FormClosed);
                _URCISampleDockParent = null;
            }
            catch ( Exception eX )
            {
                CommonUtils.DisplayException(eX, HostingForm);
            }
        }

        private void _URCISampleDockParent_Load(object sender, EventArgs e)
        {
            try
            {
                _Settings.ModuleFormState.Apply();
            }
            catch ( Exception eX )
            {
                CommonUtils.DisplayException(eX, HostingForm);
                // If the saved state cannot be applied, the error is shown and the module closes
                // and disposes the form.
                Close();
            }
        }
        #endregion Events
	}
}
