namespace Internal {
  #region Global

  /// <summary>
  /// Internal class. Simple COM port wrapper.
  /// </summary>
  internal class SerialPortWrapper : LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
  {
    /// <summary>
    /// The open state is read straight from the underlying port, so a failed Open leaves Active
    /// false.
    /// </summary>
    internal bool fget_Active () {
      bool result = serialPort.IsOpen ;
      return result ;
    }
    /// <summary>
    /// Setting the value the port already has does nothing, so repeated assignments never reopen or
    /// reclose it.
    /// </summary>
    internal void    fset_Active    ( bool value_ ) {
      if ( value_ != serialPort.IsOpen ) {
        if ( value_ ) {
          try {
            serialPort.Open();
          }
          catch ( System.Exception ) {
            // The message box is suppressed only when an earlier port change found the port
            // enabled but could not reopen it, and the port has not changed since. This keeps the
            // same failure from being reported twice in a row.
            if ( !( previous_enabled_ && ( previous_port_ == active_port_ ) ) ) {
              System.Windows.Forms.MessageBox.Show(
                "Unable to open serial port: " + serialPort.PortName
              );
            }
            // Clearing the flag means a later failure on the same port shows the message again.
            previous_enabled_ = false ;
          }
        } else {
          serialPort.Close();
        }
      }
    }
    /// <summary>
    /// Changing the port closes it first, because SerialPort does not accept a new PortName while
    /// open. Valid numbers are 1 to 500; anything else returns early with the port left closed.
    /// </summary>
    internal void    fset_Port ( int value_ ) {
      bool enabled = Active ;
      Active = false ;
      if ( ( value_ < 1 ) || ( value_ >  500 ) ) {
        return ;
      }

      active_port_ = value_ ;
      // For example, a value of 3 gives the port name "COM3".
      this.serialPort.PortName = "COM" + value_.ToString () ;

      // The port is reopened only if it was open before the change.
      Active = enabled ;

      // When reopening on the new port fails, the failure is remembered together with the port
      // number. The next failed open on the same port then skips the message box.
      if ( ( enabled == true ) &&
           ( this.serialPort.IsOpen != true )
         )
      {
        previous_enabled_ = true ;
        previous_port_ = value_ ;
      }
    }
    /// <summary>
    /// Rounds the requested rate to one of the standard rates listed below. Each threshold sits
    /// roughly midway between two neighbouring rates, and later lines override earlier ones. For
    /// example, 10000 maps to 9600, 12000 maps to 14400, and anything from 192000 up maps to
    /// 256000. Negative values leave 0, which SerialPort rejects with an exception. The port is
    /// closed while the rate changes and reopened afterwards if it was open.
    /// </summary>
    internal void    fset_BaudRate ( int value_ ) {
      bool enabled = Active ;
      Active = false ;
      int baudValue = 0;
      if( value_ >= 0 ) baudValue = 110;
      if( value_ >= 205 ) baudValue = 300;
      if( value_ >= 450 ) baudValue = 600;
      if ( value_ >= 900 ) baudValue = 1200;
      if ( value_ >= 1800 ) baudValue = 2400 ;
      if ( value_ >= 3600 ) baudValue = 4800 ;
      if ( value_ >= 7200 ) baudValue = 9600 ;
      if ( value_ >= 12000 ) baudValue = 14400 ;
      if ( value_ >= 16800 ) baudValue = 19200 ;
      if ( value_ >= 28800 ) baudValue = 38400 ;
      if ( value_ >= 47200 ) baudValue = 56000 ;
      if ( value_ >= 56800 ) baudValue = 57600 ;
      if ( value_ >= 86400 ) baudValue = 115200 ;
      if ( value_ >= 121600 ) baudValue = 128000 ;
      if ( value_ >= 192000 ) baudValue = 256000 ;
      serialPort.BaudRate = baudValue ;
      Active = enabled;
    }
    /// <summary>
    /// Only non-negative values and -1 are applied; -1 is SerialPort.InfiniteTimeout. Other
    /// negative values are ignored, but the port is still closed and reopened. The same value is
    /// used for both reading and writing, but 0 leaves the write timeout, which rejects it.
    /// </summary>
    internal void    fset_TimeOut   ( int value_ ) {
      bool enabled = Active ;
      Active = false ;
      if ( ( value_ >= 0 ) || ( value_ == -1 ) ) {
        serialPort.ReadTimeout = value_ ;
        if ( value_ != 0 )
          serialPort.WriteTimeout = value_ ;
      }

      Active = enabled ;
    }
    /// <summary>
    /// Runs on the SerialPort event thread, not the UI thread. Handlers that touch controls must
    /// marshal to the UI thread themselves.
    /// </summary>
    internal void    doDataReceived ( object  sender_, System.IO.Ports.SerialDataReceivedEventArgs e_ ) {
      // With no subscribers the incoming data is not read, so it stays in the port buffer.
      if ( serial_event_ == null ) {
        return;
      }

      // ReadExisting drains everything currently buffered and passes it to subscribers as one
      // string.
      serial_event_( sender_, serialPort.ReadExisting() );
    }
    private System.IO.Ports.SerialPort serialPort;
    private bool previous_enabled_ ;
    private int  previous_port_ ;
    private int  active_port_ ;
    private LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent serial_event_ = null ;

    /// <summary>
    /// Starts on COM1 at 4800 baud, closed. The DataReceived handler is attached once here and
    /// detached in doDestroy.
    /// </summary>
    public SerialPortWrapper() {
      previous_enabled_ = false ;
      active_port_ = 1 ;

      serialPort = new System.IO.Ports.SerialPort( "COM1", 4800 );
      // A small read buffer means the DataReceived event fires after only a few bytes have
      // arrived.
      serialPort.ReadBufferSize = 32;
      serialPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler( doDataReceived );
    }
    /// <summary>
    /// The port is closed before the handler is detached and the object freed, so no DataReceived
    /// callback can arrive on a freed wrapper. A second call returns early once serialPort is null.
    /// </summary>
    protected internal override void doDestroy() {
      if ( serialPort == null ) {
        return ;
      }

      if ( serialPort.IsOpen ) {
        serialPort.Close();
      }

      // Removing a new delegate instance works because delegate equality compares the target and
      // the method.
      serialPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler( doDataReceived );

      object o = (object)serialPort ;
      LorlaRel.RTL.__Global.FreeObject( ref o ); ;
      serialPort = (System.IO.Ports.SerialPort)o;
    }
    /// <summary>
    /// Blocks until at least one byte arrives or ReadTimeout expires; a timeout throws
    /// TimeoutException. The return value is the number of bytes actually read, which can be fewer
    /// than _size.
    /// </summary>
    public uint Read( byte[] _buffer, uint _size ) {
      uint result = (uint)serialPort.Read( _buffer, 0, (int)_size ) ;
      return result ;
    }
    public bool Active {
      get { SerialPortWrapper self = (SerialPortWrapper)this; return self.fget_Active(); }
      set { SerialPortWrapper self = (SerialPortWrapper)this; self.fset_Active( value );  }
    }
    [System.Runtime.CompilerServices.SpecialName ]
    public int GetPort() {
      return active_port_ ;
    }
    [System.Runtime.CompilerServices.SpecialName ]
    public void SetPort( int value_ ) {
      SerialPortWrapper self = (SerialPortWrapper)this; self.fset_Port( value_ );
    }
    [System.Runtime.CompilerServices.SpecialName ]
    public int GetBaudRate() {
      return serialPort.BaudRate ;
    }
    [System.Runtime.CompilerServices.SpecialName ]
    public void SetBaudRate( int value_ ) {
      SerialPortWrapper self = (SerialPortWrapper)this; self.fset_BaudRate( value_ );
    }
    public int TimeOut {
      get { return serialPort.ReadTimeout ; }
      set { SerialPortWrapper self = (SerialPortWrapper)this; self.fset_TimeOut( value ); }
    }
    /// <summary>
    /// Subscribers are combined by hand into a single multicast delegate. This add and remove pair
    /// is not synchronized, so subscribing from several threads at once can lose a handler.
    /// </summary>
    public event LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent SerialEvent {
      add {
        serial_event_ = System.Delegate.Combine( serial_event_, value ) as LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent ;
       }
      remove {
        serial_event_ = System.Delegate.Remove( serial_event_ , value ) as LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent ;
       }
    }
  }
  #endregion Global
}

namespace LorlaRel.RENNORIX.WinForms
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Diagnostics;
  using System.Drawing;
  using System.Drawing.Drawing2D;
  using System.Drawing.Imaging;
  using System.Linq;
  using System.Runtime.CompilerServices;
  using System.Runtime.InteropServices;

  /// <summary>
  /// Component enabling looking at GIS layers and changing their legend. Usable
  /// only in WinForms.
  /// </summary>
  public class DRAROVEL_LegendViewerFactoryWinForms
    : DRAROVEL_LegendViewerFactory
  {

    /// <summary>
    /// Create an instance of <see cref="DRAROVEL_LegendViewerWinForms"/>.
    /// </summary>
    /// <param name="_width">
    /// initial width in pixels
    /// </param>
    /// <param name="_height">
    /// initial height in pixels
    /// </param>
    /// <returns>
    /// <see cref="DRAROVEL_LegendViewerWinForms"/>
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public override global::LorlaRel.RENNORIX.DRAROVEL_LegendViewer CreateLegendViewer(int _width, int _height)
    {
      // The viewer size is passed through unchanged; no scaling is applied here.
      DRAROVEL_LegendViewer _Result = new DRAROVEL_LegendViewerWinForms(_width, _height);
      return _Result;
    }
  }

  /// <summary>
  ///   GUI elements.
  /// </summary>
  public class DRAROVEL_StyleLayer
  {
    public double ScaleFactor
      ;

    /// <summary>
    ///   Draw checkbox.
    /// </summary>
    /// <param name="_canvas">
    ///   Graphics canvas of style.
    /// </param>
    /// <param name="_isChecked">
    ///   If checked.
    /// </param>
    /// <param name="_rct">
    ///   Checcbox rectangle extent.
    /// </param>
    /// <remarks>
    ///   Works only in VisualStyles mode.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public void DrawCheckBox(System.Drawing.Graphics _canvas, bool _isChecked, System.Drawing.Rectangle _rct)
    {
      System.Windows.Forms.VisualStyles.CheckBoxState _state;
      if (_isChecked)
        _state = System.Windows.Forms.VisualStyles.CheckBoxState.CheckedNormal;
      else
        _state = System.Windows.Forms.VisualStyles.CheckBoxState.UncheckedNormal;
      // Only the top-left corner of the rectangle is used. The renderer draws the checkbox at its
      // own system size, whatever the rectangle's width and height.
      System.Windows.Forms.CheckBoxRenderer.DrawCheckBox(_canvas, new System.Drawing.Point(_rct.Left, _rct.Top), _state);
    }

    /// <summary>
    ///   Draw text.
    /// </summary>
    /// <param name="_canvas">
    ///   Graphics canvas of style.
    /// </param>
    /// <param name="_selected">
    ///   If selected.
    /// </param>
    /// <param name="_text">
    ///   Text to be draw.
    /// </param>
    /// <param name="_rct">
    ///   Rectangle extent.
    /// </param>
    /// <param name="_font">
    ///   Font to be used.
    /// </param>
    /// <param name="_rtl">
    ///   If right-to-left
    /// </param>
    /// <remarks>
    ///   Works only in VisualStyles mode.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public void DrawText(System.Drawing.Graphics _canvas, bool _selected, string _text, System.Drawing.Rectangle _rct, System.Drawing.Font _font, System.Drawing.Color _color, bool _rtl)
    {
      System.Windows.Forms.VisualStyles.VisualStyleElement _element;
      if (_selected)
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Selected;
      else
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Normal;

      // When visual styles are unavailable or the element is missing, the text is drawn with GDI+
      // using the given font and color. The visual-style path ignores both of them, and the theme
      // decides the font and color.
      if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(_element))
      {
        System.Windows.Forms.VisualStyles.VisualStyleRenderer _renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(_element);
        if (!_rtl)
          _renderer.DrawText((System.Drawing.IDeviceContext)_canvas, _rct, _text, false, System.Windows.Forms.TextFormatFlags.SingleLine);
        else
          _renderer.DrawText((System.Drawing.IDeviceContext)_canvas, _rct, _text, false, System.Windows.Forms.TextFormatFlags.SingleLine);
      }
      else
      {
        // The fallback draws from the top-left point without clipping to the rectangle, so long
        // text can spill past it.
        if (!_rtl)
          _canvas.DrawString(_text, _font, new System.Drawing.SolidBrush(_color), _rct.X, _rct.Y);
        else
        {
          System.Drawing.StringFormat _format = System.Drawing.StringFormat.GenericDefault;
          _canvas.DrawString(_text, _font, new System.Drawing.SolidBrush(_color), _rct.X, _rct.Y, _format);
        }
      }
    }

    /// <summary>
    ///   Get text extent.
    /// </summary>
    /// <param name="_canvas">
    /// Graphics canvas of style.
    /// </param>
    /// <param name="_selected">
    ///   If selected; otherwise normal element is chosen.
    /// </param>
    /// <param name="_text">
    ///   Text  of interest.
    /// </param>
    /// <param name="_font">
    ///   Font of interest; otherwise Item element is chosen.
    /// </param>
    /// <returns>
    /// Size of text.
    /// </returns>
    /// <remarks>
    ///   Works only in VisualStyles mode.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public System.Drawing.Size GetTextExtent(System.Drawing.Graphics _canvas, bool _selected, string _text, System.Drawing.Font _font)
    {
      System.Windows.Forms.VisualStyles.VisualStyleElement _element;
      if (_selected)
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Selected;
      else
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Normal;

      // The visual-style measurement uses theme text metrics, so _font has no effect on this path.
      // The fallback measures with _font through GDI+, and the two paths can return different
      // sizes for the same text.
      if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(_element))
      {
        System.Windows.Forms.VisualStyles.VisualStyleRenderer _renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(_element);
        System.Drawing.Rectangle _rct = _renderer.GetTextExtent((System.Drawing.IDeviceContext)_canvas, _text, System.Windows.Forms.TextFormatFlags.SingleLine);
        return new System.Drawing.Size(_rct.Width, _rct.Height);
      }
      else
      {
        System.Drawing.SizeF _sz = _canvas.MeasureString(_text, _font);
        // Convert.ToInt32 rounds to the nearest integer, with halves going to the even number. For
        // example, 12.5 gives 12 and 13.5 gives 14.
        return new System.Drawing.Size(System.Convert.ToInt32(_sz.Width), System.Convert.ToInt32(_sz.Height));
      }
    }

    /// <summary>
    ///   Draw expanded/collapsed marker.
    /// </summary>
    /// <param name="_canvas">
    ///   Graphics canvas of style.
    /// </param>
    /// <param name="_expanded">
    ///   If expanded.
    /// </param>
    /// <param name="_rct">
    ///   Marker rectangle extent.
    /// </param>
    /// <remarks>
    ///   Works only in VisualStyles mode.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public void DrawExpandCollapseMarker(System.Drawing.Graphics _canvas, bool _expanded, System.Drawing.Rectangle _rct)
    {
      System.Windows.Forms.VisualStyles.VisualStyleElement _element;
      if (_expanded)
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Opened;
      else
        _element = System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Glyph.Closed;

      // The themed glyph is stretched to fit _rct. The fallback draws a square with a minus sign,
      // and adds a vertical stroke for the plus sign when the node is collapsed.
      if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(_element))
      {
        System.Windows.Forms.VisualStyles.VisualStyleRenderer _renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(_element);
        _renderer.DrawBackground((System.Drawing.IDeviceContext)_canvas, _rct);
      }
      else
      {
        // The line width scales with DPI and is at least 1. At 96 dpi it is 1; at 144 dpi, 144/96
        // = 1.5 rounds to 2; at 120 dpi, 1.25 rounds to 1.
        int _d = RTL.__Global.Max(1, System.Convert.ToInt32(System.Math.Max(_canvas.DpiX, _canvas.DpiY) / 96));
        // The width and height are reduced by the line width so the border stays inside _rct.
        _canvas.DrawRectangle(new System.Drawing.Pen(System.Drawing.Color.Gray, _d), new System.Drawing.Rectangle(_rct.Left, _rct.Top, _rct.Width - _d, _rct.Height - _d));
        System.Drawing.Color _color = System.Drawing.Color.FromArgb(5, 59, 112);
        _canvas.DrawLine(new System.Drawing.Pen(_color, _d), new System.Drawing.Point(_rct.Left + 2 * _d, (_rct.Top + _rct.Bottom) / 2),
                                                 new System.Drawing.Point(_rct.Right - 3 * _d, (_rct.Top + _rct.Bottom) / 2));
        if (!_expanded)
          _canvas.DrawLine(new System.Drawing.Pen(_color, _d), new System.Drawing.Point((_rct.Left + _rct.Right) / 2, _rct.Top + 2 * _d),
                                                 new System.Drawing.Point((_rct.Left + _rct.Right) / 2, _rct.Bottom - 3 * _d));
      }
    }

    /// <summary>
    ///   Get color from System.
    /// </summary>
    /// <returns>
    ///   RGB color.
    /// </returns>
    /// <remarks>
    ///   Works only in VisualStyles mode and if Window.Dialog element exists in system;
    ///   otherwise the SystemColor.Window is returned instead.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public System.Drawing.Color GetSysColor()
    {
      System.Windows.Forms.VisualStyles.VisualStyleElement _element =
        System.Windows.Forms.VisualStyles.VisualStyleElement.TreeView.Item.Normal;
      // This assignment replaces the TreeView item element, so only the dialog window fill color
      // is ever queried.
      _element = System.Windows.Forms.VisualStyles.VisualStyleElement.Window.Dialog.Normal;

      System.Drawing.Color _result;
      if (System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsSupported && System.Windows.Forms.VisualStyles.VisualStyleRenderer.IsElementDefined(_element))
      {
        System.Windows.Forms.VisualStyles.VisualStyleRenderer _renderer = new System.Windows.Forms.VisualStyles.VisualStyleRenderer(_element);
        _result = _renderer.GetColor(System.Windows.Forms.VisualStyles.ColorProperty.FillColor);
      }
      else
        _result = System.Drawing.SystemColors.Window;

      return _result;
    }
  }
  /// <summary>
  /// 'LegendRenderer' internal renderer control.
  /// </summary>
  /// <remarks>
  /// Renderer have all internal properties visible for 'LegendVIewer'.
  /// </remarks>
  public class DRAROVEL_LegendRendererWinForms
    : DRAROVEL_LegendRendererAbstract
  {
    protected internal override void doDestroy()
    {
      object __o = nFontGfx ;
      RTL.__Global.FreeObject(ref __o) ;
      nFontGfx = (System.Drawing.Font)(__o) ;

      base.doDestroy();
    }

    /// <summary>
    /// The constructor.
    /// </summary>
    /// <param name="_control">
    /// canvas
    /// </param>
    [System.Diagnostics.DebuggerHidden]
    public DRAROVEL_LegendRendererWinForms(System.Windows.Forms.Control _control)
    {
      // A null control is allowed. The colors and font then come from SystemColors and a fixed
      // Verdana 8 font instead of a hidden TreeView.
      NControl = _control;
      if (NControl != null)
      {
        // The hidden TreeView is added to the control only as a source of the current TreeView
        // colors and font. It is never shown.
        NTreeView = new System.Windows.Forms.TreeView();
        _control.Controls.Add(NTreeView);
        System.Drawing.Size _sz = NTreeView.Size;
        nBackColor = NTreeView.BackColor;
        nForeColor = NTreeView.ForeColor;
        // A copy of the TreeView font is made so that freeing nFontGfx later does not dispose the
        // TreeView's own font.
        nFontGfx = new System.Drawing.Font(NTreeView.Font, NTreeView.Font.Style);
        NTreeView.Visible = false;
      }
      else
      {
        nBackColor = System.Drawing.SystemColors.Window;
        nForeColor = System.Drawing.SystemColors.WindowText;
        nFontGfx = new System.Drawing.Font("Verdana", 8);
      }

      nMemGraphics = null;
      nMemBitmap = null;

      nUseStyle = new DRAROVEL_StyleLayer();
      nFocusable = false;
      // The pen and brush start as white until SetBrushColor is called with an active context.
      nPen = System.Drawing.Color.White;
      nBrush = System.Drawing.Color.White;
    }

    /// <summary>
    /// Return background color.
    /// </summary>
    /// <returns>
    /// background color
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public virtual System.Drawing.Color GetBackColor()
    {
      System.Drawing.Color _res = nBackColor ;
      return _res;
    }

    /// <summary>
    /// Set background color.
    /// </summary>
    /// <param name="_value"></param>
    /// <remarks>
    /// Actual color will depend on style used. In most cases especially when
    /// WinForms it override default item color.
    /// </remarks>
    public virtual void SetBackColor(System.Drawing.Color _value)
    {
      nBackColor = _value;
    }

    /// <summary>
    /// Return current font color. Value of SetForeColor.
    /// </summary>
    /// <returns>
    /// font color to be used.
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public virtual System.Drawing.Color GetForeColor()
    {
      System.Drawing.Color _res = nForeColor ;
      return _res;
    }

    /// <summary>
    /// Set font color.
    /// </summary>
    /// <param name="_value">
    /// font color to be used
    /// </param>
    /// <remarks>
    /// Actual color will depend on style used. In most cases especially when
    /// WinForms it override default item color.
    /// </remarks>
    public virtual void SetForeColor(System.Drawing.Color _value)
    {
      nForeColor = _value;
    }

    /// <summary>
    /// Get current font.
    /// </summary>
    /// <returns>
    /// font to be used
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public virtual System.Drawing.Font GetFont()
    {
      System.Drawing.Font _res = nFontGfx ;
      return _res;
    }

    /// <summary>
    /// Set current font.
    /// </summary>
    /// <param name="_value"></param>
    public virtual void SetFont(System.Drawing.Font _value)
    {
      // The previous font is freed before it is replaced, so the renderer owns every font passed
      // in. A caller must not keep using or dispose a font it handed over here.
      object __o = nFontGfx ;
      RTL.__Global.FreeObject(ref __o) ;
      nFontGfx = (System.Drawing.Font)(__o) ;

      nFontGfx = _value;
    }


    /// <summary>
    /// Set current font.
    /// </summary>
    /// <param name="_value"></param>
    public virtual void SetFont(DRAROVEL_Font _value)
    {
      object __o = nFontGfx ;
      RTL.__Global.FreeObject(ref __o) ;
      nFontGfx = (System.Drawing.Font)(__o) ;

      // ConvertFont always creates a new Font, which this renderer then owns.
      nFontGfx = ConvertFont( _value );
    }

    /// <summary>
    /// Return actual background color based on the style used.
    /// </summary>
    /// <returns>
    /// background color
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public System.Drawing.Color GetActualBackColor(bool _selected)
    {
      // A selected item always gets the fixed highlight color, whatever nBackColor is.
      System.Drawing.Color _res ;
      if (_selected)
        _res = System.Drawing.Color.FromArgb(204, 232, 255);
      else
      {
        // When the back color is still the system default, the live TreeView color is used
        // instead, so theme changes are picked up. Any explicit color set with SetBackColor wins.
        if (((System.Windows.Forms.TreeView)(NTreeView) != null) && (nBackColor == System.Drawing.SystemColors.Window))
          _res = NTreeView.BackColor;
        else
          _res = nBackColor;
      }
      return _res;
    }

    /// <summary>
    /// Return actual font color based on the style used.
    /// </summary>
    /// <returns>
    /// font color to be used
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public System.Drawing.Color GetActualFontColor(bool _selected)
    {
      System.Drawing.Color _res ;
      if (_selected)
        _res = System.Drawing.Color.Black;
      else
      {
        // Same rule as for the back color: the default WindowText color defers to the TreeView,
        // and an explicit SetForeColor value wins.
        if (((System.Windows.Forms.TreeView)(NTreeView) != null) && (nForeColor == System.Drawing.SystemColors.WindowText))
          _res = NTreeView.ForeColor;
        else
          _res = nForeColor;
      }
      return _res;
    }

    /// <summary>
    /// Set Graphics transformation.
    /// </summary>
    /// <param name="_value">
    /// current drawing scale
    /// </param>
    /// <remarks>
    /// It should be called by LegendViewer parent control while eand befor RepaintEx.
    /// </remarks>
    [System.Diagnostics.DebuggerHidden]
    public void SetScaleFactor(double _value)
    {
      nUseStyle.ScaleFactor = _value;
    }

    /// <summary>
    /// Set context to work on.
    /// </summary>
    /// <param name="_canvas">
    /// context to be set
    /// </param>
    /// <param name="_rtl">
    /// if right-to-left
    /// </param>
    [System.Diagnostics.DebuggerHidden]
    public void CreateContext(System.Drawing.Graphics _canvas, bool _rtl)
    {
      // The Graphics is borrowed, not owned. It is never disposed here, and FreeContext only drops
      // the reference.
      nGfx = _canvas;

      nRTL = _rtl;
    }

    /// <summary>
    /// Free context.
    /// </summary>
    [System.Diagnostics.DebuggerHidden]
    public void FreeContext()
    {
      nGfx = null;
    }

    /// <summary>
    /// Return current brush color.
    /// </summary>
    /// <returns>
    /// color to be used
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public override LorlaRel.RENNORIX.DRAROVEL_Color GetBrushColor()
    {
      LorlaRel.RENNORIX.DRAROVEL_Color _result = RTL.__Global.GISColor(nBrush);
      return _result;
    }

    /// <summary>
    /// Set brush according style.
    /// </summary>
    /// <param name="_selected">
    /// selected flag
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void SetBrushColor(bool _selected)
    {
      // Without a context this call is ignored, so nPen and nBrush keep their previous values.
      DRAROVEL_LegendRendererWinForms self = this;

      if (nGfx == null)
        return ;

      // The pen is set to the background color as well, so DrawRectangle outlines blend into the
      // fill.
      nPen = self.GetActualBackColor(_selected);

      nBrush = self.GetActualBackColor(_selected);
    }

    /// <summary>
    /// 'DrawCheckBox' for renderer.
    /// </summary>
    /// <param name="_checked">
    /// if checked
    /// </param>
    /// <param name="_rect">
    /// rectangle extent
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawCheckBox(bool _checked     ,
                                      System.Drawing.Rectangle _rect
                                     )
    {
      if (nGfx == null)
        return ;

      nUseStyle.DrawCheckBox(nGfx, _checked, _rect);
    }

    /// <summary>
    /// 'DrawExpandCollapseMarker' for renderer.
    /// </summary>
    /// <param name="_expanded">
    /// if expanded
    /// </param>
    /// <param name="_rect">
    /// rectangle extent
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawExpandCollapseMarker(bool _expanded ,
                                                  System.Drawing.Rectangle _rect
                                                 )
    {
      if (nGfx == null)
        return ;

        nUseStyle.DrawExpandCollapseMarker(nGfx, _expanded, _rect);
    }

    /// <summary>
    /// 'DrawRectangle' for renderer.
    /// </summary>
    /// <param name="_rect">
    /// rectangle extent
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawRectangle(System.Drawing.Rectangle _rect)
    {
      if (nGfx == null)
        return ;

      nGfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

      // This overload uses the colors prepared by SetBrushColor.
      nGfx.FillRectangle(new System.Drawing.SolidBrush(nBrush), _rect);
      nGfx.DrawRectangle(new System.Drawing.Pen(nPen, 1), _rect);
    }

    /// <summary>
    /// 'DrawRectangle' for renderer.
    /// </summary>
    /// <param name="_left">
    /// X coordinate
    /// </param>
    /// <param name="_top">
    /// Y coordinate
    /// </param>
    /// <param name="_width">
    /// width of rectangle (in pixels)
    /// </param>
    /// <param name="_height">
    /// height of rectangle (in pixels)
    /// </param>
    /// <param name="_brush">
    /// brush color
    /// </param>
    /// <param name="_pen">
    /// pen color
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawRectangle(int _left                 ,
                                       int _top                  ,
                                       int _width                ,
                                       int _height               ,
                                       LorlaRel.RENNORIX.DRAROVEL_Color _brush ,
                                       LorlaRel.RENNORIX.DRAROVEL_Color _pen
                                      )
    {
      if (nGfx == null)
        return ;

      System.Drawing.Pen _pe = new System.Drawing.Pen(RTL.__Global.WinFormsColor(_pen), 1);
      System.Drawing.Brush _br = new System.Drawing.SolidBrush(RTL.__Global.WinFormsColor(_brush));
      try
      {
        nGfx.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

        nGfx.FillRectangle(_br, _left, _top, _width, _height);
        nGfx.DrawRectangle(_pe, _left, _top, _width, _height);
      }
      finally
      {
        _br.Dispose();
        _pe.Dispose();
      }
    }

    /// <summary>
    /// 'GetTextExtent' for renderer.
    /// </summary>
    /// <param name="_selected">
    /// selected flag
    /// </param>
    /// <param name="_text">
    /// of interest
    /// </param>
    /// <returns>
    /// extent of rendered text
    /// </returns>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override System.Drawing.Point GetTextExtent(bool _selected ,
                                                       string _text
                                                      )
    {
      // The measuring surface is chosen in order: the temporary bitmap if one exists, then the
      // current context, then a throwaway 100x100 bitmap. This lets extents be measured even
      // before CreateContext is called.
      System.Drawing.Size _sz;
      if (nMemBitmap != null)
      {
        System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(nMemBitmap);
        try
        {
          _sz = nUseStyle.GetTextExtent(_g, _selected, _text, nFontGfx);
        }
        finally
        {
          _g.Dispose();
        }
      }
      else if (nGfx != null)
        _sz = nUseStyle.GetTextExtent(nGfx, _selected, _text, nFontGfx);
      else
      {
        // The bitmap size does not matter here, because it only supplies a Graphics for measuring.
        System.Drawing.Bitmap _bm = new System.Drawing.Bitmap(100, 100, System.Drawing.Imaging.PixelFormat.Format24bppRgb);
        System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(_bm);
        try
        {
          _sz = nUseStyle.GetTextExtent(_g, _selected, _text, nFontGfx);
        }
        finally
        {
          _g.Dispose();
          _bm.Dispose();
        }
      }
      return RTL.__Global.Point(_sz.Width, _sz.Height);
    }

    /// <summary>
    /// 'DrawText' for renderer.
    /// </summary>
    /// <param name="_selected">
    /// selected flag
    /// </param>
    /// <param name="_text">
    /// of interest
    /// </param>
    /// <param name="_rect">
    /// rectangle extent
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawText(bool _selected              ,
                                  string _text                ,
                                  System.Drawing.Rectangle _rect
                                 )
    {
      DRAROVEL_LegendRendererWinForms self = this;

      if (nGfx == null)
        return ;


      // While a temporary context exists, text goes into the off-screen bitmap and not onto nGfx.
      // It appears on screen only once RenderTemporaryContext copies the bitmap.
      if (nMemBitmap != null)
      {
        System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(nMemBitmap);
        try
        {
          // On a fully transparent background, anti-aliased text is chosen over the system default
          // hint.
          if (nBackColor == System.Drawing.Color.FromArgb(0, 0, 0, 0))
            _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
          else
            _g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

          nUseStyle.DrawText(_g, _selected, _text, _rect, nFontGfx, self.GetActualFontColor(_selected), nRTL);
        }
        finally
        {
          _g.Dispose();
        }
      }
      else
      {
        if (nBackColor == System.Drawing.Color.FromArgb(0, 0, 0, 0))
          nGfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        else
          nGfx.TextRenderingHint = System.Drawing.Text.TextRenderingHint.SystemDefault;

        nUseStyle.DrawText(nGfx, _selected, _text, _rect, nFontGfx, self.GetActualFontColor(_selected), nRTL);
      }
    }

    /// <summary>
    /// 'DrawImage' for renderer.
    /// </summary>
    /// <param name="_bitmap">
    /// of interest
    /// </param>
    /// <param name="_left">
    /// left start
    /// </param>
    /// <param name="_top">
    /// top start
    /// </param>
    /// <param name="_transparent">
    /// if transparent
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void DrawImage(LorlaRel.RENNORIX.DRAROVEL_Bitmap _bitmap ,
                                   int _left                        ,
                                   int _top                         ,
                                   bool _transparent
                                  )
    {
      if (nGfx == null)
        return ;
      // Images follow the same rule as text: the off-screen bitmap is used while one exists. The
      // _transparent flag is not used here.
      if (nMemBitmap != null)
      {
        System.Drawing.Graphics _g = System.Drawing.Graphics.FromImage(nMemBitmap);
        _g.DrawImage(_bitmap.NativeBitmap as System.Drawing.Bitmap, _left, _top);
        _g.Dispose();
      }
      else
      {
        nGfx.DrawImage(_bitmap.NativeBitmap as System.Drawing.Bitmap, _left, _top);
      }
    }

    /// <summary>
    /// 'CreateTemporaryContext' for renderer.
    /// </summary>
    /// <param name="_width">
    /// width of rendering context
    /// </param>
    /// <param name="_height">
    /// height of rendering context
    /// </param>
    /// <param name="_ppi">
    /// resolution to be set
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void CreateTemporaryContext(int _width,
                                                int _height,
                                                int _ppi
                                               )
    {
      // Without a current context, no bitmap is created and later drawing goes straight to nGfx.
      if (nGfx == null)
        return ;

      System.Drawing.Graphics _g;
      object TempObj ;

      // Any earlier temporary bitmap is freed before a new one is allocated, so only one exists at
      // a time.
      TempObj = (object)(nMemBitmap) ;
      RTL.__Global.FreeObject(ref TempObj) ;
      nMemBitmap = (System.Drawing.Bitmap)(TempObj) ;
      // The 32-bit ARGB format keeps the alpha values. This matters when nBrush, used as the clear
      // color, is transparent.
      nMemBitmap = new System.Drawing.Bitmap(_width, _height, System.Drawing.Imaging.PixelFormat.Format32bppArgb);
      if ((nMemBitmap.HorizontalResolution != _ppi) || (nMemBitmap.VerticalResolution != _ppi))
      {
        // The resolution is set so that fonts and images drawn into the bitmap scale to _ppi
        // rather than the default bitmap DPI.
        nMemBitmap.SetResolution(_ppi, _ppi);
      }
      _g = System.Drawing.Graphics.FromImage(nMemBitmap);

      _g.Clear(nBrush);
      _g.Dispose();
    }

    /// <summary>
    /// 'RenderTemporaryContext' for renderer.
    /// </summary>
    /// <param name="_left">
    /// left position to start rendering
    /// </param>
    /// <param name="_top">
    /// top position to start rendering
    /// </param>
    /// <remarks>
    /// Not supposed to be called by the user.
    /// </remarks>
    public override void RenderTemporaryContext(int _left,
                                                int _top
                                               )
    {

      if (nGfx == null)
        return ;
      // Copies the off-screen bitmap to the context and then frees it. After this, drawing goes
      // directly to nGfx again. This must follow a CreateTemporaryContext call that ran with a
      // context.
      nGfx.DrawImage(nMemBitmap, _left, _top);
      object TempObj ;

      TempObj = (object)(nMemBitmap) ;
      RTL.__Global.FreeObject(ref TempObj) ;
      nMemBitmap = (System.Drawing.Bitmap)(TempObj) ;
    }

    /// <summary>
    /// Get default window color.
    /// </summary>
    /// <returns>
    /// RGB color.
    /// </returns>
    [System.Diagnostics.DebuggerHidden]
    public System.Drawing.Color GetSysColor()
    {
      System.Drawing.Color _result = nUseStyle.GetSysColor();
      return _result;
    }

    /// <summary>
    /// Each style flag is mapped one to one, and DRAROVEL_FontStyle.Regular yields Regular. The caller
    /// owns the returned Font and must dispose it.
    /// </summary>
    internal static System.Drawing.Font ConvertFont(DRAROVEL_Font _font)
    {
      System.Drawing.FontStyle _style = System.Drawing.FontStyle.Regular;
      if ((_font.Style & DRAROVEL_FontStyle.Bold) != DRAROVEL_FontStyle.Regular)
        _style |= System.Drawing.FontStyle.Bold;
      if ((_font.Style & DRAROVEL_FontStyle.Italic) != DRAROVEL_FontStyle.Regular)
        _style |= System.Drawing.FontStyle.Italic;
      if ((_font.Style & DRAROVEL_FontStyle.Underline) != DRAROVEL_FontStyle.Regular)
        _style |= System.Drawing.FontStyle.Underline;
      if ((_font.Style & DRAROVEL_FontStyle.StrikeOut) != DRAROVEL_FontStyle.Regular)
        _style |= System.Drawing.FontStyle.Strikeout;
      System.Drawing.Font _fn = new System.Drawing.Font(_font.Name, (float)_font.Size, _style);
      return _fn;
    }

    internal System.Windows.Forms.Control NControl;
    internal System.Windows.Forms.TreeView NTreeView;
    internal System.Drawing.Color nBackColor;
    internal System.Drawing.Color nForeColor;
    internal System.Drawing.Font nFontGfx;
    internal System.Drawing.Graphics nGfx;
    internal System.Drawing.Bitmap nMemBitmap;
    internal System.Drawing.Graphics nMemGraphics;
    internal bool nFocusable;
    internal DRAROVEL_StyleLayer nUseStyle;
    internal bool nRTL;
    internal System.Drawing.Color nPen;
    internal System.Drawing.Color nBrush;
  }
}
