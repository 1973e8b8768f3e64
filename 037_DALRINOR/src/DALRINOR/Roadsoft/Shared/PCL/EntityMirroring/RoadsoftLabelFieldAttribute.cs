using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Defines a model Type's primary property that users will use to identify objects
    /// when referencing it in association sections
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class RoadsoftLabelFieldAttribute : Attribute
    {
    }
}
