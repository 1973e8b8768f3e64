using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// A small status window shown while a task runs (use it in a using block): a main status with its
    /// progress and a sub status with its own. It may be updated from any thread.
    /// </summary>
    public class ProgressHelper : IDisposable
    {
        /// <summary>
        /// The window and its controls are created on the thread that runs the constructor, so they
        /// may only be touched on that thread. OnUI and Dispose send other threads' calls there.
        /// </summary>
        private readonly Form _Form;
        private readonly Label _MainLabel;
        private readonly Label _SubLabel;
        private readonly ProgressBar _MainProgress;
        private readonly ProgressBar _SubProgress;

        /// <summary>A percentage for work whose progress can't be measured: the bar runs as a marquee.</summary>
        public const int NO_PROGRESS = -1;

        /// <summary>
        /// The number of progress windows now open in the process. It goes up when a window is
        /// shown and down when its form is disposed, and it is read with Volatile.
        /// </summary>
        private static int _OpenWindows;

        /// <summary>Whether a progress window is open.</summary>
        public static bool IsProgressHelperDefined => System.Threading.Volatile.Read(ref _OpenWindows) > 0;

        public ProgressHelper() : this(string.Empty) { }

        public ProgressHelper(string mainStatus) : this(mainStatus, null) { }

        public ProgressHelper(string mainStatus, Control owner) : this(mainStatus, -1, owner) { }

        public ProgressHelper(string mainStatus, int top) : this(mainStatus, top, null) { }

        /// <summary>Shows the window; a top of 0 or more places it at that height on the owner's screen.</summary>
        public ProgressHelper(string mainStatus, int top, Control owner)
        {
            // With an owner the window is shown owned and stays above that owner. Only a window
            // without an owner is made topmost over every window.
            _Form = new Form
            {
                FormBorderStyle = FormBorderStyle.FixedToolWindow,
                ControlBox = false,
                ShowInTaskbar = false,
                TopMost = owner == null,
                ClientSize = new Size(360, 90),
                StartPosition = FormStartPosition.CenterScreen,
                Text = mainStatus
            };
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 4, Padding = new Padding(6) };
            _MainLabel = new Label { Text = mainStatus, AutoSize = true };
            _MainProgress = new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee, Height = 14 };
            _SubLabel = new Label { AutoSize = true };
            _SubProgress = new ProgressBar { Dock = DockStyle.Fill, Visible = false, Height = 14 };
            layout.Controls.Add(_MainLabel, 0, 0);
            layout.Controls.Add(_MainProgress, 0, 1);
            layout.Controls.Add(_SubLabel, 0, 2);
            layout.Controls.Add(_SubProgress, 0, 3);
            _Form.Controls.Add(layout);

            // The form that holds the owner control, or the owner itself when it is a form. It is
            // null when there is no owner or the owner is on no form yet.
            var ownerForm = owner?.FindForm() ?? owner as Form;
            if (ownerForm != null && top >= 0)
            {
                _Form.StartPosition = FormStartPosition.Manual;
                // Centred across the owner. For example, an owner at Left 100 and Width 800 and a
                // window 370 wide give x = 100 + (800 - 370) / 2 = 315.
                _Form.Location = new Point(ownerForm.Left + (ownerForm.Width - _Form.Width) / 2, top);
            }
            else if (top >= 0)
            {
                var screen = Screen.PrimaryScreen.WorkingArea;
                _Form.StartPosition = FormStartPosition.Manual;
                _Form.Location = new Point(screen.Left + (screen.Width - _Form.Width) / 2, top);
            }
            else if (ownerForm != null)
            {
                _Form.StartPosition = FormStartPosition.Manual;
                _Form.Location = new Point(ownerForm.Left + (ownerForm.Width - _Form.Width) / 2, ownerForm.Top + (ownerForm.Height - _Form.Height) / 2);
            }

            // With a null owner this shows an ownerless window.
            _Form.Show(ownerForm);
            System.Threading.Interlocked.Increment(ref _OpenWindows);
            // The count falls when the form is disposed, so it drops however the window goes away.
            _Form.Disposed += (sender, e) => System.Threading.Interlocked.Decrement(ref _OpenWindows);
            // Lets the new window paint before the caller goes on with work that may block this
            // thread.
            Application.DoEvents();
        }

        public void SetMainStatus(string status) => OnUI(() => _MainLabel.Text = status);

        public void SetMainStatus(int percent) => OnUI(() => SetBar(_MainProgress, percent));

        public void SetMainStatus(string status, int percent) => OnUI(() =>
        {
            _MainLabel.Text = status;
            SetBar(_MainProgress, percent);
        });

        public void SetSubStatus(string status) => OnUI(() => _SubLabel.Text = status);

        public void SetSubStatus(int percent) => OnUI(() => SetBar(_SubProgress, percent));

        public void SetSubStatus(string status, int percent) => OnUI(() =>
        {
            _SubLabel.Text = status;
            SetBar(_SubProgress, percent);
        });

        public void HideMainProgress() => OnUI(() => _MainProgress.Visible = false);

        public void HideSubProgress() => OnUI(() => _SubProgress.Visible = false);

        public void Hide() => OnUI(() => _Form.Hide());

        private static void SetBar(ProgressBar bar, int percent)
        {
            bar.Visible = true;
            // Any negative percent, not only NO_PROGRESS, makes the bar a marquee. A percent over
            // 100 is shown as 100.
            if (percent < 0)
            {
                bar.Style = ProgressBarStyle.Marquee;
            }
            else
            {
                bar.Style = ProgressBarStyle.Continuous;
                bar.Value = Math.Min(100, percent);
            }
        }

        private void OnUI(Action action)
        {
            // Once the form is disposed, updates are dropped without an error.
            if (_Form.IsDisposed)
            {
                return;
            }

            if (_Form.InvokeRequired)
            {
                // This queues the update and does not wait for it. Updates from one thread reach
                // the window in the order they were made.
                _Form.BeginInvoke(action);
            }
            else
            {
                action();
                // Repaints at once, because the caller is holding the UI thread.
                Application.DoEvents();
            }
        }

        public void Dispose()
        {
            if (!_Form.IsDisposed)
            {
                // From another thread the disposal is only queued, so the window and the count can
                // outlast this call for a moment.
                if (_Form.InvokeRequired) _Form.BeginInvoke((Action)_Form.Dispose);
                else _Form.Dispose();
            }
        }
    }
}
