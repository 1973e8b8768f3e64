using BranoMex.Elements.System;
namespace Internal
{
  /// <summary>
  /// Shared option slot holding the enum's zero value until assigned.
  /// </summary>
  internal static class Control3DOptionHolder
  {
    public static LorlaRel.RENNORIX.WinForms.DRAROVEL_Control3DOption Value;
  } // end of class Control3DOptionHolder
} // end of namespace Internal
