/// <summary>
/// Declares Win32 clipboard functions from User32 for putting data on the system clipboard by
/// handle, for example an enhanced metafile. The usual call order is OpenClipboard, EmptyClipboard,
/// SetClipboardData, then CloseClipboard.
/// </summary>
internal class NativeClipboard {
    /// <summary>
    /// The standard clipboard format number for an enhanced metafile handle.
    /// </summary>
    public const int EnhancedMetafileFormat = 14;
    [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "SetClipboardData")]
    public static extern nint SetClipboardData(int format, nint data);
    [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "OpenClipboard")]
    public static extern bool OpenClipboard(nint owner);
    [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "CloseClipboard")]
    public static extern bool CloseClipboard();
    [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "EmptyClipboard")]
    public static extern bool EmptyClipboard();
    [System.Runtime.InteropServices.DllImport("User32.dll", EntryPoint = "GetClipboardOwner")]
    public static extern nint GetClipboardOwner();
}
