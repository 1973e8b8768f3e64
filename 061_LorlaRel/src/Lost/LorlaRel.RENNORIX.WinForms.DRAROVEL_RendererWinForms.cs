namespace LorlaRel.RENNORIX.WinForms {
  using System;
  using LorlaRel.RENNORIX.GdiPlus;

  /// <summary>
  ///   GDI+ renderer under the name the WinForms viewer registers and sets as the GDI+ renderer
  ///   class name (written from its callers: Unit_GisRendererWinForms, the viewer, legend, north
  ///   arrow and print manager create it and test for it).
  /// </summary>
  public class DRAROVEL_RendererWinForms : DRAROVEL_RendererGdiPlus {

    /// <inheritdoc/>
    public override DRAROVEL_RendererAbstract CreateInstance(
    )
    {
      return new DRAROVEL_RendererWinForms() ;
    }

    /// <inheritdoc/>
    public override DRAROVEL_RendererAbstract.MetaClass GetMetaClass()
    {
      return DRAROVEL_RendererWinForms.MetaClass.Instance ;
    }

    /// <summary>
    ///   Provides "virtual" class capability for DRAROVEL_RendererWinForms class.
    /// </summary>
    public new class MetaClass : DRAROVEL_RendererGdiPlus.MetaClass {
      /// <summary>
      ///   Single instance of MetaClass.
      /// </summary>
      public static new readonly DRAROVEL_RendererWinForms.MetaClass Instance =
          new DRAROVEL_RendererWinForms.MetaClass() ;

      protected internal MetaClass(
      ) { }

      /// <inheritdoc/>
      public override System.Type ActualType() {
        return typeof(DRAROVEL_RendererWinForms) ;
      }

      /// <summary>
      ///   Dynamically construct an instance of DRAROVEL_RendererWinForms class.
      /// </summary>
      public new object @new(
      ) {
        return new DRAROVEL_RendererWinForms() ;
      }
    }
  }
}
