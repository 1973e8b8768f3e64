/*
 * Marks the property holding the span identifier on host and foreign entities.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class SpanIdentifierAttribute : Attribute
    {
    }
}
