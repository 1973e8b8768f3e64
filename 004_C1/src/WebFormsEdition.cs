/*
 * WebForms edition with a two-entry product code list; the product check passes when this
 * assembly's attributes carry either code.
 */
using System;

class WebFormsEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("66129dc3-6206-4481-af49-00d38c22db2d"); }
    }

    public override string EditionName
    {
        get { return "VelteNor ASP.NET WebForms Edition"; }
    }

    public override string ProductCode
    {
        get { return "S9,AW"; }
    }

}
