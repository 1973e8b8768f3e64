using System;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// A modal window that runs a piece of work on a background thread as it is shown and closes when the
    /// work returns. The work reports through SetStatus, SetSubStatus, SetStatusComplete and UpdateProgress,
    /// which may be called from the worker thread.
    /// </summary>
    public partial class LongProcessStatusForm : Form
    {
        private readonly ThreadStart _Work;
        private readonly Label _StatusLabel;
        private readonly Label _SubStatusLabel;
        private readonly ListBox _CompletedList;
        private readonly ProgressBar _ProgressBar;

        public LongProcessStatusForm(ThreadStart work, string status)
        {
            _Work = work;
            Text = status;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(420, 200);

            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(8) };
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            layout.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            layout.RowStyles.Add(new RowStyle(SizeType.AutoSize));
            // The bold font is derived from the form's own font.
            _StatusLabel = new Label { Text = status, AutoSize = true, Font = new Font(Font, FontStyle.Bold) };
            _SubStatusLabel = new Label { AutoSize = true };
            // IntegralHeight off lets the list fill its row exactly instead of snapping to whole
            // items.
            _CompletedList = new ListBox { Dock = DockStyle.Fill, IntegralHeight = false };
            _ProgressBar = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee };
            layout.Controls.Add(_StatusLabel, 0, 0);
            layout.Controls.Add(_SubStatusLabel, 0, 1);
            layout.Controls.Add(_CompletedList, 0, 2);
            layout.Controls.Add(_ProgressBar, 0, 3);
            Controls.Add(layout);
        }

        protected override void OnShown(EventArgs e)
        {
            // The window must be shown before the worker starts, so the window exists for
            // BeginInvoke when the work begins reporting.
            base.OnShown(e);
            var thread = new Thread(() =>
            {
                try
                {
                    _Work?.Invoke();
                }
                finally
                {
                    OnUI(() =>
                    {
                        DialogResult = DialogResult.OK;
                        Close();
                    });
                }
            })
            { IsBackground = true, Name = Text };
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>The step now running.</summary>
        public void SetStatus(string status) => OnUI(() => _StatusLabel.Text = status);

        public void SetSubStatus(string status) => OnUI(() => _SubStatusLabel.Text = status);

        /// <summary>Lists a step as done.</summary>
        public void SetStatusComplete(string status) => OnUI(() =>
        {
            // The text gets " Done" appended; "Load" is listed as "Load Done".
            _CompletedList.Items.Add(status + " Done");
            // This scrolls so the newest entry is visible.
            _CompletedList.TopIndex = _CompletedList.Items.Count - 1;
        });

        /// <summary>Percent done (0-100); a negative value shows an endless bar.</summary>
        public void UpdateProgress(int percent) => OnUI(() =>
        {
            // A negative value switches the bar back to an endless marquee.
            if (percent < 0)
            {
                _ProgressBar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                _ProgressBar.Style = ProgressBarStyle.Continuous;
                // Values above 100 show as 100, matching the bar's default range of 0 to 100.
                _ProgressBar.Value = Math.Min(100, percent);
            }
        });

        /// <summary>
        /// Calls arriving after the window is disposed are dropped.
        /// </summary>
        private void OnUI(Action action)
        {
            if (IsDisposed)
            {
                return;
            }

            if (InvokeRequired)
            {
                // BeginInvoke does not block the worker. Posted updates run in order on the UI
                // thread, and the final close runs after them.
                BeginInvoke(action);
            }
            else
            {
                action();
            }
        }
    }
}
