using System ;
using System.ComponentModel ;
using System.Windows.Forms ;

using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX.WinForms
{
	/// <summary>
	///   Close form.
	/// </summary>
	internal class T_CloseForm : DRAROVEL_ModalForm
	{
        private System.Windows.Forms.Label  LbEndedit   ;
        private System.Windows.Forms.Button BtnSave     ;
        private System.Windows.Forms.Button BtnDontSave ;

        protected internal void btnSaveClick(Object _obj, EventArgs _e)
	    {
            fSave = true ;
            DialogResult = DialogResult.OK ;
        }

        protected internal void btnDontSaveClick( Object _obj, EventArgs _e)
	    {
            fSave = false ;
	        DialogResult = DialogResult.OK ;
	    }

	    protected internal override void initForm()
		{
			Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER ) ;

			Size = new System.Drawing.Size(ppiFix( 306 ), ppiFix( 124 ) );
            Name = "T_CloseForm" ;
		}

		protected internal override void initControls()
		{
			AnchorStyles lanchor, ranchor ;
			if ( RightToLeft == RightToLeft.Yes ) { 
					lanchor = AnchorStyles.Top    | AnchorStyles.Right     ;
					ranchor = AnchorStyles.Bottom | AnchorStyles.Left  ; 
			}
			else {
					lanchor = AnchorStyles.Top    | AnchorStyles.Left     ;
					ranchor = AnchorStyles.Bottom | AnchorStyles.Right  ; 
			}

            LbEndedit    = new System.Windows.Forms.Label() ;
            BtnSave    = new System.Windows.Forms.Button() ;
            BtnDontSave   = new System.Windows.Forms.Button() ;

            SuspendLayout();

            Controls.Add( LbEndedit    ) ;
            Controls.Add( BtnDontSave   ) ;
            Controls.Add( BtnSave    ) ;

            LbEndedit.Top    = ppiFix( 18 ) ;
            LbEndedit.Size   = LbEndedit.PreferredSize ;
            WinForms.__Global.PlaceControl(
              RightToLeft,
              null,
              LbEndedit,
              ppiFix( 25 ),
              ppiFix( 100 )
            );
            LbEndedit.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVEQUERY );

			BtnDontSave.Top     = btnCancel.Top ;
			BtnDontSave.Height  = btnCancel.Height ;
            BtnDontSave.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_DONTSAVE );

			WinForms.__Global.PlaceControl(
				RightToLeft,
				btnCancel,
				BtnDontSave,
				- ppiFix( 8 ),
				btnCancel.Width
				);

            BtnDontSave.Click += new EventHandler(btnDontSaveClick);

			BtnSave.Top     = btnCancel.Top ;
			BtnSave.Height  = btnCancel.Height ;
            BtnSave.Text = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_TPL_DESIGNER_CLOSE_SAVE );

			WinForms.__Global.PlaceControl(
				RightToLeft,
				BtnDontSave,
				BtnSave,
				- ppiFix( 8 ),
				btnCancel.Width
				);

            BtnSave.Click += new EventHandler(btnSaveClick);
            BtnSave.TabIndex = 0;

            btnOK.Visible = false ;
            btnHelp.Visible = false ;

            this.ResumeLayout(false);

            fSave = false ;
            ActiveControl = BtnSave ;
		}

        private bool fSave = false ;

        public bool Save {
            get {
                return fSave ;
            }
        }

        public override DRAROVEL_ModalForm.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public new class MetaClass : DRAROVEL_ModalForm.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass() : base() { }

            public override Type ActualType()
            {
                return typeof(T_CloseForm);
            }

            public override object @new()
            {
                return new T_CloseForm();
            }

            public override object @new(bool _sizeable)
            {
                return new T_CloseForm(_sizeable);
            }
        }

        public T_CloseForm()
        {
        }

        public T_CloseForm(bool _sizeable)
            : base(_sizeable)
        {
        }
    }
}

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    /// Extend Tabctrl behaviour.
    /// </summary>
    internal class T_ViewerTab : System.Windows.Forms.TabControl {
			protected override void OnKeyDown(
				System.Windows.Forms.KeyEventArgs a
			) {
        switch ( a.KeyCode ) {
          case System.Windows.Forms.Keys.Left  :
          case System.Windows.Forms.Keys.Right :
            a.Handled = true ;
            break;
          default :
            break;
        }
				base.OnKeyDown( a );
			}

    }
}


namespace LorlaRel.RENNORIX.WinForms
{
    [ToolboxItem( false )]
	internal class T_PanelSelectorProjections : System.Windows.Forms.Panel {
	
		private System.Windows.Forms.Panel selectPanel ;
		private System.Windows.Forms.Panel thumbPanel  ;
        
		protected override void OnResize(
			EventArgs       _e
	   ) {
			if ( selectPanel != null && thumbPanel != null )
			{ 
				selectPanel.Size = new System.Drawing.Size( Width, (int)RTL.__Global.RoundS( 0.20555555555555555 * Height ) );
				thumbPanel.Size  = new System.Drawing.Size( Width, (int)RTL.__Global.RoundS( 0.3011111111111111 * Height ) );
			}
	    }

		public System.Windows.Forms.Panel SelectPanel { 
			get { 
			   return selectPanel ; 
			} 
			set { 
			     selectPanel = value ; 
			} 
		}

		public System.Windows.Forms.Panel ThumbPanel { 
			get { 
			   return thumbPanel ; 
			} 
			set { 
			     thumbPanel = value ; 
			} 
		}
	}
}

namespace LorlaRel.RENNORIX.WinForms
{
    internal class T_SettingsFocus
    {
        public static void SetFocus()
        {
            if (__Global.Settings.Source.ActiveControl != __Global.Settings.Utils)
                __Global.Settings.Source.ActiveControl = __Global.Settings.Utils;
        }
    }
}
