using System;

namespace LorlaRel.RTL
{
    /// <summary>
    /// Marks a member with the access that its dynamic (late-bound) callers see.
    /// </summary>
    [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false)]
    public sealed class __VerbDynamicAttribute : Attribute
    {
        public __VerbDynamicAttribute(VerbCommonAccess _access)
        {
            Access = _access;
        }

        public VerbCommonAccess Access { get; private set; }
    }
}
