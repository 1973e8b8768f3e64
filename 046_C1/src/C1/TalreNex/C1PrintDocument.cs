/*
 * Models a printable document that owns a body of render objects, an inline style, page layouts,
 * outlines, a dictionary and tags. The constructor creates these once, and they are later filled,
 * cleared or serialized in place. Saving picks a writer for the requested format and registers the
 * shared type table on it. When LongOperation has subscribers, progress flows through
 * ReportProgress while the busy state reads Saving. Text measurement uses a per-instance graphics
 * holder created lazily from a process-wide default device, kept in static fields under a lock on
 * the class type, falling back from a named printer to the best default printer and then to the
 * screen. The device, printer and dpi setters build the new holder before disposing the old one
 * and change nothing unless the document is Ready.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design.Serialization;
using System.Xml.Serialization;
using System.Reflection;
using System.Drawing;
using System.Drawing.Printing;
using System.Resources;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using C1.Win;
using C1.Util.Win;
using C1.Zip;
using C1.TalreNex;
using C1.TalreNex.NativeSerialization;
using C1.TalreNex.Serialization;

namespace C1.TalreNex
{
	/// <summary>
	/// The style-owner and collection-owner members near the end make the document the root of both
	/// chains: style lookups through it return null and collection notifications are ignored.
	/// </summary>
	internal class C1PrintDocument:
		IDisposable,
		IStyleOwner,
		ICollectionOwner,
		IDocumentLocation,
		IFormatVersioned,
		IC1NativeSerializable
	{
		#region Internal constants

		/// <summary>
		/// The constant meaning that the version information wasn't assigned to the library properly.
		/// </summary>
		internal const string UnknownVersionMarker = "???";

		#endregion

		#region Constants

		/// <summary>
		/// This version number will be written to report files and compared while reading
		/// Compatibility issues will be indicated by changing the version number
		/// every time something in the format or serialization code changes
		/// </summary>
		internal const string VersionString = "2.7";

		#endregion

		#region Fields

		/// <summary>
		/// The version of the executing assembly.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public static string AssemblyVersion = Assembly.GetExecutingAssembly().GetName().Version.ToString();

		/// <summary>
		/// Bit values combined in _flags. SetToDefaults starts _flags at ReflowableFlag alone (4),
		/// so every other flag property reads false until set. Example: turning on
		/// ThrowExceptionOnError and DoEvents from the default gives 4 | 1 | 64 = 69, which
		/// NS_Serialize writes whole as field 22.
		/// </summary>
		internal const int ThrowExceptionFlag = 1;
		internal const int AllowNonReflowableFlag = 2;
		internal const int ReflowableFlag = 4;
		internal const int DisableUserReflowFlag = 16;
		internal const int ClipPageFlag = 32;
		internal const int DoEventsFlag = 64;
		internal const int GdiPlusTextFlag = 128;
		internal const int AddWarningsFlag = 256;
		internal const int ShowTagsDialogFlag = 512;

		// aggregated boolean properties
		internal const bool DefaultFalse = false;

		// <-   'Origin' Property ATrribs ->
		internal const DocumentOriginEnum DefaultOrigin = DocumentOriginEnum.C1PrintDocument;

		// <-   'TagOpenParen', 'TagCloseParen', 'TagEscapeString' Properties ATrribs ->
		internal const string DefaultTagOpenParen = "[";
		internal const string DefaultTagCloseParen = "]";
		internal const string DefaultTagEscapeString = "\\";

		/// <summary>
		/// The EMF type defines how GDI+ handles EMF files:
		/// EmfOnly or EmfPlusOnly — GDI+ creates file using enhanced metafile format.
		/// EmfPlusDual — GDI+ creates file using both enhanced metafile and enhanced metafile plus formats.
		/// All GDI+ graphics calls are stored in both Win32 GDI records and GDI+ records. GDI+-aware applications use the GDI+ records.
		/// EmfPlusOnly is the preferred type.
		/// </summary>
		internal const EmfType DefaultEmfType = EmfType.EmfPlusOnly;

		// <-   'StackingRules' Property ATrribs ->
		internal const StackingRulesEnum DefaultStacking = StackingRulesEnum.BlockTopToBottom;

		// <-   'DefaultUnit' Property ATrribs ->
		internal const UnitTypeEnum DefaultUnitInch = UnitTypeEnum.Inch;

		// <-   'ResolvedUnit' Property ATrribs ->
		internal const UnitTypeEnum DefaultResolvedUnit = UnitTypeEnum.Document;

		/// <summary>
		/// -1 means no page limit; it is the value SetToDefaults assigns to MaxPages and the value
		/// NS_Serialize compares field 23 against.
		/// </summary>
		internal const int NoMaxPages = -1;

		internal const double DpiTolerance = 0.009;

		[EditorBrowsable(EditorBrowsableState.Never)]
		internal const int LegacySerializeFlag = 1;

		// style property id of the font
		private const int FontPropId = 27;

		// GetDeviceCaps index RASTERCAPS
		private const int RasterCapsIndex = 38;

		/// <summary>
		/// Passed to a writer as AllowedTypes only when CreateWriterWithHandler attaches a progress
		/// handler.
		/// </summary>
		private static Type[] allowedProgressTypes = new Type[] { typeof(RenderObject) };

		/// <summary>
		/// Each entry pairs a type with an alias and a numeric id. CreateFormatWriter passes every
		/// entry, in this order, to RegisterType on each writer it builds, after any aliases the
		/// caller supplied.
		/// </summary>
		internal static DocumentWriterBase.TypeRegistration[] TypeRegistry = new DocumentWriterBase.TypeRegistration[]
		{
			new DocumentWriterBase.TypeRegistration(typeof(C1PrintDocument), "C1PrintDocument", 1),
			new DocumentWriterBase.TypeRegistration(typeof(LineDef), "LD", 2),
			new DocumentWriterBase.TypeRegistration(typeof(Style.BoolPropSerializer), "BoolPropSerializer", 3),
			new DocumentWriterBase.TypeRegistration(typeof(Style.IntPropSerializer), "IntPropSerializer", 4),
			new DocumentWriterBase.TypeRegistration(typeof(Style.FloatPropSerializer), "FloatPropSerializer", 5),
			new DocumentWriterBase.TypeRegistration(typeof(Style.LengthBasePropSerializer), "LengthBasePropSerializer", 6),
			new DocumentWriterBase.TypeRegistration(typeof(Style.LineDefPropSerializer), "LineDefPropSerializer", 7),
			new DocumentWriterBase.TypeRegistration(typeof(Style.ImageAlignHorzEnumPropSerializer), "ImageAlignHorzEnumPropSerializer", 8),
			new DocumentWriterBase.TypeRegistration(typeof(Style.ImageAlignVertEnumPropSerializer), "ImageAlignVertEnumPropSerializer", 9),
			new DocumentWriterBase.TypeRegistration(typeof(Style.StringPropSerializer), "StringPropSerializer", 10),
			new DocumentWriterBase.TypeRegistration(typeof(Style.DictionaryImageLinkPropSerializer), "DictionaryImageLinkPropSerializer", 11),
			new DocumentWriterBase.TypeRegistration(typeof(Style.FontPropSerializer), "FontPropSerializer", 12),
			new DocumentWriterBase.TypeRegistration(typeof(Style.AlignHorzEnumPropSerializer), "AlignHorzEnumPropSerializer", 13),
			new DocumentWriterBase.TypeRegistration(typeof(Style.AlignVertEnumPropSerializer), "AlignVertEnumPropSerializer", 14),
			new DocumentWriterBase.TypeRegistration(typeof(Style.TextPositionEnumPropSerializer), "TextPositionEnumPropSerializer", 15),
			new DocumentWriterBase.TypeRegistration(typeof(Style.C1HyperlinkTextAttrsPropSerializer), "C1HyperlinkTextAttrsPropSerializer", 16),
			new DocumentWriterBase.TypeRegistration(typeof(Style.FlowAlignEnumPropSerializer), "FlowAlignEnumPropSerializer", 17),
			new DocumentWriterBase.TypeRegistration(typeof(Style.WordWrapModePropSerializer), "WordWrapModePropSerializer", 18),
			new DocumentWriterBase.TypeRegistration(typeof(Style.BrushPropSerializer), "BrushPropSerializer", 19),
			new DocumentWriterBase.TypeRegistration(typeof(Style.ColorPropSerializer), "ColorPropSerializer", 20),
			new DocumentWriterBase.TypeRegistration(typeof(SystemInfo), "SystemInfo", 21),
			new DocumentWriterBase.TypeRegistration(typeof(StringDictionarySerializer), "StringDictionarySerilizer", 22),
			new DocumentWriterBase.TypeRegistration(typeof(StringDictionaryItemSerializer), "StringDictionarySerilizerItem", 23),
			new DocumentWriterBase.TypeRegistration(typeof(PageLayout), "PageLayout", 24),
			new DocumentWriterBase.TypeRegistration(typeof(C1PageSettings), "PageSettings", 25),
			new DocumentWriterBase.TypeRegistration(typeof(PageColumnDef), "ColDef", 26),
			new DocumentWriterBase.TypeRegistration(typeof(Style), "Style", 27),
			new DocumentWriterBase.TypeRegistration(typeof(Tag), "Tag", 28),
			new DocumentWriterBase.TypeRegistration(typeof(UnitPoint), "UnitPoint", 29),
			new DocumentWriterBase.TypeRegistration(typeof(TabPosition), "TabPosition", 30),
			new DocumentWriterBase.TypeRegistration(typeof(RenderEmpty), "RenderEmpty", 31),
			new DocumentWriterBase.TypeRegistration(typeof(RenderImage), "RenderImage", 32),
			new DocumentWriterBase.TypeRegistration(typeof(RenderArea), "RenderArea", 33),
			new DocumentWriterBase.TypeRegistration(typeof(RenderText), "RenderText", 34),
			new DocumentWriterBase.TypeRegistration(typeof(RenderParagraph), "RenderParagraph", 35),
			new DocumentWriterBase.TypeRegistration(typeof(RenderTable), "RenderTable", 36),
			new DocumentWriterBase.TypeRegistration(typeof(RenderRichText), "RenderRichText", 37),
			new DocumentWriterBase.TypeRegistration(typeof(RenderLine), "RenderLine", 38),
			new DocumentWriterBase.TypeRegistration(typeof(RenderPolygon), "RenderPolygon", 39),
			new DocumentWriterBase.TypeRegistration(typeof(RenderRectangle), "RenderRectangle", 40),
			new DocumentWriterBase.TypeRegistration(typeof(RenderEllipse), "RenderEllipse", 41),
			new DocumentWriterBase.TypeRegistration(typeof(RenderArc), "RenderArc", 42),
			new DocumentWriterBase.TypeRegistration(typeof(RenderPie), "RenderPie", 43),
			new DocumentWriterBase.TypeRegistration(typeof(RenderRoundRectangle), "RenderRoundRectangle", 44),
			new DocumentWriterBase.TypeRegistration(typeof(RenderGraphics), "RenderGraphics", 45),
			new DocumentWriterBase.TypeRegistration(typeof(RenderToc), "RenderToc", 46),
			new DocumentWriterBase.TypeRegistration(typeof(RenderTocItem), "RenderTocItem", 47),
			new DocumentWriterBase.TypeRegistration(typeof(ParagraphText), "ParagraphText", 48),
			new DocumentWriterBase.TypeRegistration(typeof(ParagraphImage), "ParagraphImage", 49),
			new DocumentWriterBase.TypeRegistration(typeof(TableCol), "TableCol", 67),
			new DocumentWriterBase.TypeRegistration(typeof(TableRow), "TableRow", 68),
			new DocumentWriterBase.TypeRegistration(typeof(TableVectorGroup), "TableVectorGroup", 69),
			new DocumentWriterBase.TypeRegistration(typeof(TableCell), "TableCell", 70),
			new DocumentWriterBase.TypeRegistration(typeof(UserCellGroup), "UserCellGroup", 71),
			new DocumentWriterBase.TypeRegistration(typeof(LayoutChangeNewPage), "LayoutChangeNewPage", 107),
			new DocumentWriterBase.TypeRegistration(typeof(LayoutChangeNewColumn), "LayoutChangeNewColumn", 108),
			new DocumentWriterBase.TypeRegistration(typeof(LayoutChangeNewLine), "LayoutChangeNewLine", 109),
			new DocumentWriterBase.TypeRegistration(typeof(LayoutChangeNoBreak), "LayoutChangeNoBreak", 110),
			new DocumentWriterBase.TypeRegistration(typeof(OutlineNode), "OutlineNode", 111),
			new DocumentWriterBase.TypeRegistration(typeof(DictionaryIcon), "DictionaryIcon", 112),
			new DocumentWriterBase.TypeRegistration(typeof(DictionaryImage), "DictionaryImage", 113),
			new DocumentWriterBase.TypeRegistration(typeof(C1Anchor), "C1Anchor", 114),
			new DocumentWriterBase.TypeRegistration(typeof(C1AnchorText), "C1AnchorText", 115),
			new DocumentWriterBase.TypeRegistration(typeof(C1Hyperlink), "C1Hyperlink", 116),
			new DocumentWriterBase.TypeRegistration(typeof(C1HyperlinkTextAttrs), "C1HyperlinkTextAttrs", 117),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetUser), "C1LinkTargetUser", 118),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetAnchor), "C1LinkTargetAnchor", 119),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetExternalAnchor), "C1LinkTargetExternalAnchor", 120),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetFile), "C1LinkTargetFile", 121),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetPage), "C1LinkTargetPage", 122),
			new DocumentWriterBase.TypeRegistration(typeof(C1LinkTargetDocumentLocation), "C1LinkTargetDocumentLocation", 123),
			new DocumentWriterBase.TypeRegistration(typeof(TagListInputParams), "TagListInputParams", 127),
			new DocumentWriterBase.TypeRegistration(typeof(TagBoolInputParams), "TagBoolInputParams", 128),
			new DocumentWriterBase.TypeRegistration(typeof(TagDateTimeInputParams), "TagDateTimeInputParams", 129),
			new DocumentWriterBase.TypeRegistration(typeof(TagNumericInputParams), "TagNumericInputParams", 130),
			new DocumentWriterBase.TypeRegistration(typeof(TagStringInputParams), "TagStringInputParams", 131),
			new DocumentWriterBase.TypeRegistration(typeof(TagListInputParamsItem), "TagListInputParamsItem", 132),
			new DocumentWriterBase.TypeRegistration(typeof(DocumentInfo), "DocumentInfo", 147),
			new DocumentWriterBase.TypeRegistration(typeof(DictionaryImageLink), "DictionaryImageLink", 148),
			new DocumentWriterBase.TypeRegistration(typeof(DictionaryIconLink), "DictionaryIconLink", 149)
		};

		/// <summary>
		/// Pairs the format VersionString with the running assembly's version; FormatVersion and
		/// IFormatVersioned both return this one instance.
		/// </summary>
		private static VersionPair formatVersion = new VersionPair(C1PrintDocument.VersionString, AssemblyVersion);

		#endregion

		#region Fields declaration

		[XmlAttribute("Origin")]
		[DefaultValue(DefaultOrigin)]
		private DocumentOriginEnum _origin;
		[XmlAttribute("PageNumberingChange")]
		private PageNumberingChange _pageNumberingChange;

		#region measure device properties members

		// static members of measure device properties
		private static string aDefaultCreationPrinterName = null;
		/// <summary>
		/// Static default-device state shared by every instance; the static members below read and
		/// write it under lock(typeof(C1PrintDocument)). aDefaultHolder is built lazily by
		/// EnsureSharedGraphics and rebuilt when DefaultPrinterName or DefaultMeasurementDevice
		/// changes.
		/// </summary>
		private static MeasurementDeviceEnum aDefaultCreationDevice = MeasurementDeviceEnum.Printer;
		private static GraphicsHolder aDefaultHolder = null;
		private static bool aSharedFlagOne = true;
		private static bool aSharedFlagTwo = false;

		// measure device properties
		private float aCreationDpi = 0;
		/// <summary>
		/// Per-instance requested settings. aCreationDpi is filled by deserialization,
		/// SerializeCreationDpi and SetToDefaults and is read only by RecreateGraphicsHolder.
		/// aCreationDeviceChanged is set by the MeasurementDevice and PrinterName setters and
		/// answers both ShouldSerializeCreationDevice and ShouldSerializeCreationPrinterName.
		/// </summary>
		private MeasurementDeviceEnum aCreationDevice = MeasurementDeviceEnum.Printer;
		private string aCreationPrinterName = "";
		private bool aCreationDeviceChanged;

		// members of measure device
		private GraphicsHolder aCreationHolder = null;
		/// <summary>
		/// The holder actually used for measuring, and what it resolved to. These can differ from
		/// the requested values; for example, a Printer request with no usable printer resolves to
		/// the screen and leaves aCreationPrinterNameActual null.
		/// </summary>
		private MeasurementDeviceEnum aCreationDeviceActual = MeasurementDeviceEnum.Printer;
		private string aCreationPrinterNameActual = null;
		/// <summary>
		/// Filled only for the duration of a file or stream save and reset to null in its finally
		/// block; deserialization field 1 also stores into it.
		/// </summary>
		[SerializationType(C1TypeSerializationEnum.None)]
		[XmlElement("SystemInfo")]
		private SystemInfo _systemInfo;
		#endregion
		#endregion
		#region private fields
		/// <summary>
		/// Sub-objects created once by DocumentFileNameAttribute with this document as owner.
		/// NS_DeserializeProp and ClearDocument fill or empty these same instances rather than
		/// replacing them; the exception is _documentInfo, which ClearDocument replaces.
		/// </summary>
		private DocumentBody _body;
		private OutlineNodeCollection _outlines;
		private UnitTypeEnum _resolvedUnit;
		private Dictionary _dictionary;
		private DocumentInfo _documentInfo;
		private DocumentPageLayouts _pageLayouts;
		private StackingRulesEnum _stacking;
		private UnitTypeEnum _defaultUnit;
		private TagCollection _tags;
		private Style _style;
		private string _tagOpenParen;
		private string _tagCloseParen;
		private string _tagEscapeString;
		private EmfType _emfType;
		/// <summary>
		/// Packed booleans, one bit per *Flag constant.
		/// </summary>
		private int _flags;
		private BusyStateEnum _busyState;
		private Type _tagsInputDialogClass;

		[XmlAttribute("CreationMode")]
		[DefaultValue(DocumentCreationMode.Unknown)]
		private DocumentCreationMode	_creationMode;

		/// <summary>
		/// Backing delegates for the explicit event accessors at the end of the class; each On*
		/// method checks for null before invoking.
		/// </summary>
		private LongOperationEventHandler _longOperation;
		private EventHandler _busyStateChanged;
		private EventHandler _resolvedUnitChanged;
		private EventHandler _defaultUnitChanged;

		/// <summary>
		/// SetToDefaults resets this to NoMaxPages.
		/// </summary>
		private int _maxPages = -1;
		#endregion
		#region C1PrintDocument ctors

		/// <summary>
		/// The constructor
		/// </summary>
		public C1PrintDocument()
		{
			// Builds the owned sub-objects and applies defaults. The measurement graphics is not
			// created here; it is created on first access through EnsureGraphicsHolder.
			DocumentFileNameAttribute();
		}

		/// <summary>
		/// The destructor
		/// </summary>
		~C1PrintDocument()
		{
			// Releases only the per-instance measurement holder; the shared static holder is left
			// alone.
			this.Dispose();
		}

		#endregion
		#region IC1NativeSerializable Members

		/// <summary>
		/// This method serializes ths object to a stream.
		/// </summary>
		/// <param name="nser">
		/// The writer to which serialization will be performed.
		/// </param>
		internal virtual void NS_Serialize(NativeWriter nser)
		{
			// A fresh system snapshot is captured for each serialization; the _systemInfo field
			// set by the save methods is not what gets written here.
			SystemInfo sInfo = new SystemInfo();
			sInfo.Capture();
			nser.WriteNestedField(1, sInfo, false, false);

			// If no holder exists yet, this creates one from the static defaults. That also
			// replaces aCreationDevice and aCreationPrinterName before they are written as fields
			// 42 and 43.
			EnsureGraphicsHolder();
			// Field 2 records the dpi of the holder in use, not the requested aCreationDpi; on
			// reading, the value lands in aCreationDpi.
			nser.WriteSingleField(2, this.aCreationHolder.DpiX);

			nser.WriteVarInt64Field(42, (int)this.aCreationDevice);
			nser.WriteStringField(43, this.aCreationPrinterName);

			// Each value goes under a fixed numeric id that NS_DeserializeProp switches on. The
			// ids are not written in ascending order, so when adding or moving a field, keep its
			// id paired with the matching case.
			nser.WriteStyleField(17, this._style);

			nser.WriteListField(9, this._dictionary, ObjectOwnedCollectionSerializer.Instance, false);
			// The IfChanged writes receive the default for comparison. The reader only assigns
			// fields whose id it meets, so anything a stream leaves out keeps the value
			// SetToDefaults assigned in the constructor.
			nser.WriteVarInt64FieldIfChanged(5, (int)this._origin, 0L);
			nser.WriteNestedFieldIfNotNull(6, this._pageNumberingChange, false, false);

			nser.WriteNestedFieldIfNotNull(7, this._body, false, false);
			nser.WriteListField(8, this._outlines, OwnedCollectionSerializer.Instance, false);

			nser.WriteNestedFieldIfNotNull(10, this._documentInfo, false, false);
			nser.WriteNestedFieldIfNotNull(11, this._pageLayouts, false, false);

			nser.WriteVarInt64FieldIfChanged(12, (int)_stacking, 0L);
			nser.WriteVarInt64FieldIfChanged(13, (int)this._defaultUnit, (int)C1PrintDocument.DefaultUnitInch);
			nser.WriteVarInt64FieldIfChanged(14, (int)this._resolvedUnit, (int)C1PrintDocument.DefaultResolvedUnit);

			nser.WriteListField(15, this._tags, ObjectOwnedCollectionSerializer.Instance, false);

			// The tag strings are written only when they differ from their default text.
			if (this.ShouldSerializeTagOpenParen())
				nser.WriteStringField(18, this._tagOpenParen);
			if (this.ShouldSerializeTagCloseParen())
				nser.WriteStringField(19, this._tagCloseParen);
			if (this.ShouldSerializeTagEscapeString())
				nser.WriteStringField(20, this._tagEscapeString);

			nser.WriteVarInt64FieldIfChanged(21, (int)this._emfType, (int)DefaultEmfType);
			// Written unconditionally, carrying every flag bit at once, so all boolean flag
			// properties travel together.
			nser.WriteInt32Field(22, this._flags);
			nser.WriteInt32FieldIfChanged(23, this._maxPages, -1);
			// The dialog type is written only when one is set; it pairs with deserialization field
			// 24.
			if (this.ShouldSerializeTagsInputDialogClassName())
				nser.WriteTypeField(24, this._tagsInputDialogClass);

			nser.WriteVarInt64Field(25, (int)_creationMode);
		}

		
		/// <summary>
		/// This method deserializes the object from a stream.
		/// </summary>
		/// <param name="ndes">
		/// The reader from which deserialization will be performed.
		/// </param>
		internal virtual void NS_Deserialize(NativeReader ndes)
		{
			// Reads properties until ReadFlag returns false. Each property is dispatched by id, so
			// fields may arrive in any order.
			while (ndes.ReadFlag())
				NS_DeserializeProp(ndes);
		}

		/// <summary>
		/// This method deserializes a single property of the object from a stream.
		/// </summary>
		/// <param name="ndes">
		/// The reader from which deserialization will be performed.
		/// </param>
		internal virtual void NS_DeserializeProp(NativeReader ndes)
		{
			// An id without a case passes through this switch without anything being read here.
			switch (ndes.Position)
			{
				case 1:
					// Cases 1 and 6 keep the object ReadObject returns. Cases 7 to 11 and 15 pass
					// the existing instance and ignore the result, filling the objects the
					// constructor created.
					this._systemInfo = (SystemInfo)ndes.ReadObject(this._systemInfo, null, typeof(SystemInfo));
					break;
				case 2:
					// Stored as the requested dpi only; the current holder is not rebuilt here.
					this.aCreationDpi = ndes.ReadSingle();
					break;
				case 42:
					// Like field 43, this sets the requested value without touching
					// aCreationDeviceChanged or the holder. If no holder exists yet, the first
					// later EnsureGraphicsHolder call replaces both with the static defaults.
					this.aCreationDevice = (MeasurementDeviceEnum)ndes.ReadVarInt64();
					break;
				case 43:
					this.aCreationPrinterName = ndes.ReadString();
					break;
				case 5:
					_origin = (DocumentOriginEnum)ndes.ReadVarInt64();
					break;
				case 6:
					_pageNumberingChange = (PageNumberingChange)ndes.ReadObject(_pageNumberingChange, null, typeof(PageNumberingChange));
					break;
				case 7:
					ndes.ReadObject(this._body, null, null);
					break;
				case 8:
					ndes.ReadObject(this._outlines, OwnedCollectionSerializer.Instance, null);
					break;
				case 9:
					ndes.ReadObject(this._dictionary, ObjectOwnedCollectionSerializer.Instance, null);
					break;
				case 10:
					ndes.ReadObject(this._documentInfo, null, null);
					break;
				case 11:
					ndes.ReadObject(this._pageLayouts, null, null);
					break;
				case 12:
					this._stacking = (StackingRulesEnum)ndes.ReadVarInt64();
					break;
				case 13:
					this._defaultUnit = (UnitTypeEnum)ndes.ReadVarInt64();
					break;
				case 14:
					this._resolvedUnit = (UnitTypeEnum)ndes.ReadVarInt64();
					break;
				case 15:
					ndes.ReadObject(this._tags, ObjectOwnedCollectionSerializer.Instance, null);
					break;
				case 17:
					ndes.ReadStyle(this._style);
					break;
				case 18:
					this._tagOpenParen = ndes.ReadString();
					break;
				case 19:
					this._tagCloseParen = ndes.ReadString();
					break;
				case 20:
					this._tagEscapeString = ndes.ReadString();
					break;
				case 21:
					this._emfType = (EmfType)ndes.ReadVarInt64();
					break;
				case 22:
					this._flags = ndes.ReadInt32();
					break;
				case 23:
					// Goes through the MaxPages property, whose setter only stores the value.
					this.MaxPages = ndes.ReadInt32();
					break;
				case 24:
					this._tagsInputDialogClass = ndes.ReadType();
					break;
				case 25:
					this._creationMode = (DocumentCreationMode)ndes.ReadVarInt64();
					break;
			}
		}


		#endregion

		#region Serialization
		
		#region internal serialization flags
		/// <summary>
		/// Maps the Reflowable XML attribute onto ReflowableFlag, which SetToDefaults turns on.
		/// </summary>
		[XmlAttribute("Reflowable")]
		[DefaultValue(true)]
		private bool SerializeReflowable
		{
			get { return this.GetFlag(ReflowableFlag); }
			set { this.SetFlag(ReflowableFlag, value); }
		}

		protected bool ShouldSerializeAutoEmbedFonts()
		{
			return false;
		}

		protected bool ShouldSerializeStyle()
		{
			return (_style != null) && _style.ShouldSerialize();
		}

		/// <summary>
		/// Compared by string value, so a delimiter whose text equals the default is not
		/// serialized.
		/// </summary>
		protected bool ShouldSerializeTagOpenParen()
		{
			return _tagOpenParen != C1PrintDocument.DefaultTagOpenParen;
		}

		protected bool ShouldSerializeTagCloseParen()
		{
			return _tagCloseParen != C1PrintDocument.DefaultTagCloseParen;
		}

		protected bool ShouldSerializeTagEscapeString()
		{
			return _tagEscapeString != C1PrintDocument.DefaultTagEscapeString;
		}

		/// <summary>
		/// Pairs with NS_Serialize field 24.
		/// </summary>
		protected bool ShouldSerializeTagsInputDialogClassName()
		{
			return _tagsInputDialogClass != null;
		}
		#endregion

		#region measure device serialization helpers

		/// <summary>
		/// Mock property used to serialize 'CreationDpi' of inner graphics holder.
		/// </summary>
		[XmlAttribute("CreationDpi")]
		private float SerializeCreationDpi
		{
			// Reading forces the holder into existence and reports its real dpi. Writing only
			// stores aCreationDpi and leaves the holder unchanged.
			get
			{
				EnsureGraphicsHolder();
				return aCreationHolder.DpiX;
			}
			set
			{
				aCreationDpi = value;
			}
		}

		/// <summary>
		/// Mock property used to serialize 'CreationDevice' property
		/// </summary>
		[XmlAttribute("C1dCreationDevice")]
		private MeasurementDeviceEnum SerializeCreationDevice
		{
			// The getter ensures the holder first, so the value written is the device as resolved
			// on first use.
			get
			{
				EnsureGraphicsHolder();
				return aCreationDevice;
			}
			set
			{
				aCreationDevice = value;
			}
		}

		/// <summary>
		/// Mock property used to serialize 'CreationPrinterName' property
		/// </summary>
		[XmlAttribute("C1dCreationPrinterName")]
		private string SerializeCreationPrinterName
		{
			get
			{
				EnsureGraphicsHolder();
				return aCreationPrinterName;
			}
			set
			{
				aCreationPrinterName = value;
			}
		}

		/// <summary>
		/// True only after MeasurementDevice or PrinterName was set explicitly; ResetCreationDevice
		/// clears it.
		/// </summary>
		internal bool ShouldSerializeCreationDevice()
		{
			return aCreationDeviceChanged;
		}

		/// <summary>
		/// Discards the current holder and rebuilds it from the static defaults, which also
		/// restores aCreationDevice and aCreationPrinterName to those defaults.
		/// </summary>
		internal void ResetCreationDevice()
		{
			aCreationDeviceChanged = false;
			if (aCreationHolder != null)
			{
				aCreationHolder.Dispose();
				aCreationHolder = null;
			}
			EnsureGraphicsHolder();
		}

		internal bool ShouldSerializeCreationPrinterName()
		{
			return aCreationDeviceChanged;
		}

		/// <summary>
		/// Resets the device as well, since printer name and device share one holder and one
		/// changed flag.
		/// </summary>
		internal void ResetCreationPrinterName()
		{
			ResetCreationDevice();
		}

		#endregion
		#endregion

		#region C1.C1PrintDocument private members
		/// <summary>
		/// Creates the style first, then the page layouts, body, info, tags, outlines and
		/// dictionary, each owned by this document, and applies SetToDefaults last. ClearDocument
		/// later reuses these instances.
		/// </summary>
		protected virtual void DocumentFileNameAttribute()
		{
			this._style = Style.CreateInlineStyle(this);
			this._pageLayouts = new DocumentPageLayouts(this);
			this._body = new DocumentBody(this);
			this._documentInfo = new DocumentInfo();
			this._tags = new TagCollection(this);

			this._outlines = new OutlineNodeCollection(this);
			this._dictionary = new Dictionary(this);

			SetToDefaults();
		}
		/// <summary>
		/// Resets scalar settings only; the measurement holder and the owned collections are
		/// untouched. Resetting _flags to ReflowableFlag also clears ThrowExceptionOnError,
		/// DoEvents and every other flag property.
		/// </summary>
		private void SetToDefaults()
		{
			this._origin = C1PrintDocument.DefaultOrigin;
			this._stacking = C1PrintDocument.DefaultStacking;
			this._defaultUnit = C1PrintDocument.DefaultUnitInch;
			SetResolvedUnitAssignment(C1PrintDocument.DefaultResolvedUnit);
			this._flags = ReflowableFlag;
			this._tagOpenParen = C1PrintDocument.DefaultTagOpenParen;
			this._tagCloseParen = C1PrintDocument.DefaultTagCloseParen;
			this._tagEscapeString = C1PrintDocument.DefaultTagEscapeString;
			this._emfType = C1PrintDocument.DefaultEmfType;
			this._creationMode = DocumentCreationMode.Unknown;
			this.aCreationDpi = 0;
			this.MaxPages = C1PrintDocument.NoMaxPages;
		}

		private void SetResolvedUnitAssignment(UnitTypeEnum newValue)
		{
			_resolvedUnit = newValue;
		}

		/// <summary>
		/// Thin wrappers so that each boolean property maps to one bit of _flags.
		/// </summary>
		private bool GetFlag(int flag)
		{
			return ConversionHelpers.HasFlag(_flags, flag);
		}

		private void SetFlag(int flag, bool value)
		{
			ConversionHelpers.SetFlag(ref _flags, flag, value);
		}

		/// <summary>
		/// Relays writer progress to this document's LongOperation subscribers through
		/// ReportProgress, so their Cancel answer reaches the writer.
		/// </summary>
		private void OnWriterLongOperation(object sender, LongOperationEventArgs e)
		{
			this.ReportProgress(e.Complete, e.CanCancel);
		}

		protected virtual void OnDefaultUnitChanged()
		{
			if (_defaultUnitChanged != null)
				_defaultUnitChanged(this, EventArgs.Empty);
		}

		protected virtual void OnResolvedUnitChanged()
		{
			if (_resolvedUnitChanged != null)
				_resolvedUnitChanged(this, EventArgs.Empty);
		}

		protected virtual void OnBusyStateChanged()
		{
			if (_busyStateChanged != null)
				_busyStateChanged(this, EventArgs.Empty);
		}

		/// <summary>
		/// Raises the LongOperation event.
		/// </summary>
		/// <returns>False if the operation should be cancelled.</returns>
		protected internal virtual bool ReportProgress(double complete, bool canCancel)
		{
			// The message queue is pumped whenever DoEventsFlag is set, even when no handler is
			// attached.
			if (DoEvents)
				Application.DoEvents();

			if (_longOperation == null)
				return true;

			// A handler that throws is treated as not cancelling, so the operation continues.
			try
			{
				LongOperationEventArgs args = new LongOperationEventArgs(complete, canCancel);
				_longOperation(this, args);
				// Returns false only when a handler set Cancel.
				return !args.Cancel;
			}
			catch
			{
				return true;
			}
		}

		/// <summary>
		/// Raises BusyStateChanged only on an actual change; setting the same state twice fires
		/// once.
		/// </summary>
		internal void DisplayInfo(BusyStateEnum state)
		{
			if (_busyState == state)
				return;
			_busyState = state;
			OnBusyStateChanged();
		}

		internal DocumentWriterBase CreateWriterWithHandler(BeldaTorFormatEnum format, LongOperationEventHandler handler, params object[] args)
		{
			// The progress total counts every page layout, plus, for each top-level body child,
			// one for the object and its CountPages() result. Example: 3 layouts and two children
			// reporting 2 and 5 give 3 + 3 + 6 = 12.
			DocumentWriterBase writer = CreateFormatWriter(format, args);
			if (handler != null)
			{
				int total = _pageLayouts.GetTotalLayoutCount();
				if (_body.HasChildren)
				{
					foreach (RenderObject ro in _body.Children)
						total += 1 + ro.CountPages();
				}
				writer.ProgressTotal = total;
				// Progress is reported only for RenderObject instances, through
				// allowedProgressTypes.
				writer.AllowedTypes = allowedProgressTypes;
				writer.LongOperation += handler;
			}
			return writer;
		}

		internal DocumentWriterBase CreateWriterForFormat(BeldaTorFormatEnum format)
		{
			// The relay is hooked only when someone has subscribed to LongOperation, so the
			// progress total is computed only then.
			return CreateWriterWithHandler(format, _longOperation == null ? null : new LongOperationEventHandler(OnWriterLongOperation));
		}

		internal Font[] GetFonts()
		{
			return CollectFonts().ToFontArray();
		}

		internal C1PrintDocument.FontCollector CollectFonts()
		{
			C1PrintDocument.FontCollector collector = new C1PrintDocument.FontCollector();
			// Starts with the default font of the document style, then walks the style tree, each
			// page layout that exists, and the body children. Duplicates are filtered by
			// FontCollector, and a null default font is dropped because AddFont swallows the
			// exception raised by reading its name.
			collector.AddFont(this.Style.GetDefaultPropValue(FontPropId) as Font);
			if (_style != null)
				collector.AddStyleFonts(_style);
			if (_pageLayouts.DefaultPage != null)
				collector.AddLayoutFonts(_pageLayouts.DefaultPage);
			if (_pageLayouts.FirstPage != null)
				collector.AddLayoutFonts(_pageLayouts.FirstPage);
			if (_pageLayouts.OddPages != null)
				collector.AddLayoutFonts(_pageLayouts.OddPages);
			if (_pageLayouts.EvenPages != null)
				collector.AddLayoutFonts(_pageLayouts.EvenPages);
			if (_body.HasChildren)
				collector.AddCollectionFonts(_body.Children);
			return collector;
		}

		#endregion

		#region C1.C1PrintDocument private properties

		#region internal measure device properties helpers

		/// <summary>
		/// Protects measure device properties from modifying during document generation
		/// </summary>
		private void GuardCreationDpi()
		{
			// Blocks device changes whenever the busy state is not Ready, which covers the Saving
			// state set around file and stream saves.
			if (_busyState != BusyStateEnum.Ready)
			{
				throw new Exception("CreationDpi, CreationPrinterName, CreationDevice, CreationGraphics properties cannot be changed during generating of the document.");
			}
		}

		/// <summary>
		/// Ensures that the measurement graphics exists, creating it from the default device settings.
		/// </summary>
		private void EnsureGraphicsHolder()
		{
			// create graphics holder in accordance with set device and printer name
			if (aCreationHolder == null)
			{
				// The shared default must exist, because its device and printer name seed this
				// instance.
				EnsureSharedGraphics();
				// init(creation) device properties by defaults
				aCreationDevice = aDefaultCreationDevice;
				aCreationPrinterName = aDefaultCreationPrinterName;
				// actual
				aCreationDeviceActual = aDefaultCreationDevice;
				aCreationPrinterNameActual = aDefaultCreationPrinterName;

				// Screen uses the screen directly. Printer with no name picks the best default
				// printer and copies the result back as the requested settings. A named printer is
				// opened, and if that fails everything falls back to the screen.
				switch (aCreationDevice)
				{
					case MeasurementDeviceEnum.Screen:
						{
							aCreationHolder = GraphicsHolder.FromScreen();
						}
						break;

					case MeasurementDeviceEnum.Printer:
						{
							if (String.IsNullOrEmpty(aCreationPrinterName))
							{
								// default printer
								SetDefaultStartupGraphicsHolder(false, out aCreationDeviceActual, out aCreationPrinterNameActual, out aCreationHolder);

								// sync
								aCreationDevice = aCreationDeviceActual;
								aCreationPrinterName = aCreationPrinterNameActual;
							}
							else
							{
								// aCreationPrinterNameActual was just set equal to
								// aCreationPrinterName, so this opens the requested printer.
								nint hdc = PrinterUtil.CreatePrinterInfoContext(aCreationPrinterNameActual);
								if (hdc == IntPtr.Zero)
								{
									// printer absents - use screen
									aCreationHolder = GraphicsHolder.FromScreen();

									// Both the requested and the resolved device become Screen, so
									// MeasurementDevice later reads Screen too.
									aCreationDeviceActual = MeasurementDeviceEnum.Screen;
									aCreationDevice = MeasurementDeviceEnum.Screen;
									aCreationPrinterNameActual = null;
								}
								else
								{
									aCreationHolder = GraphicsHolder.FromDC(hdc);
								}
							}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Tries these options in order. First, the defaults when aCreationDpi is not positive.
		/// Next, the screen when its integer dpi matches. Then the requested printer, if it opens,
		/// passes the measurement checks and has the same integer horizontal dpi. After that, any
		/// printer PrinterUtil.FindDefaultPrinter offers for that dpi. Last, the screen or the
		/// default device. Example: aCreationDpi 600 with a named 300 dpi printer skips to
		/// FindDefaultPrinter(600).
		/// </summary>
		private void RecreateGraphicsHolder()
		{
			EnsureSharedGraphics();
			if (aCreationHolder != null)
			{
				aCreationHolder.Dispose();
				aCreationHolder = null;
			}

			// dpi setup case
			if (this.aCreationDpi <= 0) //special case for default true dpi
			{
				// from defaults
				SetDefaultStartupGraphicsHolder(false, out aCreationDeviceActual, out aCreationPrinterNameActual, out aCreationHolder);

				aCreationDevice = aCreationDeviceActual;
				aCreationPrinterName = aCreationPrinterNameActual;

				return;
			}
			else if ((int)this.aCreationDpi == (int)ImageTools.ScreenDpiX)
			{
				// Only the resolved device changes here; aCreationDevice keeps its requested
				// value.
				aCreationHolder = GraphicsHolder.FromScreen();

				aCreationDeviceActual = MeasurementDeviceEnum.Screen;
				aCreationPrinterNameActual = null;

				return;
			}

			// try printer
			if (!string.IsNullOrEmpty(aCreationPrinterName))
			{
				nint hdcTmp = PrinterUtil.CreatePrinterInfoContext(aCreationPrinterName);
				// When the check fails, CheckPrinterIsValidForMeasurement has already deleted the
				// context.
				if (hdcTmp != IntPtr.Zero && CheckPrinterIsValidForMeasurement(hdcTmp, aCreationPrinterName, false))
				{
					if ((int)PrinterUtil.GetDpiFromContext(hdcTmp).X == (int)this.aCreationDpi)
					{
						aCreationHolder = GraphicsHolder.FromDC(hdcTmp);

						aCreationDevice = MeasurementDeviceEnum.Printer;
						aCreationDeviceActual = MeasurementDeviceEnum.Printer;
						aCreationPrinterNameActual = aCreationPrinterName;
						return;
					}
				}
			}

			// another printer
			{
				PrinterUtil.FindDefaultPrinter(this.aCreationDpi, out nint hdcTmp, out string printerName);
				if (hdcTmp != IntPtr.Zero)
				{
					// dpi creation
					aCreationHolder = GraphicsHolder.FromDC(hdcTmp);

					aCreationDeviceActual = MeasurementDeviceEnum.Printer;
					aCreationPrinterNameActual = printerName;
					return;
				}
			}

			// no way - default settings
			if (aCreationDevice == MeasurementDeviceEnum.Screen)
			{
				aCreationHolder = GraphicsHolder.FromScreen();
				aCreationDeviceActual = MeasurementDeviceEnum.Screen;
				aCreationPrinterNameActual = null;
			}
			else
			{
				// aCreationHolder is null at this point, so this rebuilds it from the static
				// defaults.
				EnsureGraphicsHolder();
			}
		}

		private static void SetDefaultStartupGraphicsHolder(bool isEnter, out MeasurementDeviceEnum device, out string printerName, out GraphicsHolder holder)
		{
			// Asks for the best printer near 300 dpi. When no printer name comes back, the screen
			// is used and printerName keeps whatever was returned.
			PrinterUtil.FindBestDefaultPrinter(300f, out float printerDpi, out nint hdc, out printerName);

			if (string.IsNullOrEmpty(printerName))
			{
				device = MeasurementDeviceEnum.Screen;
				holder = GraphicsHolder.FromScreen();
				return;
			}

			device = MeasurementDeviceEnum.Printer;
			holder = GraphicsHolder.FromDC(hdc);
		}

		/// <summary>
		/// Returns true with the context still open for the caller. On either failure it deletes
		/// the context first, then throws or returns false. The first test reads the lowest bit of
		/// the raster capabilities; the second requires a square resolution of at least 300.
		/// Example: 600x600 passes, while 300x600 and 200x200 fail.
		/// </summary>
		private static bool CheckPrinterIsValidForMeasurement(nint hdc, string printerName, bool throwIfInvalid)
		{
			// check if printer can be used for measuring
			if ((C1.Util.Win.Win32.GetDeviceCaps(hdc, RasterCapsIndex) & 1) == 0)
			{
				C1.Util.Win.Win32.DeleteDC(hdc);
				if (throwIfInvalid)
					throw new Exception(String.Format("Printer [{0}] cannot be used as measurement device.", printerName));
				else
					return false;
			}

			System.Drawing.PointF dpi = PrinterUtil.GetDpiFromContext(hdc);
			if (dpi.X != dpi.Y || dpi.X < 300)
			{
				// check dpi - it must be square and not less than 300
				C1.Util.Win.Win32.DeleteDC(hdc);
				if (throwIfInvalid)
					throw new Exception(String.Format("Printer [{0}] cannot be used as measurement device.", printerName));
				else
					return false;
			}

			return true;
		}
		/// <summary>
		/// The setter stores the holder without disposing the previous one. Whatever is stored is
		/// disposed later by Dispose or by the next device change.
		/// </summary>
		internal GraphicsHolder ActiveGraphicsHolder
		{
			get { return aCreationHolder; }
			set { aCreationHolder = value; }
		}

		#endregion

		#region static measure device helpers
		/// <summary>
		/// Builds a new holder from the static default device on each call instead of handing out
		/// aDefaultHolder; a default printer that no longer opens yields the screen.
		/// </summary>
		internal static GraphicsHolder GetSharedGraphics()
		{
			EnsureSharedGraphics();
			lock (typeof(C1PrintDocument))
			{
				switch (aDefaultCreationDevice)
				{
					case MeasurementDeviceEnum.Screen:
						return GraphicsHolder.FromScreen();

					case MeasurementDeviceEnum.Printer:
						nint hdc = PrinterUtil.CreatePrinterInfoContext(aDefaultCreationPrinterName);
						if (hdc == IntPtr.Zero)
							return GraphicsHolder.FromScreen();
						return GraphicsHolder.FromDC(hdc);

					default:
						throw new InvalidOperationException();
				}
			}
		}
		/// <summary>
		/// Rebuilds the static default holder from the current static device and printer name. Any
		/// throw below leaves aDefaultHolder null, so the next EnsureSharedGraphics call falls back
		/// to ResetMeasurementDevice.
		/// </summary>
		internal static void InitMeasurementDevice()
		{
			lock (typeof(C1PrintDocument))
			{
				if (aDefaultHolder != null)
				{
					aDefaultHolder.Dispose();
					aDefaultHolder = null;
				}

				switch (aDefaultCreationDevice)
				{
					case MeasurementDeviceEnum.Screen:
						aDefaultHolder = GraphicsHolder.FromScreen();
						return;

					case MeasurementDeviceEnum.Printer:
						if (string.IsNullOrEmpty(aDefaultCreationPrinterName))
						{
							// With no name, the best default printer is chosen; this may switch
							// the static device to Screen and fill in the printer name.
							SetDefaultStartupGraphicsHolder(aDefaultHolder == null, out aDefaultCreationDevice, out aDefaultCreationPrinterName, out aDefaultHolder);
							return;
						}

						nint hdc = PrinterUtil.CreatePrinterInfoContext(aDefaultCreationPrinterName);

						// validate
						if (hdc == IntPtr.Zero)
							throw new Exception(String.Format("The printer [{0}] cannot be used.", aDefaultCreationPrinterName));
						// A printer that opens but fails the raster or dpi test throws here, after
						// the check has deleted its context.
						CheckPrinterIsValidForMeasurement(hdc, aDefaultCreationPrinterName, true);         // throw exception on error
						aDefaultHolder = GraphicsHolder.FromDC(hdc);
						return;

					default:
						throw new InvalidOperationException();
				}
			}
		}

		/// <summary>
		/// Lazily creates the static holder the first time any member needs it.
		/// </summary>
		internal static void EnsureSharedGraphics()
		{
			lock (typeof(C1PrintDocument))
			{
				if (aDefaultHolder != null)
				{
					return;
				}

				// Called while holding the lock; C# locks are reentrant for the same thread, so
				// ResetMeasurementDevice taking it again does not block.
				ResetMeasurementDevice();
			}
		}

		#endregion

		#region measure device properties
		/// <summary>
		/// The selection of measurement devices: display screen or printer.
		/// </summary>
		[XmlIgnore]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[RefreshProperties(RefreshProperties.All)]
		public MeasurementDeviceEnum MeasurementDevice
		{
			// Resolves the holder lazily, so the value reflects any fallback applied on first use.
			get
			{
				EnsureGraphicsHolder();
				return aCreationDevice;
			}
			set
			{
				if (aCreationDevice == value)
					return;

				// Throws before anything changes when the document is not Ready.
				GuardCreationDpi();
				EnsureSharedGraphics();

				// create holder
				GraphicsHolder newHolder = null;
				// The new holder is built before the old one is disposed, so a throw for an
				// unopenable printer leaves the previous device and holder in place.
				switch (value)
				{
					case MeasurementDeviceEnum.Screen:
						newHolder = GraphicsHolder.FromScreen();
						aCreationDeviceActual = MeasurementDeviceEnum.Screen;
						aCreationPrinterNameActual = null;
						break;

					case MeasurementDeviceEnum.Printer:
						if (string.IsNullOrEmpty(this.aCreationPrinterName))
						{
							// With no printer name this may resolve to the screen; aCreationDevice
							// still becomes Printer while ResolvedMeasurementDevice reports
							// Screen.
							SetDefaultStartupGraphicsHolder(false, out this.aCreationDeviceActual, out this.aCreationPrinterNameActual, out newHolder);
						}
						else
						{
							nint dc = PrinterUtil.CreatePrinterInfoContext(this.aCreationPrinterName);
							if (dc == IntPtr.Zero)
							{
								throw new Exception(String.Format("The printer [{0}] cannot be used.", this.aCreationPrinterName));
							}
							newHolder = GraphicsHolder.FromDC(dc);
							aCreationDeviceActual = MeasurementDeviceEnum.Printer;
							aCreationPrinterNameActual = this.aCreationPrinterName;
						}
						break;
					default:
						// Values other than Screen and Printer are rejected.
						throw new ArgumentOutOfRangeException("value");
				}

				// now change device
				if (aCreationHolder != null)
					aCreationHolder.Dispose();

				aCreationHolder = newHolder;
				aCreationDevice = value;

				// Marks the device as explicitly chosen, so ShouldSerializeCreationDevice returns
				// true.
				aCreationDeviceChanged = true;
			}
		}

		/// <summary>
		/// Gets or sets the name of the printer used for measuring.
		/// If the MeasurementDevice property is set to MeasurementDeviceEnum.Screen, the printer is only validated.
		/// </summary>
		[XmlIgnore]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
		[RefreshProperties(RefreshProperties.All)]
		public string PrinterName
		{
			get
			{
				EnsureGraphicsHolder();
				return aCreationPrinterName;
			}
			set
			{
				// Plain string equality; assigning the current name again returns here, even
				// during a save.
				if (aCreationPrinterName == value)
					return;

				GuardCreationDpi();
				EnsureSharedGraphics();

				// set value
				if (aCreationDevice == MeasurementDeviceEnum.Printer)
				{
					// create
					GraphicsHolder newHolder = null;
					// An empty name on a Printer device falls back to the best default printer.
					if (String.IsNullOrEmpty(value))
					{

						SetDefaultStartupGraphicsHolder(false, out this.aCreationDeviceActual, out this.aCreationPrinterNameActual,
							out newHolder);
					}
					else
					{
						nint dc = PrinterUtil.CreatePrinterInfoContext(value);
						if (dc == IntPtr.Zero)
						{
							throw new Exception(String.Format("The printer [{0}] cannot be used.", value));
						}
						newHolder = GraphicsHolder.FromDC(dc);
						this.aCreationDeviceActual = MeasurementDeviceEnum.Printer;
						this.aCreationPrinterNameActual = value;
					}

					//change
					if (this.aCreationHolder != null)
						this.aCreationHolder.Dispose();
					this.aCreationHolder = newHolder;
				}
				else
				{
					// validate - throw exception on error
					nint hdc = PrinterUtil.CreatePrinterInfoContext(value);
					// On a Screen device the name is only checked, by opening and deleting a
					// context; the holder and the resolved values stay as they were.
					if (hdc == IntPtr.Zero)
						throw new Exception(String.Format("The printer [{0}] cannot be used.", value));
					C1.Util.Win.Win32.DeleteDC(hdc);
				}

				// set 

				aCreationPrinterName = value;

				// The name and the changed flag are stored only after all checks have passed.
				aCreationDeviceChanged = true;
			}
		}
		/// <summary>
		/// The DPI of measurement device (screen display or printer).
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public float Dpi
		{
			get
			{
				EnsureGraphicsHolder();
				return aCreationHolder.DpiX;
			}
			set
			{
				// Rejects zero and negative values before anything else.
				if (value <= 0)
					throw new Exception(String.Format("Invalid dpi - [{0}].", value));

				if (aCreationHolder != null)
				{
					// The comparison uses truncated integers, so 600.7 against a 600 dpi holder
					// changes nothing. This returns before GuardCreationDpi, so repeating the
					// current dpi is allowed during a save.
					if ((int)aCreationHolder.DpiX == (int)value)
						return;
				}

				GuardCreationDpi();
				EnsureSharedGraphics();

				// Resolution order: the screen when the integer dpi matches the screen's, then the
				// default device when it matches SharedDpi, otherwise a printer from
				// PrinterUtil.FindDefaultPrinter for that dpi. The screen test runs first, so if
				// both match, the screen wins. Example: with a 96 dpi screen, setting 96 selects
				// the screen regardless of MeasurementDevice.
				GraphicsHolder newHolder = null;

				// special cases
				if ((int)value == (int)ImageTools.ScreenDpiX) // screen
				{
					// screen - ignore MeasurementDevice parameter
					newHolder = GraphicsHolder.FromScreen();

					aCreationDevice = MeasurementDeviceEnum.Screen;
					aCreationDeviceActual = MeasurementDeviceEnum.Screen;

					aCreationPrinterNameActual = null;
				}
				else if ((int)value == (int)SharedDpi) // default device
				{
					// store default device parameters
					aCreationDevice = aDefaultCreationDevice;
					aCreationPrinterName = aDefaultCreationPrinterName;

					aCreationDeviceActual = aCreationDevice;

					switch (aCreationDeviceActual)
					{
						case MeasurementDeviceEnum.Screen:
							// no printer - screen
							newHolder = GraphicsHolder.FromScreen();
							aCreationPrinterNameActual = null;
							break;

						case MeasurementDeviceEnum.Printer:
							// try printer
							nint hdcTmp = PrinterUtil.CreatePrinterInfoContext(aCreationPrinterName);
							// If the default printer cannot be opened, newHolder stays null and
							// the search below runs.
							if (hdcTmp != IntPtr.Zero)
							{
								newHolder = GraphicsHolder.FromDC(hdcTmp);
								aCreationPrinterNameActual = aCreationPrinterName;
							}
							break;
					}
				}

				// creation new graphics holder
				if (newHolder == null)
				{
					PrinterUtil.FindDefaultPrinter(value, out nint hdcTmp, out string printerName);

					if (hdcTmp != IntPtr.Zero)
					{
						newHolder = GraphicsHolder.FromDC(hdcTmp);

						aCreationDevice = MeasurementDeviceEnum.Printer;
						aCreationPrinterName = printerName;

						aCreationDeviceActual = MeasurementDeviceEnum.Printer;
						aCreationPrinterNameActual = printerName;
					}
					else
					{
						// Throwing here leaves the previous holder in place, although the
						// SharedDpi branch may already have changed the requested device and
						// printer name.
						throw new Exception(String.Format("Unable to create the Graphics for dpi - [{0}].", value));
					}
				}

				// assign device holder
				if (aCreationHolder != null)
					aCreationHolder.Dispose();

				aCreationHolder = newHolder;
			}
		}

		/// <summary>
		/// Gets or sets the Graphics used to measure the contents of the rendered text. Do not dispose it!
		/// </summary>
		[XmlIgnore]
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public System.Drawing.Graphics DrawingGraphics
		{
			get
			{
				EnsureGraphicsHolder();
				return aCreationHolder.Graphics;
			}
			set
			{
				// Wraps the caller's Graphics. The requested device is unchanged, the resolved
				// device reads Screen, and aCreationDeviceChanged is not set.
				if (value == null) throw new ArgumentException();
				if (aCreationHolder != null)
					aCreationHolder.Dispose();

				this.aCreationHolder = GraphicsHolder.FromGraphics(value);
				this.aCreationDeviceActual = MeasurementDeviceEnum.Screen;
				this.aCreationPrinterNameActual = null;
			}
		}

		/// <summary>
		/// The device actually being used to measure the content.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public MeasurementDeviceEnum ResolvedMeasurementDevice
		{
			get
			{
				// Reported after lazy resolution, so this can read Screen even when
				// MeasurementDevice reads Printer.
				EnsureGraphicsHolder();
				return aCreationDeviceActual;
			}
		}

		/// <summary>
		/// Gets the name of the printer actually being used to measure the content.
		/// </summary>
		[Browsable(false)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public string ResolvedPrinterName
		{
			get
			{
				EnsureGraphicsHolder();
				return aCreationPrinterNameActual;
			}
		}
		#endregion
		#endregion

		#region Static methods and properties

        /// <summary>
		/// Initialize default measure device.
		/// Call each time to initialize the system from the start, especially at work with
		/// printers, which could be attached and detached from a computer during work of the progam.
		/// </summary>
		public static void ResetMeasurementDevice()
		{
			// The out parameters overwrite the static device and printer name, so any
			// DefaultPrinterName or DefaultMeasurementDevice chosen earlier is replaced by the
			// best default printer or the screen.
			lock (typeof(C1PrintDocument))
			{
				if (aDefaultHolder != null)
				{
					aDefaultHolder.Dispose();
				}
				SetDefaultStartupGraphicsHolder(
					aDefaultHolder == null, out aDefaultCreationDevice, out aDefaultCreationPrinterName, out aDefaultHolder);
			}
		}

		public static bool SharedFlagOne
		{
			get { return aSharedFlagOne; }
			set { aSharedFlagOne = value; }
		}

	/// <summary>
	/// Gets the DPI of the default measurement device.
	/// </summary>
	public static float SharedDpi
	{
		get
		{
			lock (typeof(C1PrintDocument))
			{
				// Creates the shared holder on first use and returns its dpi; the Dpi setter
				// compares against this value to pick the default device.
				EnsureSharedGraphics();
				return aDefaultHolder.DpiX;
			}
		}
	}

	/// <summary>
	/// Gets the Graphics of the default measurement device.
		/// </summary>
		public static System.Drawing.Graphics SharedGraphics
		{
			get
			{
				lock (typeof(C1PrintDocument))
				{
					EnsureSharedGraphics();
					// ResetMeasurementDevice or a change of default device disposes this holder,
					// so a Graphics reference kept across those calls belongs to a disposed
					// holder.
					return aDefaultHolder.Graphics;
				}
			}
		}

		/// <summary>
		/// Gets or sets the printer name to use as the default measurement device.
		/// </summary>
		public static string DefaultPrinterName
		{
			get
			{
				lock (typeof(C1PrintDocument))
				{
					EnsureSharedGraphics();
					// A null name is reported as an empty string.
					return aDefaultCreationPrinterName == null ? string.Empty : aDefaultCreationPrinterName;
				}
			}
			set
			{
				lock (typeof(C1PrintDocument))
				{
					if (value == aDefaultCreationPrinterName)
						return;

					// changed at run time
					aDefaultCreationPrinterName = value;

					// On a Screen default the name is only remembered; it takes effect when the
					// default device switches to Printer.
					if (aDefaultCreationDevice == MeasurementDeviceEnum.Printer)
					{
						InitMeasurementDevice();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the default device being used to measure the content.
		/// </summary>
		public static MeasurementDeviceEnum DefaultMeasurementDevice
		{
			get
			{
				lock (typeof(C1PrintDocument))
				{
					EnsureSharedGraphics();
					return aDefaultCreationDevice;
				}
			}
			set
			{
				lock (typeof(C1PrintDocument))
				{
					if (value == aDefaultCreationDevice)
						return;

					// changed at run time
					aDefaultCreationDevice = value;

					// Rebuilds the shared holder immediately and throws if the stored printer
					// cannot be opened or used for measuring; the new device value stays stored
					// even then.
					InitMeasurementDevice();
				}
			}
	}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		public static bool SharedFlagTwo
		{
			get { return aSharedFlagTwo; }
			set { aSharedFlagTwo = value; }
		}

	#endregion

		#region properties
		/// <summary>
		/// The file format version as text.
		/// </summary>
		public static string FormatVersionText
		{
			get { return formatVersion.FormatVersion.ToString(); }
		}

		/// <summary>
		/// The file format version.
		/// This serialization version number is written at the top of each report.
		/// </summary>
		public static VersionPair FormatVersion
		{
			get { return formatVersion; }
		}


		internal CompressionLevelEnum DefaultCompressionLevel
		{
			get
			{
				return CompressionLevelEnum.DefaultCompression;
			}
		}
		/// <summary>
		/// Gets/sets whether the document is owned by C1PrintDocument or BeldaTorRenderer.
		/// </summary>
		internal C1.TalreNex.DocumentOriginEnum Origin
		{
			get { return _origin; }
			set { _origin = value; }
		}

		/// <summary>
		/// Gets the writer that would be used to save the document in the requested format.
		/// </summary>
		/// <param name="requestedFormat">
		/// The format that was requested.
		/// </param>
		/// <param name="args">
		/// Pairs of types and their aliases to register with the writer.
		/// </param>
		/// <returns></returns>
		internal static DocumentWriterBase CreateFormatWriter(C1.TalreNex.BeldaTorFormatEnum requestedFormat, params object[] args)
		{
			// C1d gets the ObjectXmlSerializer and C1db the DocumentSerializer.
			DocumentWriterBase sz = null;
			switch (requestedFormat)
			{
				case BeldaTorFormatEnum.C1d:
					sz = new ObjectXmlSerializer();
					break;
				case BeldaTorFormatEnum.C1db:
					sz = new DocumentSerializer();
					break;
			}

			// args are read as (Type, alias) pairs, and a pair with a null or empty alias is
			// skipped. Example: { typeof(A), "a", typeof(B), "" } adds only the alias for A.
			if (args.Length > 0)
			{
				for (int i = 0; i < args.Length; i += 2)
				{
					if ((!string.IsNullOrEmpty((string)args[i + 1])))
					{
						sz.AddTypeAlias((Type)args[i], (string)args[i + 1]);
					}
				}
			}

			// Registry types are registered after the caller's aliases.
			for (int i = 0; i < TypeRegistry.Length; ++i)
				sz.RegisterType(TypeRegistry[i].TargetType, TypeRegistry[i].Alias, TypeRegistry[i].Id);
			return sz;
		}

		#endregion

		#region Public Methods
		/// <summary>
		/// Releases all resources owned by the instance.
		/// </summary>
		public void Dispose()
		{
			// Nulling the field makes any repeated call, including the one from the finalizer, do
			// nothing.
			if (aCreationHolder != null)
			{
				aCreationHolder.Dispose();
				aCreationHolder = null;
			}
		}

		/// <summary>
		/// Generates the document.
		/// </summary>
		/// <returns>
		/// Always true.
		/// </returns>
		public bool Generate() { return true; }


		/// <summary>
		/// Clears the document.
		/// </summary>
		public void ClearDocument()
		{
			// Settings go back to their defaults first. The owned collections are emptied in
			// place, and a new DocumentInfo replaces the old one. The measurement holder and
			// aCreationDeviceChanged are kept.
			this.SetToDefaults();
			this._documentInfo = new DocumentInfo();
			this._style.Clear();
			this._body.DetachChildren();
			this._outlines.Clear();
			this._dictionary.Clear();
			this._tags.Clear();
			this._pageLayouts.ResetToDefaults();
		}

		
		/// <summary>
		/// Saves a report to a file indicated by the file name parameter.
		/// The format of the file will be determined on the file extension.
		/// </summary>
		/// <param name="fileName">The file to write the report to.</param>
		public void C1TypeSerializationAttribute(string fileName)
		{
			// The format is chosen from the file name by DocumentWriterBase.GetFormatFromFileName.
			ListSerializationAttribute(fileName, DocumentWriterBase.GetFormatFromFileName(fileName));
		}

		/// <summary>
		/// Saves a report to a file indicated by the file name parameter in the defined format.
		/// </summary>
		/// <param name="fileName">The file to write the report to.</param>
		/// <param name="format">The format in which to save the file.</param>
		public void ListSerializationAttribute(string fileName, C1.TalreNex.BeldaTorFormatEnum format)
		{
			// The Saving state lasts for the whole write, so device setters that call
			// GuardCreationDpi throw meanwhile. The finally block restores Ready and clears the
			// system snapshot even if the write throws.
			this.DisplayInfo(BusyStateEnum.Saving);
			try
			{
				_systemInfo = new SystemInfo();
				_systemInfo.Capture();
				this.CreateWriterForFormat(format).SaveToFile(fileName, this, format);
			}
			finally
			{
				_systemInfo = null;
				this.DisplayInfo(BusyStateEnum.Ready);
			}
		}

		/// <summary>
		/// Saves a report into a stream.
		/// </summary>
		/// <param name="s">The stream to save the report to.</param>
		public void SaveToStream(Stream s)
		{
			// Streams are written in the C1d format.
			SaveToStreamWithFormat(s, C1.TalreNex.BeldaTorFormatEnum.C1d);
		}

		/// <summary>
		/// Saves a report to a stream using a specific format.
		/// </summary>
		/// <param name="s">The stream to write the report to.</param>
		/// <param name="format">The format in which to save the file.</param>
		public void SaveToStreamWithFormat(Stream s, C1.TalreNex.BeldaTorFormatEnum format)
		{
			this.DisplayInfo(BusyStateEnum.Saving);
			try
			{
				_systemInfo = new SystemInfo();
				_systemInfo.Capture();
				this.CreateWriterForFormat(format).SaveTo(s, this, format);
			}
			finally
			{
				_systemInfo = null;
				this.DisplayInfo(BusyStateEnum.Ready);
			}
		}

		#endregion
		#region Non Serialized
		/// <summary>
		/// Gets or sets the page numbering change of the document.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public PageNumberingChange PageNumberingChange
		{
			get { return _pageNumberingChange; }
			set { _pageNumberingChange = value; }
		}

		/// <summary>
		/// Gets or sets the maximum number of pages, or -1 for no limit.
		/// </summary>
		[XmlAttribute("MaxPages")]
		[DefaultValue(-1)]
		public int MaxPages
		{
			// Any int is accepted; NoMaxPages (-1) is the value that means no limit.
			get { return _maxPages; }
			set { _maxPages = value; }
		}

		/// <summary>
		/// Gets an value determining how a report could be created: by loading from a stream or file or manually.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public DocumentCreationMode CreationMode
		{
			get { return _creationMode; }
		}

		/// <summary>
		/// Indicates what operation is currently being performed on the document.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		public BusyStateEnum BusyState
		{
			get { return _busyState; }
		}
		#endregion

		#region public properties
		/// <summary>
		/// Determines the format for embedded metafiles.
		/// </summary>
		[Browsable(true)]
		[XmlAttribute("EmfType")]
		[DefaultValue(C1PrintDocument.DefaultEmfType)]
		public EmfType EmfType
		{
			get { return _emfType; }
			set { _emfType = value; }
		}

		[TypeConverter(typeof(ExpandableObjectConverter))]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SerializedName("documentinfo.xml")]
		public DocumentInfo DocumentInformation
		{
			get { return _documentInfo; }
			set { _documentInfo = value; }
		}


		/// <summary>
		/// Sets or retrieves the resolved unit of the C1PrintDocument.
		/// </summary>
		[XmlAttribute("ResolvedUnit")]
		[DefaultValue(C1PrintDocument.DefaultResolvedUnit)]
		public UnitTypeEnum ResolvedUnit
		{
			get { return _resolvedUnit; }
			set
			{
				// Fires ResolvedUnitChanged only when the value differs; no value is rejected.
				if (_resolvedUnit == value)
					return;
				SetResolvedUnitAssignment(value);
				OnResolvedUnitChanged();
			}
		}
		/// <summary>
		/// Shortcut to the default page of PageLayouts; reading and writing both go through that
		/// object.
		/// </summary>
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		public PageLayout PageLayout
		{
			get { return _pageLayouts.DefaultPage; }
			set { _pageLayouts.DefaultPage = value; }
		}

		[SerializationType(C1TypeSerializationEnum.Content)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[TypeConverter(typeof(ExpandableObjectConverter))]
		[Browsable(true)]
		[SerializedName("documentpagelayouts.xml")]
		public DocumentPageLayouts PageLayouts
		{
			get { return _pageLayouts; }
		}
		/// <summary>
		/// Gets or sets the StackingRules
		/// </summary>
		[XmlAttribute("Stacking")]
		[DefaultValue(DefaultStacking)]
		public StackingRulesEnum Stacking
		{
			get { return _stacking; }
			set { _stacking = value; }
		}

		/// <summary>
		/// Gets or sets the defaultUnit of C1PrintDocument
		/// </summary>
		[XmlAttribute("DefaultUnit")]
		[DefaultValue(C1PrintDocument.DefaultUnitInch)]
		public UnitTypeEnum DefaultUnit
		{
			get { return _defaultUnit; }
			set
			{
				if (_defaultUnit == value)
					return;
				// UnitTypeEnum.Default is refused; any other value raises DefaultUnitChanged once
				// per real change.
				if (value == UnitTypeEnum.Default)
					throw new ArgumentException("UnitTypeEnum.Default can't be specified as DefaultUnit for C1PrintDocument");
				_defaultUnit = value;
				OnDefaultUnitChanged();
			}
		}

		/// <summary>
		/// The body of the document.
		/// </summary>
		[XmlElement("Body")]
		[SerializationType(C1TypeSerializationEnum.Content)]
		[Browsable(false)]
		public DocumentBody Body
		{
			get { return _body; }
		}

		/// <summary>
		/// Custom values ​​inserted into the document
		/// </summary>
		[XmlElement("Tags")]
		[SerializationType(C1TypeSerializationEnum.Content)]
		[Browsable(true)]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
		[SerializedName("tags.xml")]
		public TagCollection Tags
		{
			get { return _tags; }
		}

		/// <summary>
		///  Characters that hint the report engine to start the
		/// interpretation of a  Tag.
		/// </summary>
		[Browsable(true)]
		[XmlAttribute("TagOpenParen")]
		public String TagOpenParen
		{
			get { return _tagOpenParen; }
			set
			{
				// Null or empty is refused, so the tag delimiters always have text.
				if ((value == null) || (value.Length == 0))
					throw new Exception("String identifying the start or end of tag can't be null or empty.");
				_tagOpenParen = value;
			}
		}

		/// <summary>
		/// Characters that hint the report engine to stop the
		/// interpretation of a Tag.
		/// </summary>
		[Browsable(true)]
		[XmlAttribute("TagCloseParen")]
		public String TagCloseParen
		{
			get { return _tagCloseParen; }
			set
			{
				if ((value == null) || (value.Length == 0))
					throw new Exception("String identifying the start or end of tag can't be null or empty.");
				_tagCloseParen = value;
			}
		}

		/// <summary>
		/// Gets or sets the escape string used for tag expressions.
		/// </summary>
		[Browsable(true)]
		[XmlAttribute("TagEscapeString")]
		public String TagEscapeString
		{
			get { return _tagEscapeString; }
			set
			{
				if (string.IsNullOrEmpty(value))
					throw new Exception("The tag escape string cannot be empty.");
				_tagEscapeString = value;
			}
		}

		/// <summary>
		/// Wheter C1PrintDocument have to throws exception on runtime errors or not.
		/// </summary>
		[XmlAttribute("ThrowExceptionOnError")]
		[DefaultValue(false)]
		public bool ThrowExceptionOnError
		{
			get { return GetFlag(ThrowExceptionFlag); }
			set { SetFlag(ThrowExceptionFlag, value); }
		}

		/// <summary>
		/// Sets or retrieves whether this is allowed to load a non-reflowable document into a report
		/// </summary>
		[XmlAttribute("AllowNonReflowableDocs")]
		[DefaultValue(false)]
		public bool AllowNonReflowableDocs
		{
			get { return GetFlag(AllowNonReflowableFlag); }
			set { SetFlag(AllowNonReflowableFlag, value); }
		}

		/// <summary>
		/// This property allows setting of the clip rectangle to the page size (in contradisteption to the document outer bounds
		/// clip rectangle)
		/// </summary>
		[XmlAttribute("ClipPage")]
		[DefaultValue(false)]
		public bool ClipPage
		{
			get { return GetFlag(ClipPageFlag); }
			set { SetFlag(ClipPageFlag, value); }
		}
		[XmlAttribute("DisableUserReflow")]
		[DefaultValue(false)]
		public bool DisableUserReflow
		{
			get { return GetFlag(DisableUserReflowFlag); }
			set { SetFlag(DisableUserReflowFlag, value); }
		}

		[XmlAttribute("UseGdiPlusTextRendering")]
		[DefaultValue(false)]
		public bool UseGdiPlusTextRendering
		{
			get { return GetFlag(GdiPlusTextFlag); }
			set { SetFlag(GdiPlusTextFlag, value); }
		}
		[XmlAttribute("DoEvents")]
		[DefaultValue(false)]
		public bool DoEvents
		{
			// When set, ReportProgress pumps the application message queue on every progress
			// report.
			get { return GetFlag(DoEventsFlag); }
			set { SetFlag(DoEventsFlag, value); }
		}

		[SerializationType(C1TypeSerializationEnum.Content)]
		[XmlElement("Style")]
		[ValueMarker]
		[Browsable(false)]
		public Style Style
		{
			get { return _style; }
		}

		[SerializationType(C1TypeSerializationEnum.Content)]
		[XmlElement("Outlines")]
		[SerializationOptions(false, true)]
		[Browsable(false)]
		[SerializedName("outlines.xml")]
		public OutlineNodeCollection Outlines
		{
			get { return _outlines; }
		}

		[SerializationType(C1TypeSerializationEnum.Content)]
		[XmlElement("Dictionary")]
		[Browsable(false)]
		[SerializedName("dictionary.xml")]
		public Dictionary Dictionary
		{
			get { return _dictionary; }
		}

		/// <summary>
		/// When an error/warning happens in a script, show the description in the corresponding tag.
		/// </summary>
		[XmlAttribute("AddWarningsWhenErrorInScript")]
		[DefaultValue(false)]
		public bool AddWarningsWhenErrorInScript
		{
			get { return GetFlag(AddWarningsFlag); }
			set { SetFlag(AddWarningsFlag, value); }
		}

		/// <summary>
		/// Show input values form for tags.
		/// </summary>
		[XmlAttribute("ShowTagsInputDialog")]
		[DefaultValue(false)]
		public bool ShowTagsInputDialog
		{
			get { return GetFlag(ShowTagsDialogFlag); }
			set { SetFlag(ShowTagsDialogFlag, value); }
		}

		/// <summary>
		/// The class to be used as a form for enrering tags input values.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public Type TagsDialogType
		{
			get { return _tagsInputDialogClass; }
			set { _tagsInputDialogClass = value; }
		}


		[XmlAttribute("TagsInputDialogClassName")]
		[Browsable(true)]
		public string TagsInputDialogClassName
		{
			get
			{
				// Shares its field with TagsDialogType. A name that
				// ConversionHelpers.ResolveTypeName resolves replaces the type, and null or empty
				// clears it.
				if (_tagsInputDialogClass != null)
					return _tagsInputDialogClass.FullName;
				return string.Empty;
			}
			set
			{
				if ((value != null) && (value.Length > 0))
					_tagsInputDialogClass = ConversionHelpers.ResolveTypeName(value);
				else
					_tagsInputDialogClass = null;
			}
		}
		#endregion

		#region events
		public event EventHandler DefaultUnitChanged
		{
			add { _defaultUnitChanged += value; }
			remove { _defaultUnitChanged -= value; }
		}

		public event EventHandler ResolvedUnitChanged
		{
			add { _resolvedUnitChanged += value; }
			remove { _resolvedUnitChanged -= value; }
		}

		public event LongOperationEventHandler LongOperation
		{
			add { _longOperation += value; }
			remove { _longOperation -= value; }
		}

		public event EventHandler BusyStateChanged
		{
			add { _busyStateChanged += value; }
			remove { _busyStateChanged -= value; }
		}
		#endregion

		#region interface implementations
		/// <summary>
		/// Style lookups through the document return nothing, and there is no ambient parent, so
		/// the document is the top of the style chain.
		/// </summary>
		object IStyleOwner.GetProp(int propId, PropertyContext context)
		{
			return null;
		}

		object IStyleOwner.GetAmbientPropValue(int propId, PropertyContext context)
		{
			return null;
		}

		object IStyleOwner.GetNonAmbientPropValue(int propId, PropertyContext context)
		{
			return null;
		}

		IStyleOwner IStyleOwner.AmbientParent
		{
			get { return null; }
		}

		bool IStyleOwner.HasStyle
		{
			get { return _style != null; }
		}

		Style IStyleOwner.Style
		{
			get { return _style; }
		}

		/// <summary>
		/// Notifications from owned collections are accepted and ignored.
		/// </summary>
		void ICollectionOwner.OnClear(object collection)
		{
		}

		void ICollectionOwner.OnClearComplete(object collection)
		{
		}

		void ICollectionOwner.OnInsert(object collection, int index, object item)
		{
		}

		void ICollectionOwner.OnInsertComplete(object collection, int index, object item)
		{
		}

		void ICollectionOwner.OnRemove(object collection, int index, object item)
		{
		}

		void ICollectionOwner.OnRemoveComplete(object collection, int index, object item)
		{
		}

		void ICollectionOwner.OnSet(object collection, int index, object oldItem, object newItem)
		{
		}

		void ICollectionOwner.OnSetComplete(object collection, int index, object oldItem, object newItem)
		{
		}

		/// <summary>
		/// Returns the same VersionPair instance as FormatVersion.
		/// </summary>
		VersionPair IFormatVersioned.GetVersionNumberValue()
		{
			return FormatVersion;
		}

		/// <summary>
		/// The native serialization interface forwards to the virtual NS_ methods, which derived
		/// classes override.
		/// </summary>
		void IC1NativeSerializable.Serialize(NativeWriter nser)
		{
			NS_Serialize(nser);
		}

		void IC1NativeSerializable.Deserialize(NativeReader ndes)
		{
			NS_Deserialize(ndes);
		}
		#endregion

		#region FontCollector
		/// <summary>
		/// Groups fonts by family name, each name mapping to a list of distinct Font objects. The
		/// document fills it through the Add* methods, and callers query it with FindFontMatch or
		/// flatten it with ToFontArray.
		/// </summary>
		internal class FontCollector
		{
			private Hashtable fonts = new Hashtable();

			public FontCollector()
			{
			}

			public Font FindFont(string name, float size, bool bold, bool italic)
			{
				return this.FindFontMatch(name, size, bold, italic, false, false);
			}

			/// <summary>
			/// Only fonts with the same bold and italic qualify. The score is the size difference
			/// plus 0.3 when underline or strikeout differs; it must stay below 0.6, the lowest
			/// wins, and a tie keeps the earlier font. Example: asking for 10 against a plain 10.5
			/// (0.5) and an underlined 10 (0.3) returns the underlined one; asking for 12 returns
			/// null.
			/// </summary>
			public Font FindFontMatch(string name, float size, bool bold, bool italic, bool underline, bool strikeout)
			{
				if (!fonts.Contains(name))
					return null;

				ArrayList list = (ArrayList)fonts[name];
				float bestDelta = float.MaxValue;
				Font best = null;
				foreach (Font font in list)
				{
					float delta = Math.Abs(font.Size - size);
					if (bold == font.Bold && italic == font.Italic)
					{
						if (underline != font.Underline || strikeout != font.Strikeout)
							delta += 0.3f;
						if (bestDelta > delta && delta < 0.6f)
						{
							best = font;
							bestDelta = delta;
						}
					}
				}
				return best;
			}

			public void AddFont(Font font)
			{
				// Any exception is swallowed, including the one raised when a null font's name is
				// read, so null inputs are simply ignored.
				try
				{
					// A font equal to one already listed is not added twice; Contains uses the
					// Font's own equality.
					if (fonts.Contains(font.Name))
					{
						ArrayList list = (ArrayList)fonts[font.Name];
						if (!list.Contains(font))
							list.Add(font);
					}
					else
					{
						ArrayList list = new ArrayList();
						list.Add(font);
						fonts.Add(font.Name, list);
					}
				}
				catch
				{
				}
			}

			public void AddStyleFonts(Style style)
			{
				// Reads the style's own font through GetPropValueNoDef, then recurses into child
				// styles so the whole style tree is covered.
				Font font = style.GetPropValueNoDef(FontPropId, null) as Font;
				if (font != null)
					this.AddFont(font);
				if (style.HasChildren)
				{
					foreach (Style child in style.Children)
						this.AddStyleFonts(child);
				}
			}

			public void AddRenderObjectFonts(RenderObject ro)
			{
				// Each render object adds its own fonts by calling back into this collector.
				ro.GetFonts(this);
			}

			public void AddCollectionFonts(RenderObjectCollection objects)
			{
				foreach (RenderObject ro in objects)
					this.AddRenderObjectFonts(ro);
			}

			public void AddLayoutFonts(PageLayout layout)
			{
				// Covers the header, the footer and both background objects of one layout.
				if (layout.Header != null)
					this.AddRenderObjectFonts(layout.Header);
				if (layout.FooterBackground != null)
					this.AddRenderObjectFonts(layout.FooterBackground);
				if (layout.Footer != null)
					this.AddRenderObjectFonts(layout.Footer);
				if (layout.HeaderBackground != null)
					this.AddRenderObjectFonts(layout.HeaderBackground);
			}

			public Font[] ToFontArray()
			{
				ArrayList all = new ArrayList();
				// The result order follows Hashtable enumeration, which is unspecified.
				foreach (ArrayList list in fonts.Values)
					all.AddRange(list);
				return (Font[])all.ToArray(typeof(Font));
			}
		}
		#endregion
	}
}
