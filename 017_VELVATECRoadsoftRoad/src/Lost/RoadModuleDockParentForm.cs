using System;
using System.Data;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Road
{
    /// <summary>Raised with the data set of the segment the user asked to print.</summary>
    public delegate void PrintSegmentRequestedEventHandler(DataSet segmentDataSet);

    /// <summary>
    /// The road module's dock parent (lost; written from its callers): it owns the module's
    /// <see cref="RoadDataManager"/> and hosts the road module form and the segment's child forms
    /// (surface design, curb and gutter, shoulders, user defined fields, traffic counts) in its dock panel.
    /// </summary>
    public class RoadModuleDockParentForm : RSLDCBaseDockableForm, IModuleDockParent
    {
        private readonly ViewManager _ViewManager;
        private readonly RoadModuleManager _RoadModuleManager;
        private readonly RoadModuleSettings _Settings;
        private RoadDataManager _DataManager;
        private RoadModuleForm _RoadModuleForm;
        private SurfaceDesignForm _SurfaceDesignForm;
        private CurbGutterForm _CurbGutterForm;
        private ShoulderForm _ShoulderForm;
        private UserDefinedForm _UserDefinedForm;
        private ADTForm _ADTForm;
        private DockPanel _DockPanel;

        internal RoadModuleDockParentForm(ViewManager viewManager, RoadModuleManager roadModuleManager, RoadModuleSettings settings, ModuleInfo moduleInfo)
        {
            _ViewManager = viewManager;
            _RoadModuleManager = roadModuleManager;
            _Settings = settings;

            // The dock panel is created and themed here, before the child forms that are shown
            // into it on Shown.
            _DockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
            Controls.Add(_DockPanel);
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(_DockPanel);
            Text = "Road Module";
            // Here the read-only permission only marks the title.
            if (CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] == ModulePermissions.ReadOnly)
                Text += " (Read Only)";

            // The data manager is created first because every hosted form takes it. They all share
            // this one instance, and this form disposes it.
            _DataManager = new RoadDataManager(viewManager, roadModuleManager);
            _RoadModuleForm = new RoadModuleForm(this, _DataManager, roadModuleManager);
            // Unsubscribed in Dispose before the form is disposed.
            _RoadModuleForm.PrintSegmentRequested += _RoadModuleForm_PrintSegmentRequested;
            _SurfaceDesignForm = new SurfaceDesignForm(this, _DataManager, viewManager);
            _CurbGutterForm = new CurbGutterForm(this, _DataManager, viewManager);
            _ShoulderForm = new ShoulderForm(this, _DataManager, viewManager);
            _UserDefinedForm = new UserDefinedForm(this, _DataManager, viewManager);
            // Unlike the other forms, ADTForm is not given this parent.
            _ADTForm = new ADTForm(_DataManager, viewManager);

            // The child forms are not docked until Shown, when this form is on screen.
            Shown += RoadModuleDockParentForm_Shown;
            // With a null module info there is no current segment until SetCurrentModuleInfo is
            // called.
            if (moduleInfo != null)
                SetCurrentModuleInfo(moduleInfo);
        }

        /// <summary>Raised to make the hosted forms show the current segment again.</summary>
        public event EventHandler RefreshForms;

        public event PrintSegmentRequestedEventHandler PrintSegmentRequested;

        public RoadDataManager DataManager { get { return _DataManager; } }

        /// <summary>Whether the current segment has changes that are not saved.</summary>
        public bool NeedsSaveIndicator { get { return _RoadModuleForm != null && _RoadModuleForm.NeedsSaveIndicator; } }

        public RoadsoftModuleType Module { get { return RoadsoftModuleType.Road; } }

        /// <summary>Makes the feature of the given module info the current segment (the data manager switches to its PR).</summary>
        public void SetCurrentModuleInfo(ModuleInfo moduleInfo)
        {
            // A null or empty feature ID is ignored, leaving the segment and forms as they were.
            if (moduleInfo == null || moduleInfo.FeatureID == ModuleInfo.EmptyFeatureID)
                return;
            // The data manager is updated before RefreshForms is raised, so handlers read the new
            // segment.
            _DataManager.UpdateCurrentFeature(moduleInfo.FeatureID);
            OnRefreshForms();
        }

        private void OnRefreshForms()
        {
            RefreshForms?.Invoke(this, EventArgs.Empty);
        }

        private void RoadModuleDockParentForm_Shown(object sender, EventArgs e)
        {
            try
            {
                // The forms are docked in this order, and the road module form is activated last
                // so it is in front.
                _RoadModuleForm.Show(_DockPanel, DockState.Document);
                _SurfaceDesignForm.Show(_DockPanel, DockState.Document);
                _CurbGutterForm.Show(_DockPanel, DockState.Document);
                _ShoulderForm.Show(_DockPanel, DockState.Document);
                _UserDefinedForm.Show(_DockPanel, DockState.Document);
                _ADTForm.Show(_DockPanel, DockState.Document);
                _RoadModuleForm.Activate();
            }
            catch (Exception ex)
            {
                // A failure is reported instead of escaping Shown; forms already docked stay.
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void _RoadModuleForm_PrintSegmentRequested(DataSet segmentDataSet)
        {
            PrintSegmentRequested?.Invoke(segmentDataSet);
        }

        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            // Settings are saved on every close, before the base handling.
            _Settings.Save();
            base.OnFormClosed(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_RoadModuleForm != null) _RoadModuleForm.PrintSegmentRequested -= _RoadModuleForm_PrintSegmentRequested;
                _RoadModuleForm?.Dispose();
                _SurfaceDesignForm?.Dispose();
                _CurbGutterForm?.Dispose();
                _ShoulderForm?.Dispose();
                _UserDefinedForm?.Dispose();
                _ADTForm?.Dispose();
                // The data manager is disposed after the forms that use it, then cleared, so
                // DataManager returns null afterwards.
                _DataManager?.Dispose();
                _DataManager = null;
            }
            base.Dispose(disposing);
        }
    }
}
