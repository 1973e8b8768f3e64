using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX.PVL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	/// Error dialog.
	/// </summary>
	public class DRAROVEL_ErrorDialog : DRAROVEL_PvlErrorDialog
	{
		/// <summary>
		/// Text and title are stored here and passed to MessageBox only when Execute runs.
		/// </summary>
		internal string dialogText ;
		internal string dialogTitle ;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_ErrorDialog( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
		}

		/// <inheritdoc/>
		public override void Execute(
		)
		{
			// The box always shows a single OK button, so no result is returned. The dialog has no
			// owner window, and oParent is not used.
			MessageBox.Show( dialogText, dialogTitle, MessageBoxButtons.OK, MessageBoxIcon.Error ) ;
		}

		/// <inheritdoc/>
		protected internal override System.String fget_Text()
		{
			return dialogText ;
		}

		/// <inheritdoc/>
		protected internal override void fset_Text(
			System.String _value
		)
		{
			dialogText = _value ;
		}

		/// <inheritdoc/>
		protected internal override System.String fget_Title()
		{
			return dialogTitle ;
		}

		/// <inheritdoc/>
		protected internal override void fset_Title(
			System.String _value
		)
		{
			dialogTitle = _value ;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same factory.
			return DRAROVEL_ErrorDialog.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlErrorDialog.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_ErrorDialog.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_ErrorDialog.MetaClass();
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
				// The factory keeps no reference; each call returns a fresh dialog.
				return new DRAROVEL_ErrorDialog( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_ErrorDialog );
			}
		}  // MetaClass

	}
}
