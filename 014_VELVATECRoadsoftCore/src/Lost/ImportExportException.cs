using System;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// A step of a Roadsoft data import or export that failed, such as a staging table that could not be made.
    /// </summary>
    [Serializable]
    public class ImportExportException : Exception
    {
        public ImportExportException(string message)
            : base(message)
        {
        }
    }
}
