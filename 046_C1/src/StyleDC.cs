/*
 * Defines two event argument types: one carries changed AttributeFlags in a writable field, the
 * other a read-only GridStyle source.
 */
using System;
using C1.Win.GaldaTia.Styles;

internal class AttributeChangedEventArgs : EventArgs
{
  internal AttributeFlags Attributes;

  internal AttributeChangedEventArgs(AttributeFlags attributes)
  {
    Attributes = attributes;
  }
}

internal class StyleEventArgs : EventArgs
{
  internal readonly GridStyle Source;

  internal StyleEventArgs(GridStyle source)
  {
    Source = source;
  }
}
