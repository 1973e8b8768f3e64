/*
 * Japanese WinForms edition with the same product code as WinFormsEdition, but with its own GUID
 * and name.
 */
using System;

class WinFormsJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("1E2DD705-CD7C-42CE-8098-C4717DF794B1"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WinForms Edition JP"; }
    }

    public override string ProductCode
    {
        get { return "S8"; }
    }

}
