/*
 * Customizes the designer's collection dialog for grid styles so that built-in styles cannot be
 * deleted. When the form is created, its controls are walked to find the remove button and the
 * property browser, and the up and down buttons are hidden. A change of selection in the property
 * browser and a change to the remove button's enabled state both force the button off for a
 * built-in style. A shared flag keeps the handlers from reacting to their own updates. Deleting a
 * style also removes it by name from its frame's style list.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;
using System.Collections.Generic;

namespace C1.Win.CybeLor.Design
{
    public class GridStyleCollectionEditor : CollectionEditor
    {
        protected PropertyGrid m_propGrid;
        private Control _removeButton;

        public GridStyleCollectionEditor(Type type) : base (type)
        {
        }

        private void GetPropertyGridAndRemoveButton(Control c)
        {
            // Only controls that are neither buttons nor property grids are searched recursively,
            // so containers such as panels are descended into while matched controls are not.
            foreach (Control control in c.Controls)
            {
                IButtonControl bt = control as IButtonControl;

                if (bt != null || control is PropertyGrid)
                {
                    switch (control.Name)
                    {
                        case "removeButton":
                            _removeButton = control;
                            _removeButton.EnabledChanged += new EventHandler(RemoveButtonEnabledChanged);
                            // The button starts disabled until a selection in the property browser
                            // shows whether the style can be removed.
                            _removeButton.Enabled = false;
                            break;

                        case "upButton":
                        case "downButton":
                            control.Visible = false;
                            break;


                        // The property browser is matched here because the condition above
                        // also admits property grids; otherwise the recursion would skip it.
                        case "propertyBrowser":
                            m_propGrid = (PropertyGrid)control;
                            m_propGrid.SelectedObjectsChanged += new EventHandler(PropertyGridSelectedIndexChanged);
                            break;
                    }
                    continue;
                }

                GetPropertyGridAndRemoveButton(control);
            }
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();

            GetPropertyGridAndRemoveButton(form);

            return form;
        }

        protected override bool CanRemoveInstance(object value)
        {
            Style style = (Style)value;

            if (style != null)
            {
                // Built-in styles report false, so the dialog will not remove them.
                return !style.isBuiltIn;
            }

            return base.CanRemoveInstance (value);
        }

        /// <summary>
        /// Set while this class changes the remove button itself, so the EnabledChanged handler
        /// ignores that change instead of re-entering itself.
        /// </summary>
        private bool _ignore = false;
        private void RemoveButtonEnabledChanged (object sender, EventArgs e)
        {
            if (_ignore)
            {
                return;
            }

            if (m_propGrid != null)
            {
                Style style = (Style)m_propGrid.SelectedObject;
                // If the base dialog re-enables the button while a built-in style is selected, it
                // is switched straight back off.
                if (style != null && style.isBuiltIn)
                {
                    _ignore = true;
                    _removeButton.Enabled = false;
                    _ignore = false;
                    return;
                }
            }
        }

        private void PropertyGridSelectedIndexChanged(object sender, EventArgs e)
        {
            bool enabled = true;
            Style style = (Style)m_propGrid.SelectedObject;
            if (style != null && style.isBuiltIn)
            {
                enabled = false;
            }
            _ignore = true;
            _removeButton.Enabled = enabled;
            _ignore = false;
        }

        protected override void DestroyInstance(object inst)
        {
            Style style = inst as Style;
            // The frame is read before the base call so the style can still be removed from the
            // frame's list afterwards; an ArgumentException from the base call is caught so that
            // this removal runs anyway.
            ListBase.Frame frame = style.frame;
            
            try
            {
                base.DestroyInstance(inst);
            }
            catch (ArgumentException)
            {
            }

            frame.GridStyles.Remove(style.Name);
        }
    }
}
