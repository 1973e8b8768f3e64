/*
 * Japanese WPF edition with the same product code as WpfEdition, but with its own GUID and name.
 */
using System;

class WpfJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("4327EAF8-AA02-40A6-B9F6-3D007C039055"); }
    }

    public override string EditionName
    {
        get { return "VelteNor WPF Edition JP"; }
    }

    public override string ProductCode
    {
        get { return "S6"; }
    }

}
