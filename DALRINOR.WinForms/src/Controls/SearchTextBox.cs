using System;
using System.Drawing;
using System.Windows.Forms;

namespace DALRINOR.WinForms.Controls
{
    /// <summary>
    /// A text box for search terms: it shows SearchPrompt while empty, and raises Search when the user stops
    /// typing for SearchDelay milliseconds or presses Enter.
    /// </summary>
    public class SearchTextBox : TextBox
    {
        private readonly Timer _Timer = new Timer();
        private string _SearchPrompt = string.Empty;

        public SearchTextBox()
        {
            _Timer.Interval = 500;
            _Timer.Tick += (s, e) =>
            {
                _Timer.Stop();
                OnSearch(EventArgs.Empty);
            };
        }

        public event EventHandler Search;

        /// <summary>How the box sizes itself while AutoSize is on.</summary>
        public AutoSizeMode AutoSizeMode
        {
            get { return GetAutoSizeMode(); }
            set { SetAutoSizeMode(value); }
        }

        /// <summary>The grey hint shown while the box is empty.</summary>
        public string SearchPrompt
        {
            get { return _SearchPrompt; }
            set
            {
                _SearchPrompt = value ?? string.Empty;
                Invalidate();
            }
        }

        /// <summary>Milliseconds of quiet after typing before Search is raised.</summary>
        public int SearchDelay
        {
            get { return _Timer.Interval; }
            set { _Timer.Interval = Math.Max(1, value); }
        }

        protected virtual void OnSearch(EventArgs e) => Search?.Invoke(this, e);

        protected override void OnTextChanged(EventArgs e)
        {
            base.OnTextChanged(e);
            _Timer.Stop();
            _Timer.Start();
            Invalidate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode == Keys.Enter && !e.Handled)
            {
                _Timer.Stop();
                OnSearch(EventArgs.Empty);
                e.SuppressKeyPress = true;
            }
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_PAINT = 0x000F;
            if (m.Msg == WM_PAINT && TextLength == 0 && !Focused && _SearchPrompt.Length > 0)
            {
                using (var g = CreateGraphics())
                {
                    TextRenderer.DrawText(g, _SearchPrompt, Font, ClientRectangle, SystemColors.GrayText, BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _Timer.Dispose();
            base.Dispose(disposing);
        }
    }
}
