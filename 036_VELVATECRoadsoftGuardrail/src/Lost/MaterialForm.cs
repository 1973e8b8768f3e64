using System;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Common.Utils;
using VELVATEC.Roadsoft.Guardrail.OM;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Guardrail
{
    /// <summary>
    /// The dialog that adds a beam, post or block to a guardrail or edits one: its type (the
    /// material's lookup), quantity, size and description, saved through GRAIL_Material_Update.
    /// Written from its callers in the beam, post and block forms (the class is lost).
    /// </summary>
    internal class MaterialForm : RSLDCBaseForm
    {
        private readonly MaterialFormLoad _FormType;
        private readonly Material _Material;
        private readonly ComboBox _TypeComboBox;
        private readonly NumericUpDown _QuantityUpDown;
        private readonly TextBox _SizeTextBox;
        private readonly TextBox _DescriptionTextBox;

        /// <summary>Opens the dialog to add a material of the given kind to the guardrail.</summary>
        public MaterialForm(MaterialFormLoad formType, OM.Guardrail guardrail)
            : this(formType, guardrail, 0)
        {
        }

        /// <summary>Opens the dialog on the guardrail's material with the given ID (0 adds one).</summary>
        public MaterialForm(MaterialFormLoad formType, OM.Guardrail guardrail, int materialID)
        {
            // The kind picks the title, the lookup list and the material type. Any kind other than
            // beam or post is handled as a block.
            _FormType = formType;

            Material material = null;
            object[] types;
            switch (formType)
            {
                case MaterialFormLoad.BeamAdd:
                case MaterialFormLoad.BeamEdit:
                    Text = "Beam";
                    types = Lookups.BeamLookup.ToArray();
                    // ID 0 adds a material. Any other ID is loaded from the guardrail.
                    if (materialID != 0) material = Material.GetMaterial<Beam>(guardrail.ID, materialID);
                    break;
                case MaterialFormLoad.PostAdd:
                case MaterialFormLoad.PostEdit:
                    Text = "Post";
                    types = Lookups.PostLookup.ToArray();
                    if (materialID != 0) material = Material.GetMaterial<Post>(guardrail.ID, materialID);
                    break;
                default:
                    Text = "Block";
                    types = Lookups.BlockLookup.ToArray();
                    if (materialID != 0) material = Material.GetMaterial<Block>(guardrail.ID, materialID);
                    break;
            }
            // When nothing was loaded (ID 0, or no material with that ID), a new material bound to
            // the guardrail is used, so the dialog then adds.
            _Material = material ?? new Material { GuardrailID = guardrail.ID };

            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            AutoSize = true;
            AutoSizeMode = AutoSizeMode.GrowAndShrink;

            var layout = new TableLayoutPanel { ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8) };
            _TypeComboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 220 };
            _TypeComboBox.Items.AddRange(types);
            // Selects the lookup whose ID equals the stored type. No match leaves nothing
            // selected. Items must be LookupValue, or the cast throws.
            _TypeComboBox.SelectedItem = types.Cast<DALRINOR.Common.DB.PCL.LookupValue>().FirstOrDefault(t => t.ID == _Material.Type);
            // Value must lie between Minimum (0 by default) and Maximum, or NumericUpDown throws,
            // so a negative stored quantity shows as 0. The int.MaxValue cap keeps the int cast on
            // save in range.
            _QuantityUpDown = new NumericUpDown { Maximum = int.MaxValue, Width = 220, Value = Math.Max(0, _Material.Quantity) };
            _SizeTextBox = new TextBox { Width = 220, Text = _Material.Size };
            _DescriptionTextBox = new TextBox { Width = 220, Text = _Material.Description };

            AddRow(layout, "Type", _TypeComboBox);
            AddRow(layout, "Quantity", _QuantityUpDown);
            AddRow(layout, "Size", _SizeTextBox);
            AddRow(layout, "Description", _DescriptionTextBox);

            // OK carries no DialogResult, so the dialog stays open when saving throws. The handler
            // sets OK only after Save returns.
            var okButton = new Button { Text = "OK", DialogResult = DialogResult.None };
            okButton.Click += _OKButton_Click;
            var cancelButton = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
            // Right to left: Cancel, added first, ends up rightmost with OK to its left.
            var buttons = new FlowLayoutPanel { FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill };
            buttons.Controls.Add(cancelButton);
            buttons.Controls.Add(okButton);
            // The buttons take the row after the last field and span both columns.
            layout.Controls.Add(buttons, 0, layout.RowCount);
            layout.SetColumnSpan(buttons, 2);

            Controls.Add(layout);
            // Enter runs the OK handler and Esc cancels.
            AcceptButton = okButton;
            CancelButton = cancelButton;
        }

        private static void AddRow(TableLayoutPanel layout, string caption, Control control)
        {
            layout.Controls.Add(new Label { Text = caption, AutoSize = true, Anchor = AnchorStyles.Left }, 0, layout.RowCount);
            layout.Controls.Add(control, 1, layout.RowCount);
            // RowCount is bumped after each pair, so the next caption and control go one row
            // lower.
            layout.RowCount++;
        }

        private void _OKButton_Click(object sender, EventArgs e)
        {
            try
            {
                // No selection saves type 0.
                _Material.Type = _TypeComboBox.SelectedItem is DALRINOR.Common.DB.PCL.LookupValue type ? type.ID : 0;
                _Material.Quantity = (int)_QuantityUpDown.Value;
                _Material.Size = _SizeTextBox.Text;
                _Material.Description = _DescriptionTextBox.Text;
                // A new material goes in with ID 0 through the same procedure.
                _Material.Save(_Material.Type);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }
    }
}
