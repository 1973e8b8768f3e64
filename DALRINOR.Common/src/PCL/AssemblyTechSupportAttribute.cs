using System;
using System.Reflection;

namespace DALRINOR.Common.PCL
{
    /// <summary>
    /// How to reach technical support for an assembly (phone, mail), as the assembly declares it.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class AssemblyTechSupportAttribute : Attribute
    {
        public AssemblyTechSupportAttribute(string supportInfo)
        {
            SupportInfo = supportInfo;
        }

        public string SupportInfo { get; }

        /// <summary>
        /// The support information that the program's entry assembly declares; empty when it declares none.
        /// </summary>
        public static string GetAssemblySupportInfo()
        {
            Assembly assembly = Assembly.GetEntryAssembly();
            AssemblyTechSupportAttribute attribute = assembly == null ? null : (AssemblyTechSupportAttribute)GetCustomAttribute(assembly, typeof(AssemblyTechSupportAttribute));
            return attribute == null ? string.Empty : attribute.SupportInfo ?? string.Empty;
        }
    }
}
