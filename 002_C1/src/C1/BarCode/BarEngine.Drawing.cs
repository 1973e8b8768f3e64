using System;
using C1.Win.Interop;

namespace C1.BarCode
{
	/// <summary>
	/// The engine's symbology codes: the CodeType values, then the EAN/UPC add-ons and the GS1
	/// composite components.
	/// </summary>
	internal enum BarStyle
	{
		None = CodeType.None,
		Code39x = CodeType.Code39x,
		Code_93 = CodeType.Code_93,
		Code93x = CodeType.Code93x,
		Code_128_A = CodeType.Code_128_A,
		Code_128_B = CodeType.Code_128_B,
		Code_128_C = CodeType.Code_128_C,
		Code_128auto = CodeType.Code_128auto,
		Code25intlv = CodeType.Code25intlv,
		Code49 = CodeType.Code49,
		EAN_8 = CodeType.EAN_8,
		EAN_8_ADDON_2E_UP = CodeType.EAN_8_ADDON_2E_UP,
		EAN_8_ADDON_5E_UP = CodeType.EAN_8_ADDON_5E_UP,
		EAN128FNC1 = CodeType.EAN128FNC1,
		UCCEAN128 = CodeType.UCCEAN128,
		UPC_A = CodeType.UPC_A,
		UPC_A_ADDON_2E_UP = CodeType.UPC_A_ADDON_2E_UP,
		UPC_A_ADDON_5E_UP = CodeType.UPC_A_ADDON_5E_UP,
		UPC_E_ADDON_2E_UP = CodeType.UPC_E_ADDON_2E_UP,
		UPC_E_ADDON_5E_UP = CodeType.UPC_E_ADDON_5E_UP,
		MSI = CodeType.MSI,
		PostNet = CodeType.PostNet,
		RM4SCC = CodeType.RM4SCC,
		RSS14 = CodeType.RSS14,
		RSS14Truncated = CodeType.RSS14Truncated,
		RSS14Stacked = CodeType.RSS14Stacked,
		RSS14StackedOmnidirectional = CodeType.RSS14StackedOmnidirectional,
		RSSLimited = CodeType.RSSLimited,
		RSSExpanded = CodeType.RSSExpanded,
		RSSExpandedStacked = CodeType.RSSExpandedStacked,
		Pdf417 = CodeType.Pdf417,
		MicroPDF417 = CodeType.MicroPDF417,
		QRCode = CodeType.QRCode,
		MicroQRCode = CodeType.MicroQRCode,
		DataMatrix = CodeType.DataMatrix,
		/// <summary>
		/// Values without a CodeType counterpart; none may equal a CodeType value, or the switch in
		/// Build gets duplicate case labels and fails to compile.
		/// </summary>
		EAN128_UPCA_UPCE_2E_UP = 1000,
		EAN128_UPCA_UPCE_5_UP = 1001,
		cbsCCA = 1002,
		cbsCCB = 1003,
	}

	internal enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2,
	}

	/// <summary>
	/// Builds the bar code object of the current symbology, sizes it into the area it is given and
	/// draws it with its caption. Symbologies whose encoder this tree does not hold are reported
	/// with a BarCodeException, which the control shows in place of the symbol.
	/// </summary>
	internal partial class BarEngine
	{
		private const double CaptionGap = 2;

		public BarCodeCaptionPosition CaptionPos;
		public TextAlignment TextAlign;
		/// <summary>When IsAutoModuleSize is off, the symbol keeps its natural size.</summary>
		public bool IsAutoModuleSize;
		public double FixedModuleSize;
		public double BarWidth;
		public int BarHeight;
		public float NWRatio;
		public int FixLength;
		public bool CheckSumEnabled;
		public bool CaptionGrouping;
		public QuietZone QuietZone;
		/// <summary>A caption drawn in place of the symbol's own (the composite's linear text).</summary>
		public string CompositeCaptionLabel;

		/// <summary>
		/// Replaced by every Build, including those from GetCaption and CalculateSize, so bd
		/// follows the latest call.
		/// </summary>
		private BarCodeBase code;

		/// <summary>
		/// The quiet zone the last built symbol asks for; null before the first build.
		/// </summary>
		public QuietZone bd
		{
			get { return code == null ? null : code.QuietZone; }
		}

		private BarCodeBase Build(string text)
		{
			BarCodeBase result;
			// Every call builds a new symbol and copies the current settings into it; settings
			// changed afterwards reach only the next build.
			switch (CodeType)
			{
				case BarStyle.QRCode:
					var qr = new QrCodeBarCode();
					var options = (QRCodeOptions)qr.Options;
					options.Model = (QRCodeModel)QRCodeModel;
					options.ErrorLevel = (QRCodeErrorLevel)QRErrorLevel;
					options.Version = QRVersion;
					options.Mask = (QRCodeMask)QRCodeMask;
					options.Connection = QRConnection;
					options.ConnectionNumber = QRConnectionNo;
					if (QRCodeEncoding != null)
					{
						options.Encoding = QRCodeEncoding;
					}
					result = qr;
					break;
				case BarStyle.EAN128FNC1:
				case BarStyle.UCCEAN128:
					var ean128 = new Ean128BarCode();
					var ean128Options = (Ean128Fnc1Options)ean128.Options;
					ean128Options.Dpi = Code128Dpi;
					ean128Options.ModuleSize = Code128ModuleSize;
					ean128Options.BarAdjust = Code128BarAdjust;
					result = ean128;
					break;
				case BarStyle.MicroQRCode:
					var microQr = new MicroQrCodeBarCode();
					var microQrOptions = (MicroQRCodeOptions)microQr.Options;
					microQrOptions.ErrorLevel = MicroQRErrorLevel;
					microQrOptions.Version = MicroQRVersion;
					microQrOptions.Mask = MicroQRMask;
					if (MicroQREncoding != 0)
					{
						microQrOptions.EncodingCodePage = MicroQREncoding;
					}
					result = microQr;
					break;
				case BarStyle.Pdf417:
					var pdf = new Pdf417BarCode();
					var pdfOptions = (PDF417Options)pdf.Options;
					pdfOptions.ErrorLevel = PDF417ErrorLevel;
					pdfOptions.Column = PDF417Col;
					pdfOptions.Row = PDF417Row;
					pdfOptions.Type = (PDF417Type)PDF417Type;
					result = pdf;
					break;
				case BarStyle.Code49:
					var code49 = new Code49BarCode();
					var code49Options = (Code49Options)code49.Options;
					code49Options.Grouping = Code49Grouping;
					code49Options.Group = Code49Group;
					result = code49;
					break;
				case BarStyle.Code_128_A:
					// The four Code 128 variants differ only in this constructor argument.
					result = new Code128BarCode(101);
					break;
				case BarStyle.Code_128_B:
					result = new Code128BarCode(100);
					break;
				case BarStyle.Code_128_C:
					result = new Code128BarCode(99);
					break;
				case BarStyle.Code_128auto:
					result = new Code128BarCode(0);
					break;
				case BarStyle.Code_93:
				case BarStyle.Code93x:
					bool fullAscii = CodeType == BarStyle.Code93x;
					result = new LinearBarCode(() => new Code93Renderer { FullAscii = fullAscii });
					break;
				case BarStyle.Code25intlv:
					// ratio copies NWRatio now; the lambda may run later, and reading the field
					// then would see any later change. fullAscii above does the same for CodeType.
					float ratio = NWRatio;
					result = new LinearBarCode(() => new Interleaved2of5Renderer { WideToNarrowRatio = ratio });
					break;
				case BarStyle.MSI:
					result = new LinearBarCode(() => new MsiRenderer());
					break;
				case BarStyle.EAN_8:
				case BarStyle.EAN_8_ADDON_2E_UP:
				case BarStyle.EAN_8_ADDON_5E_UP:
					result = new LinearBarCode(() => new EanUpcRenderer { Symbology = EanUpcRenderer.Kind.Ean8 });
					break;
				case BarStyle.UPC_A:
				case BarStyle.UPC_A_ADDON_2E_UP:
				case BarStyle.UPC_A_ADDON_5E_UP:
					result = new LinearBarCode(() => new EanUpcRenderer { Symbology = EanUpcRenderer.Kind.UpcA });
					break;
				case BarStyle.UPC_E_ADDON_2E_UP:
				case BarStyle.UPC_E_ADDON_5E_UP:
					result = new LinearBarCode(() => new EanUpcRenderer { Symbology = EanUpcRenderer.Kind.UpcE });
					break;
				case BarStyle.EAN128_UPCA_UPCE_2E_UP:
					result = new LinearBarCode(() => new EanUpcRenderer { Symbology = EanUpcRenderer.Kind.AddOn2 });
					break;
				case BarStyle.EAN128_UPCA_UPCE_5_UP:
					result = new LinearBarCode(() => new EanUpcRenderer { Symbology = EanUpcRenderer.Kind.AddOn5 });
					break;
				case BarStyle.PostNet:
					result = new LinearBarCode(() => new PostalRenderer { Symbology = PostalRenderer.Kind.PostNet });
					break;
				case BarStyle.RM4SCC:
					result = new LinearBarCode(() => new PostalRenderer { Symbology = PostalRenderer.Kind.Rm4scc });
					break;
				case BarStyle.cbsCCA:
					result = new CompositeBarCodeGroup.Gs1CompositeIndexedBarCode(GS1CompositeColumn);
					break;
				case BarStyle.cbsCCB:
					result = new CompositeBarCodeGroup.Gs1CompositeCountedBarCode(GS1CompositeColumn);
					break;
				case BarStyle.Code39x:
					result = new Code39BarCode { WideToNarrowRatio = NWRatio };
					break;
				case BarStyle.RSS14:
					result = new Gs1CompositeBarCode();
					break;
				case BarStyle.RSS14Truncated:
					result = new Gs1LinearBarCode();
					break;
				case BarStyle.RSS14Stacked:
					result = new Gs1StackedBarCode { CompositeType = GS1CompositeType };
					break;
				case BarStyle.RSS14StackedOmnidirectional:
					result = new CompositeBarCodeGroup();
					break;
				case BarStyle.RSSLimited:
					result = new CompositeBarCodeGroup.CompositePlainBarCode { CompositeType = GS1CompositeType };
					break;
				case BarStyle.RSSExpanded:
					result = new CompositeBarCodeGroup.CompositeLinearBarCode();
					break;
				case BarStyle.RSSExpandedStacked:
					var stacked = new CompositeBarCodeGroup.RssExpandedStackedBarCode();
					((RssExpandedStackedOptions)stacked.Options).RowCount = RSSRowCount;
					result = stacked;
					break;
				case BarStyle.DataMatrix:
					var dataMatrix = new CompositeBarCodeGroup.DataMatrixBarCode();
					var dataMatrixOptions = (DataMatrixOptions)dataMatrix.Options;
					dataMatrixOptions.EccMode = DataMatrixEccMode;
					dataMatrixOptions.Ecc200SymbolSize = DataMatrixEcc200SymbolSize;
					dataMatrixOptions.Ecc200EncodingMode = DataMatrixEcc200EncodingMode;
					dataMatrixOptions.Ecc000_140SymbolSize = DataMatrixEcc000_140SymbolSize;
					dataMatrixOptions.StructuredAppend = DataMatrixStructuredAppend;
					dataMatrixOptions.StructureNumber = DataMatrixStructureNumber;
					dataMatrixOptions.FileIdentifier = DataMatrixFileIdentifier;
					if (DataMatrixEncoding != null)
					{
						dataMatrixOptions.CodePageEncoding = DataMatrixEncoding;
					}
					result = dataMatrix;
					break;
				case BarStyle.MicroPDF417:
					var microPdf = new CompositeBarCodeGroup.MicroPdf417BarCode();
					var microPdfOptions = (MicroPDF417Options)microPdf.Options;
					microPdfOptions.CompactionMode = MicroPDF417CompactionMode;
					microPdfOptions.Version = MicroPDF417Version;
					microPdfOptions.SegmentIndex = MicroPDF417SegmentIndex;
					microPdfOptions.SegmentCount = MicroPDF417SegmentCount;
					microPdfOptions.FileID = MicroPDF417FileID;
					if (MicroPDF417Encoding != null)
					{
						microPdfOptions.Encoding = MicroPDF417Encoding;
					}
					result = microPdf;
					break;
				default:
					// None and any value without a case end here.
					throw new BarCodeException("The code type " + CodeType + " has no encoder in this build.");
			}
			// SetData runs before code is replaced, so if it throws, bd still reports the previous
			// symbol.
			result.SetData(text, CheckSumEnabled);
			code = result;
			return result;
		}

		/// <summary>
		/// The caption of the text: the symbol's human-readable form.
		/// </summary>
		public string GetCaption(string text)
		{
			return Build(text).EncodedValue;
		}

		private Size MeasureSymbol(BarCodeBase symbol, Size available)
		{
			return symbol.CalculateSize(IsAutoModuleSize ? available : new Size(0, 0));
		}

		private double CaptionHeight(IDrawingDevice device, string caption)
		{
			if (CaptionPos == BarCodeCaptionPosition.None || string.IsNullOrEmpty(caption))
			{
				return 0;
			}
			// CaptionGap is added to the text height: text 12 high reserves 14.
			return device.MeasureString(caption).Height + CaptionGap;
		}

		/// <summary>
		/// The size of the symbol and its caption within the available size.
		/// </summary>
		public Size CalculateSize(IDrawingDevice device, string text, Size available)
		{
			BarCodeBase symbol = Build(text);
			// A label set to an empty string suppresses the caption, since CaptionHeight returns 0
			// for it; only null falls back to the encoded value.
			string caption = CompositeCaptionLabel ?? symbol.EncodedValue;
			double captionHeight = CaptionHeight(device, caption);
			// The symbol gets the height left after the caption, never below 0: an area 50 high
			// with caption height 14 leaves 36.
			Size size = MeasureSymbol(symbol, new Size(available.Width, Math.Max(0, available.Height - captionHeight)));
			return new Size(size.Width, size.Height + captionHeight);
		}

		/// <summary>
		/// Draws the symbol of the text into the rectangle, with the caption above or below it.
		/// </summary>
		public void DrawEx(IDrawingDevice device, Rect rect, string text)
		{
			BarCodeBase symbol = Build(text);
			string caption = CompositeCaptionLabel ?? symbol.EncodedValue;
			double captionHeight = CaptionHeight(device, caption);
			Size size = MeasureSymbol(symbol, new Size(rect.Width, Math.Max(0, rect.Height - captionHeight)));
			double top = rect.Y + (CaptionPos == BarCodeCaptionPosition.Above ? captionHeight : 0);
			symbol.Draw(device, System.Drawing.Color.Black, new Point(rect.X, top));
			if (captionHeight > 0)
			{
				double width = device.MeasureString(caption).Width;
				// Alignment is against the symbol's width, not the rectangle's: symbol 100 and
				// caption 40 centre at rect.X + 30; a caption wider than the symbol starts left of
				// rect.X.
				double x = TextAlign == TextAlignment.Left ? rect.X
					: TextAlign == TextAlignment.Right ? rect.X + size.Width - width
					: rect.X + (size.Width - width) / 2;
				// Above puts the caption at the top with the symbol below it; below leaves
				// CaptionGap under the symbol.
				double y = CaptionPos == BarCodeCaptionPosition.Above ? rect.Y : top + size.Height + CaptionGap;
				device.DrawString(caption, new Point(x, y));
			}
		}

		/// <summary>
		/// Stacks the engines' symbols (the composite component over the linear one) in the
		/// rectangle: each gets the full width and its own height; height is the stack's total.
		/// </summary>
		public static Size CalculateCompositeBarcodeSize(IDrawingDevice device, Rect rect, BarCodeCaptionPosition captionPosition, float textHeight, BarCodeDirection direction, BarEngine[] engines, string[] display, bool measureOnly, out Rect[] rects, out double height)
		{
			// engines and display pair by index; display needs at least engines.Length entries.
			rects = new Rect[engines.Length];
			double y = rect.Y, width = 0;
			for (int i = 0; i < engines.Length; i++)
			{
				// Each engine measures against the whole rectangle, not the space left, so the
				// stack can grow taller than rect.
				Size size = engines[i].MeasureSymbol(engines[i].Build(display[i]), rect.Size);
				// measureOnly keeps each symbol's own width; otherwise every row spans the full
				// width.
				rects[i] = new Rect(rect.X, y, measureOnly ? size.Width : rect.Width, size.Height);
				y += size.Height;
				width = Math.Max(width, size.Width);
			}
			// The caption counts once for the whole stack, as textHeight: rows 30 and 20 with
			// textHeight 12 give height 50 and a size 62 high.
			double caption = captionPosition == BarCodeCaptionPosition.None ? 0 : textHeight;
			height = y - rect.Y;
			return new Size(width, height + caption);
		}
	}
}
