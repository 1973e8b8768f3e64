using System;
using LorlaRel.RENNORIX.PVL;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	///   Standard tree.
	/// </summary>
	public class DRAROVEL_PvlTree
		: DRAROVEL_PvlControl , IGIS_PvlTree
	{

        /// <summary>
        /// The platform tree must exist before the root is created, because CreateRoot reaches it
        /// through PlatformControl.
        /// </summary>
        protected internal override void doCreate (DRAROVEL_PvlContext _context) {
            oPlatform = _context.oPlatform.CreateObject( this, "Tree" );

            CreateRoot();
        }

        #region IGIS_PvlTree impl

        /// <summary>
        /// This cast fails if the platform did not return an object implementing IGIS_PvlTree for
        /// "Tree".
        /// </summary>
        internal new IGIS_PvlTree PlatformControl {
          get { return (IGIS_PvlTree)oPlatform ; }
        }

        /// <summary>
        ///   Root node of the tree.
        /// </summary>
        protected internal DRAROVEL_PvlTreeNode fget_Root() {
          return PlatformControl.fget_Root();
        }

        DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Root() {
          return fget_Root();
        }

        /// <summary>
        ///   Currently selected node.
        /// </summary>
        protected internal DRAROVEL_PvlTreeNode fget_Selected() {
          return PlatformControl.fget_Selected();
        }

        DRAROVEL_PvlTreeNode IGIS_PvlTree.fget_Selected() {
          return fget_Selected();
        }

        /// <summary>
        ///   Currently selected node.
        /// </summary>
        protected internal void fset_Selected( DRAROVEL_PvlTreeNode _value ) {
          PlatformControl.fset_Selected( _value );
        }

        void IGIS_PvlTree.fset_Selected( DRAROVEL_PvlTreeNode _value ) {
          fset_Selected( _value );
        }

        /// <summary>
        ///   Event triggered when selection changes.
        /// </summary>
        protected internal DRAROVEL_PvlEvent fget_OnSelectChange() {
          return PlatformControl.fget_OnSelectChange();
        }

        DRAROVEL_PvlEvent IGIS_PvlTree.fget_OnSelectChange() {
          return fget_OnSelectChange();
        } 

        /// <summary>
        ///   Event triggered when selection changes.
        /// </summary>
        protected internal void fset_OnSelectChange( DRAROVEL_PvlEvent _value ) {
          PlatformControl.fset_OnSelectChange( _value );
        }

        void IGIS_PvlTree.fset_OnSelectChange( DRAROVEL_PvlEvent _value ) {
          fset_OnSelectChange( _value );
        } 

        /// <summary>
        ///   True if the user can not edit the node captions.
        /// </summary>
        protected internal bool fget_ReadOnly() {
          return PlatformControl.fget_ReadOnly();
        }

        bool IGIS_PvlTree.fget_ReadOnly() {
          return fget_ReadOnly();
        }

        /// <summary>
        ///   True if the user can not edit the node captions.
        /// </summary>
        protected internal void fset_ReadOnly( bool _value ) {
          PlatformControl.fset_ReadOnly( _value );
        }

        void IGIS_PvlTree.fset_ReadOnly( bool _value ) {
          fset_ReadOnly( _value );
        }
        #endregion

        /// <summary>
        /// The platform creates the root node, and this tree is then recorded on it, so nodes
        /// created from the root report this tree as their TreeControl.
        /// </summary>
        public  void CreateRoot (
          ) {
          PlatformControl.CreateRoot(  );

            // Root is read back from the platform after creation, so this line assumes the
            // platform's CreateRoot leaves fget_Root non-null.
            Root.oTreeControl = this ;
        }

        /// <summary>
        ///   Root node of the tree.
        /// </summary>
        public  DRAROVEL_PvlTreeNode Root {
          get { return fget_Root(); }
        }

        /// <summary>
        ///   Currently selected node.
        /// </summary>
        public  DRAROVEL_PvlTreeNode Selected {
          get { return fget_Selected(); }
          set { fset_Selected( value ); }
        }

        /// <summary>
        ///   Event triggered when selection changes.
        /// </summary>
        public  DRAROVEL_PvlEvent OnSelectChange {
          get { return fget_OnSelectChange(); }
          set { fset_OnSelectChange( value ); }
        }

        /// <summary>
        ///   True if the user can not edit the node captions.
        /// </summary>
        public  bool ReadOnly {
          get { return fget_ReadOnly(); }
          set { fset_ReadOnly( value ); }
        }


        #region Constructors

        /// <summary>
        ///  Constructor.
        /// </summary>
        public DRAROVEL_PvlTree(
           DRAROVEL_PvlContext _context
        )
          : base( _context )
        {
        }
        #endregion Constructors
        #region MetaClass
        /// <summary>
        /// Returns the per-class singleton so callers can get the actual type and construct
        /// instances without knowing the concrete class.
        /// </summary>
        public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {return MetaClass.Instance;}
        public class MetaClass : DRAROVEL_PvlControl.MetaClass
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
                return typeof(DRAROVEL_PvlTree);
            }
            /// <summary>
            /// The factory takes a context because the constructor needs one to create the platform
            /// object.
            /// </summary>
            public object @new(DRAROVEL_PvlContext _context){return new DRAROVEL_PvlTree(_context);}
            
        }
        #endregion MetaClass

	}
}
