using System;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
	public class DRAROVEL_ControlLegendBMP : DRAROVEL_ModalForm
	{

	   public new class MetaClass : global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass
	   {

	         /// <summary>
	         /// A single shared MetaClass, created once by the static constructor.
	         /// </summary>
	         public static new readonly DRAROVEL_ControlLegendBMP.MetaClass Instance ;
		
	         protected internal MetaClass()
	            : base()
	         {
	         }

	         static MetaClass()
	         {
	            Instance = new DRAROVEL_ControlLegendBMP.MetaClass();
	         }
            
			/// <summary>
            ///   Return actual Type.
            /// </summary>
            /// <returns>
            ///   Actual Type.
            /// </returns>
		    public override System.Type ActualType()
		    {
		        return typeof( global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendBMP );
		    }

			/// <summary>
            ///   Create class instance.
            /// </summary> 
            /// <returns>
            ///   New instance.
            /// </returns>
            public override object @new()
            {
                return new global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendBMP() ;
            }

			/// <summary>
            ///   Create class instance.
            /// </summary>
            /// <param name="_sizeable">
            ///   if true form may be resizable (BorderStyle = bsSizeable)
            /// </param>
            /// <returns>
            ///   New instance.
            /// </returns>
            public override object @new( bool _sizeable )
            {
                return new global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendBMP(_sizeable) ;
            }
       } // endclass MetaClass
        
       /// <summary>
       ///   Obtain an interface MetaClass for object.
       /// </summary>
       /// <returns>
       ///   MetaClass interface.
       /// </returns>
       public override global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ModalForm.MetaClass GetMetaClass()
       {
           return global::LorlaRel.RENNORIX.WinForms.DRAROVEL_ControlLegendBMP.MetaClass.Instance;
       }

	
		public System.Windows.Forms.Button btnSelectFile ;
		public System.Windows.Forms.OpenFileDialog dlgOpen ;
		public System.Windows.Forms.Panel pnlMain ;
		public System.Windows.Forms.Label pnlText ;
		public System.Windows.Forms.PictureBox imgBitmap ;
		internal LorlaRel.RENNORIX.DRAROVEL_Bitmap FBitmap  ;


		/// <summary>
		///   Event handler method.
		/// </summary>
		/// <param name="sender">
		///   who called the method
		/// </param>
		/// <param name="e">
		///   Event parameters
		/// </param>
		public void btnSelectFile_Click(
			object sender,
			System.EventArgs e
		)
		{
			// Cancelling the file dialog leaves the current image unchanged.
			if ( dlgOpen.ShowDialog() != System.Windows.Forms.DialogResult.OK )
				return;
			
			try {
				DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap() ;
				bmp.Transparent = false ;
				try {
					bmp.LoadFromFile( dlgOpen.FileName ) ;
					Bitmap = bmp ;
				}
				finally {
					// The setter copies the loaded image into FBitmap, so this temporary is always
					// released, whether loading worked or not. FreeObject takes a ref object, so
					// the value goes through a local and is read back afterwards.
					object obj = bmp ;
					LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
					bmp = obj as DRAROVEL_Bitmap ;
				}
			}
			catch( System.Exception ) {
				// A file that cannot be loaded clears the image and shows the "none" note instead
				// of raising an error.
				Bitmap = null ;
			}
		}
		/// <summary>
		///   Set the bitmap.
		/// </summary>
		/// <param name="_value">
		///  Image
		/// </param>
		protected internal void fset_Bitmap(
			DRAROVEL_Bitmap _value
		)
		{
			// Null releases the stored copy and swaps the picture for the "none" label. Only one
			// of the two docked controls is visible at a time.
			if ( _value == null ) {
				object obj = FBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				FBitmap = obj as DRAROVEL_Bitmap ;
				imgBitmap.Image = null ;
				imgBitmap.Visible = false ;
				pnlText.Visible = true ;
			}
			else
			{
				if ( FBitmap == null )
					FBitmap = new DRAROVEL_Bitmap() ;

				// FBitmap is reused and its content replaced, so the PictureBox never holds the
				// caller's object.
				FBitmap.Assign( _value ) ;
				// Forced after Assign so the stored copy is always opaque, whatever _value
				// carried.
				FBitmap.Transparent = false ;
				// The PictureBox shows FBitmap's own native bitmap, so FBitmap must stay alive
				// while it is displayed.
				imgBitmap.Image = FBitmap.NativeBitmap as System.Drawing.Bitmap ;
				imgBitmap.Visible = true ;
				pnlText.Visible = false ;
			}
		}

	   /// <summary>
       ///  Initialize self controls.
       /// </summary>
       protected internal override void initForm(
	      )
       {
			this.ClientSize = new System.Drawing.Size( ppiFix( 260 ), ppiFix( 212 ) );
			// OK has the initial focus.
			this.ActiveControl = btnOK;
			this.Name = "DRAROVEL_ControlLegendBMP" ;
			this.Text = global::LorlaRel.RENNORIX.__Global._rsrc( global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGBITMAP );
       }

		/// <summary>
        /// Initialize self controls.
        /// </summary>
		protected internal override void initControls(
			)
		{
			this.pnlMain			= new System.Windows.Forms.Panel() ;
			this.pnlText            = new System.Windows.Forms.Label() ;
			this.imgBitmap			= new System.Windows.Forms.PictureBox() ;
			this.btnSelectFile      = new System.Windows.Forms.Button() ;

			this.dlgOpen            = new System.Windows.Forms.OpenFileDialog() ;
			// Layout of the panel's children is held until they are all placed.
			// ResumeLayout(false) then skips an immediate layout pass.
			this.pnlMain.SuspendLayout() ;

			// Select file button
			this.Controls.Add( this.btnSelectFile ) ;

			this.Controls.Add( this.pnlMain ) ;

			// Select file button
			var pnt = this.btnSelectFile.Location ;
			// Only Y and Height are set directly. The horizontal placement goes through
			// PlaceControl with RightToLeft.
			pnt.Y = ppiFix( 8 ) ;
			this.btnSelectFile.Location = pnt ;

			var sz = this.btnSelectFile.Size ;
			sz.Height = ppiFix( 25 ) ;
			this.btnSelectFile.Size = sz ;

			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, this.btnSelectFile, ppiFix ( 8 ), ppiFix( 75 ) ) ;
			
			this.btnSelectFile.TabIndex     = 0 ;
			this.btnSelectFile.Text		    = global::LorlaRel.RENNORIX.__Global._rsrc( global::LorlaRel.RENNORIX.__Global.GIS_RS_BTN_SELECT );
			this.btnSelectFile.Click        += new System.EventHandler( this.btnSelectFile_Click ) ;


			// Our panel
			this.pnlMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;

			this.pnlMain.Controls.Add( this.pnlText ) ;
			this.pnlMain.Controls.Add( this.imgBitmap ) ;

			pnt = pnlMain.Location ;
			pnt.Y = ppiFix( 8 ) ;
			this.pnlMain.Location = pnt ;

			sz = this.pnlMain.Size ;
			sz.Height = ppiFix( 153 ) ;
			this.pnlMain.Size = sz ;

			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, this.pnlMain, ppiFix ( 90 ), ppiFix( 162 ) ) ;
			// A 1-pixel padding keeps the Fill-docked children inside the FixedSingle border.
			this.pnlMain.Padding = new System.Windows.Forms.Padding( 1 ) ;
			this.pnlMain.TabIndex = 1 ;
			

			// Text panel
			this.pnlText.Dock = System.Windows.Forms.DockStyle.Fill ;

			pnt = this.pnlText.Location ;
			pnt.Y = ppiFix( 1 ) ;
			this.pnlText.Location = pnt ;

			sz = this.pnlText.Size ;
			sz.Height = ppiFix( 135 ) ;
			this.pnlText.Size = sz ;

			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, this.pnlText, ppiFix ( 1 ), -1 ) ;

			this.pnlText.TabIndex = 1 ;
			this.pnlText.Text = global::LorlaRel.RENNORIX.__Global._rsrc( global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_NONE );
			this.pnlText.TextAlign  = System.Drawing.ContentAlignment.MiddleCenter ;

			// Image
			this.imgBitmap.Dock = System.Windows.Forms.DockStyle.Fill ;
			this.imgBitmap.Name = "imgBitmap" ;
			
			pnt = this.imgBitmap.Location ;
			pnt.Y = ppiFix( 1 ) ;
			this.imgBitmap.Location = pnt ;

			sz = this.imgBitmap.Size ;
			sz.Height = ppiFix( 135 ) ;
			this.imgBitmap.Size = sz ;

			LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null,  this.imgBitmap, ppiFix ( 1 ), -1 ) ;
			this.imgBitmap.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
			this.imgBitmap.TabIndex = 0 ;
			this.imgBitmap.TabStop = false ;


			// Buttons
			this.btnHelp.TabIndex       = 2 ;
			// Tab order: select button 0, panel 1, help 2, OK 3, cancel 4.
			this.btnCancel.TabIndex     = 4 ;
			this.btnOK.TabIndex         = 3 ;

			// The help button is shown only when helpEvent holds a handler.
			this.btnHelp.Visible = ( helpEvent != null );

			if ( this.RightToLeft  == System.Windows.Forms.RightToLeft.Yes )
				LorlaRel.RENNORIX.WinForms.__Global.PlaceControl( this.RightToLeft, null, this.btnHelp, ppiFix( 8 ), this.Width - btnOK.Left - btnOK.Width - 2 * ppiFix( 8 ) ) ;
			else
				this.btnHelp.Width          = this.btnOK.Left - 2 * ppiFix( 8 ) ;

			this.pnlMain.ResumeLayout( false ) ; 

			// Initial values
			FBitmap = null;

			dlgOpen.Filter = global::LorlaRel.RENNORIX.__Global._rsrc( global::LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGBITMAP_FILTER );
		}// endmethod initControls

       /// <summary>
       ///   Release all allocated resources.
       /// </summary>
       /// <param name="_disposing">
       ///   if true, releases managed objects 
       /// </param>
       protected override void Dispose( bool _disposing )
       {
			// uponDestroy makes FBitmap be released only once, even when Dispose runs more than
			// once. The base call always runs.
			if ( !uponDestroy )
			{
				uponDestroy = true;
				object obj = FBitmap ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				FBitmap = obj as DRAROVEL_Bitmap ;
			}

            base.Dispose( _disposing ) ;
       }


       /// <summary>
       ///   Run input box.
       /// </summary>
       /// <param name="_path">
       ///   Path for file to be displayed
       /// </param>
       /// <param name="_onhelp">
	   ///   Event procedure to be invoked if Help selected
       /// </param>
       /// <returns>
       ///   Modal result.
       /// </returns>
       public System.Windows.Forms.DialogResult Execute(
		  string _path,
		  LorlaRel.RENNORIX.DRAROVEL_HelpEvent _onhelp
       )
       {
			helpEvent = _onhelp ;

			// Set again here because initControls ran before this help handler was known.
			this.btnHelp.Visible = ( helpEvent != null );
			// The file dialog then opens on the current file.
			dlgOpen.FileName = _path ;

			DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap() ;
			bmp.Transparent = false ;
			try {
				// An empty path, or one that fails to load, opens the dialog with no image rather
				// than failing.
				if ( ! LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) {
					bmp.LoadFromFile( _path ) ;
					// This sets both image and label visibility. Both start visible, so this must
					// happen before ShowDialog.
					Bitmap = bmp ;
				}
				else
					Bitmap = null ;

			}
			catch( System.Exception ) {
				Bitmap = null ;
			}
			finally {
				object obj = bmp ;
				LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
				bmp = obj as DRAROVEL_Bitmap ;
			}

			// Callers read Bitmap after an OK result.
			return this.ShowDialog() ;
       }


       /// <summary>
       ///   Run input box without event interface.
       /// </summary>
       /// <param name="_path">
       ///   Path for file to be displayed
       /// </param>
       /// <returns>
       ///   Modal result.
       /// </returns>
       public System.Windows.Forms.DialogResult Execute(
          string _path
       )
       {
		  return this.Execute( _path, null ) ;	
       }


       /// <summary> 
       ///   System.Drawing.Bitmap data . 
       /// </summary>
	   /// <remarks>
	   ///   <see cref="DRAROVEL_Bitmap"/> closely relates to the native
	   ///   System.Drawing.Bitmap class.
	   /// </remarks>
       public DRAROVEL_Bitmap Bitmap  
       {
          get{
				return FBitmap;
			}
          set { 
				fset_Bitmap( value );
			}
       }

		/// <summary>
		/// Create an instance.
		/// </summary>
		public DRAROVEL_ControlLegendBMP()
			: base()
		{
		}
		
		/// <summary>
        /// Create an instance.
        /// </summary>
		/// <param name="_sizeable">
		///   if true form may be resizable (BorderStyle = bsSizeable)
		/// </param>
		public DRAROVEL_ControlLegendBMP(bool _sizeable)
			: base(_sizeable)
		{
		}

	} // endclass DRAROVEL_ControlLegendBMP
    
} // end namespace

//=============================================================================
// End of file
//=============================================================================
