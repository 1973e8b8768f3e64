namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// </summary>
    public interface IGIS_PvlTreeNode {
        /// <summary>
        /// Node caption.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        string fget_Caption(
        );
        /// <summary>
        /// Node caption.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Caption(
           string _value
        );
        /// <summary>
        /// If node is expanded.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        bool fget_Expanded(
        );
        /// <summary>
        /// If node is expanded.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Expanded(
           bool _value
        );
        /// <summary>
        /// Native control.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_NativeControl(
           object _value
        );
        /// <summary>
        /// Parent.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Parent(
        );
        /// <summary>
        /// Child node at index.
        /// </summary>
        /// <param name="_index">
        ///   index
        /// </param>
        /// <returns>
        ///   child node
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Node(
           int _index
        );
        /// <summary>
        /// Custom method used to create a node and call the event.
        /// </summary>
        /// <param name="_node">
        ///   parent node
        /// </param>
        /// <param name="_caption">
        ///   text to be set on node
        /// </param>
        /// <param name="_index">
        ///   the index under which subnode is to be added
        /// </param>
        void doCreateNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node ,
           string _caption ,
           int _index
        );
        /// <summary>
        /// Custom method used to remove node and call the event.
        /// </summary>
        /// <param name="_node">
        ///   node to be deleted
        /// </param>
        void doRemoveNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node
        );
        /// <summary>
        /// Custom method used to delete node and call the event.
        /// </summary>
        /// <param name="_node">
        ///   node to be deleted
        /// </param>
        void doDeleteNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node
        );
        /// <summary>
        /// Custom method used to move node.
        /// </summary>
        /// <param name="_node">
        ///   node to be moved
        /// </param>
        /// <param name="_newParent">
        ///   new parent
        /// </param>
        /// <param name="_index">
        ///   the index under which parent is to be moved
        /// </param>
        void doMoveNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node ,
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _newParent ,
           int _index
        );

    } // ~interface IGIS_PvlTreeNode
} // namespace LorlaRel.RENNORIX.PVL
