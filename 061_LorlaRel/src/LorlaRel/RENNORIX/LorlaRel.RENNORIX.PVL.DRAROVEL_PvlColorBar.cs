/*
 * Wraps a colour-bar control whose state lives entirely in a platform object: doCreate asks the
 * context's platform to build that object under the key "ColorBar" and stores it in oPlatform, and
 * every later read or write goes through PlatformControl. Value, Color, Alpha and OnChange each
 * follow the same path: public property, then a protected internal fget_/fset_ method, then the
 * platform object. The explicit IGIS_PvlColorBar members call the same protected methods, so both
 * routes see one state. Nothing is cached here. MetaClass gives a singleton that reports this type
 * and can build new instances from a context.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlColorBar : DRAROVEL_PvlControl, IGIS_PvlColorBar
		{
			#region protected 

			/// <summary>
			/// Passes this control and the key "ColorBar" to the context's platform factory; the
			/// returned object replaces whatever oPlatform held, and every accessor below depends
			/// on it.
			/// </summary>
			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "ColorBar");
			}

			/// <summary>
			/// Casts oPlatform on each access. If oPlatform is null the cast yields null and the
			/// following call fails with a null reference; if the platform object does not
			/// implement IGIS_PvlColorBar the cast throws InvalidCastException.
			/// </summary>
			internal  IGIS_PvlColorBar PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlColorBar)oPlatform;
			  }
			}
			#region fget

			protected internal double fget_Value(
			) {
				return PlatformControl.fget_Value();
			}

			/// <summary>
			/// Callers holding the control as IGIS_PvlColorBar reach the platform object through
			/// the same protected method as the Value property.
			/// </summary>
			double IGIS_PvlColorBar.fget_Value(
			) {
				return fget_Value();
			}

			#endregion fget
			#region fset

			protected internal void fset_Value(
				double _value
			) {
				PlatformControl.fset_Value(_value);
			}

			void IGIS_PvlColorBar.fset_Value(
				double _value
			) {
				 fset_Value( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_Color fget_Color(
			) {
				return PlatformControl.fget_Color();
			}

			DRAROVEL_Color IGIS_PvlColorBar.fget_Color(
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

			void IGIS_PvlColorBar.fset_Color(
				DRAROVEL_Color _value
			) {
				 fset_Color( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal bool fget_Alpha(
			) {
				return PlatformControl.fget_Alpha();
			}

			bool IGIS_PvlColorBar.fget_Alpha(
			) {
				return fget_Alpha();
			}

			#endregion fget
			#region fset

			protected internal void fset_Alpha(
				bool _value
			) {
				PlatformControl.fset_Alpha(_value);
			}

			void IGIS_PvlColorBar.fset_Alpha(
				bool _value
			) {
				 fset_Alpha( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_PvlEvent fget_OnChange(
			) {
				return PlatformControl.fget_OnChange();
			}

			DRAROVEL_PvlEvent IGIS_PvlColorBar.fget_OnChange(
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

			void IGIS_PvlColorBar.fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				 fset_OnChange( _value ) ;
			}

			#endregion fset

			#endregion protected

			#region properties


			/// <summary>
			///   Current value.
			/// </summary>
			public double Value { 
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
			///   Include alpha value.
			/// </summary>
			public bool Alpha { 
				get { 
					return fget_Alpha(
					);
				}
				set { 
					fset_Alpha( value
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

			public DRAROVEL_PvlColorBar(
				DRAROVEL_PvlContext _context
			) : 
			base( _context) 
			{ 
			}

			#endregion constructors

			#region meta

			/// <summary>
			/// Returns the shared singleton rather than a new object, so every instance reports the
			/// same MetaClass.
			/// </summary>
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

				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorBar.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorBar);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorBar(_context);;
				}

			}
			#endregion meta
		}
	}
}
