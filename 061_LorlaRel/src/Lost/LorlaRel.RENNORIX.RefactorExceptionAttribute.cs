using System;

namespace LorlaRel.RENNORIX
{
  /// <summary>
  /// Marks an obsolete member with its deprecation code and the member that replaces it
  /// (e.g. "DEP600", "JSONIterFind").
  /// </summary>
  [AttributeUsage( AttributeTargets.All, AllowMultiple = true )]
  public sealed class RefactorExceptionAttribute : Attribute
  {
    /// <summary>Deprecation code.</summary>
    public string Code { get; private set; }

    /// <summary>Member to use instead.</summary>
    public string Replacement { get; private set; }

    /// <summary>Marks a member with its deprecation code and replacement.</summary>
    public RefactorExceptionAttribute( string _code, string _replacement )
    {
      Code = _code;
      Replacement = _replacement;
    }
  }
}
