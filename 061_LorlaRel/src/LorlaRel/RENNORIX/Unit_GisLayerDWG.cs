//=============================================================================
//   Unit         : Unit_GisLayerDWG
//   Description  : DWG layer support.
//=============================================================================
using System ;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
  public class Unit_GisLayerDWG
  {
    public static void SelfRegisterLayer()
    {
      // The last argument is false here, while the DTED registration passes true.
      __Global.RegisterLayer("DK-DWG", "AutoCAD DWG", (DRAROVEL_Layer.MetaClass)DRAROVEL_LayerDWG.MetaClass.Instance, ".dwg", DRAROVEL_RegisteredLayerType.Vector, DRAROVEL_RegisteredFormatType.Local, 1, false);
    }
  }

  /// <summary>
  ///   Event arguments for OnExtendedData.
  /// </summary>
  public class DRAROVEL_LayerDWGExtendedDataEventArgs : EventArgs
  {
    internal string appName;
    internal DRAROVEL_Shape shape;
    internal LorlaRel.RTL.TStringList content;

    /// <summary>
    ///   Event constructor.
    /// </summary>
    /// <param name="_appname">name of the application</param>
    /// <param name="_shape">
    ///   shape to which data is attached
    /// </param>
    /// <param name="_data">
    ///   strings with extended data
    /// </param>
    public DRAROVEL_LayerDWGExtendedDataEventArgs(string _appname, DRAROVEL_Shape _shape, LorlaRel.RTL.TStringList _data)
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
      get
      {
        return appName;
      }
    }

    /// <summary>
    ///   Shape to which data is attached.
    /// </summary>
    public DRAROVEL_Shape Shape
    {
      get
      {
        return shape;
      }
    }

    /// <summary>
    ///   Strings with extended data.
    /// </summary>
    public LorlaRel.RTL.TStringList Data
    {
      get
      {
        return content;
      }
    }
  }
}
