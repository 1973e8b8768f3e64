/*
 * Turns the designer's collection dialog for splits into an edit-only view. The title comes from a
 * localized design string, a recursive walk of the form's controls hides the add, remove, up and
 * down buttons, and removal is refused even if requested. Splits can therefore be edited here but
 * not added, deleted or reordered.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace C1.Win.CybeLor.Design
{
    public class SplitCollectionEditor : CollectionEditor
    {
        public SplitCollectionEditor(Type type) : base (type)
        {
        }

        private void SetButtonsStatus(Control c)
        {
            foreach (Control control in c.Controls)
            {
                IButtonControl bt = control as IButtonControl;

                if (bt != null)
                {
                    switch (control.Name)
                    {
                        case "addButton":
                        case "removeButton":
                        case "upButton":
                        case "downButton":
                            control.Visible = false;
                            break;
                    }
                    continue;
                }

                // Non-button controls are searched recursively so that buttons nested inside
                // panels are found.
                SetButtonsStatus(control);
            }
        }

        protected override CollectionForm CreateCollectionForm()
        {
            CollectionForm form = base.CreateCollectionForm();
            form.Text = C1.Win.CybeLor.Localization.DesignStrings.SplitCollectionEditor;

            SetButtonsStatus(form);

            return form;
        }

        protected override bool CanRemoveInstance(object value)
        {
            return false;
        }
    }
}
