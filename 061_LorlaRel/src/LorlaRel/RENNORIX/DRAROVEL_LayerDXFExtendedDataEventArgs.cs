using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Event arguments for OnExtendedData of the DXF layer: the application name, the shape
  ///   and the extended data lines (as for the DWG layer).
  /// </summary>
  public class DRAROVEL_LayerDXFExtendedDataEventArgs : EventArgs
  {
    internal string appName;
    internal DRAROVEL_Shape shape;
    internal LorlaRel.RTL.TStringList content;

    /// <summary>
    ///   Event constructor.
    /// </summary>
    public DRAROVEL_LayerDXFExtendedDataEventArgs(string _appname, DRAROVEL_Shape _shape, LorlaRel.RTL.TStringList _data)
    {
      appName = _appname;
      shape = _shape;
      content = _data;
    }

    /// <summary>
    ///   Name of the application.
    /// </summary>
    public string AppName
    {
      get { return appName; }
    }

    /// <summary>
    ///   Shape to which data is attached.
    /// </summary>
    public DRAROVEL_Shape Shape
    {
      get { return shape; }
    }

    /// <summary>
    ///   Strings with extended data.
    /// </summary>
    public LorlaRel.RTL.TStringList Data
    {
      get { return content; }
    }
  }

  /// <summary>
  ///   Item of a quad tree as DRAROVEL_QuadTreeForEachItemEvent hands it (no code of the tree
  ///   reads its members).
  /// </summary>
  public class DRAROVEL_QuadTreeItem
  {
  }
}
