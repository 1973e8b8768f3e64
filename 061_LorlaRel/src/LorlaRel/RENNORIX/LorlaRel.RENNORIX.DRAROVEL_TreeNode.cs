using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
    /// <summary>
    /// Node of a legend tree.
    /// </summary>
    public class DRAROVEL_TreeNode : DRAROVEL_UncountedInterfacedObject {
        /// <summary>
        /// Reference to Owner
        /// </summary>
        internal DRAROVEL_TreeList FOwner;

        /// <summary>
        /// Reference to the list of selected nodes
        /// </summary>
        internal LorlaRel.RTL.TList<DRAROVEL_TreeNode> FSelectedList;

        /// <summary>
        /// Reference to the parent node
        /// </summary>
        internal DRAROVEL_TreeNode FParent;

        /// <summary>
        /// List of nodes
        /// </summary>
        internal DRAROVEL_TreeList FItems;

        /// <summary>
        /// Selected state
        /// </summary>
        internal bool FSelected;

        /// <summary>
        /// Expanded state
        /// </summary>
        internal bool FExpanded;

        /// <summary>
        /// Text of node to display
        /// </summary>
        internal string FText;

        /// <summary>
        /// itemdata of node
        /// </summary>
        internal DRAROVEL_LegendItemData FData;

        /// <summary>
        /// Get item based on the index number
        /// </summary>
        /// <param name="_idx">
        /// index number;
        /// </param>
        /// <returns>
        /// item found on position _idx, if _idx is below 0 or higher than
        /// Items.Count then null
        /// </returns>
        internal DRAROVEL_TreeNode getItem(int _idx) {
            DRAROVEL_TreeNode result;
            if (FItems != null)
            {
                // No range check here; the child list's indexer returns null for an index out of
                // range, and a node without children returns null without looking at the index.
                result = FItems[_idx];
            }
            else
            {
                result = null;
            }
            return result;
        }

        /// <summary>
        /// Set item based on the index number
        /// </summary>
        /// <param name="_idx">
        /// index number;
        /// </param>
        /// <param name="newValue">
        /// item to set
        /// </param>
        internal void setItem(int _idx, DRAROVEL_TreeNode newValue) {
            if (FItems == null)
                return;

            // The new node's parent, owner and selected list are not updated here, and the node
            // taken out is not freed.
            FItems.Delete(_idx);
            FItems.Insert(_idx, newValue);
        }

        /// <summary>
        /// Get number of children
        /// </summary>
        /// <returns>
        /// Number of child nodes
        /// </returns>
        internal int getCount() {
            int result;
            if (FItems != null)
            {
                result = FItems.Count;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// Get index of a current node
        /// </summary>
        /// <returns>
        /// Index of the node, or -1 if no found
        /// </returns>
        internal int getIndex() {
            // Needs FOwner, which the constructor leaves null; a node built directly and never
            // added to a list has no index to look up.
            int result = FOwner.IndexOf(this);
            return result;
        }

        /// <summary>
        /// Get level of nesting
        /// </summary>
        /// <returns>
        /// Level of nesting of the current node
        /// </returns>
        internal int getLevel() {
            DRAROVEL_TreeNode tmpNode = this;
            DRAROVEL_TreeNode n;
            int result = 0;
            // Nodes at the top of the list have level 0, their children level 1, and so on.
            n = tmpNode.Parent;
            while (n != null) {
                result ++;
                n = n.Parent;
            }


            return result;
        }

        /// <summary>
        /// Get selected state
        /// </summary>
        /// <returns>
        /// True if node is selected; otherwise false
        /// </returns>
        internal bool getSelected() {
            bool result = FSelected;
            return result;
        }

        /// <summary>
        /// Set selected state
        /// </summary>
        /// <param name="newValue">
        /// if true then selected
        /// </param>
        internal void setSelected(bool newValue) {
            // The flag is kept even when no selected list is attached; with a list, this node is
            // added or removed so the list follows the flag.
            bool wasSelected = FSelected;
            FSelected = newValue;

            if (FSelectedList != null)
            {
                if (newValue)
                {
                    if (!wasSelected)
                        FSelectedList.Add(this);
                }
                else
                {
                    FSelectedList.Remove(this);
                }
            }
        }

        
        /// <summary>
        /// Object destructor.
        /// </summary>
        protected internal virtual  void doDestroy() {
            object __temp9;
            __temp9 = (FItems);
            // The node owns its child list and its item data, so both are freed with it.
            LorlaRel.RTL.__Global.FreeObject(ref __temp9);
            FItems = (DRAROVEL_TreeList)(__temp9);

            __temp9 = (FData);
            LorlaRel.RTL.__Global.FreeObject(ref __temp9);
            FData = (DRAROVEL_LegendItemData)(__temp9);

        }

        /// <summary>
        /// Create tree node
        /// </summary>
        public DRAROVEL_TreeNode() {
            global::Internal.cc6.VTki();
            FOwner = null;
            FParent = null;
            FItems = null;
            FSelected = false;
            FExpanded = false;
            FText = "";
            FData = null;
        }

        /// <summary>
        /// To the current node add a child node
        /// </summary>
        public DRAROVEL_TreeNode AddNode() {
            if (FItems == null)
                FItems = new DRAROVEL_TreeList(null);

            DRAROVEL_TreeNode oNode = new DRAROVEL_TreeNode();
            oNode.FParent = this;
            oNode.FOwner = FItems;
            // Every child made here shares the parent's selected list, so selections across the
            // tree go into one list.
            oNode.FSelectedList = FSelectedList;

            FItems.Add(oNode);
            DRAROVEL_TreeNode oHelpNode_ = oNode;
            return oHelpNode_;
        }

        /// <summary>
        /// Insert a child node to a current node
        /// </summary>
        /// <param name="_node">Created node to be insertet</param>
        /// <param name="_pos">Position of an inserted node</param>
        public void AppendNode(DRAROVEL_TreeNode _node, int _pos) {
            if (FItems == null)
                FItems = new DRAROVEL_TreeList(null);

            // FSelectedList is not set here, so an inserted node keeps whatever selected list it
            // already had.
            _node.FParent = this;
            _node.FOwner = FItems;

            // -1, or any position at or past the last child, appends the node at the end.
            if ((_pos != -1) && (_pos < Count))
                FItems.Insert(_pos, _node);
            else
                FItems.Add(_node);
        }

        /// <summary>
        /// Remove a current node if found
        /// </summary>
        /// <param name="_node">DRAROVEL_TreeNode to remove</param>
        public void Remove(DRAROVEL_TreeNode _node){
            // Needs at least one child added before; the removed node keeps its parent, owner and
            // selection state and is not freed.
            FItems.Remove(_node);
        }

        /// <summary>
        /// Get a previous sibling
        /// </summary>
        public DRAROVEL_TreeNode GetPrevSibling() {
            DRAROVEL_TreeNode tmpNode = this;
            DRAROVEL_TreeNode oHelpNode_;
            // Both the first position and a node not found in its owner (Index -1) give no
            // previous sibling.
            if (tmpNode.Index <= 0)
                oHelpNode_ = null;
            else
                oHelpNode_ = FOwner[tmpNode.Index - 1];
            return oHelpNode_;
        }

        /// <summary>
        /// Get a next sibling
        /// </summary>
        public DRAROVEL_TreeNode GetNextSibling() {
            DRAROVEL_TreeNode tmpNode = this;
            DRAROVEL_TreeNode oHelpNode_;
            if (tmpNode.Index == FOwner.Count - 1)
                oHelpNode_ = null;
            else
                oHelpNode_ = FOwner[tmpNode.Index + 1];
            return oHelpNode_;
        }

        /// <summary>
        /// Expand a tree node
        /// </summary>
        /// <param name="_deep">If true then fully expanded</param>
        public void Expand(bool _deep) {
            // Without _deep only this node is expanded; with it, the whole subtree below is
            // expanded too.
            FExpanded = true;
            if (_deep && (FItems != null))
                for (int i = 0; i < FItems.Count; i++)
                    FItems[i].Expand(_deep);
        }

        /// <summary>
        /// Find a selected node
        /// </summary>
        public DRAROVEL_TreeNode FindSelected() {
            DRAROVEL_TreeNode oHelpNode_;
            if (FItems == null)
                oHelpNode_ = null;
            else
                oHelpNode_ = FItems.Selected;
            return oHelpNode_;
        }

        /// <summary>
        /// Parent node
        /// </summary>
        public DRAROVEL_TreeNode Parent {
            get {
                return FParent;
            }
        }

        /// <summary>
        /// Get children node
        /// </summary>
        /// <example>
        ///   var child = parent[5];
        /// </example>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_TreeNode this[int _idx] {
            get {
                DRAROVEL_TreeNode tmpNode = this;
                return tmpNode.getItem(_idx);
            }
            set {
                DRAROVEL_TreeNode tmpNode = this;
                tmpNode.setItem(_idx, value);
            }
        }

        /// <summary>
        /// Get number of children
        /// </summary>
        public int Count {
            get {
                DRAROVEL_TreeNode tmpNode = this;
                return tmpNode.getCount();
            }
        }

        /// <summary>
        /// Index of this node in parent's list
        /// </summary>
        public int Index {
            get {
                DRAROVEL_TreeNode tmpNode = this;
                return tmpNode.getIndex();
            }
        }

        /// <summary>
        /// Level of nesting of the node
        /// </summary>
        public int Level {
            get {
                DRAROVEL_TreeNode tmpNode = this;
                return tmpNode.getLevel();
            }
        }

        /// <summary>
        /// Selected state
        /// </summary>
        public bool Selected {
            get {
                DRAROVEL_TreeNode tmpNode = this;
                return tmpNode.getSelected();
            }
            set {
                DRAROVEL_TreeNode tmpNode = this;
                tmpNode.setSelected(value);
            }
        }

        public bool Expanded {
            get {
                return FExpanded;
            }
            set {
                FExpanded = value;
            }
        }

        public string Text {
            get {
                return FText;
            }
            set {
                FText = value;
            }
        }

        public DRAROVEL_LegendItemData Data {
            get {
                return FData;
            }
            set {
                FData = value;
            }
        }

    }
}
