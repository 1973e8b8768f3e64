/*
 * Marker attribute whose class declares no members of its own.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class UpperSpanRangeAttribute : Attribute
    {
    }
}
