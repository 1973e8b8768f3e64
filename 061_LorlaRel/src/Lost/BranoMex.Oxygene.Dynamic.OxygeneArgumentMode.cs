using System;

namespace BranoMex.Oxygene.Dynamic
{
    /// <summary>
    /// How an argument is passed to a dynamic call (OxygeneArgument.Mode): by value, var or out.
    /// </summary>
    [Flags]
    public enum OxygeneArgumentMode
    {
        None = 0,
        IsVar = 1,
        IsOut = 2
    }
}
