using System;

/// <summary>
/// Identity of a product edition: the edition's Guid and name, and the version of the assembly it
/// licenses.
/// </summary>
abstract class EditionInfoBase
{
    public abstract Guid EditionGuid { get; }

    public abstract string EditionName { get; }

    public abstract Version AssemblyVersion { get; }
}
