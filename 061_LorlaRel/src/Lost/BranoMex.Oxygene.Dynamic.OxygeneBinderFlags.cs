using System;

namespace BranoMex.Oxygene.Dynamic
{
    /// <summary>
    /// Flags the compiler hands to the binder factory (OxygeneBinder) and that the binders test.
    /// Static, StaticOnly and ExplicitStatic are the names the binders give to IsTypeRef: the
    /// target value is the Type itself and only static members are searched.
    /// </summary>
    [Flags]
    public enum OxygeneBinderFlags
    {
        None = 0,
        IsTypeRef = 1,
        Static = IsTypeRef,
        StaticOnly = IsTypeRef,
        ExplicitStatic = IsTypeRef,
        IsCast = 2,
        ResultDiscarded = 4,
        Getter = 8,
        Setter = 16,
        Event = 32,
        AllowIndexedProps = 64,
        ResolveExtensions = 128,
        ConstrainedToCompileTime1 = 256,
        ConstrainedToRuntime1 = 512
    }
}
