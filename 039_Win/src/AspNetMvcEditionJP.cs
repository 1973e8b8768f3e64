/*
 * JP variant of the MVC descriptor, with its own product id and name but the same edition code
 * "AH".
 */
using System;

internal class AspNetMvcEditionJP : EditionBase
{
    public override Guid ProductId => new Guid("B78FAC6C-CC85-4A78-A08F-FF3556EDFA97");
    public override String ProductName => "VelteNor ASP.NET MVC Edition JP";

    public override string EditionCode => ("AH");
}
