/*
 * Wraps a WinForms Form so the PVL layer can drive a real window through IGIS_PvlForm, and adds
 * modal-dialog and wizard variants plus small control helpers. Each wrapper is built for a parent
 * PVL object (oParent): it reads the border style and icons from that parent, and it forwards
 * closing, shown, resize and key events back to it. Sizes cross the boundary scaled by the screen
 * DPI over 96, which is measured once in the constructor. A modal result set through
 * fset_ModalResult drives the form's DialogResult and is what ShowModal returns. MetaClass
 * singletons serve as factories that build each wrapper from a context and a parent.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using LorlaRel.RENNORIX.PVL;

namespace Internal
{
  /// <summary>
  /// The native window behind a PVL form. Most getters and setters pass straight through to oForm.
  /// Button, border and event data are read from oParent, which must implement IGIS_PvlForm and,
  /// for the event handlers, be a DRAROVEL_PvlBaseForm.
  /// </summary>
  internal class FormWinForms : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlForm
  {
    /// <summary>
    /// The wrapped window, created in the constructor and also stored in oControl. After Destroy or
    /// a ShowModal with freeOnClose, it holds whatever FreeObject leaves in the reference.
    /// </summary>
    protected System.Windows.Forms.Form oForm ;
    protected System.Windows.Forms.Panel oPanel ;
    /// <summary>
    /// Nesting depth of LockWindow calls. Only the outermost lock and the matching final unlock
    /// touch the window.
    /// </summary>
    private int lockCount ;
    /// <summary>
    /// Horizontal DPI of the form's graphics, rounded to an int once at construction. Nothing here
    /// updates it later.
    /// </summary>
    private int ppi ;
    private int reserved ;
    /// <summary>
    /// Passed to the context in DoRedraw. Set to 1.0 in the constructor, and no code in this file
    /// changes it.
    /// </summary>
    private float canvasScale ;
    /// <summary>
    /// Last value given to fset_ModalResult. ShowModal returns this rather than the value
    /// ShowDialog returns.
    /// </summary>
    private LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult modalResult ;
    public FormWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,  LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context,  _parent )
    {
      lockCount = 0;
      // Border style and icons are read from oParent through the IGIS_PvlForm casts in
      // fget_BorderStyle and fget_BorderIcons. That is why they can be read before oForm exists.
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle borderStyle = fget_BorderStyle() ;
      int borderIcons = fget_BorderIcons() ;
      oForm = new System.Windows.Forms.Form();
      oControl = oForm ;
      oForm.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent ;
      // KeyPreview makes the form see key presses before the focused control does. The KeyDown
      // handlers in the modal subclasses rely on this for Escape, Enter and F1.
      oForm.KeyPreview = true;
      oForm.ShowIcon = false;
      oForm.FormClosing += doFormClosing ;
      oForm.Shown += doFormShown ;
      oForm.Resize += doFormResize ;
      oControl = oForm ;
      // Maps the PVL border style by its integer value, 0 to 4. Any other value leaves the Form's
      // default border style in place.
      switch ((int)borderStyle) { 
        case 0 :  
          oForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None; 
          break ;
        case 1 :  
          oForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle; 
          break ;
        case 2 :  
          oForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Sizable; 
          break ;
        case 3 :  
          oForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow; 
          break ;
        case 4 :  
          oForm.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow; 
          break ;
      }
      // All three flags start off, and each bit of borderIcons turns one back on: 1 shows the form
      // in the taskbar, 2 shows the minimize box, 4 shows the maximize box. For example, 5 gives a
      // taskbar entry and a maximize box but no minimize box.
      oForm.MaximizeBox = false;
      oForm.MinimizeBox = false;
      oForm.ShowInTaskbar = false;
      if ( (1 & borderIcons) != 0 ) { 
        oForm.ShowInTaskbar = true;
      }
      if ( (2 & borderIcons) != 0 ) { 
        oForm.MinimizeBox = true;
      }
      if ( (4 & borderIcons) != 0 ) { 
        oForm.MaximizeBox = true;
      }
      // When __Global._rsbidi() returns true, the form is laid out right to left. fget_RightToLeft
      // reports the result.
      if ( LorlaRel.RENNORIX.__Global._rsbidi()  ) { 
        oForm.RightToLeft = System.Windows.Forms.RightToLeft.Yes;
      }
      else { 
        oForm.RightToLeft = System.Windows.Forms.RightToLeft.No;
      }
      // The graphics object is used only to read DpiX and is disposed right away.
      System.Drawing.Graphics graphics = oForm.CreateGraphics();
      ppi = (int)LorlaRel.RTL.__Global.RoundS( graphics.DpiX ) ;
      graphics.Dispose () ;
      canvasScale = 1.0f ;
      // The form starts hidden; it appears only through Show or ShowModal.
      oForm.Visible = false ;
    }
    /// <summary>
    /// Releases the native form through FreeObject and writes the resulting reference back into
    /// oForm.
    /// </summary>
    public virtual void Destroy()
    {
      object formObj = oForm;
      LorlaRel.RTL.__Global.FreeObject( ref formObj ) ;
      oForm = (System.Windows.Forms.Form)formObj;
    }
    /// <summary>
    /// Runs on every close attempt, including the one started by Close. It calls the parent's
    /// OnClose handler when one is set.
    /// </summary>
    internal void doFormClosing( object sender, System.Windows.Forms.FormClosingEventArgs e )
    {
      // oParent must be a DRAROVEL_PvlBaseForm, or this cast throws.
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm form = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm)oParent ;
      if ( form.OnClose != null ){
        form.OnClose( this );
      }
    }
    /// <summary>
    /// Calls the parent's OnShow handler first, if any, and then lets the parent run doShowForm.
    /// Both run each time the Shown event fires.
    /// </summary>
    internal void doFormShown( object sender, System.EventArgs e )
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm form = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseForm)oParent ;
      if ( form.OnShow != null ){
        form.OnShow( this );
      }
      form.doShowForm();
    }
    /// <summary>
    /// A resize of the native window is passed up through DoResize to the parent's DoResize.
    /// </summary>
    internal void doFormResize( object sender, System.EventArgs e )
    {
      DoResize();
    }
    public string fget_Name()
    {
      string res ;
      res = oForm.Name;
      return res;
    }
    public void fset_Name( string value )
    {
      oForm.Name = value;
    }
    public string fget_Caption()
    {
      string res ;
      res = oForm.Text;
      return res;
    }
    public void fset_Caption( string value )
    {
      oForm.Text = value;
    }
    public bool fget_StayOnTop()
    {
      bool res ;
      res = oForm.TopMost;
      return res;
    }
    public void fset_StayOnTop( bool value )
    {
      oForm.TopMost = value;
    }
    public int fget_Left()
    {
      int res ;
      res = oForm.Left;
      return res;
    }
    public void fset_Left( int value )
    {
      oForm.Left = value;
    }
    public int fget_Top()
    {
      int res ;
      res = oForm.Top;
      return res;
    }
    public void fset_Top( int value )
    {
      oForm.Top = value;
    }
    /// <summary>
    /// Converts device pixels to 96-DPI units by dividing by fget_PPIFix and rounding with RoundS.
    /// At 144 DPI the factor is 1.5, so a form 600 pixels tall reports 400.
    /// </summary>
    public int fget_Height()
    {
      int res ;
      res = (int)LorlaRel.RTL.__Global.RoundS( (double)oForm.Height / (double)fget_PPIFix() );
      return res;
    }
    /// <summary>
    /// The inverse of fget_Height: the logical value is multiplied by fget_PPIFix. At 144 DPI,
    /// setting 400 makes the form 600 pixels tall. Width and the client sizes below follow the same
    /// rule.
    /// </summary>
    public void fset_Height( int value )
    {
      oForm.Height = (int)LorlaRel.RTL.__Global.RoundS( value * fget_PPIFix() );
    }
    public int fget_Width()
    {
      int res ;
      res = (int)LorlaRel.RTL.__Global.RoundS( (double)oForm.Width / (double)fget_PPIFix() );
      return res;
    }
    public void fset_Width( int value )
    {
      oForm.Width = (int)LorlaRel.RTL.__Global.RoundS( value * fget_PPIFix() );
    }
    public int fget_ClientHeight()
    {
      int res ;
      System.Drawing.Size size = oForm.ClientSize;
      res = (int)LorlaRel.RTL.__Global.RoundS( (double)size.Height / (double)fget_PPIFix() );
      return res;
    }
    /// <summary>
    /// Only the height of ClientSize is replaced; the current width is read back and kept.
    /// </summary>
    public void fset_ClientHeight( int value )
    {
      System.Drawing.Size size = oForm.ClientSize;
      size.Height = (int)LorlaRel.RTL.__Global.RoundS( value * fget_PPIFix() );
      oForm.ClientSize = size;
    }
    public int fget_ClientWidth()
    {
      int res ;
      System.Drawing.Size size = oForm.ClientSize;
      res = (int)LorlaRel.RTL.__Global.RoundS( (double)size.Width / (double)fget_PPIFix() );
      return res;
    }
    public void fset_ClientWidth( int value )
    {
      System.Drawing.Size size = oForm.ClientSize;
      size.Width = (int)LorlaRel.RTL.__Global.RoundS( value * fget_PPIFix() );
      oForm.ClientSize = size;
    }
    /// <summary>
    /// The minimum is kept as a client-area figure: the frame height (Height minus
    /// ClientSize.Height) is subtracted from MinimumSize.Height. Unlike Height, no DPI scaling is
    /// applied.
    /// </summary>
    public int fget_MinHeight()
    {
      int res ;
      res = oForm.MinimumSize.Height - oForm.Height + oForm.ClientSize.Height;
      return res;
    }
    /// <summary>
    /// Adds the current frame height to the requested client minimum. With Height 300 and client
    /// height 270, the frame is 30, so setting 200 stores 230, and fget_MinHeight later returns 230
    /// - 300 + 270 = 200.
    /// </summary>
    public void fset_MinHeight( int value )
    {
      System.Drawing.Size size = oForm.MinimumSize;
      size.Height = value + oForm.Height - oForm.ClientSize.Height;
      oForm.MinimumSize = size;
    }
    public int fget_MinWidth()
    {
      int res ;
      res = oForm.MinimumSize.Width - oForm.Width + oForm.ClientSize.Width;
      return res;
    }
    /// <summary>
    /// Same as fset_MinHeight for width: the current frame width is added to the requested client
    /// minimum.
    /// </summary>
    public void fset_MinWidth( int value )
    {
      System.Drawing.Size size = oForm.MinimumSize;
      size.Width = value + oForm.Width - oForm.ClientSize.Width;
      oForm.MinimumSize = size;
    }
    public bool fget_RightToLeft()
    {
      bool res ;
      res = oForm.RightToLeft == System.Windows.Forms.RightToLeft.Yes;
      return res;
    }
    public bool fget_Visible()
    {
      bool res ;
      res = oForm.Visible;
      return res;
    }
    public int fget_PPI()
    {
      int res ;
      res = ppi;
      return res;
    }
    /// <summary>
    /// Scale factor from 96-DPI units to device pixels. For example, 96 DPI gives 1.0 and 120 DPI
    /// gives 1.25. All size getters and setters and DoRedraw use it.
    /// </summary>
    public float fget_PPIFix()
    {
      float res ;
      res = (float)( ppi / 96.0 );
      return res;
    }
    public float fget_CanvasScale()
    {
      float res ;
      res = canvasScale;
      return res;
    }
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext fget_Context()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext res = null ;
      return res;
    }
    /// <summary>
    /// Reads the value from the parent, which must implement IGIS_PvlForm. The constructor calls
    /// this before oForm is created.
    /// </summary>
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle fget_BorderStyle()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBorderStyle res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)oParent).fget_BorderStyle();
      return res;
    }
    public int fget_BorderIcons()
    {
      int res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)oParent).fget_BorderIcons();
      return res;
    }
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult fget_ModalResult()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult res ;
      res = modalResult;
      return res;
    }
    /// <summary>
    /// Integer values 0 to 3 map to None, OK, Cancel and Abort. Any other value is stored but
    /// leaves DialogResult unchanged. While the form is shown with ShowDialog, setting DialogResult
    /// to anything but None ends the dialog.
    /// </summary>
    public void fset_ModalResult( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult value )
    {
      modalResult = value;
      switch ((int)modalResult) { 
        case 1 :  
          oForm.DialogResult = System.Windows.Forms.DialogResult.OK; 
          break ;
        case 2 :  
          oForm.DialogResult = System.Windows.Forms.DialogResult.Cancel; 
          break ;
        case 3 :  
          oForm.DialogResult = System.Windows.Forms.DialogResult.Abort; 
          break ;
        case 0 :  
          oForm.DialogResult = System.Windows.Forms.DialogResult.None; 
          break ;
      }
    }
    /// <summary>
    /// Empty hooks for subclasses. Each explicit IGIS_PvlForm implementation below forwards to its
    /// virtual counterpart, so an override takes effect through the interface too.
    /// </summary>
    protected internal virtual void doUpdateGUI()
    {
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doUpdateGUI()
    {
      this.doUpdateGUI();
    }
    protected internal virtual void doInitButtons()
    {
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doInitButtons()
    {
      this.doInitButtons();
    }
    protected internal virtual void doPlaceButtons()
    {
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doPlaceButtons()
    {
      this.doPlaceButtons();
    }
    protected internal virtual void doAfterPPIChanged()
    {
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.doAfterPPIChanged()
    {
      this.doAfterPPIChanged();
    }
    /// <summary>
    /// Does nothing while the form is hidden. Only the first of nested locks sends message 0xb with
    /// a first argument of 0 to the window handle; later locks only raise the count.
    /// </summary>
    protected internal virtual void LockWindow()
    {
      if (!oForm.Visible){
        return ;
      }
      if ( lockCount == 0 )
      {
        LorlaRel.RTL.__Global.SendMessage( oForm.Handle, unchecked( (int)0xb ), 0, 0 );
      }
      lockCount++;
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.LockWindow()
    {
      this.LockWindow();
    }
    /// <summary>
    /// Counts down and acts only when the count drops to 0 or below. It then sends message 0xb with
    /// 1, repaints with Refresh, and resets the count to 0. For example, Lock, Lock, Unlock leaves
    /// the count at 1 and does nothing; the next Unlock sends the message and repaints.
    /// </summary>
    protected internal virtual void UnlockWindow()
    {
      if (!oForm.Visible){
        return ;
      }
      lockCount--;
      if ( lockCount > 0 ){
        return ;
      }
      LorlaRel.RTL.__Global.SendMessage( oForm.Handle, unchecked( (int)0xb ), 1, 0 );
      oForm.Refresh();
      lockCount = 0;
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlForm.UnlockWindow()
    {
      this.UnlockWindow();
    }
    /// <summary>
    /// Pushes this window's DPI, scale factor and canvas scale into the parent's context before the
    /// parent redraws. The parent's drawing therefore uses current values.
    /// </summary>
    public virtual void DoRedraw()
    {
      LorlaRel.RENNORIX.PVL.IGIS_PvlForm form = (LorlaRel.RENNORIX.PVL.IGIS_PvlForm)oParent ;
      form.fget_Context().UpdatePPI( ppi, fget_PPIFix(), canvasScale );
      form.DoRedraw() ;
    }
    public virtual void DoResize()
    {
      ((LorlaRel.RENNORIX.PVL.IGIS_PvlForm)oParent).DoResize();
    }
    public virtual void doShowForm()
    {
    }
    /// <summary>
    /// The owner is oContext.NativeParent if it is a WinForms Control. Otherwise the `as` casts
    /// yield null and the form is shown with no owner. The overload below ignores its flag and
    /// behaves the same.
    /// </summary>
    public void Show()
    {
      oForm.Show( oContext.NativeParent as System.Windows.Forms.Control as System.Windows.Forms.IWin32Window );
    }
    public void Show( bool freeOnClose )
    {
      oForm.Show( oContext.NativeParent as System.Windows.Forms.Control as System.Windows.Forms.IWin32Window );
    }
    public void Hide()
    {
      oForm.Hide( );
    }
    public void FreeForm()
    { 
    }
    /// <summary>
    /// ShowDialog blocks until the dialog ends. The result handed to the callback and returned is
    /// the modalResult field, so it is whatever was last set through fset_ModalResult. The callback
    /// runs before the form is freed.
    /// </summary>
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ShowModal( System.Action< LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult >  callback,  bool freeOnClose )
    {
      oForm.ShowDialog( oContext.NativeParent as System.Windows.Forms.Control as System.Windows.Forms.IWin32Window );
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult res ;
      res = modalResult;
      if (callback != null){
        callback( res );
      }
      // When freeOnClose is set, the native form is released the same way Destroy does it, and
      // oForm takes whatever FreeObject leaves in the reference.
      if ( freeOnClose ){ 
        object formObj = oForm;
        LorlaRel.RTL.__Global.FreeObject( ref formObj ) ;
        oForm = (System.Windows.Forms.Form)formObj;
      }
      return res;
    }
    /// <summary>
    /// Shows the form modally with no callback and keeps the native form afterwards.
    /// </summary>
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult ShowModal()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalResult res ;
      res = ShowModal( null, false );
      return res;
    }
    public void Close()
    {
      // Closing raises the form's closing event, then closes the form.
      oForm.Close () ;
    }
    /// <summary>
    /// Application.DoEvents processes the window messages already queued, then returns.
    /// </summary>
    public void ProcessMessages()
    {
      System.Windows.Forms.Application.DoEvents() ;
    }
    /// <summary>
    /// Returns the shared factory for this exact class. Each subclass overrides this with its own
    /// MetaClass.
    /// </summary>
    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
    { 
      return FormWinForms.MetaClass.Instance;
    }
    public new class MetaClass : LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBaseWinForms.MetaClass
    {
      public static readonly FormWinForms.MetaClass Instance ;
      protected internal MetaClass()
      {
      }
      static MetaClass()
      {
        Instance = new FormWinForms.MetaClass();
      }
      public override System.Type ActualType()
      {
        return typeof(FormWinForms);
      }
      public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
      {
        return new FormWinForms(_context, _parent);
      }
    }
  }

  /// <summary>
  /// Adds keyboard handling for modal dialogs: Escape, Enter and F1 click the parent's Cancel, OK
  /// and Help buttons. The button and help getters forward to the parent, which must implement
  /// IGIS_PvlModalForm.
  /// </summary>
  internal class ModalFormWinForms : FormWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm
  {
    public ModalFormWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,  LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context,  _parent )
    {
      // Handled at form level because the base constructor sets KeyPreview, so the keys arrive
      // before the focused control handles them.
      oForm.KeyDown += doKeyDown ;
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnOK()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnOK();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnOK()
    {
      return this.fget_BtnOK();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnCancel()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnCancel();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnCancel()
    {
      return this.fget_BtnCancel();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnHelp()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnHelp();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnHelp()
    {
      return this.fget_BtnHelp();
    }
    protected internal LorlaRel.RENNORIX.DRAROVEL_HelpEvent fget_OnHelp()
    {
      LorlaRel.RENNORIX.DRAROVEL_HelpEvent res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_OnHelp();
      return res;
    }
    LorlaRel.RENNORIX.DRAROVEL_HelpEvent LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_OnHelp()
    {
      return this.fget_OnHelp();
    }
    protected internal void fset_OnHelp( LorlaRel.RENNORIX.DRAROVEL_HelpEvent value )
    {
      ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fset_OnHelp( value );
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fset_OnHelp(LorlaRel.RENNORIX.DRAROVEL_HelpEvent p0)
    {
      this.fset_OnHelp( p0 );
    }
    /// <summary>
    /// oParent must be a DRAROVEL_PvlModalForm for this cast. The Escape and Enter branches first
    /// give way to controls that use those keys themselves.
    /// </summary>
    internal void doKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm form = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalForm)oParent ;
      if (e.KeyCode == System.Windows.Forms.Keys.Escape) { 
        // Escape on an open combo box list and any key handled here in a list box are left to that
        // control, so the dialog is not cancelled.
        if(oForm.ActiveControl is System.Windows.Forms.ComboBox && (((oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown))){
          return ;
        }
        if(oForm.ActiveControl is System.Windows.Forms.ListBox){
          return ;
        }
        form.BtnCancel.OnClick( this ) ;
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.Return) { 
        // Enter in a multiline text box starts a new line instead of confirming the dialog.
        if (oForm.ActiveControl is System.Windows.Forms.TextBox && ((oForm.ActiveControl as System.Windows.Forms.TextBox).Multiline)){
          return ;
        }
        // An open combo box list is closed first. The code then goes on to click OK in the same
        // key press.
        if(oForm.ActiveControl is System.Windows.Forms.ComboBox && (((oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown))){
          (oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown = false;
        }
        if(oForm.ActiveControl is System.Windows.Forms.ListBox){
          return ;
        }
        form.BtnOK.OnClick( this ) ;
      }
      else if(e.KeyCode == System.Windows.Forms.Keys.F1) {
        form.BtnHelp.OnClick( this );
      }
    }
    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
    { 
      return ModalFormWinForms.MetaClass.Instance;
    }
    public new class MetaClass : FormWinForms.MetaClass
    {
      public static readonly ModalFormWinForms.MetaClass Instance ;
      protected internal MetaClass()
      {
      }
      static MetaClass()
      {
        Instance = new ModalFormWinForms.MetaClass();
      }
      public override System.Type ActualType()
      {
        return typeof(ModalFormWinForms);
      }
      public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
      {
        return new ModalFormWinForms(_context, _parent);
      }
    }
  }

  /// <summary>
  /// Wizard variant of the modal form. OK, Cancel, Help and OnHelp go to the parent as
  /// IGIS_PvlModalForm, while Next, Previous and Pages go through IGIS_PvlModalWizard, so the
  /// parent must implement both.
  /// </summary>
  internal class ModalWizardWinForms : FormWinForms, LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard
  {
    public ModalWizardWinForms( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context,  LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent ) : base( _context,  _parent )
    {
      oForm.KeyDown += doKeyDown ;
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnOK()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnOK();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnOK()
    {
      return this.fget_BtnOK();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnCancel()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnCancel();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnCancel()
    {
      return this.fget_BtnCancel();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_BtnHelp()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_BtnHelp();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_BtnHelp()
    {
      return this.fget_BtnHelp();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_btnNext()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)oParent).fget_btnNext();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_btnNext()
    {
      return this.fget_btnNext();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton fget_btnPrevious()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)oParent).fget_btnPrevious();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalButton LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_btnPrevious()
    {
      return this.fget_btnPrevious();
    }
    protected internal LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages fget_Pages()
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard)oParent).fget_Pages();
      return res;
    }
    LorlaRel.RENNORIX.PVL.DRAROVEL_PvlPages LorlaRel.RENNORIX.PVL.IGIS_PvlModalWizard.fget_Pages()
    {
      return this.fget_Pages();
    }
    protected internal LorlaRel.RENNORIX.DRAROVEL_HelpEvent fget_OnHelp()
    {
      LorlaRel.RENNORIX.DRAROVEL_HelpEvent res ;
      res = ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fget_OnHelp();
      return res;
    }
    LorlaRel.RENNORIX.DRAROVEL_HelpEvent LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fget_OnHelp()
    {
      return this.fget_OnHelp();
    }
    protected internal void fset_OnHelp( LorlaRel.RENNORIX.DRAROVEL_HelpEvent value )
    {
      ((LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm)oParent).fset_OnHelp( value );
    }
    void LorlaRel.RENNORIX.PVL.IGIS_PvlModalForm.fset_OnHelp(LorlaRel.RENNORIX.DRAROVEL_HelpEvent p0)
    {
      this.fset_OnHelp( p0 );
    }
    /// <summary>
    /// Same key rules as ModalFormWinForms.doKeyDown, except that Enter can advance the wizard.
    /// oParent must be a DRAROVEL_PvlModalWizard.
    /// </summary>
    internal void doKeyDown( object sender, System.Windows.Forms.KeyEventArgs e )
    {
      LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard wizard = (LorlaRel.RENNORIX.PVL.DRAROVEL_PvlModalWizard)oParent ;
      if (e.KeyCode == System.Windows.Forms.Keys.Escape) { 
        if(oForm.ActiveControl is System.Windows.Forms.ComboBox && (((oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown))){
          return ;
        }
        if(oForm.ActiveControl is System.Windows.Forms.ListBox){
          return ;
        }
        wizard.BtnCancel.OnClick( this ) ;
      }
      else if (e.KeyCode == System.Windows.Forms.Keys.Return) { 
        if (oForm.ActiveControl is System.Windows.Forms.TextBox && ((oForm.ActiveControl as System.Windows.Forms.TextBox).Multiline)){
          return ;
        }
        if(oForm.ActiveControl is System.Windows.Forms.ComboBox && (((oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown))){
          (oForm.ActiveControl as System.Windows.Forms.ComboBox).DroppedDown = false;
        }
        if(oForm.ActiveControl is System.Windows.Forms.ListBox){
          return ;
        }
        // OK takes priority. Next is clicked only when OK is not visible, so one Enter clicks one
        // button.
        if(wizard.BtnOK.Visible){
          wizard.BtnOK.OnClick( this );
        }
        else if(wizard.BtnNext.Visible){
          wizard.BtnNext.OnClick( this );
        }
      }
      else if(e.KeyCode == System.Windows.Forms.Keys.F1) {
        wizard.BtnHelp.OnClick( this );
      }
    }
    public override LorlaRel.RENNORIX.PVL.DRAROVEL_PvlBase.MetaClass GetMetaClass()
    { 
      return ModalWizardWinForms.MetaClass.Instance;
    }
    /// <summary>
    /// Singleton factory for ModalWizardWinForms, built the same way as the FormWinForms factory.
    /// </summary>
    public new class MetaClass : FormWinForms.MetaClass
    {
      public static readonly ModalWizardWinForms.MetaClass Instance ;
      protected internal MetaClass()
      {
      }
      static MetaClass()
      {
        Instance = new ModalWizardWinForms.MetaClass();
      }
      public override System.Type ActualType()
      {
        return typeof(ModalWizardWinForms);
      }
      public override object @new( LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContext _context, LorlaRel.RENNORIX.PVL.IGIS_PvlBase _parent )
      {
        return new ModalWizardWinForms(_context, _parent);
      }
    }
  }

  /// <summary>
  /// A TextBox whose text is centered horizontally from the moment it is constructed.
  /// </summary>
  internal class CenteredTextBox : System.Windows.Forms.TextBox
  {
    public CenteredTextBox()
    {
      this.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
    }
  }

  /// <summary>
  /// Vertical and horizontal scroll bars with DoubleBuffered switched on in the constructor, so
  /// they paint through an off-screen buffer.
  /// </summary>
  internal class BufferedVScrollBar : System.Windows.Forms.VScrollBar
  {
    public BufferedVScrollBar()
    {
      this.DoubleBuffered = true;
    }
  }

  internal class BufferedHScrollBar : System.Windows.Forms.HScrollBar
  {
    public BufferedHScrollBar()
    {
      this.DoubleBuffered = true;
    }
  }

  /// <summary>
  /// A double-buffered control whose whole painting is done by the PVL grid held in oGrid.
  /// </summary>
  internal class GridControl : System.Windows.Forms.Control
  {
    /// <summary>
    /// Must be assigned before the control first paints, because OnPaint calls it with no null
    /// check.
    /// </summary>
    public LorlaRel.RENNORIX.PVL.DRAROVEL_PvlGrid oGrid ;
    public GridControl()
    {
      DoubleBuffered = true;
    }
    /// <summary>
    /// The base class raises the Paint event first; then the grid draws everything onto the same
    /// Graphics.
    /// </summary>
    protected override void OnPaint(PaintEventArgs args )
    {
      base.OnPaint( args );
      oGrid.DrawAll( args.Graphics );
    }
  }
  
}
