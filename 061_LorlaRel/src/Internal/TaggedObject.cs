using BranoMex.Elements.System;
using LorlaRel.RENNORIX;
namespace Internal
{
  /// <summary>
  /// Pairs a kind tag with an untyped value that readers cast according to the tag.
  /// </summary>
  internal struct TaggedObject
  {
    internal k7U Kind;

    internal object Value;
  } // end of class TaggedObject
} // end of namespace Internal
