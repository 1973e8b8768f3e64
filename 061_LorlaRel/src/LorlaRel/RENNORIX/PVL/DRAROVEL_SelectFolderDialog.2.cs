using System;

using LorlaRel.RENNORIX.PVL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	/// System Select Folder Dialog.
	/// </summary>
	public class DRAROVEL_SelectFolderDialog : DRAROVEL_PvlSelectFolderDialog
	{
		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_SelectFolderDialog( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
			// Created once here, so the selected path persists between calls to Execute.
			oForm = new System.Windows.Forms.FolderBrowserDialog();
		}

		/// <inheritdoc/>
		protected internal override string fget_Directory(
		)
		{
			// The cast depends on oForm being the FolderBrowserDialog created in the constructor.
			return ( oForm as System.Windows.Forms.FolderBrowserDialog ).SelectedPath;
		}

		/// <inheritdoc/>
		protected internal override void fset_Directory(
			string _value
		)
		{
			( oForm as System.Windows.Forms.FolderBrowserDialog ).SelectedPath = _value;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlModalResult Execute()
		{
			// Only DialogResult.OK counts as success; closing the dialog any other way is reported
			// as Cancel. When oParent is not a Control, the dialog opens with a null owner.
			if ( ( oForm as System.Windows.Forms.FolderBrowserDialog ).ShowDialog( oParent as System.Windows.Forms.Control ) == System.Windows.Forms.DialogResult.OK )
				return DRAROVEL_PvlModalResult.OK;
			else
				return DRAROVEL_PvlModalResult.Cancel;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same factory.
			return DRAROVEL_SelectFolderDialog.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlSelectFolderDialog.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_SelectFolderDialog.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_SelectFolderDialog.MetaClass();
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
				return new DRAROVEL_SelectFolderDialog( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_SelectFolderDialog );
			}
		}  // MetaClass

	}
}
