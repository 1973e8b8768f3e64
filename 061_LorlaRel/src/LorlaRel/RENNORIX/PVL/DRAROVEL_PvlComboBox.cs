/*
 * Wraps a combo box object supplied by the platform and forwards its properties and item
 * operations to it. doCreate asks the context's platform for an object of kind "ComboBox" and
 * stores it in oPlatform, and PlatformControl casts that object to IGIS_PvlComboBox on each read.
 * Each feature has three layers: a public property or method, a protected internal fget_/fset_
 * accessor that calls the platform object, and an explicit IGIS_PvlComboBox member that calls the
 * accessor. Most accessors are virtual so a subclass can send them to a different platform
 * interface, but the font accessors are not. MetaClass supplies a singleton descriptor that
 * reports this type and can build instances.
 */
using System;

namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// ComboBox control of LorlaRel PascalVCL Library.
	/// </summary>
	public class DRAROVEL_PvlComboBox : DRAROVEL_PvlControl , IGIS_PvlComboBox {

		/// <summary>
		/// The cast uses 'as' on every read, so it yields null when oPlatform does not implement
		/// IGIS_PvlComboBox, and each forwarding call then throws NullReferenceException.
		/// </summary>
		internal IGIS_PvlComboBox PlatformControl {
			get {
				return oPlatform as IGIS_PvlComboBox ;
			}
		}

		#region INTERNAL

		/// <summary>
		/// Stores the platform object that PlatformControl reads, so every forwarding member
		/// depends on this assignment. The string tells the platform which kind of control to
		/// build, and DRAROVEL_PvlComboEdit overrides this method to ask for another kind.
		/// </summary>
		protected internal override void doCreate ( DRAROVEL_PvlContext _context ) {
			oPlatform = _context.oPlatform.CreateObject( this, "ComboBox" ) ;
		}

		/// <summary>
		/// Virtual so a subclass can reroute it. The explicit interface member below and the
		/// ItemsCount property both call this method, not the platform directly, so an override
		/// also changes what callers see through IGIS_PvlComboBox.
		/// </summary>
		protected internal virtual int fget_ItemsCount(
			)
		{
			return PlatformControl.fget_ItemsCount() ;
		}

		/// <summary>
		/// An explicit implementation is reachable only through an IGIS_PvlComboBox reference. It
		/// dispatches virtually, so on a DRAROVEL_PvlComboEdit it runs that class's override, and
		/// every other explicit member here follows the same pattern.
		/// </summary>
		int IGIS_PvlComboBox.fget_ItemsCount(
			)
		{
			return fget_ItemsCount() ;
		}

		protected internal virtual string fget_Item(
			int _idx
			)
		{
			// The index is passed on unchanged, so what an out-of-range or negative index does is
			// decided by the platform object, not here.
			return PlatformControl.fget_Item( _idx) ;
		}

		string IGIS_PvlComboBox.fget_Item(
			int _idx
			)
		{
			return fget_Item( _idx) ;
		}

		protected internal virtual int fget_ItemIndex(
			)
		{
			return PlatformControl.fget_ItemIndex() ;
		}

		int IGIS_PvlComboBox.fget_ItemIndex(
			)
		{
			return fget_ItemIndex() ;
		}

		protected internal virtual void fset_ItemIndex(
			int _value
			)
		{
			// No range check is made and OnChange is not called in this class; any reaction to the
			// new index comes from the platform object.
			PlatformControl.fset_ItemIndex( _value) ;
		}

		void IGIS_PvlComboBox.fset_ItemIndex(
			int _value
			)
		{
			fset_ItemIndex( _value) ;
		}
		
		protected internal virtual string fget_Text(
			)
		{
			return PlatformControl.fget_Text() ;
		}

		string IGIS_PvlComboBox.fget_Text(
			)
		{
			return fget_Text() ;
		}

		protected internal virtual void fset_Text(
			string _value
			)
		{
			PlatformControl.fset_Text( _value) ;
		}

		void IGIS_PvlComboBox.fset_Text(
			string _value
			)
		{
			fset_Text( _value) ;
		}

		protected internal int fget_FontSize(
			)
		{
			// Unlike the item and text accessors, the font accessors are not virtual.
			// DRAROVEL_PvlComboEdit cannot override them, so they always go through this class's
			// IGIS_PvlComboBox cast.
			return PlatformControl.fget_FontSize() ;
		}

		int IGIS_PvlComboBox.fget_FontSize(
			)
		{
			return fget_FontSize() ;
		}

		protected internal void fset_FontSize(
			int _value
			)
		{
			PlatformControl.fset_FontSize( _value) ;
		}

		void IGIS_PvlComboBox.fset_FontSize(
			int _value
			)
		{
			fset_FontSize( _value) ;
		}

		protected internal DRAROVEL_FontStyle fget_FontStyle(
			)
		{
			return PlatformControl.fget_FontStyle() ;
		}

		DRAROVEL_FontStyle IGIS_PvlComboBox.fget_FontStyle(
			)
		{
			return fget_FontStyle() ;
		}

		protected internal void fset_FontStyle(
			DRAROVEL_FontStyle _value
			)
		{
			PlatformControl.fset_FontStyle( _value) ;
		}

		void IGIS_PvlComboBox.fset_FontStyle(
			DRAROVEL_FontStyle _value
			)
		{
			fset_FontStyle( _value) ;
		}

		protected internal string fget_FontFamily(
			)
		{
			return PlatformControl.fget_FontFamily() ;
		}

		string IGIS_PvlComboBox.fget_FontFamily(
			)
		{
			return fget_FontFamily() ;
		}

		protected internal void fset_FontFamily(
			string _value
			)
		{
			PlatformControl.fset_FontFamily( _value) ;
		}

		void IGIS_PvlComboBox.fset_FontFamily(
			string _value
			)
		{
			fset_FontFamily( _value) ;
		}
		
		protected internal virtual IntPtr fget_Tag(
			)
		{
			// Tag is an IntPtr passed through untouched, and this class never reads or interprets
			// it.
			return PlatformControl.fget_Tag() ;
		}

		IntPtr IGIS_PvlComboBox.fget_Tag(
			)
		{
			return fget_Tag() ;
		}

		protected internal virtual void fset_Tag(
			IntPtr _value
			)
		{
			PlatformControl.fset_Tag( _value) ;
		}

		void IGIS_PvlComboBox.fset_Tag(
			IntPtr _value
			)
		{
			fset_Tag( _value) ;
		}

		protected internal virtual bool fget_Sorted(
			)
		{
			return PlatformControl.fget_Sorted() ;
		}

		bool IGIS_PvlComboBox.fget_Sorted(
			)
		{
			return fget_Sorted() ;
		}

		protected internal virtual void fset_Sorted(
			bool _value
			)
		{
			PlatformControl.fset_Sorted( _value) ;
		}

		void IGIS_PvlComboBox.fset_Sorted(
			bool _value
			)
		{
			fset_Sorted( _value) ;
		}

		protected internal virtual int fget_DropDownCount(
			)
		{
			return PlatformControl.fget_DropDownCount() ;
		}

		int IGIS_PvlComboBox.fget_DropDownCount(
			)
		{
			return fget_DropDownCount() ;
		}

		protected internal virtual void fset_DropDownCount(
			int _value
			)
		{
			PlatformControl.fset_DropDownCount( _value) ;
		}

		void IGIS_PvlComboBox.fset_DropDownCount(
			int _value
			)
		{
			fset_DropDownCount( _value) ;
		}
		
		protected internal virtual DRAROVEL_PvlEvent fget_OnChange(
			)
		{
			// The handler is held by the platform object, not in a field here, so reading it
			// returns whatever that object currently holds.
			return PlatformControl.fget_OnChange() ;
		}

		DRAROVEL_PvlEvent IGIS_PvlComboBox.fget_OnChange(
			)
		{
			return fget_OnChange() ;
		}

		protected internal virtual void fset_OnChange(
			DRAROVEL_PvlEvent _value
			)
		{
			PlatformControl.fset_OnChange( _value) ;
		}

		void IGIS_PvlComboBox.fset_OnChange(
			DRAROVEL_PvlEvent _value
			)
		{
			fset_OnChange( _value) ;
		}

		#endregion

		#region PUBLIC

		public virtual void BeginUpdate(
			)
		{
			// BeginUpdate and EndUpdate are only forwarded. This class keeps no count of open
			// updates, so any pairing between them rests with the caller and the platform object.
			PlatformControl.BeginUpdate() ;
		}
		
		public virtual void EndUpdate(
			)
		{
			PlatformControl.EndUpdate() ;
		}
		
		public virtual void ItemsClear(
			)
		{
			PlatformControl.ItemsClear() ;
		}
				
		public virtual void ItemsAdd(
			string _item
			)
		{
			PlatformControl.ItemsAdd( _item) ;
		}
		
		public virtual int IndexOf(
			string _item
			)
		{
			// The index comes straight from the platform object, and this class adds no not-found
			// value of its own.
			return PlatformControl.IndexOf( 
						_item) ;
		}
		  
		#endregion	

		///<summary> 
		/// Number of items.
		///</summary> 
		public int ItemsCount
		{ 
			get {
					return fget_ItemsCount() ;
				}
		}
		
		///<summary>
		/// Fetch an item.
		/// </summary>
		public string this[ int _idx ]
		{
			get {
					// The indexer is read-only because there is no setter, so from this class
					// items change only through ItemsAdd and ItemsClear.
					return fget_Item( _idx) ;
				}
		}

		///<summary> 
		/// Item index.
		///</summary> 
		public int ItemIndex
		{ 
			get {
					return fget_ItemIndex() ;
				}

			set {
					fset_ItemIndex( value) ;
				}
		}
		
		///<summary> 
		/// Combo Text value.
		///</summary> 
		public string Text
		{ 
			get {
					return fget_Text() ;
				}

			set {
					fset_Text( value) ;
				}
		}

		///<summary> 
		/// Control font.
		///</summary> 
		public DRAROVEL_FontStyle FontStyle
		{ 
			get {
					return fget_FontStyle() ;
				}

			set {
					fset_FontStyle( value) ;
				}
		}

		///<summary> 
		/// Control font size.
		///</summary> 
		public int FontSize
		{ 
			get {
					return fget_FontSize() ;
				}

			set {
					fset_FontSize( value) ;
				}
		}

		///<summary> 
		/// Control font family.
		///</summary> 
		public string FontFamily
		{ 
			get {
					return fget_FontFamily() ;
				}

			set {
					fset_FontFamily( value) ;
				}
		}

		///<summary> 
		/// A pointer to any datastructure.
		///</summary> 
		public IntPtr Tag
		{ 
			get {
					return fget_Tag() ;
				}

			set {
					fset_Tag( value) ;
				}
		}

		///<summary> 
		/// Sorting status.
		///</summary> 
		public bool Sorted
		{ 
			get {
					return fget_Sorted() ;
				}

			set {
					fset_Sorted( value) ;
				}
		}
		
		///<summary> 
		/// Number of displayed items in drop down list.
		///</summary> 
		public int DropDownCount
		{ 
			get {
					return fget_DropDownCount() ;
				}

			set {
					fset_DropDownCount( value) ;
				}
		}
		
		///<summary> 
		/// OnChange delegate declaration.
		///</summary> 
		public DRAROVEL_PvlEvent OnChange 
		{ 
			get {
					return fget_OnChange() ;
				}

			set {
					fset_OnChange( value) ;
				}
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_context">
		/// context
		/// </param>
		public DRAROVEL_PvlComboBox( DRAROVEL_PvlContext _context ) : base ( _context ) {
		}

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
		)
		{
			// Returns this class's singleton, so a call through a DRAROVEL_PvlControl reference
			// still yields the ComboBox descriptor.
			return DRAROVEL_PvlComboBox.MetaClass.Instance;
		}

        public class MetaClass : DRAROVEL_PvlControl.MetaClass
        {
			/// <summary>
			/// 'new' hides the base class's Instance field, so which singleton you get depends on
			/// the class named in the access.
			/// </summary>
			public new static readonly MetaClass Instance ;
			
			/// <summary>
			/// The runtime runs this once, before Instance is first read, so every reader shares
			/// one descriptor.
			/// </summary>
			static MetaClass(
			)
			{
				Instance = new DRAROVEL_PvlComboBox.MetaClass() ;
			}
			
			/// <summary>
			/// Protected internal, so DRAROVEL_PvlComboEdit.MetaClass can derive from it, while
			/// code outside the assembly that is not a subclass must use Instance.
			/// </summary>
			protected internal MetaClass(
			)
			{
			}

			/// <summary>
			/// Overridden, so the descriptor reports DRAROVEL_PvlComboBox even when called through
			/// a DRAROVEL_PvlControl.MetaClass reference.
			/// </summary>
			public override System.Type ActualType(
			)
			{
				return typeof( DRAROVEL_PvlComboBox) ;
			}

			/// <summary>
			/// Not virtual, so a call through a DRAROVEL_PvlControl.MetaClass reference does not reach
			/// this method.
			/// </summary>
			public object @new(
				DRAROVEL_PvlContext _context
			)
			{
				return new DRAROVEL_PvlComboBox( _context ) ;
			}
        }
	}
}
