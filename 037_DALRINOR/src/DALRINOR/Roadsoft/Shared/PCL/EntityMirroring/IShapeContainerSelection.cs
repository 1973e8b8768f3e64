/*
 * The shape groups as an observable list, the highlighted one with its change event, and
 * UpdateSelection to select a shape within a group.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface IShapeContainerSelection
    {
        System.Collections.ObjectModel.ObservableCollection<IShapeGroup> ShapeContainers { get;}

        IShapeGroup HighlightedContainer { get; }

        event EventHandler<ShapeContainerChangedEventArgs> HighlightedShapeContainerChanged;

        void UpdateSelection(IShapeGroup shapeGroup, object shape);
    }
}
