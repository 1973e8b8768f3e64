using System;

namespace LorlaRel.RTL
{
  /// <summary>
  /// Written from its callers (the aggregator classes DRAROVEL_AggregatorAbstract and the
  /// binning and clustering classes that derive from it): marks an abstract kernel class that
  /// user code may derive from. A marker only; it carries no value.
  /// </summary>
  [AttributeUsage( AttributeTargets.Class, AllowMultiple = false, Inherited = false )]
  public sealed class LorlaRelConditionalInheritAttribute : Attribute
  {
  }
}
