using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Projected system: a geographic base, a projection, its parameters and a linear unit, all held
  /// by value.
  /// </summary>
  internal struct ProjectedCsEntry
  {
    internal string Name;

    internal int Code;

    internal GeographicCsEntry Geographic;

    internal nIw Projection;

    internal xIU Parameters;

    internal UnitInfo Unit;
  } // end of class ProjectedCsEntry
} // end of namespace Internal
