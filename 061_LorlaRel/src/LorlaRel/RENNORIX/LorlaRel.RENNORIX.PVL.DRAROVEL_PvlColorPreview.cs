/*
 * Shows a colour swatch backed by a platform object created under the key "ColorPreview"; the
 * class holds no state of its own. Color and Border each pass from the public property to a
 * protected internal fget_/fset_ method and on to PlatformControl. The explicit
 * IGIS_PvlColorPreview members reuse those same methods. MetaClass exposes a singleton, returned
 * by GetMetaClass, that names this type and can construct new instances.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlColorPreview : DRAROVEL_PvlControl, IGIS_PvlColorPreview
		{
			#region protected 

			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "ColorPreview");
			}

			/// <summary>
			/// Re-casts oPlatform on every call, so a platform object replaced by a later doCreate
			/// is picked up at once; a null oPlatform makes every accessor below fail with a null
			/// reference.
			/// </summary>
			internal  IGIS_PvlColorPreview PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlColorPreview)oPlatform;
			  }
			}
			#region fget

			protected internal DRAROVEL_Color fget_Color(
			) {
				return PlatformControl.fget_Color();
			}

			DRAROVEL_Color IGIS_PvlColorPreview.fget_Color(
			) {
				return fget_Color();
			}

			#endregion fget
			#region fset

			protected internal void fset_Color(
				DRAROVEL_Color _value
			) {
				PlatformControl.fset_Color(_value);
			}

			void IGIS_PvlColorPreview.fset_Color(
				DRAROVEL_Color _value
			) {
				 fset_Color( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal bool fget_Border(
			) {
				return PlatformControl.fget_Border();
			}

			bool IGIS_PvlColorPreview.fget_Border(
			) {
				return fget_Border();
			}

			#endregion fget
			#region fset

			protected internal void fset_Border(
				bool _value
			) {
				PlatformControl.fset_Border(_value);
			}

			void IGIS_PvlColorPreview.fset_Border(
				bool _value
			) {
				 fset_Border( _value ) ;
			}

			#endregion fset

			#endregion protected

			#region properties


			/// <summary>
			///   Current value.
			/// </summary>
			public DRAROVEL_Color Color { 
				get { 
					return fget_Color(
					);
				}
				set { 
					fset_Color( value
					);
				}


			}

			/// <summary>
			///   Current border.
			/// </summary>
			public bool Border { 
				get { 
					return fget_Border(
					);
				}
				set { 
					fset_Border( value
					);
				}


			}

			#endregion properties

			#region constructors

			/// <summary>
			/// Only passes the context to the base constructor; creating the platform object is
			/// left to the doCreate override.
			/// </summary>
			public DRAROVEL_PvlColorPreview(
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
				/// The static constructor runs once, before the first use of the class, so Instance
				/// is set before GetMetaClass can return it.
				/// </summary>
				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorPreview(_context);;
				}

			}
			#endregion meta
		}
	}
}
