using System;
using System.Collections.Generic;
using System.Data;
using System.Threading;
using LorlaRel.RENNORIX;

namespace VELVATEC.Tatuk
{
    public abstract partial class MapLayer
    {
        private string _ScopeFilter = string.Empty;
        private readonly List<ThreadStart> _PendingViewerActions = new List<ThreadStart>();

        /// <summary>
        /// The condition (in the kernel's query syntax) a shape must meet to be part of the layer;
        /// empty for all shapes. It is handed to the kernel layer now and whenever one is set.
        /// </summary>
        public string ScopeFilter
        {
            get { return _ScopeFilter; }
            set
            {
                _ScopeFilter = value ?? string.Empty;
                ApplyScopeFilter();
                OnPropertyChanged("ScopeFilter");
            }
        }

        private void ApplyScopeFilter()
        {
            DRAROVEL_LayerVector layer = VectorLayer;
            if (layer != null) layer.Scope = _ScopeFilter;
        }

        /// <summary>
        /// The kernel vector layer as it stands, without opening it; null when there is none.
        /// </summary>
        public DRAROVEL_LayerVector GetShallowDRAROVELLayer()
        {
            return VectorLayer;
        }

        /// <summary>
        /// The selection info table if it was built already; null otherwise (it is not built here).
        /// </summary>
        protected DataTable GetSelectionInfoDataTable()
        {
            return _SelectionInfoDataTable;
        }

        /// <summary>
        /// Runs the action now when the layer is on a viewer; otherwise once it is added to one.
        /// </summary>
        public void RunOnlyIfOnViewer(ThreadStart action)
        {
            if (action == null) return;
            if (IsOnViewer)
            {
                action();
            }
            else
            {
                lock (_PendingViewerActions) _PendingViewerActions.Add(action);
            }
        }

        private void RunPendingViewerActions()
        {
            ThreadStart[] actions;
            lock (_PendingViewerActions)
            {
                actions = _PendingViewerActions.ToArray();
                _PendingViewerActions.Clear();
            }
            foreach (ThreadStart action in actions) action();
        }

        /// <summary>
        /// Deselects the shape; the viewer is redrawn only when <paramref name="updateViewer"/> is set.
        /// </summary>
        public void DeselectShape(int uid, bool updateViewer)
        {
            DRAROVEL_Shape shape = VectorLayer == null ? null : VectorLayer.GetShape(uid);
            if (shape != null) shape.IsSelected = false;
            if (_SelectedUIDs.Remove(uid)) OnSelectionChanged();
            if (updateViewer) Update();
        }

        /// <summary>
        /// Deselects the shapes, then redraws once.
        /// </summary>
        public void DeselectShapes(IEnumerable<int> uids)
        {
            bool changed = false;
            foreach (int uid in uids)
            {
                DRAROVEL_Shape shape = VectorLayer == null ? null : VectorLayer.GetShape(uid);
                if (shape != null) shape.IsSelected = false;
                changed |= _SelectedUIDs.Remove(uid);
            }
            if (changed) OnSelectionChanged();
            Update();
        }

        /// <summary>
        /// Selects the shape of that UID, clearing the selection first when asked.
        /// </summary>
        public void SelectShape(int uid, bool clearFirst)
        {
            SelectShape(GetShape(uid), clearFirst);
        }

        /// <summary>
        /// Has the viewer redraw the area of the shape; nothing when the layer is not on a viewer.
        /// </summary>
        public void InvalidateShape(int uid)
        {
            if (_Viewer == null || VectorLayer == null) return;
            DRAROVEL_Shape shape = VectorLayer.GetShape(uid);
            if (shape != null) _Viewer.InvalidateExtent(shape.ProjectedExtent);
        }
    }
}
