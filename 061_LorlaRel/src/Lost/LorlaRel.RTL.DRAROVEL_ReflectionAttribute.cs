using System;

namespace LorlaRel.RTL
{
  /// <summary>
  /// Written from its callers (DRAROVEL_EditorToolRectangle90 and its MetaClass): marks a class
  /// whose members the kernel's reflection lists. A marker only; it carries no value.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class | AttributeTargets.Struct, AllowMultiple = false )]
  public sealed class DRAROVEL_ReflectionAttribute : Attribute
  {
  }
}
