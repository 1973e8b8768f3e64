/*
 * Wraps a serial port behind Active, Com, BaudRate and TimeOut properties whose setters close the
 * port, change the setting and reopen it only if it was open before. Incoming data is read as a
 * string and passed to subscribers of RXCharEvent. A second class draws outline rectangles and
 * lines straight onto a viewer window's device context through gdi32 calls, restoring the
 * context's previous pen and brush afterwards. A third class, when constructed, installs a new
 * font factory as the global FontHelper.
 */
using System;
using System.Drawing;
using System.IO.Ports;
using System.Runtime;
using System.Runtime.InteropServices;
using System.Runtime.Versioning;
using System.Windows.Forms;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX.WinForms
{
internal class T_comPort: DRAROVEL_BaseObjectDisposable
{
  internal SerialPort comPort ;
  /// <summary>
  /// Set with errCom after a port switch fails to reopen, so the next failed open of that same port
  /// shows no message box; any failed open then clears it.
  /// </summary>
  internal bool       errSupp ;
  internal int      errCom ;
  internal int       FCom ;
  internal T_comPortRXCharEvent FOnRXChar ;
  internal bool fget_Active (
   ) {
      bool result = comPort.IsOpen ;
      return result ;
  }
  internal void fset_Active (
         bool _value
    ) {
      // Opening or closing happens only when the requested state differs from the port's real
      // state, so repeated assignments do nothing.
      if( _value != comPort.IsOpen ) {
        if( _value ) {
          try {
            comPort.Open () ;
          }
          catch( Exception ) {
            if( !( errSupp && ( errCom == FCom ) ) )
              MessageBox.Show ( "Unable to open serial port: " + comPort.PortName ) ;
            errSupp = false ;
          }
        }
        else {
          comPort.Close () ;
        }
      }


  }
  internal void fset_Com (
         int _value
    ) {
      var oldActive = this.Active ;
      this.Active = false ;
      // A value outside 1..500 returns before Active is restored, so the port stays closed and
      // FCom and PortName keep their old values.
      if( ( _value  < 1 ) || ( _value  > 500 ) )
         return ;


      FCom = _value ;

      comPort.PortName = "COM" + _value.ToString() ;
      this.Active = oldActive ;
      // The reopen already ran inside the Active setter and may have shown a message; this only
      // arms suppression for later attempts on the same number.
      if( oldActive && ( !comPort.IsOpen ) ) {
        errSupp = true ;
        errCom = _value ;
      }


  }
  internal void fset_BaudRate (
         int _value
    ) {
      var oldActive = this.Active ;
      this.Active = false ;
      // Rounds the request to a standard rate: each threshold overrides the previous one, so the
      // last one reached wins. For example, 9000 passes 7200 but not 12000, giving 9600. A
      // negative input leaves val at 0.
      int val = 0 ;
      if( _value  >= ( 0 ) ) val = ( 110 ) ;
      if( _value  >= ( 205 ) ) val = ( 300 ) ;
      if( _value  >= ( 450 ) ) val = ( 600 ) ;
      if( _value  >= ( 900 ) ) val = ( 1200 ) ;
      if( _value  >= ( 1800 ) ) val = ( 2400 ) ;
      if( _value  >= ( 3600 ) ) val = ( 4800 ) ;
      if( _value  >= ( 7200 ) ) val = ( 9600 ) ;
      if( _value  >= ( 12000 ) ) val = ( 14400 ) ;
      if( _value  >= ( 16800 ) ) val = ( 19200 ) ;
      if( _value  >= ( 28800 ) ) val = ( 38400 ) ; 
      if( _value  >= ( 47200 ) ) val = ( 56000 ) ;
      if( _value  >= ( 56800 ) ) val = ( 57600 ) ;
      if( _value  >= ( 86400 ) ) val = ( 115200 ) ;
      if( _value  >= ( 121600 ) ) val = ( 128000 ) ;
      if( _value  >= ( 192000 ) ) val = ( 256000 ) ;
      comPort.BaudRate = val ;
      this.Active = oldActive ;


  }
  internal void fset_TimeOut (
         int _value
    ) {
      var oldActive = this.Active ;
      this.Active = false ;
      // Accepts -1 (SerialPort.InfiniteTimeout) or any non-negative value; other values are
      // ignored. Zero sets only the read timeout and leaves the write timeout as it was.
      if( ( _value >= ( 0 ) ) || ( _value == ( -1 ) ) ) {
        comPort.ReadTimeout = _value ;
        if( _value != 0 )
          comPort.WriteTimeout = _value ;
      }
      this.Active = oldActive ;


  }
  /// <summary>
  /// SerialPort raises DataReceived on a worker thread, so handlers of RXCharEvent run off the UI
  /// thread. ReadExisting takes whatever text is buffered at that moment.
  /// </summary>
  internal void doDataReceived (
    object            _sender,
    System.IO.Ports.SerialDataReceivedEventArgs _e
  ) {
      if( FOnRXChar == null ) return ;
      FOnRXChar( _sender, comPort.ReadExisting() ) ;
  }
  protected internal override void doDestroy (
  ) {
      // Closes before unhooking and freeing; the object is passed as a ref object and cast back,
      // so comPort holds whatever FreeObject leaves in the reference.
      if( comPort == null ) return ;
      if( comPort.IsOpen ) comPort.Close() ;
      comPort.DataReceived -= new System.IO.Ports.SerialDataReceivedEventHandler( doDataReceived ) ;
      var pRef = comPort as object ; RTL.__Global.FreeObject( ref pRef ) ; comPort = pRef as System.IO.Ports.SerialPort ;
  }
  public T_comPort() {
      errSupp = false ;
      FCom = 1 ;
      // Starts on COM1 at 4800 baud without opening; FCom is set to 1 to match this port name.
      comPort = new SerialPort( "COM1", 4800 ) ;
      comPort.ReadBufferSize = 32 ;
      comPort.DataReceived += new System.IO.Ports.SerialDataReceivedEventHandler( doDataReceived ) ;
  }
  public uint Read(
         byte[] _buffer,
         uint _count
  ) {
      // Reads up to _count bytes into _buffer from offset 0 and returns how many were actually
      // read; _count is cast to int for the SerialPort call.
      uint result = ((uint)(comPort.Read( _buffer, 0, (int)(_count) ))) ;
      return result;

  }
  public bool Active {
    get {
      return fget_Active() ;
    }
    set {
      fset_Active( value ) ;
    }
  }
  public int Com {
    get {
      return FCom ;
    }
    set {
      fset_Com( value ) ;
    }
  }
  public int BaudRate {
    get {
      return comPort.BaudRate ;
    }
    set {
      fset_BaudRate( value ) ;
    }
  }
  public int TimeOut {
    get {
      return comPort.ReadTimeout ;
    }
    set {
      fset_TimeOut( value ) ;
    }
  }
  public event T_comPortRXCharEvent RXCharEvent {
    add {
      FOnRXChar += value ;
    }
    remove {
      FOnRXChar -= value ;
    }
  }
}
internal class T_rubberbandDraw
{
  [DllImport( "gdi32.dll" )]
  internal static extern int SetROP2(
                             IntPtr _hdc,
                             int _mMode
                            ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern IntPtr CreatePen(
                                   int _style,
                                   int _width,
                                   int _color
                                  ) ;
  
  [DllImport( "gdi32.dll" )]
  internal static extern bool DeleteObject(
                                IntPtr _hobject
                              ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern IntPtr SelectObject(
                                 IntPtr _hdc,
                                 IntPtr _hobject
                              ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern void MoveToEx(
                                 IntPtr _hdc,
                                 int _x,
                                 int _y,
                                 IntPtr _lppoint
                              ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern void LineTo(
                                IntPtr _hdc,
                                int _x,
                                int _y
                              ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern void Rectangle(
                                IntPtr _hdc,
                                int _x1,
                                int _y1,
                                int _x2,
                                int _y2
                              ) ;
  [DllImport( "gdi32.dll" )]
  internal static extern IntPtr GetStockObject(
                                int _style
                              ) ;


  /// <summary>
  /// Draws the outline of the rectangle from (_x, _y) to (_x + _w, _y + _h). For example, x=10 and
  /// w=20 give a right edge at 30.
  /// </summary>
  public static void DrawRectangle(
                           DRAROVEL_ViewerWnd _obj,
                           int _x,
                           int _y,
                           int _w,
                           int _h,
                           System.Drawing.Color _color
  ) {
      System.Drawing.Graphics gr = _obj.CreateGraphics() ;
      IntPtr hdc = gr.GetHdc() ;

      // ToArgb() & 0xFFFFFF keeps the low 24 bits of the colour and drops the alpha byte before
      // the value is passed to CreatePen.
      IntPtr    mPen   = CreatePen( 2, 1, _color.ToArgb() & 0xFFFFFF ) ;

      SetROP2( hdc, 7 ) ;

      // Both previous objects are saved so they can be selected back before the pen is deleted,
      // because a GDI object should not be deleted while a device context still has it selected.
      IntPtr oldPen = SelectObject( hdc, mPen ) ;
      IntPtr oldBrush = SelectObject( hdc, GetStockObject( (int)(5) ) ) ;

      Rectangle( hdc, _x, _y,
                 _x + _w, _y + _h
      ) ;

      SelectObject( hdc, oldBrush ) ;
      SelectObject( hdc, oldPen ) ;
      DeleteObject( mPen ) ;

      // The HDC must be released before the Graphics is disposed, and the Graphics is created anew
      // on each call, so no handle stays held between calls.
      gr.ReleaseHdc( hdc ) ;
      gr.Dispose() ;

  }

  /// <summary>
  /// Uses the same pen, raster mode and object selection as DrawRectangle, but draws a single
  /// segment from (_x1, _y1) to (_x2, _y2).
  /// </summary>
  public static void DrawLine(
                           DRAROVEL_ViewerWnd _obj,
                           int _x1,
                           int _y1,
                           int _x2,
                           int _y2,
                           System.Drawing.Color _color
  ) {
      System.Drawing.Graphics gr = _obj.CreateGraphics() ;

      IntPtr hdc = gr.GetHdc() ;

      IntPtr    mPen   = CreatePen( 2, 1, _color.ToArgb() & 0xFFFFFF ) ;

      SetROP2( hdc, 7 ) ;

      IntPtr oldPen = SelectObject( hdc, mPen ) ;
      IntPtr oldBrush = SelectObject( hdc, GetStockObject( (int)( 5 ) ) ) ;

      // A zero pointer means the previous current position is not returned.
      MoveToEx( hdc, _x1, _y1, (IntPtr)0 ) ;
      LineTo( hdc, _x2, _y2 ) ;

      SelectObject( hdc, oldBrush ) ;
      SelectObject( hdc, oldPen ) ;
      DeleteObject( mPen ) ;

      gr.ReleaseHdc( hdc ) ;

      gr.Dispose() ;
  }
}
}

namespace LorlaRel.RTL
{
internal class T_FontHelperConstructor
{
  /// <summary>
  /// Creating an instance replaces RENNORIX.__Global.FontHelper with a new DRAROVEL_FontFactoryCLR.
  /// </summary>
  public T_FontHelperConstructor() {
      RENNORIX.__Global.FontHelper = new DRAROVEL_FontFactoryCLR() ;
  }
}
}
