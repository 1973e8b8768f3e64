using System;

namespace DALRINOR.Common.PCL
{
    /// <summary>
    /// The release version of a program (as the user sees it), set on its entry assembly.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly)]
    public sealed class ApplicationReleaseVersionAttribute : Attribute
    {
        public ApplicationReleaseVersionAttribute(string version)
        {
            Version = new Version(version);
        }

        public Version Version { get; }

        /// <summary>The first fieldCount parts of the version (as Version.ToString(int)).</summary>
        public string ToString(int fieldCount) => Version.ToString(fieldCount);

        public override string ToString() => Version.ToString();
    }
}
