using System;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;
using WeifenLuo.WinFormsUI.Docking;
using View = VELVATEC.Roadsoft.Core.View;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The docked list of what is selected on the active layer: the rows of the layer's selection info table.
    /// </summary>
    public class SelectionInfoForm : RSLDCBaseDockableForm
    {
        private readonly DataGridView _Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            ReadOnly = true,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells
        };

        private readonly ViewManager _ViewManager;
        private View _View;

        public SelectionInfoForm(ViewManager viewManager)
        {
            _ViewManager = viewManager;
            Text = "Selection Info";
            Name = "SelectionInfoForm";
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            ShowHint = DockState.DockBottom;
            Controls.Add(_Grid);

            _ViewManager.CurrentViewChanged += ViewManager_CurrentViewChanged;
            ViewManager_CurrentViewChanged(this, EventArgs.Empty);
        }

        private void ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            if (_View != null)
                _View.ActiveLayerChanged -= View_ActiveLayerChanged;
            _View = _ViewManager.CurrentView;
            if (_View != null)
                _View.ActiveLayerChanged += View_ActiveLayerChanged;
            ShowActiveLayer();
        }

        private void View_ActiveLayerChanged(object sender, ActiveLayerChangedEventArgs<RSMapLayer> e)
        {
            ShowActiveLayer();
        }

        private void ShowActiveLayer()
        {
            _Grid.DataSource = _View?.ActiveLayer?.SelectionInfoDataTable;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                _ViewManager.CurrentViewChanged -= ViewManager_CurrentViewChanged;
                if (_View != null)
                    _View.ActiveLayerChanged -= View_ActiveLayerChanged;
            }
            base.Dispose(disposing);
        }
    }
}
