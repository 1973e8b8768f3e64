using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX.WinForms;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

namespace VELVATEC.PavementMark.Shared.Linear
{
    /// <summary>
    /// A map of the framework segments (the copy of their layer handed in) beside the module's
    /// panels; the current segment is shown on the marking layer when asked.
    /// </summary>
    public class LinearMarkMapForm : RSLDCBaseDockableForm
    {
        private readonly LinearMarkDataManagerBase _DataManager;
        private readonly MapLayer _MarkLayer;
        private readonly MapLayer _FrameworkSegmentLayer;
        private readonly DRAROVEL_ViewerWnd _Viewer;

        public LinearMarkMapForm(LinearMarkDataManagerBase dataManager, MapLayer markLayer, object frameworkSegmentLayer)
        {
            _DataManager = dataManager;
            _MarkLayer = markLayer;
            _FrameworkSegmentLayer = frameworkSegmentLayer as MapLayer;
            Text = GetType().Name;
            _Viewer = new DRAROVEL_ViewerWnd { Dock = DockStyle.Fill };
            Controls.Add(_Viewer);
            if (_FrameworkSegmentLayer != null)
            {
                _FrameworkSegmentLayer.AddLayerToViewer(_Viewer);
            }
            if (_DataManager != null)
            {
                _DataManager.SegmentSelectionChanged += DataManager_SegmentSelectionChanged;
            }
        }

        /// <summary>Shows the framework segments whole; with <paramref name="highlight"/> the current segment flashes on the marking layer.</summary>
        public void DisplaySegments(bool highlight)
        {
            _Viewer.FullExtent();
            if (highlight && _MarkLayer != null && _DataManager != null && _DataManager.CurrentSegment != null)
            {
                _MarkLayer.FlashShape(_DataManager.CurrentSegment.UID);
            }
        }

        private void DataManager_SegmentSelectionChanged(object sender, EventArgs e)
        {
            DisplaySegments(false);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (_DataManager != null)
                {
                    _DataManager.SegmentSelectionChanged -= DataManager_SegmentSelectionChanged;
                }
                if (_FrameworkSegmentLayer != null)
                {
                    _FrameworkSegmentLayer.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
