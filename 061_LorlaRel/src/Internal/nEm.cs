/*
 * A modal dialog asking whether to save before closing. It adds Save and Don't save buttons beside
 * the inherited Cancel button and hides the inherited OK and Help buttons. Both new buttons close
 * the dialog with DialogResult.OK, so a caller tells them apart by the Save property, which
 * initControls resets to false. MetaClass lets the base form code create instances of this class.
 */
namespace Internal
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using LorlaRel.RENNORIX ;
	using LorlaRel.RENNORIX.WinForms ;
	using LorlaRel.RTL ;

	internal class nEm
		: TGIS_ModalForm
	{
		private Label  lblQuery ;
		private Button btnDontSave ;
		private Button btnSave ;

		private bool   saveFlag                ;
		public class MetaClass : TGIS_ModalForm.MetaClass
		{
			public static readonly MetaClass Instance = new MetaClass();
			protected internal MetaClass()
				: base()
			{}
			public override Type ActualType()
			{
				return typeof( nEm );
			}
			public override object @new()
			{
				return new nEm();
			}
			public override object @new( bool _sizeable )
			{
				return new nEm( _sizeable );
			}
		}

		protected internal void doSaveClick( Object _sender ,
										EventArgs  _e )
		{
			// Both click handlers set the same DialogResult; only saveFlag records which button
			// was pressed.
			saveFlag = true;
			this.DialogResult = DialogResult.OK ;
		}

		protected internal void doDontSaveClick( Object _sender ,
										EventArgs  _e)
		{
			saveFlag = false;
			this.DialogResult = DialogResult.OK ;
		}

		protected internal override void initForm()
		{
			Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER);

			Size = new System.Drawing.Size(DoScale(306), DoScale(124));
			this.Name = "T_CloseForm";

		}

		protected internal override void initControls()
		{
			AnchorStyles anchorLeft, anchorRight;

			if ( RightToLeft == System.Windows.Forms.RightToLeft.Yes )
			{
				anchorLeft = AnchorStyles.Top | AnchorStyles.Right;
				anchorRight = AnchorStyles.Bottom | AnchorStyles.Left;
			}
			else
			{
				anchorLeft = AnchorStyles.Top | AnchorStyles.Left;
				anchorRight = AnchorStyles.Bottom | AnchorStyles.Right;
			}

			lblQuery = new Label();
			btnDontSave = new Button();
			btnSave = new Button();

			this.SuspendLayout();

			this.Controls.Add(lblQuery);
			this.Controls.Add(btnDontSave);
			this.Controls.Add(btnSave);

			lblQuery.Top = DoScale(18);
			lblQuery.Size = lblQuery.PreferredSize;
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(RightToLeft, null, lblQuery, DoScale(25), DoScale(100));

			lblQuery.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVEQUERY);

			// The new buttons copy the Cancel button's top and height and are placed in a chain:
			// Don't save against Cancel, then Save against Don't save, each with offset
			// -DoScale(8) and Cancel's width.
			btnDontSave.Top = btnCancel.Top;
			btnDontSave.Height = btnCancel.Height;
			btnDontSave.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_DONTSAVE);
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(RightToLeft, btnCancel, btnDontSave, -DoScale(8), btnCancel.Width);
			this.btnDontSave.Click += new EventHandler(doDontSaveClick) ;

			btnSave.Top = btnCancel.Top;
			btnSave.Height = btnCancel.Height;
			btnSave.Text = LorlaRel.RENNORIX.__Global._rsrc(LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVE);
			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl(RightToLeft, btnDontSave, btnSave, -DoScale(8), btnCancel.Width);
			this.btnSave.Click += new EventHandler(doSaveClick) ;
			// Save takes tab index 0 and is made the active control below, so it has focus when
			// the dialog opens.
			btnSave.TabIndex = 0;

			btnOK.Visible = false;
			btnHelp.Visible = false;

			this.ResumeLayout(false);

			// Reset here so each build of the controls starts with no save chosen.
			saveFlag = false;
			this.ActiveControl = btnSave;
		}

		public Boolean Save
		{
			get { return saveFlag; }
		}
		#region Constructors
		public nEm()
			: base()
		{
		}

		public nEm( Boolean   _sizeable )
			: base( _sizeable )
		{
		}
		#endregion Constructors
		#region Properties
		#endregion Properties

		#region Overrides
		///<summary>
		///   Get a MetaClass for this class.
		///</summary>
		public override TGIS_ModalForm.MetaClass GetMetaClass()
		{
			// Returns the shared singleton, so every nEm instance reports the same MetaClass.
			return nEm.MetaClass.Instance;
		}
		#endregion Overrides

	}
}
