/*
 * Wraps a colour-wheel control whose colour, change handler and hue conversion are all served by a
 * platform object created under the key "ColorWheel". Color and OnChange run from the public
 * property through the protected internal fget_/fset_ pair to PlatformControl, and the explicit
 * IGIS_PvlColorWheel members call the same pair. HueToRGB is a pass-through query with no local
 * state. MetaClass supplies the singleton that GetMetaClass returns and a factory for new
 * instances.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlColorWheel : DRAROVEL_PvlControl, IGIS_PvlColorWheel
		{
			#region protected 

			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "ColorWheel");
			}

			/// <summary>
			/// The cast happens on each access, which costs a type check every time but never holds
			/// a stale reference to an earlier platform object.
			/// </summary>
			internal  IGIS_PvlColorWheel PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlColorWheel)oPlatform;
			  }
			}
			#region fget

			protected internal DRAROVEL_Color fget_Color(
			) {
				return PlatformControl.fget_Color();
			}

			DRAROVEL_Color IGIS_PvlColorWheel.fget_Color(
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

			void IGIS_PvlColorWheel.fset_Color(
				DRAROVEL_Color _value
			) {
				 fset_Color( _value ) ;
			}

			#endregion fset
			#region fget

			protected internal DRAROVEL_PvlEvent fget_OnChange(
			) {
				return PlatformControl.fget_OnChange();
			}

			DRAROVEL_PvlEvent IGIS_PvlColorWheel.fget_OnChange(
			) {
				return fget_OnChange();
			}

			#endregion fget
			#region fset

			/// <summary>
			/// Stores the handler on the platform object only; a null value is passed on as is, and
			/// this class keeps no copy of its own.
			/// </summary>
			protected internal void fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				PlatformControl.fset_OnChange(_value);
			}

			void IGIS_PvlColorWheel.fset_OnChange(
				DRAROVEL_PvlEvent _value
			) {
				 fset_OnChange( _value ) ;
			}

			#endregion fset

			#endregion protected

			#region public

			/// <summary>
			/// Hands the hue to the platform object unchanged: no range check or wrap-around is
			/// done here, so the caller gets whatever the platform does with values outside its
			/// expected range.
			/// </summary>
			public DRAROVEL_PvlRGBVal HueToRGB(
				double _hue
			) {
				DRAROVEL_PvlRGBVal RESULT = PlatformControl.HueToRGB( _hue
				);
				return RESULT;
			}

			#endregion public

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

			public DRAROVEL_PvlColorWheel(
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

				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorWheel.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorWheel);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorWheel(_context);;
				}

			}
			#endregion meta
		}
	}
}
