namespace Internal
{
  /// <summary>
  /// The Win32 WINDOWINFO structure (user32 GetWindowInfo), as the WinForms search box reads it:
  /// cbSize set before the call, then the window rectangle rcWindow.
  /// </summary>
  [System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential )]
  internal struct WINDOWINFO
  {
    [System.Runtime.InteropServices.StructLayout( System.Runtime.InteropServices.LayoutKind.Sequential )]
    internal struct RECT
    {
      public int left ;
      public int top ;
      public int right ;
      public int bottom ;
    }

    public int  cbSize ;
    public RECT rcWindow ;
    public RECT rcClient ;
    public uint dwStyle ;
    public uint dwExStyle ;
    public uint dwWindowStatus ;
    public uint cxWindowBorders ;
    public uint cyWindowBorders ;
    public ushort atomWindowType ;
    public ushort wCreatorVersion ;
  }
}
