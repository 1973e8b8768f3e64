using System;

using LorlaRel.RENNORIX.PVL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	/// System File Save Dialog.
	/// </summary>
	public class DRAROVEL_SaveDialog : DRAROVEL_PvlSaveDialog
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_SaveDialog( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
			// The Windows Forms dialog is created once here and reused, so Filter and FileName
			// persist between calls to Execute.
			oForm = new System.Windows.Forms.SaveFileDialog();
		}

		/// <inheritdoc/>
		protected internal override System.String fget_Filter()
		{
			// The cast depends on oForm being the SaveFileDialog created in the constructor; any
			// other object gives null and a NullReferenceException.
			return ( oForm as System.Windows.Forms.SaveFileDialog ).Filter;
		}

		/// <inheritdoc/>
		protected internal override void fset_Filter(
			System.String _value
		)
		{
			( oForm as System.Windows.Forms.SaveFileDialog ).Filter = _value;
		}

		/// <inheritdoc/>
		protected internal override System.String fget_FileName()
		{
			return ( oForm as System.Windows.Forms.SaveFileDialog ).FileName;
		}

		/// <inheritdoc/>
		protected internal override void fset_FileName(
			System.String _value
		)
		{
			( oForm as System.Windows.Forms.SaveFileDialog ).FileName = _value;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlModalResult Execute(
		)
		{
			// Only DialogResult.OK counts as success; closing the dialog any other way is reported
			// as Cancel. When oParent is not a Control, the dialog opens with a null owner.
			if ( ( oForm as System.Windows.Forms.SaveFileDialog ).ShowDialog( oParent as System.Windows.Forms.Control ) == System.Windows.Forms.DialogResult.OK )
				return DRAROVEL_PvlModalResult.OK;
			else
				return DRAROVEL_PvlModalResult.Cancel;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same factory.
			return DRAROVEL_SaveDialog.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlSaveDialog.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_SaveDialog.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_SaveDialog.MetaClass();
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
				// The factory keeps no reference; each call returns a fresh dialog with its own
				// system form.
				return new DRAROVEL_SaveDialog( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_SaveDialog );
			}
		}  // MetaClass

	}
}
