using System;

/// <summary>
/// Base of a licensed product: the license texts name it by its name and version.
/// </summary>
internal abstract class LicensedComponent
{
    public abstract string Name { get; }

    public abstract Version Version { get; }
}
