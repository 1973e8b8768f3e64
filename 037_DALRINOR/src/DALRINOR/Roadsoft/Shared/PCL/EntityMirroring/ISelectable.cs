/*
 * Selection state for an item, with an event for changes to IsSelected.
 */
using System;

namespace DALRINOR.Roadsoft.Shared.PCL.EntityMirroring
{
    public interface ISelectable
    {
        bool IsSelected { get; set; }
#pragma warning disable 67
        event EventHandler IsSelectedChanged;
#pragma warning restore 67
    }
}
