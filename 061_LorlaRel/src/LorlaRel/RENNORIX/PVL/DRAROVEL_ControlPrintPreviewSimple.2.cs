using System;

using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX.WinForms;

using RTL = LorlaRel.RTL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	///   System editor ControlPrintPreviewSimple dialog.
	/// </summary>
	public class DRAROVEL_ControlPrintPreviewSimple : DRAROVEL_PvlControlPrintPreviewSimple
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_ControlPrintPreviewSimple( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
			// The form is owned by this wrapper and released in doDestroy.
			oForm = new LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple( );
		}

		/// <inheritdoc/>
		protected internal override IGIS_Viewer fget_GIS_Viewer()
		{
			// The setter needs a concrete DRAROVEL_ViewerWnd, so an IGIS_ViewerWnd of another type
			// makes the setter throw InvalidCastException.
			return ( IGIS_ViewerWnd )( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple ).GIS_Viewer ;
		}


		/// <inheritdoc/>
		protected internal override void fset_GIS_Viewer(
			IGIS_ViewerWnd _GIS
		)
		{
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).GIS_Viewer = ( DRAROVEL_ViewerWnd )_GIS;
		}

		/// <inheritdoc/>
		public override void Preview(
			)
		{
			// The form needs a ref scale; this overload starts it at zero and discards the result,
			// so callers get no scale back.
			double dummy = 0d;
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview( ( DRAROVEL_PrintManagerAbstract )null, "", ref dummy );
		}

		/// <inheritdoc/>
		public override void Preview(
			ref double _scale
		)
		{
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview( ( DRAROVEL_PrintManagerAbstract )null, "", ref _scale );
		}

		/// <inheritdoc/>
		public override void Preview(
			DRAROVEL_PrintManagerAbstract _printManager
		)
		{
			// As above: the scale starts at zero and is dropped. The empty string is passed as the
			// custom page in every overload that takes no page.
			double dummy = 0d;
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview( _printManager, "", ref dummy );
		}

		/// <inheritdoc/>
		public override void Preview(
			DRAROVEL_PrintManagerAbstract _printManager,
			ref double _scale
		)
		{
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview( _printManager, "", ref _scale );
		}

		/// <inheritdoc/>
		public override void Preview(
			DRAROVEL_PrintManagerAbstract _printManager,
			string _customPage,
			ref double _scale
		)
		{
			(oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlPrintPreviewSimple).Preview( _printManager, _customPage, ref _scale );
		}

		/// <inheritdoc/>
		protected internal override void doDestroy()
		{
			// FreeObject takes a ref argument and may reset it, so a local is passed and written
			// back to oForm before the base cleanup runs.
			Object frm = oForm ;
			RTL.__Global.FreeObject( ref frm );
			oForm = frm ;
			base.doDestroy();
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same factory.
			return DRAROVEL_ControlPrintPreviewSimple.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlControlPrintPreviewSimple.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_ControlPrintPreviewSimple.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_ControlPrintPreviewSimple.MetaClass();
			}

			/// <summary>
			/// Standard constructor.
			/// </summary>
			protected internal MetaClass()
			{
			}

			/// <inheritdoc/>
			public override Object @new(
				Object _owner,
				DRAROVEL_PvlSystemForm _self
			)
			{
				return new DRAROVEL_ControlPrintPreviewSimple( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_ControlPrintPreviewSimple );
			}
		}  // MetaClass

	}
}
