namespace MDrawProLib
{
    /// <summary>
    /// The properties of the dispatch interface, as the AxMDrawPro wrapper reads and writes them
    /// (same DispIds). Colors travel as OLE_COLOR (uint), pictures as StdPicture.
    /// </summary>
    public partial interface _DMDrawPro
    {
        /// <summary>
        /// DispIds are the real contract here. The AxMDrawPro wrapper and the control resolve every
        /// call by number, not by name. Renumbering or reusing an id sends calls to a different
        /// member without any error.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        int Version { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(2)]
        StdType.StdPicture Picture { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(3)]
        StdType.StdPicture PictureClip { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(4)]
        StdType.StdPicture PictureImage { get; set; }

        /// <summary>
        /// Enum-typed properties marshal as their underlying integer. A value outside the defined
        /// members passes through unchanged, with no check on this side.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        MDrawProLib.C_PictureType PictureType { get; set; }

        /// <summary>
        /// Under default COM interop marshaling bool travels as VARIANT_BOOL. The control therefore
        /// sees -1 for true and 0 for false, not 1.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        bool PictureChanged { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(7)]
        float PicXOfs { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(8)]
        float PicYOfs { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(9)]
        float PicXSize { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(10)]
        float PicYSize { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(11)]
        int PicLeft { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(12)]
        int PicTop { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(13)]
        int PicWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(14)]
        int PicHeight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(15)]
        float OrigWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(16)]
        float OrigHeight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(17)]
        int PictureOptions { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(18)]
        short HitSensitivity { get; set; }

        /// <summary>
        /// ComAliasName only records OLE_COLOR in the type information; the value itself is a plain
        /// uint. It uses COLORREF layout 0x00BBGGRR, so pure red is 0x000000FF. A high byte of 0x80
        /// selects a system color by index instead of an RGB value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(19)]
        uint PicBackColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(20)]
        uint PicBorderColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(21)]
        MDrawProLib.C_ScrollBars ScrollBars { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(22)]
        bool ScrollCheck { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(23)]
        MDrawProLib.C_ScrollMouse ScrollMouse { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(24)]
        bool ScrollKeyboard { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(25)]
        MDrawProLib.C_GridStyle GridShow { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(26)]
        bool GridAlign { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(27)]
        short GridWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(28)]
        short GridHeight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(29)]
        float MarkerSize { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(30)]
        StdType.StdPicture MouseCursor { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(31)]
        MDrawProLib.C_MousePointer MousePointer { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(32)]
        MDrawProLib.C_AutoScale AutoScale { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(33)]
        MDrawProLib.C_DropMode DropMode { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(34)]
        MDrawProLib.C_EditMode EditMode { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(35)]
        int EditFlags { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(36)]
        int EventMask { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(37)]
        bool HotSpots { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(38)]
        bool Redraw { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(39)]
        MDrawProLib.C_Repaint Repaint { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(40)]
        MDrawProLib.C_OpenDraw OpenDraw { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(41)]
        bool ShowInvisible { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(42)]
        float ClipLeft { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(43)]
        float ClipTop { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(44)]
        float ClipWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(45)]
        float ClipHeight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(46)]
        int ExportLeft { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(47)]
        int ExportTop { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(48)]
        int ExportWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(49)]
        int ExportHeight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(50)]
        int ExportOptions { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(51)]
        int ExportDC { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(52)]
        int hDC { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(53)]
        int hPal { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(54)]
        MDrawProLib.C_DrawMode DrawMode { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(55)]
        MDrawProLib.C_BackStyle BackStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(56)]
        uint BackColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(57)]
        MDrawProLib.C_LineStyle LineStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(58)]
        float LineWidth { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(59)]
        uint LineColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(60)]
        MDrawProLib.C_FillStyle FillStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(61)]
        uint FillColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(62)]
        StdType.StdPicture FillPattern { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(63)]
        float FontOrient { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(64)]
        bool FontBold { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(65)]
        bool FontItalic { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(66)]
        bool FontStrikethru { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(67)]
        bool FontUnderline { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(68)]
        float FontSize { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(69)]
        float FontWidth { get; set; }

        /// <summary>
        /// Strings cross the boundary as BSTR under default marshaling.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(70)]
        string FontName { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(71)]
        uint TextColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(72)]
        MDrawProLib.C_TextStyle TextStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(73)]
        MDrawProLib.C_TextHAlign TextHAlign { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(74)]
        MDrawProLib.C_TextVAlign TextVAlign { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(75)]
        string Text { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(76)]
        int Current { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(77)]
        short Action { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(78)]
        int ObjNumber { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(79)]
        string ObjTag { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(80)]
        string ObjURL { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(81)]
        short ObjType { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(82)]
        short ObjStatus { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(83)]
        bool ObjVisible { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(84)]
        short ObjHotSpot { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(85)]
        bool ObjSelected { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(86)]
        bool ObjOpened { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(87)]
        float ObjRotation { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(88)]
        short ObjMove { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(89)]
        int ObjLeft { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(90)]
        int ObjTop { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(91)]
        int ObjRight { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(92)]
        int ObjBottom { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(93)]
        MDrawProLib.C_GradientStyle GradientStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(94)]
        StdType.StdPicture BackPicture { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(95)]
        MDrawProLib.C_BackPictureAlignment BackPictureAlignment { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(96)]
        bool TransparentBackground { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(97)]
        string WebTargetFrame { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(98)]
        string WebURLBase { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(99)]
        string PictureFileName { get; set; }

        /// <summary>
        /// The numbering jumps from 99 to 140 here. A new member needs an id that no other member
        /// of the dispatch interface uses, methods included, because calls are routed by id only.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(140)]
        short PictureTarget { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(141)]
        short ObjTagsCount { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(144)]
        int LinkLabel { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(150)]
        short ObjShadow { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(151)]
        uint ObjShadowColor { [return: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] get; [param: System.Runtime.InteropServices.ComAliasName("StdType.OLE_COLOR")] set; }

        [System.Runtime.InteropServices.DispIdAttribute(152)]
        int ObjShadowOfsX { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(153)]
        int ObjShadowOfsY { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(154)]
        short UndoLevels { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(155)]
        bool UndoGrouping { get; set; }

        /// <summary>
        /// Negative ids are the standard OLE stock property ids: -504 is border style, -514
        /// enabled, -515 window handle and -520 appearance. Containers recognize these by id alone,
        /// so they must keep exactly these values.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-504)]
        MDrawProLib.C_BorderStyle BorderStyle { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(-514)]
        bool Enabled { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(-515)]
        int hWnd { get; set; }

        [System.Runtime.InteropServices.DispIdAttribute(-520)]
        MDrawProLib.C_Appearance Appearance { get; set; }

        /// <summary>
        /// Object count of an object (hnd); indexed like ClientToLogicX, so get and set share one
        /// DispId. The id is the one left free among the methods (124).
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(124)]
        int get_ObjCount(int hnd);

        /// <summary>
        /// The assigned value comes last, after the index hnd, as a property put expects. Only the
        /// get or put invoke flag tells this method apart from get_ObjCount under the same id. Both
        /// must keep 124 and the SpecialName marker to stay one indexed property.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(124)]
        void set_ObjCount(int hnd, int p1);
    }
}
