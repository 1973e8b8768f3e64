/*
 * Records a snapshot of the screen setup, DPI values, measurement device, version strings, culture
 * and OS, and stores it in the native binary format. Capture fills every field from the current
 * screens, ImageTools, C1PrintDocument statics, Application and Environment. Until Capture or
 * Deserialize runs, the fields keep their default zero or null values. Serialize and Deserialize
 * carry no field ids, so both must handle the same fields in the same order with the same types.
 * The read-only properties expose the stored values.
 */
using System;
using System.Xml.Serialization;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using C1.TalreNex.NativeSerialization;

namespace C1.TalreNex
{
	internal class SystemInfo: IC1NativeSerializable
	{
		// Attributes serialization/deserialization ------------------------------
		[XmlAttribute("ScreenCount")]  			private int   _screenCount;
		[XmlAttribute("LogicalDpiX")]	 		private float _logicalDpiX;
		[XmlAttribute("LogicalDpiY")]	 		private float _logicalDpiY;
		[XmlAttribute("PhysicalDpiX")]	 		private float _physicalDpiX;
		[XmlAttribute("PhysicalDpiY")]	 		private float _physicalDpiY;
		[XmlAttribute("PrimaryScreenBounds")]	private Rectangle _primaryScreenBounds;
		[XmlAttribute("MeasurementDevice")]  	private MeasurementDeviceEnum _measurementDevice;
		[XmlAttribute("MeasurementPrinterName")] private string _measurementPrinterName;
		[XmlAttribute("MeasurementDpi")] 		private float _measurementDpi;
		[XmlAttribute("DocumentFormatVersion")] private string _documentFormatVersion;
		[XmlAttribute("AssemblyVersion")] 		private string _assemblyVersion;
		[XmlAttribute("Culture")] 				private string _culture;
		[XmlAttribute("OSVersion")] 			private string _osVersion;

		#region Constructors ---------------------------------------------------
		public SystemInfo()
		{
		}
		#endregion

		#region public methods -------------------------------------------------
		/// <summary>
		/// Overwrites every field, so calling it again replaces the previous snapshot rather than
		/// merging with it.
		/// </summary>
		public void Capture()
		{
			// Screen.AllScreens and Screen.PrimaryScreen describe the machine where Capture runs,
			// not the machine where the data is later read.
			_screenCount		= Screen.AllScreens.Length;
			_logicalDpiX 		= ImageTools.ScreenDpiX;
			_logicalDpiY		= ImageTools.ScreenDpiY;
			_physicalDpiX 		= ImageTools.PhysicalDpiX;
			_physicalDpiY 		= ImageTools.PhysicalDpiY;
			_primaryScreenBounds= Screen.PrimaryScreen.Bounds;
			_measurementPrinterName = C1PrintDocument.DefaultPrinterName;
			_measurementDpi   	= C1PrintDocument.SharedDpi;
			_measurementDevice  = C1PrintDocument.DefaultMeasurementDevice;
			_documentFormatVersion = C1PrintDocument.FormatVersionText;
			_assemblyVersion 		= C1PrintDocument.FormatVersion.EngineVersion.ToString();
			_culture = Application.CurrentCulture.ToString();
			_osVersion = Environment.OSVersion.VersionString;
		}

		#endregion

		#region public properties -----------------------------------------------
		public int ScreenCount
		{
			get { return _screenCount; }
		}
		public float LogicalDpiX
		{
			get { return _logicalDpiX; }
		}
		public float LogicalDpiY
		{
			get { return _logicalDpiY; }
		}
		public float PhysicalDpiX
		{
			get { return _physicalDpiX; }
		}
		public float PhysicalDpiY
		{
			get { return _physicalDpiY; }
		}
		public Rectangle PrimaryScreenBounds
		{
			get { return _primaryScreenBounds; }
		}
		public MeasurementDeviceEnum MeasurementDevice
		{
			get { return _measurementDevice; }
		}
		public string MeasurementPrinterName
		{
			// A null printer name is reported as an empty string, so callers never get null here.
			get { return _measurementPrinterName != null ? _measurementPrinterName : string.Empty; }
		}
		public float MeasurementDpi
		{
			get { return _measurementDpi; }
		}
		public string MeasurementDeviceName
		{
			get
			{
				// For any device other than Screen this yields the printer name, which is empty
				// when none was recorded.
				return _measurementDevice == MeasurementDeviceEnum.Screen ? 
					"Screen" :
					this.MeasurementPrinterName;
			}
		}
		public string DocumentFormatVersion
		{
			get { return _documentFormatVersion; }
		}
		public string AssemblyVersion
		{
			get { return _assemblyVersion; }
		}
		public string Culture
		{
			get { return _culture; }
		}
		public string OsVersion
		{
			get { return _osVersion; }
		}
		#endregion		

		#region IC1NativeSerializable implementation
		/// <summary>
		/// Fields are written by position, with no ids and no skipped defaults. Inserting, removing
		/// or reordering a line here breaks reading of data written earlier unless Deserialize
		/// changes in step.
		/// </summary>
		void IC1NativeSerializable.Serialize(NativeWriter writer)
		{
			writer.WriteInt32(_screenCount);
			writer.WriteSingle(_logicalDpiX);
			writer.WriteSingle(_logicalDpiY);
			writer.WriteSingle(_physicalDpiX);
			writer.WriteSingle(_physicalDpiY);
			writer.WriteRectangle(_primaryScreenBounds);
			// The enum goes out as a variable-length integer and is cast back through int in
			// Deserialize.
			writer.WriteVarInt64((int)_measurementDevice);
			writer.WriteString(_measurementPrinterName);
			writer.WriteSingle(_measurementDpi);
			writer.WriteString(_documentFormatVersion);
			writer.WriteString(_assemblyVersion);
			writer.WriteString(_culture);
			writer.WriteString(_osVersion);
		}
		void IC1NativeSerializable.Deserialize(NativeReader reader)
		{
			_screenCount				= reader.ReadInt32();
			_logicalDpiX				= reader.ReadSingle();
			_logicalDpiY				= reader.ReadSingle();
			_physicalDpiX				= reader.ReadSingle();
			_physicalDpiY				= reader.ReadSingle();
			_primaryScreenBounds		= reader.ReadRectangle();
			// The 64-bit value is narrowed to int before the enum cast, matching the int written
			// in Serialize.
			_measurementDevice			= (MeasurementDeviceEnum)(int)reader.ReadVarInt64();
			_measurementPrinterName 	= reader.ReadString();
 			_measurementDpi				= reader.ReadSingle();
 			_documentFormatVersion		= reader.ReadString();
 			_assemblyVersion			= reader.ReadString();
 			_culture					= reader.ReadString();
 			_osVersion					= reader.ReadString();
		}
		#endregion
	}
}
