using System;
using System.Linq;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Bridge.OM;

namespace VELVATEC.Roadsoft.Bridge
{
    /// <summary>
    /// Picks the RALLANEX project class of a bridge maintenance record and then one of the treatment types of that
    /// class (the treatments are limited to the chosen class).
    /// </summary>
    public class SelectBridgeRALLANEXClassTreatmentForm : Form
    {
        private readonly ListBox _ClassListBox = new ListBox();
        private readonly ListBox _TreatmentListBox = new ListBox();
        private readonly Button _OKButton = new Button();
        private readonly Button _CancelButton = new Button();
        private readonly RALLANEXTreatTypeLookupValue _InitialTreatment;

        /// <summary>
        /// Either argument may be null. treatType is kept and matched again each time a class is
        /// chosen.
        /// </summary>
        public SelectBridgeRALLANEXClassTreatmentForm(RALLANEXProjClassLookupValue projClass, RALLANEXTreatTypeLookupValue treatType)
        {
            _InitialTreatment = treatType;
            InitializeComponent();

            _ClassListBox.Items.AddRange(Lookups.RALLANEXProjClassLookup.ToArray());
            if (projClass != null)
            {
                // Matched by ID, as the argument need not be the lookup's own instance. No match
                // leaves nothing selected.
                _ClassListBox.SelectedItem = Lookups.RALLANEXProjClassLookup.FirstOrDefault(c => c.ID == projClass.ID);
            }
            // Also needed when no class was selected, since no SelectedIndexChanged then runs to
            // disable OK.
            UpdateOKButton();
        }

        /// <summary>The project class chosen.</summary>
        public RALLANEXProjClassLookupValue SelectedClassValue => _ClassListBox.SelectedItem as RALLANEXProjClassLookupValue;

        /// <summary>The treatment type chosen (one of the chosen class).</summary>
        public RALLANEXTreatTypeLookupValue SelectedTreatmentValue => _TreatmentListBox.SelectedItem as RALLANEXTreatTypeLookupValue;

        private void InitializeComponent()
        {
            Text = "Select RALLANEX Class and Treatment";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            MinimizeBox = false;
            MaximizeBox = false;
            ShowInTaskbar = false;
            ClientSize = new System.Drawing.Size(520, 330);

            var classLabel = new Label { Text = "Project Class:", Left = 10, Top = 10, Width = 245 };
            var treatmentLabel = new Label { Text = "Treatment Type:", Left = 265, Top = 10, Width = 245 };
            _ClassListBox.SetBounds(10, 30, 245, 250);
            _TreatmentListBox.SetBounds(265, 30, 245, 250);
            _ClassListBox.SelectedIndexChanged += ClassListBox_SelectedIndexChanged;
            _TreatmentListBox.SelectedIndexChanged += (s, e) => UpdateOKButton();
            _TreatmentListBox.DoubleClick += (s, e) => { if (_OKButton.Enabled) _OKButton.PerformClick(); };

            _OKButton.Text = "OK";
            _OKButton.DialogResult = DialogResult.OK;
            _OKButton.SetBounds(354, 292, 75, 25);
            _CancelButton.Text = "Cancel";
            _CancelButton.DialogResult = DialogResult.Cancel;
            _CancelButton.SetBounds(435, 292, 75, 25);
            AcceptButton = _OKButton;
            CancelButton = _CancelButton;

            Controls.AddRange(new Control[] { classLabel, treatmentLabel, _ClassListBox, _TreatmentListBox, _OKButton, _CancelButton });
        }

        private void ClassListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            _TreatmentListBox.Items.Clear();
            var projClass = SelectedClassValue;
            if (projClass != null)
            {
                var treatments = new RALLANEXTreatTypeLookup(projClass.ID);
                _TreatmentListBox.Items.AddRange(treatments.ToArray());
                // The initial treatment is restored whenever the newly chosen class holds its ID,
                // not only on the first selection.
                if (_InitialTreatment != null)
                {
                    _TreatmentListBox.SelectedItem = treatments.FirstOrDefault(t => t.ID == _InitialTreatment.ID);
                }
            }
            UpdateOKButton();
        }

        private void UpdateOKButton()
        {
            _OKButton.Enabled = SelectedClassValue != null && SelectedTreatmentValue != null;
        }
    }
}
