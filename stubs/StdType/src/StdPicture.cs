// Stand-in for the OLE standard types library that the drawing control's interop names as
// StdType (the framework ships no stdole reference assembly here). Only the picture interface
// is used; OLE_COLOR and OLE_HANDLE appear in ComAliasName strings alone.
using System.Runtime.InteropServices;

namespace StdType
{
	/// <summary>
	/// The OLE picture object as the control hands it over (IPictureDisp). AxHost converts it to
	/// and from System.Drawing.Image.
	/// </summary>
	[ComImport]
	[Guid("7BF80981-BF32-101A-8BBB-00AA00300CAB")]
	[InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
	public interface StdPicture
	{
	}
}
