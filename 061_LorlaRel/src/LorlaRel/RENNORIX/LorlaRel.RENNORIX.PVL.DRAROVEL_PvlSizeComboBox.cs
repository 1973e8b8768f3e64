/*
 * Specialises the shared combo box for sizes, with a platform object created under the key
 * "SizeComboBox" and three ways to populate it: Fill with four flags, FillRealWorldUnits with one,
 * and FillAggregation with none. Each of these only forwards to PlatformControl. Value, Fields and
 * OnChange come from the base class, whose accessors cast oPlatform to IGIS_PvlCustomComboBox, so
 * the same platform object must satisfy both interfaces.
 */
using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX
{
	namespace PVL
	{
		public class DRAROVEL_PvlSizeComboBox : DRAROVEL_PvlCustomComboBox, IGIS_PvlSizeComboBox
		{
			#region protected 

			protected internal override void doCreate(
				DRAROVEL_PvlContext _context
			) {
				oPlatform = _context.oPlatform.CreateObject(this, "SizeComboBox");
			}

			internal  IGIS_PvlSizeComboBox PlatformControl {
			get {
					// <summary>
					//  Overridden platform control object.
					// </summary>
					return (IGIS_PvlSizeComboBox)oPlatform;
			  }
			}

			#endregion protected

			#region public

			/// <summary>
			/// The four flags are passed in order and unchanged; nothing here checks combinations
			/// of them.
			/// </summary>
			public void Fill(
				bool _forSymbol,
				bool _forLine,
				bool _field,
				bool _renderer
			) { 
				PlatformControl.Fill( _forSymbol, _forLine, _field, _renderer
				);
			}

			public void FillRealWorldUnits(
				bool _field
			) { 
				PlatformControl.FillRealWorldUnits( _field
				);
			}

			public void FillAggregation(
			) { 
				PlatformControl.FillAggregation(
				);
			}

			#endregion public

			#region properties


			/// <summary>
			///   Available fields.
			/// </summary>
			public LorlaRel.RTL.TStringList Fields { 
				// Hides the inherited Fields only to forward to it, so the list still ends up in
				// fset_Fields on the base class.
				get { 
					return base.Fields;
				}
				set { 
					base.Fields = value;
				}
			}

			#endregion properties

			#region constructors

			public DRAROVEL_PvlSizeComboBox(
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
					Instance = new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox.MetaClass(
					);
				}
				public override System.Type ActualType(
				)
				{
					return typeof(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox);
				}

				public object @new(
					DRAROVEL_PvlContext _context
				) {
					return new LorlaRel.RENNORIX.PVL.DRAROVEL_PvlSizeComboBox(_context);;
				}

			}
			#endregion meta
		}
	}
}
