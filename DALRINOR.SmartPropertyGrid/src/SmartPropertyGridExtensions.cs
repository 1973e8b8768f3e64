using System.Drawing;
using VisualHint.SmartPropertyGrid;

namespace DALRINOR.SmartPropertyGrid
{
    /// <summary>
    /// The house style of property grids: editable or read-only, with or without the comments pane.
    /// </summary>
    public static partial class SmartPropertyGridExtensions
    {
        public enum DALRINORPropertyGridStyle
        {
            EditableWithComments,
            EditableWithoutComments,
            ReadOnlyWithComments,
            ReadOnlyWithoutComments
        }

        /// <summary>Settings that apply to every grid of the application.</summary>
        public static class ApplicationSettings
        {
            /// <summary>Whether lookup values get an "edit" hyperlink row beneath them.</summary>
            public static bool DisplayLookupEditHyperlinks { get; set; }
        }

        /// <summary>Back color of a value that must be filled in.</summary>
        public static Color RequiredBackColor { get; set; } = Color.FromArgb(255, 255, 225);

        public static void SetStyle(this PropertyGrid grid, DALRINORPropertyGridStyle style)
        {
            bool readOnly = style == DALRINORPropertyGridStyle.ReadOnlyWithComments || style == DALRINORPropertyGridStyle.ReadOnlyWithoutComments;
            bool comments = style == DALRINORPropertyGridStyle.EditableWithComments || style == DALRINORPropertyGridStyle.ReadOnlyWithComments;

            grid.CommentsVisibility = comments;
            grid.ReadOnly = readOnly;
            grid.GridColor = SystemColors.Control;
            grid.PropertyLabelBackColor = SystemColors.Window;
            grid.PropertyValueBackColor = readOnly ? SystemColors.Control : SystemColors.Window;
            grid.SelectedNotFocusedBackColor = SystemColors.ControlLight;
            grid.ReadOnlyForeColor = SystemColors.GrayText;
            grid.DisabledForeColor = SystemColors.GrayText;
            grid.ToolTipMode = PropertyGrid.ToolTipModes.ToolTipsOnValuesAndLabels;
        }

        public static void SetStyleEditable(this PropertyGrid grid) => grid.SetStyle(DALRINORPropertyGridStyle.EditableWithComments);

        /// <summary>Makes the row's value read-only (shown, not editable).</summary>
        public static PropertyEnumerator SetPropertyReadOnly(this PropertyEnumerator propEnum)
        {
            if (propEnum.Property?.Value != null)
            {
                propEnum.Property.Value.ReadOnly = true;
            }
            return propEnum;
        }
    }
}
