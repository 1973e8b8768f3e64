/*
 * Attribute carrying one Show flag, set once through its constructor and read-only.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class ReportDefaultAttribute : Attribute
    {
        public bool Show { get; }

        public ReportDefaultAttribute(bool show)
        {
            Show = show;
        }
    }
}
