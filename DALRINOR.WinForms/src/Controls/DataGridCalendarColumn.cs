using System;
using System.Windows.Forms;
using DALRINOR.WinForms.Controls.GridView;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>A DataGridView column of dates, edited with a drop-down calendar (DateTimePicker).</summary>
    public class DataGridCalendarColumn : DataGridViewColumn
    {
        public DataGridCalendarColumn()
            : base(new DataGridCalendarCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !(value is DataGridCalendarCell))
                {
                    throw new InvalidCastException("The cell template of a DataGridCalendarColumn must be a DataGridCalendarCell.");
                }
                base.CellTemplate = value;
            }
        }
    }
}
