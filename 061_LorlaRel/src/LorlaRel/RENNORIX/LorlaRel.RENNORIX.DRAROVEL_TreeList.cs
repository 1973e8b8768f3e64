using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
    /// <summary>
    /// List of legend tree nodes.
    /// </summary>
    public class DRAROVEL_TreeList : DRAROVEL_UncountedInterfacedObject {
        /// <summary>
        /// List of nodes
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_TreeNode> Root;

        /// <summary>
        /// List of selected nodes
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_TreeNode> SelectedList;

        /// <summary>
        /// Get item based on the index number
        /// </summary>
        /// <param name="_idx">
        /// index number;
        /// </param>
        /// <returns>
        /// item found on position _idx, if _idx is below 0 or higher than
        /// Root.Count then null
        /// </returns>
        internal DRAROVEL_TreeNode getItem(int _idx) {
            DRAROVEL_TreeNode result;
            // Out-of-range indexes give null instead of an exception; DRAROVEL_TreeNode.getItem relies
            // on this.
            if ((Root.Count == 0) || (_idx < 0) || (_idx >= Root.Count))
                result = null;
            else
                result = Root[_idx];
            return result;
        }

        /// <summary>
        /// Get number of items
        /// </summary>
        /// <returns>
        /// Number of stored items.
        /// </returns>
        internal int getCount() {
            int result = Root.Count;
            return result;
        }

        /// <summary>
        /// Get selected node
        /// </summary>
        /// <returns>
        /// first node on the selected list
        /// </returns>
        internal DRAROVEL_TreeNode getSelected() {
            DRAROVEL_TreeNode result;
            // Needs a selected list; a list made with null, as by DRAROVEL_TreeNode.AddNode, has none
            // to read.
            if (SelectedList.Count == 0) {
                result = null;
            } else {
                result = SelectedList[0];
            }
            return result;
        }

        /// <summary>
        /// Set selected node
        /// </summary>
        /// <param name="newValue">
        /// first node on the selected list
        /// </param>
        internal void setSelected(DRAROVEL_TreeNode newValue) {
            DRAROVEL_TreeList tmpList = this;
            // Single selection: everything is deselected first, then one node is selected; null
            // just clears the selection.
            tmpList.clearSelected();
            if (newValue != null) newValue.Selected = true;
        }

        /// <summary>
        /// Get selected node of ownership number 0 
        /// </summary>
        /// <returns>
        /// last node on the selected list
        /// </returns>
        internal DRAROVEL_TreeNode getSelectedEx() {
            // Same as getChangeSelected: the last entry of the selected list, while getSelected
            // returns the first.
            DRAROVEL_TreeNode result;
            if (SelectedList.Count == 0)
                result = null;
            else
                result = SelectedList[SelectedList.Count - 1];
            return result;
        }

        /// <summary>
        /// Set selected node of ownership number 0 
        /// </summary>
        /// <param name="newValue">
        /// node to be added to the selected list
        /// </param>
        internal void setSelectedEx(DRAROVEL_TreeNode newValue) {
            // Unlike setSelected, nothing is cleared, so this adds the node to the current
            // selection.
            if (newValue != null) newValue.Selected = true;
        }

        /// <summary>
        /// Get last selected node
        /// </summary>
        /// <returns>
        /// last selected node
        /// </returns>
        internal DRAROVEL_TreeNode getChangeSelected() {
            DRAROVEL_TreeNode result;
            if (SelectedList.Count == 0) {
                result = null;
            } else {
                result = SelectedList[SelectedList.Count - 1];
            }
            return result;
        }

        /// <summary>
        /// Toggle selected state of a node
        /// </summary>
        /// <param name="newValue">
        /// node to be toggled
        /// </param>
        internal void setChangeSelected(DRAROVEL_TreeNode newValue) {
            // Toggles the node; through the node's setter it is added to or removed from the
            // selected list.
            if (newValue != null) newValue.Selected = !newValue.Selected;
        }

        /// <summary>
        /// Clear Selected
        /// </summary>
        internal void clearSelected() {
            // Runs backwards because each deselection removes the node from SelectedList; a
            // forward loop would skip the entry that moves into the freed slot.
            for (int i = SelectedList.Count - 1; i >= 0; i--)
                SelectedList[i].Selected = false;
        }

        /// <summary>
        /// Object destructor.
        /// </summary>
        protected internal virtual  void doDestroy() {
            if (Root!=null) {
                // Root nodes are owned and freed before the list; SelectedList is only shared with
                // the nodes and is not freed here.
                foreach (DRAROVEL_TreeNode current in Root) {
                    object __tempVar = current;
                    LorlaRel.RTL.__Global.FreeObject(ref __tempVar);
                }
                object __temp9;
                __temp9 = (Root);
                LorlaRel.RTL.__Global.FreeObject(ref __temp9);
                Root = (LorlaRel.RTL.TList<DRAROVEL_TreeNode>)(__temp9);
            }
        }

        /// <summary>
        /// Create tree list
        /// </summary>
        /// <param name="_slctd">List of selected nodes</param>
        public DRAROVEL_TreeList(LorlaRel.RTL.TList<DRAROVEL_TreeNode> _slctd) {
            global::Internal.cc6.VTki();
            Root = new LorlaRel.RTL.TList<DRAROVEL_TreeNode>();
            // This list is given to every root node created by AddChild; child nodes get it from
            // their parent.
            SelectedList = _slctd;
        }

        /// <summary>
        /// Add node to the list
        /// </summary>
        /// <param name="_node">Node to be stored in the list</param>
        public void Add(DRAROVEL_TreeNode _node) {
            Root.Add(_node);
        }

        /// <summary>
        /// Insert node into the specified index position
        /// </summary>
        /// <param name="_idx">Position to place the new node</param>
        /// <param name="_node">Node to be stored in the list</param>
        public void Insert(int _idx, DRAROVEL_TreeNode _node){
            Root.Insert(_idx, _node);
        }

        /// <summary>
        /// Get index of a particular node
        /// </summary>
        /// <param name="_node">Node to be found on the list</param>
        /// <returns>
        /// Index of the node, or -1 if no found
        /// </returns>
        public int IndexOf(DRAROVEL_TreeNode _node){
            int result = Root.IndexOf(_node);
            return result;
        }

        /// <summary>
        /// Move node from a position to a new position
        /// </summary>
        /// <param name="_src">Position of node to be moved</param>
        /// <param name="_dst">Destination position of node to be moved</param>
        public void Move(int _src, int _dst) {
            DRAROVEL_TreeNode oNode;
            // The target index counts after the removal: moving 0 to 2 in [A, B, C, D] gives [B,
            // C, A, D].
            oNode = Root[_src];
            Root.RemoveAt(_src);
            Root.Insert(_dst, oNode);
        }

        /// <summary>
        /// Remove node from the list
        /// </summary>
        public void Remove(DRAROVEL_TreeNode _node) {
            Root.Remove(_node);
        }

        /// <summary>
        /// Remove node from a specified position
        /// </summary>
        /// <param name="_idx">Position of node to be removed</param>
        public void Delete(int _idx) {
            // The node is only taken out of the list; it is neither freed nor deselected.
            Root.RemoveAt(_idx);
        }

        /// <summary>
        /// Add node to the specified parent
        /// </summary>
        /// <param name="_node">Parent node</param>
        /// <param name="_name">Name of the new node</param>
        /// <returns>
        /// Newly created DRAROVEL_TreeNode node
        /// </returns>
        public DRAROVEL_TreeNode AddChild(DRAROVEL_TreeNode _node, string _name) {
            DRAROVEL_TreeNode oNode;
            // With a parent given, the child is created there and gets the parent's selected list,
            // not this one.
            if (_node != null)
                oNode = _node.AddNode();
            else
            {
                oNode = new DRAROVEL_TreeNode();
                oNode.FParent = null;
                oNode.FOwner = this;
                oNode.FSelectedList = SelectedList;

                Root.Add(oNode);
            }
            oNode.Text = _name;
            return oNode;
        }

        /// <summary>
        /// Insert node into the specified parent
        /// </summary>
        /// <param name="_idx">Position to place the new node</param>
        /// <param name="_node">Node to be stored in the list</param>
        public void InsertChild(int _idx, DRAROVEL_TreeNode _node) {
            // Parent and owner are reset here, but FSelectedList is left as it was on the node.
            Root.Insert(_idx, _node);
            _node.FOwner = this;
            _node.FParent = null;
        }

        /// <summary>
        /// Append node as a child of the root
        /// </summary>
        public void AppendChild(DRAROVEL_TreeNode _node) {
            Root.Add(_node);
            _node.FOwner = this;
            _node.FParent = null;
        }

        /// <summary>
        /// Prepare tree nodes for visual update.
        /// </summary>
        public void BeginUpdate() {
        }

        /// <summary>
        /// Finalize visual update of tree.
        /// </summary>
        public void EndUpdate() {
        }

        /// <summary>
        /// Root node ownership number 0 
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_TreeNode this[int _idx] {
            get {
                DRAROVEL_TreeList tmpList = this;
                return tmpList.getItem(_idx);
            }
        }

        public int Count {
            get {
                DRAROVEL_TreeList tmpList = this;
                return tmpList.getCount();
            }
        }

        /// <summary>
        /// Selected node of ownership number 0 
        /// </summary>
        public DRAROVEL_TreeNode Selected {
            get {
                DRAROVEL_TreeList tmpList = this;
                return tmpList.getSelected();
            }
            set {
                DRAROVEL_TreeList tmpList = this;
                tmpList.setSelected(value);
            }
        }

        /// <summary>
        /// Selected node of ownership number 0 
        /// </summary>
        public DRAROVEL_TreeNode SelectedEx {
            // The setter adds to the selection without clearing it; the getter returns the last
            // entry of the selected list.
            get {
                DRAROVEL_TreeList tmpList = this;
                return tmpList.getSelectedEx();
            }
            set {
                DRAROVEL_TreeList tmpList = this;
                tmpList.setSelectedEx(value);
            }
        }

        /// <summary>
        /// Change selected node state
        /// </summary>
        public DRAROVEL_TreeNode ChangeSelected {
            get {
                DRAROVEL_TreeList tmpList = this;
                return tmpList.getChangeSelected();
            }
            set {
                DRAROVEL_TreeList tmpList = this;
                tmpList.setChangeSelected(value);
            }
        }
    }
}
