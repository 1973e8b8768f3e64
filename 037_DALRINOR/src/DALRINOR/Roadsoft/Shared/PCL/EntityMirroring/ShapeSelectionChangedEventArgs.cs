using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    /// <summary>
    /// Contains information about a shape selection change event.
    /// </summary>
    public class ShapeSelectionChangedEventArgs<T> : EventArgs
    {
        /// <summary>
        /// Raised with the single shape whose selection changed; the shape may be null when T is a
        /// reference type.
        /// </summary>
        public ShapeSelectionChangedEventArgs(T shape)
        {
            Shape = shape;
        }

        /// <summary>
        /// The shape feature that was selected.
        /// </summary>
        public T Shape { get; }
    }
}
