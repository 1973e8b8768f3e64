#region Using Directives
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Controls;
using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;
#endregion

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Dockable window listing slave modules for checking and selection. It closes itself when its
    /// ViewManager is disposed.
    /// </summary>
    public class SlaveModuleManagementForm : VELVATEC.Roadsoft.Shared.RSLDCBaseDockableForm
    {
        #region Private Fields
        private ViewManager _ViewManager = null;
        private IMasterModuleManager _MasterModuleManager = null;
        #endregion

        #region Components
        private System.ComponentModel.IContainer components;
        private SlaveModuleInfoControl _SlaveModuleInfoControl;
        #endregion

        #region Private Fields
        [NonSerializedAttribute]
        private bool _IsDisposing = false;
        #endregion

        #region Events
        /// <summary>
        /// Handlers are attached to the inner control directly, so they only work after
        /// InitializeComponent has created it.
        /// </summary>
        public event EventHandler CheckedModulesChanged {
            add 
            {
                _SlaveModuleInfoControl.CheckedModulesChanged += value;
            }
            remove
            {
                _SlaveModuleInfoControl.CheckedModulesChanged -= value;
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Left for the designer. At runtime the public constructor supplies the ViewManager and
        /// settings.
        /// </summary>
        protected SlaveModuleManagementForm()
        {
            InitializeComponent();
        }

        public SlaveModuleManagementForm(ViewManager viewManager, SlaveModuleFormSettings settings)
            : this()
        {
            // validate parameters
            if (viewManager == null) { throw new ArgumentNullException("viewManager", "Parameter 'viewManager' can not be null."); }
            // Any failed IsValid check, such as an empty caption, a null icon or a null master
            // module, throws before state is set.
            if (settings == null) { throw new ArgumentNullException("masterModule", "Parameter 'masterModule' can not be null."); }
            if (!settings.IsValid) { throw new InvalidOperationException("Invalid form-settings specified."); }

            // set the member variables/properties
            ViewManager = viewManager;
            Icon = settings.Icon;
            Text = settings.Caption;
            _MasterModuleManager = settings.MasterModule;
        }
        #endregion

        #region Events
        #region Form Events
        private void SlaveModuleManagementForm_Load(object sender, EventArgs e)
        {
            try
            {
                // Repopulates the list, so checked state is rebuilt each time the form loads.
                _SlaveModuleInfoControl.Initialize(_MasterModuleManager);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion

        #region ViewManager
        private void _ViewManager_Disposing(object sender, EventArgs e)
        {
            try
            {
                // Closing when the ViewManager is disposed keeps this window from outliving the
                // manager that showed it.
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
        #endregion
        #endregion

        #region Properties
        /// <summary>
        /// Gets the a collection that houses each of the checked slave modules.
        /// </summary>
        /// <remarks>This property returns a new collection each time its accessed.</remarks>
        public List<ISlaveModuleInfo> CheckedModules { get { return _SlaveModuleInfoControl.CheckedModules; } }

        /// <summary>
        /// Gets the currently selected slave module.
        /// </summary>
        public ISlaveModuleInfo CurrrentSlaveModule { get { return _SlaveModuleInfoControl.CurrentSlaveModule; } }

        /// <summary>
        /// Gets a reference to the <see cref="ViewManager"/> that was used to show this form.
        /// </summary>
        private ViewManager ViewManager
        {
            [DebuggerStepThrough]
            get { return _ViewManager; }
            set
            {
                // The handler is moved from the old manager to the new one, so a replaced manager
                // no longer closes this form.
                if (_ViewManager != value)
                {
                    // unwire event
                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposing -= _ViewManager_Disposing;
                    }

                    // set member
                    _ViewManager = value;

                    // (re)wire event
                    if (_ViewManager != null)
                    {
                        _ViewManager.Disposing += _ViewManager_Disposing;
                    }
                }
            }
        }
        #endregion

        #region Operations
        /// <summary>
        /// Updates the list of available slave modules.
        /// </summary>
        /// <remarks>The check list will be re-populated each of the currently checked modules will be lost.</remarks>
        public void RefreshSlavesList()
        {
            // Re-initializing discards the current check marks.
            _SlaveModuleInfoControl.Initialize(_MasterModuleManager);
        }
        #endregion

        #region Cleanup
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // IsDisposing is set before child cleanup so nested controls can see it during their
            // own disposal.
            if (disposing)
            {
                // signal controls that a dispose operation is taking place
                IsDisposing = true;

                // clean up the view manager
                try
                {
                    // Setting ViewManager to null detaches the Disposing handler, so a later
                    // manager disposal cannot call Close on a disposed form.
                    ViewManager = null;
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") disposing of the View Manager: " + ex.ToString(), typeof(SlaveModuleManagementForm).Name);
                }

                // dispose of any windows forms components
                if (components != null)
                {
                    components.Dispose();
                }
            }

            // perform any base-class cleanup
            base.Dispose(disposing);
            // Reset after base cleanup, so the flag is true only while Dispose is running.
            IsDisposing = false;
        }

        /// <summary>
        /// Gets or sets a flag indicating if this control is in the process of being disposed.
        /// </summary>
        /// <remarks>Many nested user-controls need access to this flag.</remarks>
        /// <value><c>True</c> if the form is being disposed; <c>false</c> otherwise.</value>
        [System.ComponentModel.Browsable(false)]
        public bool IsDisposing
        {
            [DebuggerStepThrough]
            get { return _IsDisposing; }
            [DebuggerStepThrough]
            protected set { _IsDisposing = value; }
        } 
        #endregion

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this._SlaveModuleInfoControl = new VELVATEC.Roadsoft.Core.Controls.SlaveModuleInfoControl();
            this.SuspendLayout();
            // 
            // _SlaveModuleInfoControl
            // 
            this._SlaveModuleInfoControl.AutoSize = true;
            this._SlaveModuleInfoControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this._SlaveModuleInfoControl.Location = new System.Drawing.Point(0, 0);
            this._SlaveModuleInfoControl.Name = "_SlaveModuleInfoControl";
            this._SlaveModuleInfoControl.PropertyGridHeaderVisible = false;
            this._SlaveModuleInfoControl.Size = new System.Drawing.Size(484, 462);
            this._SlaveModuleInfoControl.TabIndex = 0;
            // 
            // SlaveModuleManagementForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 462);
            this.Controls.Add(this._SlaveModuleInfoControl);
            this.Name = "SlaveModuleManagementForm";
            this.Text = "[Your Caption Here]";
            this.Load += new System.EventHandler(this.SlaveModuleManagementForm_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        #region Class SlaveModuleFormSettings
        /// <summary>
        /// Simple container class which encapsulates the information required to show a <see cref="SlaveModuleManagementForm"/>.
        /// </summary>
        public sealed class SlaveModuleFormSettings
        {
            #region Constructors
            /// <summary>
            /// Properties are set after construction, so call IsValid before passing the settings
            /// to the form.
            /// </summary>
            public SlaveModuleFormSettings()
            {
            }
            #endregion

            #region Properties
            public string Caption { get; set; }
            public Icon Icon { get; set; }
            /// <summary>
            /// Gets whether the structure is valid (eg. each member contains the required value).
            /// </summary>
            public bool IsValid { get { return !Caption.IsNullOrEmpty() && Icon != null && MasterModule != null; } }
            public IMasterModuleManager MasterModule { get; set; }
            #endregion
        }
        #endregion
    }
}
