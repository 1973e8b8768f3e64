using System;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Roadsoft.Shared.PCL;

namespace VELVATEC.Roadsoft.Shared.Forms
{
    /// <summary>
    /// Edits one value of a lookup: its name and description. A value a user added is changed in
    /// place (the lookup's Update); from any other value a new user-defined value is made (the
    /// lookup's Create). Cancel leaves the value as it was.
    /// </summary>
    public class EnhancedLookupValueEditForm : RSLDCBaseForm
    {
        private readonly TextBox _NameTextBox;
        private readonly TextBox _DescriptionTextBox;

        private EnhancedLookupValueEditForm(EnhancedLookupValue value, string lookupName)
        {
            Text = lookupName;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 2, RowCount = 3, AutoSize = true };
            _NameTextBox = new TextBox { Text = value.Name, Width = 250 };
            _DescriptionTextBox = new TextBox { Text = value.Description, Width = 250 };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            layout.Controls.Add(new Label { Text = "Name", AutoSize = true }, 0, 0);
            layout.Controls.Add(_NameTextBox, 1, 0);
            layout.Controls.Add(new Label { Text = "Description", AutoSize = true }, 0, 1);
            layout.Controls.Add(_DescriptionTextBox, 1, 1);
            layout.Controls.Add(ok, 0, 2);
            layout.Controls.Add(cancel, 1, 2);
            Controls.Add(layout);
            AcceptButton = ok;
            CancelButton = cancel;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// Cancel returns the value unchanged. OK on a value the user did not add returns a
        /// different, newly created object. Callers must use the return value.
        /// </summary>
        public static T ShowDialog<T>(T value, EnhancedLookup<T> lookup, ILookupManager lookups, string lookupName) where T : EnhancedLookupValue, new()
        {
            if (value == null) throw new ArgumentNullException("value");
            if (lookup == null) throw new ArgumentNullException("lookup");
            using (var form = new EnhancedLookupValueEditForm(value, lookupName))
            {
                if (form.ShowDialog() != DialogResult.OK)
                {
                    return value;
                }
                // Only values a user added are changed in place. Any other value stays as it is,
                // and the edits go into a new user-defined value.
                if (value.UserDefined)
                {
                    value.Name = form._NameTextBox.Text;
                    value.Description = form._DescriptionTextBox.Text;
                    lookup.Update(value);
                    return value;
                }
                T created = new T { Name = form._NameTextBox.Text, Description = form._DescriptionTextBox.Text, UserDefined = true };
                // The value Create returns is what the caller gets, not necessarily the local
                // created.
                return lookup.Create(ref created);
            }
        }
    }
}
