// Stand-in for the vendor's C1.Win.C1SuperTooltip assembly: a tooltip component that shows a plain text
// (the vendor's HTML-formatted tooltips are shown as their text) in a small borderless window.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace C1.Win
{
    /// <summary>Background fill of a tooltip window (the controls' tooltip settings and the tooltip component share it).</summary>
    public enum ToolTipGradient
    {
        None = 0,
        Automatic = 1,
        Silver = 2,
        Blue = 3,
        Gold = 4,
        Olive = 5,
        Vista = 6,
    }
}

namespace C1.Win.C1SuperTooltip
{
    /// <summary>The background fills under the tooltip component's own name.</summary>
    public static class BackgroundGradient
    {
        public const ToolTipGradient None = ToolTipGradient.None;
        public const ToolTipGradient Automatic = ToolTipGradient.Automatic;
        public const ToolTipGradient Silver = ToolTipGradient.Silver;
        public const ToolTipGradient Blue = ToolTipGradient.Blue;
        public const ToolTipGradient Gold = ToolTipGradient.Gold;
        public const ToolTipGradient Olive = ToolTipGradient.Olive;
        public const ToolTipGradient Vista = ToolTipGradient.Vista;
    }

    /// <summary>Event data of a click on a hyperlink in a tooltip.</summary>
    public class C1SuperLabelLinkClickedEventArgs : EventArgs
    {
        public C1SuperLabelLinkClickedEventArgs(string hRef) { HRef = hRef; }
        public C1SuperLabelLinkClickedEventArgs(MouseButtons button, string hRef, string target) { Button = button; HRef = hRef; Target = target; }
        public string HRef { get; }
        /// <summary>The mouse button that clicked the link.</summary>
        public MouseButtons Button { get; }
        /// <summary>The target frame the link names, if any.</summary>
        public string Target { get; }
    }

    public delegate void C1SuperLabelLinkClickedEventHandler(object sender, C1SuperLabelLinkClickedEventArgs e);

    /// <summary>An image a tooltip text names by its key.</summary>
    public class ImageEntry
    {
        public string Key { get; set; } = string.Empty;
        public Image Image { get; set; }

        /// <summary>Asks the user for an image file; the entry's key is the file name (null when cancelled).</summary>
        public static ImageEntry NewEntry()
        {
            using (OpenFileDialog dlg = new OpenFileDialog { Filter = "Images|*.png;*.bmp;*.gif;*.jpg;*.jpeg;*.ico" })
            {
                if (dlg.ShowDialog() != DialogResult.OK) return null;
                using (Image img = Image.FromFile(dlg.FileName))
                    return new ImageEntry { Key = System.IO.Path.GetFileName(dlg.FileName), Image = new Bitmap(img) };
            }
        }
    }

    /// <summary>The images a tooltip may name, found by key.</summary>
    public class ImageCollection : System.Collections.ObjectModel.Collection<ImageEntry>
    {
        public int IndexOf(string key)
        {
            for (int i = 0; i < Count; i++)
                if (string.Equals(this[i].Key, key, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }

        public ImageEntry this[string key] { get { int i = IndexOf(key); return i < 0 ? null : this[i]; } }
    }

    /// <summary>A tooltip component: texts per control, shown on hover or by Show.</summary>
    public class C1SuperTooltipBase : Component
    {
        private readonly Dictionary<Control, string> _texts = new Dictionary<Control, string>();
        private readonly ToolTip _tip = new ToolTip();
        private Control _shownOn;

        public C1SuperTooltipBase() { }
        public C1SuperTooltipBase(IContainer container) { container?.Add(this); }

        public event C1SuperLabelLinkClickedEventHandler LinkClicked;

        public bool Active { get => _tip.Active; set => _tip.Active = value; }
        public bool ShowAlways { get => _tip.ShowAlways; set => _tip.ShowAlways = value; }
        public bool IsBalloon { get => _tip.IsBalloon; set => _tip.IsBalloon = value; }
        public bool UseFading { get => _tip.UseFading; set => _tip.UseFading = value; }
        public bool StripAmpersands { get => _tip.StripAmpersands; set => _tip.StripAmpersands = value; }
        public int AutomaticDelay { get => _tip.AutomaticDelay; set => _tip.AutomaticDelay = value; }
        public int AutoPopDelay { get => _tip.AutoPopDelay; set => _tip.AutoPopDelay = value; }
        public int InitialDelay { get => _tip.InitialDelay; set => _tip.InitialDelay = value; }
        public int ReshowDelay { get => _tip.ReshowDelay; set => _tip.ReshowDelay = value; }
        public Color BackColor { get => _tip.BackColor; set => _tip.BackColor = value; }
        public Color ForeColor { get => _tip.ForeColor; set => _tip.ForeColor = value; }
        public Font Font { get; set; } = SystemFonts.StatusFont;
        public ToolTipGradient BackgroundGradient { get; set; }
        public Image BackgroundImage { get; set; }
        public ImageLayout BackgroundImageLayout { get; set; }
        public bool Border { get; set; } = true;
        public Color BorderColor { get; set; } = SystemColors.WindowFrame;
        public bool RoundedCorners { get; set; }
        public bool Shadow { get; set; } = true;
        public double Opacity { get; set; } = 1.0;
        public int MaximumWidth { get; set; } = 500;
        public bool HitTestVisible { get; set; }
        public RightToLeft RightToLeft { get; set; } = RightToLeft.Inherit;
        public bool TrackingMode { get; set; }
        public ImageCollection Images { get; } = new ImageCollection();

        public string GetToolTip(Control control)
        {
            string s;
            return control != null && _texts.TryGetValue(control, out s) ? s : string.Empty;
        }

        public void SetToolTip(Control control, string text)
        {
            if (control == null) return;
            if (string.IsNullOrEmpty(text)) _texts.Remove(control); else _texts[control] = text;
            _tip.SetToolTip(control, text);
        }

        /// <summary>A tool strip item shows its tooltip itself: the text becomes the item's ToolTipText.</summary>
        public void SetToolTip(ToolStripItem item, string text)
        {
            if (item == null) return;
            item.ToolTipText = text;
        }

        /// <summary>Shows a text at a point in the control's client coordinates; a duration below 1 keeps it shown.</summary>
        public void Show(string text, IWin32Window window, Point location, int duration)
        {
            Control c = window as Control;
            _shownOn = c;
            if (c == null) return;
            if (duration > 0) _tip.Show(text ?? string.Empty, c, location, duration);
            else _tip.Show(text ?? string.Empty, c, location);
        }

        public void Show(string text, IWin32Window window, Point location) => Show(text, window, location, -1);
        public void Show(string text, IWin32Window window, int x, int y) => Show(text, window, new Point(x, y), -1);
        public void Show(string text, IWin32Window window, int x, int y, int duration) => Show(text, window, new Point(x, y), duration);

        /// <summary>Shows a text below the control for a number of milliseconds.</summary>
        public void Show(string text, IWin32Window window, int duration)
        {
            Control c = window as Control;
            Show(text, window, new Point(0, c == null ? 0 : c.Height), duration);
        }

        public void Show(string text, IWin32Window window) => Show(text, window, -1);

        public void Hide()
        {
            if (_shownOn != null && !_shownOn.IsDisposed) _tip.Hide(_shownOn);
            _shownOn = null;
        }

        public void Hide(IWin32Window window)
        {
            Control c = window as Control;
            if (c != null) _tip.Hide(c);
        }

        /// <summary>Whether a control is the tooltip's own window (none here: WinForms' tooltip window is native).</summary>
        public bool IsTooltipWindow(Control control) => false;

        public void RemoveAll() { _texts.Clear(); _tip.RemoveAll(); }

        protected virtual void OnLinkClicked(C1SuperLabelLinkClickedEventArgs e) { LinkClicked?.Invoke(this, e); }

        protected override void Dispose(bool disposing)
        {
            if (disposing) _tip.Dispose();
            base.Dispose(disposing);
        }
    }

    /// <summary>The tooltip component placed on forms.</summary>
    [ToolboxItem(true)]
    public class C1SuperTooltip : C1SuperTooltipBase
    {
        public C1SuperTooltip() { }
        public C1SuperTooltip(IContainer container) : base(container) { }
    }
}
