/*
 * Base combo box shared by the colour and size combo boxes: it exposes Value as a string, Fields
 * as a TStringList and an OnChange handler, all kept in the platform object rather than here. Each
 * public property calls a protected internal fget_/fset_ method, which casts oPlatform to
 * IGIS_PvlCustomComboBox, and the explicit interface members reuse those methods. This class does
 * not override doCreate, so for a plain instance oPlatform is whatever DRAROVEL_PvlControl leaves
 * there. The subclasses override doCreate and hide PlatformControl with their own cast.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlCustomComboBox : DRAROVEL_PvlControl, IGIS_PvlCustomComboBox
		{
			internal  IGIS_PvlCustomComboBox PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlCustomComboBox)oPlatform;
			  }
			}
			#region fget

			protected internal string fget_Value(
			) {
				return PlatformControl.fget_Value();
			}

			string IGIS_PvlCustomComboBox.fget_Value(
			) {
				return fget_Value();
			}

			#endregion fget
			#region fset

			protected internal void fset_Value(
				string _value
			) {
				PlatformControl.fset_Value(_value);
			}

			void IGIS_PvlCustomComboBox.fset_Value(
				string _value
			) {
				 fset_Value( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal LorlaRel.RTL.TStringList fget_Fields(
			) {
				return PlatformControl.fget_Fields();
			}

			LorlaRel.RTL.TStringList IGIS_PvlCustomComboBox.fget_Fields(
			) {
				return fget_Fields();
			}

			#endregion fget
			#region fset

			/// <summary>
			/// No copy is made here: the same TStringList reference goes to the platform object.
			/// The Fields properties of ColorComboBox and SizeComboBox also end up in this method.
			/// </summary>
			protected internal void fset_Fields(
				LorlaRel.RTL.TStringList _value
			) {
				PlatformControl.fset_Fields(_value);
			}

			void IGIS_PvlCustomComboBox.fset_Fields(
				LorlaRel.RTL.TStringList _value
			) {
				 fset_Fields( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_PvlEvent fget_OnChange(
			) {
				return PlatformControl.fget_OnChange();
			}

			DRAROVEL_PvlEvent IGIS_PvlCustomComboBox.fget_OnChange(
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

			void IGIS_PvlCustomComboBox.fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				 fset_OnChange( _value ) ;
			}

			#endregion fset

			#region properties


			/// <summary>
			///   Current value.
			/// </summary>
			public string Value { 
				get { 
					return fget_Value(
					);
				}
				set { 
					fset_Value( value
					);
				}


			}


			/// <summary>
			///   Available fields.
			/// </summary>
			public LorlaRel.RTL.TStringList Fields { 
				get { 
					return fget_Fields(
					);
				}
				set { 
					fset_Fields( value
					);
				}


			}

			/// <summary>
			///   Set code for OnChange event.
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

			/// <summary>
			/// Does not create a platform object itself; the subclasses do that in their doCreate
			/// overrides.
			/// </summary>
			public DRAROVEL_PvlCustomComboBox(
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

			/// <summary>
			/// Hides the base MetaClass name and derives from it. The ColorComboBox and
			/// SizeComboBox metaclasses derive from this one in turn, and ActualType is overridden
			/// at each level to report the concrete type.
			/// </summary>
			public new class MetaClass : DRAROVEL_PvlControl.MetaClass
			{
				public static readonly MetaClass Instance;
				protected internal MetaClass(
				) {
				}

				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCustomComboBox.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCustomComboBox);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlCustomComboBox(_context);;
				}

			}
			#endregion meta
		}
	}
}
