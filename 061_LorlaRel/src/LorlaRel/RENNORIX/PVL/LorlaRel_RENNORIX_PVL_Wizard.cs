/*
 * Implements a modal wizard dialog on Windows Forms: DRAROVEL_ModalWizard is the object the
 * framework works with, and Internal.ModalWizardForm is the native window it keeps in oForm. The
 * form's InitForm, reached through DoCreate, sets the window style and turns the screen DPI into a
 * scale factor. It then calls back into the wizard in a fixed order: form, context, buttons,
 * button placement, pages, controls. Each of these steps forwards to WizardInstance after any
 * setup of its own. Sizes in the wizard API are logical units, multiplied or divided by the scale
 * factor when they reach the native form. The form maps Escape, Return and F1 to the Cancel, OK
 * and Help buttons and nests redraw suspension with a counter, while PvlNativeControl exposes a
 * wrapped control's geometry, anchors, docking and state through IGIS_PvlControl with the same
 * unit conversion.
 */
using System;
using System.Security;
using System.Security.Cryptography;
using System.Xml.XPath;
using System.Xml.Serialization;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Threading;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.PVL
{
	//---------------------------------------------------------------------------
	// Modal form implementation
	//---------------------------------------------------------------------------

	/// <summary>
	///   Interface for generic LorlaRel ModalWizard dialog.
	/// </summary>
	public class DRAROVEL_ModalWizard : DRAROVEL_PvlModalWizard
	{
		/// <summary>
		/// Button wrappers created in DoInitButtons. They are null until then, so the btn* getters,
		/// DoPlaceButtons and DoShowForm depend on that step having run.
		/// </summary>
		internal DRAROVEL_PvlModalButton oBtnOK                    ;  
		internal DRAROVEL_PvlModalButton oBtnCancel                ;  
		internal DRAROVEL_PvlModalButton oBtnNext                  ;  
		internal DRAROVEL_PvlModalButton oBtnHelp                  ;  
		internal DRAROVEL_PvlModalButton oBtnPrevious              ;  

		/// <summary>
		///   Metaclass for DRAROVEL_ModalWizard.
		/// </summary>
		new public class MetaClass : DRAROVEL_PvlModalWizard.MetaClass
		{
			/// <summary>
			///   Single instance.
			/// </summary>
			public static readonly MetaClass Instance = new MetaClass();

			internal MetaClass()
			{
			}

			/// <inheritdoc/>
			override public System.Type ActualType()
			{
				return typeof( DRAROVEL_ModalWizard );
			}

			/// <inheritdoc/>
			 override public object @new( object _owner, DRAROVEL_PvlGenericFormAbstract _self )
			{
				// Factory used through MetaClass.Instance. The new wizard creates its native form
				// in its constructor, but that form's style, context, buttons and pages are not
				// set up until DoCreate calls InitForm.
				return new DRAROVEL_ModalWizard( _owner, _self );
			}
		}

		#region Overrides

		/// <inheritdoc/>
		override protected internal string fget_Name()
		{
			string Result;
			// Name and Caption are read and written directly on the native form, so they need the
			// oForm that the constructor creates.
			Result = ((Internal.ModalWizardForm)oForm).Name;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal void fset_Name( string _value )
		{
			((Internal.ModalWizardForm)oForm).Name = _value;
		}

		/// <inheritdoc/>
		override protected internal string fget_Caption()
		{
			string Result;
			Result = ((Internal.ModalWizardForm)oForm).Text;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal void fset_Caption( string _value )
		{
			((Internal.ModalWizardForm)oForm).Text = _value;
		}

		/// <inheritdoc/>
		override protected internal int fget_ClientHeight()
		{
			int Result;
			// Converts device pixels back to logical units. At 144 DPI, PPIFix is 1.5, so a client
			// height of 300 pixels reads as 200.
			Result = (int)LorlaRel.RTL.__Global.RoundS( ((Internal.ModalWizardForm)oForm).ClientSize.Height / (double)PPIFix )  ;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal void fset_ClientHeight( int _value )
		{
			// Only the height changes; the width is copied from the current ClientSize. A value of
			// 200 at PPIFix 1.5 is stored as 300 pixels.
			Internal.ModalWizardForm frm = (Internal.ModalWizardForm)oForm           ;
			System.Drawing.Size size = frm.ClientSize                                           ;
			size.Height = (int)LorlaRel.RTL.__Global.RoundS( _value * PPIFix )  ;
			frm.ClientSize = size                              ;
		}

		/// <inheritdoc/>
		override protected internal int fget_ClientWidth()
		{
			int Result;
			Result = (int)LorlaRel.RTL.__Global.RoundS( ((Internal.ModalWizardForm)oForm).ClientSize.Width / (double)PPIFix )  ;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal void fset_ClientWidth( int _value )
		{
			Internal.ModalWizardForm frm = (Internal.ModalWizardForm)oForm           ;
			System.Drawing.Size size = frm.ClientSize                                           ;
			size.Width = (int)LorlaRel.RTL.__Global.RoundS( _value * PPIFix )  ;
			frm.ClientSize = size                              ;
		}

		/// <inheritdoc/>
		override protected internal float fget_CanvasScale()
		{
			float Result;
			// This dialog applies no canvas scaling, so the factor returned is fixed at 1.
			Result = 1f;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal int fget_PPI()
		{
			int Result;
			// CmNu holds the DPI measured in InitForm, or the new DPI stored by BeginDpiChange.
			Result = (oForm as Internal.PvlFormWindow).CmNu;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal float fget_PPIFix()
		{
			float Result;
			// smN4 is the DPI divided by 96, computed in InitForm. Every logical-to-pixel
			// conversion in this class uses it.
			Result = (oForm as Internal.PvlFormWindow).smN4;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal bool fget_RightToLeft()
		{
			bool Result;
			Result = ((Internal.ModalWizardForm)oForm).RightToLeft == System.Windows.Forms.RightToLeft.Yes;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal DRAROVEL_PvlModalButton fget_btnOK()
		{
			DRAROVEL_PvlModalButton Result;
			Result = oBtnOK;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal DRAROVEL_PvlModalButton fget_btnCancel()
		{
			DRAROVEL_PvlModalButton Result;
			Result = oBtnCancel;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal DRAROVEL_PvlModalButton fget_btnHelp()
		{
			DRAROVEL_PvlModalButton Result;
			Result = oBtnHelp;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal DRAROVEL_PvlModalButton fget_btnNext()
		{
			DRAROVEL_PvlModalButton Result;
			Result = oBtnNext;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal DRAROVEL_PvlModalButton fget_btnPrevious()
		{
			DRAROVEL_PvlModalButton Result;
			Result = oBtnPrevious;
			return Result;
		}

		/// <summary>
		/// Help handler raised by btnHelpClick. DoInitButtons resets it to null, so a handler has
		/// to be assigned after the buttons are initialised or it is lost.
		/// </summary>
		internal DRAROVEL_HelpEvent oOnHelp;
		internal bool bFlag     ;  

		/// <inheritdoc/>
		override protected internal DRAROVEL_HelpEvent fget_evnOnHelp()
		{
			DRAROVEL_HelpEvent Result;
			Result = oOnHelp;
			return Result;
		}

		/// <inheritdoc/>
		override protected internal void fset_evnOnHelp( DRAROVEL_HelpEvent _value )
		{
			oOnHelp = _value;
		}

		/// <inheritdoc/>
		override public void btnOKClick( object _sender )
		{
			// The wizard instance's handler runs first, and the dialog result is set only when OK
			// is visible. Setting DialogResult on a form shown modally closes it, so while OK is
			// hidden this handler leaves the dialog open.
			var wizardInstance = WizardInstance;

			wizardInstance.btnOKClick( _sender );
			if( btnOK.Visible ) (oForm as Internal.ModalWizardForm).DialogResult = System.Windows.Forms.DialogResult.OK;
		}

		/// <inheritdoc/>
		override public void btnCancelClick( object _sender )
		{
			var wizardInstance = WizardInstance;
			wizardInstance.btnCancelClick( _sender );
			// Same pattern as OK: the instance handler runs, then the dialog closes with Cancel
			// only if Cancel is visible.
			if( btnCancel.Visible ) (oForm as Internal.ModalWizardForm).DialogResult = System.Windows.Forms.DialogResult.Cancel;
		}

		/// <inheritdoc/>
		override public void btnHelpClick( object _sender )
		{
			var wizardInstance = WizardInstance;
			wizardInstance.btnHelpClick( _sender );
			// The help event is given the wizard's Name, which is read from the native form's
			// Name.
			if( oOnHelp != null ) oOnHelp( this, new DRAROVEL_HelpEventArgs( Name ) );
		}

		/// <inheritdoc/>
		public DRAROVEL_ModalWizard( object _owner, DRAROVEL_PvlGenericFormAbstract _self )
			:base( _owner, _self )
		{
			// Chooses the native owner window. For a modal form owner it is that form's content
			// control, and for a wizard owner it is that wizard instance's native form. Otherwise
			// it is the owner itself if that is a Control, or null if it is not.
			if( _owner is DRAROVEL_PvlModalForm )
						oForm = new Internal.ModalWizardForm( this, _self, ((_owner as DRAROVEL_PvlGenericFormAbstract).GenericFormInstance as DRAROVEL_PvlGenericFormAbstract)
																   .Content as System.Windows.Forms.Control );
			else		if( _owner is DRAROVEL_PvlModalWizard )
						oForm = new Internal.ModalWizardForm( this, _self, ((_owner as DRAROVEL_PvlModalWizard).WizardInstance as DRAROVEL_ModalWizard).oForm as System.Windows.Forms.Control );
			else		oForm = new Internal.ModalWizardForm( this, _self, _owner as System.Windows.Forms.Control );
		}

		/// <inheritdoc/>
		protected internal override void DoInitForm()
		{
			var wizardInstance = WizardInstance;
			wizardInstance.DoInitForm();
		}

		/// <inheritdoc/>
		override public void DoUpdateGUI()
		{
			// Pumps pending window messages so the dialog can repaint and take input during long
			// work on the UI thread. Other handlers can run re-entrantly inside this call.
			System.Windows.Forms.Application.DoEvents() ;
		}

		/// <summary>
		/// Layout context shared by every button and by the page container. It is created in
		/// DoInitContext, so DoInitButtons and DoInitPages depend on that step running first.
		/// </summary>
		internal DRAROVEL_PvlContext oContext    ;  

		/// <inheritdoc/>
		override public void DoInitContext()
		{
			var wizardInstance = WizardInstance;

			// The context is built on Content, which the form's constructor set to the native form
			// itself. It is handed to the wizard instance before the instance's own DoInitContext
			// runs.
			oContext = new DRAROVEL_PvlContext( Content, this );
			wizardInstance.Context = oContext;
			wizardInstance.DoInitContext();
		}

		/// <inheritdoc/>
		override public void DoInitButtons()
		{  
			var wizardInstance = WizardInstance;

			// Help is placed at the left margin. Its vertical value is ClientHeight minus the
			// button height minus VMargin; for example, 300 - 25 - 8 gives 267. btnHelp already
			// returns oBtnHelp at this point, so its Height can be read.
			oBtnHelp  = new DRAROVEL_PvlModalButton( oContext );
			oBtnHelp.Place( 75, 0, null, oContext.HMargin, null, ClientHeight - btnHelp.Height - oContext.VMargin );
			oBtnHelp.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_HELP );
			oBtnHelp.OnClick  = btnHelpClick    ;
			// Clears any help handler assigned before this point; see oOnHelp.
			oOnHelp = null;

			oBtnCancel   = new DRAROVEL_PvlModalButton( oContext );
			oBtnCancel.Caption   = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_CANCEL );
			oBtnCancel.OnClick    = btnCancelClick;

			oBtnNext = new DRAROVEL_PvlModalButton( oContext );
			oBtnNext.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_NEXT );
			// Next is marked as the default button. Previous starts disabled, and OK starts
			// hidden.
			oBtnNext.Default = true;
			oBtnNext.OnClick   = btnNextClick;

			oBtnPrevious = new DRAROVEL_PvlModalButton( oContext );
			oBtnPrevious.Caption = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_PREVIOUS );
			oBtnPrevious.OnClick   = btnPreviousClick;
			oBtnPrevious.Enabled = false;

			// OK is created here but configured through wizardInstance.btnOK. Because it starts
			// hidden, the dialog cannot close through btnOKClick until the wizard makes it
			// visible.
			oBtnOK = new DRAROVEL_PvlModalButton( oContext );
			wizardInstance.btnOK.Caption   = LorlaRel.RENNORIX.__Global._rsrc( LorlaRel.RENNORIX.__Global.GIS_RS_BTN_OK );
			wizardInstance.btnOK.Visible = false;
			wizardInstance.btnOK.OnClick    = btnOKClick;

			// The instance runs after all five buttons exist, so it can change their captions,
			// state or handlers.
			wizardInstance.DoInitButtons();
		}

		/// <inheritdoc/>
		override public void DoPlaceButtons()
		{
			var wizardInstance = WizardInstance;

			// Buttons are laid out from Cancel leftward. Next is placed relative to Cancel, and
			// Previous relative to Next, each offset by -HSpace. OK gets the same reference and
			// offset as Next, so the two share one slot. Every vertical value uses Cancel's
			// height.
			oBtnCancel.Place  ( 75, 0, null, -oContext.HMargin , null, ClientHeight - btnCancel.Height - oContext.VMargin    );
			oBtnNext.Place        ( 75, 0, oBtnCancel, -oContext.HSpace  , null, ClientHeight - btnCancel.Height - oContext.VMargin    );
			oBtnPrevious.Place    ( 75, 0, oBtnNext, -oContext.HSpace  , null, ClientHeight - btnCancel.Height - oContext.VMargin    );
			btnOK.Place          ( 75, 0, btnCancel, -oContext.HSpace  , null, ClientHeight - btnCancel.Height - oContext.VMargin    );

			wizardInstance.DoPlaceButtons();
		}

		/// <inheritdoc/>
		override public void DoInitPages()
		{
			var wizardInstance = WizardInstance;

			wizardInstance.Pages = new DRAROVEL_PvlPages( oContext );
			// The page area spans the client width less both margins, and its height stops VMargin
			// above Next's top, so buttons must be placed first. For example, ClientWidth 400 and
			// HMargin 8 give a width of 384.
			wizardInstance.Pages.Place(ClientWidth - 2*oContext.HMargin, btnNext.Top - oContext.VMargin, null,
											 oContext.HMargin, null, oContext.VMargin ) ;

			wizardInstance.DoInitPages();
		}

		/// <inheritdoc/>
		protected internal override void DoInitControls()
		{
			var wizardInstance = WizardInstance;

			wizardInstance.DoInitControls();
		}

		/// <inheritdoc/>
		override public void DoShowForm()
		{
			var wizardInstance = WizardInstance;

			// Initial focus goes to OK when it is visible and enabled, otherwise to Cancel.
			// Because OK starts hidden, Cancel gets it unless the wizard has shown OK.
			if ( btnOK.Visible && btnOK.Enabled )
				   btnOK.SetFocus()                           ;
			 else if ( btnCancel.Visible && btnCancel.Enabled )
				btnCancel.SetFocus()               ;

			// The instance's DoShowForm runs after focus is set, so it can move the focus
			// elsewhere.
			wizardInstance.DoShowForm();
		}

		/// <inheritdoc/>
		override public void DoCreate()
		{
			(oForm as Internal.ModalWizardForm).InitForm( false );
		}

		/// <inheritdoc/>
		override public void LockWindow()
		{
			(oForm as Internal.ModalWizardForm).LockRedraw() ;
		}

		/// <inheritdoc/>
		override public void UnlockWindow()
		{
			(oForm as Internal.ModalWizardForm).UnlockRedraw() ;
		}

		/// <inheritdoc/>
		override protected internal void doDestroy()
		{
		}

		/// <inheritdoc/>
		override public DRAROVEL_PvlBase.MetaClass GetMetaClass()
		{
			return MetaClass.Instance;
		}

        #endregion Overrides
    }
}

namespace Internal
{
    /// <summary>
    /// Native dialog window behind DRAROVEL_ModalWizard. zmNR holds the wizard that receives every
    /// lifecycle callback, HmNb holds the owner control, and XmNP counts nested redraw locks.
    /// </summary>
    internal class ModalWizardForm : PvlFormWindow
    {
        /// <summary>
        /// Stores the new DPI before the hook runs, then suspends drawing. EndDpiChange undoes
        /// these steps in reverse order, so the two calls must be paired.
        /// </summary>
        internal void BeginDpiChange(object _sender, int _oldDpi, int _newDpi )
        {
            CmNu = _newDpi ;
            DoBeforeDpiChange();
            this.LockRedraw();
        }

        internal void EndDpiChange( object _sender, int _oldDpi, int _newDpi )
        {
            this.UnlockRedraw();
            DoAfterDpiChange();
        }

        /// <summary>
        /// Nested redraw suspension: only the first lock sends WM_SETREDRAW with 0, and later locks
        /// only raise the counter. While the form is hidden, locks are not counted at all.
        /// </summary>
        internal void LockRedraw()
        {
            if ( !Visible )
                  return;

            if ( XmNP == 0 )
                LorlaRel.RTL.__Global.SendMessage( this.Handle, 11 /*WM_SETREDRAW*/, 0, 0 ) ;

            XmNP ++;
        }

        internal void UnlockRedraw()
        {
            if ( !Visible )
                  return;

            // Drawing resumes only when the count falls to zero. After two locks and one unlock
            // the count is 1 and the window stays frozen; the second unlock sends WM_SETREDRAW
            // with 1 and repaints.
            XmNP --;

            if ( XmNP > 0 )
                 return;

            LorlaRel.RTL.__Global.SendMessage( this.Handle, 11 /*WM_SETREDRAW*/, 1, 0 ) ;
            Refresh();

            // An unlock without a matching lock drives the count to -1. Resetting it to 0 ensures
            // the next lock still sends WM_SETREDRAW.
            XmNP = 0;
        }

        /// <summary>
        /// Hooks for subclasses around a DPI change; both are empty here.
        /// </summary>
        protected internal virtual void DoBeforeDpiChange()
        {
        }

        protected internal virtual void DoAfterDpiChange()
        {
        }

        protected override void OnKeyDown( System.Windows.Forms.KeyEventArgs  e )
        {
            base.OnKeyDown( e );

            // KeyPreview, set in InitForm, lets the form see these keys before the focused control
            // does. Escape invokes Cancel's click handler unless a combo box dropdown is open, in
            // which case the dropdown keeps the key. F1 invokes Help's click handler.
            if ( e.KeyCode == System.Windows.Forms.Keys.Escape )
            {
                if ( this.ActiveControl is ComboBox && ( this.ActiveControl as ComboBox ).DroppedDown )
                     return;

                (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnCancel.OnClick( this );
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.Return)
            {
                // Return stays with a multiline text box so it can insert a newline. An open combo
                // dropdown is closed first. Then OK's click handler is invoked directly, whatever
                // the button's visibility.
                if ( this.ActiveControl is TextBox && ( this.ActiveControl as TextBox ).Multiline )
                     return;
                if ( this.ActiveControl is ComboBox && ( this.ActiveControl as ComboBox ).DroppedDown )
                ( this.ActiveControl as ComboBox ).DroppedDown = false;

                (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnOK.OnClick( this );
            }
            else if (e.KeyCode == System.Windows.Forms.Keys.F1)
            {
                (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlInternalFormAbstract).btnHelp.OnClick( this );
            }
        }

        protected override void OnShown( EventArgs e )
        {
            // After the window appears, focus is chosen and the buttons are placed again, so their
            // positions follow the client height the form has once shown.
            base.OnShown( e );

            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoShowForm();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoPlaceButtons();
        }

        public ModalWizardForm( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self, System.Windows.Forms.Control _owner)
            : this( _parent, _self, _owner, false)
        {
        }

        public ModalWizardForm( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent, LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self, System.Windows.Forms.Control _owner, bool _sizeable )
        {
            // Links the two objects both ways. The wizard's Content becomes this form, which
            // DoInitContext later uses to build the context.
            HmNb = _owner ;
            zmNR = _parent ;
            _parent.Content = this ;
        }

        public void InitForm( bool _sizeable )
        {
            // Resets the redraw lock count before any callback can lock the window.
            XmNP = 0;

            // Window properties are set inside a SuspendLayout/ResumeLayout pair.
            // ResumeLayout(false) does not run the pending layout immediately.
            SuspendLayout();
            Left = 0;
            Top = 0;
            Size = new System.Drawing.Size( 320, 240 );
            DoubleBuffered = true;
            ForeColor = System.Drawing.SystemColors.WindowText;
            KeyPreview = true;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            if( _sizeable ) this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable;
			   else this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            Icon = null;

            // Right-to-left layout follows the global setting returned by _rsbidi.
            if( LorlaRel.RENNORIX.__Global._rsbidi() ) this.RightToLeft = System.Windows.Forms.RightToLeft.Yes ;
			                               else this.RightToLeft = System.Windows.Forms.RightToLeft.No ;

            ResumeLayout(false);

            // The horizontal DPI of this window's graphics becomes CmNu, and the graphics object
            // is disposed right after.
            System.Drawing.Graphics graph = CreateGraphics();
            CmNu = Int32.Parse(graph.DpiX.ToString() );
            graph.Dispose();

            // For example, 120 DPI gives a factor of 1.25 and 96 DPI gives 1. The callbacks below
            // run in dependency order: the context needs the form, buttons need the context,
            // placement needs the buttons, and pages are sized from Next's position.
            smN4 = (float)(CmNu / 96.0);

            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoInitForm();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoInitContext();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoInitButtons();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoPlaceButtons();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoInitPages();
            (zmNR as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard).DoInitControls();

            // smNv is set only after every callback has returned.
            smNv = true;
        }

        public virtual ModalWizardForm.MetaClass GetMetaClass()
        {
            return ModalWizardForm.MetaClass.Instance;
        }

        public class MetaClass
            :System.Object
        {
            public static readonly ModalWizardForm.MetaClass Instance = new ModalWizardForm.MetaClass();

            internal MetaClass()
            {
            }

            public virtual System.Type ActualType()
            {
                return typeof( ModalWizardForm );
            }

            static public implicit operator System.Type( ModalWizardForm.MetaClass aInst )
            {
                return aInst.ActualType();
            }

            public object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent,  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self,  System.Windows.Forms.Control _owner )
            {
                return new ModalWizardForm( _parent, _self, _owner ) ;
            }

            public virtual object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _parent,  LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGenericFormAbstract _self,  System.Windows.Forms.Control _owner,  bool _sizeable )
            {
                return new ModalWizardForm( _parent, _self, _owner, _sizeable ) ;
            }
        }
    }

    /// <summary>
    /// Base for controls backed by a Windows Forms control held in emVW. Each IGIS_PvlControl
    /// member is implemented explicitly and forwards to a protected member, so subclasses change
    /// behaviour by overriding the virtual ones.
    /// </summary>
    internal abstract class PvlNativeControl
    	: sXL ,
    	  LorlaRel.RENNORIX.PVL.IGIS_PvlControl
    {
        /// <summary>
        /// doCreate runs before this object is passed to NmNz, so a subclass's doCreate has
        /// completed by the time NmNz receives it.
        /// </summary>
        public PvlNativeControl( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )
            : base(  _context )
        {
            doCreate(  _context );

            (_context.Platform as PXM).CmN7.NmNz( this );
        }

        /// <summary>
        /// Clears the Platform of the control in imVN before the base destruction runs.
        /// </summary>
        protected internal override void doDestroy()
        {
            (imVN as LorlaRel.RENNORIX.PVL.DRAROVEL_PvlControl).Platform = null;

            base.doDestroy() ;
        }

        /// <summary>
        /// Subclass setup hook, called from the base constructor. Fields that subclasses assign in
        /// their own constructor bodies are not yet set when it runs.
        /// </summary>
        protected internal abstract void doCreate( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context ) ;

        protected internal virtual void DoRedraw()
        {
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.DoRedraw()
        {
            this.DoRedraw();
        }

        /// <summary>
        /// Reparents the given control into emVW. The argument must be a Windows Forms Control,
        /// because any other object becomes null through the cast.
        /// </summary>
        protected internal void SetNativeParent( object _control )
        {
            (_control as System.Windows.Forms.Control).Parent = emVW as System.Windows.Forms.Control ;
        }

        protected internal virtual object fget_NativeControl()
        {
            object Result;
            Result = emVW;
            return Result;
        }

        object LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_NativeControl()
        {
            return this.fget_NativeControl();
        }

        /// <summary>
        /// Controls report themselves as styled unless a subclass overrides this.
        /// </summary>
        protected internal virtual bool fget_IsStyled()
        {
            bool Result;
            Result = true;
            return Result;
        }

        bool LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_IsStyled()
        {
            return this.fget_IsStyled();
        }

        /// <summary>
        /// Translates bit by bit from AnchorStyles to DRAROVEL_PvlAnchors. For example, Top|Right
        /// on the native control yields Top|Right here, and no anchors yields None.
        /// </summary>
        protected internal int fget_Anchors()
        {
            int Result;
            Result = (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.None;

            if ( ( ( int )System.Windows.Forms.AnchorStyles.Left & ( int )( emVW as System.Windows.Forms.Control ).Anchor ) != 0 )
                Result |= (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Left;
            if ( ( (int)System.Windows.Forms.AnchorStyles.Top &(int)( emVW as System.Windows.Forms.Control ).Anchor) != 0 )
                Result |= (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Top;
            if ( ( (int)System.Windows.Forms.AnchorStyles.Right &(int)(emVW as System.Windows.Forms.Control).Anchor) != 0 )
                Result |= (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Right;
            if ( ( (int)System.Windows.Forms.AnchorStyles.Bottom & ( int )( emVW as System.Windows.Forms.Control ).Anchor )!=0)
                Result |= (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Bottom;

            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Anchors()
        {
            return this.fget_Anchors();
        }

        /// <summary>
        /// The inverse mapping: each DRAROVEL_PvlAnchors bit set in _value adds the matching
        /// AnchorStyles flag, and other bits are ignored. The result replaces the control's whole
        /// Anchor rather than merging with it.
        /// </summary>
        protected internal void fset_Anchors( int _value )
        {
            System.Windows.Forms.AnchorStyles anchors = System.Windows.Forms.AnchorStyles.None;
            if ( ( (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Left &_value ) != 0 )
                anchors |= System.Windows.Forms.AnchorStyles.Left;
            if ( ( (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Top &_value)!= 0)
                anchors |= System.Windows.Forms.AnchorStyles.Top;
            if ( ( (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Right &_value)!= 0)
                anchors |= System.Windows.Forms.AnchorStyles.Right;
            if( ( (int)LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAnchors.Bottom &_value)!=0)
                anchors |= System.Windows.Forms.AnchorStyles.Bottom;
            (emVW as System.Windows.Forms.Control).Anchor = anchors;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Anchors( int _value )
        {
            this.fset_Anchors( _value );
        }

        protected internal virtual LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign fget_Align()
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign Result;
            // Dock values map one to one, with Fill reported as Client.
            var dock = ( emVW as System.Windows.Forms.Control ).Dock;
            switch (dock)
            {
                case System.Windows.Forms.DockStyle.None:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None;
                    break;
                case System.Windows.Forms.DockStyle.Top:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Top;
                    break;
                case System.Windows.Forms.DockStyle.Bottom:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Bottom;
                    break;
                case System.Windows.Forms.DockStyle.Left:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Left;
                    break;
                case System.Windows.Forms.DockStyle.Right:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Right;
                    break;
                case System.Windows.Forms.DockStyle.Fill:
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Client;
                    break;
                default:
                    // A Dock value outside the known set is reset to None on the control, so
                    // reading the property can change it.
                    fset_Align(LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None);
                    Result = LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None;
                    break;
            }
            return Result;
        }

        LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Align()
        {
            return this.fget_Align();
        }

        protected internal void fset_Align( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign _value )
        {
            LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign align = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign)(_value);
            // Align values not listed here leave Dock unchanged.
            switch (align)
            {
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.None:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.None;
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Client:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Fill;
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Top:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Top;
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Left:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Left;
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Bottom:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Bottom;
                    break;
                case LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign.Right:
                    (emVW as System.Windows.Forms.Control).Dock = System.Windows.Forms.DockStyle.Right;
                    break;
            }
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Align( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlAlign _value )
        {
            this.fset_Align( _value );
        }

        protected internal bool fget_Enabled()
        {
            bool Result;
            Result = (emVW as System.Windows.Forms.Control).Enabled;
            return Result;
        }

        bool LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Enabled()
        {
            return this.fget_Enabled();
        }

        protected internal void fset_Enabled( bool _value )
        {
            (emVW as System.Windows.Forms.Control).Enabled = _value;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Enabled( bool _value )
        {
            this.fset_Enabled( _value );
        }

        protected internal int fget_Width()
        {
            int Result;
            // Width, Height, Left and Top are logical units: pixels divided by the context's
            // PPIFix on read and multiplied by it on write. At PPIFix 1.25, a 125-pixel width
            // reads as 100, and setting 100 stores 125.
            Result = (int)LorlaRel.RTL.__Global.RoundS( (emVW as System.Windows.Forms.Control).Width / (double)LmVV.PPIFix )  ;
            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Width()
        {
            return this.fget_Width();
        }

        protected internal void fset_Width( int _value )
        {
            (emVW as System.Windows.Forms.Control).Width = (int)LorlaRel.RTL.__Global.RoundS( _value * LmVV.PPIFix )  ;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Width( int _value )
        {
            this.fset_Width( _value );
        }

        protected internal int fget_Height()
        {
            int Result;
            Result = (int)LorlaRel.RTL.__Global.RoundS( (emVW as System.Windows.Forms.Control).Height / (double)LmVV.PPIFix )  ;
            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Height()
        {
            return this.fget_Height();
        }

        /// <summary>
        /// Unlike the other geometry setters, the Height setter is virtual, so subclasses can
        /// adjust it.
        /// </summary>
        protected internal virtual void fset_Height( int _value )
        {
            (emVW as System.Windows.Forms.Control).Height = (int)LorlaRel.RTL.__Global.RoundS( _value * LmVV.PPIFix )  ;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Height( int _value )
        {
            this.fset_Height( _value );
        }

        protected internal int fget_Left()
        {
            int Result;
            Result = (int)LorlaRel.RTL.__Global.RoundS( (emVW as System.Windows.Forms.Control).Left / (double)LmVV.PPIFix )  ;
            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Left()
        {
            return this.fget_Left();
        }

        protected internal void fset_Left( int _value )
        {
            (emVW as System.Windows.Forms.Control).Left = (int)LorlaRel.RTL.__Global.RoundS( _value * LmVV.PPIFix )  ;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Left( int _value )
        {
            this.fset_Left( _value );
        }

        protected internal int fget_Top()
        {
            int Result;
            Result = (int)LorlaRel.RTL.__Global.RoundS( (emVW as System.Windows.Forms.Control).Top / (double)LmVV.PPIFix )  ;
            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Top()
        {
            return this.fget_Top();
        }

        protected internal void fset_Top( int _value )
        {
            (emVW as System.Windows.Forms.Control).Top = (int)LorlaRel.RTL.__Global.RoundS( _value * LmVV.PPIFix )  ;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Top( int _value )
        {
            this.fset_Top( _value );
        }

        /// <summary>
        /// Tab order is not tracked: the getter returns 0 and the setter discards its value.
        /// </summary>
        protected internal int fget_TabOrder()
        {
            int Result;
            Result = 0;
            return Result;
        }

        int LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_TabOrder()
        {
            return this.fget_TabOrder();
        }

        protected internal void fset_TabOrder( int _value )
        {
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_TabOrder( int _value )
        {
            this.fset_TabOrder( _value );
        }

        protected internal bool fget_Visible()
        {
            bool Result;
            Result = (emVW as System.Windows.Forms.Control).Visible;
            return Result;
        }

        bool LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Visible()
        {
            return this.fget_Visible();
        }

        protected internal void fset_Visible( bool _value )
        {
            (emVW as System.Windows.Forms.Control).Visible = _value;
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Visible( bool _value )
        {
            this.fset_Visible( _value );
        }

        /// <summary>
        /// Hints are not stored either; the setter discards its value.
        /// </summary>
        protected internal string fget_Hint()
        {
            string Result;
            Result = "";
            return Result;
        }

        string LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fget_Hint()
        {
            return this.fget_Hint();
        }

        protected internal void fset_Hint( string _value )
        {
        }

        void LorlaRel.RENNORIX.PVL.IGIS_PvlControl.fset_Hint( string _value )
        {
            this.fset_Hint( _value );
        }

        /// <inheritdoc/>
        public virtual void SetFocus()
        {
        }

        /// <inheritdoc/>
        override public sXL.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        /// <inheritdoc/>
        new public class MetaClass : sXL.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }

            override public System.Type ActualType()
            {
                return typeof( PvlNativeControl );
            }

            override public object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context )
            {
                // PvlNativeControl is abstract, so creating an instance through this descriptor
                // throws.
                throw new System.Exception( "abstract method" );
            }
        }
    }
 }
