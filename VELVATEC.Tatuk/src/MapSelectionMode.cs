namespace VELVATEC.Tatuk
{
    /// <summary>
    /// How shapes found by a selection join the current selection. Several names stand for one mode.
    /// </summary>
    public enum MapSelectionMode
    {
        /// <summary>The found shapes become the selection.</summary>
        Default = 0,
        New = Default,
        SelectNew = Default,
        SELECT = Default,

        /// <summary>The found shapes are added to the selection.</summary>
        Union = 1,
        AddToSelection = Union,
        ADD_TO = Union,

        /// <summary>Only selected shapes that are also found stay selected.</summary>
        Intersect = 2,
        Intersection = Intersect,

        /// <summary>The found shapes leave the selection.</summary>
        RemoveFromSelection = 3,
        Deselect = RemoveFromSelection, Select = Default, // the names 015's segment edit map gives its two modes
        REMOVE_FROM = RemoveFromSelection,
        Add = Union, Remove = RemoveFromSelection, // the names the road project's segment selection map gives its two modes

        /// <summary>Each found shape changes between selected and not.</summary>
        Toggle = 4
    }
}
