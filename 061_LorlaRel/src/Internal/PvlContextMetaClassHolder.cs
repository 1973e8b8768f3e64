using BranoMex.Elements.System;
using LorlaRel.RENNORIX.PVL;
namespace Internal
{
  /// <summary>
  /// Shared metaclass slot; null until assigned.
  /// </summary>
  internal static class PvlContextMetaClassHolder
  {
    public static LorlaRel.RENNORIX.PVL.DRAROVEL_PvlContextBase.MetaClass Value;
  } // end of class PvlContextMetaClassHolder
} // end of namespace Internal
