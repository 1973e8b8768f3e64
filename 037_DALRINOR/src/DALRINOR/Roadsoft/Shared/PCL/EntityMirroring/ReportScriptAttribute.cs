using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Allows defining VBScript to implement virtual field functionality
    /// </summary>
    public class ReportScriptAttribute : Attribute
    {
        /// <summary>
        /// The script text is stored as given and read back through VBScript; it is never checked
        /// or run here.
        /// </summary>
        public ReportScriptAttribute(string vbScript)
        {
            VBScript = vbScript;
        }

        public string VBScript { get; }
    }
}
