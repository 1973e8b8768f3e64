/*
 * Wraps one Windows Forms TreeNode for a tree node object and also carries out structural edits
 * for nodes below it. The native node is absent at construction and is attached later through
 * fset_NativeControl, while the caption is kept in FCaption so it is not lost before then.
 * doCreateNode places a new TreeNode under this wrapper's native node, and doMoveNode places one
 * under the target node's native node. Either falls back to the TreeView's top level when that
 * native node is null. doCreateNode also stores the tree node in the TreeNode's Tag, so the tree
 * can map a native selection back to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LorlaRel.RENNORIX;
namespace Internal
{
    using LorlaRel.RENNORIX.PVL;
    internal class PvlTreeNodeWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms, IGIS_PvlTreeNode
    {
        private bool FFlag;
        private string FCaption;
        public PvlTreeNodeWinForms(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            : base(_context,_parent)
        { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }
        // A node has no native control of its own until one is assigned through
        // fset_NativeControl.
        oControl = null;
        }
        protected internal override void doDestroy()
        {
           base.doDestroy();
        }
        protected internal string fget_Caption()
        {
            string result = FCaption;
            return result;
        }
        string IGIS_PvlTreeNode.fget_Caption(
        )
        {
            return fget_Caption();
        }
        /// <summary>
        /// The caption is always kept in FCaption and copied to the TreeNode text only when a
        /// native node is attached, so a caption set early still reads back through fget_Caption.
        /// </summary>
        protected internal void fset_Caption(
           string _value
        )
        {
           FCaption = _value;
           if ( oControl != null )
               (oControl as System.Windows.Forms.TreeNode).Text = _value;
        }
        void IGIS_PvlTreeNode.fset_Caption(
            string value
        )
        {
            fset_Caption(value);
        }
        /// <summary>
        /// Returns oControl as stored: null before fset_NativeControl, otherwise whatever object
        /// was assigned there.
        /// </summary>
        protected internal override object fget_NativeControl()
        {
            object result = oControl;
            return result;
        }
        protected internal void fset_NativeControl(
           object _value
        )
        {
           oControl = _value;
        }
        void IGIS_PvlTreeNode.fset_NativeControl(
            object value
        )
        {
            fset_NativeControl(value);
        }
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Parent()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode result = default(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode);
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Parent(
        )
        {
            return fget_Parent();
        }
        protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode fget_Node(
            int _index
        )
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode result = default(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode);
            return result;
        }
        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Node(
            int index
        )
        {
            return fget_Node(index);
        }
        /// <summary>
        /// Builds a TreeNode captioned from _node and places it among this node's native children,
        /// or at the TreeView's top level when this wrapper has no native node. With _node.Count at
        /// 3, a _pos of 2 or more appends, and a _pos of 0 or 1 inserts at that index.
        /// </summary>
        public void doCreateNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node,
           string _name,
           int _pos
        )
        {
           System.Windows.Forms.TreeView tn = _node.TreeControl.NativeControl as System.Windows.Forms.TreeView;
           System.Windows.Forms.TreeNode n = new System.Windows.Forms.TreeNode();
           n.Text = _node.Caption;

           if ( _pos >= _node.Count - 1 )
           {
               if ( oControl != null )
                   (oControl as System.Windows.Forms.TreeNode).Nodes.Add( n );
               else
                   tn.Nodes.Add( n );
           }
           else
           {
               if ( oControl != null )
                   (oControl as System.Windows.Forms.TreeNode).Nodes.Insert( _pos, n );
               else
                   tn.Nodes.Insert( _pos, n );
           }
           // The Tag back link is what PvlTreeWinForms.fget_Selected casts to recover the tree
           // node from the native selection.
           _node.NativeControl = n;
           (_node.NativeControl as System.Windows.Forms.TreeNode).Tag = _node;
        }
        /// <summary>
        /// TreeNode.Remove detaches the native node and its subtree from its parent or TreeView;
        /// the tree node object itself is not freed here.
        /// </summary>
        public void doRemoveNode(
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node
        )
        {
           (_node.NativeControl as System.Windows.Forms.TreeNode).Remove();
        }
        public void doDeleteNode(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode node
        )
        {
            doRemoveNode( node );
        }
        /// <summary>
        /// Re-parents node's existing TreeNode under _node's native node, or at the top level when
        /// that is null. It appends when _pos is at or past _node.Count: with Count 2, a _pos of 2
        /// appends and a _pos of 1 inserts before the second child. Windows Forms rejects a
        /// TreeNode that still belongs to a tree, so n must already be detached.
        /// </summary>
        public void doMoveNode(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode node,
           LorlaRel.RENNORIX.PVL.DRAROVEL_PvlTreeNode _node,
           int _pos
        )
        {
            System.Windows.Forms.TreeView tn = node.TreeControl.NativeControl as System.Windows.Forms.TreeView;
            System.Windows.Forms.TreeNode n = node.NativeControl as System.Windows.Forms.TreeNode;

            if ( _pos >= _node.Count )
            {
               if ( _node.NativeControl != null )
                    (_node.NativeControl as System.Windows.Forms.TreeNode).Nodes.Add( n );
                else
                    tn.Nodes.Add( n );
            }
            else
            {
               if ( _node.NativeControl as System.Windows.Forms.TreeNode != null )
                    (_node.NativeControl as System.Windows.Forms.TreeNode).Nodes.Insert( _pos, n );
                else
                    tn.Nodes.Insert( _pos, n );
            }
        }
        /// <summary>
        /// Reads the native node directly, so calling this before a TreeNode is attached throws.
        /// </summary>
        protected internal bool fget_Expanded()
        {
            bool result = (oControl as System.Windows.Forms.TreeNode).IsExpanded;
            return result;
        }
        bool IGIS_PvlTreeNode.fget_Expanded(
        )
        {
            return fget_Expanded();
        }
        /// <summary>
        /// true expands and false collapses the native node; like the getter, this needs an
        /// attached TreeNode.
        /// </summary>
        protected internal void fset_Expanded(
           bool _value
        )
        {
           if ( _value == true )
               (oControl as System.Windows.Forms.TreeNode).Expand();
           else
               (oControl as System.Windows.Forms.TreeNode).Collapse();
        }
        void IGIS_PvlTreeNode.fset_Expanded(
            bool value
        )
        {
            fset_Expanded(value);
        }
        /// <summary>
        /// Returns the shared singleton, so all tree node wrappers report one metaclass object.
        /// </summary>
        public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
        {
        return Internal.PvlTreeNodeWinForms.MetaClass.Instance;
        }
        public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms.MetaClass
        {
            public static readonly Internal.PvlTreeNodeWinForms.MetaClass Instance;
            protected internal MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }}
            static MetaClass() { unchecked { zt_c.HVdx(); avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(); }
            Instance = new Internal.PvlTreeNodeWinForms.MetaClass( ); }
            public override Type ActualType( ) { return typeof( Internal.PvlTreeNodeWinForms ); }
            public override object @new(
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,
            LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent
            )
            { return new Internal.PvlTreeNodeWinForms( _context, _parent); }
        }
    }
}
