/*
 * Japanese MVC edition with the same product code as MvcEdition, so both pass the same product
 * check; the GUID and name differ.
 */
using System;

class MvcJpEdition : DefaultEdition
{
    public override Guid EditionGuid
    {
        get { return new Guid("B78FAC6C-CC85-4A78-A08F-FF3556EDFA97"); }
    }

    public override string EditionName
    {
        get { return "VelteNor ASP.NET MVC Edition JP"; }
    }

    public override string ProductCode
    {
        get { return "AH"; }
    }

}
