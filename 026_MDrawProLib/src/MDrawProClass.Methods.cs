/*
 * Declares a managed COM wrapper for a native drawing control. Every member is an extern call that
 * the runtime routes to the native object by its dispatch ID, so no logic runs in managed code.
 * Indexed properties appear as get_/set_ pairs that share one DispId; the index comes first and,
 * in setters, the new value p1 comes last. Strings are marshalled as BSTRs, and object parameters
 * as VARIANTs through UnmanagedType.Struct. PreserveSig keeps each signature as declared, so
 * results come back as return values rather than through HRESULT-to-exception mapping.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using StdType;

namespace MDrawProLib
{
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    [ComImport]
    [ComSourceInterfaces("MDrawProLib._DMDrawProEvents\0\0")]
    [Guid("32308000-644D-A583-AD61-00403333EC93")]
    [ClassInterface(ClassInterfaceType.None)]
    public partial class MDrawProClass : _DMDrawPro, MDrawPro, _DMDrawProEvents_Event
    {
        // Properties
        [DispId(125), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_ClientToLogicX(int index);
        /// <summary>
        /// The setter shares DispId 125 with its getter, which is how COM ties a property's get and
        /// put together under one dispatch ID.
        /// </summary>
        [DispId(125), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ClientToLogicX(int index, int p1);

        /// <summary>
        /// The int index goes straight to the native control, and its int result is returned
        /// unchanged.
        /// </summary>
        [DispId(126), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_ClientToLogicY(int index);
        /// <summary>
        /// Changing this DispId on either accessor alone would split the get/put pair into two
        /// unrelated dispatch members.
        /// </summary>
        [DispId(126), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ClientToLogicY(int index, int p1);

        /// <summary>
        /// Same shape as the ClientToLogic pair, with an int index and an int value, under DispId
        /// 127.
        /// </summary>
        [DispId(127), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_LogicToClientX(int index);
        /// <summary>
        /// The value p1 follows the index, matching COM's rule that the put value is the last
        /// argument.
        /// </summary>
        [DispId(127), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LogicToClientX(int index, int p1);

        /// <summary>
        /// DispId 128 completes the run of four int-indexed coordinate properties (125 to 128).
        /// </summary>
        [DispId(128), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_LogicToClientY(int index);
        /// <summary>
        /// Setter for DispId 128; the index is passed first and the value p1 last.
        /// </summary>
        [DispId(128), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LogicToClientY(int index, int p1);

        /// <summary>
        /// The link properties from here on take a short index, unlike the int index of the
        /// coordinate properties above.
        /// </summary>
        [DispId(129), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_LinkStyle(short nIndex);
        /// <summary>
        /// Style values are shorts, so a larger number cannot be passed without narrowing it first.
        /// </summary>
        [DispId(129), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkStyle(short nIndex, short p1);

        /// <summary>
        /// Width is a float, which allows fractional values.
        /// </summary>
        [DispId(130), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_LinkWidth(short nIndex);
        /// <summary>
        /// Setter for DispId 130; it takes the short index and then the float width.
        /// </summary>
        [DispId(130), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkWidth(short nIndex, float p1);

        /// <summary>
        /// Length is also a float, indexed by short like the other link properties.
        /// </summary>
        [DispId(131), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_LinkLength(short nIndex);
        /// <summary>
        /// Setter for DispId 131, paired with the getter above.
        /// </summary>
        [DispId(131), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkLength(short nIndex, float p1);

        /// <summary>
        /// Flags are carried in a short, so at most 16 bits are available.
        /// </summary>
        [DispId(132), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short get_LinkFlags(short nIndex);
        /// <summary>
        /// Setter for DispId 132; it writes the short flags value for the given index.
        /// </summary>
        [DispId(132), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkFlags(short nIndex, short p1);

        /// <summary>
        /// Unlike the other link properties, this one returns an int, the same type that
        /// RemoveObject takes as a handle.
        /// </summary>
        [DispId(133), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int get_LinkObject(short nIndex);
        /// <summary>
        /// Setter for DispId 133; it assigns an int to the link at the given index.
        /// </summary>
        [DispId(133), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_LinkObject(short nIndex, int p1);

        /// <summary>
        /// Keyed by a tag-name BSTR, with the value returned as a VARIANT, so a tag can hold any
        /// type the native control stores.
        /// </summary>
        [DispId(134), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ObjTags([MarshalAs(UnmanagedType.BStr)] string TagName);
        /// <summary>
        /// The name key comes before the VARIANT value, keeping the index-then-value order.
        /// </summary>
        [DispId(134), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ObjTags([MarshalAs(UnmanagedType.BStr)] string TagName, [MarshalAs(UnmanagedType.Struct)] object p1);

        /// <summary>
        /// Only a getter is declared, so this property is read-only; nArea is an optional VARIANT
        /// selector.
        /// </summary>
        [DispId(135), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_ClientWidth([MarshalAs(UnmanagedType.Struct), Optional] object nArea);

        /// <summary>
        /// Read-only companion to ClientWidth, taking the same optional area VARIANT.
        /// </summary>
        [DispId(136), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern float get_ClientHeight([MarshalAs(UnmanagedType.Struct), Optional] object nArea);

        /// <summary>
        /// Positional access to tags: a short index selects an entry, and its name comes back as a
        /// BSTR.
        /// </summary>
        [DispId(142), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string get_ObjTagsName(short nIndex);
        /// <summary>
        /// Setter for DispId 142; it writes a BSTR name at the given index.
        /// </summary>
        [DispId(142), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ObjTagsName(short nIndex, [MarshalAs(UnmanagedType.BStr)] string p1);

        /// <summary>
        /// Returns the value at a position as a VARIANT, mirroring ObjTags but keyed by index
        /// rather than by name.
        /// </summary>
        [DispId(143), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Struct)]
        public virtual extern object get_ObjTagsValue(short nIndex);
        /// <summary>
        /// Setter for DispId 143; it takes the short index and then a VARIANT value.
        /// </summary>
        [DispId(143), SpecialName, MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void set_ObjTagsValue(short nIndex, [MarshalAs(UnmanagedType.Struct)] object p1);

        // Methods
        [DispId(100), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void Clear();
        /// <summary>
        /// Takes an explicit rectangle, while AddObjectDefault below takes only the object type.
        /// </summary>
        [DispId(101), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void AddObject(short ObjType, int Left, int Top, int Right, int Bottom);
        /// <summary>
        /// The short object type is the only input.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(102)]
        public virtual extern void AddObjectDefault(short ObjType);
        /// <summary>
        /// Takes an int object handle.
        /// </summary>
        [DispId(103), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void RemoveObject(int OBJHANDLE);
        /// <summary>
        /// The four ref ints are outputs written by the native side; crdType selects the coordinate
        /// system, as in SetBounds.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(104)]
        public virtual extern void GetBounds(ref int Left, ref int Top, ref int Right, ref int Bottom, short crdType);
        /// <summary>
        /// Input counterpart to GetBounds, with the same argument order and crdType.
        /// </summary>
        [DispId(105), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetBounds(int Left, int Top, int Right, int Bottom, short crdType);
        /// <summary>
        /// Two int object identifiers and a short link type.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(106)]
        public virtual extern void CreateLink(int Object1, int Object2, short LinkType);
        /// <summary>
        /// Returns a short status; nPicType is an optional VARIANT.
        /// </summary>
        [DispId(107), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short LoadPicture([MarshalAs(UnmanagedType.BStr)] string sFName, short nPicDst, [MarshalAs(UnmanagedType.Struct), Optional] object nPicType);
        /// <summary>
        /// Mirrors LoadPicture but returns nothing, so no status is reported back.
        /// </summary>
        [DispId(108), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SavePicture([MarshalAs(UnmanagedType.BStr)] string sFName, short nPicSrc, [MarshalAs(UnmanagedType.Struct), Optional] object nPicType);
        /// <summary>
        /// Sets the point at index nIdx, interpreting X and Y in the system chosen by crdType.
        /// </summary>
        [DispId(109), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern void SetLinkPoint(short nIdx, int X, int Y, short crdType);
        /// <summary>
        /// parArr is a ref int, so the native side receives the address of a single int;
        /// GetParamsEx takes a VARIANT instead.
        /// </summary>
        [DispId(110), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int GetParams(int parFirst, int parNum, ref int parArr, short crdType);
        /// <summary>
        /// Unlike GetParams, parArr is passed by value as a VARIANT.
        /// </summary>
        [DispId(111), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern int SetParams(int parFirst, int parNum, [MarshalAs(UnmanagedType.Struct)] object parArr, short crdType);
        /// <summary>
        /// The offsets are passed by reference, so the native control can write back to them; the
        /// short result is returned as-is.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(112)]
        public virtual extern short MoveObjects(ref int ofsX, ref int ofsY, short crdType);
        /// <summary>
        /// X and Y give the pivot in crdType coordinates, and fAngle is a float.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(113)]
        public virtual extern void RotateObjects(int X, int Y, float fAngle, short crdType);
        /// <summary>
        /// Returns a short result with no arguments; WebGoForward has the same shape.
        /// </summary>
        [DispId(114), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short WebGoBack();
        /// <summary>
        /// Same signature as WebGoBack, under the next DispId (115).
        /// </summary>
        [DispId(115), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short WebGoForward();
        /// <summary>
        /// TargetFrame and HLNF are VARIANTs that are not marked Optional, so a value must be
        /// supplied for each.
        /// </summary>
        [DispId(116), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short WebNavigate([MarshalAs(UnmanagedType.BStr)] string URL, [MarshalAs(UnmanagedType.Struct)] object TargetFrame, [MarshalAs(UnmanagedType.Struct)] object HLNF);
        /// <summary>
        /// Takes a file name as a BSTR and returns a short status.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(117)]
        public virtual extern short LoadData([MarshalAs(UnmanagedType.BStr)] string szFlName);
        /// <summary>
        /// Same shape as LoadData, under DispId 118.
        /// </summary>
        [DispId(118), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short SaveData([MarshalAs(UnmanagedType.BStr)] string szFlName);
        /// <summary>
        /// 0x77 is 119, which continues the decimal run after SaveData's 118; the search value is a
        /// VARIANT.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x77)]
        public virtual extern int FindObjectTags([MarshalAs(UnmanagedType.BStr)] string szTagName, [MarshalAs(UnmanagedType.Struct)] object varTagVal, int nOptions);
        /// <summary>
        /// Takes a position in the coordinate system chosen by crdType and returns a short.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(120)]
        public virtual extern short ObjectsHitTest(int posX, int posY, short crdType);
        /// <summary>
        /// 0x79 is 121; ClBrdMask is a short mask, and PicSrc is optional.
        /// </summary>
        [DispId(0x79), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        public virtual extern short CopyToClipboard(short ClBrdMask, [MarshalAs(UnmanagedType.Struct), Optional] object PicSrc);
        /// <summary>
        /// 0x7a is 122; this is the paste counterpart to CopyToClipboard, with an optional PicDst.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x7a)]
        public virtual extern short PasteFromClipboard(short ClBrdMask, [MarshalAs(UnmanagedType.Struct), Optional] object PicDst);
        /// <summary>
        /// 0x7b is 123; it takes only a short flags value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x7b)]
        public virtual extern void RotatePicture(short nFlags);
        /// <summary>
        /// 0x92 is 146; the optional nParam VARIANT comes after the eight required arguments.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x92)]
        public virtual extern int ArrangeObjects(int OBJHANDLE, int Left, int Top, int Right, int Bottom, int MinX, int MinY, short Mode, [Optional, MarshalAs(UnmanagedType.Struct)] object nParam);
        /// <summary>
        /// 0x93 is 147; a StdPicture goes in and one comes back, both marshalled as interface
        /// pointers.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x93)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern StdPicture ColorReduction([MarshalAs(UnmanagedType.Interface)] StdPicture pPicture, int nNumColors);
        /// <summary>
        /// 0x94 is 148; the noise sizes along X and Y are separate ints.
        /// </summary>
        [DispId(0x94), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern StdPicture NoiseReduction([MarshalAs(UnmanagedType.Interface)] StdPicture pPicture, int nXNoise, int nYNoise);
        /// <summary>
        /// 0x95 is 149; nMinPointSize is an int.
        /// </summary>
        [DispId(0x95), MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [return: MarshalAs(UnmanagedType.Interface)]
        public virtual extern StdPicture Vectorize([MarshalAs(UnmanagedType.Interface)] StdPicture pPicture, int nMinPointSize);
        /// <summary>
        /// 0x9c is 156; nLevel is an optional VARIANT, and Redo takes the same shape.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x9c)]
        public virtual extern short Undo([MarshalAs(UnmanagedType.Struct), Optional] object nLevel);
        /// <summary>
        /// 0x9d is 157, which pairs it with Undo's 156.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x9d)]
        public virtual extern short Redo([MarshalAs(UnmanagedType.Struct), Optional] object nLevel);
        /// <summary>
        /// -550 is the standard OLE DISPID_REFRESH.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-550)]
        public virtual extern void Refresh();
        /// <summary>
        /// -552 is the standard OLE DISPID_ABOUTBOX.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(-552)]
        public virtual extern void AboutBox();
        /// <summary>
        /// 0x8b is 139; the color goes in and comes out as a uint aliased to OLE_COLOR.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x8b)]
        [return: ComAliasName("StdType.OLE_COLOR")]
        public virtual extern uint ChooseColor([ComAliasName("StdType.OLE_COLOR")] uint clDefColor);
        /// <summary>
        /// 0x91 is 145; parArr is a ref VARIANT, so it can carry data that GetParams' single ref
        /// int cannot.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x91)]
        public virtual extern int GetParamsEx(int parFirst, int parNum, [MarshalAs(UnmanagedType.Struct)] ref object parArr, short crdType);
        /// <summary>
        /// 0x89 is 137; this takes an OLE_HANDLE as an int instead of the file name BSTR that
        /// LoadPicture takes.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x89)]
        public virtual extern short LoadPictureFromFile([ComAliasName("StdType.OLE_HANDLE")] int fHandle, short nPicDst, [MarshalAs(UnmanagedType.Struct), Optional] object nPicType);
        /// <summary>
        /// 0x8a is 138; it is the handle-based counterpart to SavePicture.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall), DispId(0x8a)]
        public virtual extern void SavePictureToFile([ComAliasName("StdType.OLE_HANDLE")] int fHandle, short nPicSrc, [MarshalAs(UnmanagedType.Struct), Optional] object nPicType);
    }
}
