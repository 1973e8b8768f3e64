/*
 * Shows a modal dialog that lets the user pick an image file and see it in a preview panel,
 * keeping its own copy of the chosen bitmap. Execute puts the given path into the open dialog,
 * tries to load that path, and then shows the form. The file button loads a file the same way
 * through the open dialog. Each load fills a temporary bitmap that fset_Bitmap copies with Assign
 * and that is then freed in a finally block, so oBitmap is the only bitmap the form keeps until
 * doDestroy frees it. DoInitControls must run before Execute or fset_Bitmap, because they use the
 * dlgOpen and pnlPreview objects it creates.
 */
#define GIS_PORTABLE
namespace LorlaRel.RENNORIX.PVL {
	using System;
	
	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;
	#region ControlBitmap class
	/// <summary>
	/// Bitmap selection dialog.
	/// </summary>
	public class DRAROVEL_ControlBitmap : DRAROVEL_PvlModalForm {
		internal DRAROVEL_PvlButton btnFile;
		internal DRAROVEL_PvlOpenDialog dlgOpen;
		internal DRAROVEL_PvlPreviewPanel pnlPreview;
		/// <summary>
		/// The form's own copy of the selected bitmap, null while nothing is selected; it is
		/// released through FreeObject when cleared or when the form is destroyed.
		/// </summary>
		internal DRAROVEL_Bitmap       oBitmap;
		internal void doBtnFileClick( Object _sender ) {
			
			var frm = this;
			// If the open dialog is cancelled, the current selection and preview are left
			// unchanged.
			if( !( dlgOpen.Execute() == DRAROVEL_PvlModalResult.OK ) ) return;
			DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap(  ) ;
			
			try{
				try {
					bmp.Transparent = false;
					bmp.LoadFromFile( dlgOpen.FileName );
					// fset_Bitmap copies the image into oBitmap, which is why bmp can be freed in
					// the finally block below.
					frm.fset_Bitmap( bmp );
				}
				catch( Exception )
				{
					// If the load fails for any reason, the selection is cleared and the preview
					// goes back to the "none" caption.
					frm.fset_Bitmap( null );
				}
			} finally {
				// FreeObject takes a ref Object, so the bitmap goes through a temporary and is
				// cast back so bmp holds whatever FreeObject leaves in it.
				Object __1 = bmp;LorlaRel.RTL.__Global.FreeObject( ref __1 );
				bmp = (DRAROVEL_Bitmap)( __1 );
			}
		}

		protected internal override void DoInitForm(  ) {
			
			var frm = this;
			frm.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGBITMAP );
			frm.ClientHeight = 212;
			frm.ClientWidth = 260;
			frm.Name = "DRAROVEL_ControlBitmap";
		}

		protected internal override void DoInitControls(  ) {
			
			DRAROVEL_ControlBitmap frm = this;
			int top = frm.Context.VMargin;
			btnFile = new DRAROVEL_PvlButton( frm.Context );
			btnFile.Place( 75 , 25 , null , frm.Context.HMargin , null , top );
			btnFile.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGSYMBOL_FILE );
			btnFile.OnClick = new DRAROVEL_PvlEvent( doBtnFileClick );
			btnFile.TabOrder = 0;
			top = frm.Context.VMargin;
			pnlPreview = new DRAROVEL_PvlPreviewPanel( frm.Context );
			// The preview sits to the right of the button, one horizontal margin away: with an
			// HMargin of 8, the button covers 8 to 83 and the panel starts at 91.
			pnlPreview.Place( 163 , 153 , null , btnFile.Left + btnFile.Width + frm.Context.HMargin , null , top );
			pnlPreview.Border = true;
			pnlPreview.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_NONE );
			pnlPreview.TabOrder = 1;
			// Help shows only when a help handler is set; Execute sets this again after it assigns
			// OnHelpEvent.
			frm.BtnHelp.Visible = frm.OnHelpEvent != null ;
			frm.BtnHelp.TabOrder = 2;
			// The tab order goes help, OK, Cancel (2, 3, 4), even though Cancel is set first here.
			frm.BtnCancel.TabOrder = 4;
			frm.BtnOK.TabOrder = 3;
			dlgOpen = new DRAROVEL_PvlOpenDialog( frm.Context );
			dlgOpen.Filter = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_DLGBITMAP_FILTER );
		}

		#region Property access methods 
		
		protected internal void fset_Bitmap( DRAROVEL_Bitmap _value ) {
			
			// Null clears the selection: the owned bitmap is freed and the panel shows the "none"
			// caption again.
			if( _value == null ) {
				Object __1 = oBitmap;LorlaRel.RTL.__Global.FreeObject( ref __1 );
				oBitmap = (DRAROVEL_Bitmap)( __1 );
				pnlPreview.Bitmap = null;
				pnlPreview.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_LEGEND_NONE );
				return;
			}

			// The owned bitmap is created once and then reused by later selections.
			if( oBitmap == null )
				oBitmap = new DRAROVEL_Bitmap();

			oBitmap.Assign( _value );
			// Transparency is turned off after the copy, whatever the source bitmap's setting.
			oBitmap.Transparent = false;
			pnlPreview.Bitmap = oBitmap;
			// Removes the "none" caption that is shown while the preview is empty.
			pnlPreview.Caption = "";
			pnlPreview.Invalidate();
		}
		#endregion // property access methods
		

		/// <summary>
		/// Execute GIS_PvlModalResult.
		/// </summary>
		/// <param name="_path">
		/// path to the file
		/// </param>
		/// <returns>
		/// GIS_PvlModalResult
		/// </returns>
		public DRAROVEL_PvlModalResult Execute( String _path) {
			var frm = this;
			// Passes no completion routine; the chain ends in the three-argument overload.
			return frm.Execute( _path , (System.Action<DRAROVEL_PvlModalResult>)(
				null )
			);
		}
		
		/// <summary>
		/// Execute GIS_PvlModalResult.
		/// </summary>
		/// <param name="_path">
		/// path to the file
		/// </param>
		/// <param name="_proc">
		/// completion routine
		/// </param>
		/// <returns>
		/// GIS_PvlModalResult
		/// </returns>
		public DRAROVEL_PvlModalResult Execute(
		   String _path, System.Action<DRAROVEL_PvlModalResult> _proc) {
			var frm = this;
			// Passes no help handler, so the help button is hidden.
			return frm.Execute( _path , (DRAROVEL_HelpEvent)(
				null ) , _proc
			);
		}
		
		/// <summary>
		/// Execute Modal dialog form.
		/// </summary>
		/// <param name="_path">
		/// path to the file
		/// </param>
		/// <param name="_onhelp">
		/// onHelp event
		/// </param>
		/// <param name="_proc">
		/// completion routine
		/// </param>
		/// <returns>
		/// GIS_PvlModalResult
		/// </returns>
		public DRAROVEL_PvlModalResult Execute( String _path,
                       DRAROVEL_HelpEvent _onhelp,
                       System.Action<DRAROVEL_PvlModalResult> _proc
                     )
        {
			var frm = this ;
			frm.OnHelpEvent = _onhelp ;
			frm.BtnHelp.Visible = frm.OnHelpEvent != null ;

			// The open dialog starts with the given path, so browsing from the file button begins
			// there.
			dlgOpen.FileName = _path;
			DRAROVEL_Bitmap bmp = new DRAROVEL_Bitmap(  ) ;
			
			bmp.Transparent = false;
			try 
			{
				// An empty path clears any earlier selection instead of trying to load.
				if( !LorlaRel.RTL.__Global.IsStringEmpty( _path ) ) {
					bmp.LoadFromFile( _path );
					frm.fset_Bitmap( bmp );
						
				} else {
					frm.fset_Bitmap( null );
                }
            }
			catch( Exception ) {
				frm.fset_Bitmap( null );
            } finally {
				Object __1 = bmp;LorlaRel.RTL.__Global.FreeObject( ref __1 );
				bmp = (DRAROVEL_Bitmap)( __1 );
			}  

		// The second argument is true only when a completion routine was supplied.
		return frm.ShowModal( _proc , _proc != null );
		}
		#region Properties 
		/// <summary>
		/// Selected bitmap.
		/// </summary> 
		public DRAROVEL_Bitmap Bitmap {
			get {
				
				return oBitmap;
			}
			set {
				var frm = this;
				
				// The setter goes through fset_Bitmap, so the form stores a copy and the caller
				// still owns the object it passed in.
				frm.fset_Bitmap( value);
			}
		}

		#endregion // properties
          
		/// <inheritdoc/>
		protected internal override void doDestroy(  ) {
			
			// The owned bitmap is freed before the base class tears down the form.
			Object __1 = oBitmap;LorlaRel.RTL.__Global.FreeObject( ref __1 );
			oBitmap = (DRAROVEL_Bitmap)( __1 );
			
			base.doDestroy();
			
		}
		#region MetaObject class
		/// <summary>
		/// MetaFactory class.
		/// </summary>
		public new class MetaClass: DRAROVEL_PvlModalForm.MetaClass {
			/// <summary>
			/// Modal MetaFactory class.
			/// </summary>
			public static readonly DRAROVEL_ControlBitmap.MetaClass Instance;
			protected internal MetaClass(  ) {
				
			}

			static MetaClass(  ) {
				
				// Creates the single shared instance that GetMetaClass returns.
				Instance = new DRAROVEL_ControlBitmap.MetaClass();
			}

			/// <inheritdoc/>
			public override Type ActualType() {
				return typeof( DRAROVEL_ControlBitmap );
				
			}

			/// <inheritdoc/>
			public override Object @new( Object _parent) {
				// Factory entry point: makes a new dialog owned by the given parent.
				return new DRAROVEL_ControlBitmap( _parent );
			}
		}
		#endregion // MetaObject class
        
        /// <inheritdoc/>
		public override DRAROVEL_PvlBase.MetaClass GetMetaClass() {
			return DRAROVEL_ControlBitmap.MetaClass.Instance;
		}


		/// <summary>
		/// Default constructor.
		/// </summary>
		/// <param name="_parent">
		///  owner control
		/// </param>
		public DRAROVEL_ControlBitmap( Object _parent ):base(  _parent ) {
			
		}

	} // ControlBitmap
	#endregion // ControlBitmap class
} //namespace
