using System.Drawing;
using System.Text;

namespace C1.BarCode
{
	/// <summary>
	/// The settings that the control and the per-symbology options (ApplyToEngine) push into the
	/// engine; BarEngine.Drawing.cs draws with them.
	/// </summary>
	internal partial class BarEngine
	{
		/// <summary>
		/// Build switches on this; a value without a case throws BarCodeException on measuring or
		/// drawing.
		/// </summary>
		public BarStyle CodeType;

		public int Code128BarAdjust;
		public int Code128Dpi;
		public int Code128ModuleSize;

		public bool Code25IntlvBearBar;
		public Color Code25IntlvLineStroke;
		public int Code25IntlvLineStrokeThickness;

		public int Code49Group;
		public bool Code49Grouping;

		public DataMatrixEccMode DataMatrixEccMode;
		public DataMatrixEcc000_140SymbolSize DataMatrixEcc000_140SymbolSize;
		public DataMatrixEcc200EncodingMode DataMatrixEcc200EncodingMode;
		public DataMatrixEcc200SymbolSize DataMatrixEcc200SymbolSize;
		public Encoding DataMatrixEncoding;
		public byte DataMatrixFileIdentifier;
		public int DataMatrixStructureNumber;
		public bool DataMatrixStructuredAppend;

		public GS1CompositeType GS1CompositeType;
		public int GS1CompositeColumn;

		public MaxiCodeMode MaxiCodeMode;

		public MicroPDF417SymbolCompactionMode MicroPDF417CompactionMode;
		public Encoding MicroPDF417Encoding;
		public int MicroPDF417FileID;
		public int MicroPDF417SegmentCount;
		public int MicroPDF417SegmentIndex;
		public MicroPDF417SymbolVersion MicroPDF417Version;

		/// <summary>
		/// 0 leaves the Micro QR code page at the options' default.
		/// </summary>
		public int MicroQREncoding;
		public MicroQRCodeErrorLevel MicroQRErrorLevel;
		public MicroQRCodeMask MicroQRMask;
		public MicroQRVersion MicroQRVersion;

		public int PDF417Col;
		public int PDF417ErrorLevel;
		public int PDF417Row;
		public int PDF417Type;

		/// <summary>
		/// null keeps the default encoding; DataMatrixEncoding and MicroPDF417Encoding follow the
		/// same rule.
		/// </summary>
		public Encoding QRCodeEncoding;
		public int QRCodeMask;
		public int QRCodeModel;
		public bool QRConnection;
		public int QRConnectionNo;
		public int QRErrorLevel;
		public int QRVersion;

		public int RSSRowCount;
	}
}
