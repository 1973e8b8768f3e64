namespace LorlaRel.RENNORIX
{
  // INSERT.LAYERS

#region Unit_GisLayerSTL
  /// <summary>
  /// Support for STL layer.
  /// </summary>
  public class Unit_GisLayerSTL
  {
      #region registration
    /// <summary>
    /// Method's name is self-explaining.
    /// </summary>
    public static void SelfRegisterLayer()
    {
      // .hgt tiles and .stl/.stla meshes are registered under separate entries with different
      // layer types. This entry marks STL files as local Vector3D data.
      __Global.RegisterLayer(
        /// <exclude/>
        "DK-STL",
        /// <exclude/>
        "Standard Tessellation Language",
        DRAROVEL_LayerSTL.MetaClass.Instance,
        ".stl;.stla",
      /// <exclude/>
        DRAROVEL_RegisteredLayerType.Vector3D,
      /// <exclude/>
        DRAROVEL_RegisteredFormatType.Local,
      /// <exclude/>
        7,
      /// <exclude/>
        false
      );
    }
    #endregion
  };
#endregion
}
