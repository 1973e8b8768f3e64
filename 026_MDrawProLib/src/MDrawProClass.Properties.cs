using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

namespace MDrawProLib
{
    /// <summary>
    /// The properties of _DMDrawPro on the runtime-callable wrapper, each an extern COM call by
    /// its DispId.
    /// </summary>
    public partial class MDrawProClass
    {
        /// <summary>
        /// Each property binds to the COM object only by its DispId, not by its name. Renaming a
        /// property here is harmless, but changing a number silently redirects the call to a
        /// different member. The accessors are extern with InternalCall and have no managed body,
        /// so the runtime performs the call. Adding a body or dropping the attribute breaks that
        /// routing.
        /// </summary>
        [DispId(1)]
        public virtual extern int Version { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// StdPicture values cross the boundary as COM object references rather than as copies of
        /// pixel data. Picture, PictureClip, PictureImage, MouseCursor, FillPattern and BackPicture
        /// all share this type.
        /// </summary>
        [DispId(2)]
        public virtual extern StdType.StdPicture Picture { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(3)]
        public virtual extern StdType.StdPicture PictureClip { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(4)]
        public virtual extern StdType.StdPicture PictureImage { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The enum-typed properties are not range-checked in C#. A value cast from an integer
        /// outside the declared members is passed to the COM object unchanged, and whatever the
        /// object returns comes back cast to the enum even if it matches no named member.
        /// </summary>
        [DispId(5)]
        public virtual extern MDrawProLib.C_PictureType PictureType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// bool properties on a COM interface are marshalled by default as VARIANT_BOOL rather than
        /// as a one-byte managed bool. Keep the type as bool so that this default conversion
        /// applies.
        /// </summary>
        [DispId(6)]
        public virtual extern bool PictureChanged { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(7)]
        public virtual extern float PicXOfs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(8)]
        public virtual extern float PicYOfs { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(9)]
        public virtual extern float PicXSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(10)]
        public virtual extern float PicYSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(11)]
        public virtual extern int PicLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(12)]
        public virtual extern int PicTop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(13)]
        public virtual extern int PicWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(14)]
        public virtual extern int PicHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(15)]
        public virtual extern float OrigWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(16)]
        public virtual extern float OrigHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// PictureOptions, like EditFlags, EventMask and ExportOptions below, is carried as a plain
        /// int rather than an enum. Any 32-bit value passes through with no validation on the
        /// managed side.
        /// </summary>
        [DispId(17)]
        public virtual extern int PictureOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(18)]
        public virtual extern short HitSensitivity { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Colours are carried as uint throughout, in PicBackColor, PicBorderColor, BackColor,
        /// LineColor, FillColor, TextColor and ObjShadowColor. Changing one of them to int or to a
        /// managed colour type changes the marshalled type of that property only. The others would
        /// then disagree with it.
        /// </summary>
        [DispId(19)]
        public virtual extern uint PicBackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(20)]
        public virtual extern uint PicBorderColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(21)]
        public virtual extern MDrawProLib.C_ScrollBars ScrollBars { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(22)]
        public virtual extern bool ScrollCheck { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(23)]
        public virtual extern MDrawProLib.C_ScrollMouse ScrollMouse { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(24)]
        public virtual extern bool ScrollKeyboard { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(25)]
        public virtual extern MDrawProLib.C_GridStyle GridShow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(26)]
        public virtual extern bool GridAlign { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(27)]
        public virtual extern short GridWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(28)]
        public virtual extern short GridHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(29)]
        public virtual extern float MarkerSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(30)]
        public virtual extern StdType.StdPicture MouseCursor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(31)]
        public virtual extern MDrawProLib.C_MousePointer MousePointer { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(32)]
        public virtual extern MDrawProLib.C_AutoScale AutoScale { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(33)]
        public virtual extern MDrawProLib.C_DropMode DropMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(34)]
        public virtual extern MDrawProLib.C_EditMode EditMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(35)]
        public virtual extern int EditFlags { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(36)]
        public virtual extern int EventMask { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(37)]
        public virtual extern bool HotSpots { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(38)]
        public virtual extern bool Redraw { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(39)]
        public virtual extern MDrawProLib.C_Repaint Repaint { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(40)]
        public virtual extern MDrawProLib.C_OpenDraw OpenDraw { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(41)]
        public virtual extern bool ShowInvisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(42)]
        public virtual extern float ClipLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(43)]
        public virtual extern float ClipTop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(44)]
        public virtual extern float ClipWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(45)]
        public virtual extern float ClipHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(46)]
        public virtual extern int ExportLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(47)]
        public virtual extern int ExportTop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(48)]
        public virtual extern int ExportWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(49)]
        public virtual extern int ExportHeight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(50)]
        public virtual extern int ExportOptions { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(51)]
        public virtual extern int ExportDC { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// hDC, hPal, ExportDC and hWnd are handle values carried as int. The wrapper passes them
        /// through as numbers and does nothing to manage their lifetime.
        /// </summary>
        [DispId(52)]
        public virtual extern int hDC { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(53)]
        public virtual extern int hPal { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(54)]
        public virtual extern MDrawProLib.C_DrawMode DrawMode { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(55)]
        public virtual extern MDrawProLib.C_BackStyle BackStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(56)]
        public virtual extern uint BackColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(57)]
        public virtual extern MDrawProLib.C_LineStyle LineStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(58)]
        public virtual extern float LineWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(59)]
        public virtual extern uint LineColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(60)]
        public virtual extern MDrawProLib.C_FillStyle FillStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(61)]
        public virtual extern uint FillColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(62)]
        public virtual extern StdType.StdPicture FillPattern { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// FontOrient is a float, like the other size and offset values in this group. Fractional
        /// values are passed through without rounding on the managed side.
        /// </summary>
        [DispId(63)]
        public virtual extern float FontOrient { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(64)]
        public virtual extern bool FontBold { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(65)]
        public virtual extern bool FontItalic { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(66)]
        public virtual extern bool FontStrikethru { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(67)]
        public virtual extern bool FontUnderline { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(68)]
        public virtual extern float FontSize { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(69)]
        public virtual extern float FontWidth { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// string properties are marshalled by default as BSTR on COM interfaces. FontName, Text,
        /// ObjTag, ObjURL, WebTargetFrame, WebURLBase and PictureFileName all follow this default.
        /// </summary>
        [DispId(70)]
        public virtual extern string FontName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(71)]
        public virtual extern uint TextColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(72)]
        public virtual extern MDrawProLib.C_TextStyle TextStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(73)]
        public virtual extern MDrawProLib.C_TextHAlign TextHAlign { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(74)]
        public virtual extern MDrawProLib.C_TextVAlign TextVAlign { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(75)]
        public virtual extern string Text { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Current, like ObjNumber and the ObjLeft to ObjBottom group, is a plain int. No bounds
        /// are enforced here, so zero, negative and out-of-range values reach the COM object as
        /// given.
        /// </summary>
        [DispId(76)]
        public virtual extern int Current { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// Action is a short, so values outside -32768 to 32767 cannot be expressed. A wider
        /// integer must be narrowed explicitly before assignment.
        /// </summary>
        [DispId(77)]
        public virtual extern short Action { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(78)]
        public virtual extern int ObjNumber { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(79)]
        public virtual extern string ObjTag { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(80)]
        public virtual extern string ObjURL { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(81)]
        public virtual extern short ObjType { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(82)]
        public virtual extern short ObjStatus { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(83)]
        public virtual extern bool ObjVisible { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(84)]
        public virtual extern short ObjHotSpot { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(85)]
        public virtual extern bool ObjSelected { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(86)]
        public virtual extern bool ObjOpened { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(87)]
        public virtual extern float ObjRotation { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(88)]
        public virtual extern short ObjMove { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(89)]
        public virtual extern int ObjLeft { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(90)]
        public virtual extern int ObjTop { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(91)]
        public virtual extern int ObjRight { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(92)]
        public virtual extern int ObjBottom { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(93)]
        public virtual extern MDrawProLib.C_GradientStyle GradientStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(94)]
        public virtual extern StdType.StdPicture BackPicture { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(95)]
        public virtual extern MDrawProLib.C_BackPictureAlignment BackPictureAlignment { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(96)]
        public virtual extern bool TransparentBackground { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(97)]
        public virtual extern string WebTargetFrame { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(98)]
        public virtual extern string WebURLBase { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(99)]
        public virtual extern string PictureFileName { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The numbering jumps from 99 to 140, and later skips to 144 and 150, because these are
        /// the numbers the COM object assigns. Closing the gaps or renumbering in sequence would
        /// bind these properties to whatever members the object has at the new numbers.
        /// </summary>
        [DispId(140)]
        public virtual extern short PictureTarget { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(141)]
        public virtual extern short ObjTagsCount { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(144)]
        public virtual extern int LinkLabel { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(150)]
        public virtual extern short ObjShadow { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(151)]
        public virtual extern uint ObjShadowColor { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(152)]
        public virtual extern int ObjShadowOfsX { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(153)]
        public virtual extern int ObjShadowOfsY { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// UndoLevels is a short, like GridWidth, GridHeight and HitSensitivity. Any limit on its
        /// useful range is enforced only by the COM object, if at all.
        /// </summary>
        [DispId(154)]
        public virtual extern short UndoLevels { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(155)]
        public virtual extern bool UndoGrouping { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The negative DispIds are the standard OLE stock property numbers: -504 BorderStyle, -514
        /// Enabled, -515 hWnd, -520 Appearance. Containers and the runtime recognise these numbers
        /// directly. Giving these properties positive numbers would stop them from being treated as
        /// stock properties.
        /// </summary>
        [DispId(-504)]
        public virtual extern MDrawProLib.C_BorderStyle BorderStyle { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-514)]
        public virtual extern bool Enabled { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-515)]
        public virtual extern int hWnd { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        [DispId(-520)]
        public virtual extern MDrawProLib.C_Appearance Appearance { [MethodImpl(MethodImplOptions.InternalCall)] get; [MethodImpl(MethodImplOptions.InternalCall)] set; }
        /// <summary>
        /// The number of objects is a property with a parameter, which C# cannot declare under its
        /// own name. It is therefore exposed as a get_ and set_ method pair. SpecialName marks them
        /// as accessor methods rather than ordinary ones. Both halves must keep the same DispId,
        /// 124, so that reads and writes reach the same member on the COM object. PreserveSig keeps
        /// the declared signature as written. Change the attributes on both methods together, never
        /// on only one.
        /// </summary>
        [DispId(124), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_ObjCount(int hnd);
        /// <summary>
        /// In a COM property put, the new value goes after the index arguments. That is why hnd
        /// comes first and p1, the value written, comes last. Swapping the parameters would send
        /// the handle as the value and the value as the handle. The call would still compile.
        /// </summary>
        [DispId(124), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ObjCount(int hnd, int p1);
    }
}
