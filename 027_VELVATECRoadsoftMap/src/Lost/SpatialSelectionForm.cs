using System;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The docked list of what lies within a distance of the selected shape. How the form searched the layers and
    /// showed what it found is lost: opening it raises.
    /// </summary>
    public class SpatialSelectionForm : RSLDCBaseDockableForm
    {
        public SpatialSelectionForm(ViewManager viewManager)
        {
            throw new NotSupportedException("SpatialSelectionForm is lost.");
        }

        public void UpdateData(SpatialMapSelection selection)
        {
            throw new NotSupportedException("SpatialSelectionForm.UpdateData is lost.");
        }
    }
}
