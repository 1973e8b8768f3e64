/*
 * Declares the outgoing event interface of a COM control as seen from .NET. It is dispatch-only,
 * so each member is identified by its DispId rather than by a vtable slot, and the control raises
 * an event by invoking that number. Eight members reuse the standard OLE stock-event DISPIDs from
 * -600 to -607 for click, key and mouse input. Seven more, numbered 1 to 7, carry control-specific
 * notifications. Parameters declared ref are in/out, so a handler's assignment to them flows back
 * to the control after the call.
 */
namespace MDrawProLib
{
	/// <summary>
	/// ComImport with this Guid binds the interface to an existing COM interface identity, so
	/// changing the Guid breaks the match with the control's event source. InterfaceType 2 is
	/// InterfaceIsIDispatch, so calls go through IDispatch::Invoke by DispId, and TypeLibType 4096
	/// is the FDispatchable flag.
	/// </summary>
	[System.Runtime.InteropServices.ComImport()]
	[System.Runtime.InteropServices.Guid("32308002-644D-A583-AD61-00403333EC93")]
	[System.Runtime.InteropServices.InterfaceType((short)2)]
	[System.Runtime.InteropServices.TypeLibType((short)4096)]
	public interface _DMDrawProEvents
	{
		/// <summary>
		/// DispId -600 is the standard stock Click DISPID. Because dispatch is by number, the
		/// DispId values decide which member an event reaches, not the method names or their order
		/// in the interface.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-600)]
		void Click();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-601)]
		void DblClick();

		/// <summary>
		/// KeyCode is passed by reference in and out, so a value a handler assigns is marshaled
		/// back to the caller; Shift is input only. DispIds -602 to -604 are the standard KeyDown,
		/// KeyPress and KeyUp stock IDs.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-602)]
		void KeyDown([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short KeyCode, [System.Runtime.InteropServices.InAttribute()] short Shift);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-603)]
		void KeyPress([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short KeyAscii);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-604)]
		void KeyUp([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short KeyCode, [System.Runtime.InteropServices.InAttribute()] short Shift);

		/// <summary>
		/// The ComAliasName values tag X and Y with the OLE_XPOS_PIXELS and OLE_YPOS_PIXELS aliases
		/// from the standard OLE type library, which mark them as pixel positions. MouseMove and
		/// MouseUp below use the same four-argument shape.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-605)]
		void MouseDown(
			[System.Runtime.InteropServices.InAttribute()] short Button,
			[System.Runtime.InteropServices.InAttribute()] short Shift,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-606)]
		void MouseMove(
			[System.Runtime.InteropServices.InAttribute()] short Button,
			[System.Runtime.InteropServices.InAttribute()] short Shift,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(-607)]
		void MouseUp(
			[System.Runtime.InteropServices.InAttribute()] short Button,
			[System.Runtime.InteropServices.InAttribute()] short Shift,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);

		/// <summary>
		/// DispIds 1 to 7 lie outside the negative stock range, so they must equal the numbers the
		/// control itself uses for these events.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(1)]
		void Scroll();

		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(2)]
		void Change(
			[System.Runtime.InteropServices.InAttribute()] short ChangeType);

		/// <summary>
		/// Unlike the mouse events, these X and Y carry no pixel alias, so their unit is not fixed
		/// by this declaration.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(3)]
		void HitObject(
			[System.Runtime.InteropServices.InAttribute()] int X,
			[System.Runtime.InteropServices.InAttribute()] int Y);

		/// <summary>
		/// State is in/out: the caller supplies a value and reads back whatever the handler leaves
		/// in it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(4)]
		void OnHotSpot(
			[System.Runtime.InteropServices.InAttribute()] int X,
			[System.Runtime.InteropServices.InAttribute()] int Y,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short State);

		/// <summary>
		/// ObjNum is input only; State follows the same in/out rule as in OnHotSpot.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(5)]
		void Export(
			[System.Runtime.InteropServices.InAttribute()] int ObjNum,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short State);

		/// <summary>
		/// FName is marshaled as a BSTR and arrives as a managed string. FIndex is in/out, so a
		/// handler can return a value to the control through it.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(6)]
		void DropFile(
			[System.Runtime.InteropServices.InAttribute()] int X,
			[System.Runtime.InteropServices.InAttribute()] int Y,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)] string FName,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.OutAttribute()] ref short FIndex);

		/// <summary>
		/// Delta is a short input placed between Shift and X. IDispatch passes arguments by
		/// position, so it must keep that place.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.PreserveSig | System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
		[System.Runtime.InteropServices.DispId(7)]
		void MouseWheel(
			[System.Runtime.InteropServices.InAttribute()] short Button,
			[System.Runtime.InteropServices.InAttribute()] short Shift,
			[System.Runtime.InteropServices.InAttribute()] short Delta,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_XPOS_PIXELS")] int X,
			[System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.ComAliasName("StdType.OLE_YPOS_PIXELS")] int Y);
	}
}
