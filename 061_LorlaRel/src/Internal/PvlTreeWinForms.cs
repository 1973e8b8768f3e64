/*
 * Wraps a Windows Forms TreeView behind IGIS_PvlTree and owns the tree's root node object, which
 * CreateRoot creates on demand and doDestroy frees. Selection is translated both ways.
 * fget_Selected maps the TreeView's SelectedNode back to its tree node through the TreeNode's Tag,
 * and fset_Selected maps a tree node to its native TreeNode. The AfterSelect subscription made in
 * doCreate forwards native selection changes to FOnSelectChange, passing this wrapper as the
 * argument.
 */
using System;
using LorlaRel.RENNORIX;

namespace Internal
{
    using LorlaRel.RENNORIX.PVL;
    internal class PvlTreeWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms, IGIS_PvlTree
    {
        /// <summary>
        /// Called with this wrapper when the selection changes; while null, no notification is
        /// sent.
        /// </summary>
        protected LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent FOnSelectChange;
        /// <summary>
        /// Owned root node, created once by CreateRoot and released in doDestroy.
        /// </summary>
        private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode FRoot;
        /// <summary>
        /// HideSelection is false so the selected node stays highlighted while the TreeView does
        /// not have focus; AfterSelect drives FOnSelectChange.
        /// </summary>
        protected internal override void doCreate(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context)
        {
           oControl = new System.Windows.Forms.TreeView();
           (oControl as System.Windows.Forms.Control).Parent = _context.NativeParent as System.Windows.Forms.Control;
           (oControl as System.Windows.Forms.TreeView).AfterSelect += new System.Windows.Forms.TreeViewEventHandler(doAfterSelect);
           (oControl as System.Windows.Forms.TreeView).HideSelection = false;
        }
        protected internal override void doDestroy()
        {
           // FreeObject takes a ref object, so the field goes through an object local, and the
           // result is cast back into FRoot before the base teardown runs.
           object root = FRoot;
           LorlaRel.RTL.__Global.FreeObject(ref root );
           FRoot = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode)root;
           base.doDestroy();
        }
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Root()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode result = FRoot;
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Root(
        )
        {
            return fget_Root();
        }
        /// <summary>
        /// Relies on doCreateNode having stored the tree node in Tag. Nothing selected, or a
        /// selected TreeNode with a null Tag, yields null, and a Tag of another type makes the cast
        /// throw.
        /// </summary>
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Selected()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode result;
            if ((oControl as System.Windows.Forms.TreeView).SelectedNode != null)
               result = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode)((oControl as System.Windows.Forms.TreeView).SelectedNode.Tag);
            else
               result = null;
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Selected(
        )
        {
            return fget_Selected();
        }
        /// <summary>
        /// Focuses the TreeView first, then selects. A node that maps to a TreeNode notifies
        /// through AfterSelect and doAfterSelect, while clearing to null calls the handler directly
        /// here.
        /// </summary>
        protected internal void fset_Selected(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _value
        )
        {
           (oControl as System.Windows.Forms.TreeView).Focus();
           (oControl as System.Windows.Forms.TreeView).SelectedNode = _value != null ? _value.NativeControl as System.Windows.Forms.TreeNode : null;
           if (_value == null && FOnSelectChange != null)
               FOnSelectChange(this);
        }
        void IGIS_PvlTree.fset_Selected(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode value
        )
        {
            fset_Selected(value);
        }
        protected internal void fset_OnSelectChange(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent _value
        )
        {
           FOnSelectChange = _value;
        }
        void IGIS_PvlTree.fset_OnSelectChange(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent value
        )
        {
            fset_OnSelectChange(value);
        }
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent fget_OnSelectChange()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent result = FOnSelectChange;
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlEvent IGIS_PvlTree.fget_OnSelectChange(
        )
        {
            return fget_OnSelectChange();
        }
        /// <summary>
        /// Only the first call builds the root, from oParent viewed with as, so a parent of another
        /// type is passed as null; the root gets the fixed caption ROOT, and later calls keep the
        /// existing root.
        /// </summary>
        public void CreateRoot()
        {
           if (FRoot == null)
           {
               FRoot = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode((object)oParent as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTree);
               FRoot.Caption = "ROOT";
           }
        }
        /// <summary>
        /// Ignores the event arguments and only reports that the selection moved.
        /// </summary>
        internal void doAfterSelect(
            object sender,
            System.Windows.Forms.TreeViewEventArgs e
        )
        {
            if(  FOnSelectChange != null )
               FOnSelectChange(this);
        }
        public override void SetFocus()
        {
            base.SetFocus();
        }
        /// <summary>
        /// Returns the shared singleton, so all trees report one metaclass object.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
        return Internal.PvlTreeWinForms.MetaClass.Instance;
        }
        public PvlTreeWinForms(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            : base(_context,_parent)
        { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControlWinForms.MetaClass
        {
            public static readonly Internal.PvlTreeWinForms.MetaClass Instance;
            protected internal MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
            static MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }
            Instance = new Internal.PvlTreeWinForms.MetaClass( ); }
            public override Type ActualType( ) { return typeof( Internal.PvlTreeWinForms ); }
            public override object @new(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            { return new Internal.PvlTreeWinForms( _context, _parent); }
        }
    }
}
