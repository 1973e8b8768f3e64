using System;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Map
{
    /// <summary>
    /// The docked list of what lies within a distance of the selected shape: the shape's own rows, then the shapes
    /// of the searched layers inside the search area, one group per layer (the nearby shapes control that the
    /// "Nearby Shapes" window also shows).
    /// </summary>
    public class SpatialSelectionForm : RSLDCBaseDockableForm
    {
        private readonly ViewManager _ViewManager;
        private readonly SpatialReferenceShapesControl _SpatialReferenceShapesControl;

        public SpatialSelectionForm(ViewManager viewManager)
        {
            if (viewManager == null)
                throw new ArgumentNullException("viewManager");
            _ViewManager = viewManager;
            Name = "SpatialSelectionForm";
            Text = "Spatial Selection Info";
            DockAreas = DockAreas.Float | DockAreas.DockLeft | DockAreas.DockRight | DockAreas.DockTop | DockAreas.DockBottom;
            ShowHint = DockState.DockRight;
            _SpatialReferenceShapesControl = new SpatialReferenceShapesControl { Name = "_SpatialReferenceShapesControl", Dock = System.Windows.Forms.DockStyle.Fill };
            Controls.Add(_SpatialReferenceShapesControl);
        }

        /// <summary>The selection shown last; null before the first.</summary>
        public SpatialMapSelection Selection
        {
            get { return _SpatialReferenceShapesControl.SpatialMapSelection; }
        }

        /// <summary>
        /// Shows the selection: the selected shape's rows and what the searched layers hold within the search area
        /// drawn on the scratch layer. A selection without a shape empties the list.
        /// </summary>
        public void UpdateData(SpatialMapSelection selection)
        {
            if (selection == null)
                throw new ArgumentNullException("selection");
            _SpatialReferenceShapesControl.PopulateSmartPropertyGrid(selection);
        }
    }
}
