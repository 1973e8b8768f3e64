/*
 * Supplies the defaults every edition inherits: an empty product id and name, a null edition code,
 * and the executing assembly's version.
 */
using System;
using System.Reflection;

internal class EditionBase : ProductInfo
{
    public override Guid ProductId => Guid.Empty;
    public override String ProductName => string.Empty;
    public override Version ProductVersion 
        => Assembly.GetExecutingAssembly().GetName().Version;

    public virtual string EditionCode
    {
        get => null;
    }
}
