/*
 * Carries the previous and the new shape container for a container-change event; both are
 * read-only after construction, and the old one is null on the first highlight change raised by
 * ShapeGroupSelectionOption.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public class ShapeContainerChangedEventArgs : EventArgs
    {
        public IShapeGroup OldContainer
        {
            get;
        }

        public IShapeGroup NewContainer
        {
            get;
        }

        public ShapeContainerChangedEventArgs(IShapeGroup oldContainer, IShapeGroup newContianer)
        {
            OldContainer = oldContainer;
            NewContainer = newContianer;
        }
    }
}
