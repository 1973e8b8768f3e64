/*
 * Loads the day and month variation factor rows from two database tables into two grids when the
 * form is shown, lets the user edit only the factor column, and writes the changed rows back on
 * save. Form_Shown fills the two private DataTables that the grids bind to, and _SaveButton_Click
 * later reads pending changes from those same tables, so saving depends on the load having
 * succeeded. Both grids share one set of handlers that move the caret off the label column, start
 * editing on the factor column and filter keystrokes.
 */
using System;
using System.Windows.Forms;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Road.Properties;
using VELVATEC.Roadsoft.Shared;

using DALRINOR.Common.Utils;
using DALRINOR.Common.Extensions.PCL;

using DALRINOR.WinForms.Controls;

using DALRINOR.Entity.Storage.TSQL;

using System.Data;
using DT = System.Data;
using System.Data.SqlClient;

namespace VELVATEC.Roadsoft.Road
{
    public partial class AADTVariationFactorsForm : RSLDCBaseForm
    {
        // +++++++++++++++++++++++++++++++++++++++++++++++
        // Constructor(s)
        public AADTVariationFactorsForm()
            : base()
        {
            // Controls are created here, so the button images and grid settings below must come
            // after this call.
            InitializeComponent();

            // Set common form button icons
             _SaveButton.Image = Resources.apply;
             _CancelButton.Image = Shared.Properties.Resources.cancel;

            // With auto-generation off, only the designer columns appear, each bound through its
            // DataPropertyName to a column of the selected tables.
            _DayGrid.AutoGenerateColumns = false;
            _DayGrid.SetDataGridViewDefaults();

            _MonthGrid.AutoGenerateColumns = false;
            _MonthGrid.SetDataGridViewDefaults();
        }

        // +++++++++++++++++++++++++++++++++++++++++++++++
        // Private Variables
        private DataTable _DailyFactorTable;
        private DataTable _MonthlyFactorTable;
        // +++++++++++++++++++++++++++++++++++++++++++++++
        // Event Handlers

        private void Form_Shown(Object sender, EventArgs e)
        {
            try
            {
                // Get the daily factor data table
                _DailyFactorTable = 
                    DALUtils.Inline.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo,
                                    @"SELECT ADT_Day
                                           , SUBSTRING(ADT_Description, 1, 3) AS [Day]
                                           , ADT_Factor
                                        FROM dbo.ADT_Factor_Day
                                       ORDER BY ADT_Day" );

                // The grid edits the DataTable rows directly, which is what lets GetChanges in the
                // save handler find the edited factors.
                _DayGrid.DataSource = _DailyFactorTable;

                // Get the monthly factor data table
                _MonthlyFactorTable = 
                    DALUtils.Inline.GetDataTable( CoreUtils.GlobalUserInfo.ConnectionInfo,
                                    @"SELECT ADT_Month
                                           , SUBSTRING(ADT_Description, 1, 3) AS [Month]
                                           , ADT_Factor
                                        FROM dbo.ADT_Factor_Month
                                       ORDER BY ADT_Month" );
                _MonthGrid.DataSource = _MonthlyFactorTable;

                // Binding puts the current cell on the label column, and moving one column right
                // lands on the factor column, where _Grid_CellEnter starts editing. If a table has
                // no rows, CurrentCell is null and the resulting exception reaches the catch
                // below.
                _DayGrid.CurrentCell   = _DayGrid[_DayGrid.CurrentCell.ColumnIndex   + 1, _DayGrid.CurrentCell.RowIndex];
                _MonthGrid.CurrentCell = _MonthGrid[_MonthGrid.CurrentCell.ColumnIndex + 1, _MonthGrid.CurrentCell.RowIndex];
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        /// <summary>
        /// Column 0 holds the three-letter label, so any edit there is cancelled and the caret
        /// moves to the factor cell in the same row.
        /// </summary>
        private void _Grid_CellBeginEdit(Object sender, DataGridViewCellCancelEventArgs e)
        {
            if (e.ColumnIndex == 0)
            {
                e.Cancel = true;
                var grid = sender as DataGridView;
                grid.CurrentCell = grid[e.ColumnIndex + 1, e.RowIndex];
            }
        }

        /// <summary>
        /// BeginEdit(true) selects the existing text so typing replaces it. The month grid's
        /// EditMode is EditProgrammatically, so this call is how its cells enter edit mode.
        /// </summary>
        private void _Grid_CellEnter(Object sender, DataGridViewCellEventArgs e)
        {
            var grid = (DataGridView)sender;

            if (e.ColumnIndex == 1)
                grid.BeginEdit(true);
        }

        /// <summary>
        /// Handling this event stops the grid's default error dialog, and Cancel cancels the failed
        /// operation, such as committing text that does not parse as the column's type.
        /// </summary>
        private void _Grid_DataError(Object sender, DataGridViewDataErrorEventArgs e)
        {
            e.Cancel = true;

            var grid = (DataGridView)sender;
        }

        private void _Grid_EditingControlShowing(Object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            var tb = e.Control as TextBox;

            // The grid reuses its editing TextBox, so the handler is removed before it is added to
            // keep it from being attached more than once.
            tb.KeyPress -= _GridTextBox_KeyPress;
            tb.KeyPress += _GridTextBox_KeyPress;
        }

        private void _GridTextBox_KeyPress(Object sender, KeyPressEventArgs e)
        {
            // A second decimal point is refused: with "1.2" in the box, '.' is rejected while '5'
            // and backspace (0x08) are accepted.
            var txt = (TextBox)sender;

            // Only accept digits, decimal point and backspace
            e.Handled = (!Char.IsDigit(e.KeyChar) && e.KeyChar != 0x08 && e.KeyChar != '.') || (txt.Text.ToSafeString().Contains(".") && e.KeyChar == '.');
        }

        private void _SaveButton_Click(Object sender, EventArgs e)
        {
            // EndEdit commits the editor text to the cell and EndCurrentEdit pushes it into the
            // DataRow, so the value still being edited is counted by GetChanges.
            _MonthGrid.EndEdit();
            _MonthGrid.BindingContext[_MonthlyFactorTable].EndCurrentEdit();
            _DayGrid.EndEdit();
            _DayGrid.BindingContext[_DailyFactorTable].EndCurrentEdit();
            var changedMonthTable = _MonthlyFactorTable.GetChanges();
            var changedDayTable = _DailyFactorTable.GetChanges();
            // With nothing changed, the form closes as cancelled and the database is not touched.
            if (changedMonthTable == null && changedDayTable == null)
            {
                DialogResult = DialogResult.Cancel;
                Close();
                return;
            }

            try
            {
                // Monthly saves before daily; if the daily save then fails, the monthly rows are
                // already written and the form stays open showing the error.
                if (changedMonthTable != null)
                    SaveChanges_Monthly();

                if (changedDayTable != null)
                    SaveChanges_Daily();

                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                CommonUtils.DisplayException(ex, this);
            }
        }

        private void SaveChanges_Daily()
        {
            try
            {
                // A new connection is opened for each save; the connection info is cast to its SQL
                // Server type to get the ADO.NET connection string.
                using ( SqlConnection dbConnection = new SqlConnection( ( (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo ).ADONETConnectionString ) )
                {
                    using ( SqlDataAdapter adapter = new SqlDataAdapter() )
                    {
                        adapter.UpdateCommand = dbConnection.CreateCommand();
                        adapter.UpdateCommand.CommandType = CommandType.Text;

                        adapter.UpdateCommand.CommandText = @"UPDATE dbo.ADT_Factor_Day
                                                           SET ADT_Factor=@ADT_Factor
                                                         WHERE ADT_Day=@ADT_Day";

                        var paramADT_Factor = adapter.UpdateCommand.Parameters.Add("@ADT_Factor", SqlDbType.Decimal);
                        paramADT_Factor.SourceColumn = "ADT_Factor";

                        // SourceColumn makes the adapter take each modified row's key and factor
                        // values. Only an UpdateCommand is set, which fits the grids' disabled row
                        // adding and deleting.
                        var paramADT_Day = adapter.UpdateCommand.Parameters.Add("@ADT_Day", DbType.Byte);
                        paramADT_Day.SourceColumn = "ADT_Day";

                        // The update returns nothing to copy back into the row.
                        adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;

                        // A batch size of 0 lets the adapter send the updates in the largest
                        // batches the server accepts.
                        adapter.UpdateBatchSize = 0;
                        adapter.Update( _DailyFactorTable );
                    }
                }
            }
            catch (Exception ex)
            {
                // The wrapped exception is caught and shown by _SaveButton_Click.
                throw new RoadModuleException("Exception saving Daily Factors", ex);
            }
        }

        /// <summary>
        /// Writes modified month rows back by ADT_Month key, following the same steps as
        /// SaveChanges_Daily.
        /// </summary>
        private void SaveChanges_Monthly()
        {
            try
            {
                using ( SqlConnection dbConnection = new SqlConnection( ( (SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo ).ADONETConnectionString ) )
                {
                    using ( SqlDataAdapter adapter = new SqlDataAdapter() )
                    {
                        adapter.UpdateCommand = dbConnection.CreateCommand();
                        adapter.UpdateCommand.CommandType = CommandType.Text;

                        adapter.UpdateCommand.CommandText = @"UPDATE dbo.ADT_Factor_Month
                                                           SET ADT_Factor=@ADT_Factor
                                                         WHERE ADT_Month=@ADT_Month";

                        var paramADT_Factor = adapter.UpdateCommand.Parameters.Add("@ADT_Factor", SqlDbType.Decimal);
                        paramADT_Factor.SourceColumn = "ADT_Factor";

                        var paramADT_Month = adapter.UpdateCommand.Parameters.Add("@ADT_Month", DbType.Byte);
                        paramADT_Month.SourceColumn = "ADT_Month";

                        adapter.UpdateCommand.UpdatedRowSource = UpdateRowSource.None;

                        adapter.UpdateBatchSize = 0;
                        adapter.Update( _MonthlyFactorTable );
                    }
                }
            }
            catch (Exception ex)
            {
                throw new RoadModuleException("Exception saving Monthly Factors", ex);
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base form releases its own
        /// resources.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing && ( components != null ) )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
