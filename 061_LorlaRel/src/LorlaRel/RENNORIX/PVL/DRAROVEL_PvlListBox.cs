using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// LorlaRel PvL list box.
	/// </summary>
	public class DRAROVEL_PvlListBox: DRAROVEL_PvlControl, IGIS_PvlListBox {

        /// <summary>
        /// Creates a native control.
        /// </summary>
        /// <param name="_context">the context</param>
        protected override internal void doCreate(DRAROVEL_PvlContext _context)
        {
			// The key "ListBox" selects the native list box; PlatformControl casts the result to
			// IGIS_PvlListBox.
			oPlatform = _context.oPlatform.CreateObject( this, "ListBox" );
		}

		/// <summary>
		/// Platform-specific control.
		/// </summary>
		internal new PVL.IGIS_PvlListBox PlatformControl {
			get {
				return (IGIS_PvlListBox)this.oPlatform;
			}
		}

		#region IGIS_PvlListBox

        /// <summary>
        /// ItemList and SelectedItems return what the platform control gives; whether editing them
        /// changes the box depends on that control.
        /// </summary>
        protected internal TList<string> fget_ItemList()
        {
            return PlatformControl.fget_ItemList();
        }
		TList<string> IGIS_PvlListBox.fget_ItemList() {
            return PlatformControl.fget_ItemList();
		}

		int IGIS_PvlListBox.fget_ItemsCount() {
			return PlatformControl.fget_ItemsCount() ;
		}
		protected internal int fget_ItemsCount() {
			return PlatformControl.fget_ItemsCount() ;
		}

		/// <summary>
		/// Index checks are left to the platform control; this wrapper passes the index through
		/// unchanged.
		/// </summary>
		string IGIS_PvlListBox.fget_Item(int _idx) {
            return PlatformControl.fget_Item(_idx);
		}
		protected internal string fget_Item(int _idx) {
			return PlatformControl.fget_Item(_idx) ;
		}

		/// <summary>
		/// The selected index comes from the native control; with Multiselect on, read
		/// SelectedItems or the Selected indexer to see every choice.
		/// </summary>
		int IGIS_PvlListBox.fget_ItemIndex() {
			return PlatformControl.fget_ItemIndex() ;
		}
		protected internal int fget_ItemIndex() {
			return PlatformControl.fget_ItemIndex() ;
		}

		void IGIS_PvlListBox.fset_ItemIndex( int _value ) {
			PlatformControl.fset_ItemIndex( (int)(_value ));
		}
		protected internal void fset_ItemIndex( int _value ) {
            PlatformControl.fset_ItemIndex( (int)(_value) );
		}

		TList<string> IGIS_PvlListBox.fget_SelectedItems() {
            return PlatformControl.fget_SelectedItems();
		}
		protected internal TList<string> fget_SelectedItems() {
            return PlatformControl.fget_SelectedItems();
		}

		bool IGIS_PvlListBox.fget_Selected( int _index ) {
			return PlatformControl.fget_Selected( (int)(_index )) ;
		}
		protected internal bool fget_Selected( int _index ) {
			return PlatformControl.fget_Selected( (int)(_index )) ;
		}

		/// <summary>
		/// Sets the selection state of one item; with Multiselect off, selecting one item may clear
		/// another, as the platform decides.
		/// </summary>
		void IGIS_PvlListBox.fset_Selected( int _index, bool _value ) {
            PlatformControl.fset_Selected((int)(_index), _value);
		}
		protected internal void fset_Selected( int _index , bool _value ) {
            PlatformControl.fset_Selected((int)(_index), _value);
		}

		bool IGIS_PvlListBox.fget_Multiselect() {
			return PlatformControl.fget_Multiselect() ;
		}
		protected internal bool fget_Multiselect() {
			return PlatformControl.fget_Multiselect() ;
		}

		void IGIS_PvlListBox.fset_Multiselect( bool _value ) {
			PlatformControl.fset_Multiselect( _value);
		}
		protected internal void fset_Multiselect( bool _value ) {
			PlatformControl.fset_Multiselect( _value );
		}

		#endregion

        /// <summary>
        /// Signal items addition start.
        /// </summary>
		public void BeginUpdate(){
			// Pair with EndUpdate around a series of ItemsAdd calls so the native control can hold
			// off redrawing until the batch is done.
			PlatformControl.BeginUpdate();
		}

        /// <summary>
        /// Signal items addition end.
        /// </summary>
		public void EndUpdate(){
			PlatformControl.EndUpdate();
		}

		/// <summary>
        /// Remove all items from ListBox.
		/// </summary>
		public void ItemsClear(){
			// Clears items through the native control; ItemIndex and selections then follow that
			// control's rules for an empty list.
			PlatformControl.ItemsClear();
		}

		/// <summary>
        /// Adds item to ListBox.
		/// </summary>
        /// <param name="_item">item to add</param>
		public void ItemsAdd(string _item){
			PlatformControl.ItemsAdd(_item);
		}


		/// <summary>
        /// All items in the ListBox.
		/// </summary>
		public TList<string> ItemList
		{
			get { return fget_ItemList(); }
		}

		/// <summary>
		/// Total items count.
		/// </summary>
		public int ItemsCount {
			get { return fget_ItemsCount(); }
		}

		/// <summary>
		/// True, if multiple selection enabled.
		/// </summary>
		public bool Multiselect {
			get { return fget_Multiselect(); }
			set { fset_Multiselect( value ); }
		}

        /// <summary>
        /// Controls selection of the item.
        /// </summary>
        /// <param name="_index">item index</param>
        /// <returns>if selected</returns>
        [System.Runtime.CompilerServices.IndexerName("Selected")]
        public bool this[int _index]
        {
            // Named "Selected" by IndexerName, so other .NET languages see the indexer as a
            // Selected property.
            get { return fget_Selected((int)_index); }
            set { fset_Selected((int)_index, value); }
        }

        /// <summary>
        /// Items which are currently selected.
        /// </summary>
        public TList<string> SelectedItems
        {
            get { return fget_SelectedItems(); }
        }

        /// <summary>
		/// Gets a string from listbox.
		/// </summary>
        /// <param name="_idx">item index</param>
        [System.Runtime.CompilerServices.SpecialName]
		new public string get_Item( int _idx ) {
            // Marked SpecialName and declared new so it stands as an accessor-style method hiding
            // the base member of the same name.
            return fget_Item(_idx);
		}

        /// <summary>
        /// Gets or sets the item index currently selected.
        /// </summary>
        public int ItemIndex
        {
            get { return fget_ItemIndex(); }
            set { fset_ItemIndex(value); }
        }

		/// <summary>
		/// Create control.
		/// </summary>
		/// <param name="_context">context from which this control will be one of two children</param>
		public DRAROVEL_PvlListBox( DRAROVEL_PvlContext _context ):base( _context ){}
	
		/// <summary>
		/// Class info.
		/// </summary>
		new public class MetaClass : PVL.DRAROVEL_PvlControl.MetaClass {
			
			/// <summary>
			/// Class instance.
			/// </summary>
			public new static readonly MetaClass Instance = new MetaClass();

			/// <summary>
			/// Creates class info.
			/// </summary>
			protected internal MetaClass() {
			}

			/// <summary>
			/// Unambiguous type name.
			/// </summary>
			/// <returns>Type</returns>
			public override Type ActualType() {
				return typeof(DRAROVEL_PvlListBox);
			}

			/// <summary>
			/// Create new control.
			/// </summary>
			/// <param name="_context">context from which this control will be one of two children</param>
			/// <returns>Control</returns>
			public object @new( DRAROVEL_PvlContext _context ) {
				return new DRAROVEL_PvlListBox( _context );
			}
		}

		/// <summary>
		/// Returns the shared singleton so code that builds controls by class info gets a list box.
		/// </summary>
		public override DRAROVEL_PvlControl.MetaClass GetMetaClass() {
			return DRAROVEL_PvlListBox.MetaClass.Instance;
		}

	} // class DRAROVEL_PvlListBox
}
