/*
 * Shows the crashes on one PR as points in a PointTraveler control inside a dockable panel, and
 * keeps that view in step with the crash data manager and the crash map layer. PopulateMap must
 * run first: it fills the traveler for the PR, loads the PR's crash locations and draws them. When
 * the manager's current crash changes, the pointer moves to the matching point or is cleared.
 * Choosing, selecting or deselecting a traveler point is passed back to the manager or mirrored in
 * the crash layer.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Crash.OM;
using VELVATEC.Roadsoft.Shared;
using LorlaRel.RENNORIX;
using WeifenLuo.WinFormsUI.Docking;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Crash
{
    internal class TravelerForm : RSLDCBaseDockableForm
    {
        // Instance Members
        private CrashDataManager _CrashDataManager;
        private List<CrashLocation> _CrashesOnPR;
        private CrashMapLayer _CrashMapLayer;
        private CrashModuleSettings _Settings;

        // Designer Members
        private System.ComponentModel.IContainer components;
        private TableLayoutPanel _TableLayoutPanel;
        private PointTraveler _PointTraveler;

        public TravelerForm(CrashDataManager crashDataManager, RSMapLayer crashMapLayer, CrashModuleSettings settings)
        {
            InitializeComponent();

            _CrashDataManager = crashDataManager;
            // Callers must pass a CrashMapLayer here; any other layer type leaves this field null,
            // and the selection handlers and PopulateMap then fail on it.
            _CrashMapLayer = crashMapLayer as CrashMapLayer;
            _Settings = settings;

            // Handle events
            _CrashDataManager.CrashSelectionChanged += _CrashDataManager_CrashSelectionChanged;
            _PointTraveler.PointDeselected += _PointTraveler_DeselectPointEvent;
            _PointTraveler.PointSelected += _PointTraveler_SelectPointEvent;
            _PointTraveler.CurrentPointChanged += _PointTraveler_ChangeCurrentPointEvent;
            _PointTraveler.SimpleSelectionChanged += _PointTraveler_SimpleSelectionChanged;
            _PointTraveler.SimpleSelection = settings.SimpleSelection;
        }

        // Event Handlers
        private void _CrashDataManager_CrashSelectionChanged(object sender, EventArgs e)
        {
            if (_CrashDataManager.CurrentCrashData != null)
            {
                // The search covers the layer's whole extent and filters on the ID attribute, so a
                // crash that is not on this PR finds no shape and the pointer is left as it was.
                DRAROVEL_Shape s = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + _CrashDataManager.CurrentCrashData.ID.ToString());
                if (s != null) _PointTraveler.DrawPointer(s, _CrashDataManager.CurrentCrashData.ID);
            }
            else
                _PointTraveler.ClearPointer();

            // The map is redrawn on both paths, so both a moved pointer and a cleared one appear
            // at once.
            _PointTraveler.Map.Update();
        }

        private void _PointTraveler_ChangeCurrentPointEvent(PointEventArgs e)
        {
            Crash.OM.Crash c = new Crash.OM.Crash(e.ID);
            _CrashDataManager.CurrentCrashData = c;
        }

        private void _PointTraveler_SelectPointEvent(PointEventArgs e)
        {
            //make sure to select the point in the crash layer
            Crash.OM.Crash c = new Crash.OM.Crash(e.ID);
            // Traveler points are found by ID, but the crash layer is addressed by the crash's
            // UID.
            _CrashMapLayer.SelectShape(c.UID);
            _CrashMapLayer.Update();
        }

        private void _PointTraveler_SimpleSelectionChanged(object sender, EventArgs e)
        {
            // This flips the stored flag instead of reading the control, so it stays in step only
            // if each event means exactly one toggle.
            _Settings.SimpleSelection = !_Settings.SimpleSelection;
        }

        private void _PointTraveler_DeselectPointEvent(PointEventArgs e)
        {
            //make sure to deselect the point in the crash layer -- does not matter if don't find in layer
            Crash.OM.Crash c = new Crash.OM.Crash(e.ID);
            _CrashMapLayer.DeselectShape(c.UID);
            _CrashMapLayer.Update();
        }

        // Methods
        public void PopulateMap(PRDetails pr)
        {
            // Each call replaces _CrashesOnPR; animal crashes are loaded only when the crash layer
            // currently shows them.
            _PointTraveler.PopulateMap(pr, _CrashMapLayer);
            
            //get all crashes on this PR, regardless of which layer they are shown in
            _CrashesOnPR = CrashLocation.GetCrashLocationsOnPR(pr.PRNo, _CrashMapLayer.AnimalCrashesVisible);

            DrawCrashes();
        }

        public void DeselectShape(int id)
        {
            //make sure to clear the selected point from the point layer
            DRAROVEL_Shape s = _PointTraveler.PointLayer.FindFirst(_PointTraveler.PointLayer.Extent, "ID = " + id.ToString());
            // Only the scratch layer's selection is cleared; an ID with no point on this PR is
            // ignored.
            if (s != null)
                _PointTraveler.PointLayerScratch.DeselectShape(s);
        }

        private void DrawCrashes()
        {
            // Each crash is drawn at its milepoint, keyed by UID and labelled with its ID, and the
            // map is updated once after the loop.
            foreach (CrashLocation crash in _CrashesOnPR)
            {
                _PointTraveler.DrawPoint(crash.UID, crash.ID.ToString(), crash.Milepoint);
            }
            _PointTraveler.Map.Update();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// HideOnClose keeps the form and its event subscriptions alive when the user closes it,
        /// and the panel can float or dock left or right only.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TravelerForm));
            _TableLayoutPanel = new TableLayoutPanel();
            _PointTraveler = new PointTraveler();
            _TableLayoutPanel.SuspendLayout();
            SuspendLayout();
            // 
            // _TableLayoutPanel
            // 
            _TableLayoutPanel.ColumnCount = 1;
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            _TableLayoutPanel.Controls.Add(_PointTraveler, 0, 0);
            _TableLayoutPanel.Dock = DockStyle.Fill;
            _TableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            _TableLayoutPanel.Name = "_TableLayoutPanel";
            _TableLayoutPanel.RowCount = 1;
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            _TableLayoutPanel.RowStyles.Add(new RowStyle(SizeType.Absolute, 568F));
            _TableLayoutPanel.Size = new System.Drawing.Size(284, 568);
            _TableLayoutPanel.TabIndex = 0;
            // 
            // _PointTraveler
            // 
            _PointTraveler.AllowAdd = false;
            _PointTraveler.CurrentPR = null;
            _PointTraveler.Dock = DockStyle.Fill;
            _PointTraveler.Location = new System.Drawing.Point(0, 0);
            _PointTraveler.Margin = new Padding(0);
            _PointTraveler.Name = "_PointTraveler";
            _PointTraveler.RoadLayer = null;
            _PointTraveler.Size = new System.Drawing.Size(284, 568);
            _PointTraveler.TabIndex = 1;
            // 
            // TravelerForm
            // 
            AutoHidePortion = 0.45D;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(284, 568);
            CloseButton = false;
            CloseButtonVisible = false;
            Controls.Add(_TableLayoutPanel);
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight;
            HideOnClose = true;
            Icon = Properties.Resources.Crash_32x32_icon;
            Name = "TravelerForm";
            TabText = "Traveler";
            Text = "Crash Traveler";
            _TableLayoutPanel.ResumeLayout(false);
            ResumeLayout(false);
        }
    }
}
