#pragma warning disable 1591
using LorlaRel.RENNORIX;

namespace Internal
{

  /// <summary>
  /// Definition structure.
  /// </summary>
  internal struct ProjectionDefinition
  {
    internal string Name;
    internal int Code;
    /// <summary>
    /// Name and Code identify this definition; Projection names the projection method it uses.
    /// </summary>
    internal NamedCode Projection;

    /// <summary>
    /// Projection parameters.
    /// </summary>
    internal DRAROVEL_CSProjParameters Parameters;

    /// <summary>
    /// AUTHORITY database
    /// </summary>
    internal AuthorityDef Authority;
  }
}
