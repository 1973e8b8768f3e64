//=============================================================================
// Encapsulation of the WPF button control
//=============================================================================
using System.Windows.Controls;

namespace Internal
{
    /// <summary>
    /// ToolboxItem(false) keeps this Button subclass out of the designer toolbox; it is only
    /// created in code by the preview form.
    /// </summary>
    [System.ComponentModel.ToolboxItemAttribute( false )]
    internal class GIS_Button : Button
    {
        public GIS_Button() : base( ) { }
    }
}
