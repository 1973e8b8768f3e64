using System;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls.GridView
{
    /// <summary>A DataGridView cell holding a date (short date format), edited with a DataGridCalendarEditingControl.</summary>
    public class DataGridCalendarCell : DataGridViewTextBoxCell
    {
        public DataGridCalendarCell()
        {
            Style.Format = "d";
        }

        public override Type EditType => typeof(DataGridCalendarEditingControl);

        public override Type ValueType => typeof(DateTime);

        public override object DefaultNewRowValue => DateTime.Now;

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            var control = (DataGridCalendarEditingControl)DataGridView.EditingControl;
            var value = rowIndex >= 0 ? GetValue(rowIndex) : null;
            control.Value = value is DateTime date ? date : DateTime.Now;
        }
    }

    /// <summary>The DateTimePicker that edits a DataGridCalendarCell.</summary>
    public class DataGridCalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private bool _ValueChanged;

        public DataGridCalendarEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Value.ToShortDateString(); }
            set
            {
                if (value is string text && DateTime.TryParse(text, out var date))
                {
                    Value = date;
                }
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return _ValueChanged; }
            set { _ValueChanged = value; }
        }

        public Cursor EditingPanelCursor => Cursor;

        public bool RepositionEditingControlOnValueChange => false;

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context) => EditingControlFormattedValue;

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            _ValueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }
}
