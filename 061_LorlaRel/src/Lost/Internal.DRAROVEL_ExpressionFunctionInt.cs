using System.Collections.Generic;

namespace Internal
{
  /// <summary>
  /// Start-up hook of a kernel unit, called first in the constructors of the expression functions
  /// (COSH, RGB, AHSV...), of DRAROVEL_ArcGISServerFolder and of the ArcGIS REST reader.
  /// </summary>
  /// <remarks>
  /// Its body is not in the tree; here it does nothing, like SdkInitializer. It is not the licence check.
  /// </remarks>
  internal static class UnitInitialization
  {
    /// <summary>Start-up of the unit; does nothing here.</summary>
    internal static void Initialize()
    {
    }
  }

  /// <summary>
  /// Arguments of one call of an expression function. The caller adds the values in the order the
  /// expression gives them; the function reads them back from the last one (the first NextValue is
  /// the last argument: RGB reads blue, green, red; AHSV reads value, saturation, hue, alpha).
  /// </summary>
  internal class DRAROVEL_ExpressionArgList
  {
    private readonly List<float> fValues = new List<float>();

    /// <summary>Adds the next argument of the call.</summary>
    public void Add( float value )
    {
      fValues.Add( value );
    }

    /// <summary>
    /// Takes the last argument not read yet; NaN when none is left.
    /// </summary>
    public float NextValue()
    {
      if( fValues.Count == 0 )
        return float.NaN;
      float v = fValues[fValues.Count - 1];
      fValues.RemoveAt( fValues.Count - 1 );
      return v;
    }
  }

  /// <summary>
  /// Base of the expression functions: a subclass sets FunctionName in its constructor and reads its
  /// own arguments from the list in Evaluate.
  /// </summary>
  internal abstract class DRAROVEL_ExpressionFunctionInt
  {
    /// <summary>The name the function is called by in an expression.</summary>
    public string FunctionName { get; protected set; }

    /// <summary>Reads the function's arguments and returns its value.</summary>
    public abstract float Evaluate( DRAROVEL_ExpressionArgList a );
  }
}
