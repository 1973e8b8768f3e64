using System;
using System.Linq;
using System.Reflection;

namespace DALRINOR.Common.Extensions
{
    /// <summary>
    /// Reading attributes from assemblies, types and members.
    /// </summary>
    public static class AttributeExtensions
    {
        /// <summary>The first attribute of type T that the assembly, type or member carries; null when none.</summary>
        public static T GetAttribute<T>(this ICustomAttributeProvider provider) where T : Attribute =>
            provider.GetCustomAttributes(typeof(T), true).OfType<T>().FirstOrDefault();
    }
}
