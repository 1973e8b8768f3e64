/*
 * The current shape, settable, with events for shape selection changes, deletion, creation and
 * modification.
 */
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.View.CopyPaste;
using System;
using System.Data.Common;

namespace DALRINOR.Roadsoft.Shared.PCL
{
    public interface IShapeDataManager
    {
        event EventHandler ShapeSelectionChanged;
        event EventHandler ShapeDeleted;
        event EventHandler ShapeCreated;
        event EventHandler ShapeModified;

        DALRINOR.Roadsoft.Shared.PCL.EntityMirroring.IShape CurrentShape { get; set; }
    }
}
