/*
 * Declares the managed view of a COM dispatch interface so .NET code can call an ActiveX drawing
 * control late-bound through IDispatch. No member has a managed body: the runtime routes each call
 * to IDispatch::Invoke using the member's DispId, so the DispId decides which control method runs,
 * not the member's name or position. Indexed COM properties appear as get_/set_ method pairs that
 * share one DispId. Strings travel as BSTR, and every parameter typed object travels as a VARIANT.
 * Optional parameters can be omitted in C#, and Type.Missing is then sent to the control.
 */
namespace MDrawProLib
{
    /// <summary>
    ///  Dispatch interface DMDrawPro
    /// </summary>
    [System.Runtime.InteropServices.GuidAttribute("32308001-644D-A583-AD61-00403333EC93")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute((short)2)]
    [System.Runtime.InteropServices.TypeLibTypeAttribute((short)4112)]
    [System.Runtime.InteropServices.ComImport()]
    public partial interface _DMDrawPro
    {
        /// <summary>
        /// DispId 100. The runtime supplies the body (InternalCall), so changing this number
        /// silently redirects the call to a different control method. The same holds for every
        /// member below.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(100)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Clear();

        /// <summary>
        /// Passes a type code and four integer edges. No ordering such as Left &lt;= Right is
        /// checked on the managed side, so any four values reach the control unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(101)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddObject(short ObjType, int Left, int Top, int Right, int Bottom);

        /// <summary>
        /// Same DispId family as AddObject but takes only the type code. No rectangle is passed, so
        /// the control chooses placement itself.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(102)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AddObjectDefault(short ObjType);

        /// <summary>
        /// The int is an object handle as the control numbers it. Nothing here validates it, so a
        /// stale or unknown handle is handed straight to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(103)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RemoveObject(int OBJHANDLE);

        /// <summary>
        /// All four edges are ref, so they marshal by reference and the control can write values
        /// back into the caller's variables. C# requires the caller to initialise them first, for
        /// example int l = 0, t = 0, r = 0, b = 0; GetBounds(ref l, ref t, ref r, ref b, 0).
        /// crdType is forwarded as given.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(104)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void GetBounds(ref int Left, ref int Top, ref int Right, ref int Bottom, short crdType);

        /// <summary>
        /// Mirror of GetBounds, but the edges go by value. To read and then write back the same
        /// rectangle, pass the same crdType to both calls.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(105)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetBounds(int Left, int Top, int Right, int Bottom, short crdType);

        /// <summary>
        /// Takes two object handles and a link-type code, all forwarded unchecked to the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(106)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void CreateLink(int Object1, int Object2, short LinkType);

        /// <summary>
        /// The file name marshals as a BSTR and nPicType as a VARIANT. Because nPicType is
        /// Optional, C# callers may leave it out and Type.Missing is sent. The short result is
        /// whatever the control reports.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(107)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short LoadPicture([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFName, short nPicDst, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nPicType);

        /// <summary>
        /// Counterpart of LoadPicture with the same BSTR name and optional VARIANT type. It is
        /// declared void, so no status value comes back through this signature.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(108)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SavePicture([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string sFName, short nPicSrc, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nPicType);

        /// <summary>
        /// The point index is a short and the coordinates are ints; crdType is passed through as
        /// with the bounds methods.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(109)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SetLinkPoint(short nIdx, int X, int Y, short crdType);

        /// <summary>
        /// parArr is a single int passed by reference, so the control receives the address of one
        /// caller variable and may overwrite it. To exchange a whole block of values, use
        /// GetParamsEx, whose buffer is a VARIANT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(110)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetParams(int parFirst, int parNum, ref int parArr, short crdType);

        /// <summary>
        /// Unlike GetParams, parArr is sent by value as a VARIANT. A boxed array or scalar can be
        /// passed and the control decides how to read it. The int result comes from the control.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(111)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int SetParams(int parFirst, int parNum, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object parArr, short crdType);

        /// <summary>
        /// Both offsets are ref, so the control may adjust them and the caller sees the updated
        /// values after the call returns.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(112)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short MoveObjects(ref int ofsX, ref int ofsY, short crdType);

        /// <summary>
        /// The angle is a float, so it crosses as a single-precision value. Doubles must be
        /// narrowed before the call, for example (float)Math.PI / 4.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(113)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotateObjects(int X, int Y, float fAngle, short crdType);

        /// <summary>
        /// Takes no arguments and returns the control's short result unchanged.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(114)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short WebGoBack();

        /// <summary>
        /// Forward counterpart of WebGoBack with the same empty argument list and short result.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(115)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short WebGoForward();

        /// <summary>
        /// TargetFrame and HLNF are VARIANTs without Optional, so C# callers must pass them
        /// explicitly. A null marshals as an empty VARIANT, while Type.Missing marshals as a
        /// missing parameter, and the control may treat these two differently.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(116)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short WebNavigate([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string URL, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object TargetFrame, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object HLNF);

        /// <summary>
        /// The file name marshals as a BSTR; the short result is returned as the control gives it.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(117)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short LoadData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szFlName);

        /// <summary>
        /// Same BSTR-name shape as LoadData, so a file written here can be named identically when
        /// read back.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(118)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short SaveData([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szFlName);

        /// <summary>
        /// The tag name is a BSTR and the searched value is a VARIANT, so numbers or strings can be
        /// passed boxed. nOptions is a plain int forwarded as given.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(119)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int FindObjectTags([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string szTagName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object varTagVal, int nOptions);

        /// <summary>
        /// Coordinates and crdType follow the same convention as GetBounds; the short result is
        /// whatever the control reports for that position.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(120)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short ObjectsHitTest(int posX, int posY, short crdType);

        /// <summary>
        /// ClBrdMask is a short passed unchanged. PicSrc is an optional VARIANT, so it can be
        /// omitted and Type.Missing is sent in its place.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(121)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short CopyToClipboard(short ClBrdMask, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object PicSrc);

        /// <summary>
        /// Mirror of CopyToClipboard with an optional VARIANT destination instead of a source.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(122)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short PasteFromClipboard(short ClBrdMask, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object PicDst);

        /// <summary>
        /// Only a short flag word is passed; any combination of bits reaches the control unchecked.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(123)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void RotatePicture(short nFlags);

        /// <summary>
        /// SpecialName together with the DispId 125 that it shares with set_ClientToLogicX makes
        /// this pair one indexed COM property. The getter receives only the index.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(125)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_ClientToLogicX(int index);

        /// <summary>
        /// In the setter the index comes first and the assigned value p1 last. Swapping them would
        /// send the value as the index.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(125)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ClientToLogicX(int index, int p1);

        /// <summary>
        /// Y-axis twin of ClientToLogicX, joined to its setter by DispId 126.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(126)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_ClientToLogicY(int index);

        /// <summary>
        /// Setter for DispId 126, with the same index-then-value order as set_ClientToLogicX.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(126)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ClientToLogicY(int index, int p1);

        /// <summary>
        /// DispId 127 links this getter with set_LogicToClientX; the index is forwarded unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(127)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_LogicToClientX(int index);

        /// <summary>
        /// Setter for DispId 127; p1 carries the value being assigned.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(127)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LogicToClientX(int index, int p1);

        /// <summary>
        /// DispId 128, the Y-axis counterpart of LogicToClientX.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(128)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_LogicToClientY(int index);

        /// <summary>
        /// Setter for DispId 128, with the index first and the value second.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(128)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LogicToClientY(int index, int p1);

        /// <summary>
        /// The link properties from here through LinkObject are indexed by a short rather than an
        /// int. An index above 32767 cannot be expressed and must be cast explicitly.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(129)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short get_LinkStyle(short nIndex);

        /// <summary>
        /// Assigns a short style value at the given index through DispId 129.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(129)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LinkStyle(short nIndex, short p1);

        /// <summary>
        /// Returns a single-precision value, so the width has float precision only.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float get_LinkWidth(short nIndex);

        /// <summary>
        /// Setter for DispId 130; the value is a float, like the getter's result.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(130)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LinkWidth(short nIndex, float p1);

        /// <summary>
        /// Like LinkWidth, this is a float-valued property indexed by a short, under DispId 131.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(131)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float get_LinkLength(short nIndex);

        /// <summary>
        /// Setter for DispId 131.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(131)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LinkLength(short nIndex, float p1);

        /// <summary>
        /// Returns a short flag value for the given index through DispId 132.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(132)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short get_LinkFlags(short nIndex);

        /// <summary>
        /// Setter for DispId 132; the whole flag word is replaced by p1.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(132)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LinkFlags(short nIndex, short p1);

        /// <summary>
        /// Unlike the other link properties it yields an int, matching the int object handles used
        /// by AddObject-style calls.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(133)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int get_LinkObject(short nIndex);

        /// <summary>
        /// Setter for DispId 133; it takes an int object handle as the value.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(133)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_LinkObject(short nIndex, int p1);

        /// <summary>
        /// This property is indexed by a BSTR tag name instead of a number. The result comes back
        /// as a VARIANT converted to object, so callers must check or cast its runtime type.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(134)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_ObjTags([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string TagName);

        /// <summary>
        /// Setter for DispId 134. The value p1 is a VARIANT, so any boxed type accepted by the
        /// marshaler can be stored under TagName.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(134)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ObjTags([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string TagName, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object p1);

        /// <summary>
        /// Only a getter is declared for DispId 135, so the property is read-only through this
        /// interface. nArea is an optional VARIANT that may be omitted.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(135)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float get_ClientWidth([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nArea);

        /// <summary>
        /// Read-only Height counterpart under DispId 136, with the same optional nArea.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(136)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        float get_ClientHeight([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nArea);

        /// <summary>
        /// DispIds need not follow declaration order: 137 to 139 are declared further down. This
        /// getter returns a BSTR converted to a managed string.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(142)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        string get_ObjTagsName(short nIndex);

        /// <summary>
        /// Setter for DispId 142; the new name is sent as a BSTR.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(142)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ObjTagsName(short nIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string p1);

        /// <summary>
        /// Same short index as ObjTagsName under DispId 143, but the result is a VARIANT converted
        /// to object.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(143)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        object get_ObjTagsValue(short nIndex);

        /// <summary>
        /// Setter for DispId 143; p1 is sent as a VARIANT.
        /// </summary>
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [System.Runtime.InteropServices.DispIdAttribute(143)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void set_ObjTagsValue(short nIndex, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] object p1);

        /// <summary>
        /// fHandle carries the OLE_HANDLE alias but is declared as a 32-bit int, so the handle
        /// value is passed as a plain integer. The other parameters match LoadPicture.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(137)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short LoadPictureFromFile([System.Runtime.InteropServices.ComAliasNameAttribute("StdType.OLE_HANDLE")] int fHandle, short nPicDst, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nPicType);

        /// <summary>
        /// Handle-based counterpart of SavePicture, with the same OLE_HANDLE-as-int convention and
        /// optional VARIANT type.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(138)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void SavePictureToFile([System.Runtime.InteropServices.ComAliasNameAttribute("StdType.OLE_HANDLE")] int fHandle, short nPicSrc, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nPicType);

        /// <summary>
        /// Both the argument and the result use the OLE_COLOR alias and are typed uint. In
        /// OLE_COLOR layout pure red is 0x000000FF, because red sits in the lowest byte.
        /// </summary>
        [return: System.Runtime.InteropServices.ComAliasNameAttribute("StdType.OLE_COLOR")]
        [System.Runtime.InteropServices.DispIdAttribute(139)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        uint ChooseColor([System.Runtime.InteropServices.ComAliasNameAttribute("StdType.OLE_COLOR")] uint clDefColor);

        /// <summary>
        /// parArr is a VARIANT passed by reference, so the control can replace the caller's object
        /// with a value of any type, such as an array. Read it back after the call instead of
        /// keeping the earlier reference.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(145)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int GetParamsEx(int parFirst, int parNum, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] ref object parArr, short crdType);

        /// <summary>
        /// Takes an object handle, a rectangle, minimum X and Y, and a short mode. nParam is an
        /// optional VARIANT and may be omitted.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(146)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        int ArrangeObjects(int OBJHANDLE, int Left, int Top, int Right, int Bottom, int MinX, int MinY, short Mode, [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nParam);

        /// <summary>
        /// The picture goes in and comes out as a COM interface pointer. Whether the result is the
        /// same object or a new one is decided by the control.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(147)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        StdType.StdPicture ColorReduction([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] StdType.StdPicture pPicture, int nNumColors);

        /// <summary>
        /// Same picture-in, picture-out shape as ColorReduction, with two int noise parameters
        /// forwarded unchanged.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(148)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        StdType.StdPicture NoiseReduction([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] StdType.StdPicture pPicture, int nXNoise, int nYNoise);

        /// <summary>
        /// Same picture-in, picture-out shape, with nMinPointSize passed as an int.
        /// </summary>
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)]
        [System.Runtime.InteropServices.DispIdAttribute(149)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        StdType.StdPicture Vectorize([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Interface)] StdType.StdPicture pPicture, int nMinPointSize);

        /// <summary>
        /// nLevel is an optional VARIANT, so Undo() with no argument sends Type.Missing and the
        /// control picks the level.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(156)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short Undo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nLevel);

        /// <summary>
        /// Mirror of Undo, with the same optional VARIANT level.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(157)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        short Redo([System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.Struct)] [System.Runtime.InteropServices.Optional()] object nLevel);

        /// <summary>
        /// -550 is the standard DISPID_REFRESH, so containers that call the stock Refresh member
        /// reach this method.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-550)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void Refresh();

        /// <summary>
        /// -552 is the standard DISPID_ABOUTBOX, the stock member that hosts invoke to show a
        /// control's About dialog.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(-552)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        void AboutBox();
    }
}
