using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Maps one float sample to a filtered float value.
  /// </summary>
  internal delegate float FilterFunction(float _val);
} // end of namespace Internal
