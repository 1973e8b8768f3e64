/*
 * Japanese WebForms edition with the same two-code list as WebFormsEdition, but with its own GUID
 * and name.
 */
using System;

class WebFormsJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("b874b8f2-1dae-4095-9c10-a4494c370216"); }
    }

    public override string EditionName
    {
        get { return "VelteNor ASP.NET Web Forms Edition JP"; }
    }

    public override string ProductCode
    {
        get { return "S9,AW"; }
    }

}
