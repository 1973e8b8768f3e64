using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	/// <summary>
	/// Platform-neutral tree node whose state is held by the platform implementation through the
	/// abstract getters and setters.
	/// </summary>
	public abstract class DRAROVEL_PvlTreeViewNode
	{
		/// <summary>
		/// oControl and oContext are set by the platform implementation.
		/// </summary>
		protected internal object oControl;
		protected internal DRAROVEL_PvlContext oContext;

		protected internal abstract string    fget_Caption () ;
		protected internal abstract void      fset_Caption ( string _value ) ;
		protected internal abstract bool      fget_Expanded () ;
		protected internal abstract void      fset_Expanded ( bool _value ) ;
		/// <summary>
		/// The native node is the platform item this node wraps, so it must be of the type that
		/// implementation expects.
		/// </summary>
		protected internal abstract object	  fget_NativeNode () ;
		protected internal abstract void	  fset_NativeNode ( object _value ) ;
		/// <summary>
		/// The parent has no setter; it changes only through the tree's AddNode and MoveNode.
		/// </summary>
		protected internal abstract DRAROVEL_PvlTreeViewNode  fget_Parent () ;
		protected internal abstract LorlaRel.RTL.TList<DRAROVEL_PvlTreeViewNode> fget_Children () ;

		/// <summary>
		/// TTreeViewItem text.
		/// </summary>
		public string Caption {
			get { return fget_Caption () ; }
			set { fset_Caption ( value ) ; }
		}

		/// <summary>
		/// Parent node.
		/// </summary>
		public DRAROVEL_PvlTreeViewNode Parent {
			get { return fget_Parent(); }
		}

		/// <summary>
		/// Return status of node expansion.
		/// </summary>
		public bool Expanded {
			get { return fget_Expanded() ; }
			set { fset_Expanded( value ); }
		}

		/// <summary>
		/// Children nodes list
		/// </summary>
		public LorlaRel.RTL.TList<DRAROVEL_PvlTreeViewNode> Children
		{
			get { return fget_Children() ; }
		}

		/// <summary>
		/// Access the component at a native level.
		/// </summary>
		public object NativeNode {
			get { return fget_NativeNode (); }
			set { fset_NativeNode ( value ) ; }
		}

		protected internal DRAROVEL_PvlTreeViewNode(): base()
		{
		}
	}


	/// <summary>
	/// Platform-neutral tree view; concrete platforms implement node storage, selection and node
	/// operations.
	/// </summary>
	public abstract class DRAROVEL_PvlTreeView : DRAROVEL_PvlControl
	{
		protected internal DRAROVEL_PvlEvent FOnClick;

		protected internal abstract LorlaRel.RTL.TList<DRAROVEL_PvlTreeViewNode> fget_Nodes();
		protected internal abstract DRAROVEL_PvlTreeViewNode fget_Selected ();
		protected internal abstract void fset_Selected ( DRAROVEL_PvlTreeViewNode _value ) ;

		public abstract void ClearNodes();
		/// <summary>
		/// Passing a null parent presumably adds a root node, since Nodes lists root nodes.
		/// </summary>
		public abstract void AddNode(DRAROVEL_PvlTreeViewNode _item, DRAROVEL_PvlTreeViewNode _parent);
		public abstract void AddNode(DRAROVEL_PvlTreeViewNode _item, DRAROVEL_PvlTreeViewNode _parent, int _index);
		public abstract void RemoveNode(DRAROVEL_PvlTreeViewNode _item);
		public abstract void MoveNode(DRAROVEL_PvlTreeViewNode _item, DRAROVEL_PvlTreeViewNode _newParent);
		/// <summary>
		/// _newIndex sets the position among the new parent's children.
		/// </summary>
		public abstract void MoveNode(DRAROVEL_PvlTreeViewNode _item, DRAROVEL_PvlTreeViewNode _newParent, int _newIndex);

		/// <summary>
		/// Returns the list of root nodes.
		/// </summary>
		public LorlaRel.RTL.TList<DRAROVEL_PvlTreeViewNode> Nodes
		{
			// Root nodes only; deeper nodes are reached through Children.
			get { return fget_Nodes(); }
		}

		/// <summary>
		/// Selected node.
		/// </summary>
		public DRAROVEL_PvlTreeViewNode Selected{
			get {return fget_Selected() ; }
			set { fset_Selected( value); }
		}

		/// <summary>
		/// Instance OnClick event. Additional click event that is called every time after TTreeViewItem is clicked.
		/// </summary>
		public DRAROVEL_PvlEvent OnClick{
			get {return FOnClick;}
			set {FOnClick=value;}
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		/// <param name="_context">parent context</param>
		protected internal DRAROVEL_PvlTreeView( DRAROVEL_PvlContext _context ) : base( _context ) { }
	}

}
