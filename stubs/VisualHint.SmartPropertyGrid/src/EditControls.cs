// Stand-in for VisualHint's Smart PropertyGrid: the namespace of its in-place edit controls.
namespace VisualHint.SmartPropertyGrid.EditControls
{
    /// <summary>
    /// The namespace of the grid's in-place edit controls that the road module's ProjectAddEditForm (017) imports;
    /// none of its members is called yet.
    /// </summary>
    public static class EditControlsNamespace
    {
    }
}
