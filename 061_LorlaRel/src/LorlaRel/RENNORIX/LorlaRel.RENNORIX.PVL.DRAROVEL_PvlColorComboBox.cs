/*
 * Specialises the shared combo box for colours: doCreate builds the platform object under the key
 * "ColorComboBox", and the two Fill overloads hand their flags, plus an optional string list,
 * straight to it. Value, Fields and OnChange are inherited, and those inherited members cast the
 * same oPlatform to IGIS_PvlCustomComboBox. The created object therefore has to satisfy that
 * interface as well as IGIS_PvlColorComboBox.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlColorComboBox : DRAROVEL_PvlCustomComboBox, IGIS_PvlColorComboBox
		{
			#region protected 

			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "ColorComboBox");
			}

			internal  IGIS_PvlColorComboBox PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlColorComboBox)oPlatform;
			  }
			}

			#endregion protected

			#region public

			public void Fill(
				bool _field,
				bool _renderer
			) { 
				PlatformControl.Fill( _field, _renderer
				);
			}

			public void Fill(
				bool _field,
				bool _renderer,
				LorlaRel.RTL.TStringList _values
			) { 
				PlatformControl.Fill( _field, _renderer, _values
				);
			}

			#endregion public

			#region properties


			/// <summary>
			///   Available fields.
			/// </summary>
			public LorlaRel.RTL.TStringList Fields { 
				// Hides the inherited Fields but forwards to it, so reads and writes still reach
				// the platform object through fget_Fields and fset_Fields.
				get { 
					return base.Fields;
				}
				set { 
					base.Fields = value;
				}
			}
			#endregion properties

			#region constructors

			public DRAROVEL_PvlColorComboBox(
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

			public new class MetaClass : DRAROVEL_PvlCustomComboBox.MetaClass
			{
				public static readonly MetaClass Instance;
				protected internal MetaClass(
				) {
				}

				static MetaClass(
				)
				{
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox);
				}

				/// <summary>
				/// Builds a fresh control through the public constructor; nothing is cached, so
				/// each call gives a new instance.
				/// </summary>
				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlColorComboBox(_context);;
				}

			}
			#endregion meta
		}
	}
}
