namespace Internal
{
	using System;
	using System.Linq;
	using System.Diagnostics;
	using System.Windows.Forms;
	using System.Drawing;
	using System.Windows.Media;
	using LorlaRel.RENNORIX;

	using LorlaRel.RTL;

	using LorlaRel.RENNORIX.PVL;

	using Internal;

	#region PvlFormWinForms
	/// <summary>Class that wraps WinForms control as base to derive different forms from it.</summary>
	internal class PvlFormWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlForm
	{
		#region HIDDEN

		#region meta

		#region MetaClass
		/// <summary>Class of MetaClass.</summary>
		public class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms.MetaClass
		{
			/// <summary>Static instance information.</summary>
			public static readonly MetaClass Instance = new MetaClass();


			/// <summary>Constructor;</summary>
			protected internal MetaClass() : base() {}


			#region ActualType

			/// <summary>Get actual instance type if the instance does not match with the declaration e.g. it was returned by function.</summary>
			/// <returns>Actual type.</returns>
			public override Type ActualType() { return typeof( PvlFormWinForms ); }

			#endregion ActualType

			#region new

			/// <summary>Create a new instance of form.</summary>
			/// <param name="_context">Context.</param>
			/// <param name="_parent">Parent.</param>
			/// <returns>New instance</returns>
			public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) { return new PvlFormWinForms( _context, _parent ); }

			#endregion new
		}
		#endregion MetaClass
		#endregion meta

		protected System.Windows.Forms.Form oNativeForm;
		protected System.Windows.Forms.Panel oNativePanel;
		int iLockCount;


		int iFormPPI;
		int iUnusedValue;
		float fCanvasScale;
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult oModalResult;


		#region ctor
		/// <exclude/>
		public PvlFormWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context, _parent )
		{
			iLockCount = 0;


			// The border style and border icons come from the parent form, so the parent must
			// already hold them when this constructor runs.
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle bs = fget_BorderStyle(); int icons = fget_BorderIcons();
			oNativeForm = new System.Windows.Forms.Form(); oControl = oNativeForm;

			oNativeForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			// KeyPreview is needed so the form's KeyDown handlers in the dialog and wizard classes
			// see Escape, Enter and F1 before the focused control does.
			oNativeForm.KeyPreview = true;
			oNativeForm.ShowIcon = false;

			oNativeForm.FormClosing += new System.Windows.Forms.FormClosingEventHandler( FormClosingHandler );
			oNativeForm.Shown += new System.EventHandler( FormShownHandler );
			oNativeForm.Resize += new System.EventHandler( FormResizeHandler );

			oControl = oNativeForm;
			// Border styles that are not listed keep the default native border.
			switch ( bs )
			{
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle.pvlBsNone       : oNativeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None           ; break;
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle.pvlBsSingle     : oNativeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle    ; break;
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle.pvlBsSizeable   : oNativeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable        ; break;
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle.pvlBsSingleWind : oNativeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow ; break;
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle.pvlBsSizeWind   : oNativeForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow; break;
			}

			oNativeForm.MaximizeBox = false;
			oNativeForm.MinimizeBox = false;
			oNativeForm.ShowInTaskbar = false;
			// The icon value is a bit set: 1 shows the form in the taskbar, 2 enables minimize and
			// 4 enables maximize. For example, 6 enables both boxes but keeps the form out of the
			// taskbar.
			if ( ( 1 & icons ) != 0 ) oNativeForm.ShowInTaskbar = true;
			if ( ( 2 & icons ) != 0 ) oNativeForm.MinimizeBox = true;
			if ( ( 4 & icons ) != 0 ) oNativeForm.MaximizeBox = true;
			if (  LorlaRel.RENNORIX.__Global._rsbidi() )
				oNativeForm.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
			else
				oNativeForm.RightToLeft = System.Windows.Forms.RightToLeft.No;

			// The density is read once, from a graphics object of the new form. Later size
			// conversions keep using this value until the form is recreated.
			System.Drawing.Graphics gr = oNativeForm.CreateGraphics();
			iFormPPI = LorlaRel.RTL.__Global.RoundS( gr.DpiX );
			gr.Dispose();

			fCanvasScale = 1f;

			// The form stays hidden until Show or ShowModal is called. LockWindow and UnlockWindow
			// do nothing until then.
			oNativeForm.Visible = false;
		}
		#endregion ctor

		/// <exclude/>
		public virtual void Destroy()
		{
			// FreeObject takes the reference by ref, so the field receives the value left after
			// freeing.
			object lvar = oNativeForm; LorlaRel.RTL.__Global.FreeObject( ref lvar ); oNativeForm = (System.Windows.Forms.Form)lvar;
		}



		#region internals


		#region internals : events

		internal void FormClosingHandler( object _sender, System.Windows.Forms.FormClosingEventArgs _e )
		{
			// The parent is assumed to be a DRAROVEL_PvlBaseForm. Any other parent throws an invalid
			// cast exception here.
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm frm = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm)( oParent ));
			if ( frm.OnClose != null ) frm.OnClose( this );
		}
		internal void FormShownHandler( object _sender, System.EventArgs _e )
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm frm = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm)( oParent ));
			if ( frm.OnShow != null ) frm.OnShow( this );
			// The show hook runs after OnShow, so the handler sees the form before the form's own
			// post-show work runs.
			frm.doShowForm();
		}
		internal void FormResizeHandler( object _sender, System.EventArgs _e ) { DoResize(); }
		#endregion internals : events
		#endregion internals

		#region override
		/// <exclude/>
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() { return MetaClass.Instance; }
		#endregion override
		#region properties


		#region properties internals : implements IGIS_PvlForm

		#region fget_Name
		/// <summary>Property read Name.</summary>
		public string fget_Name() 
		{ 
			string ret = oNativeForm.Name;
			return ret;
		}
		#endregion
		#region fset_Name
		/// <summary>Property write Name.</summary>
		public void fset_Name( string _value ) 
		{
			oNativeForm.Name = _value;
		}
		#endregion

		#region fget_Caption
		/// <summary>Property read Caption.</summary>
		public string fget_Caption() 
		{ 
			string ret = oNativeForm.Text;
			return ret;
		}
		#endregion
		#region fset_Caption
		/// <summary>Property write Caption.</summary>
		public void fset_Caption( string _value ) 
		{
			oNativeForm.Text = _value;
		}
		#endregion

		#region fget_StayOnTop
		/// <summary>Property read StayOnTop.</summary>
		public bool fget_StayOnTop() 
		{ 
			bool ret = oNativeForm.TopMost;
			return ret;
		}
		#endregion
		#region fset_StayOnTop
		/// <summary>Property write StayOnTop.</summary>
		public void fset_StayOnTop( bool _value ) 
		{
			oNativeForm.TopMost = _value;
		}
		#endregion

		#region fget_Left
		/// <summary>Property read Left.</summary>
		public int fget_Left() 
		{ 
			int ret = oNativeForm.Left;
			return ret;
		}
		#endregion
		#region fset_Left
		/// <summary>Property write Left.</summary>
		public void fset_Left( int _value ) 
		{
			oNativeForm.Left = _value;
		}
		#endregion

		#region fget_Top
		/// <summary>Property read Top.</summary>
		public int fget_Top() 
		{ 
			int ret = oNativeForm.Top;
			return ret;
		}
		#endregion
		#region fset_Top
		/// <summary>Property write Top.</summary>
		public void fset_Top( int _value ) 
		{
			oNativeForm.Top = _value;
		}
		#endregion

		#region fget_Height
		/// <summary>Property read Height.</summary>
		public int fget_Height() 
		{ 
			// Sizes are exposed in 96-PPI units and stored as device pixels. For example, at 144
			// PPI (PPIFix 1.5) a 450-pixel form reads back as 300.
			int ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( oNativeForm.Height ) ) / ( ( (double)( fget_PPIFix() ) ) ) ) );
			return ret;
		}
		#endregion
		#region fset_Height
		/// <summary>Property write Height.</summary>
		public void fset_Height( int _value ) 
		{
			// Converts the 96-PPI unit value back to device pixels. For example, 300 at PPIFix 1.5
			// becomes 450 pixels.
			oNativeForm.Height = LorlaRel.RTL.__Global.RoundS( ( ( _value * ( fget_PPIFix() ) ) ) );
		}
		#endregion

		#region fget_Width
		/// <summary>Property read Width.</summary>
		public int fget_Width() 
		{ 
			int ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( oNativeForm.Width ) ) / ( ( (double)( fget_PPIFix() ) ) ) ) );
			return ret;
		}
		#endregion
		#region fset_Width
		/// <summary>Property write Width.</summary>
		public void fset_Width( int _value ) 
		{
			oNativeForm.Width = LorlaRel.RTL.__Global.RoundS( ( ( _value * ( fget_PPIFix() ) ) ) );
		}
		#endregion

		#region fget_ClientHeight
		/// <summary>Property read ClientHeight.</summary>
		public int fget_ClientHeight() 
		{ 
			int ret; {
				System.Drawing.Size v = oNativeForm.ClientSize;ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( v.Height ) ) / ( ( (double)( fget_PPIFix() ) ) ) ) );
			}
			return ret;
		}
		#endregion
		#region fset_ClientHeight
		/// <summary>Property write ClientHeight.</summary>
		public void fset_ClientHeight( int _value ) 
		{
			System.Drawing.Size v; { v = oNativeForm.ClientSize;v.Height = LorlaRel.RTL.__Global.RoundS( ( ( _value * ( fget_PPIFix() ) ) ) );oNativeForm.ClientSize = v; }
		}
		#endregion

		#region fget_ClientWidth
		/// <summary>Property read ClientWidth.</summary>
		public int fget_ClientWidth() 
		{ 
			int ret; {
				System.Drawing.Size v = oNativeForm.ClientSize;ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( v.Width ) ) / ( ( (double)( fget_PPIFix() ) ) ) ) );
			}
			return ret;
		}
		#endregion
		#region fset_ClientWidth
		/// <summary>Property write ClientWidth.</summary>
		public void fset_ClientWidth( int _value ) 
		{
			System.Drawing.Size v; { v = oNativeForm.ClientSize;v.Width = LorlaRel.RTL.__Global.RoundS( ( ( _value * ( fget_PPIFix() ) ) ) );oNativeForm.ClientSize = v; }
		}
		#endregion

		#region fget_MinHeight
		/// <summary>Property read MinHeight.</summary>
		public int fget_MinHeight() 
		{ 
			// The native minimum size covers the whole window, including the border and caption.
			// Subtracting the border size (Height minus ClientSize.Height) gives the client-area
			// minimum. For example, minimum 300, height 340 and client 300 give a client minimum
			// of 260 pixels, which reads as 260 at PPIFix 1.
			int ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( ( oNativeForm.MinimumSize.Height - oNativeForm.Height + oNativeForm.ClientSize.Height ) ) ) / ( ( (double)( oContext.PPIFix ) ) ) ) );
			return ret;
		}
		#endregion
		#region fset_MinHeight
		/// <summary>Property write MinHeight.</summary>
		public void fset_MinHeight( int _value ) 
		{
			// Adds the current border size to the client-area value, because the native
			// MinimumSize applies to the whole window. The result depends on the border at the
			// time of the call, so set the border style before setting this.
			System.Drawing.Size v; { v = oNativeForm.MinimumSize;v.Height = LorlaRel.RTL.__Global.RoundS( ( _value * ( fget_PPIFix() ) + oNativeForm.Height ) - oNativeForm.ClientSize.Height );oNativeForm.MinimumSize = v; }
		}
		#endregion

		#region fget_MinWidth
		/// <summary>Property read MinWidth.</summary>
		public int fget_MinWidth() 
		{ 
			int ret = (int)LorlaRel.RTL.__Global.RoundS( ( ( (double)( ( oNativeForm.MinimumSize.Width - oNativeForm.Width + oNativeForm.ClientSize.Width ) ) ) / ( ( (double)( oContext.PPIFix ) ) ) ) );
			return ret;
		}
		#endregion
		#region fset_MinWidth
		/// <summary>Property write MinWidth.</summary>
		public void fset_MinWidth( int _value ) 
		{
			// As with the height, the border width is added so that the minimum is stated for the
			// client area.
			System.Drawing.Size v; { v = oNativeForm.MinimumSize;v.Width = LorlaRel.RTL.__Global.RoundS( ( _value * ( fget_PPIFix() ) + oNativeForm.Width ) - oNativeForm.ClientSize.Width );oNativeForm.MinimumSize = v; }
		}
		#endregion

		#region fget_RightToLeft
		/// <summary>Property read RightToLeft.</summary>
		public bool fget_RightToLeft() 
		{ 
			bool ret = oNativeForm.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
			return ret;
		}
		#endregion

		#region fget_Visible
		/// <summary>Property read Visible.</summary>
		public bool fget_Visible() 
		{ 
			bool ret = oNativeForm.Visible;
			return ret;
		}
		#endregion

		#region fget_PPI
		/// <summary>Property read PPI.</summary>
		public int fget_PPI() 
		{ 
			int ret = iFormPPI;
			return ret;
		}
		#endregion

		#region fget_PPIFix
		/// <summary>Property read PPIFix.</summary>
		public float fget_PPIFix() 
		{ 
			// Scale factor relative to the 96 PPI baseline. For example, 120 PPI gives 1.25 and
			// 192 PPI gives 2.0.
			float ret = (float)( (double)( iFormPPI ) / (double)( 96 ) );
			return ret;
		}
		#endregion

		#region fget_CanvasScale
		/// <summary>Property read CanvasScale.</summary>
		public float fget_CanvasScale() 
		{ 
			float ret = (float)( fCanvasScale );
			return ret;
		}
		#endregion

		#region fget_Context
		/// <summary>Property read Context.</summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext fget_Context() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext ret = null;
			return ret;
		}
		#endregion

		#region fget_BorderStyle
		/// <summary>Property read BorderStyle.</summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle fget_BorderStyle() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( oParent )) )).fget_BorderStyle() );
			return ret;
		}
		#endregion

		#region fget_BorderIcons
		/// <summary>Property read BorderIcons.</summary>
		public int fget_BorderIcons() 
		{ 
			int ret = (int)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( oParent )) )).fget_BorderIcons() );
			return ret;
		}
		#endregion

		#region fget_ModalResult
		/// <summary>Property read ModalResult.</summary>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult fget_ModalResult() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult)( oModalResult );
			return ret;
		}
		#endregion
		#region fset_ModalResult
		/// <summary>Property write ModalResult.</summary>
		public void fset_ModalResult( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult _value ) 
		{
			oModalResult = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult)( _value );
			switch ( oModalResult )
			
			{
				// Setting a DialogResult other than None on a form shown with ShowDialog closes
				// that form. Results that are not listed here leave the native result unchanged.
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.pvlMrOK                 : { oNativeForm.DialogResult = System.Windows.Forms.DialogResult.OK;; break;}
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.pvlMrCancel             : { oNativeForm.DialogResult = System.Windows.Forms.DialogResult.Cancel;; break;}
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.pvlMrAbort              : { oNativeForm.DialogResult = System.Windows.Forms.DialogResult.Abort;; break;}
				case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult.pvlMrNone               : { oNativeForm.DialogResult = System.Windows.Forms.DialogResult.None;; break;}
			} 
		}
		#endregion
		#endregion IGIS_PvlForm
		#endregion properties internals


		#region functions internal
		/// <exclude/> <summary>
		/// For internal use only.
		/// Updates the GUI controls.
		/// </summary>
		protected internal virtual void doUpdateGUI()
		{
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doUpdateGUI() { this.doUpdateGUI(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Initializes the buttons.
		/// </summary>
		protected internal virtual void doInitButtons()
		{
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doInitButtons() { this.doInitButtons(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Rearrange the buttons.
		/// </summary>
		protected internal virtual void doPlaceButtons()
		{
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doPlaceButtons() { this.doPlaceButtons(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Position/contents adjustments for the controls.
		/// </summary>
		protected internal virtual void doAfterPPIChanged()
		{
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doAfterPPIChanged() { this.doAfterPPIChanged(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Locks the GUI from refresh (prevents from flashing while doing a lot of changes).
		/// </summary>
		protected internal virtual void LockWindow()
		{
			// Locking is skipped while the form is hidden, so the counter is never touched then.
			// Lock and unlock calls must therefore be paired while the visibility stays the same,
			// or the count drifts.
			if ( !oNativeForm.Visible )
				return;

			// Only the first of nested locks sends the message that turns redrawing off. Inner
			// locks just raise the count.
			if ( iLockCount == 0 )
				LorlaRel.RTL.__Global.SendMessage( oNativeForm.Handle, 0x000B, 0, 0 );

			iLockCount++;
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.LockWindow() { this.LockWindow(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Returns if the GUI is locked for refreshes.
		/// </summary>
		/// <returns>if true then locked</returns>
		protected internal virtual bool IsLocked()
		{
			bool ret = ( iLockCount > 0 );
			return ret;
		}
		bool LorlaRel.RENNORIX.PVL.IGIS_PvlForm.IsLocked() { return this.IsLocked(); }

		/// <exclude/> <summary>
		/// For internal use only.
		/// Unlocks the GUI from refresh (prevents from flashing while doing a lot of changes).
		/// </summary>
		protected internal virtual void UnlockWindow()
		{
			// Mirrors LockWindow: a hidden form does not change the count, so an unlock made after
			// hiding does not undo a lock made while visible.
			if ( !oNativeForm.Visible )
				return;

			iLockCount--;

			if ( iLockCount > 0 )
				return;

			// The last unlock sends the same message with 1 to turn redrawing back on. Refresh
			// then repaints whatever changed while drawing was off.
			LorlaRel.RTL.__Global.SendMessage( oNativeForm.Handle, 0x000B, 1, 0 );
			oNativeForm.Refresh();
			// Resets the count to zero so that extra unlock calls cannot leave it negative and
			// break the next lock.
			iLockCount = 0;
		}
		void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.UnlockWindow() { this.UnlockWindow(); }

		/// <exclude/> <summary>
		/// Update the context PPI and redraw the parent form.
		/// </summary>
		public virtual void DoRedraw()
		{
			LorlaRel.RENNORIX.PVL.IGIS_PvlForm lock0 = ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( oParent ));
			// The context's PPI is refreshed before the parent redraws, so the redraw lays out
			// with the current scale.
			lock0.fget_Context().UpdatePPI( iFormPPI , fget_PPIFix(), fCanvasScale );
			lock0.DoRedraw();
		}

		/// <exclude/> <summary>
		/// For internal use only.
		/// Forward a resize to the parent form.
		/// </summary>
		public virtual void DoResize()
		{
			((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)( oParent )).DoResize();
		}

		/// <exclude/> <summary>
		/// For internal use only.
		/// Additional operation when form display.
		/// </summary>
		public virtual void doShowForm()
		{
		}
		#endregion functions internal

		#region functions
		/// <exclude/> <summary>
		/// Show a non-modal form.
		/// </summary>
		public void Show()
		{
			// The native parent is passed as the owner only when it is a WinForms control.
			// Otherwise the owner is null and the form has no owner.
			oNativeForm.Show( ( oContext.NativeParent as System.Windows.Forms.Control ) as System.Windows.Forms.IWin32Window );
		}

		/// <exclude/> <summary>
		/// Show a non-modal form.
		/// </summary>
		public void Show( bool _bringtofront )
		{
			oNativeForm.Show( ( oContext.NativeParent as System.Windows.Forms.Control ) as System.Windows.Forms.IWin32Window );
		}

		/// <exclude/> <summary>
		/// Hide the form.
		/// </summary>
		public void Hide()
		{
			oNativeForm.Hide();
		}

		/// <exclude/> <summary>
		/// Not used by this implementation.
		/// </summary>
		public void FreeForm()
		{
		}

		/// <exclude/> <summary>
		/// Show a modal form.
		/// </summary>
		/// <param name="_procedure"> to execute if it is not null after returning from modal
		///                          window (before freeing form on demand)</param>
		/// <param name="_free"> if true then free modal form and release all resources</param>
		/// <returns>Modal result.</returns>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ShowModal( System.Action<LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult> _procedure, bool _free )
		{
			// ShowDialog blocks until the form closes. The result returned is the modal result
			// stored through fset_ModalResult, not the native DialogResult.
			oNativeForm.ShowDialog( ( oContext.NativeParent as System.Windows.Forms.Control ) as System.Windows.Forms.IWin32Window );
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ret = oModalResult;
			// The callback runs before the form may be freed, so it can still read the form's
			// state.
			if ( _procedure != null ) _procedure( ret ); if ( _free )
			{
				// After freeing, oNativeForm holds whatever FreeObject leaves in the reference.
				// Later calls on this wrapper would then use that value.
				object lvar = oNativeForm; LorlaRel.RTL.__Global.FreeObject( ref lvar ); oNativeForm = (System.Windows.Forms.Form)lvar;
			}

			return ret;
		}

		/// <exclude/> <summary>
		/// Show a modal form without a procedure and without freeing it.
		/// </summary>
		/// <returns>Modal result.</returns>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ShowModal()
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ret = ShowModal( null, false );
			return ret;
		}

		/// <exclude/> <summary>
		/// Close the form and release its resources.
		/// </summary>
		public void Close()
		{
			oNativeForm.Dispose();
		}

		/// <exclude/> <summary>
		/// Process pending window messages.
		/// </summary>
		public void ProcessMessages()
		{
			System.Windows.Forms.Application.DoEvents();
		}
		#endregion functions
		#endregion HIDDEN
	}
	#endregion PvlFormWinForms

	#region PvlModalFormWinForms
	/// <summary>Class that wraps WinForms form for Modal dialog.</summary>
	internal class PvlModalFormWinForms : PvlFormWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm
	{
		#region HIDDEN

		#region meta

		#region MetaClass
		/// <summary>Class of MetaClass.</summary>
		public new class MetaClass : PvlFormWinForms.MetaClass
		{
			/// <summary>Static instance information.</summary>
			public static readonly new MetaClass Instance = new MetaClass();


			/// <summary>Constructor;</summary>
			protected internal MetaClass() : base() {}


			#region ActualType

			/// <summary>Get actual instance type if the instance does not match with the declaration e.g. it was returned by function.</summary>
			/// <returns>Actual type.</returns>
			public override Type ActualType() { return typeof( PvlModalFormWinForms ); }

			#endregion ActualType

			#region new

			/// <summary>Create a new instance of form.</summary>
			/// <param name="_context">Context.</param>
			/// <param name="_parent">Parent.</param>
			/// <returns>New instance</returns>
			public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) { return new PvlModalFormWinForms( _context, _parent ); }

			#endregion new
		}
		#endregion MetaClass
		#endregion meta

		#region ctor
		/// <exclude/>
		public PvlModalFormWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context, _parent )
		{
			// This relies on KeyPreview being set in the base constructor, which lets the form see
			// keys aimed at its child controls.
			oNativeForm.KeyDown += new System.Windows.Forms.KeyEventHandler( FormKeyDownHandler );
		}
		#endregion ctor


		#region internals


		#region internals : events

		internal void FormKeyDownHandler( object _sender, System.Windows.Forms.KeyEventArgs _e )
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm frm = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm)( oParent ));
			if ( _e.KeyCode == System.Windows.Forms.Keys.Escape )
			{
				// While a combo box list is open, Escape is left for the list to close, so the
				// dialog is not cancelled.
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.ComboBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.ComboBox ).DroppedDown ) return;
				frm.BtnCancel.OnClick( this );
			}
			else if ( _e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				// Enter is left to multiline text boxes so they can insert new lines instead of
				// confirming the dialog.
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.TextBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.TextBox ).Multiline ) return;
				// While a combo box list is open, Enter picks the list item rather than pressing
				// OK.
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.ComboBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.ComboBox ).DroppedDown ) return;
				frm.BtnOK.OnClick( this );
			}
			else if ( _e.KeyCode == System.Windows.Forms.Keys.F1 ) frm.BtnHelp.OnClick( this );
		}
		#endregion internals : events
		#endregion internals

		#region override
		/// <exclude/> 
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() { return MetaClass.Instance; }
		#endregion override
		#region properties


		#region properties internals : implements IGIS_PvlModalForm

		#region fget_BtnOK
		/// <summary>Property read BtnOK.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnOK() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnOK() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnOK() { return this.fget_BtnOK(); }

		#region fget_BtnCancel
		/// <summary>Property read BtnCancel.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnCancel() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnCancel() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnCancel() { return this.fget_BtnCancel(); }

		#region fget_BtnHelp
		/// <summary>Property read BtnHelp.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnHelp() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnHelp() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnHelp() { return this.fget_BtnHelp(); }

		#region fget_OnHelp
		/// <summary>Property read OnHelp.</summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_HelpEvent fget_OnHelp() 
		{ 
			LorlaRel.RENNORIX.DRAROVEL_HelpEvent ret = (LorlaRel.RENNORIX.DRAROVEL_HelpEvent)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_OnHelp() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.DRAROVEL_HelpEvent LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_OnHelp() { return this.fget_OnHelp(); }
		#region fset_OnHelp
		/// <summary>Property write OnHelp.</summary>
		protected internal void fset_OnHelp( LorlaRel.RENNORIX.DRAROVEL_HelpEvent _value ) 
		{
			((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fset_OnHelp( _value );
		}
		#endregion
		void LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fset_OnHelp(LorlaRel.RENNORIX.DRAROVEL_HelpEvent p0){ this.fset_OnHelp( p0);}
		#endregion IGIS_PvlForm
		#endregion properties internals
		#endregion HIDDEN
	}
	#endregion PvlModalFormWinForms

	#region PvlModalWizardWinForms
	/// <summary>Class that wraps WinForms form for Modal wizard.</summary>
	internal class PvlModalWizardWinForms : PvlFormWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard
	{
		#region HIDDEN

		#region meta

		#region MetaClass
		/// <summary>Class of MetaClass.</summary>
		public new class MetaClass : PvlFormWinForms.MetaClass
		{
			/// <summary>Static instance information.</summary>
			public static readonly new MetaClass Instance = new MetaClass();


			/// <summary>Constructor;</summary>
			protected internal MetaClass() : base() {}


			#region ActualType

			/// <summary>Get actual instance type if the instance does not match with the declaration e.g. it was returned by function.</summary>
			/// <returns>Actual type.</returns>
			public override Type ActualType() { return typeof( PvlModalWizardWinForms ); }

			#endregion ActualType

			#region new

			/// <summary>Create a new instance of form.</summary>
			/// <param name="_context">Context.</param>
			/// <param name="_parent">Parent.</param>
			/// <returns>New instance</returns>
			public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) { return new PvlModalWizardWinForms( _context, _parent ); }

			#endregion new
		}
		#endregion MetaClass
		#endregion meta

		#region ctor
		/// <exclude/>
		public PvlModalWizardWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context, _parent )
		{
			oNativeForm.KeyDown += new System.Windows.Forms.KeyEventHandler( FormKeyDownHandler );
			// Unlike other forms, the wizard is centred on the screen rather than on its parent.
			oNativeForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		}
		#endregion ctor


		#region internals


		#region internals : events

		internal void FormKeyDownHandler( object _sender, System.Windows.Forms.KeyEventArgs _e )
		{
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard frm = ((LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)( oParent ));
			if ( _e.KeyCode == System.Windows.Forms.Keys.Escape )
			{
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.ComboBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.ComboBox ).DroppedDown ) return;
				frm.BtnCancel.OnClick( this );
			}
			else if ( _e.KeyCode == System.Windows.Forms.Keys.Return )
			{
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.TextBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.TextBox ).Multiline ) return;
				if ( ( oNativeForm.ActiveControl is System.Windows.Forms.ComboBox ) && ( oNativeForm.ActiveControl as System.Windows.Forms.ComboBox ).DroppedDown ) return;
				// Both checks run. If OK and Next are both visible, Enter clicks OK and then Next.
				if ( frm.BtnOK  .Visible ) frm.BtnOK  .OnClick( this );
				if ( frm.BtnNext.Visible ) frm.BtnNext.OnClick( this );
			}
			else if ( _e.KeyCode == System.Windows.Forms.Keys.F1 ) frm.BtnHelp.OnClick( this );
		}
		#endregion internals : events
		#endregion internals

		#region override
		/// <exclude/> 
		public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass() { return MetaClass.Instance; }
		#endregion override
		#region properties


		#region properties internals : implements IGIS_PvlModalForm

		#region fget_BtnOK
		/// <summary>Property read BtnOK.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnOK() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnOK() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnOK() { return this.fget_BtnOK(); }

		#region fget_BtnCancel
		/// <summary>Property read BtnCancel.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnCancel() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnCancel() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnCancel() { return this.fget_BtnCancel(); }

		#region fget_BtnHelp
		/// <summary>Property read BtnHelp.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnHelp() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_BtnHelp() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnHelp() { return this.fget_BtnHelp(); }

		#region fget_btnNext
		/// <summary>Property read btnNext.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_btnNext() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( oParent )) )).fget_btnNext() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_btnNext() { return this.fget_btnNext(); }

		#region fget_btnPrevious
		/// <summary>Property read btnPrevious.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_btnPrevious() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( oParent )) )).fget_btnPrevious() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_btnPrevious() { return this.fget_btnPrevious(); }

		#region fget_Pages
		/// <summary>Property read Pages.</summary>
		protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages fget_Pages() 
		{ 
			LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages ret = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)( oParent )) )).fget_Pages() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_Pages() { return this.fget_Pages(); }

		#region fget_OnHelp
		/// <summary>Property read OnHelp.</summary>
		protected internal LorlaRel.RENNORIX.DRAROVEL_HelpEvent fget_OnHelp() 
		{ 
			LorlaRel.RENNORIX.DRAROVEL_HelpEvent ret = (LorlaRel.RENNORIX.DRAROVEL_HelpEvent)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fget_OnHelp() );
			return ret;
		}
		#endregion
		LorlaRel.RENNORIX.DRAROVEL_HelpEvent LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_OnHelp() { return this.fget_OnHelp(); }
		#region fset_OnHelp
		/// <summary>Property write OnHelp.</summary>
		protected internal void fset_OnHelp( LorlaRel.RENNORIX.DRAROVEL_HelpEvent _value ) 
		{
			((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)( oParent )) )).fset_OnHelp( _value );
		}
		#endregion
		void LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fset_OnHelp(LorlaRel.RENNORIX.DRAROVEL_HelpEvent p0){ this.fset_OnHelp( p0);}
		#endregion IGIS_PvlForm
		#endregion properties internals
		#endregion HIDDEN
	}
	#endregion PvlModalWizardWinForms

	#region PvlCenteredTextBox
	/// <exclude/> <summary>
	/// WinForms TextBox.
	/// </summary>
	internal class PvlCenteredTextBox : System.Windows.Forms.TextBox
	{
		#region ctor
		/// <exclude/>
		public PvlCenteredTextBox() : base()
		{
			// Text is centred and kept on one line.
			TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			WordWrap = false;
		}
		#endregion ctor
	}
	#endregion PvlCenteredTextBox

	#region PvlVScrollBar
	/// <exclude/> <summary>
	/// WinForms VScrollBar.
	/// </summary>
	internal class PvlVScrollBar : System.Windows.Forms.VScrollBar
	{
		#region ctor
		/// <exclude/>
		public PvlVScrollBar() : base()
		{
			// Double buffering reduces flicker while the scrollbar is redrawn.
			DoubleBuffered = true;
		}
		#endregion ctor
	}
	#endregion PvlVScrollBar

	#region PvlGridControl
	/// <exclude/> <summary>
	/// WinForms Control. It's used for PVL internal mechanisms.
	/// </summary>
	internal class PvlGridControl : System.Windows.Forms.Control
	{
		/// <exclude/>
		public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGrid oGrid;

		#region ctor
		/// <exclude/>
		public PvlGridControl() : base()
		{
			// Double buffering stops the grid from flickering when it is repainted in full on each
			// invalidate.
			DoubleBuffered = true;
		}
		#endregion ctor
		/// <summary>
		/// This method is invoked on every control drawing (when invalidate method is called). It triggers Grid.DrawAll method.
		/// </summary>
		/// <param name="_e">Graphics in which the drawing will be performed.</param>
		protected override void OnPaint( System.Windows.Forms.PaintEventArgs _e )
		{
			base.OnPaint( _e );
			// oGrid must be set before the first paint, because painting calls it with no null
			// check.
			oGrid.DrawAll( _e.Graphics );
		}

		/// <summary>
		/// This method is used to override Control.IsInputKey( Keys keyData ) method. It overrides direction arrows' behavior (also with Shift) so that they can be natively handled by the grid.
		/// </summary>
		/// <param name="_keyData">Key.</param>
		/// <returns>Result.</returns>
		protected override bool IsInputKey( System.Windows.Forms.Keys _keyData )
		{
			// Starts from the base decision so that keys other than the arrows keep their default
			// handling.
			bool ret = base.IsInputKey( _keyData );
			switch (_keyData )
			
			{
				// Arrow keys are claimed as input, so the grid receives them rather than having
				// them move focus between controls.
				case System.Windows.Forms.Keys.Up    :
				case System.Windows.Forms.Keys.Down  :
				case System.Windows.Forms.Keys.Left  :
				case System.Windows.Forms.Keys.Right : { ret = true;break;}
				// Shift with an arrow key is claimed as well, so the grid can extend a selection.
				// Other modifiers, such as Ctrl, fall back to the base decision.
				case System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Up    :
				case System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Down  :
				case System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Left  :
				case System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.Right : { ret = true;break;}
			} 

			return ret;
		}
	}
	#endregion PvlGridControl
}
