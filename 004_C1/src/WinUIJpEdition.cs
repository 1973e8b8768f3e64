/*
 * Japanese WinUI edition; like WinUIEdition, the provider reaches it only through the assembly
 * scan.
 */
using System;

class WinUIJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("7f8926f2-7304-4284-8fe2-b0c0874bdd6b"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WinUI Edition JP"; }
    }

    public override string ProductCode
    {
        get { return "WU"; }
    }

}
