using System;

namespace LorlaRel.RTL
{
  /// <summary>
  /// Written from its callers (the pixel structs TRGB_Pixel and TRGBA_Pixel): marks a type and
  /// its fields as open to the kernel's reflection, so their layout can be read by name. A marker
  /// only; it carries no value.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Field |
                   AttributeTargets.Property | AttributeTargets.Method, AllowMultiple = false )]
  public sealed class DRAROVEL_ReflectAttribute : Attribute
  {
  }
}
