/*
 * Reads NMEA data from a real serial port through System.IO.Ports.SerialPort, exposing its baud
 * rate, port name and open state through the NMEAProvider members. Read polls every 100 ms while
 * the port is open, drains whatever bytes are buffered, optionally copies them to LogStream, and
 * passes the accumulated text to GetFirstNmeaString. It also raises one TimeOut event when no
 * event has been recorded for TimeoutSeconds. Stop closes the port, which ends the read loop.
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Security;
using System.Text;
using System.Threading;
using System.Diagnostics;

namespace DALRINOR.GPS
{
    internal class SerialPortHelper 
        : NMEAProvider
    {
        #region Private Variable Declarations
        private SerialPort      _ComPort;
        private Encoding        _ASCIIEncoding;
        #endregion // Private Variable Declarations

        public SerialPortHelper(SynchronizationContext context)
            : base(context)
        {
            // The port keeps the SerialPort defaults until BaudRate and Port are assigned.
            _ComPort = new SerialPort();
            _ASCIIEncoding = System.Text.Encoding.GetEncoding("ASCII");
        }
        ~SerialPortHelper()
        {
            Dispose();
        }

        #region Public Properties
        public override Int32 BaudRate
        {
            get { return _ComPort.BaudRate; }
            set { _ComPort.BaudRate = value; }
        }

        public override Boolean IsPortOpen
        {
            get { return _ComPort.IsOpen; }
        }

        public override String Port
        {
            get
            {
                return _ComPort.PortName;
            }
            set
            {
                _ComPort.PortName = value;
            }
        }

        #endregion // Public Properties

        #region Port Manipulation Methods
        /// <summary>
        /// An IOException leaves the port closed without any report, so IsPortOpen stays false and
        /// Read's loop exits at once.
        /// </summary>
        protected override void Open()
        {
            try
            {
                _ComPort.Open();
            }
            catch (System.IO.IOException)
            {
                // Just eat it; either port doesn't exist, is used by something else,
                //  or is still enumerating in the system.
            }
            catch (Exception ex)
            {
                ThrowHelper("Could not open com port", ex);
            }
        }

        protected override void Read()
        {
            try
            {
                // This represents what could be left over from a request
                //  for bytes that started in the middle of an NMEA string.
                //  Coalesce the left-overs into the NMEA string, parse and repeat.
                string leftOverString = "";
                while (_ComPort.IsOpen)
                {
                    // This can be 0, which gives an empty read and appends nothing.
                    int availableBytes = _ComPort.BytesToRead;
                    byte[] readBytes = new byte[availableBytes];
                    _ComPort.Read(readBytes, 0, availableBytes);
                    if (LogGpsData)
                    {
                        this.LogStream.Write(readBytes, 0, availableBytes);
                    }

                    // Text left over from a partial sentence is joined with the new bytes before
                    // parsing.
                    leftOverString += _ASCIIEncoding.GetString(readBytes, 0, availableBytes);
                    string strtmp = String.Empty;
                    // Parsing repeats until GetFirstNmeaString returns its input unchanged, so
                    // several sentences in one burst are all handled.
                    while (leftOverString != strtmp)
                    {
                        strtmp = leftOverString;
                        leftOverString = this.GetFirstNmeaString(leftOverString);
                    }
                    System.Threading.Thread.Sleep(100);

                    // Test for a timeout.
                    if ((DateTime.Now.Ticks - this.TimeSinceLastEvent) > (10000000 * this.TimeoutSeconds))
                    {
                        // HasTimedOut keeps the TimeOut event from being raised on every 100 ms
                        // poll while the silence lasts.
                        if (!this.HasTimedOut)
                        {
                            this.HasTimedOut = true;
                            this.OnRawGpsData(GpsEventType.TimeOut, String.Empty);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                this.ThrowHelper("An unhandled error occurred while reading/parsing COM data.", ex); 
            }
        }

        /// <summary>
        /// Closing the port makes IsOpen false, which ends Read's loop; errors from Close are only
        /// traced.
        /// </summary>
        internal override void Stop()
        {
            try
            {
                if (null != _ComPort
                    && _ComPort.IsOpen)
                    _ComPort.Close();
            }
            catch (Exception ex)
            { Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Closing the COM port: " + ex.ToString(), typeof(SerialPortHelper).Name); }
        }
        #endregion // Port Manipulation Methods
    } // SerialPortHelper class.
} // Namespace DALRINOR.GPS
