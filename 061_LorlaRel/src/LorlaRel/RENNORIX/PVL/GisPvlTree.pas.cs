namespace LorlaRel.RENNORIX.PVL {
    /// <summary>
    /// </summary>
    public interface IGIS_PvlTree : LorlaRel.RENNORIX.PVL.IGIS_PvlControl {
        /// <summary>
        /// Root node of the tree.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Root(
        );
        /// <summary>
        /// Selected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode node.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Selected(
        );
        /// <summary>
        /// Selected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode node.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_Selected(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _value
        );
        /// <summary>
        /// OnSelectChange event.
        /// </summary>
        /// <returns>
        ///   value
        /// </returns>
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnSelectChange(
        );
        /// <summary>
        /// OnSelectChange event.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_OnSelectChange(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
        );

        /// <summary>
        /// Create a root node.
        /// </summary>
        void CreateRoot(
        );

        /// <summary>
        /// True if the user can not edit the node captions.
        /// </summary>
        bool fget_ReadOnly(
        );

        /// <summary>
        /// True if the user can not edit the node captions.
        /// </summary>
        /// <param name="_value">
        ///   new value
        /// </param>
        void fset_ReadOnly(
           bool _value
        );

    } // ~interface IGIS_PvlTree
} // namespace LorlaRel.RENNORIX.PVL
