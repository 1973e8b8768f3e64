/*
 * Edition descriptor with a fixed product id, a display name and the edition code "WD".
 */
using System;

internal class WinFormsDataServicesEdition : EditionBase
{
    public override Guid ProductId => new Guid("44f06ce6-f604-4c52-9e69-a00cf1af27fb");
    public override String ProductName => "VelteNor WinForms Data Services Edition";

    public override string EditionCode => ("WD");
}
