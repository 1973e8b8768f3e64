using System;

namespace LorlaRel.RTL
{
  /// <summary>
  /// Written from its callers (DRAROVEL_EditorToolRectangle90): marks a class as a managed
  /// kernel object, one that the kernel's own lifetime handling (FreeObject) releases. A marker
  /// only; it carries no value.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class, AllowMultiple = false )]
  public sealed class DRAROVEL_ManagedAttribute : Attribute
  {
  }
}
