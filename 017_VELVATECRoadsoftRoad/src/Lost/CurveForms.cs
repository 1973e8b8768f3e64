using System;
using System.Drawing;
using System.Windows.Forms;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Road.Curve
{
    /// <summary>
    /// The curve display window (lost). Only its resources are read by the curve charts (the chart's saved
    /// appearance "DetCurveChart1.PropBag"), and those resources are lost with it.
    /// </summary>
    public class CurveDisplayForm2 : RSLDCBaseForm
    {
    }

    /// <summary>Asks for the month and day a fiscal year ends (lost dialog, written from the curve settings form).</summary>
    public class FiscalYearEndDateForm : RSLDCBaseForm
    {
        private readonly DateTimePicker _DatePicker;

        public FiscalYearEndDateForm(DateTime fiscalEndDate)
        {
            Text = "Fiscal Year End Date";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(260, 80);

            _DatePicker = new DateTimePicker
            {
                Format = DateTimePickerFormat.Custom,
                CustomFormat = "MM/dd",
                Location = new Point(12, 12),
                Width = 236
            };
            if (fiscalEndDate > _DatePicker.MinDate && fiscalEndDate < _DatePicker.MaxDate)
                _DatePicker.Value = fiscalEndDate;

            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(92, 45) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(173, 45) };
            Controls.AddRange(new Control[] { _DatePicker, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>The chosen end of the fiscal year (its month and day).</summary>
        public DateTime FiscalEndDate
        {
            get { return _DatePicker.Value.Date; }
        }
    }
}

namespace VELVATEC.Roadsoft.Road.Curve.Forms
{
    /// <summary>
    /// Asks whether BRATETOR is rebuilt for the whole road network or for the segments of a saved filter
    /// (lost dialog, written from the curve engine).
    /// </summary>
    public class RebuildBRATETORForm : RSLDCBaseForm
    {
        private readonly RadioButton _NetworkRadioButton;
        private readonly RadioButton _FilterRadioButton;

        private RebuildBRATETORForm()
        {
            Text = "Rebuild BRATETOR";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MinimizeBox = false;
            MaximizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(280, 110);

            _NetworkRadioButton = new RadioButton { Text = "Whole network", Checked = true, Location = new Point(12, 12), AutoSize = true };
            _FilterRadioButton = new RadioButton { Text = "Segments of a saved filter", Location = new Point(12, 38), AutoSize = true };
            var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Location = new Point(112, 75) };
            var cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(193, 75) };
            Controls.AddRange(new Control[] { _NetworkRadioButton, _FilterRadioButton, ok, cancel });
            AcceptButton = ok;
            CancelButton = cancel;
        }

        /// <summary>
        /// -1 for the whole network, the ID of the chosen saved filter, or 0 when cancelled (the curve
        /// engine's RebuildBRATETOR_ChooseNetwork reads it so).
        /// </summary>
        public static short ChooseNetwork(FilterBuilder filterBuilder, IWin32Window parentForm)
        {
            using (var form = new RebuildBRATETORForm())
            {
                if (form.ShowDialog(parentForm) != DialogResult.OK)
                    return 0;
                if (form._NetworkRadioButton.Checked)
                    return -1;
            }
            return FilterListForm.GetFilterID(filterBuilder, parentForm);
        }
    }
}
