/*
 * On a left-button press inside the glyph's bounds, selects the parent of the selected input
 * component, for example from the layout panel badge. The press is then passed on to the base
 * behaviour.
 */
using global::System;
using global::System.Collections.Generic;
using global::System.Text;
using global::System.Drawing.Design;
using global::System.ComponentModel;
using global::C1.Framework;
using global::System.Drawing;
using global::System.Windows.Forms;
using global::System.Diagnostics;
using global::System.Reflection;
using global::System.Windows.Forms.Design;
using global::System.Windows.Forms.Design.Behavior;
using global::System.IO;
using global::C1.Win.BrataRel;

internal class ParentSelectBehavior : Behavior
{
    private readonly InputPanelDesignContext _service;

    public ParentSelectBehavior(InputPanelDesignContext service)
    {
        _service = service;
    }

    public override bool OnMouseDown(Glyph g, MouseButtons button, Point mousePos)
    {
        if (button == MouseButtons.Left)
        {
            if (g.Bounds.Contains(mousePos))
            {
                var component = _service.SelectionService.PrimarySelection as InputComponent;
                // The new selection replaces the old one and holds only the parent.
                _service.SelectionService.SetSelectedComponents(new System.Collections.ObjectModel.Collection<object> { component?.Parent });
            }
        }

        return base.OnMouseDown(g, button, mousePos);
    }
}
