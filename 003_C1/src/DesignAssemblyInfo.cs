using System;
using System.ComponentModel;

[Browsable(false)]
[EditorBrowsable(EditorBrowsableState.Never)]
internal static class DesignAssemblyInfo
{
  public const string DesignAssemblyName = "C1.Win.BeldaTor.4.Design, Version=4.6.20242.688";
}
