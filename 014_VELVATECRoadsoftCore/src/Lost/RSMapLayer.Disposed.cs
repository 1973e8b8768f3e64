namespace VELVATEC.Roadsoft.Core
{
    using System;

    public abstract partial class RSMapLayer
    {
        /// <summary>
        /// Raised once the layer has been disposed.
        /// </summary>
        public event EventHandler Disposed;

        protected override void Dispose(bool disposing)
        {
            bool wasDisposed = IsDisposed;
            base.Dispose(disposing);
            if (!wasDisposed)
            {
                Disposed?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Gets the ID value of the feature with the given shape UID. Only layers whose features stand in
        /// a feature table (<see cref="BuiltinMapLayer"/>) know it.
        /// </summary>
        public virtual int GetIDForUID(int uid)
        {
            throw new NotSupportedException("The layer " + GetType().Name + " does not map shape UIDs to feature IDs.");
        }
    }
}
