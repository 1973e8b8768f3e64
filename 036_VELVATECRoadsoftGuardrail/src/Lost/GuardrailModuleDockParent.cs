using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// The guardrail module window: its dock panel hosts the module's forms (the guardrail's
    /// inventory, user-defined fields, inspections, maintenance, work orders and custom fields) for
    /// the guardrail selected on the map, and hands the forms' print and edit-location requests on to
    /// the module manager. Written from its callers (the class is lost).
    /// </summary>
    public class GuardrailModuleDockParent : RSLDCBaseDockableForm, IModuleDockParent
    {
        private readonly GuardrailModuleManager _ModuleManager;
        private readonly ViewManager _ViewManager;
        private readonly GuardrailModuleSettings _Settings;
        private readonly DockPanel _DockPanel;
        private ModuleInfo _ModuleInfo;
        private GuardrailDataManager _GuardrailDataManager;
        private RSMapLayer _GuardrailLayer;
        private GuardrailModuleForm _ModuleForm;
        private UserDefinedForm _UserDefinedForm;
        private InspectionForm _InspectionForm;
        private MaintenanceForm _MaintenanceForm;
        private WorkOrderForm _WorkOrderForm;
        private CustomFieldsForm _CustomFieldsForm;

        internal GuardrailModuleDockParent(GuardrailModuleManager moduleManager, ViewManager viewManager, GuardrailModuleSettings settings, ModuleInfo moduleInfo)
        {
            _ModuleManager = moduleManager;
            _ViewManager = viewManager;
            _Settings = settings;
            _ModuleInfo = moduleInfo;

            Text = "Guardrail Module";
            _DockPanel = new DockPanel { Dock = DockStyle.Fill, DocumentStyle = DocumentStyle.DockingWindow };
            Controls.Add(_DockPanel);
            // The theme is set after the panel is added to the form.
            DALRINOR.DockPanelSuite.ThemeUtils.SetDockPanelGlobalTheme(_DockPanel);

            // Any permission other than ReadWrite counts as read-only.
            if (ReadOnly)
                Text = Text + " (Read Only)";

            // The forms are built in Load rather than here, because they need the map layer of the
            // current view.
            Load += Form_Load;
            FormClosed += Form_Closed;
        }

        /// <summary>Raised after a guardrail was saved or its location edited, so the module's forms show it again.</summary>
        public event EventHandler RefreshForms;

        public event PrintGuardrailRequestedEventHandler PrintGuardrailRequested;

        public event PrintWorkOrderRequestedEventHandler PrintWorkOrderRequested;

        internal event EditGuardrailLocationRequestedEventHandler EditGuardrailLocationRequested;

        private bool ReadOnly
        {
            // Read anew on each call from the global user info.
            get { return CoreUtils.GlobalUserInfo[RoadsoftModuleType.Guardrail] != ModulePermissions.ReadWrite; }
        }

        /// <summary>The module's data of the guardrail the window shows.</summary>
        internal GuardrailDataManager DataManager { get { return _GuardrailDataManager; } }

        private void OnRefreshForms()
        {
            RefreshForms?.Invoke(this, EventArgs.Empty);
        }

        private void Form_Load(object sender, EventArgs e)
        {
            try
            {
                // A missing layer throws into the catch below, which shows the error and closes
                // the window.
                _GuardrailLayer = _ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Guardrail];
                if (_GuardrailLayer == null)
                    throw new GuardrailModuleException("Guardrail layer not loaded in current view!");
                // Unsubscribed in Form_Closed.
                _GuardrailLayer.SelectionChanged += _GuardrailLayer_SelectionChanged;

                // A module info with a positive FeatureID wins. Otherwise the last guardrail
                // selected on the map is used, or 0 when none is.
                int featureID = _ModuleInfo != null && _ModuleInfo.FeatureID > 0 ? _ModuleInfo.FeatureID : SelectedFeatureID();
                _GuardrailDataManager = new GuardrailDataManager(new OM.Guardrail(featureID), _ModuleManager);

                // Read once, so every form gets the same permission.
                bool readOnly = ReadOnly;
                _ModuleForm = new GuardrailModuleForm(this, _GuardrailDataManager, _ViewManager);
                // The forms' requests are raised again from this window, so callers subscribe here
                // only. The handlers read the events when raised, so later subscribers still get
                // them.
                _ModuleForm.PrintGuardrailRequested += id => PrintGuardrailRequested?.Invoke(id);
                _ModuleForm.EditGuardrailLocationRequested += (s, args) => EditGuardrailLocationRequested?.Invoke(this, args);
                // A saved guardrail raises RefreshForms.
                _ModuleForm.GuardrailUpdated += args => OnRefreshForms();
                _UserDefinedForm = new UserDefinedForm(this, _GuardrailDataManager, _ViewManager);
                _InspectionForm = new InspectionForm(_GuardrailDataManager, _ViewManager, readOnly);
                _MaintenanceForm = new MaintenanceForm(_GuardrailDataManager, _ViewManager, readOnly);
                _WorkOrderForm = new WorkOrderForm(_GuardrailDataManager, _ViewManager, readOnly);
                _WorkOrderForm.PrintWorkOrderRequested += id => PrintWorkOrderRequested?.Invoke(id);
                _CustomFieldsForm = new CustomFieldsForm(_GuardrailDataManager);

                // The inventory form fills the centre. The rest are auto-hidden on the right and
                // left edges.
                _ModuleForm.Show(_DockPanel, DockState.Document);
                _UserDefinedForm.Show(_DockPanel, DockState.DockRightAutoHide);
                _CustomFieldsForm.Show(_DockPanel, DockState.DockRightAutoHide);
                _InspectionForm.Show(_DockPanel, DockState.DockLeftAutoHide);
                _MaintenanceForm.Show(_DockPanel, DockState.DockLeftAutoHide);
                _WorkOrderForm.Show(_DockPanel, DockState.DockLeftAutoHide);
            }
            catch (Exception ex)
            {
                // Any failure while loading closes the window, so it is not left half built.
                CommonUtils.DisplayException(ex, this);
                Close();
            }
        }

        /// <summary>The ID of the last guardrail selected on the map (0 when none is).</summary>
        private int SelectedFeatureID()
        {
            // LastOrDefault gives 0 when nothing is selected, and 0 is returned without asking the
            // layer.
            int uid = _GuardrailLayer.SelectedUIDs.LastOrDefault();
            return uid == 0 ? 0 : _GuardrailLayer.GetIDForUID(uid);
        }

        private void _GuardrailLayer_SelectionChanged(object sender, EventArgs e)
        {
            try
            {
                int featureID = SelectedFeatureID();
                // Skips a cleared selection, a selection made before Load built the data manager,
                // and reselecting the guardrail already shown.
                if (featureID > 0 && _GuardrailDataManager != null && featureID != _GuardrailDataManager.CurrentFeatureID)
                    _GuardrailDataManager.UpdateCurrentFeature(featureID);
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>Shows the guardrail of the given module info.</summary>
        public void SetCurrentModuleInfo(ModuleInfo info)
        {
            _ModuleInfo = info;
            // Before Load the info is only stored. Form_Load reads it then.
            if (info != null && info.FeatureID > 0 && _GuardrailDataManager != null)
                _GuardrailDataManager.UpdateCurrentFeature(info.FeatureID);
        }

        /// <summary>Reads the current guardrail again after its location was edited and refreshes the forms.</summary>
        public void UpdateGuardrailAfterEditLocation()
        {
            if (_GuardrailDataManager == null || _GuardrailDataManager.CurrentGuardrailData == null)
                return;
            // Reloads by the current guardrail's own ID.
            _GuardrailDataManager.UpdateCurrentFeature(_GuardrailDataManager.CurrentGuardrailData.ID);
            OnRefreshForms();
        }

        private void Form_Closed(object sender, FormClosedEventArgs e)
        {
            // The layer is null when Load failed before finding it.
            if (_GuardrailLayer != null)
                _GuardrailLayer.SelectionChanged -= _GuardrailLayer_SelectionChanged;
            _ViewManager.RequestShowMapForms();
        }

        #region IModuleDockParent Members

        public RoadsoftModuleType Module
        {
            get { return RoadsoftModuleType.Guardrail; }
        }

        #endregion
    }
}
