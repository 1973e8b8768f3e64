using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using LorlaRel.RENNORIX.PVL;

namespace LorlaRel.RENNORIX.PVL
{
    /// <summary>
    ///   Tree node abstract class.
    /// </summary>
    public class DRAROVEL_PvlTreeNode
        : DRAROVEL_PvlBase , IGIS_PvlTreeNode
    {
        protected internal IGIS_PvlBase oPlatform  ;
        protected internal DRAROVEL_PvlTree oTreeControl  ;
        protected internal LorlaRel.RTL.TList<DRAROVEL_PvlTreeNode> lstNodes  ;
        protected internal DRAROVEL_PvlTreeNode oParent;

        /// <summary>
        /// Creates a child of an existing node; the parent must already have a TreeControl, or the
        /// platform object cannot be created.
        /// </summary>
        public DRAROVEL_PvlTreeNode (DRAROVEL_PvlTreeNode _parent) {
            oParent = _parent;
            lstNodes = new LorlaRel.RTL.TList<DRAROVEL_PvlTreeNode>() ;
            // The platform object is created with this node as its owner, unlike the root
            // constructor below.
            oPlatform = _parent.TreeControl.Context.oPlatform.CreateObject( this, "TreeNode" );
            oTreeControl = _parent.TreeControl;
        }

        /// <summary>
        /// Creates the root node: it has no parent, and the platform object is created with the
        /// tree, not the node, as its owner.
        /// </summary>
        public DRAROVEL_PvlTreeNode (DRAROVEL_PvlTree _parent) {
            oParent = null;
            lstNodes = new LorlaRel.RTL.TList<DRAROVEL_PvlTreeNode>() ;
            oPlatform = _parent.oContext.oPlatform.CreateObject( _parent, "TreeNode" );
            oTreeControl = _parent;
        }

        /// <summary>
        /// Children are freed first, then the child list, then the platform object, so no child
        /// outlives the list that holds it.
        /// </summary>
        protected internal override void doDestroy(
        ) {
            Clear() ;
            object obj = lstNodes ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            lstNodes = (LorlaRel.RTL.TList<DRAROVEL_PvlTreeNode>)obj ;

            obj = oPlatform ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            oPlatform = null ;

            base.doDestroy();
        }

        #region IGIS_PvlTreeNode impl

        internal new IGIS_PvlTreeNode PlatformControl {
          get { return (IGIS_PvlTreeNode)oPlatform ; }
        }

        /// <summary>
        ///   Node caption.
        /// </summary>
        protected internal string fget_Caption() {
          return PlatformControl.fget_Caption();
        }

        string IGIS_PvlTreeNode.fget_Caption() {
          return fget_Caption();
        }

        /// <summary>
        ///   Node caption.
        /// </summary>
        protected internal void fset_Caption( string _value ) {
          PlatformControl.fset_Caption( _value );
        }

        void IGIS_PvlTreeNode.fset_Caption( string _value ) {
          fset_Caption( _value );
        }

        /// <summary>
        ///   True if node is expanded.
        /// </summary>
        protected internal bool fget_Expanded() {
          return PlatformControl.fget_Expanded();
        }

        bool IGIS_PvlTreeNode.fget_Expanded() {
          return fget_Expanded();
        }

        /// <summary>
        ///   True if node is expanded.
        /// </summary>
        protected internal void fset_Expanded( bool _value ) {
          PlatformControl.fset_Expanded( _value );
        }

        void IGIS_PvlTreeNode.fset_Expanded( bool _value ) {
          fset_Expanded( _value );
        }

        /// <summary>
        ///   Native control.
        /// </summary>
        protected internal override object fget_NativeControl() {
          return oPlatform.fget_NativeControl();
        }

        /// <summary>
        ///   Native control.
        /// </summary>
        protected internal void fset_NativeControl( object _value ) {
          PlatformControl.fset_NativeControl( _value );
        }

        void IGIS_PvlTreeNode.fset_NativeControl( object _value ) {
          fset_NativeControl( _value );
        }

        /// <summary>
        ///   Parent node. 
        ///   If null, this is the main root of tree.
        ///   To create a new tree root create a new instance of 
        ///   DRAROVEL_PvlTree.
        /// </summary>
        protected internal DRAROVEL_PvlTreeNode fget_Parent() {
            return oParent;
        }

        DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Parent() {
          return fget_Parent();
        }

        /// <summary>
        ///   Number of children nodes.
        /// </summary>
        protected internal int fget_Count() {
            return lstNodes.Count;
        }

        /// <summary>
        ///   Child node at the given index; null if the index is out of range.
        /// </summary>
        protected internal DRAROVEL_PvlTreeNode fget_Node(int _index) {
            // An out-of-range index returns null rather than throwing, so callers must check the
            // result.
            if (_index < 0 || _index >= lstNodes.Count)
                return null;

            return lstNodes[_index];
        }

        DRAROVEL_PvlTreeNode IGIS_PvlTreeNode.fget_Node(int _index) {
          return fget_Node(_index);
        }
        #endregion

        /// <summary>
        /// Frees every child and then empties the list, so the list is left with no references to
        /// freed nodes.
        /// </summary>
        public void Clear() {
            if (lstNodes != null) {
                foreach (var node in lstNodes) {
                    LorlaRel.RTL.__Global.FreeObjectNotNil(node);
                }
            }
            // This line runs even when lstNodes is null, so Clear is only reached with the list
            // still allocated.
            lstNodes.Clear();
        }

        /// <summary>
        ///   Create a new subnode.
        /// </summary>
        /// <param name="_caption">
        ///   Text to be displayed.
        /// </param>
        /// <returns>
        ///   Created node.
        /// </returns>
        public DRAROVEL_PvlTreeNode CreateNode( string _caption
                                          ) {
            // Appends at the end: the index passed is the current child count, for example 3 when
            // there are three children.
            return CreateNode( _caption, Count );
        }

        /// <summary>
        ///   Create a new subnode.
        /// </summary>
        /// <param name="_caption">
        ///   Text to be displayed.
        /// </param>
        /// <param name="_index">
        ///   Node index.
        /// </param>
        /// <returns>
        ///   Created node.
        /// </returns>
        public DRAROVEL_PvlTreeNode CreateNode( string _caption,
                                            int    _index
                                          ) {
            // The node is built against the tree, not against this node; doCreateNode then sets
            // its parent to this node.
            DRAROVEL_PvlTreeNode t = new DRAROVEL_PvlTreeNode(TreeControl);
            doCreateNode(t, _caption, _index) ;
            // The caption is set again after the platform has created the node, so the caption
            // ends up set even if the platform ignores the value it was given.
            t.Caption = _caption;

            return t;
        }

        /// <summary>
        ///   Remove this node only.
        /// </summary>
        public void InternalRemove(
                                  ) {
            // This node is taken from its parent's list, and the platform object that carries out
            // the removal is this node's own.
            doRemoveNode( this );
        }

        /// <summary>
        ///   Delete this node and all descendants nodes.
        /// </summary>
        public void DeleteNode(
                                  ) {
            doDeleteNode( this );
        }

        /// <summary>
        ///   Move node and all descendants to different parent node. 
        ///   Move will be ignored if target parent node is current item 
        ///   parent.
        /// </summary>
        /// <param name="_newParent">
        ///   New node parent.
        /// </param>
        /// <param name="_index">
        ///   Position index for a new node.
        /// </param>
        public void MoveNode( DRAROVEL_PvlTreeNode _newParent ,
                              int    _index
                            ) {
            doMoveNode( this, _newParent, _index );
        }

        /// <summary>
        ///   Move node and all descendants to different parent node. 
        ///   Move will be ignored if target parent node is current item 
        ///   parent.
        /// </summary>
        /// <param name="_newParent">
        ///   New node parent.
        /// </param>
        public virtual void MoveNode( DRAROVEL_PvlTreeNode _newParent
                                    ) {
            // Appends under the new parent, using its child count at the time of the call as the
            // position.
            doMoveNode( this, _newParent, _newParent.Count );
        }

        #region ProtectedInteralMethods

        /// <internal>
        ///   Create a new subnode.
        /// </internal>
        public void doCreateNode( DRAROVEL_PvlTreeNode _node,
                                 string _caption,
                                 int    _index
                                ) {
            // The parent and tree links are set before the platform call, so the platform sees the
            // node already attached.
            _node.oParent = this;
            _node.oTreeControl = oTreeControl;
            // The node is inserted into the local list at _index, or appended when _index is out
            // of range; the platform receives the same index.
            if ( ( _index >= 0 ) && ( _index < lstNodes.Count ) )
                lstNodes.Insert( _index, _node );
            else
                lstNodes.Add( _node );
            
            this.PlatformControl.doCreateNode( _node, _caption, _index );
        }

        /// <internal>
        ///   Remove this node only.
        /// </internal>
        public void doRemoveNode( DRAROVEL_PvlTreeNode _node
                                      ) {
            // Parent must not be null here, so calling this on the root throws.
            if ( Parent.lstNodes.Contains( _node ) )
                Parent.lstNodes.Remove( _node );

            this.PlatformControl.doRemoveNode( _node );
        }

        /// <internal>
        ///   Delete this node and all descendants nodes.
        /// </internal>
        public void doDeleteNode( DRAROVEL_PvlTreeNode _node
                                      ) {
            if ( Parent.lstNodes.Contains( _node ) )
                Parent.lstNodes.Remove( _node );

            this.PlatformControl.doDeleteNode( _node );
        }

        /// <internal>
        ///   Move node and all descendants to different parent node.
        /// </internal>
        public void doMoveNode( DRAROVEL_PvlTreeNode _node ,
                                DRAROVEL_PvlTreeNode _newParent,
                                int    _index
                             ) {

            // This removes this node from its current parent, whatever _node is given.
            InternalRemove() ;
            // The new parent is stored on this node, and the local list of that parent then
            // receives _node at _index, or at the end when _index is out of range.
            oParent = _newParent;
            _node.oTreeControl = oTreeControl;
            if ( ( _index >= 0 ) && ( _index < Parent.lstNodes.Count ) )
                Parent.lstNodes.Insert( _index, _node );
            else
                Parent.lstNodes.Add( _node );
            
            // The platform receives _index as the position.
            this.PlatformControl.doMoveNode( _node, _newParent, _index );
        }
        #endregion

        /// <summary>
        ///   Node caption.
        /// </summary>
        public  string Caption
        {
            get { return fget_Caption(); }
            set { fset_Caption( value ); }
        }

        /// <summary>
        ///   Parent node. 
        ///   If null, this is the main root of tree.
        ///   To create a new tree root create a new instance of 
        ///   DRAROVEL_PvlTree.
        /// </summary>
        public  DRAROVEL_PvlTreeNode Parent
        {
            get { return fget_Parent(); }
        }

        /// <summary>
        ///   True if node is expanded.
        /// </summary>
        public  bool Expanded
        {
            get { return fget_Expanded(); }
            set { fset_Expanded( value ); }
        }

        /// <summary>
        ///   Native control.
        /// </summary>
        public  object NativeControl
        {
            get { return fget_NativeControl(); }
            set { fset_NativeControl( value ); }
        }

        /// <summary>
        ///   Tree control.
        /// </summary>
        public DRAROVEL_PvlTree TreeControl
        {
            get { return oTreeControl; }
        }

        /// <summary>
        ///   Number of children nodes.
        /// </summary>
        public int Count
        {
            get { return fget_Count(); }
        }

        /// <summary>
        ///   Child node at the given index; null if the index is out of range.
        /// </summary>
        [IndexerName("Node")]
        public  DRAROVEL_PvlTreeNode this[ int _index ]
        {
            get { return fget_Node( _index ); }
        }

        /// <summary>
        ///   List of children nodes.
        /// </summary>
        public LorlaRel.RTL.TList<DRAROVEL_PvlTreeNode> Nodes { get { return lstNodes; }}
        #region MetaClass
        /// <summary>
        /// Returns this class's metaclass singleton.
        /// </summary>
        public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public class MetaClass : DRAROVEL_PvlBase.MetaClass
        {

                
            public new static readonly MetaClass Instance;
            protected internal MetaClass() : base()
            {
            }

                    

            static MetaClass()
            {
                Instance = new MetaClass();
            }
                    
            /// <summary>
            ///   Actual type of the class.
            /// </summary>
            /// <returns>
            ///   Actual type.
            /// </returns>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_PvlTreeNode);
            }
            /// <summary>
            /// One factory per constructor: a child of a node, or the root of a tree.
            /// </summary>
            public object @new(DRAROVEL_PvlTreeNode _parent){return new DRAROVEL_PvlTreeNode(_parent);}
            public object @new(DRAROVEL_PvlTree _parent){return new DRAROVEL_PvlTreeNode(_parent);}
            
        }
        #endregion MetaClass

    }
}
