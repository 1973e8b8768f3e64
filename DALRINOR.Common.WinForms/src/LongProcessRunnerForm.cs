using System;
using System.Drawing;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// A small modal "please wait" window: ShowDialog runs the work on a background thread and returns when
    /// it is done. An exception of the work is thrown again from ShowDialog, on the caller's thread.
    /// </summary>
    public class LongProcessRunnerForm : Form
    {
        private readonly ThreadStart _Work;
        private ExceptionDispatchInfo _Failure;

        public LongProcessRunnerForm(ThreadStart work) : this(work, "Please wait...") { }

        public LongProcessRunnerForm(ThreadStart work, string message)
        {
            _Work = work;
            Text = message;
            FormBorderStyle = FormBorderStyle.FixedDialog;
            StartPosition = FormStartPosition.CenterParent;
            ControlBox = false;
            ShowInTaskbar = false;
            ClientSize = new Size(320, 70);
            var layout = new TableLayoutPanel { Dock = DockStyle.Fill, ColumnCount = 1, RowCount = 2, Padding = new Padding(8) };
            layout.Controls.Add(new Label { Text = message, AutoSize = true }, 0, 0);
            layout.Controls.Add(new ProgressBar { Dock = DockStyle.Fill, Style = ProgressBarStyle.Marquee }, 0, 1);
            Controls.Add(layout);
        }

        protected override void OnShown(EventArgs e)
        {
            // The work starts only after the window is shown. By then the modal loop is running
            // and the handle exists for the closing BeginInvoke.
            base.OnShown(e);
            var thread = new Thread(() =>
            {
                try
                {
                    _Work?.Invoke();
                }
                catch (Exception ex)
                {
                    // Capturing keeps the original stack trace for when the exception is thrown
                    // again on the caller's thread.
                    _Failure = ExceptionDispatchInfo.Capture(ex);
                }
                finally
                {
                    // If the form is already disposed, no close is posted.
                    if (!IsDisposed)
                    {
                        BeginInvoke((Action)(() =>
                        {
                            // Abort marks a failure. Rethrow throws before that result is
                            // returned, so callers only ever receive OK.
                            DialogResult = _Failure == null ? DialogResult.OK : DialogResult.Abort;
                            Close();
                        }));
                    }
                }
            })
            { IsBackground = true, Name = Text };
            // STA lets the work use apartment-threaded COM objects. As a background thread it does
            // not keep the process alive.
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
        }

        /// <summary>
        /// These hide Form.ShowDialog. A call made through a Form reference skips the rethrow.
        /// </summary>
        public new DialogResult ShowDialog() => Rethrow(base.ShowDialog());

        public new DialogResult ShowDialog(IWin32Window owner) => Rethrow(base.ShowDialog(owner));

        private DialogResult Rethrow(DialogResult result)
        {
            _Failure?.Throw();
            return result;
        }
    }
}
