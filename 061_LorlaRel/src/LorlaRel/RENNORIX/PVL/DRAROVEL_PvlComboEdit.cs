/*
 * Specializes the combo box wrapper to a platform object of kind "ComboEdit". A hiding
 * PlatformControl casts oPlatform to IGIS_PvlComboEdit, and each virtual accessor and item method
 * of the base is overridden to call through that cast instead of the base's IGIS_PvlComboBox cast.
 * The font accessors are inherited unchanged. The class adds a key-press handler and methods that
 * set alarm or default font and background.
 */
using System;

namespace LorlaRel.RENNORIX.PVL {
	/// <summary>
	/// ComboBox-Edit control of LorlaRel PascalVCL Library.
	/// </summary>
	public class DRAROVEL_PvlComboEdit : DRAROVEL_PvlComboBox , IGIS_PvlComboEdit {

		/// <summary>
		/// Hides the base property rather than overriding it. Code in DRAROVEL_PvlComboBox still
		/// reads oPlatform as IGIS_PvlComboBox, and only members declared in this class see this
		/// cast.
		/// </summary>
		internal new IGIS_PvlComboEdit PlatformControl {
			get {
				return oPlatform as IGIS_PvlComboEdit ;
			}
		}

		#region INTERNAL

		protected internal override void doCreate ( DRAROVEL_PvlContext _context ) {
			// Asks for a "ComboEdit" object, so the object stored in oPlatform is the one both
			// PlatformControl casts are applied to.
			oPlatform = _context.oPlatform.CreateObject( this, "ComboEdit" ) ;
		}

		protected internal override int fget_ItemsCount(
			)
		{
			// Each override repeats the base body because the name PlatformControl is bound when
			// compiling, so the inherited version would use the IGIS_PvlComboBox cast. The
			// inherited explicit IGIS_PvlComboBox members dispatch here too.
			return PlatformControl.fget_ItemsCount() ;
		}

		protected internal override string fget_Item(
			int _idx
			)
		{
			return PlatformControl.fget_Item( _idx) ;
		}

		protected internal override int fget_ItemIndex(
			)
		{
			return PlatformControl.fget_ItemIndex() ;
		}

		protected internal override void fset_ItemIndex(
			int _value
			)
		{
			PlatformControl.fset_ItemIndex( _value) ;
		}
		
		protected internal override string fget_Text(
			)
		{
			return PlatformControl.fget_Text() ;
		}

		protected internal override void fset_Text(
			string _value
			)
		{
			PlatformControl.fset_Text( _value) ;
		}

		protected internal override IntPtr fget_Tag(
			)
		{
			return PlatformControl.fget_Tag() ;
		}

		protected internal override void fset_Tag(
			IntPtr _value
			)
		{
			PlatformControl.fset_Tag( _value) ;
		}

		protected internal override bool fget_Sorted(
			)
		{
			return PlatformControl.fget_Sorted() ;
		}

		protected internal override void fset_Sorted(
			bool _value
			)
		{
			PlatformControl.fset_Sorted( _value) ;
		}

		protected internal override int fget_DropDownCount(
			)
		{
			return PlatformControl.fget_DropDownCount() ;
		}

		protected internal override void fset_DropDownCount(
			int _value
			)
		{
			PlatformControl.fset_DropDownCount( _value) ;
		}
		
		protected internal override DRAROVEL_PvlEvent fget_OnChange(
			)
		{
			return PlatformControl.fget_OnChange() ;
		}

		protected internal override void fset_OnChange(
			DRAROVEL_PvlEvent _value
			)
		{
			PlatformControl.fset_OnChange( _value) ;
		}
		
		protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress(
			)
		{
			// Not virtual. As with the combo box events, the handler lives in the platform object,
			// not in a field of this class.
			return PlatformControl.fget_OnKeyPress() ;
		}

		DRAROVEL_PvlKeyPressEvent IGIS_PvlComboEdit.fget_OnKeyPress(
			)
		{
			return fget_OnKeyPress() ;
		}

		protected internal void fset_OnKeyPress(
			DRAROVEL_PvlKeyPressEvent _value
			)
		{
			PlatformControl.fset_OnKeyPress( _value) ;
		}

		void IGIS_PvlComboEdit.fset_OnKeyPress(
			DRAROVEL_PvlKeyPressEvent _value
			)
		{
			fset_OnKeyPress( _value) ;
		}

		#endregion

		#region PUBLIC

		public override void BeginUpdate(
			)
		{
			// Overridden so update and item calls go through the IGIS_PvlComboEdit cast, and a
			// call through a DRAROVEL_PvlComboBox reference also lands here.
			PlatformControl.BeginUpdate() ;
		}
		
		public override void EndUpdate(
			)
		{
			PlatformControl.EndUpdate() ;
		}
		
		public override void ItemsClear(
			)
		{
			PlatformControl.ItemsClear() ;
		}
				
		public override void ItemsAdd(
			string _item
			)
		{
			PlatformControl.ItemsAdd( _item) ;
		}
		
		public override int IndexOf(
			string _item
			)
		{
			return PlatformControl.IndexOf( 
						_item) ;
		}
		
		public void SetFontAlarm(
			)
		{
			// The four Set methods exist on this class but not on DRAROVEL_PvlComboBox, and only
			// forward; how alarm and default look is decided by the platform object.
			PlatformControl.SetFontAlarm() ;
		}
		
		public void SetFontDefault(
			)
		{
			PlatformControl.SetFontDefault() ;
		}
		
		public void SetBackgroundAlarm(
			)
		{
			PlatformControl.SetBackgroundAlarm() ;
		}
		
		public void SetBackgroundDefault(
			)
		{
			PlatformControl.SetBackgroundDefault() ;
		}
		  
		#endregion	

		///<summary> 
		/// OnKeyPress delegate declaration.
		///</summary> 
		public DRAROVEL_PvlKeyPressEvent OnKeyPress
		{ 
			get {
					return fget_OnKeyPress() ;
				}

			set {
					fset_OnKeyPress( value) ;
				}
		}

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_context">
		/// context
		/// </param>
		public DRAROVEL_PvlComboEdit( DRAROVEL_PvlContext _context ) : base ( _context ) {
		}

		public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
		)
		{
			// Returns this class's descriptor, so through a base reference a combo edit never
			// reports the ComboBox descriptor.
			return DRAROVEL_PvlComboEdit.MetaClass.Instance;
		}

        /// <summary>
        /// Declared 'new' because it hides DRAROVEL_PvlComboBox.MetaClass. Its Instance likewise hides
        /// the base singleton.
        /// </summary>
        public new class MetaClass : DRAROVEL_PvlComboBox.MetaClass
        {
			/// <summary>
			/// This is a separate singleton from the base class's Instance, and each is created by
			/// its own static constructor.
			/// </summary>
			public new static readonly MetaClass Instance ;
			
			static MetaClass(
			)
			{
				Instance = new DRAROVEL_PvlComboEdit.MetaClass() ;
			}
			
			protected internal MetaClass(
			)
			{
			}

			public override System.Type ActualType(
			)
			{
				// Overrides the base report, so the descriptor names DRAROVEL_PvlComboEdit through
				// any MetaClass reference.
				return typeof( DRAROVEL_PvlComboEdit) ;
			}

			/// <summary>
			/// Declared with 'new', not 'override'. Through a DRAROVEL_PvlComboBox.MetaClass reference
			/// this creates a DRAROVEL_PvlComboBox, not a DRAROVEL_PvlComboEdit.
			/// </summary>
			public new object @new(
				DRAROVEL_PvlContext _context
			)
			{
				return new DRAROVEL_PvlComboEdit( _context ) ;
			}
        }
	}
}
