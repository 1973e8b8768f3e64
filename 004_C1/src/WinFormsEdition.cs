/*
 * WinForms edition; it is also the product that CreateDefaultLicense wraps when no license is
 * found.
 */
using System;

class WinFormsEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("da3d5d14-691f-4908-aa3c-fd3239734232"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WinForms Edition"; }
    }

    public override string ProductCode
    {
        get { return "S8"; }
    }

}
