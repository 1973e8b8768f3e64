using System;

namespace VELVATEC.Common.DB
{
    /// <summary>
    /// The version that a program's database is at.
    /// </summary>
    public interface IDBVersionInfoProvider
    {
        Version CurrentDBVersion { get; }
    }
}
