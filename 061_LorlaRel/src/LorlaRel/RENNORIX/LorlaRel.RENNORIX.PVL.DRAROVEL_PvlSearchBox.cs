/*
 * Wraps a searchable drop-down list whose items, selection, text, font and handlers all live in a
 * platform object created under the key "SearchBox". Most settings follow a three-step path:
 * public property, then a protected internal fget_/fset_ method, then PlatformControl. The
 * explicit IGIS_PvlSearchBox members reuse the middle step, while DropDownParent skips it and
 * talks to PlatformControl directly. ItemsCount and the indexer are read-only, so items change
 * only through ItemsClear and ItemsAdd. The alarm and default methods change font or background
 * styling on the platform object and take no arguments.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlSearchBox : DRAROVEL_PvlControl, IGIS_PvlSearchBox
		{
			#region protected 

			/// <summary>
			/// Asks the context's platform factory for a "SearchBox" object and keeps it in
			/// oPlatform; every member below goes through it.
			/// </summary>
			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "SearchBox");
			}

			/// <summary>
			/// Casts on each access: a null oPlatform turns every call below into a null reference
			/// failure, and a platform object that does not implement IGIS_PvlSearchBox throws
			/// InvalidCastException.
			/// </summary>
			internal  IGIS_PvlSearchBox PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlSearchBox)oPlatform;
			  }
			}
			#region fget

			protected internal int fget_FontSize(
			) {
				return PlatformControl.fget_FontSize();
			}

			int IGIS_PvlSearchBox.fget_FontSize(
			) {
				return fget_FontSize();
			}

			#endregion fget
			#region fset

			protected internal void fset_FontSize(
				int _value
			) {
				PlatformControl.fset_FontSize(_value);
			}

			void IGIS_PvlSearchBox.fset_FontSize(
				int _value
			) {
				 fset_FontSize( _value ) ;
			}

			#endregion fset
			#region fget

			/// <summary>
			/// FontStyle, FontSize and FontFamily are stored separately on the platform object;
			/// setting one does not touch the other two here.
			/// </summary>
			protected internal DRAROVEL_FontStyle fget_FontStyle(
			) {
				return PlatformControl.fget_FontStyle();
			}

			DRAROVEL_FontStyle IGIS_PvlSearchBox.fget_FontStyle(
			) {
				return fget_FontStyle();
			}

			#endregion fget
			#region fset

			protected internal void fset_FontStyle(
				DRAROVEL_FontStyle _value
			) {
				PlatformControl.fset_FontStyle(_value);
			}

			void IGIS_PvlSearchBox.fset_FontStyle(
				DRAROVEL_FontStyle _value
			) {
				 fset_FontStyle( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal string fget_FontFamily(
			) {
				return PlatformControl.fget_FontFamily();
			}

			string IGIS_PvlSearchBox.fget_FontFamily(
			) {
				return fget_FontFamily();
			}

			#endregion fget
			#region fset

			protected internal void fset_FontFamily(
				string _value
			) {
				PlatformControl.fset_FontFamily(_value);
			}

			void IGIS_PvlSearchBox.fset_FontFamily(
				string _value
			) {
				 fset_FontFamily( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal int fget_ItemsCount(
			) {
				return PlatformControl.fget_ItemsCount();
			}

			int IGIS_PvlSearchBox.fget_ItemsCount(
			) {
				return fget_ItemsCount();
			}

			#endregion fget
			#region fget

			/// <summary>
			/// Passes the index unchanged and checks no bounds here; for a list of 3 items, an
			/// index of 3 or -1 gets whatever the platform object does with it.
			/// </summary>
			protected internal string fget_Item(
				int _idx
			) {
				return PlatformControl.fget_Item(_idx);
			}

			string IGIS_PvlSearchBox.fget_Item(
				int _idx
			) {
				return fget_Item( _idx);
			}

			#endregion fget
			#region fget

			protected internal int fget_ItemIndex(
			) {
				return PlatformControl.fget_ItemIndex();
			}

			int IGIS_PvlSearchBox.fget_ItemIndex(
			) {
				return fget_ItemIndex();
			}

			#endregion fget
			#region fset

			/// <summary>
			/// The selection index goes straight to the platform object; nothing here ties it to
			/// ItemsCount.
			/// </summary>
			protected internal void fset_ItemIndex(
				int _value
			) {
				PlatformControl.fset_ItemIndex(_value);
			}

			void IGIS_PvlSearchBox.fset_ItemIndex(
				int _value
			) {
				 fset_ItemIndex( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal string fget_Text(
			) {
				return PlatformControl.fget_Text();
			}

			string IGIS_PvlSearchBox.fget_Text(
			) {
				return fget_Text();
			}

			#endregion fget
			#region fset

			/// <summary>
			/// The text is forwarded on its own; this class neither looks it up in the items nor
			/// changes ItemIndex.
			/// </summary>
			protected internal void fset_Text(
				string _value
			) {
				PlatformControl.fset_Text(_value);
			}

			void IGIS_PvlSearchBox.fset_Text(
				string _value
			) {
				 fset_Text( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal bool fget_Sorted(
			) {
				return PlatformControl.fget_Sorted();
			}

			bool IGIS_PvlSearchBox.fget_Sorted(
			) {
				return fget_Sorted();
			}

			#endregion fget
			#region fset

			protected internal void fset_Sorted(
				bool _value
			) {
				PlatformControl.fset_Sorted(_value);
			}

			void IGIS_PvlSearchBox.fset_Sorted(
				bool _value
			) {
				 fset_Sorted( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal int fget_DropDownCount(
			) {
				return PlatformControl.fget_DropDownCount();
			}

			int IGIS_PvlSearchBox.fget_DropDownCount(
			) {
				return fget_DropDownCount();
			}

			#endregion fget
			#region fset

			/// <summary>
			/// The count is forwarded as is; zero or negative values are not rejected here.
			/// </summary>
			protected internal void fset_DropDownCount(
				int _value
			) {
				PlatformControl.fset_DropDownCount(_value);
			}

			void IGIS_PvlSearchBox.fset_DropDownCount(
				int _value
			) {
				 fset_DropDownCount( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_PvlEvent fget_OnChange(
			) {
				return PlatformControl.fget_OnChange();
			}

			DRAROVEL_PvlEvent IGIS_PvlSearchBox.fget_OnChange(
			) {
				return fget_OnChange();
			}

			#endregion fget
			#region fset

			protected internal void fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				PlatformControl.fset_OnChange(_value);
			}

			void IGIS_PvlSearchBox.fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				 fset_OnChange( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_PvlKeyPressEvent fget_OnKeyPress(
			) {
				return PlatformControl.fget_OnKeyPress();
			}

			DRAROVEL_PvlKeyPressEvent IGIS_PvlSearchBox.fget_OnKeyPress(
			) {
				return fget_OnKeyPress();
			}

			#endregion fget
			#region fset

			protected internal void fset_OnKeyPress(
				DRAROVEL_PvlKeyPressEvent _value
			) {
				PlatformControl.fset_OnKeyPress(_value);
			}

			void IGIS_PvlSearchBox.fset_OnKeyPress(
				DRAROVEL_PvlKeyPressEvent _value
			) {
				 fset_OnKeyPress( _value ) ;
			}

			#endregion fset

			#endregion protected

			#region public

			/// <summary>
			/// Clears the platform object's list. Nothing is cached here, so ItemsCount and the
			/// indexer read the platform's list after this call.
			/// </summary>
			public void ItemsClear(
			) { 
				PlatformControl.ItemsClear(
				);
			}

			/// <summary>
			/// Adds one string per call; duplicates and null are passed to the platform object
			/// without any check here.
			/// </summary>
			public void ItemsAdd(
				string _item
			) { 
				PlatformControl.ItemsAdd( _item
				);
			}

			/// <summary>
			/// The result comes straight from the platform object; this class adds no not-found
			/// convention of its own.
			/// </summary>
			public int IndexOf(
				string _item
			) {
				int RESULT = PlatformControl.IndexOf( _item
				);
				return RESULT;
			}

			/// <summary>
			/// These four styling calls take no arguments and keep no record here of which one was
			/// applied last.
			/// </summary>
			public void SetFontAlarm(
			) { 
				PlatformControl.SetFontAlarm(
				);
			}

			public void SetFontDefault(
			) { 
				PlatformControl.SetFontDefault(
				);
			}

			public void SetBackgroundAlarm(
			) { 
				PlatformControl.SetBackgroundAlarm(
				);
			}

			public void SetBackgroundDefault(
			) { 
				PlatformControl.SetBackgroundDefault(
				);
			}

			#endregion public

			#region properties

			/// <summary>
			///   Number of items.
			/// </summary>
			public int ItemsCount { 
				// Read-only here: there is no setter, so the count changes only through
				// ItemsClear, ItemsAdd or the platform object itself.
				get { 
					return fget_ItemsCount(
					);
				}


			}






			/// <summary>
			///   Array of items.
			/// </summary>
			public string this[int _idx] { 
				// Read-only indexer; fget_Item does the lookup on the platform object with the
				// same unchecked index.
				get { 
					return fget_Item( _idx
					);
				}


			}




			/// <summary>
			///   Current item index.
			/// </summary>
			public int ItemIndex { 
				get { 
					return fget_ItemIndex(
					);
				}
				set { 
					fset_ItemIndex( value
					);
				}


			}



			/// <summary>
			///   Current text.
			/// </summary>
			public string Text { 
				get { 
					return fget_Text(
					);
				}
				set { 
					fset_Text( value
					);
				}


			}

			/// <summary>
			///   Font style.
			/// </summary>
			public DRAROVEL_FontStyle FontStyle { 
				get { 
					return fget_FontStyle(
					);
				}
				set { 
					fset_FontStyle( value
					);
				}


			}

			/// <summary>
			///   Control over which the drop-down list opens.
			/// </summary>
			public DRAROVEL_PvlBase DropDownParent {
				// Unlike the other properties, this one calls PlatformControl directly with no
				// protected fget_/fset_ pair in between, and the explicit interface members below
				// route through it.
				get { return PlatformControl.fget_DropDownParent(); }
				set { PlatformControl.fset_DropDownParent( value ); }
			}

			/// <summary>
			/// Interface callers go through the public DropDownParent property, which then reaches
			/// the platform object, so both routes share one value.
			/// </summary>
			DRAROVEL_PvlBase IGIS_PvlSearchBox.fget_DropDownParent(
			) {
				return DropDownParent;
			}

			void IGIS_PvlSearchBox.fset_DropDownParent(
				DRAROVEL_PvlBase _value
			) {
				DropDownParent = _value;
			}

			/// <summary>
			///   Font size.
			/// </summary>
			public int FontSize { 
				get { 
					return fget_FontSize(
					);
				}
				set { 
					fset_FontSize( value
					);
				}


			}


			/// <summary>
			///   Font family.
			/// </summary>
			public string FontFamily { 
				get { 
					return fget_FontFamily(
					);
				}
				set { 
					fset_FontFamily( value
					);
				}


			}

			/// <summary>
			///   Determine if the items are sorted.
			/// </summary>
			public bool Sorted { 
				get { 
					return fget_Sorted(
					);
				}
				set { 
					fset_Sorted( value
					);
				}


			}


			/// <summary>
			///   Max number of items in DropDown list.
			/// </summary>
			public int DropDownCount { 
				get { 
					return fget_DropDownCount(
					);
				}
				set { 
					fset_DropDownCount( value
					);
				}


			}



			/// <summary>
			///   Set code for onKeyPress event.
			/// </summary>
			public DRAROVEL_PvlKeyPressEvent OnKeyPress { 
				get { 
					return fget_OnKeyPress(
					);
				}
				// The key-press handler is a different type from the OnChange handler and is
				// stored on the platform object only.
				set { 
					fset_OnKeyPress( value
					);
				}


			}

			/// <summary>
			///   Set code for onChange event.
			/// </summary>
			public DRAROVEL_PvlEvent OnChange { 
				get { 
					return fget_OnChange(
					);
				}
				set { 
					fset_OnChange( value
					);
				}


			}

			#endregion properties

			#region constructors

			public DRAROVEL_PvlSearchBox(
				DRAROVEL_PvlContext _context
			) : 
			base( _context) 
			{ 
			}

			#endregion constructors

			#region meta

			public override DRAROVEL_PvlControl.MetaClass GetMetaClass(
			)
			{
				return MetaClass.Instance;
			}

			public new class MetaClass : DRAROVEL_PvlControl.MetaClass
			{
				public static readonly MetaClass Instance;
				protected internal MetaClass(
				) {
				}

				/// <summary>
				/// The singleton is built in the static constructor, so it exists before any
				/// GetMetaClass call returns it.
				/// </summary>
				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSearchBox(_context);;
				}

			}
			#endregion meta
		}
	}
}
