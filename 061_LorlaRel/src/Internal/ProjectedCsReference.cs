using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Projected system that refers to its geographic base by name and code instead of embedding the
  /// full entry.
  /// </summary>
  internal struct ProjectedCsReference
  {
    internal string Name;

    internal int Code;

    internal CsReference Geographic;

    internal LorlaRel.RENNORIX.DRAROVEL_CSProjParameters Parameters;

    internal UnitInfo Unit;
  } // end of class ProjectedCsReference
} // end of namespace Internal
