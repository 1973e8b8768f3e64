/*
 * Wraps a SerialPort that starts on COM1 at 4800 baud. The port, baud-rate and timeout setters
 * each close the port, change the setting, then reopen it only if it was open before. Incoming
 * data is read as a string with ReadExisting and passed to SerialDataEvent subscribers. doDestroy
 * closes the port, detaches that handler and passes the port to FreeObject.
 */
using eEE = LorlaRel.RENNORIX.WinForms.T_comPortRXCharEvent;
namespace Internal
{
	using System;
	using System.Collections.Generic;
	using System.Windows.Forms;
	using System.IO.Ports;

	using LorlaRel.RENNORIX;

	internal class rEX: LorlaRel.RENNORIX.DRAROVEL_BaseObjectDisposable
	{
		private SerialPort    Sp             ;
		/// <summary>
		/// electricly and portWhenCreate record that reopening after a port change failed on that
		/// port; the next failed open on the same port then skips the message box once and clears
		/// the flag.
		/// </summary>
		private bool          electricly     ;
		private Int32         affectedPort   ;
		private Int32         portWhenCreate ;
		private eEE           serialDataEvent;
		public rEX()
			: base()
		{
			electricly      = false;
			affectedPort    = 1    ;
			Sp              = new SerialPort("COM1",4800) ;
			Sp.ReadBufferSize = 32;
							Sp.DataReceived += new
				SerialDataReceivedEventHandler( SerialPort_DataReceived ) ;

		}
		internal Boolean isActive
		{
			get { return Sp.IsOpen ; }
		}
		internal void setActive( Boolean _value )
		{
			if (_value != Sp.IsOpen)
				if (_value)
				{
					try
					{
						Sp.Open() ;
					}
					catch (Exception)
					{
						if( !( electricly && (portWhenCreate == affectedPort )))
						  MessageBox.Show("Unable to open serial port: " + Sp.PortName);
						electricly      = false;
					}
				}
				else
					Sp.Close() ;
		}

		public Boolean Active
		{
			get { return isActive ; }
			set { setActive( value ) ; }
		}

		public Int32 getPort()
		{
			return affectedPort ;
		}
		public void PortSet( Int32 _value )
		{
			setPort( _value ) ;
		}
		internal void setPort( Int32 _value )
		{
			Boolean trueActive = isActive;

			setActive(false) ;

			// Values outside 1 to 500 return after the port is closed, before the name changes and
			// before the earlier open state is restored; 7 sets the name COM7.
			if(( _value < 1 ) || ( _value > 500 ))
				return ;

			affectedPort    = _value ;
			Sp.PortName   = "COM" + _value.ToString()   ;

			setActive(trueActive) ;

			// A failed reopen has already shown its message in setActive; setting the flags here
			// silences the next failure on this same port.
			if(trueActive && (!isActive))
			{
				electricly    = true  ;
				portWhenCreate = _value;
			}
		}

		public Int32 getBaudRate()
		{
			return Sp.BaudRate ;
		}

		public void BaudRateSet( Int32 _value )
		{
			setBaudRate( _value ) ;
		}

		internal void setBaudRate(Int32 _value)
		{
			Boolean trueActive = isActive;

			setActive(false) ;

			Int32 baudRate = 0;
			// Snaps the request to the listed rate whose threshold is the highest one reached:
			// 9000 passes 7200 but not 12000, giving 9600; 50000 gives 56000.
			if( _value >=      0 ) baudRate =   110;
			if( _value >=    205 ) baudRate =   300;
			if( _value >=    450 ) baudRate =   600;
			if( _value >=    900 ) baudRate =  1200;
			if( _value >=   1800 ) baudRate =  2400;
			if( _value >=   3600 ) baudRate =  4800;
			if( _value >=   7200 ) baudRate =  9600;
			if( _value >=  12000 ) baudRate = 14400;
			if( _value >=  16800 ) baudRate = 19200;
			if( _value >=  28800 ) baudRate = 38400;
			if( _value >=  47200 ) baudRate = 56000;
			if( _value >=  56800 ) baudRate = 57600;
			if( _value >=  86400 ) baudRate = 115200;
			if( _value >= 121600 ) baudRate = 128000;
			if( _value >= 192000 ) baudRate = 256000;

			Sp.BaudRate = baudRate ;

			setActive(trueActive) ;
		}

		public Int32 TimeOut
		{
			get { return Sp.ReadTimeout ; }
			set { setTimeOut( value ) ; }
		}

		internal void setTimeOut( Int32 _value )
		{
			Boolean trueActive = isActive;

			setActive(false) ;
			// Accepts 0 or more, or -1; other values leave both timeouts unchanged, and zero
			// updates only the read timeout.
			if((_value >=  0) || (_value == -1))
			{
				Sp.ReadTimeout = _value ;
				if (_value != 0)
					Sp.WriteTimeout = _value;
			}

			setActive(trueActive) ;
		}

		public UInt32 Read( Byte[] _buffer, UInt32 _count )
		{
			return (UInt32)Sp.Read( _buffer, 0, (Int32)_count ) ;
		}

		internal void SerialPort_DataReceived( Object _sender ,
											 SerialDataReceivedEventArgs e )
		{
			// With no subscriber, ReadExisting is not called, so the data stays in the port's
			// buffer.
			if (serialDataEvent == null)
				return;

			serialDataEvent(_sender, Sp.ReadExisting());
		}
	#pragma warning disable 109
		new public event eEE SerialDataEvent
		{
			add
			{
				serialDataEvent = Delegate.Combine(serialDataEvent, value) as eEE;
				return;
			}
			remove
			{
				serialDataEvent = Delegate.Remove(serialDataEvent, value) as eEE;
				return;
			}
		}
	#pragma warning restore 109

		#region Overrides

		///<summary>
		///   Class destructor.
		///</summary>
		protected internal override void doDestroy()
		{
			if (Sp == null)
				return;

			if (Sp.IsOpen)
				Sp.Close();

			Sp.DataReceived -= new SerialDataReceivedEventHandler(SerialPort_DataReceived);

			object obj = Sp;

			LorlaRel.RTL.__Global.FreeObject(ref obj);

			Sp = (SerialPort)(obj)  ;

		}
		#endregion

	}
}
