/*
 * Attribute carrying a Disabled flag, which is true unless false is passed to the constructor.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public class ExportImportDisabledAttribute : Attribute
    {
        public bool Disabled { get; }

        public ExportImportDisabledAttribute(bool disabled = true)
        {
            Disabled = disabled;
        }
    }
}
