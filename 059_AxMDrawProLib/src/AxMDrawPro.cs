/*
 * Hosts a COM ActiveX drawing control inside a Windows Forms AxHost, so it can be placed on a form
 * and driven from .NET code. The base constructor receives the class id, and AttachInterfaces
 * casts the object from GetOcx() to _DMDrawPro and stores it in ocx. CreateSink then connects an
 * AxMDrawProEventMulticaster to the control's _DMDrawProEvents connection point, and DetachSink
 * later disconnects it through the stored cookie. Every public property and method except Enabled
 * checks ocx first, throws InvalidActiveXStateException while it is null, and otherwise passes the
 * call straight to the COM interface. The internal RaiseOn methods invoke whichever .NET handlers
 * are currently subscribed to each event.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using MDrawProLib;

namespace AxMDrawProLib {
	/// <summary>
	/// This class id is the same string the constructor passes to the base class, so if one changes
	/// the other must change with it.
	/// </summary>
	[AxHost.Clsid("{32308000-644d-a583-ad61-00403333ec93}")]
	[DefaultEvent("Scroll"), DesignTimeVisible(true)]
	public class AxMDrawPro : AxHost
	{
		/// <summary>
		/// The control's dispatch interface. It stays null until AttachInterfaces succeeds, and it
		/// stays null if the cast there throws, because that exception is caught. The guard at the
		/// top of each forwarding member tests this field.
		/// </summary>
		private MDrawProLib._DMDrawPro ocx;
		/// <summary>
		/// The sink object that CreateSink builds with a back-reference to this wrapper. Holding it
		/// in a field keeps it referenced for as long as the wrapper lives.
		/// </summary>
		private AxMDrawProEventMulticaster eventMulticaster;
		/// <summary>
		/// The connection returned when CreateSink connects the sink to ocx. DetachSink disconnects
		/// through it. It is still null if CreateSink failed before this assignment.
		/// </summary>
		private AxHost.ConnectionPointCookie cookie;
		/// <summary>
		/// Backing delegate for MouseWheelEvent. The explicit add and remove accessors combine
		/// handlers into it, and RaiseOnMouseWheelEvent invokes it.
		/// </summary>
		private _DMDrawProEvents_MouseWheelEventHandler MouseWheelEventHandler;
		/// <summary>
		/// Backing delegate for DropFile. It is changed only by that event's accessors and invoked
		/// only by RaiseOnDropFile.
		/// </summary>
		private _DMDrawProEvents_DropFileEventHandler DropFileEventHandler;
		/// <summary>
		/// Backing delegate for Export. Its accessors and RaiseOnExport are the only code that uses
		/// it.
		/// </summary>
		private _DMDrawProEvents_ExportEventHandler ExportEventHandler;
		/// <summary>
		/// Backing delegate for OnHotSpot. The raise method is named RaiseOnOnHotSpot because the
		/// "RaiseOn" prefix is added to the event name.
		/// </summary>
		private _DMDrawProEvents_OnHotSpotEventHandler OnHotSpotEventHandler;
		/// <summary>
		/// Backing delegate for HitObject, invoked by RaiseOnHitObject.
		/// </summary>
		private _DMDrawProEvents_HitObjectEventHandler HitObjectEventHandler;
		/// <summary>
		/// Backing delegate for Change, invoked by RaiseOnChange.
		/// </summary>
		private _DMDrawProEvents_ChangeEventHandler ChangeEventHandler;

		/// <summary>
		/// Hands the class id to AxHost, which uses it to create the COM object. ocx is still null
		/// when this constructor returns, so any forwarding member called at that point throws.
		/// </summary>
		public AxMDrawPro() : base("32308000-644d-a583-ad61-00403333ec93") {
			// Registers AboutBox with AxHost so the base class can show the control's about box.
			// AboutBox itself throws if it is invoked before ocx is assigned.
			this.SetAboutBoxDelegate(new AxHost.AboutBoxDelegate(AboutBox));
		}
		/// <summary>
		/// This is the template for the forwarding properties below. DispId must equal the id of
		/// the same member on the COM dispatch interface. Hidden serialization stops the designer
		/// from writing assignments for this property into form initialization code.
		/// </summary>
		[DispId(1), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Version {
			get {
				// The string passed to the exception is the member name it reports, together with
				// the PropertyGet or PropertySet kind. When a property is renamed, its string must
				// be renamed too, or errors will name the wrong member.
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Version;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Version", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Version = value;
			}
		}
		/// <summary>
		/// ComAliasName records that the COM side uses StdPicture while .NET callers see a
		/// System.Drawing.Image, so both accessors convert across that boundary.
		/// </summary>
		[DispId(2), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image Picture {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Picture", AxHost.ActiveXInvokeKind.PropertyGet);
				// Casting the control's picture to object matches the parameter type of the AxHost
				// helper, which turns the COM picture into an Image. The result is then cast to
				// Image for the property type.
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.Picture);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Picture", AxHost.ActiveXInvokeKind.PropertySet);
				// The AxHost helper turns the Image into a COM picture, and the result is cast to
				// the StdPicture interop type that the ocx property declares.
				ocx.Picture = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// Uses the same Image-to-COM-picture conversion as Picture, but reads and writes the
		/// control's PictureClip slot.
		/// </summary>
		[DispId(3), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image PictureClip {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureClip", AxHost.ActiveXInvokeKind.PropertyGet);
				// The conversion runs again on every read, so each get converts whatever picture
				// the control currently holds.
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.PictureClip);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureClip", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureClip = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// Uses the same picture conversion pair as Picture and PictureClip, applied to the
		/// PictureImage slot.
		/// </summary>
		[DispId(4), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image PictureImage {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureImage", AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.PictureImage);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureImage", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureImage = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// The enum type comes from the interop library, and its value is passed through unchanged.
		/// This wrapper does no range check, so any integer cast to C_PictureType reaches the
		/// control as is.
		/// </summary>
		[DispId(5), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_PictureType PictureType {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureType", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PictureType;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureType", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureType = value;
			}
		}
		/// <summary>
		/// A .NET bool whose conversion to the COM boolean type is left to interop marshalling.
		/// This class adds no logic of its own here.
		/// </summary>
		[DispId(6), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool PictureChanged {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureChanged", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PictureChanged;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureChanged", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureChanged = value;
			}
		}
		/// <summary>
		/// PicXOfs, PicYOfs, PicXSize and PicYSize are float-valued, unlike the int PicLeft to
		/// PicHeight group further down. Neither group is rounded or converted in this wrapper.
		/// </summary>
		[DispId(7), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float PicXOfs {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicXOfs", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicXOfs;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicXOfs", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicXOfs = value;
			}
		}
		/// <summary>
		/// Paired with PicXOfs. The two are read and written through separate dispatch calls, so
		/// setting both takes two round trips to the control.
		/// </summary>
		[DispId(8), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float PicYOfs {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicYOfs", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicYOfs;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicYOfs", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicYOfs = value;
			}
		}
		/// <summary>
		/// Float width, forwarded as is. Nothing here relates it to PicWidth, which is a separate
		/// int property with its own DispId.
		/// </summary>
		[DispId(9), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float PicXSize {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicXSize", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicXSize;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicXSize", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicXSize = value;
			}
		}
		/// <summary>
		/// The float counterpart of PicXSize for the vertical axis.
		/// </summary>
		[DispId(10), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float PicYSize {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicYSize", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicYSize;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicYSize", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicYSize = value;
			}
		}
		/// <summary>
		/// Integer position, distinct from the float PicXOfs. The wrapper does not convert between
		/// the two, so a maintainer must not assume they share units.
		/// </summary>
		[DispId(11), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PicLeft {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicLeft", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicLeft;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicLeft", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicLeft = value;
			}
		}
		/// <summary>
		/// The int counterpart of PicLeft for the vertical axis, with the same pass-through
		/// behavior.
		/// </summary>
		[DispId(12), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PicTop {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicTop", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicTop;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicTop", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicTop = value;
			}
		}
		/// <summary>
		/// An int size, forwarded without validation. A zero or negative value is passed to the
		/// control unchanged.
		/// </summary>
		[DispId(13), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PicWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicWidth = value;
			}
		}
		/// <summary>
		/// The vertical counterpart of PicWidth. As with PicWidth, no bounds are enforced on this
		/// side.
		/// </summary>
		[DispId(14), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PicHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PicHeight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicHeight = value;
			}
		}
		/// <summary>
		/// OrigWidth and OrigHeight are float values with both get and set exposed. This wrapper
		/// does not make them read-only.
		/// </summary>
		[DispId(15), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float OrigWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OrigWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.OrigWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OrigWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.OrigWidth = value;
			}
		}
		/// <summary>
		/// The vertical partner of OrigWidth, kept as a separate dispatch member.
		/// </summary>
		[DispId(16), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float OrigHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OrigHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.OrigHeight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OrigHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.OrigHeight = value;
			}
		}
		/// <summary>
		/// A plain int, so any combination of bits is forwarded as is. This class defines no named
		/// constants for it.
		/// </summary>
		[DispId(17), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int PictureOptions {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureOptions", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PictureOptions;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureOptions", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureOptions = value;
			}
		}
		/// <summary>
		/// Typed as short, so callers holding an int must cast it explicitly. The value must lie in
		/// -32768 to 32767 to be representable at all.
		/// </summary>
		[DispId(18), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short HitSensitivity {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HitSensitivity", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.HitSensitivity;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HitSensitivity", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.HitSensitivity = value;
			}
		}
		/// <summary>
		/// The COM side stores colors as a UInt32 OLE color, as ComAliasName shows. On each access
		/// GetColorFromOleColor and GetOleColorFromColor convert between that and
		/// System.Drawing.Color, so a Color that maps to an OLE color does not need to come back as
		/// an identical Color instance.
		/// </summary>
		[DispId(19), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color PicBackColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.PicBackColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicBackColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicBackColor = GetOleColorFromColor(value);;
			}
		}
		/// <summary>
		/// Uses the same OLE color conversion as PicBackColor.
		/// </summary>
		[DispId(20), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color PicBorderColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicBorderColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.PicBorderColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PicBorderColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PicBorderColor = GetOleColorFromColor(value);;
			}
		}
		/// <summary>
		/// Returns the interop enum C_ScrollBars, qualified by namespace so it cannot be confused
		/// with the Windows Forms ScrollBars type imported by the using directive at the top.
		/// </summary>
		[DispId(21), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_ScrollBars ScrollBars {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollBars", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ScrollBars;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollBars", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ScrollBars = value;
			}
		}
		/// <summary>
		/// A boolean scrolling option forwarded to the control. The Windows Forms scroll state of
		/// the host is not touched here.
		/// </summary>
		[DispId(22), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ScrollCheck {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollCheck", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ScrollCheck;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollCheck", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ScrollCheck = value;
			}
		}
		/// <summary>
		/// Another interop enum for scrolling. The value passes straight through without any
		/// mapping.
		/// </summary>
		[DispId(23), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_ScrollMouse ScrollMouse {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollMouse", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ScrollMouse;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollMouse", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ScrollMouse = value;
			}
		}
		/// <summary>
		/// A boolean passed through. Keyboard handling seen by .NET code still arrives through the
		/// KeyDownEvent, KeyUpEvent and KeyPressEvent events declared below.
		/// </summary>
		[DispId(24), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ScrollKeyboard {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollKeyboard", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ScrollKeyboard;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ScrollKeyboard", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ScrollKeyboard = value;
			}
		}
		/// <summary>
		/// The property name GridShow and its type C_GridStyle differ, so code that switches on the
		/// value must use the C_GridStyle members.
		/// </summary>
		[DispId(25), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_GridStyle GridShow {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridShow", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.GridShow;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridShow", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.GridShow = value;
			}
		}
		/// <summary>
		/// A boolean passed through with no coupling to GridWidth or GridHeight in this class.
		/// </summary>
		[DispId(26), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool GridAlign {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridAlign", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.GridAlign;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridAlign", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.GridAlign = value;
			}
		}
		/// <summary>
		/// The grid dimensions are short values. Callers with int sizes must cast, and values
		/// outside the short range cannot be passed.
		/// </summary>
		[DispId(27), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short GridWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.GridWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.GridWidth = value;
			}
		}
		/// <summary>
		/// The vertical grid size, typed and forwarded like GridWidth.
		/// </summary>
		[DispId(28), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short GridHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.GridHeight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GridHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.GridHeight = value;
			}
		}
		/// <summary>
		/// A float size, forwarded unchanged.
		/// </summary>
		[DispId(29), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float MarkerSize {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MarkerSize", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MarkerSize;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MarkerSize", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MarkerSize = value;
			}
		}
		/// <summary>
		/// Although it is named as a cursor, it is typed as a picture and round-trips through the
		/// Image helpers. It is not a Windows Forms Cursor.
		/// </summary>
		[DispId(30), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image MouseCursor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MouseCursor", AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.MouseCursor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MouseCursor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MouseCursor = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// This setter writes only the ocx property. The Cursor property inherited from Control is
		/// left unchanged by this code.
		/// </summary>
		[DispId(31), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_MousePointer MousePointer {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.MousePointer;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("MousePointer", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.MousePointer = value;
			}
		}
		/// <summary>
		/// The interop enum C_AutoScale is forwarded as is. This code does not link it to Windows
		/// Forms auto-scaling.
		/// </summary>
		[DispId(32), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_AutoScale AutoScale {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoScale", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.AutoScale;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("AutoScale", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.AutoScale = value;
			}
		}
		/// <summary>
		/// The drop behavior selected here is the control's own. Files it reports come back through
		/// the DropFile event.
		/// </summary>
		[DispId(33), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_DropMode DropMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DropMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DropMode;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DropMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DropMode = value;
			}
		}
		/// <summary>
		/// Exposed as CtlEditMode but forwarded to ocx.EditMode. The exception text uses the
		/// wrapper name CtlEditMode, not the COM name.
		/// </summary>
		[DispId(34), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_EditMode CtlEditMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlEditMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EditMode;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlEditMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EditMode = value;
			}
		}
		/// <summary>
		/// An integer of flags, forwarded unchanged. This class gives the individual bits no names.
		/// </summary>
		[DispId(35), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int EditFlags {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EditFlags", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EditFlags;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EditFlags", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EditFlags = value;
			}
		}
		/// <summary>
		/// The RaiseOn methods in this class never read this mask. Each of them raises its .NET
		/// event whenever it is called and a handler is subscribed.
		/// </summary>
		[DispId(36), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int EventMask {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EventMask", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.EventMask;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("EventMask", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.EventMask = value;
			}
		}
		/// <summary>
		/// A boolean toggle passed through. Related notifications surface through the OnHotSpot
		/// event.
		/// </summary>
		[DispId(37), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool HotSpots {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HotSpots", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.HotSpots;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("HotSpots", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.HotSpots = value;
			}
		}
		/// <summary>
		/// The boolean Redraw and the enum Repaint below are separate dispatch members. Setting one
		/// does not set the other in this wrapper.
		/// </summary>
		[DispId(38), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool Redraw {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Redraw;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Redraw", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Redraw = value;
			}
		}
		/// <summary>
		/// An enum-typed member forwarded without conversion.
		/// </summary>
		[DispId(39), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_Repaint Repaint {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Repaint", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Repaint;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Repaint", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Repaint = value;
			}
		}
		/// <summary>
		/// The interop enum C_OpenDraw is passed through unchanged.
		/// </summary>
		[DispId(40), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_OpenDraw OpenDraw {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OpenDraw", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.OpenDraw;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("OpenDraw", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.OpenDraw = value;
			}
		}
		/// <summary>
		/// A boolean passed through to the control.
		/// </summary>
		[DispId(41), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ShowInvisible {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowInvisible", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ShowInvisible;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ShowInvisible", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ShowInvisible = value;
			}
		}
		/// <summary>
		/// ClipLeft, ClipTop, ClipWidth and ClipHeight are float values with independent setters.
		/// Changing the clip region therefore takes up to four separate calls, each checked against
		/// ocx.
		/// </summary>
		[DispId(42), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float ClipLeft {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipLeft", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ClipLeft;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipLeft", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ClipLeft = value;
			}
		}
		/// <summary>
		/// The vertical origin of the clip set, forwarded like ClipLeft.
		/// </summary>
		[DispId(43), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float ClipTop {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipTop", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ClipTop;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipTop", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ClipTop = value;
			}
		}
		/// <summary>
		/// A float width, forwarded without checking that it is positive.
		/// </summary>
		[DispId(44), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float ClipWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ClipWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ClipWidth = value;
			}
		}
		/// <summary>
		/// The last of the four clip members, with the same guard and pass-through.
		/// </summary>
		[DispId(45), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float ClipHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ClipHeight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ClipHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ClipHeight = value;
			}
		}
		/// <summary>
		/// The Export rectangle members are ints, unlike the float Clip members. No conversion
		/// between the two groups happens here.
		/// </summary>
		[DispId(46), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExportLeft {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportLeft", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportLeft;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportLeft", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportLeft = value;
			}
		}
		/// <summary>
		/// The vertical origin of the export rectangle.
		/// </summary>
		[DispId(47), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExportTop {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportTop", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportTop;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportTop", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportTop = value;
			}
		}
		/// <summary>
		/// The export width, forwarded unchanged, including zero or negative values.
		/// </summary>
		[DispId(48), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExportWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportWidth = value;
			}
		}
		/// <summary>
		/// The export height, forwarded unchanged.
		/// </summary>
		[DispId(49), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExportHeight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportHeight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportHeight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportHeight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportHeight = value;
			}
		}
		/// <summary>
		/// An int of options passed through as is.
		/// </summary>
		[DispId(50), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ExportOptions {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportOptions", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportOptions;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportOptions", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportOptions = value;
			}
		}
		/// <summary>
		/// Browsable(false) hides this handle from the property grid. The value travels as a 32-bit
		/// int, as both the C# type and the ComAliasName show.
		/// </summary>
		[DispId(51), ComAliasName("System.Int32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual int ExportDC {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportDC", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ExportDC;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ExportDC", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ExportDC = value;
			}
		}
		/// <summary>
		/// A device-context handle carried as an int and hidden from the property grid. It is not
		/// the Windows Forms Handle property.
		/// </summary>
		[DispId(52), ComAliasName("System.Int32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual int hDC {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hDC", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.hDC;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hDC", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.hDC = value;
			}
		}
		/// <summary>
		/// A palette handle carried as an int. Like hDC it has a setter, so assigning it writes
		/// straight to the control.
		/// </summary>
		[DispId(53), ComAliasName("System.Int32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual int hPal {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hPal", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.hPal;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hPal", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.hPal = value;
			}
		}
		/// <summary>
		/// The interop enum C_DrawMode is forwarded unchanged.
		/// </summary>
		[DispId(54), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_DrawMode DrawMode {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawMode", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.DrawMode;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("DrawMode", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.DrawMode = value;
			}
		}
		/// <summary>
		/// The interop enum C_BackStyle is forwarded without mapping to any Control property.
		/// </summary>
		[DispId(55), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_BackStyle BackStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BackStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BackStyle = value;
			}
		}
		/// <summary>
		/// The Ctl prefix keeps this property from hiding Control.BackColor. It reads and writes
		/// ocx.BackColor through the OLE color conversion and does not change the inherited
		/// BackColor.
		/// </summary>
		[DispId(56), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color CtlBackColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlBackColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.BackColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlBackColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BackColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// Line, fill and text styling below are plain pass-throughs. Color members use the OLE
		/// conversion pair, and picture members use the Image helpers.
		/// </summary>
		[DispId(57), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_LineStyle LineStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LineStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LineStyle = value;
			}
		}
		/// <summary>
		/// A float line width, forwarded unchanged.
		/// </summary>
		[DispId(58), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float LineWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LineWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LineWidth = value;
			}
		}
		/// <summary>
		/// Converted between OLE color and Color on every access, like the other color members.
		/// </summary>
		[DispId(59), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color LineColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.LineColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LineColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LineColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// The interop enum C_FillStyle is forwarded unchanged.
		/// </summary>
		[DispId(60), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_FillStyle FillStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FillStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FillStyle = value;
			}
		}
		/// <summary>
		/// The fill color goes through the same OLE color conversion as LineColor.
		/// </summary>
		[DispId(61), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color FillColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.FillColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FillColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// A picture-typed member, so it goes through the Image and COM picture helpers rather than
		/// being passed raw.
		/// </summary>
		[DispId(62), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image FillPattern {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillPattern", AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.FillPattern);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FillPattern", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FillPattern = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// The font members are individual dispatch properties on the control and are separate from
		/// Control.Font. Setting Font on the wrapper does not route through them in this class.
		/// </summary>
		[DispId(63), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float FontOrient {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontOrient", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontOrient;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontOrient", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontOrient = value;
			}
		}
		/// <summary>
		/// Each font style flag is its own boolean property, so changing several styles takes
		/// several guarded calls.
		/// </summary>
		[DispId(64), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool FontBold {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontBold", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontBold;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontBold", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontBold = value;
			}
		}
		/// <summary>
		/// Forwarded like FontBold.
		/// </summary>
		[DispId(65), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool FontItalic {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontItalic", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontItalic;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontItalic", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontItalic = value;
			}
		}
		/// <summary>
		/// Forwarded like FontBold.
		/// </summary>
		[DispId(66), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool FontStrikethru {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontStrikethru", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontStrikethru;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontStrikethru", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontStrikethru = value;
			}
		}
		/// <summary>
		/// Forwarded like FontBold.
		/// </summary>
		[DispId(67), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool FontUnderline {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontUnderline", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontUnderline;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontUnderline", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontUnderline = value;
			}
		}
		/// <summary>
		/// A float size, passed through without validation.
		/// </summary>
		[DispId(68), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float FontSize {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontSize", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontSize;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontSize", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontSize = value;
			}
		}
		/// <summary>
		/// A float width, passed through without validation.
		/// </summary>
		[DispId(69), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float FontWidth {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontWidth", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontWidth;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontWidth", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontWidth = value;
			}
		}
		/// <summary>
		/// A string name passed as is. A null or empty string is not checked here.
		/// </summary>
		[DispId(70), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string FontName {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontName", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.FontName;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("FontName", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.FontName = value;
			}
		}
		/// <summary>
		/// Converted between OLE color and Color on every access.
		/// </summary>
		[DispId(71), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color TextColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.TextColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TextColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// The interop enum C_TextStyle is forwarded unchanged.
		/// </summary>
		[DispId(72), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_TextStyle TextStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TextStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TextStyle = value;
			}
		}
		/// <summary>
		/// The horizontal and vertical alignment values use distinct interop enums, C_TextHAlign
		/// and C_TextVAlign.
		/// </summary>
		[DispId(73), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_TextHAlign TextHAlign {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextHAlign", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TextHAlign;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextHAlign", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TextHAlign = value;
			}
		}
		/// <summary>
		/// The vertical partner of TextHAlign.
		/// </summary>
		[DispId(74), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_TextVAlign TextVAlign {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextVAlign", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TextVAlign;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TextVAlign", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TextVAlign = value;
			}
		}
		/// <summary>
		/// Exposed as CtlText so it does not hide Control.Text. It forwards to ocx.Text, so the
		/// inherited Text property and this one are independent.
		/// </summary>
		[DispId(75), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string CtlText {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlText", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Text;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlText", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Text = value;
			}
		}
		/// <summary>
		/// An int forwarded unchanged. Many Obj members that follow are likewise plain get/set
		/// pass-throughs on the control.
		/// </summary>
		[DispId(76), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int Current {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Current", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Current;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Current", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Current = value;
			}
		}
		/// <summary>
		/// A short set directly on the control. This wrapper does nothing extra when it is
		/// assigned.
		/// </summary>
		[DispId(77), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short Action {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Action", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Action;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Action", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Action = value;
			}
		}
		/// <summary>
		/// An int forwarded without validation.
		/// </summary>
		[DispId(78), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjNumber {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjNumber", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjNumber;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjNumber", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjNumber = value;
			}
		}
		/// <summary>
		/// A string forwarded as is.
		/// </summary>
		[DispId(79), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string ObjTag {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTag", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjTag;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTag", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjTag = value;
			}
		}
		/// <summary>
		/// A string forwarded as is. This wrapper neither checks nor resolves it.
		/// </summary>
		[DispId(80), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string ObjURL {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjURL", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjURL;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjURL", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjURL = value;
			}
		}
		/// <summary>
		/// Typed as short, so callers must cast int values.
		/// </summary>
		[DispId(81), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjType {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjType", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjType;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjType", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjType = value;
			}
		}
		/// <summary>
		/// A short forwarded unchanged.
		/// </summary>
		[DispId(82), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjStatus {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjStatus", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjStatus;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjStatus", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjStatus = value;
			}
		}
		/// <summary>
		/// A boolean forwarded unchanged. It is unrelated to the Visible property inherited from
		/// Control.
		/// </summary>
		[DispId(83), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ObjVisible {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjVisible", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjVisible;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjVisible", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjVisible = value;
			}
		}
		/// <summary>
		/// A short forwarded unchanged.
		/// </summary>
		[DispId(84), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjHotSpot {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjHotSpot", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjHotSpot;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjHotSpot", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjHotSpot = value;
			}
		}
		/// <summary>
		/// A boolean forwarded unchanged.
		/// </summary>
		[DispId(85), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ObjSelected {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjSelected", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjSelected;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjSelected", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjSelected = value;
			}
		}
		/// <summary>
		/// A boolean forwarded unchanged.
		/// </summary>
		[DispId(86), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool ObjOpened {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjOpened", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjOpened;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjOpened", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjOpened = value;
			}
		}
		/// <summary>
		/// A float rotation forwarded as given. No normalization of the value happens here.
		/// </summary>
		[DispId(87), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual float ObjRotation {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjRotation", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjRotation;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjRotation", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjRotation = value;
			}
		}
		/// <summary>
		/// A short forwarded unchanged.
		/// </summary>
		[DispId(88), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjMove {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjMove", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjMove;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjMove", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjMove = value;
			}
		}
		/// <summary>
		/// ObjLeft, ObjTop, ObjRight and ObjBottom are ints given as edges, not as a position plus
		/// width and height, and each has its own setter.
		/// </summary>
		[DispId(89), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjLeft {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjLeft", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjLeft;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjLeft", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjLeft = value;
			}
		}
		/// <summary>
		/// The top edge, forwarded like ObjLeft.
		/// </summary>
		[DispId(90), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjTop {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTop", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjTop;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTop", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjTop = value;
			}
		}
		/// <summary>
		/// The right edge, forwarded like ObjLeft.
		/// </summary>
		[DispId(91), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjRight {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjRight", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjRight;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjRight", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjRight = value;
			}
		}
		/// <summary>
		/// The bottom edge. Nothing here checks that it is greater than ObjTop.
		/// </summary>
		[DispId(92), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjBottom {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjBottom", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjBottom;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjBottom", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjBottom = value;
			}
		}
		/// <summary>
		/// The interop enum C_GradientStyle is forwarded unchanged.
		/// </summary>
		[DispId(93), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_GradientStyle GradientStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GradientStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.GradientStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("GradientStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.GradientStyle = value;
			}
		}
		/// <summary>
		/// Converted through the picture helpers, like Picture.
		/// </summary>
		[DispId(94), ComAliasName("StdType.StdPicture"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Image BackPicture {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackPicture", AxHost.ActiveXInvokeKind.PropertyGet);
				return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.BackPicture);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackPicture", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BackPicture = (StdType.StdPicture)GetIPictureFromPicture(value);;
			}
		}
		/// <summary>
		/// The interop enum C_BackPictureAlignment is forwarded unchanged.
		/// </summary>
		[DispId(95), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_BackPictureAlignment BackPictureAlignment {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackPictureAlignment", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BackPictureAlignment;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BackPictureAlignment", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BackPictureAlignment = value;
			}
		}
		/// <summary>
		/// A boolean forwarded unchanged. It is not the Windows Forms transparency support.
		/// </summary>
		[DispId(96), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool TransparentBackground {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TransparentBackground", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.TransparentBackground;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("TransparentBackground", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.TransparentBackground = value;
			}
		}
		/// <summary>
		/// A string forwarded as is.
		/// </summary>
		[DispId(97), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string WebTargetFrame {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebTargetFrame", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WebTargetFrame;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebTargetFrame", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WebTargetFrame = value;
			}
		}
		/// <summary>
		/// A string forwarded as is.
		/// </summary>
		[DispId(98), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string WebURLBase {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebURLBase", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.WebURLBase;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebURLBase", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.WebURLBase = value;
			}
		}
		/// <summary>
		/// A string forwarded unchanged. No path check happens in this wrapper.
		/// </summary>
		[DispId(99), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual string PictureFileName {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureFileName", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PictureFileName;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureFileName", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureFileName = value;
			}
		}
		/// <summary>
		/// DispIds jump here from 99 to 140. The ids come from the COM interface and need not be
		/// contiguous, so they must never be renumbered.
		/// </summary>
		[DispId(140), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short PictureTarget {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureTarget", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.PictureTarget;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("PictureTarget", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.PictureTarget = value;
			}
		}
		/// <summary>
		/// A short count forwarded unchanged. It is settable here as well as readable.
		/// </summary>
		[DispId(141), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjTagsCount {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTagsCount", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjTagsCount;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjTagsCount", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjTagsCount = value;
			}
		}
		/// <summary>
		/// An int forwarded unchanged.
		/// </summary>
		[DispId(144), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int LinkLabel {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LinkLabel", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.LinkLabel;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("LinkLabel", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.LinkLabel = value;
			}
		}
		/// <summary>
		/// A short forwarded unchanged.
		/// </summary>
		[DispId(150), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short ObjShadow {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadow", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjShadow;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadow", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjShadow = value;
			}
		}
		/// <summary>
		/// Converted between OLE color and Color like the other color members.
		/// </summary>
		[DispId(151), ComAliasName("System.UInt32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual System.Drawing.Color ObjShadowColor {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowColor", AxHost.ActiveXInvokeKind.PropertyGet);
				return GetColorFromOleColor(ocx.ObjShadowColor);
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowColor", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjShadowColor = GetOleColorFromColor(value);
			}
		}
		/// <summary>
		/// An int offset forwarded unchanged. Negative values are passed through.
		/// </summary>
		[DispId(152), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjShadowOfsX {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowOfsX", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjShadowOfsX;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowOfsX", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjShadowOfsX = value;
			}
		}
		/// <summary>
		/// The vertical offset, forwarded like ObjShadowOfsX.
		/// </summary>
		[DispId(153), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual int ObjShadowOfsY {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowOfsY", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.ObjShadowOfsY;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjShadowOfsY", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.ObjShadowOfsY = value;
			}
		}
		/// <summary>
		/// A short forwarded unchanged.
		/// </summary>
		[DispId(154), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual short UndoLevels {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UndoLevels", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.UndoLevels;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UndoLevels", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.UndoLevels = value;
			}
		}
		/// <summary>
		/// A boolean forwarded unchanged.
		/// </summary>
		[DispId(155), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual bool UndoGrouping {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UndoGrouping", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.UndoGrouping;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("UndoGrouping", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.UndoGrouping = value;
			}
		}
		/// <summary>
		/// This is the only property here that overrides a Control member instead of adding a new
		/// one. A negative DispId marks a standard OLE property id, and Browsable(true) keeps it in
		/// the property grid.
		/// </summary>
		[DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden), DispId(-514), Browsable(true)]
		public override bool Enabled {
			get {
				// The control is read only when ocx exists and PropsValid() reports the stored
				// property state valid. Otherwise the base value is returned, so reading Enabled
				// before the COM object is attached never throws.
				if (ocx != null && base.PropsValid())
					return ocx.Enabled;
				else
					return base.Enabled;
			}
			set {
				// The base value is set first, so the Control keeps the value even when ocx is
				// null. For example, setting false with ocx null updates only base.Enabled, and
				// nothing in this class pushes it to the control later.
				base.Enabled = value;
				if (ocx != null) 
					ocx.Enabled = value;
			}
		}
		/// <summary>
		/// The control's own window handle, carried as an int and hidden from the property grid. It
		/// is separate from the Control.Handle of this host.
		/// </summary>
		[DispId(-515), ComAliasName("System.Int32"), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		[Browsable(false)]
		public virtual int hWnd {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.hWnd;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("hWnd", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.hWnd = value;
			}
		}
		/// <summary>
		/// Bindable(true) marks the property as suitable for data binding. Its get and set still
		/// throw while ocx is null.
		/// </summary>
		[Bindable(true)]
		[DispId(-520), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_Appearance Appearance {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.Appearance;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("Appearance", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.Appearance = value;
			}
		}
		/// <summary>
		/// The interop enum C_BorderStyle is forwarded. The Bindable attribute and the null guard
		/// work as for Appearance.
		/// </summary>
		[Bindable(true)]
		[DispId(-504), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
		public virtual MDrawProLib.C_BorderStyle BorderStyle {
			get {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertyGet);
				return ocx.BorderStyle;
			}
			set {
				if (ocx == null) throw new AxHost.InvalidActiveXStateException("BorderStyle", AxHost.ActiveXInvokeKind.PropertySet);
				ocx.BorderStyle = value;
			}
		}
		/// <summary>
		/// This is the delegate target registered in the constructor. Because it throws while ocx
		/// is null, asking for the about box before attachment fails with
		/// InvalidActiveXStateException.
		/// </summary>
		public virtual void AboutBox() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AboutBox", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AboutBox();
		}
		/// <summary>
		/// The Ctl prefix keeps it from hiding Control.Refresh. It calls only ocx.Refresh and does
		/// not run the inherited repaint.
		/// </summary>
		public virtual void CtlRefresh() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlRefresh", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Refresh();
		}
		/// <summary>
		/// nLevel is marked Optional and passed to the control unchanged. The short result is
		/// returned without being checked.
		/// </summary>
		public virtual short Redo([Optional] object nLevel) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Redo", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.Redo(nLevel);
		}
		/// <summary>
		/// Mirrors Redo with the same optional level argument and the same unchecked short result.
		/// </summary>
		public virtual short Undo([Optional] object nLevel) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Undo", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.Undo(nLevel);
		}
		/// <summary>
		/// Takes the COM StdPicture type rather than an Image, so a caller holding an Image must
		/// convert it first. The returned picture is turned back into an Image.
		/// </summary>
		public virtual System.Drawing.Image Vectorize(StdType.StdPicture pPicture, int nMinPointSize) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Vectorize", AxHost.ActiveXInvokeKind.MethodInvoke);
			return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.Vectorize(pPicture, nMinPointSize));
		}
		/// <summary>
		/// Follows Vectorize's pattern: a StdPicture goes in, an Image comes out, and both noise
		/// values are forwarded unchanged.
		/// </summary>
		public virtual System.Drawing.Image NoiseReduction(StdType.StdPicture pPicture, int nXNoise, int nYNoise) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("NoiseReduction", AxHost.ActiveXInvokeKind.MethodInvoke);
			return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.NoiseReduction(pPicture, nXNoise, nYNoise));
		}
		/// <summary>
		/// The same picture-in, Image-out pattern, with the color count forwarded as given.
		/// </summary>
		public virtual System.Drawing.Image ColorReduction(StdType.StdPicture pPicture, int nNumColors) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ColorReduction", AxHost.ActiveXInvokeKind.MethodInvoke);
			return (System.Drawing.Image)GetPictureFromIPicture((object)ocx.ColorReduction(pPicture, nNumColors));
		}
		/// <summary>
		/// Every rectangle and minimum argument is forwarded in order, and the optional nParam is
		/// forwarded unchanged. The int result comes straight from the control.
		/// </summary>
		public virtual int ArrangeObjects(int oBJHANDLE, int left, int top, int right, int bottom, int minX, int minY, short mode, [Optional] object nParam) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ArrangeObjects", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.ArrangeObjects(oBJHANDLE, left, top, right, bottom, minX, minY, mode, nParam);
		}
		/// <summary>
		/// parArr is passed by reference as an object, so the control can replace what the caller's
		/// variable refers to.
		/// </summary>
		public virtual int GetParamsEx(int parFirst, int parNum, ref object parArr, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetParamsEx", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.GetParamsEx(parFirst, parNum, ref parArr, crdType);
		}
		/// <summary>
		/// Takes a raw OLE color as a uint but returns a System.Drawing.Color, so the input and
		/// output are in different forms. Only the result goes through GetColorFromOleColor.
		/// </summary>
		public virtual System.Drawing.Color ChooseColor(uint clDefColor) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ChooseColor", AxHost.ActiveXInvokeKind.MethodInvoke);
			return GetColorFromOleColor(ocx.ChooseColor(clDefColor));
		}
		/// <summary>
		/// Writes to a file identified by an int handle rather than a path. The file-name variant
		/// is SavePicture further down.
		/// </summary>
		public virtual void SavePictureToFile(int fHandle, short nPicSrc, [Optional] object nPicType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SavePictureToFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SavePictureToFile(fHandle, nPicSrc, nPicType);
		}
		/// <summary>
		/// The handle-based load. It returns the control's short result without checking it.
		/// </summary>
		public virtual short LoadPictureFromFile(int fHandle, short nPicDst, [Optional] object nPicType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadPictureFromFile", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.LoadPictureFromFile(fHandle, nPicDst, nPicType);
		}
		/// <summary>
		/// The set_ and get_ pairs from here on are indexed COM properties exposed as methods,
		/// because C# cannot declare a non-default indexed property. Each call forwards both the
		/// index and the value.
		/// </summary>
		public virtual void set_ObjTagsValue(short nIndex, object param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ObjTagsValue", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ObjTagsValue(nIndex, param0);
		}
		/// <summary>
		/// Returns whatever object the control yields for the index. A bad index is handled by the
		/// control, not by this wrapper.
		/// </summary>
		public virtual object get_ObjTagsValue(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ObjTagsValue", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ObjTagsValue(nIndex);
		}
		/// <summary>
		/// Sets the name for an index. It has the same index handling as set_ObjTagsValue.
		/// </summary>
		public virtual void set_ObjTagsName(short nIndex, string param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ObjTagsName", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ObjTagsName(nIndex, param0);
		}
		/// <summary>
		/// The getter paired with set_ObjTagsName.
		/// </summary>
		public virtual string get_ObjTagsName(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ObjTagsName", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ObjTagsName(nIndex);
		}
		/// <summary>
		/// Only a getter exists for ClientHeight and ClientWidth. The optional nArea is forwarded
		/// unchanged.
		/// </summary>
		public virtual float get_ClientHeight([Optional] object nArea) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ClientHeight", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ClientHeight(nArea);
		}
		/// <summary>
		/// The width counterpart of get_ClientHeight.
		/// </summary>
		public virtual float get_ClientWidth([Optional] object nArea) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ClientWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ClientWidth(nArea);
		}
		/// <summary>
		/// Keyed by tag name rather than by numeric index, unlike the ObjTagsValue pair.
		/// </summary>
		public virtual void set_ObjTags(string tagName, object param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ObjTags", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ObjTags(tagName, param0);
		}
		/// <summary>
		/// The getter paired with set_ObjTags, with the same string key.
		/// </summary>
		public virtual object get_ObjTags(string tagName) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ObjTags", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ObjTags(tagName);
		}
		/// <summary>
		/// The Link pairs are indexed by a short. set_LinkObject stores an int value at that index.
		/// </summary>
		public virtual void set_LinkObject(short nIndex, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LinkObject", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LinkObject(nIndex, param0);
		}
		/// <summary>
		/// Reads the int stored for the link index.
		/// </summary>
		public virtual int get_LinkObject(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LinkObject", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LinkObject(nIndex);
		}
		/// <summary>
		/// Stores a short flag value for the link index.
		/// </summary>
		public virtual void set_LinkFlags(short nIndex, short param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LinkFlags", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LinkFlags(nIndex, param0);
		}
		/// <summary>
		/// Reads the short flag value for the link index.
		/// </summary>
		public virtual short get_LinkFlags(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LinkFlags", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LinkFlags(nIndex);
		}
		/// <summary>
		/// Stores a float length for the link index.
		/// </summary>
		public virtual void set_LinkLength(short nIndex, float param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LinkLength", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LinkLength(nIndex, param0);
		}
		/// <summary>
		/// Reads the float length for the link index.
		/// </summary>
		public virtual float get_LinkLength(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LinkLength", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LinkLength(nIndex);
		}
		/// <summary>
		/// Stores a float width for the link index.
		/// </summary>
		public virtual void set_LinkWidth(short nIndex, float param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LinkWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LinkWidth(nIndex, param0);
		}
		/// <summary>
		/// Reads the float width for the link index.
		/// </summary>
		public virtual float get_LinkWidth(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LinkWidth", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LinkWidth(nIndex);
		}
		/// <summary>
		/// Stores a short style value for the link index.
		/// </summary>
		public virtual void set_LinkStyle(short nIndex, short param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LinkStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LinkStyle(nIndex, param0);
		}
		/// <summary>
		/// Reads the short style value for the link index.
		/// </summary>
		public virtual short get_LinkStyle(short nIndex) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LinkStyle", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LinkStyle(nIndex);
		}
		/// <summary>
		/// The coordinate pairs below take an int index and carry int values in both directions.
		/// This wrapper does no conversion itself.
		/// </summary>
		public virtual void set_LogicToClientY(int index, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LogicToClientY", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LogicToClientY(index, param0);
		}
		/// <summary>
		/// Returns the control's value for the index as given.
		/// </summary>
		public virtual int get_LogicToClientY(int index) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LogicToClientY", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LogicToClientY(index);
		}
		/// <summary>
		/// The X-axis counterpart of set_LogicToClientY.
		/// </summary>
		public virtual void set_LogicToClientX(int index, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_LogicToClientX", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_LogicToClientX(index, param0);
		}
		/// <summary>
		/// The X-axis getter.
		/// </summary>
		public virtual int get_LogicToClientX(int index) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_LogicToClientX", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_LogicToClientX(index);
		}
		/// <summary>
		/// The ClientToLogic pair mirrors the LogicToClient pair with the same int index and value
		/// types.
		/// </summary>
		public virtual void set_ClientToLogicY(int index, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ClientToLogicY", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ClientToLogicY(index, param0);
		}
		/// <summary>
		/// Returns the control's value for the index.
		/// </summary>
		public virtual int get_ClientToLogicY(int index) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ClientToLogicY", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ClientToLogicY(index);
		}
		/// <summary>
		/// The X-axis setter.
		/// </summary>
		public virtual void set_ClientToLogicX(int index, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ClientToLogicX", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ClientToLogicX(index, param0);
		}
		/// <summary>
		/// The X-axis getter.
		/// </summary>
		public virtual int get_ClientToLogicX(int index) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ClientToLogicX", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ClientToLogicX(index);
		}
		/// <summary>
		/// Indexed by an int handle rather than a short index. The value is forwarded unchanged.
		/// </summary>
		public virtual void set_ObjCount(int hnd, int param0) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("set_ObjCount", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.set_ObjCount(hnd, param0);
		}
		/// <summary>
		/// Returns the control's int for the given handle.
		/// </summary>
		public virtual int get_ObjCount(int hnd) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("get_ObjCount", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.get_ObjCount(hnd);
		}
		/// <summary>
		/// The short flag argument is forwarded as given.
		/// </summary>
		public virtual void RotatePicture(short nFlags) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RotatePicture", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.RotatePicture(nFlags);
		}
		/// <summary>
		/// clBrdMask is a short mask, and the optional destination is forwarded unchanged. The
		/// control's short result is returned.
		/// </summary>
		public virtual short PasteFromClipboard(short clBrdMask, [Optional] object picDst) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("PasteFromClipboard", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.PasteFromClipboard(clBrdMask, picDst);
		}
		/// <summary>
		/// Mirrors PasteFromClipboard with an optional source argument.
		/// </summary>
		public virtual short CopyToClipboard(short clBrdMask, [Optional] object picSrc) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CopyToClipboard", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.CopyToClipboard(clBrdMask, picSrc);
		}
		/// <summary>
		/// Both coordinates and the coordinate type are forwarded. The short result is returned
		/// unchecked.
		/// </summary>
		public virtual short ObjectsHitTest(int posX, int posY, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("ObjectsHitTest", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.ObjectsHitTest(posX, posY, crdType);
		}
		/// <summary>
		/// The tag name, the value as an object, and the int options are passed through. The int
		/// result is returned.
		/// </summary>
		public virtual int FindObjectTags(string szTagName, object varTagVal, int nOptions) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("FindObjectTags", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.FindObjectTags(szTagName, varTagVal, nOptions);
		}
		/// <summary>
		/// Saves to a path string and returns the control's short result. A failure reported only
		/// through that value raises no exception in this wrapper.
		/// </summary>
		public virtual short SaveData(string szFlName) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SaveData", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.SaveData(szFlName);
		}
		/// <summary>
		/// The load counterpart of SaveData, with the same short-result handling.
		/// </summary>
		public virtual short LoadData(string szFlName) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadData", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.LoadData(szFlName);
		}
		/// <summary>
		/// targetFrame and hLNF are plain object parameters without Optional, so C# callers must
		/// supply both.
		/// </summary>
		public virtual short WebNavigate(string uRL, object targetFrame, object hLNF) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebNavigate", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.WebNavigate(uRL, targetFrame, hLNF);
		}
		/// <summary>
		/// Takes no arguments and returns the control's short result.
		/// </summary>
		public virtual short WebGoForward() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebGoForward", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.WebGoForward();
		}
		/// <summary>
		/// Mirrors WebGoForward.
		/// </summary>
		public virtual short WebGoBack() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("WebGoBack", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.WebGoBack();
		}
		/// <summary>
		/// The angle is a float, while the center point uses int coordinates qualified by crdType.
		/// </summary>
		public virtual void RotateObjects(int x, int y, float fAngle, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RotateObjects", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.RotateObjects(x, y, fAngle, crdType);
		}
		/// <summary>
		/// The offsets are passed by reference, so any values the control writes back appear in the
		/// caller's variables after the call.
		/// </summary>
		public virtual short MoveObjects(ref int ofsX, ref int ofsY, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("MoveObjects", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.MoveObjects(ref ofsX, ref ofsY, crdType);
		}
		/// <summary>
		/// parArr goes by value as an object here, while GetParams below takes a ref int. The two
		/// methods differ in how the data travels.
		/// </summary>
		public virtual int SetParams(int parFirst, int parNum, object parArr, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetParams", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.SetParams(parFirst, parNum, parArr, crdType);
		}
		/// <summary>
		/// parArr is passed by reference as an int, so the control can write into the caller's
		/// variable.
		/// </summary>
		public virtual int GetParams(int parFirst, int parNum, ref int parArr, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetParams", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.GetParams(parFirst, parNum, ref parArr, crdType);
		}
		/// <summary>
		/// The index, the point and the coordinate type are forwarded unchanged.
		/// </summary>
		public virtual void SetLinkPoint(short nIdx, int x, int y, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SetLinkPoint", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SetLinkPoint(nIdx, x, y, crdType);
		}
		/// <summary>
		/// The path-based counterpart of SavePictureToFile.
		/// </summary>
		public virtual void SavePicture(string sFName, short nPicSrc, [Optional] object nPicType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("SavePicture", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SavePicture(sFName, nPicSrc, nPicType);
		}
		/// <summary>
		/// The path-based counterpart of LoadPictureFromFile. It returns a short result.
		/// </summary>
		public virtual short LoadPicture(string sFName, short nPicDst, [Optional] object nPicType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("LoadPicture", AxHost.ActiveXInvokeKind.MethodInvoke);
			return ocx.LoadPicture(sFName, nPicDst, nPicType);
		}
		/// <summary>
		/// Links two objects by their int identifiers using a short link type.
		/// </summary>
		public virtual void CreateLink(int object1, int object2, short linkType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CreateLink", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.CreateLink(object1, object2, linkType);
		}
		/// <summary>
		/// The Ctl prefix keeps it from hiding Control.SetBounds. It takes left, top, right and
		/// bottom plus a coordinate type, and forwards them to ocx.SetBounds without moving the
		/// Windows Forms control.
		/// </summary>
		public virtual void CtlSetBounds(int left, int top, int right, int bottom, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("CtlSetBounds", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.SetBounds(left, top, right, bottom, crdType);
		}
		/// <summary>
		/// All four edges are passed by reference, so the caller's variables receive what the
		/// control writes.
		/// </summary>
		public virtual void GetBounds(ref int left, ref int top, ref int right, ref int bottom, short crdType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("GetBounds", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.GetBounds(ref left, ref top, ref right, ref bottom, crdType);
		}
		/// <summary>
		/// Forwards the int handle to the control for removal.
		/// </summary>
		public virtual void RemoveObject(int oBJHANDLE) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("RemoveObject", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.RemoveObject(oBJHANDLE);
		}
		/// <summary>
		/// Adds an object by short type alone.
		/// </summary>
		public virtual void AddObjectDefault(short objType) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddObjectDefault", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AddObjectDefault(objType);
		}
		/// <summary>
		/// Adds an object by short type with explicit edges given as left, top, right and bottom.
		/// </summary>
		public virtual void AddObject(short objType, int left, int top, int right, int bottom) {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("AddObject", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.AddObject(objType, left, top, right, bottom);
		}
		/// <summary>
		/// A parameterless call forwarded to the control.
		/// </summary>
		public virtual void Clear() {
			if (ocx == null) throw new AxHost.InvalidActiveXStateException("Clear", AxHost.ActiveXInvokeKind.MethodInvoke);
			ocx.Clear();
		}
		/// <summary>
		/// AxHost override that wires up events. It passes ocx to the connection point, so it
		/// relies on AttachInterfaces having assigned that field.
		/// </summary>
		protected override void CreateSink() {
			try {
				// The sink gets a reference to this wrapper and is stored in a field.
				eventMulticaster = new AxMDrawProEventMulticaster(this);
				// Connects the sink to the control's _DMDrawProEvents connection point. If this
				// throws, the empty catch leaves cookie unassigned and the .NET events receive
				// nothing from the control.
				cookie = new AxHost.ConnectionPointCookie(ocx, eventMulticaster, typeof(MDrawProLib._DMDrawProEvents));
			} 
			catch (Exception) {
			}
		}
		/// <summary>
		/// AxHost override that breaks the event connection made in CreateSink.
		/// </summary>
		protected override void DetachSink() {
			try {
				// If CreateSink never assigned cookie, this call throws and the catch absorbs the
				// exception, so detaching never lets an exception escape.
				cookie.Disconnect();
			} 
			catch (Exception) {
			}
		}
		/// <summary>
		/// AxHost override that obtains the typed interface every forwarding member uses.
		/// </summary>
		protected override void AttachInterfaces() {
			try {
				// The cast to _DMDrawPro assigns ocx. If GetOcx() or the cast throws, the catch
				// leaves ocx null, and every guarded member then throws
				// InvalidActiveXStateException instead.
				ocx = (MDrawProLib._DMDrawPro)this.GetOcx();
			} 
			catch (Exception) {
			}
		}
		/// <summary>
		/// The explicit accessors store handlers in the private backing field so the matching
		/// RaiseOn method can test and invoke it. The Event suffix keeps the name from hiding
		/// Control.MouseWheel.
		/// </summary>
		public event _DMDrawProEvents_MouseWheelEventHandler MouseWheelEvent {
			add { MouseWheelEventHandler += value; }
			remove { MouseWheelEventHandler -= value; }
		}
		/// <summary>
		/// Stores DropFile subscribers in DropFileEventHandler.
		/// </summary>
		public event _DMDrawProEvents_DropFileEventHandler DropFile {
			add { DropFileEventHandler += value; }
			remove { DropFileEventHandler -= value; }
		}
		/// <summary>
		/// Stores Export subscribers in ExportEventHandler.
		/// </summary>
		public event _DMDrawProEvents_ExportEventHandler Export {
			add { ExportEventHandler += value; }
			remove { ExportEventHandler -= value; }
		}
		/// <summary>
		/// Stores OnHotSpot subscribers in OnHotSpotEventHandler.
		/// </summary>
		public event _DMDrawProEvents_OnHotSpotEventHandler OnHotSpot {
			add { OnHotSpotEventHandler += value; }
			remove { OnHotSpotEventHandler -= value; }
		}
		/// <summary>
		/// Stores HitObject subscribers in HitObjectEventHandler.
		/// </summary>
		public event _DMDrawProEvents_HitObjectEventHandler HitObject {
			add { HitObjectEventHandler += value; }
			remove { HitObjectEventHandler -= value; }
		}
		/// <summary>
		/// Stores Change subscribers in ChangeEventHandler.
		/// </summary>
		public event _DMDrawProEvents_ChangeEventHandler Change {
			add { ChangeEventHandler += value; }
			remove { ChangeEventHandler -= value; }
		}
		/// <summary>
		/// The remaining events are field-like events, so C# creates their backing storage and the
		/// RaiseOn methods can test them for null directly. Scroll is also the designer's default
		/// event, set by the attribute on the class.
		/// </summary>
		public event EventHandler Scroll;
		/// <summary>
		/// Named with an Event suffix so it does not hide Control.MouseUp, which is a separate
		/// event with its own arguments.
		/// </summary>
		public event _DMDrawProEvents_MouseUpEventHandler MouseUpEvent;
		public event _DMDrawProEvents_MouseMoveEventHandler MouseMoveEvent;
		public event _DMDrawProEvents_MouseDownEventHandler MouseDownEvent;
		/// <summary>
		/// The key events carry their own interop argument types. The suffix keeps them apart from
		/// Control.KeyUp, KeyPress and KeyDown.
		/// </summary>
		public event _DMDrawProEvents_KeyUpEventHandler KeyUpEvent;
		public event _DMDrawProEvents_KeyPressEventHandler KeyPressEvent;
		public event _DMDrawProEvents_KeyDownEventHandler KeyDownEvent;
		/// <summary>
		/// A plain EventHandler, separate from Control.DoubleClick.
		/// </summary>
		public event EventHandler DblClick;
		/// <summary>
		/// Named ClickEvent so it does not hide Control.Click.
		/// </summary>
		public event EventHandler ClickEvent;
		/// <summary>
		/// The internal raise methods are reachable only from this assembly. Each one skips the
		/// call when no handler is subscribed and otherwise passes through the sender and arguments
		/// it received.
		/// </summary>
		internal void RaiseOnMouseWheelEvent(object sender, _DMDrawProEvents_MouseWheelEvent e) {
			if (MouseWheelEventHandler != null) MouseWheelEventHandler(sender, e);
		}
		internal void RaiseOnDropFile(object sender, _DMDrawProEvents_DropFileEvent e) {
			if (DropFileEventHandler != null) DropFileEventHandler(sender, e);
		}
		internal void RaiseOnExport(object sender, _DMDrawProEvents_ExportEvent e) {
			if (ExportEventHandler != null) ExportEventHandler(sender, e);
		}
		internal void RaiseOnOnHotSpot(object sender, _DMDrawProEvents_OnHotSpotEvent e) {
			if (OnHotSpotEventHandler != null) OnHotSpotEventHandler(sender, e);
		}
		internal void RaiseOnHitObject(object sender, _DMDrawProEvents_HitObjectEvent e) {
			if (HitObjectEventHandler != null) HitObjectEventHandler(sender, e);
		}
		internal void RaiseOnChange(object sender, _DMDrawProEvents_ChangeEvent e) {
			if (ChangeEventHandler != null) ChangeEventHandler(sender, e);
		}
		/// <summary>
		/// Passes the received EventArgs through as is. No new instance is created here.
		/// </summary>
		internal void RaiseOnScroll(object sender, EventArgs e) {
			if (Scroll != null) Scroll(sender, e);
		}
		internal void RaiseOnMouseUpEvent(object sender, _DMDrawProEvents_MouseUpEvent e) {
			if (MouseUpEvent != null) MouseUpEvent(sender, e);
		}
		internal void RaiseOnMouseMoveEvent(object sender, _DMDrawProEvents_MouseMoveEvent e) {
			if (MouseMoveEvent != null) MouseMoveEvent(sender, e);
		}
		internal void RaiseOnMouseDownEvent(object sender, _DMDrawProEvents_MouseDownEvent e) {
			if (MouseDownEvent != null) MouseDownEvent(sender, e);
		}
		internal void RaiseOnKeyUpEvent(object sender, _DMDrawProEvents_KeyUpEvent e) {
			if (KeyUpEvent != null) KeyUpEvent(sender, e);
		}
		internal void RaiseOnKeyPressEvent(object sender, _DMDrawProEvents_KeyPressEvent e) {
			if (KeyPressEvent != null) KeyPressEvent(sender, e);
		}
		internal void RaiseOnKeyDownEvent(object sender, _DMDrawProEvents_KeyDownEvent e) {
			if (KeyDownEvent != null) KeyDownEvent(sender, e);
		}
		internal void RaiseOnDblClick(object sender, EventArgs e) {
			if (DblClick != null) DblClick(sender, e);
		}
		/// <summary>
		/// The last raise method uses the same pattern as the others. It raises ClickEvent, not the
		/// inherited Control.Click.
		/// </summary>
		internal void RaiseOnClickEvent(object sender, EventArgs e) {
			if (ClickEvent != null) ClickEvent(sender, e);
		}
	}
}
