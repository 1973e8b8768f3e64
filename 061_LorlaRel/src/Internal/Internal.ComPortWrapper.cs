/*
 * Wraps a System.IO.Ports.SerialPort and exposes Active, PortNumber, BaudRate and TimeOut
 * properties. The PortNumber, BaudRate and TimeOut setters close the port, apply the change and
 * then restore the previous open state through the Active setter. Received data is read as a
 * string with ReadExisting in the port's DataReceived handler and passed on to whatever delegates
 * were added through DataReceivedEvent. When a port-number change cannot reopen the port,
 * FErrorPending and FErrorPort are set so that the next failed open of that same port skips its
 * message box.
 */
using uDN = LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent;
using System ;
using System.Collections.Generic ;
using System.Linq ;
using System.Runtime.CompilerServices ;
using System.IO.Ports ;
using System.Windows.Forms ;

using LorlaRel.RTL ;

namespace Internal
{
  using LorlaRel.RENNORIX ;

  /// <summary>
  /// Serial port wrapper.
  /// </summary>
  internal class ComPortWrapper : DRAROVEL_BaseObjectDisposable
  {
      /// <summary>
      /// Created in the constructor and released in doDestroy; every property reads or writes
      /// through this object.
      /// </summary>
      private SerialPort FPort;
      /// <summary>
      /// Set by fset_PortNumber after a failed reopen and cleared by the next failed open in
      /// fset_Active, so it silences exactly one repeated message.
      /// </summary>
      private bool FErrorPending;
      /// <summary>
      /// Port number recorded with FErrorPending; suppression applies only while it equals
      /// FPortNumber.
      /// </summary>
      private int FErrorPort;
      /// <summary>
      /// Last accepted port number, kept apart from PortName and returned by the PortNumber getter.
      /// </summary>
      private int FPortNumber;
      /// <summary>
      /// Delegate chain built by the DataReceivedEvent accessors; it is null when there are no
      /// subscribers.
      /// </summary>
      private uDN FDataReceivedEvent;

     internal bool fget_Active()
      {
        // Reflects the real port state, so after a failed Open this reports false.
        bool res = FPort.IsOpen ;

          return res;
      }

      internal void fset_Active( bool Value_  )
      {
          // Does nothing when the requested state already holds, so setters can assign Active =
          // wasActive without reopening an open port.
          if (Value_ != FPort.IsOpen)
          {
              if (Value_)
              {
                  try
                  {
                      // An exception is caught and reported in a message box instead of being
                      // thrown, so callers learn of the failure only by reading Active afterwards.
                      FPort.Open();
                  }
                  catch (System.Exception)
                  {
                      // The message is skipped only when a failure is pending and it concerns the
                      // port that is failing now.
                      if (!(FErrorPending && (FErrorPort == FPortNumber)))
                          System.Windows.Forms.MessageBox.Show("Unable to open serial port: " + FPort.PortName);
                      // Clearing the flag on every failure means at most one message is
                      // suppressed.
                      FErrorPending = false;
                  }
              }
              else{
                      FPort.Close();
              }
          }
      }

      internal void fset_PortNumber(int value)
      {
          bool wasActive = Active;
          // The port name is changed only while the port is closed, so it is closed first and
          // reopened afterwards.
          Active = false;
          // For values outside 1 to 500 this returns after the port has already been closed, so
          // the earlier open state is not restored.
          if((value<1)||(value>500))
              return;
          FPortNumber = value;
          FPort.PortName = "COM" + value.ToString();
          Active = wasActive;
          // Example: port 3 is open and the value is set to 4, which cannot be opened. The message
          // box is shown in fset_Active, then FErrorPort becomes 4 and FErrorPending becomes true,
          // so the next failed open of port 4 shows no message.
          if ((wasActive)&&(!FPort.IsOpen))
          {
              FErrorPort = value;
              FErrorPending = true;
          }

      }

      internal void fset_BaudRate(int value)
      {
          bool wasActive = Active;
          Active = false;
          int baudRate = 0;
          // Each later test overwrites the earlier ones, so the rate for the last threshold
          // reached wins. Each threshold lies between two standard rates. For example, 10000 gives
          // 9600, 12000 gives 14400 and 300000 gives 256000.
          if (value >= 0) { baudRate = 110; }
          if (value >= 205) { baudRate = 300; }
          if (value >= 450) { baudRate = 600; }
          if (value >= 900) { baudRate = 1200; }
          if (value >= 1800) { baudRate = 2400; }
          if (value >= 3600) { baudRate = 4800; }
          if (value >= 7200) { baudRate = 9600; }
          if (value >= 12000) { baudRate = 14400; }
          if (value >= 16800) { baudRate = 19200; }
          if (value >= 28800) { baudRate = 38400; }
          if (value >= 47200) { baudRate = 56000; }
          if (value >= 56800) { baudRate = 57600; }
          if (value >= 86400) { baudRate = 115200; }
          if (value >= 121600) { baudRate = 128000; }
          if (value >= 192000) { baudRate = 256000; }
          // A negative value reaches here with baudRate still 0.
          FPort.BaudRate = baudRate;

          Active = wasActive;
      }

      internal void fset_TimeOut(int Value_  )
      {
          bool wasActive = Active;
          Active = false;
          // Accepts zero, positive values and -1. Any other negative value leaves both timeouts
          // unchanged but still restores the open state.
          if((Value_ >= 0)||(Value_ == -1))
          {
              FPort.ReadTimeout = Value_;
              // WriteTimeout is not set for 0 because SerialPort accepts only positive values or
              // InfiniteTimeout (-1) there. After TimeOut = 0, the two timeouts can therefore
              // differ.
              if (Value_ != 0)
                  FPort.WriteTimeout = Value_;
          }

          Active = wasActive;
      }

      internal void doDataReceived(
          object sender, SerialDataReceivedEventArgs e
                          )
      {
          // Without subscribers the handler returns without reading, so the data stays in the
          // port's input buffer.
          if (FDataReceivedEvent == null)
              return;
          // ReadExisting empties what is currently available as a string decoded with the port's
          // Encoding. Subscribers run on the thread that SerialPort uses to raise DataReceived,
          // not the UI thread.
          FDataReceivedEvent(sender, FPort.ReadExisting());
      }


      /// <summary>
      /// <inheritdoc cref="LorlaRel.RTL.DRAROVEL_ObjectDisposable.doDestroy()"/>
      /// </summary>
      protected override internal void doDestroy()
      {
          if (FPort==null)
          {
              return;
          }

          // The port is closed before the handler is detached and the object is freed.
          if (FPort.IsOpen)
            FPort.Close();

          // A new delegate built from the same target and method compares equal, so this removes
          // the handler added in the constructor.
          FPort.DataReceived -= (new SerialDataReceivedEventHandler(this.doDataReceived));

          // FreeObject takes an object by reference, so the port goes through a local object
          // variable and the result is cast back into FPort.
          object port = FPort ;
          LorlaRel.RTL.__Global.FreeObject(ref port) ;
          FPort = (SerialPort)port;
      }
      
      /// <summary>
      /// Class constructor.
      /// </summary>
      public ComPortWrapper()
          : base()
      {

          FErrorPending = false;
          FPortNumber = 1;
          // The port starts at 4800 baud. FPortNumber is set to 1 separately from this name
          // string.
          FPort = new SerialPort((((("\x43\x4F\x4D\x31")))), 4800);
          FPort.ReadBufferSize = 32;
          // Paired with the removal in doDestroy.
          FPort.DataReceived += new SerialDataReceivedEventHandler(this.doDataReceived);
      }

    /// <summary>
    /// Receives bytes from the serial port's input buffer.
    /// </summary>
    /// <param name="buff">
    ///   array where data will be read
    /// </param>
    /// <param name="cnt">
    ///   number of bytes waiting
    /// </param>
    /// <returns>
    ///   number of bytes received
    /// </returns>
    public uint Read(byte[] buff, uint cnt)
    {
          // The data goes into buff from index 0, so buff must hold at least cnt bytes. The call
          // waits according to ReadTimeout and can return fewer bytes than cnt.
          uint res = (uint)FPort.Read(buff, 0, (int)(cnt));

          return res;
      }

      /// <summary>
      /// Port active currently.
      /// </summary>
      public bool Active
      {
          get
          {
              
              return fget_Active();
          }
          set
          {
              fset_Active(value);
          }
      }

      /// <summary>
      /// Port number
      /// </summary>
      public int PortNumber
      {
          get
          {
          
              return FPortNumber;
          }
          set
          {
        fset_PortNumber(value);
          }
      }
    /// <summary>
    /// Speed of serial port
    /// </summary>
    public int BaudRate
    {
        // Returns the rate chosen by fset_BaudRate, so setting 10000 reads back as 9600.
        get { return FPort.BaudRate; }
        set { fset_BaudRate(value); }
    }
      /// <summary>
      /// TimeOut in milisec.
      /// 0 - disable TimeOut
      /// -1 - wait forever
      /// </summary>
      public int TimeOut
      {
          get
          {
              // Reports only ReadTimeout, which can differ from WriteTimeout after a value of 0.
              return FPort.ReadTimeout;
          }
          set
          {
              fset_TimeOut( value );
          }
      }

      /// <summary>
      /// The event for dispatching received data to its listeners.
      /// </summary>
      public event uDN DataReceivedEvent
      {
          add
          {
              // Removing the last handler leaves null, which doDataReceived checks for.
              FDataReceivedEvent = Delegate.Combine(FDataReceivedEvent, value) as uDN ;
          }
          remove
          {
              FDataReceivedEvent = Delegate.Remove(FDataReceivedEvent, value) as uDN ;
          }
      }    
     
  }
}
