/*
 * Describes one edition through a fixed GUID, a display name and a product code; the license
 * provider checks that code against this assembly's product attributes.
 */
using System;

class DataServicesEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("44f06ce6-f604-4c52-9e69-a00cf1af27fb"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WinForms Data Services Edition"; }
    }

    public override string ProductCode
    {
        get { return "WD"; }
    }
}
