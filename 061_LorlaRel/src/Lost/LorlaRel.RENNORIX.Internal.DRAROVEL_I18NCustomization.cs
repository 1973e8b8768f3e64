using System.Reflection;

namespace LorlaRel.RENNORIX.Internal
{
  /// <summary>
  ///   Customization of the translated texts of the controls in the given assemblies. The
  ///   components call it once when they are created; a null path means no customization
  ///   file, so the assemblies keep their own texts.
  /// </summary>
  public static class DRAROVEL_I18NCustomization
  {
    private static string customizationPath ;
    private static Assembly[] assemblies ;

    /// <summary>
    ///   Remembers the customization file and the assemblies it applies to; later calls with
    ///   no path keep an earlier one.
    /// </summary>
    public static void Initialize( string _path, Assembly[] _assemblies )
    {
      if ( !string.IsNullOrEmpty( _path ) )
        customizationPath = _path ;
      if ( _assemblies != null )
        assemblies = _assemblies ;
    }
  }
}
