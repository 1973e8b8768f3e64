/*
 * Registers the WinForms renderer under the name DRAROVEL_RendererWinForms and sets that same name
 * as the GdiPlus renderer class name.
 */
namespace LorlaRel.RENNORIX.WinForms
{
    public class Unit_GisRendererWinForms
    {
      /// <summary>
      ///   Register specializer.
      /// </summary>
      public static void SelfRegisterRenderer()
      {
        LorlaRel.RENNORIX.__Global.RegisterRenderer(
          "DRAROVEL_RendererWinForms",
          LorlaRel.RENNORIX.WinForms.DRAROVEL_RendererWinForms.MetaClass.Instance
        );

        LorlaRel.RENNORIX.GdiPlus.__Global.GdiPlusRendererClassName = "DRAROVEL_RendererWinForms";
      }
    }
}
