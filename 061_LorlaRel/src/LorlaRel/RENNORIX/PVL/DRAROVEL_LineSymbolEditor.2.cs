using System;

using LorlaRel.RENNORIX.PVL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.WinForms;

using RTL = LorlaRel.RTL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	///   System editor LineSymbol dialog.
	/// </summary>
	public class DRAROVEL_LineSymbolEditor : DRAROVEL_PvlLineSymbolEditor
	{

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_LineSymbolEditor( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
			// The form is owned by this wrapper and released in doDestroy.
			oForm = new LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor( true );
		}

		/// <inheritdoc/>
		protected internal override System.String fget_Symbol()
		{
			// The cast depends on oForm still holding the editor form; after doDestroy it gives
			// null.
			return ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Symbol ;
		}

		/// <inheritdoc/>
		protected internal override void fset_Symbol(
			System.String _symbol
		)
		{
			( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Symbol = _symbol ;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlModalResult Execute(
			System.String _path ,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			// The typed local picks the DRAROVEL_HelpEvent overload; a bare null would be ambiguous.
			DRAROVEL_HelpEvent oHelp = null ;
			return Execute( _path, oHelp, _proc );
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlModalResult Execute(
			System.String _path ,
			DRAROVEL_HelpEvent _onhelp ,
			Action<DRAROVEL_PvlModalResult> _proc
		)
		{
			DRAROVEL_PvlModalResult res ;
			// The form runs modally, so the callback below fires only after the form closes, on
			// the same thread.
			System.Windows.Forms.DialogResult dlgres = ( oForm as LorlaRel.RENNORIX.WinForms.DRAROVEL_LineSymbolEditor ).Execute( _path, _onhelp ) ;

			// OK and Cancel map directly to their counterparts; any other DialogResult becomes
			// None.
			if ( dlgres == System.Windows.Forms.DialogResult.OK )
				res = DRAROVEL_PvlModalResult.OK;
			else
				if ( dlgres == System.Windows.Forms.DialogResult.Cancel )
					res = DRAROVEL_PvlModalResult.Cancel;
				else
					res = DRAROVEL_PvlModalResult.None;

			// The callback is optional and gets the same value that is returned.
			if ( _proc != null )
				_proc( res );

			return res;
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
			return DRAROVEL_LineSymbolEditor.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlLineSymbolEditor.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_LineSymbolEditor.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_LineSymbolEditor.MetaClass();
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
				return new DRAROVEL_LineSymbolEditor( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_LineSymbolEditor );
			}
		}  // MetaClass

	}
}
