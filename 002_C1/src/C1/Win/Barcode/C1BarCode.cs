/*
 * Windows Forms control that turns its Text into a barcode drawn by a C1.BarCode BarEngine.
 * Property setters store a value and call UpdateChanges, which clears the stored error text and
 * the cached paint rectangle and then invalidates. OnPaint then rebuilds the engine settings from
 * the fields in GetCurrentEngine, computes the target rectangle in Prepressing (which, under
 * AutoSize, measures the code and resizes the control), and draws through a GdiDrawingDevice. The
 * quiet zone and the per-symbology options objects are attached with SetListener or SetNotify, so
 * edits made inside them come back through INotify.ChangeValue. A BarCodeException is routed to
 * the EncodingError event; unless a handler asks for a rethrow, its text is stored and painted in
 * red instead of the barcode.
 */
namespace C1.Win.BarCode
{
	using System;
	using System.ComponentModel;
	using System.Drawing;
	using System.Data;
	using System.Windows.Forms;
	using System.Diagnostics.CodeAnalysis;
	using System.Drawing.Design;
	using System.Linq;
	using C1.BarCode;
	using C1.Win.BarCode.Localization;
	using Rect = C1.Win.Interop.Rect;
	using Size = C1.Win.Interop.Size;

	/// <summary>
	/// Control that encodes a value and draws it as a barcode image.
	/// </summary>
	[ToolboxItem(true)]
	[LicenseProvider(typeof(LicenseProvider))]
	[Localization.C1Description("C1BarCode", "Encodes and generates barcode and QR Code images.")]
	[Designer(typeof(C1.Win.BarCode.Design.Designer))]
	[ToolboxBitmap(typeof(C1.Win.BarCode.C1BarCode), "C1BarCode.VisualStudio.11.0.png")]
	[DefaultProperty("Text")]
	public class C1BarCode : Control, C1.BarCode.INotify
	{
		#region Consts

		private const string _defaultBarcodeText = "BARCODE";
		/// <summary>
		/// Initial control width and height in pixels, assigned by the constructor.
		/// </summary>
		private const int _defaultSize = 150;
		/// <summary>
		/// Starting value in GetRealWidth and GetRealHeight, replaced by the control's own size
		/// before clamping.
		/// </summary>
		private const int _defaultAutoSize = 150;
		private const int _defaultBarHeight = 40;
		private const int _defaultModuleSize = 1;
		private const int _defaultWide2NarrowRatio = 2;

		#endregion

		#region Fields

		private C1.BarCode.BarCodeCaptionPosition _captionPos;
		private HorizontalAlignment _captionAlign = HorizontalAlignment.Center;
		private C1.BarCode.CodeType _codeType;
		private C1.BarCode.BarCodeDirection _barDirection;
		private C1.BarCode.QuietZone _quietZone;
		private int _moduleSize;
		private float _wideToNarrowRatio;
		private bool _autoSize;
		private bool _checkSumEnabled;
		private bool _captionGrouping;
		private int _barHeight;
		/// <summary>
		/// Backs TextFixedLength and is copied to the engine's FixLength on each GetCurrentEngine
		/// call.
		/// </summary>
		private int _fixNumberCount;
		/// <summary>
		/// Control size last set by Prepressing or CaculateActualSize, exposed through WholeSize
		/// rather than read from Width and Height.
		/// </summary>
		private float _actualWidth;
		private float _actualHeight;
		/// <summary>
		/// Set once Prepare has run its measuring pass; OnQuietZoneChanged clears it when the
		/// engine's quiet zone instance changes.
		/// </summary>
		private bool _cptstrsized;
		/// <summary>
		/// Main engine, created lazily by GetCurrentEngine and reconfigured from the fields on
		/// every call. Until then it is null, so options setters and OnCodeTypeChanged may pass
		/// null to ApplyToEngine.
		/// </summary>
		private BarEngine _be;
		/// <summary>
		/// Second engine for the GS1 composite component, created lazily by CreateGs1Engine and
		/// reused afterwards.
		/// </summary>
		private BarEngine _csbe;
		/// <summary>
		/// Text of the last encoding error. While it is non-empty, OnPaint draws it instead of the
		/// barcode; UpdateChanges and OnCodeTypeChanged clear it.
		/// </summary>
		private string _errMsg;
		/// <summary>
		/// Cached paint rectangle from Prepressing; null means recompute. Prepressing reuses it
		/// only under AutoSize.
		/// </summary>
		private Rect? _actualSz;
		private IContainer components;

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the value that is encoded as a barcode image.
		/// </summary>
		[C1Category("Text")]
		[C1Description("C1BarCode.Text", "Gets or sets the value that is encoded as a barcode image.")]
		[DefaultValue("BARCODE")]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				// Only a real change repaints, so assigning the same string keeps any displayed
				// encoding error.
				if (base.Text != value)
				{
					base.Text = value;
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Text as handed to the engines, with a leading zero added where a code type needs an even
		/// number of characters.
		/// </summary>
		internal string EncodedText
		{
			get
			{
				string val = Text;
				// For Code25intlv the length plus one check character, when CheckSumEnabled is on,
				// must be even. For example, "12345" with the checksum on counts 6 and stays as it
				// is, while with it off it counts 5 and becomes "012345".
				if (CodeType == CodeType.Code25intlv && ((val.Length + (CheckSumEnabled ? 1 : 0)) % 2 != 0))
				{
					val = "0" + val;
				}
				else if (CodeType == CodeType.Code_128_C && val.Length % 2 != 0)
				{
					val = "0" + val;
				}
				return val;
			}
		}

		/// <summary>
		/// Barcode text position.
		/// </summary>
		[C1Category("Text")]
		[C1Description("C1BarCode.CaptionPosition", "Barcode text position.")]
		[DefaultValue(BarCodeCaptionPosition.None)]
		public BarCodeCaptionPosition CaptionPosition
		{
			get
			{
				return _captionPos;
			}
			set
			{
				_captionPos = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Barcode text alignment.
		/// </summary>
		[C1Category("Text")]
		[C1Description("C1BarCode.CaptionAlignment", "Barcode text alignment.")]
		[DefaultValue(HorizontalAlignment.Center)]
		public HorizontalAlignment CaptionAlignment
		{
			get { return _captionAlign; }
			set
			{
				_captionAlign = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Gets or sets the type of encoding to use when generating the barcode image.
		/// </summary>
		[C1Category("Behavior")]
		[C1Description("C1BarCode.CodeType", "Gets or sets the type of encoding to use when generating the barcode image.")]
		[DefaultValue(C1.BarCode.CodeType.Code39x)]
		public C1.BarCode.CodeType CodeType
		{
			get
			{
				return _codeType;
			}
			set
			{
				_codeType = value;
				// Types listed by CheckchecksumValid force CheckSumEnabled on before the options
				// are reapplied; switching to another type does not turn it back off.
				if (CheckchecksumValid(value))
					CheckSumEnabled = true;
				OnCodeTypeChanged();
				UpdateChanges();
			}
		}

		/// <summary>
		/// The direction of the barcode.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.BarDirection", "The direction of the barcode.")]
		[DefaultValue(C1.BarCode.BarCodeDirection.LeftToRight)]
		public C1.BarCode.BarCodeDirection BarDirection
		{
			get
			{
				return _barDirection;
			}
			set
			{
				_barDirection = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Chooses the quiet zone used for layout. The user's zone is used when it is non-empty or
		/// when AutoSize is off. Otherwise a zone read from the main engine is used if the engine
		/// exists, falling back to the user's zone.
		/// </summary>
		private QuietZone GetQuietZone()
		{
			if ((QuietZone != null && !QuietZone.IsEmpty) || !AutoSize)
			{
				return QuietZone;
			}
			return (_be == null ? null : _be.bd) ?? QuietZone;
		}

		/// <summary>
		/// An area of blank space on either side of a barcode. 
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.QuietZone", "An area of blank space on either side of a barcode.")]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		public C1.BarCode.QuietZone QuietZone
		{
			get
			{
				// The first read assigns an all-zero zone through the setter, so the listener is
				// registered and a repaint is scheduled.
				if (_quietZone == null)
				{
					QuietZone = new QuietZone(0, 0, 0, 0);
				}
				return _quietZone;
			}
			set
			{
				// A new instance detaches this control from the old zone's notifications and
				// attaches it to the new one. Null is replaced by an all-zero zone, so the field
				// is never null after a set.
				if (!ReferenceEquals(_quietZone, value))
				{
					if (_quietZone != null)
					{
						_quietZone.SetListener(null);
					}

					_quietZone = value != null ? value : new QuietZone(0, 0, 0, 0);
					_quietZone.SetListener(this);
					// The options are reapplied first, then the engine's quiet zone is re-synced,
					// then the control repaints.
					OnCodeTypeChanged();
					OnQuietZoneChanged();
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Width of the narrow bar in screen pixels.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.ModuleSize", "Width of the narrow bar in screen pixels.")]
		[DefaultValue(_defaultModuleSize)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public int ModuleSize
		{
			get
			{
				return _moduleSize;
			}
			set
			{
				if (_moduleSize != value)
				{
					// The check runs only when the value differs, so zero or a negative width is
					// rejected but re-assigning the current value never throws.
					if (value <= 0)
					{
						throw new ArgumentException(Localization.Strings.Errors.BarNarrowMustBePositive);
					}

					_moduleSize = value;
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Ratio between wide and narrow bars.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.WideToNarrowRatio", "Ratio between wide and narrow bars.")]
		[DefaultValue(_defaultWide2NarrowRatio)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public float WideToNarrowRatio
		{
			get
			{
				return _wideToNarrowRatio;
			}
			set
			{
				if (_wideToNarrowRatio != value)
				{
					// Uses the same error text as ModuleSize. The float ratio is compared exactly,
					// so any different value such as 2.5 counts as a change.
					if (value <= 0)
					{
						throw new ArgumentException(Localization.Strings.Errors.BarNarrowMustBePositive);
					}

					_wideToNarrowRatio = value;
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Reports the size recorded by the last layout pass, not the live Width and Height.
		/// </summary>
		[Browsable(false)]
		public WholeSize WholeSize
		{
			get
			{
				return new WholeSize(_actualWidth, _actualHeight);
			}
		}

		/// <summary>
		/// When set to True, the barcode automatically stretches to fit the control.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.AutoSize", "When set to True, the barcode automatically stretches to fit the control.")]
		[Browsable(true)]
		[DefaultValue(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		public override bool AutoSize
		{
			get
			{
				return _autoSize;
			}
			set
			{
				// There is no equality check, so any assignment drops the cached rectangle and
				// repaints.
				_autoSize = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Gets or sets the height of the bars in screen pixels.
		/// </summary>
		[C1Category("Layout")]
		[C1Description("C1BarCode.BarHeight", "Gets or sets the height of the bars in screen pixels.")]
		[DefaultValue(_defaultBarHeight)]
		public int BarHeight
		{
			get
			{
				return _barHeight;
			}
			set
			{
				if (_barHeight != value)
				{
					// Zero is accepted and means Prepressing does not limit the height to
					// BarHeight.
					if (value < 0)
					{
						throw new ArgumentException(Localization.Strings.Errors.BarHeightMustBePositive);
					}

					_barHeight = value;
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Fixed number of digits of values of barcode.
		/// </summary>
		[C1Category("Text")]
		[C1Description("C1BarCode.TextFixedLength", "Fixed number of digits of values of barcode.")]
		public int TextFixedLength
		{
			get
			{
				return _fixNumberCount;
			}
			set
			{
				// There is no range check here; the value goes straight to the engine's FixLength.
				if (_fixNumberCount != value)
				{
					_fixNumberCount = value;
					UpdateChanges();
				}
			}
		}

		/// <summary>
		/// Draw separated caption for certain barcodes (EAN 8/13, UPC-A/E).
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[C1Description("C1BarCode.CaptionGrouping", "Draw separated caption for certain barcodes (EAN 8/13, UPC-A/E).")]
		public bool CaptionGrouping
		{
			get
			{
				return _captionGrouping;
			}
			set
			{
				if (_captionGrouping == value)
				{
					return;
				}
				_captionGrouping = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Determines whether a checksum of the barcode will be computed and included in the barcode when applicable.
		/// </summary>
		[DefaultValue(true)]
		[Category("Behavior")]
		[C1Description("C1BarCode.CheckSumEnabled", "Determines whether a checksum of the barcode will be computed and included in the barcode when applicable.")]
		public bool CheckSumEnabled
		{
			get
			{
				return _checkSumEnabled;
			}
			set
			{
				if (_checkSumEnabled == value)
				{
					return;
				}

				// For code types listed by CheckchecksumValid, turning the checksum off throws;
				// turning it on is always accepted.
				if (CheckchecksumValid(CodeType) && !value)
				{
					throw new ArgumentException(Localization.Strings.Errors.BarCheckSumEnabledMustBeTrue);
				}

				_checkSumEnabled = value;
				UpdateChanges();
			}
		}

		/// <summary>
		/// Lists the code types whose checksum cannot be disabled: the CodeType setter forces it on
		/// for them, and the CheckSumEnabled setter refuses false.
		/// </summary>
		private bool CheckchecksumValid(C1.BarCode.CodeType cdType)
		{
			switch (cdType)
			{
				case CodeType.Code_128_A:
				case CodeType.Code_128_B:
				case CodeType.Code_128_C:
				case CodeType.Code_128auto:
				case CodeType.Code_93:
				case CodeType.Code93x:
				case CodeType.MSI:
				case CodeType.PostNet:
				case CodeType.EAN_8:
				case CodeType.UPC_A:
				case CodeType.RM4SCC:
				case CodeType.UCCEAN128:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Gets an image of the barcode that represents the value in the Text property.
		/// </summary>
		[Browsable(false)]
		[C1Description("C1BarCode.Image", "Gets an image of the barcode that represents the value in the Text property.")]
		public Image Image
		{
			get
			{
				// Recomputes the layout so the bitmap matches the current settings; under AutoSize
				// this can resize the control first.
				Prepressing();

				// Each read allocates a new Bitmap the size of the control and renders the control
				// into it with DrawToBitmap.
				Bitmap b = new Bitmap(Width, Height);
				System.Drawing.Rectangle drawRect = new System.Drawing.Rectangle(0, 0, Width, Height);
				DrawToBitmap(b, drawRect);
				return b;
			}
		}

		private QRCodeOptions _qrCodeOptions;

		/// <summary>
		/// QRCode options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.QRCodeOptions", "QRCode options.")]
		public QRCodeOptions QRCodeOptions
		{
			get
			{
				// As with QuietZone, the first read creates defaults through the setter, so the
				// new object is attached and applied immediately.
				if (_qrCodeOptions == null)
				{
					QRCodeOptions = new QRCodeOptions();
				}
				return _qrCodeOptions;
			}
			set
			{
				// On a new instance, the old options stop notifying this control. The new ones, or
				// fresh defaults for null, report through INotify.ChangeValue and are pushed into
				// the main engine, which is still null before the first paint or measurement.
				if (!ReferenceEquals(_qrCodeOptions, value))
				{
					if (_qrCodeOptions != null)
					{
						_qrCodeOptions.SetNotify(null);
					}

					_qrCodeOptions = value != null ? value : new QRCodeOptions();
					_qrCodeOptions.SetNotify(this);
					_qrCodeOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private MicroQRCodeOptions _microQrCodeOptions;

		/// <summary>
		/// MicroQRCode options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.MicroQRCodeOptions", "MicroQRCode options.")]
		public MicroQRCodeOptions MicroQRCodeOptions
		{
			get
			{
				if (_microQrCodeOptions == null)
				{
					MicroQRCodeOptions = new MicroQRCodeOptions();
				}
				return _microQrCodeOptions;
			}
			set
			{
				// Same detach, attach and apply sequence as QRCodeOptions.
				if (!ReferenceEquals(_microQrCodeOptions, value))
				{
					if (_microQrCodeOptions != null)
					{
						_microQrCodeOptions.SetNotify(null);
					}

					_microQrCodeOptions = value != null ? value : new MicroQRCodeOptions();
					_microQrCodeOptions.SetNotify(this);
					_microQrCodeOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private PDF417Options _pdF417Options;

		/// <summary>
		/// PDF417 options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.PDF417Options", "PDF417 options.")]
		public PDF417Options PDF417Options
		{
			get
			{
				if (_pdF417Options == null)
				{
					PDF417Options = new PDF417Options();
				}
				return _pdF417Options;
			}
			set
			{
				// Same detach, attach and apply sequence as QRCodeOptions.
				if (!ReferenceEquals(_pdF417Options, value))
				{
					if (_pdF417Options != null)
					{
						_pdF417Options.SetNotify(null);
					}

					_pdF417Options = value != null ? value : new PDF417Options();
					_pdF417Options.SetNotify(this);
					_pdF417Options.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private Code49Options _code49Options;

		/// <summary>
		/// Code49 options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.Code49Options", "Code49 options.")]
		public Code49Options Code49Options
		{
			get
			{
				if (_code49Options == null)
				{
					Code49Options = new Code49Options();
				}
				return _code49Options;
			}
			set
			{
				if (!ReferenceEquals(_code49Options, value))
				{
					if (_code49Options!= null)
					{
						_code49Options.SetNotify(null);
					}

					_code49Options = value != null ? value :new Code49Options();
					_code49Options.SetNotify(this);
					_code49Options.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private RssExpandedStackedOptions _rssExpandedStackedOptions;

		/// <summary>
		/// RSSExpandedStacked options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.RssExpandedStackedOptions", "RSSExpandedStacked options.")]
		public RssExpandedStackedOptions RssExpandedStackedOptions
		{
			get
			{
				if (_rssExpandedStackedOptions == null)
				{
					RssExpandedStackedOptions = new RssExpandedStackedOptions();
				}
				return _rssExpandedStackedOptions;
			}
			set
			{
				if (!ReferenceEquals(_rssExpandedStackedOptions, value))
				{
					if (_rssExpandedStackedOptions != null)
					{
						_rssExpandedStackedOptions.SetNotify(null);
					}

					_rssExpandedStackedOptions = value != null ? value : new RssExpandedStackedOptions();
					_rssExpandedStackedOptions.SetNotify(this);
					_rssExpandedStackedOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private MicroPDF417Options _microPDF417Options;

		/// <summary>
		/// MicroPDF417 options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.MicroPDF417Options", "MicroPDF417 options.")]
		public MicroPDF417Options MicroPDF417Options
		{
			get
			{
				if (_microPDF417Options == null)
				{
					MicroPDF417Options = new MicroPDF417Options();
				}
				return _microPDF417Options;
			}
			set
			{
				if (!ReferenceEquals(_microPDF417Options, value))
				{
					if (_microPDF417Options != null)
					{
						_microPDF417Options.SetNotify(null);
					}

					_microPDF417Options = value != null ? value : new MicroPDF417Options();

					_microPDF417Options.SetNotify(this);
					_microPDF417Options.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private Code25intlvOptions _code25intlvOptions;

		/// <summary>
		/// Code25Intlv options.
		/// </summary>
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.Code25intlvOptions", "Code25Intlv options.")]
		public Code25intlvOptions Code25intlvOptions
		{
			get
			{
				if (_code25intlvOptions == null)
				{
					Code25intlvOptions = new Code25intlvOptions();
				}
				return _code25intlvOptions;
			}
			set
			{
				if (!ReferenceEquals(_code25intlvOptions, value))
				{
					if (_code25intlvOptions != null)
					{
						_code25intlvOptions.SetNotify(null);
					}

					_code25intlvOptions = value != null ? value : new Code25intlvOptions();
					_code25intlvOptions.SetNotify(this);
					_code25intlvOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private GS1CompositeOptions _gs1CompositeOptions;

		/// <summary>
		/// GS1Composite options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.GS1CompositeOptions", "GS1Composite options.")]
		public GS1CompositeOptions GS1CompositeOptions
		{
			get
			{
				if (_gs1CompositeOptions == null)
				{
					GS1CompositeOptions = new GS1CompositeOptions();
				}
				return _gs1CompositeOptions;
			}
			set
			{
				// Besides reaching the engine, this object's Type and Value decide in
				// CompositeEnabled whether a second engine is drawn.
				if (!ReferenceEquals(_gs1CompositeOptions, value))
				{
					if (_gs1CompositeOptions != null)
					{
						_gs1CompositeOptions.SetNotify(null);
					}
					_gs1CompositeOptions = value != null ? value : new GS1CompositeOptions();
					_gs1CompositeOptions.SetNotify(this);
					_gs1CompositeOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private Ean128Fnc1Options _ean128Fnc1Options;

		/// <summary>
		/// EAN128FNC1 options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.Ean128Fnc1Options", "EAN128FNC1 options.")]
		public Ean128Fnc1Options Ean128Fnc1Options
		{
			get
			{
				if (_ean128Fnc1Options == null)
				{
					Ean128Fnc1Options = new Ean128Fnc1Options();
				}
				return _ean128Fnc1Options;
			}
			set
			{
				if (!ReferenceEquals(_ean128Fnc1Options, value))
				{
					if (_ean128Fnc1Options != null)
					{
						_ean128Fnc1Options.SetNotify(null);
					}

					_ean128Fnc1Options = value != null ? value : new Ean128Fnc1Options();
					_ean128Fnc1Options.SetNotify(this);
					_ean128Fnc1Options.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		private DataMatrixOptions _dataMatrixOptions;

		/// <summary>
		/// DataMatrix options.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[Category("Behavior")]
		[C1Description("C1BarCode.DataMatrixOptions", "DataMatrix options.")]
		public DataMatrixOptions DataMatrixOptions
		{
			get
			{
				if (_dataMatrixOptions == null)
				{
					DataMatrixOptions = new DataMatrixOptions();
				}
				return _dataMatrixOptions;
			}
			set
			{
				if (!ReferenceEquals(_dataMatrixOptions, value))
				{
					if (_dataMatrixOptions != null)
					{
						_dataMatrixOptions.SetNotify(null);
					}

					_dataMatrixOptions = value != null ? value : new DataMatrixOptions();
					_dataMatrixOptions.SetNotify(this);
					_dataMatrixOptions.ApplyToEngine(_be);
					UpdateChanges();
				}
			}
		}

		#endregion

		#region Events

		/// <summary>
		/// Occurs when error occurred while encoding the barcode.
		/// </summary>
		public event EventHandler<EncodingErrorEventArgs> EncodingError;

		/// <summary>
		/// Occurs when error occurred while encoding the barcode.
		/// </summary>
		/// <param name="e">
		/// Parameters for the event
		/// </param>
		protected virtual void OnEncodingError(EncodingErrorEventArgs e)
		{
			// Copying the delegate to a local means a handler removed between the null check and
			// the call cannot cause a null invocation.
			var e1 = EncodingError;
			if (e1 != null)
			{
				e1(this, e);
			}
		}

		#endregion

		#region Overriden Metods

		/// <summary>
		/// Paints the control using GDI+.
		/// </summary>
		/// <param name="e"></param>
		protected override void OnPaint(PaintEventArgs e)
		{
			// Only BarCodeException is caught. It goes to DisplayExceptionError, which either
			// rethrows or stores the message and invalidates for another paint.
			try
			{
				Graphics graph = e.Graphics;
				graph.Clear(BackColor);

				// A stored error replaces the barcode. The control is cleared to white and the
				// message is drawn in red inside the client area, minus the padding and the quiet
				// zone.
				if (!string.IsNullOrEmpty(_errMsg))
				{
					graph.Clear(System.Drawing.Color.White);
					// Dropping the cached rectangle makes the next successful paint recompute the
					// layout.
					_actualSz = null;
					var rq = GetQuietZone();
					var p = Padding;

					double x = ClientRectangle.X + p.Left + rq.Left;
					double y = ClientRectangle.Y + p.Top + rq.Top;
					double w = ClientRectangle.Width - p.Size.Width - rq.Left - rq.Right;
					double h = ClientRectangle.Height - p.Size.Height - rq.Top - rq.Bottom;
					using (var effectBrush = new System.Drawing.SolidBrush(System.Drawing.Color.Red))
					{
						graph.DrawString(_errMsg, new Font(System.Drawing.FontFamily.GenericSansSerif, 8), effectBrush, new RectangleF((float)x, (float)y, (float)w, (float)h));
					}
					return;
				}

				// Under AutoSize, Prepare runs one measuring pass before the layout, which also
				// creates and configures the main engine.
				if (AutoSize)
				{
					Prepare(graph);
				}

				// Returns the cached rectangle under AutoSize; otherwise recomputes it and
				// restores the clamped control size.
				var rect = Prepressing();

				BarEngine barCodeEngine = GetCurrentEngine();
				// An empty Text leaves only the cleared background.
				if (barCodeEngine == null || string.IsNullOrEmpty(EncodedText))
				{
					return;
				}

				if (CompositeEnabled())
				{
					// Both engines are laid out together. CalculateCompositeBarcodeSize fills one
					// rectangle per entry of the engines array and a common module size, which
					// both engines then use.
					var primaryEngine = CreateGs1Engine();
					var engines = new[] { primaryEngine, barCodeEngine };
					var display = new[] { GS1CompositeOptions.Value, EncodedText };
					rect = GetActualPaintRectangle(rect);
					IDrawingDevice idevice = CreateIDevice(graph, ref rect);

					var textSize = idevice.MeasureString(EncodedText);
					Rect[] rectsAll;
					double height;
					BarEngine.CalculateCompositeBarcodeSize(idevice, rect, CaptionPosition, (float)textSize.Height, BarDirection, engines, display, false, out rectsAll, out height);
					primaryEngine.FixedModuleSize = height;
					barCodeEngine.FixedModuleSize = height;

					// Only one caption is drawn. Above moves the linear code's caption, obtained
					// through GetCaption, onto the composite engine and turns off the linear
					// caption. Below keeps it on the linear engine. Any other position gives the
					// composite engine no caption.
					switch (CaptionPosition)
					{
						case BarCodeCaptionPosition.Above:
							primaryEngine.CaptionPos = BarCodeCaptionPosition.Above;
							primaryEngine.TextAlign = barCodeEngine.TextAlign;
							primaryEngine.CompositeCaptionLabel = barCodeEngine.GetCaption(EncodedText);
							barCodeEngine.CaptionPos = BarCodeCaptionPosition.None;
							break;
						case BarCodeCaptionPosition.Below:
							primaryEngine.CaptionPos = BarCodeCaptionPosition.None;
							barCodeEngine.CaptionPos = BarCodeCaptionPosition.Below;
							break;
						default:
							primaryEngine.CaptionPos = BarCodeCaptionPosition.None;
							break;
					}
					// Index 1 belongs to barCodeEngine and index 0 to primaryEngine, following the
					// order of the engines array.
					var barCodeRc = rectsAll[1];
					var gs1Rc = rectsAll[0];
					// Passing true skips the vertical swap inside DrawCodeToGraph, because
					// GetActualPaintRectangle was already applied to rect above.
					DrawCodeToGraph(barCodeEngine, barCodeRc, EncodedText, true, graph);
					DrawCodeToGraph(primaryEngine, gs1Rc, GS1CompositeOptions.Value, true, graph);
					return;
				}
				DrawCodeToGraph(barCodeEngine, rect, EncodedText, false, graph);
			}
			catch (BarCodeException ex)
			{
				DisplayExceptionError(ex);
			}
		}

		/// <summary>
		/// Composite drawing needs a composite type other than None, a non-empty Value, and an
		/// RSS14Stacked or RSSLimited code type; any other combination uses a single engine.
		/// </summary>
		private bool CompositeEnabled()
		{
			if ((GS1CompositeOptions == null) || (GS1CompositeOptions.Type == GS1CompositeType.None) ||
				string.IsNullOrEmpty(GS1CompositeOptions.Value))
			{
				return false;
			}
			switch (CodeType)
			{
				case CodeType.RSS14Stacked:
				case CodeType.RSSLimited:
					return true;
			}
			return false;
		}

		/// <summary>
		/// A new device is built for each rectangle drawn, because the target rectangle is passed
		/// at construction along with the direction, colors, font and caption alignment.
		/// </summary>
		private IDrawingDevice CreateIDevice(Graphics graph, ref Rect rectPaint)
		{
			return new GdiDrawingDevice(graph, _barDirection, rectPaint, BackColor, ForeColor, Font, CaptionAlignment);
		}

		/// <summary>
		/// Maps BarDirection to a rotation in degrees and, for the two vertical directions, a Y
		/// scale of height over width. For example, TopToBottom on a 200x50 rectangle gives angle
		/// 90 and scaleY 0.25.
		/// </summary>
		private void GetTransformInfo(Rect rect, out double angle, out double scaleY)
		{
			angle = 0;
			scaleY = 1;
			switch (BarDirection)
			{
				case BarCodeDirection.LeftToRight:
					break;
				case BarCodeDirection.TopToBottom:
					angle = 90;
					scaleY = rect.Height / rect.Width;
					break;
				case BarCodeDirection.RightToLeft:
					angle = 180;
					break;
				case BarCodeDirection.BottomToTop:
					angle = 270;
					scaleY = rect.Height / rect.Width;
					break;
			}
		}

		/// <summary>
		/// For vertical directions, swaps width and height around the same center so the layout
		/// fits after a quarter turn. For example, (0,0,200,50) gives a = 75 and returns
		/// (75,-75,50,200), whose center is still (100,25).
		/// </summary>
		private Rect GetActualPaintRectangle(Rect org)
		{
			if (verical)
			{
				double a = (org.Width - org.Height) / 2;
				return new Rect(org.X + a, org.Y - a, org.Height, org.Width);
			}
			return org;
		}

		/// <summary>
		/// EAN 128 FNC1 up and down string of barcode.
		/// </summary>
		public string AdditionalNumber { get; set; }

		/// <summary>
		/// Draws one engine into rectPaint. For add-on code types with AdditionalNumber set, it
		/// first splits the rectangle by text length and draws the add-on with the engine's
		/// CodeType switched, then restores the type and draws the main text in the remaining part.
		/// </summary>
		private void DrawCodeToGraph(BarEngine engine, Rect rectPaint, string displayText, bool isComposite, Graphics graph)
		{
			Rect rect, additionalRect;
			bool useAdditiNum = IsConcatenated(CodeType) && !string.IsNullOrEmpty(AdditionalNumber);
			try
			{
				if (useAdditiNum)
				{
					SplitRectangleByLen(EncodedText, AdditionalNumber, rectPaint, out rect, out additionalRect);
					engine.CaptionPos = CaptionPosition;
					// A length of 2 selects the two-digit add-on style; every other length, not
					// only 5, selects the five-digit style.
					engine.CodeType = AdditionalNumber.Length == 2 ? BarStyle.EAN128_UPCA_UPCE_2E_UP : BarStyle.EAN128_UPCA_UPCE_5_UP;

					// For vertical directions, the add-on rectangle gets swapped width and height
					// and is offset by the main part's center shift, in the same way
					// GetActualPaintRectangle handles the main part.
					if (verical)
					{
						Rect re = rect;
						double a = (re.Width - re.Height) / 2;
						if (BarDirection == BarCodeDirection.TopToBottom)
						{
							additionalRect = new Rect(additionalRect.Y + a, -a, additionalRect.Height, additionalRect.Width);
						}
						if (BarDirection == BarCodeDirection.BottomToTop)
						{
							additionalRect = new Rect(a + re.Height, re.Y - a, additionalRect.Height, additionalRect.Width);
						}
					}
					IDrawingDevice iddUp = CreateIDevice(graph, ref additionalRect);
					engine.DrawEx(iddUp, additionalRect, AdditionalNumber);
					// The engine is shared, so CodeType is restored from the control's value;
					// otherwise the add-on style would also apply to the main draw.
					engine.CaptionPos = CaptionPosition;
					engine.CodeType = (BarStyle)CodeType;
				}
				else
				{
					rect = rectPaint;
				}

				// Composite callers pass an already swapped rectangle, so only non-composite draws
				// are swapped here.
				rect = isComposite ? rect : GetActualPaintRectangle(rect);
				IDrawingDevice idd = CreateIDevice(graph, ref rect);
				engine.DrawEx(idd, rect, displayText);
			}
			catch (BarCodeException ex)
			{
				DisplayExceptionError(ex);
			}
		}

		/// <summary>
		/// The code types that carry an add-on; only these make DrawCodeToGraph and
		/// CalculateCodeSize use AdditionalNumber.
		/// </summary>
		private bool IsConcatenated(CodeType cdType)
		{
			switch (cdType)
			{
				case CodeType.EAN_8_ADDON_2E_UP:
				case CodeType.UPC_A_ADDON_2E_UP:
				case CodeType.UPC_E_ADDON_2E_UP:
				case CodeType.EAN_8_ADDON_5E_UP:
				case CodeType.UPC_A_ADDON_5E_UP:
				case CodeType.UPC_E_ADDON_5E_UP:
					return true;
				default:
					return false;
			}
		}

		/// <summary>
		/// Returns 2 or 5 when AdditionalNumber consists of exactly that many digits, and 0
		/// otherwise. For example, "12" gives 2, while "1a" and "123" give 0.
		/// </summary>
		private int GetConcatedDigitsCount()
		{
			if (string.IsNullOrEmpty(AdditionalNumber))
			{
				return 0;
			}

			var chars = AdditionalNumber.Where((t) => char.IsDigit(t));
			if (AdditionalNumber.Count() == 2 && chars.Count() == 2)
			{
				return 2;
			}
			if (AdditionalNumber.Count() == 5 && chars.Count() == 5)
			{
				return 5;
			}
			return 0;
		}

		/// <summary>
		/// Divides rectPaint between the main text and the add-on along the bar direction, in
		/// proportion to their lengths, with a 1-pixel gap. For example, width 121 with 12 and 2
		/// characters leaves 120; the main part gets 120 * 12/14 ≈ 102.9 and the add-on ≈ 17.1.
		/// </summary>
		private void SplitRectangleByLen(string org, string join, Rect rectPaint, out Rect rect, out Rect additionalRect)
		{
			rect = rectPaint;
			additionalRect = rectPaint;

			int gap = 1;
			var actualPaint = (verical ? rectPaint.Height : rectPaint.Width) - gap;
			// A rectangle no larger than the gap yields two empty rectangles.
			if (actualPaint < 0)
			{
				rect = new Rect(0, 0, 0, 0);
				additionalRect = new Rect(0, 0, 0, 0);
				return;
			}

			var s = (float)org.Length / (org.Length + join.Length);
			var actRect = actualPaint * s;
			var actUpRect = actualPaint - actRect;

			if (verical)
			{
				rect.Height = actRect;

				additionalRect.Height = actUpRect;

				// TopToBottom places the add-on after the main part. BottomToTop places the main
				// part after the add-on and aligns the add-on's right edge with the main part.
				if (BarDirection == BarCodeDirection.TopToBottom)
				{
					additionalRect.Y = rect.Bottom + gap;
				}
				else
				{
					rect.Y = additionalRect.Bottom + gap;
					additionalRect.X += rect.Width - additionalRect.Width;
				}
			}
			else
			{
				rect.Width = actRect;

				additionalRect.Width = actUpRect;
				// LeftToRight places the add-on to the right of the main part. Other horizontal
				// directions put the add-on at rectPaint's left edge and move the main part after
				// it.
				if (BarDirection == BarCodeDirection.LeftToRight)
				{
					additionalRect.X = rect.Right + gap;
					additionalRect.Y += rect.Height - additionalRect.Height;
				}
				else
				{
					rect.X = additionalRect.Right + gap;
					additionalRect.X = rectPaint.X;
				}
			}
		}

		/// <summary>
		/// An exception without a message is ignored. After EncodingError handlers run,
		/// ThrowException makes it rethrow a.Exception; otherwise the args' Text is stored and
		/// painted on the next OnPaint.
		/// </summary>
		private void DisplayExceptionError(BarCodeException barCodeException)
		{
			if (barCodeException == null || string.IsNullOrEmpty(barCodeException.Message))
			{
				return;
			}
			var a = new EncodingErrorEventArgs(barCodeException);
			OnEncodingError(a);

			if (a.ThrowException)
			{
				throw a.Exception;
			}
			_errMsg = a.Text;
			Invalidate();
		}
		#endregion

		#region Engine
		/// <summary>
		/// Creates the main engine on first use and copies every layout setting from the fields
		/// into it on each call, then reapplies the current type's options. Callers may change
		/// CodeType or CaptionPos afterwards; the next call resets them.
		/// </summary>
		private BarEngine GetCurrentEngine()
		{
			_be = _be == null ? new BarEngine() : _be;

			// IsAutoModuleSize is overwritten further down depending on composite mode;
			// FixedModuleSize 200 stays in place for that case.
			_be.IsAutoModuleSize = false;
			_be.FixedModuleSize = 200;
			_be.QuietZone = GetQuietZone();
			_be.FixLength = _fixNumberCount;
			_be.CodeType = (BarStyle)_codeType;
			_be.CaptionPos = _captionPos;
			switch (_captionAlign)
			{
				case HorizontalAlignment.Left:
					_be.TextAlign = TextAlignment.Left;
					break;
				case HorizontalAlignment.Right:
					_be.TextAlign = TextAlignment.Right;
					break;
				case HorizontalAlignment.Center:
					_be.TextAlign = TextAlignment.Center;
					break;
			}
			_be.FixLength = _fixNumberCount;
			_be.CheckSumEnabled = _checkSumEnabled;
			_be.CaptionGrouping = _captionGrouping;
			_be.BarHeight = _barHeight;
			bool gs1Specific = CompositeEnabled();
			// The main engine is told CCA whenever composite mode is on; the CCA or CCB choice in
			// the options is only applied to the second engine.
			_be.GS1CompositeType = gs1Specific ? GS1CompositeType.CCA : GS1CompositeType.None;
			// With auto module size off in composite mode, OnPaint sets FixedModuleSize on both
			// engines from the composite layout.
			_be.IsAutoModuleSize = gs1Specific ? false : true;
			_be.BarWidth = ModuleSize;
			_be.NWRatio = WideToNarrowRatio;
			OnCodeTypeChanged();

			return _be;
		}

		/// <summary>
		/// Exposes the main engine inside the assembly; it is null until GetCurrentEngine has run.
		/// </summary>
		internal BarEngine MainBarEngine
		{
			get
			{
				return _be;
			}
		}

		/// <summary>
		/// Reuses one engine for the composite component. It takes the CCA or CCB style from the
		/// options (other types keep the previous style), the column count for the current code
		/// type, and fixed module size mode.
		/// </summary>
		private BarEngine CreateGs1Engine()
		{
			_csbe = _csbe == null ? new BarEngine() : _csbe;

			switch (GS1CompositeOptions.Type)
			{
				case GS1CompositeType.CCA:
					_csbe.CodeType = BarStyle.cbsCCA;
					break;
				case GS1CompositeType.CCB:
					_csbe.CodeType = BarStyle.cbsCCB;
					break;
			}
			_csbe.GS1CompositeColumn = GS1CompositeOptions.GetCompositeColumn(CodeType);
			_csbe.IsAutoModuleSize = false;
			_csbe.FixedModuleSize = 200;
			return _csbe;
		}

		#endregion

		#region public Function

		/// <summary>
		/// Shared tail of the setters. It does not reset _cptstrsized, so Prepare's measuring pass
		/// is not repeated.
		/// </summary>
		private void  UpdateChanges()
		{
			_errMsg = string.Empty;
			_actualSz = null;
			Invalidate();
		}

		/// <summary>
		/// Shows the About box of the control.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		public void ShowAboutBox()
		{
			C1.Util.Licensing.ProviderInfo.ShowAboutBox(this);
		}
		#endregion

		#region constructor
		/// <summary>
		/// create instance
		/// </summary>
		public C1BarCode()
		{
			// The license check runs before any state is initialized.
			C1.Util.Licensing.ProviderInfo.Validate(typeof(C1BarCode), this);

			InitializeComponent();

			_barDirection = BarCodeDirection.LeftToRight;
			_codeType = C1.BarCode.CodeType.Code39x;
			_barHeight = _defaultBarHeight;
			// Text is assigned through the property, which calls UpdateChanges; the fields set
			// directly below skip that path.
			Text = _defaultBarcodeText;
			BackColor = System.Drawing.Color.White;
			ForeColor = System.Drawing.Color.Black;
			Font = new System.Drawing.Font(System.Drawing.FontFamily.GenericSansSerif, 12f);
			_captionPos = BarCodeCaptionPosition.None;
			_captionAlign = HorizontalAlignment.Center;
			Width = _defaultSize;
			Height = _defaultSize;
			_moduleSize = _defaultModuleSize;
			_wideToNarrowRatio = _defaultWide2NarrowRatio;
			_autoSize = true;
			_checkSumEnabled = true;
			_captionGrouping = true;
			// A size change re-syncs the engine's quiet zone and drops the cached layout.
			SizeChanged += new EventHandler(C1BarCode_SizeChanged);
		}

		#endregion

		#region helpe method for paint

		/// <summary>
		/// True for TopToBottom and BottomToTop; it drives the width and height swaps and the
		/// quiet-zone side mapping in the layout code.
		/// </summary>
		bool verical
		{
			get { return (BarDirection == BarCodeDirection.BottomToTop || BarDirection == BarCodeDirection.TopToBottom); }
		}
		/// <summary>
		/// Control width clamped to MinimumSize and MaximumSize where those are positive. For
		/// example, width 300 with MaximumSize.Width 200 gives 200.
		/// </summary>
		private double GetRealWidth()
		{
			var tempBarcodeWidth = _defaultAutoSize;

			if (!double.IsNaN(Width))
			{
				tempBarcodeWidth = Width;
			}

			if (MinimumSize.Width > 0)
			{
				tempBarcodeWidth = Math.Max(tempBarcodeWidth, MinimumSize.Width);
			}

			if (MaximumSize.Width > 0)
			{
				tempBarcodeWidth = Math.Min(tempBarcodeWidth, MaximumSize.Width);
			}
			return tempBarcodeWidth;
		}

		/// <summary>
		/// Same clamping as GetRealWidth, applied to the height.
		/// </summary>
		private double GetRealHeight()
		{
			var tempBarcodeHeight = _defaultAutoSize;

			if (!double.IsNaN(Height))
			{
				tempBarcodeHeight = Height;
			}

			if (MinimumSize.Height > 0)
			{
				tempBarcodeHeight = Math.Max(tempBarcodeHeight, MinimumSize.Height);
			}

			if (MaximumSize.Height > 0)
			{
				tempBarcodeHeight = Math.Min(tempBarcodeHeight, MaximumSize.Height);
			}
			return tempBarcodeHeight;
		}

		/// <summary>
		/// Computes the rectangle the barcode is drawn in. It clamps the control size, limits the
		/// height to BarHeight, and applies the quiet zone according to direction. Then it either
		/// measures the code (AutoSize) or subtracts the padding (fixed size).
		/// </summary>
		private Rect Prepressing()
		{
			// The cache is consulted only under AutoSize; a fixed-size layout is recomputed on
			// every call.
			if (AutoSize && _actualSz.HasValue)
			{
				return _actualSz.Value;
			}

			var orgWidth = GetRealWidth();
			var orgHeight = GetRealHeight();

			var fixWidth = orgWidth;
			var fixHeight = orgHeight;
			// For example, a height of 150 with BarHeight 40 gives 40; BarHeight 0 keeps 150.
			if (BarHeight != 0)
			{
				orgHeight = Math.Min(BarHeight, orgHeight);
			}
			QuietZone quietZone = GetQuietZone();
			var x = quietZone.Left;
			var y = quietZone.Top;
			// Vertical layout works in the unrotated frame: Top and Bottom reduce the width, Left
			// and Right reduce the height, and the origin is taken from the sides that end up
			// top-left for each direction.
			if (verical)
			{
				if (BarDirection == BarCodeDirection.TopToBottom)
				{
					y = quietZone.Left;
					x = quietZone.Bottom;
				}
				else
				{
					x = quietZone.Top;
					y = quietZone.Right;
				}

				orgWidth -= quietZone.Top + quietZone.Bottom;
				orgHeight -= quietZone.Left + quietZone.Right;
			}
			else
			{
				if (BarDirection == BarCodeDirection.LeftToRight)
				{
					x = quietZone.Left;
					y = quietZone.Top;
				}
				else
				{
					x = quietZone.Right;
					y = quietZone.Bottom;
				}
				// Horizontal sizes are floored at zero. For example, width 150 with Left and Right
				// of 10 gives 130.
				orgWidth = Math.Max(0, orgWidth - quietZone.Left - quietZone.Right);
				orgHeight = Math.Max(0, orgHeight - quietZone.Top - quietZone.Bottom);
			}
			if (AutoSize)
			{
				// An empty Text skips measuring, and the result is not cached.
				if (string.IsNullOrEmpty(Text))
				{
					return new Rect(x, y, orgWidth, orgHeight);
				}
				else
				{
					// CaculateActualSize resizes the control to fit the measured code. Its result
					// stays cached until UpdateChanges or OnQuietZoneChanged clears it.
					_actualSz = CaculateActualSize(new Rect(x, y, orgWidth, orgHeight));
					return _actualSz.Value;
				}
			}
			// For a fixed size, the padding is removed. For example, width 150, no quiet zone and
			// Padding 5 on each side give X 5 and width 140.
			_actualSz = new Rect(x + Padding.Left, y + Padding.Top, Math.Max(0, orgWidth - Padding.Left - Padding.Right), Math.Max(0, orgHeight - Padding.Top - Padding.Bottom));
			// Restores the clamped size; an actual change raises SizeChanged, whose handler drops
			// the cache and invalidates.
			Width = (int)fixWidth;
			Height = (int)fixHeight;
			_actualWidth = (float)fixWidth;
			_actualHeight = (float)fixHeight;

			return _actualSz.Value;
		}


		private void Prepare(Graphics graph)
		{
			// Measures once until OnQuietZoneChanged clears the flag; the measurement also creates
			// and configures the main engine.
			if (!_cptstrsized)
			{
				IDrawingDevice g3 = new GdiDrawingDevice(graph, Font, CaptionAlignment);
				Size size = CalculateCodeSize(g3);
				_cptstrsized = true;
			}
		}

		/// <summary>
		/// get size demand by code engine
		/// </summary>
		private C1.Win.Interop.Size CalculateCodeSize(IDrawingDevice g)
		{
			// The 150x150 size is the bound offered to the engine for measuring, not the returned
			// answer.
			C1.Win.Interop.Size Result = new C1.Win.Interop.Size(150, 150);
			// Without a composite, the width adds the main code, the add-on and a 1-pixel gap, and
			// the height sums both. For example, 95x40 and 20x40 give 116x80.
			if (!CompositeEnabled())
			{
				C1.Win.Interop.Size additionSize = new C1.Win.Interop.Size();

				BarEngine barCodeEngine = GetCurrentEngine();

				if (IsConcatenated(CodeType) && !string.IsNullOrEmpty(AdditionalNumber))
				{
					// The engine switches to the add-on style only for measuring AdditionalNumber,
					// then gets the control's CodeType back, as in DrawCodeToGraph.
					barCodeEngine.CaptionPos = CaptionPosition;
					barCodeEngine.CodeType = AdditionalNumber.Length == 2 ? BarStyle.EAN128_UPCA_UPCE_2E_UP : BarStyle.EAN128_UPCA_UPCE_5_UP;
					additionSize = barCodeEngine.CalculateSize(g, AdditionalNumber, Result);

					barCodeEngine.CaptionPos = CaptionPosition;
					barCodeEngine.CodeType = (BarStyle)CodeType;
				}

				// CodeType None measures as zero size.
				var realSize = (CodeType != CodeType.None) ? barCodeEngine.CalculateSize(g, EncodedText, Result) : new C1.Win.Interop.Size(0, 0);

				int gap = 1;
				return new C1.Win.Interop.Size(realSize.Width + additionSize.Width + gap, realSize.Height + additionSize.Height);
			}

			// The composite engine is built first, then the main engine, and both are measured
			// together with no caption, in the same array order OnPaint uses.
			BarEngine csEngine = CreateGs1Engine();
			BarEngine engine = GetCurrentEngine();

			var engines = new[] { csEngine, engine };
			var display = new[] { GS1CompositeOptions.Value, EncodedText };

			Rect[] rightEngineRects;
			double height;
			return C1.BarCode.BarEngine.CalculateCompositeBarcodeSize(g, new Rect(0, 0, Result.Width, Result.Height), BarCodeCaptionPosition.None, 0, BarDirection, engines, display, true, out rightEngineRects, out height);
		}

		/// <summary>
		/// Caculate the actual bar code size, 
		/// </summary>
		private Rect CaculateActualSize(Rect rect)
		{
			// Measures the code on a temporary Graphics, adds caption height and quiet zone,
			// resizes the control to the total, and returns rect's origin with the bare code size.
			Size hr = new Size();
			double dxnew = 0, dynew = 0, dx = 0, dy = 0;

			using (Graphics g0 = CreateGraphics())
			{
				IDrawingDevice g1 = new GdiDrawingDevice(g0, Font, CaptionAlignment);
				try
				{
					hr = CalculateCodeSize(g1);
				}
				catch (BarCodeException barCodeException)
				{
					DisplayExceptionError(barCodeException);
					return rect;
				}
				// An infinite measured width or height falls back to the available rectangle's
				// value.
				if (!double.IsPositiveInfinity(hr.Width) && !double.IsNegativeInfinity(hr.Width))
				{
					dx = hr.Width;
					dxnew = hr.Width;
				}
				else
				{
					dx = rect.Width;
					dxnew = rect.Width;
				}

				if (!double.IsPositiveInfinity(hr.Height) && !double.IsNegativeInfinity(hr.Height))
				{
					Size si = new Size(0, 0);
					// Caption height is added only when a caption is shown, measured on
					// EncodedText.
					if (CaptionPosition != BarCodeCaptionPosition.None)
					{
						si = g1.MeasureString(EncodedText);
					}
					dynew = hr.Height + si.Height;
					dy = hr.Height + si.Height;
				}
				else
				{
					dynew = rect.Height;
					dy = rect.Height;
				}

				var q = GetQuietZone();
				// For example, LeftToRight with a 100x50 code and a zone of 10 on every side
				// resizes the control to 120x70 and returns a 100x50 rectangle. Vertical
				// directions add Top and Bottom to the width instead.
				if (verical)
				{
					dx = dxnew + q.Top + q.Bottom;
					dy = dynew + q.Left + q.Right;
				}
				else
				{
					dx = dxnew + q.Left + q.Right;
					dy = dynew + q.Top + q.Bottom;
				}
				Width = (int)(dx);
				Height = (int)(dy);
				_actualWidth = (float)dx;
				_actualHeight = (float)dy;
			}
			return new Rect(rect.X, rect.Y, dxnew, dynew);
		}

		/// <summary>
		/// Pushes the options object of the current code type into the main engine and clears the
		/// error text; types without options change nothing else. Reading an options property here
		/// creates its defaults on first use.
		/// </summary>
		private void OnCodeTypeChanged()
		{
			_errMsg = string.Empty;
			switch (CodeType)
			{
				case CodeType.QRCode:
					QRCodeOptions.ApplyToEngine(_be);
					break;
				case CodeType.MicroQRCode:
					MicroQRCodeOptions.ApplyToEngine(_be);
					break;
				case CodeType.Pdf417:
					PDF417Options.ApplyToEngine(_be);
					break;
				case CodeType.Code49:
					Code49Options.ApplyToEngine(_be);
					break;
				case CodeType.RSSExpandedStacked:
					RssExpandedStackedOptions.ApplyToEngine(_be);
					break;
				case CodeType.MicroPDF417:
					MicroPDF417Options.ApplyToEngine(_be);
					break;
				case CodeType.Code25intlv:
					Code25intlvOptions.ApplyToEngine(_be);
					break;
				case CodeType.RSS14Stacked:
				case CodeType.RSSLimited:
					// Both composite-capable types share the GS1 composite options.
					GS1CompositeOptions.ApplyToEngine(_be);
					break;
				case CodeType.DataMatrix:
					DataMatrixOptions.ApplyToEngine(_be);
					break;
				case CodeType.EAN128FNC1:
					Ean128Fnc1Options.ApplyToEngine(_be);
					break;
			}
		}

		/// <summary>
		/// Syncs the engine's quiet zone with GetQuietZone. Only a different instance resets the
		/// cached rectangle and the Prepare flag, so edits inside the same zone object do not reset
		/// them here.
		/// </summary>
		private void OnQuietZoneChanged()
		{
			if (_be == null)
			{
				return;
			}
			QuietZone quietZone = GetQuietZone();
			if (!ReferenceEquals(_be.QuietZone, quietZone))
			{
				_be.QuietZone = quietZone;
				_actualSz = null;
				_cptstrsized = false;
			}
		}
		#endregion

		#region Events
		/// <summary>
		/// Any resize re-syncs the quiet zone, then drops the cached layout and repaints.
		/// </summary>
		private void C1BarCode_SizeChanged(object sender, EventArgs e)
		{
			OnQuietZoneChanged();
			UpdateChanges();
		}

		/// <summary>
		/// Raises the <see cref="Control.AutoSizeChanged"/> event.
		/// </summary>
		protected override void OnAutoSizeChanged(EventArgs e)
		{
			// The base event is raised before the engine's quiet zone is re-synced and the layout
			// dropped.
			base.OnAutoSizeChanged(e);

			OnQuietZoneChanged();
			UpdateChanges();
		}
		#endregion

		#region  IO notify Implement
		/// <summary>
		/// Called by the attached options and quiet zone when their values change: it reapplies the
		/// options, re-syncs the quiet zone, and repaints.
		/// </summary>
		void INotify.ChangeValue(object sender)
		{
			OnCodeTypeChanged();
			OnQuietZoneChanged();
			UpdateChanges();
		}

		#endregion

		#region Dispose

		/// <summary>
		/// Free the resources used by this instance.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// Only the designer container is disposed here, and only on an explicit dispose.
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#endregion

		#region Windows Form Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
		}
		#endregion
	}
}
