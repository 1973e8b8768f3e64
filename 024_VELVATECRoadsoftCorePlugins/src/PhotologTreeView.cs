/*
 * Shows photolog entries in a three-level tree of segment, module and entry nodes, and raises
 * SelectedPhotologItemSelected with the entry behind a selected leaf. SetPLInfos rebuilds the
 * whole tree from a sequence of entries. SelectNextNode and SelectPreviousNode move the selection
 * and wrap around at the ends. Every selection change, from the user or from code, passes through
 * _Tree_AfterSelect. The ViewManager setter subscribes to the manager's CurrentViewChanged so that
 * CurrentView follows the manager's current view.
 */
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.Utils;

using System;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls;

namespace VELVATEC.Roadsoft.Core.Plugins
{
    public partial class PhotologTreeView : UserControl
    {
        private ViewManager _ViewManager;
        private View _CurrentView;
        private PhotologModuleManager _CurrentPLModuleManager;
        private PhotologMapLayer _CurrentPLMapLayer;

        public event PhotologEntryEventHandler SelectedPhotologItemSelected;
        /// <summary>
        /// The handler is copied to a local first, so an unsubscribe between the null check and the
        /// call cannot turn the call into a null invocation.
        /// </summary>
        private void OnSelectedPhotologItemSelected(PhotologEntry plInfo)
        {
            PhotologEntryEventHandler eventHandler = SelectedPhotologItemSelected;

            if (eventHandler != null)
            {
                eventHandler(this, plInfo);
            }
        }

        public PhotologTreeView()
        {
            InitializeComponent();
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public PhotologModuleManager CurrentPLModuleManager {
            [DebuggerStepThrough]
            get { return _CurrentPLModuleManager; }
            set
            {
                if (_CurrentPLModuleManager != value)
                {
                    _CurrentPLModuleManager = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        private View CurrentView {
            [DebuggerStepThrough]
            get { return _CurrentView; }
            set
            {
                if (_CurrentView != value)
                {
                    _CurrentView = value;
                }
            }
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public ViewManager ViewManager
        {
            [DebuggerStepThrough]
            get { return _ViewManager; }
            // Detaches from the old manager before attaching to the new one, so a replaced manager
            // no longer updates CurrentView; assigning the same instance does nothing.
            set
            {
                if (_ViewManager != value)
                {
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged -= new EventHandler(_ViewManager_CurrentViewChanged);
                        CurrentView = null;
                    }
                    _ViewManager = value;
                    if (_ViewManager != null)
                    {
                        _ViewManager.CurrentViewChanged += new EventHandler(_ViewManager_CurrentViewChanged);
                        CurrentView = _ViewManager.CurrentView;
                    }
                }
            }
        }

        /// <summary>
        /// Only leaf nodes carry a Tag, so selecting a segment or module node returns early and
        /// raises no event.
        /// </summary>
        private void _Tree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                if (e.Node == null)
                    return;
                else if(e.Node.Tag == null)
                    return;

                // The cast relies on every tagged node holding a PhotologEntry, as SetPLInfos sets
                // it.
                PhotologEntry plInfo = (PhotologEntry)e.Node.Tag;
                OnSelectedPhotologItemSelected(plInfo);
            }
            catch (Exception ex)
            {
                // Exceptions are shown to the user rather than thrown out of the tree's event.
                CommonUtils.DisplayException(ex, this.ParentForm);
            }
        }

        private void _ViewManager_CurrentViewChanged(object sender, EventArgs e)
        {
            try
            {
                CurrentView = _ViewManager.CurrentView;
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this.ParentForm);
            }
        }

        /// <summary>
        /// Moves to the next node at the same depth, crossing into the next module or segment at
        /// the end of a sibling group, and wrapping to the first one after the last.
        /// </summary>
        public void SelectNextNode()
        {
            if ((_Tree.SelectedNode == null) && (_Tree.Nodes.Count > 0))
            {
                _Tree.SelectedNode = _Tree.Nodes[0].Nodes[0];
            }

            TreeNode node = _Tree.SelectedNode;
            if (node == null)
                return;
            // A selected segment node steps down to its first module node.
            if (node.Parent == null)
            {
                _Tree.SelectedNode = node.Nodes[0];
                return;
            }

            TreeNode parent = node.Parent;
            // At the last sibling, move on to the first child of the next node at the parent's level. From the
            // last such node, wrap back to the very first.
            if (node.Index == parent.Nodes.Count - 1)
            {
                TreeNode nextParent = parent.NextNode;
                // For a leaf, the parent is a module and the grandparent a segment: when the
                // module is the last in its segment, the next segment's first module becomes the
                // new parent.
                if (nextParent == null && parent.Parent != null && parent.Parent.NextNode != null)
                    nextParent = parent.Parent.NextNode.Nodes[0];
                //wrap around
                if (nextParent == null)
                {
                    // A top-level parent wraps to the first segment; a deeper parent wraps to the
                    // first segment's first module, so the selection keeps its depth.
                    nextParent = parent.Parent == null ? _Tree.Nodes[0] : _Tree.Nodes[0].Nodes[0];
                }
                _Tree.SelectedNode = nextParent.Nodes[0];
                return;
            }

            _Tree.SelectedNode = parent.Nodes[node.Index + 1];
        }

        /// <summary>
        /// With nothing selected, or at the first node with no earlier group to step into, it jumps
        /// to the last module node of the last segment.
        /// </summary>
        public void SelectPreviousNode()
        {
            if (_Tree.SelectedNode == null)
            {
                if (_Tree.Nodes.Count > 0)
                {
                    TreeNode rootNode = _Tree.Nodes[_Tree.Nodes.Count - 1];
                    TreeNode lastNode = rootNode.Nodes[rootNode.Nodes.Count - 1];
                    _Tree.SelectedNode = lastNode;
                    return;
                }
                return;
            }

            TreeNode node = _Tree.SelectedNode;
            // Segment nodes and first children both take this branch, since neither has a usable
            // previous sibling inside its group.
            if (node.PrevNode == null || node.Parent == null)
            {
                if (node.Parent == null || node.Parent.PrevNode == null)
                {
                    TreeNode rootNode = _Tree.Nodes[_Tree.Nodes.Count - 1];
                    TreeNode lastNode = rootNode.Nodes[rootNode.Nodes.Count - 1];
                    _Tree.SelectedNode = lastNode;
                    return;
                }
                // Steps to the last child of the parent's previous sibling, e.g. from the first
                // leaf of module 2 to the last leaf of module 1.
                TreeNode prevNode = node.Parent.PrevNode.Nodes[node.Parent.PrevNode.Nodes.Count - 1];
                _Tree.SelectedNode = prevNode;
                return;
            }
            _Tree.SelectedNode = node.PrevNode;
        }

        public void SetPLInfos(IEnumerable<PhotologEntry> plInfos)
        {
            _Tree.Nodes.Clear();

            // Empty input leaves the tree cleared and returns without raising the event.
            if (plInfos.Count() <= 0)
                return;

            //order plInfos by prnum, moduleid, segid, mp
            IOrderedEnumerable<PhotologEntry> sortedPLInfos = plInfos.OrderBy(info => info.MP).OrderBy(info => info.ModuleID).OrderBy(info => info.FWSegID).OrderBy(info => info.PRNo);
            // Each OrderBy re-sorts the whole sequence, and OrderBy is stable. The last key, PRNo,
            // therefore leads, and ties keep the earlier order, giving PRNo, then FWSegID, then
            // ModuleID, then MP. The -1 values force a new node for the first entry.
            int currSegID = -1;
            TreeNode parentNode = null;
            TreeNode moduleNode = null;
            int currModID = -1;
            foreach (PhotologEntry info in sortedPLInfos)
            {
                // A new segment node starts each time FWSegID changes. Because the input is
                // sorted, each segment therefore appears as one group.
                if (currSegID != info.FWSegID)
                {
                    currSegID = info.FWSegID;
                    parentNode = new TreeNode("PR# " + info.PRNo.ToString() + ", " + info.RoadName.ToString());
                    _Tree.Nodes.Add(parentNode);
                    // Resetting the module ID makes the first entry of every segment open a new
                    // module node, even if its ModuleID matches the previous segment's last one.
                    currModID = -1;
                }
                if (currModID != info.ModuleID)
                {
                    currModID = info.ModuleID;
                    moduleNode = new TreeNode(info.ModuleName);
                    parentNode.Nodes.Add(moduleNode);
                }
                TreeNode childNode = new TreeNode(info.ToString());
                childNode.Tag = info;
                moduleNode.Nodes.Add(childNode);
            }
            _Tree.ExpandAll();
            if (_Tree.Nodes.Count <= 0)
            {
                //have to do this here becaude _tree_AfterSelect is never called in this circumstance
                OnSelectedPhotologItemSelected(null);
                return;
            }
            // This selects the first module node, which has no Tag, so no entry event follows.
            _Tree.SelectedNode = _Tree.Nodes[0].Nodes[0];
        }

        protected override void OnFontChanged(EventArgs e)
        {
            base.OnFontChanged(e);

            // Passes the new font to the shared helper with this control as the root, so the tree
            // is updated as well.
            Utilities.SetFontForAllControls(this, this.Font);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // Any failure while clearing the manager reference is only traced, so the rest
                    // of disposal still runs.
                    this.CurrentPLModuleManager = null;
                }
                catch (Exception e)
                {
                    Trace.WriteLine($"Swallowed exception ({e.GetType().Name}) trying to set CurrentPLModuleManager to null: {e.ToHumanReadableString()}", nameof(PhotologTreeView));
                }
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }
    }
}
