using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  ///   Pipeline Parameter.
  /// </summary>
  public class DRAROVEL_PipelineParameter
  {
    /// <summary>
    /// Describes one named argument of a pipeline operation, with its limits, default and allowed
    /// values.
    /// </summary>
    internal string FName;
    internal DRAROVEL_PipelineParameterType FType;
    internal double FMin;
    internal double FMax;
    internal bool FRequired;
    internal string FDefault;
    internal string FPredefined;
    internal string FValue;

    /// <summary>
    ///   Create Pipeline Parameter.
    /// </summary>
    /// <param name="_name">
    ///   Name of the parameter
    /// </param>
    /// <param name="_type">
    ///   Type of the parameter
    /// </param>
    /// <param name="_min">
    ///   For number types lower limit or maximum characters for string types
    /// </param>
    /// <param name="_max">
    ///   For number types upper limit or maximum characters for string types
    /// </param>
    /// <param name="_required">
    ///   true if parameter is required for command
    /// </param>
    /// <param name="_default">
    ///   Default parameter value
    /// </param>
    /// <param name="_predefined">
    ///   Semicolon separated predefined values
    /// </param>
    public DRAROVEL_PipelineParameter( string _name,
                                   DRAROVEL_PipelineParameterType _type,
                                   double _min,
                                   double _max,
                                   bool _required,
                                   string _default,
                                   string _predefined
                                 )
    {
      FName = _name;
      FType = _type;
      // For strings these bounds are character counts rather than values.
      FMin = _min;
      FMax = _max;
      FRequired = _required;
      FDefault = _default;
      // Predefined choices are one string separated by semicolons.
      FPredefined = _predefined;
      // The value starts empty, not as the default, so a caller must apply Default itself.
      FValue = "";
    }

    /// <summary>
    ///   Parameter name.
    /// </summary>
    public string Name
    {
      get { return FName; }
    }

    /// <summary>
    ///   Parameter type.
    /// </summary>
    public DRAROVEL_PipelineParameterType Type
    {
      get { return FType; }
    }

    /// <summary>
    ///   Minimum number or characters for string.
    /// </summary>
    public double Min
    {
      get { return FMin; }
    }

    /// <summary>
    ///   Maximum number or characters for string.
    /// </summary>
    public double Max
    {
      get { return FMax; }
    }

    /// <summary>
    ///   If Parameter is required.
    /// </summary>
    public bool Required
    {
      get { return FRequired; }
    }

    /// <summary>
    ///   Default parameter value.
    /// </summary>
    public string Default
    {
      get { return FDefault; }
    }

    /// <summary>
    ///   Actual parameter value.
    /// </summary>
    public string Value
    {
      get { return FValue; }
      set { FValue = value; }
    }

    /// <summary>
    ///   List of predefined values.
    /// </summary>
    public string Predefined
    {
      get { return FPredefined; }
    }
  }
}
