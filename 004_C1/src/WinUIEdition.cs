/*
 * WinUI edition; it is not in the provider's fixed list, so the provider reaches it only through
 * the assembly scan.
 */
using System;

class WinUIEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("2a3824b1-d97d-4084-9803-135f20af54e6"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WinUI Edition"; }
    }

    public override string ProductCode
    {
        get { return "WU"; }
    }

}
