using System;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
    /// <summary>
    /// A lock held for the length of a using block; disposing it ends the lock.
    /// </summary>
    public interface IEventLock : IDisposable
    {
    }
}
