using System;
using System.Text;
using C1.Win.Interop;
using C1.BarCode;
using Color = System.Drawing.Color;

abstract partial class BarCodeRenderer
{
	protected const char ControlCharStart = (char)0x2000; // Character 2000-200F - C128 FNC1 to FNC16
	protected const char ControlCharEnd = (char)0x200F; // Character 2000-200F - C128 FNC1 to FNC16
	/// <summary>
	/// Subtracting this offset maps U+2000..U+200F to bytes 0xF0..0xFF. For example, 0x2000 -
	/// 0x1F10 = 0xF0.
	/// </summary>
	protected const short ControlCharOffset = 7952; // FNC conversion offset (= 0x1f10)
	protected const float TwipsPerInch = 1440f;

	private readonly QuietZone quietZone = new QuietZone();

	public QuietZone QuietZone
	{
		get { return quietZone; }
	}

	protected bool IsComposite
	{
		get { return isComposite; }
		set { isComposite = value; }
	}

	private bool isComposite;

	public int Dpi = 96; // Logical resolution (DPI)
	public double ModuleSize = -1;
	private double scaleFactor = -1;
	public int ScreenDpi = 96; // Printer or Drawing device resolution (DPI)
	public double ModuleRatio = -1;
	public int BarAdjustWidth;
	public int BarAdjustHeight;
	public int Percentage = 100;   // Magnitude (%)

	public Size RequestedSize = new Size(0, 0);
	public Size NaturalSize;
	public Size DrawSize;
	public Size ComputedSize;

	public int ColumnCount = -1;

	protected double baseWidth;
	protected double baseHeight;

	protected bool isEncodedOnly;
	protected byte[] encodedBytes;   // Barcode Character strings and FNC characters
	protected byte[] secondaryBytes;

	private Point origin;	     // Screen/Drawing device origin translation

	private bool isPrepared;

	private bool showText = true;

	public double ScaleFactor
	{
		get { return scaleFactor; }
		set { scaleFactor = value; }
	}

	public bool ShowText
	{
		get { return showText; }
		set { showText = value; }
	}

	internal static byte[] EncodeText(string aA, Encoding aB)
	{
		int i;
		int im;
		int n;
		byte[] tnstr;
		// The scratch buffer is sized from encoding the whole string. Each control character
		// counts as at least one byte there and is written as exactly one byte, so the buffer is
		// never too small.
		byte[] idc1 = new byte[aB.GetByteCount((aA).ToCharArray())];

		int n_out = 0;
		n = 0;
		im = n;
		i = n;
		while (i < (aA.Length))
		{
			if ((aA[i] >= '\u2000') && (aA[i] <= '\u200f'))
			{
				if (i != im)
				{
					byte[] idc2 = aB.GetBytes(aA.Substring(im, i - im));
					Array.Copy(idc2, 0, idc1, n_out, idc2.Length);
					n_out += idc2.Length;
				}
				im = i + 1;
				idc1[n_out++] = (byte)(aA[i] - BarCodeRenderer.ControlCharOffset);
			}
			i++;
		}
		if (i != im)
		{
			byte[] idc2 = aB.GetBytes(aA.Substring(im, i - im));
			Array.Copy(idc2, 0, idc1, n_out, idc2.Length);
			n_out += idc2.Length;
		}

		// The result is trimmed to the bytes actually written, because the scratch buffer may be
		// longer.
		tnstr = new byte[n_out];
		System.Array.Copy(idc1, 0, tnstr, 0, n_out);
		return tnstr;
	}

	public bool WithCheckDigit = true;
	private System.Text.Encoding encoding = DefaultEncoding;
	public virtual System.Text.Encoding Encoding
	{
		get
		{
			// A null encoding is never stored or returned; the shared default takes its place.
			return encoding ?? BarCodeRenderer.DefaultEncoding;
		}
		set
		{
			encoding = value ?? BarCodeRenderer.DefaultEncoding;
		}
	}

	private string text = null; // Data string
	public string Text
	{
		get { return text; }
		set
		{
			text = value;
			// Any change to Text forces Validate to run again before the next measure or render.
			isPrepared = false;
			// Setting null leaves the previously encoded bytes in place.
			if (text != null)
			{
				isEncodedOnly = false;
				string strV = TransformText(text);
				encodedBytes = EncodeText(strV, Encoding);
			}
		}
	}

	public virtual string DisplayText
	{
		get { return text; }
	}

	public virtual bool HasHumanText
	{
		get { return false; }
	}

	public C1.BarCode.GS1CompositeType CompositeType;

	public void EnsurePrepared()
	{
		if (isPrepared)
		{
			return;
		}

		// If Validate throws, isPrepared stays false, so the next call validates again.
		Validate();

		isPrepared = true;

	}

	public C1.Win.Interop.Size Measure()
	{
		EnsurePrepared();
		// When text is shown, or no positive scale factor is set (the default is -1), the module
		// width is fitted; otherwise the scale factor is used directly as the module size.
		if (showText || ScaleFactor <= 0)
		{
			FitModuleWidth();
		}
		else
		{
			ModuleSize = ScaleFactor;
		}

		ComputedSize = NaturalSize = CalculateSize();
		return ComputedSize;
	}

	public void Render(C1.BarCode.IDrawingDevice aDevice, Color aTextColor, Point aOrigin)
	{
		origin = aOrigin;
		// Render draws at the size from the last Measure call. Before any Measure, NaturalSize
		// keeps its default value.
		DrawSize = NaturalSize;
		EnsurePrepared();
		DrawBars(aDevice, aTextColor);
	}

	protected virtual string TransformText(string aA)
	{
		return aA;
	}

	protected virtual void Validate()
	{
		// Empty data is rejected with the NotHaveValue error.
		if (encodedBytes == null || encodedBytes.Length == 0)
		{
			throw new BarCodeException(BarCodeException.EnumErrorCode.NotHaveValue); // "Not have value"
		}

		// IsComposite is only ever set to true here, never reset. A fresh renderer is built
		// whenever the settings change.
		if (CompositeType != C1.BarCode.GS1CompositeType.None)
		{
			IsComposite = true;
		}
	}

	protected double ConvertToInches(int low, int len)
	{
		// For example, low = 254 and len = 96 give 254 * 96 / 25400 = 0.96.
		double tmp = (((double)low) * len) / 25400.0f;

		return tmp;
	}

	protected virtual void ApplyResolution()
	{
		// Here -1 means unset and is left as is. Otherwise the converted size is clamped to at
		// least 1, so 0.96 becomes 1.
		if (ModuleSize != -1)
		{
			ModuleSize = ConvertToInches((int)ModuleSize, Dpi);
			if (ModuleSize < 1)
			{
				ModuleSize = 1;
			}
		}
	}

	protected double PercentOf(double aMag)
	{
		// A magnitude of zero yields 1 rather than 0.
		if (aMag == 0)
		{
			return 1;
		}
		// For example, aMag = 10 at Percentage 150 gives 15.
		return (aMag * Percentage) / 100;
	}

	protected void DrawModule(C1.BarCode.IDrawingDevice dc, Color back, double x, double y, double right, double bottom, int width, int height, int fileXDir, int fileYDir, int dpi)
	{
		int nxl, nxr;
		// Nothing is drawn when the module lies wholly outside the range. Otherwise each end is
		// shortened by ModuleSize for each unit clipped.
		if (!ClipRange(width, height, fileXDir, fileYDir, dpi, out nxl, out nxr))
		{
			x = x + ModuleSize * nxl;
			right = right - ModuleSize * nxr;
			DrawBar(dc, back, x, y, right, bottom);
		}
	}

	protected void DrawBar(C1.BarCode.IDrawingDevice dc, Color back, double x, double y, double right, double bottom)
	{
		if (right < x)
		{
			// The edges are ordered so that the computed width is never negative.
			double tmp = x; x = right; right = tmp;
		}
		right = right - x;
		bottom = bottom - y;

		// A Dpi of -1 suppresses drawing entirely.
		if (Dpi != -1)
		{
			if (this.BarAdjustWidth != 0)
			{
				right = right + this.BarAdjustWidth;
				// An adjustment can shrink a bar but never below 1 unit. For example, width 2 with
				// adjust -3 becomes 1.
				if (right < 1)
				{
					right = 1;
				}
			}
			if (BarAdjustHeight != 0)
			{
				bottom = bottom + BarAdjustHeight;
				if (bottom < 1)
				{
					bottom = 1;
				}
			}
			FillRect(dc, new C1.Win.Interop.Rect((float)(x), (float)(y), (float)right, (float)bottom), back);
		}
	}

	protected void DrawPolygon(C1.BarCode.IDrawingDevice dc, Point[] pta)
	{
		int i;
		Point[] to_pta = new C1.Win.Interop.Point[pta.Length];

		for (i = 0; i < pta.Length; i++)
		{
			C1.Win.Interop.Point pt = pta[i];
			to_pta[i] = new C1.Win.Interop.Point(pt.X + origin.X, pt.Y + origin.Y);
		}

		dc.FillPolygon(to_pta);
	}

	protected void DrawEllipseAt(C1.BarCode.IDrawingDevice dc, C1.Win.Interop.Point center, double rx, double ry, double rot)
	{
		dc.DrawEllipse(new C1.Win.Interop.Point(center.X + origin.X, center.Y + origin.Y), rx, ry, rot);
	}

	/// <summary>
	/// The visible range is aQ1 through aXl - aQ2 - 1, and the dot spans aXr through aXr + aWidth -
	/// 1. Returns true when the two do not overlap; otherwise it sets how much to trim from each
	/// side. For example, aXl = 100, aQ2 = 10, aQ1 = 10 and a dot at 5..14 give anxl = 5 and anxr =
	/// 0.
	/// </summary>
	protected static bool ClipRange(int aXl, int aXr, int aWidth, int aQ1, int aQ2, out int anxl, out int anxr)
	{
		anxl = anxr = 0;
		int left = aQ1;
		int ExtendedXr = aXl - aQ2 - 1;
		int dotleft = aXr;
		int dotright = aXr + aWidth - 1;
		if (dotright < left || dotleft > ExtendedXr) return true;
		if (dotleft < left && dotright >= left)
		{
			anxl = left - dotleft;
		}
		if (dotleft <= ExtendedXr && dotright > ExtendedXr)
		{
			anxr = dotright - ExtendedXr;
		}
		return false;
	}

	private void FillRect(C1.BarCode.IDrawingDevice dc, Rect aRect, Color aColor)
	{
		// All drawing coordinates are shifted by the origin stored in Render.
		Rect destRect = new Rect(aRect.X + origin.X, aRect.Y + origin.Y, aRect.Width, aRect.Height);
		dc.FillRectangle(destRect);
	}

	private static readonly System.Text.Encoding DefaultEncoding = C1.BarCode.BarCodeOptionsBase.DefaultEncoding;
}

namespace C1.BarCode
{
	[Serializable]
	public class BarCodeException : ApplicationException
	{
		internal string messageText = null;
		internal EnumErrorCode errorCode;

		public BarCodeException() { }

		public BarCodeException(string message) : base(message) { }

		public BarCodeException(string message, Exception innerException)
			: base(message, innerException) { }

		protected BarCodeException(System.Runtime.Serialization.SerializationInfo info,
									 System.Runtime.Serialization.StreamingContext context) { }

		/// <summary>
		/// Only this constructor fills ErrorCode and the localized message; the other constructors
		/// use the plain base message.
		/// </summary>
		internal BarCodeException(EnumErrorCode aErr)
		{
			this.errorCode = aErr;
			this.messageText = new ErrorMessageResolver(aErr).text;
		}

		public override string Message
		{
			get
			{
				return this.messageText == null ? base.Message : this.messageText;
			}
		}

		public EnumErrorCode ErrorCode
		{
			get { return this.errorCode; }
		}

		private struct ErrorMessageResolver
		{
			public readonly EnumErrorCode code;

			public readonly string text;

			public ErrorMessageResolver(EnumErrorCode anError)
			{
				code = anError;
				// Codes without a case keep "Error_" plus the code name as their fallback text.
				text = "Error_" + anError;

				switch (anError)
				{
					case EnumErrorCode.BadValue:
						text = "Invalid barcode data";
						break;
					case EnumErrorCode.Code49GroupNo:
						text = "Code49 group number is out of range (should be between 0 and 8)";
						break;
					case EnumErrorCode.DataMatrixFileIdentifier:
						text = "DataMatrix file identifier is out of range (should be between 0 and 254)";
						break;
					case EnumErrorCode.DataMatrixStructureNumber:
						text = "DataMatrix structure number is out of range (should be between 0 and 15)";
						break;
					case EnumErrorCode.InvalidStructureNumberDM:
						text = "DataMatrix invalid structure number";
						break;
					case EnumErrorCode.InternalErrorAtoL:
						text = "Cannot parse value";
						break;
					case EnumErrorCode.InternalErrorPDF417CodeConv:
						text = "Cannot convert value";
						break;
					case EnumErrorCode.MicroPDF417CompactionMode:
						text = "Invalid value for current encoding mode.";
						break;
					case EnumErrorCode.MicroPDF417FileID:
						text = "Invalid FileID Value, FileID should be from 0 to 899.";
						break;
					case EnumErrorCode.MicroPDF417SegmentCount:
						text = "Invalid SegmentCount Value, SegmentCount should be from 0 to 99999.";
						break;
					case EnumErrorCode.MicroPDF417SegmentIndex:
						text = "Invalid SegmentIndex Value, SegmentIndex should be from 0 to 99998.";
						break;
					case EnumErrorCode.MicroPDF417SegmentIndexCount:
						text = "Segment Index should not bigger than Segment Count.";
						break;
					case EnumErrorCode.IncorrectCode128Selector:
						text = "Incorrect Code128 selector.";
						break;
					case EnumErrorCode.NoMoreConnection:
						text = "No more connection";
						break;
					case EnumErrorCode.NoMoreGroup:
						text = "No more groups there";
						break;
					case EnumErrorCode.NotHaveValue:
						text = "Not have value";
						break;
					case EnumErrorCode.ConvertBitmapStrideError:
						text = "Convert bitmap stride error";
						break;
					case EnumErrorCode.OverConnection:
						text = "Over connection";
						break;
					case EnumErrorCode.ParameterError:
						text = "Barcode parameter error";
						break;
					case EnumErrorCode.PDF417Col:
						text = "PDF417 columns is out of range (should be -1 or between 1 and 30)";
						break;
					case EnumErrorCode.PDF417ErrorLevel:
						text = "PDF417 error level is out of range (should be -1 or between 0 and 8)";
						break;
					case EnumErrorCode.PDF417Row:
						text = "PDF417 rows is out of range (should be -1 or between 3 and 90)";
						break;
					case EnumErrorCode.QRCodeConnectionNo:
						text = "QRCode connection number is out of range (should be between 0 and 15)";
						break;
					case EnumErrorCode.QRCodeModel1Version:
						text = "QRCode version is invalid for QRCode Model1 (should be -1 or between 1 and 14)";
						break;
					case EnumErrorCode.QRCodeModel2Version:
						text = "QRCode version is invalid for QRCode Model2 (should be -1 or between 1 and 40)";
						break;
					case EnumErrorCode.RSSExpandedStackedCount:
						text = "RSSExpandedStacked rows count is out of range (should be between 1 and 11)";
						break;
					// TooBigValue and IncorrectDataLength share the same default text.
					case EnumErrorCode.TooBigValue:
						text = "Incorrect data length";
						break;
					case EnumErrorCode.ValueError:
						text = "Value error";
						break;
					case EnumErrorCode.IncorrectDataLength:
						text = "Incorrect data length";
						break;
				}

				// The localized string is looked up by the key "Error_" plus the code name, with
				// the English text as fallback. Renaming an enum member changes its key.
				text = C1.Win.BarCode.Localization.Strings.Errors.GetError("Error_" + anError, text);
			}
		}

		public enum EnumErrorCode
		{
			/// <summary>
			/// Not have value
			/// </summary>
			NotHaveValue = 1,

			/// <summary>
			/// Convert bitmap stride error
			/// </summary>
			ConvertBitmapStrideError = 2,

			/// <summary>
			/// Value error
			/// </summary>
			ValueError = 3,

			/// <summary>
			/// Invalid barcode data
			/// </summary>
			BadValue = 5,

			/// <summary>
			/// Incorrect data length
			/// </summary>
			TooBigValue = 6,

			/// <summary>
			/// No more groups there
			/// </summary>
			NoMoreGroup = 7,

			/// <summary>
			/// Parameter error
			/// </summary>
			ParameterError = 8,

			/// <summary>
			/// No more connection
			/// </summary>
			NoMoreConnection = 9,

			/// <summary>
			/// Over connection
			/// </summary>
			OverConnection = 10,

			/// <summary>
			/// Code49 group number is out of range (should be btween 0 and 8)
			/// </summary>
			Code49GroupNo = 11,

			/// <summary>
			/// PDF417 error level is out of range (should be -1 or between 0 and 8)
			/// </summary>
			PDF417ErrorLevel = 12,

			/// <summary>
			/// PDF417 column is out of range (should be -1 or between 1 and 30)
			/// </summary>
			PDF417Col = 13,

			/// <summary>
			/// PDF417 row is out of range (should be -1 or between 3 and 90)
			/// </summary>
			PDF417Row = 14,

			/// <summary>
			/// QRCode version is invalid for QRCode Model1 (should be -1 or between 1 and 14)
			/// </summary>
			QRCodeModel1Version = 15,

			/// <summary>
			/// QRCode version is invalid for QRCode Model2 (should be -1 or between 1 and 40)
			/// </summary>
			QRCodeModel2Version = 16,

			/// <summary>
			/// Connnection number is out of range (should be between 0 and 15)
			/// </summary>
			QRCodeConnectionNo = 17,

			/// <summary>
			/// RSSExpandedStacked count is out of range (should be between 1 and 11)
			/// </summary>
			RSSExpandedStackedCount = 18,

			/// <summary>
			/// DataMatrix Structure Number is out of range (should be between 0 and 15)
			/// </summary>
			DataMatrixStructureNumber = 19,

			/// <summary>
			/// DataMatrix File Identifier is out of range (should be between 0 and 254)
			/// </summary>
			DataMatrixFileIdentifier = 20,

			/// <summary>
			/// DataMatrix invalid StructureNumber
			/// </summary>
			InvalidStructureNumberDM = 21,

			/// <summary>
			/// MicroPDF417 SegmentIndex exceeds bounds
			/// </summary>
			MicroPDF417SegmentIndex = 22,

			/// <summary>
			/// User defined MicroPDF417 SegmentCount exceeds bounds
			/// </summary>
			MicroPDF417SegmentCount = 23,

			/// <summary>
			/// SegmentIndex Count error.
			/// </summary>
			MicroPDF417SegmentIndexCount = 24,

			/// <summary>
			/// MicroPDF471 FileID exceeds bounds
			/// </summary>
			MicroPDF417FileID = 25,

			/// <summary>
			/// MicroPDF417 mode error (Special)
			/// </summary>
			MicroPDF417CompactionMode = 26,

			/// <summary>
			/// Code128 selector error
			/// </summary>
			IncorrectCode128Selector = 27,

			/// <summary>
			/// GS1-128 data length is invalid
			/// </summary>
			IncorrectDataLength = 28,

			/// <summary>
			/// Internal error. A-L conversion error.
			/// </summary>
			InternalErrorAtoL = 100,

			/// <summary>
			/// Internal error PDF417 conversion error.
			/// </summary>
			InternalErrorPDF417CodeConv = 101,
		}
	}
}
