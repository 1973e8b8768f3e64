using System;
using System.Windows.Forms;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace lorlarel.rennorix.pvl
{
	/// <summary>
	/// Message dialog with Yes/No options.
	/// </summary>
	public class DRAROVEL_OptionDialog : DRAROVEL_PvlOptionDialog
	{
		/// <summary>
		/// Held here rather than in a form, because MessageBox is created only while Execute runs.
		/// </summary>
		internal string dialogText ;

		/// <summary>
		/// Standard constructor.
		/// </summary>
		/// <param name="_owner">Initial owner</param>
		/// <param name="_self">Proxy container</param>
		public DRAROVEL_OptionDialog( Object _owner, DRAROVEL_PvlSystemForm _self )
			: base( _owner, _self )
		{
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
		public override DRAROVEL_PvlModalResult Execute(
		)
		{
			// The caption always comes from the question resource and cannot be set by the caller.
			// Any answer other than Yes, including closing the box, maps to No.
			return MessageBox.Show( dialogText ,
				                    __Global._rsrc( __Global.GIS_RS_DLG_QUESTION_CAPTION ),
								    MessageBoxButtons.YesNo,
								    MessageBoxIcon.Question ) == DialogResult.Yes ? DRAROVEL_PvlModalResult.Yes : DRAROVEL_PvlModalResult.No ;
		}

		/// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every instance reports the same factory.
			return DRAROVEL_OptionDialog.MetaClass.Instance ;
		}

		/// <inheritdoc/>
		public new class MetaClass : DRAROVEL_PvlOptionDialog.MetaClass
		{
			/// <summary>
			/// Singleton. To be used before executing any other method from methods group "Metaclasses".
			/// Methods group "Metaclasses" should be used instead of constructor or standard operator new.
			/// </summary>
			public static readonly DRAROVEL_OptionDialog.MetaClass Instance;

			static MetaClass()
			{
				// Built once by the static constructor, before any member of MetaClass is first
				// used.
				Instance = new DRAROVEL_OptionDialog.MetaClass();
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
				return new DRAROVEL_OptionDialog( _owner, _self ) ;
			}

			/// <inheritdoc/>
			public override Type ActualType(
			)
			{
				return typeof( DRAROVEL_OptionDialog );
			}
		}  // MetaClass

	}
}
