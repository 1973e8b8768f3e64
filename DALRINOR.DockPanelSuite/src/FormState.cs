using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;
using WeifenLuo.WinFormsUI.Docking;

namespace DALRINOR.DockPanelSuite
{
    /// <summary>
    /// The saved size, place, window state and dock state of a form. Bound to a form it follows the form's
    /// changes (raising PropertyChanged, so settings can be saved); Apply puts the saved state back on it.
    /// </summary>
    [Serializable]
    public class FormState : INotifyPropertyChanged, IDisposable
    {
        [NonSerialized]
        private Form _BoundForm;

        public FormState()
        {
        }

        public FormState(Form form)
        {
            if (form != null)
            {
                Capture(form);
                BindTo(form);
            }
        }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        public Size Size { get; set; }
        public Point Location { get; set; }
        public FormWindowState WindowState { get; set; }
        public DockState DockState { get; set; } = DockState.Unknown;

        [XmlIgnore]
        public Form BoundForm
        {
            get { return _BoundForm; }
            set { BindTo(value); }
        }

        /// <summary>Follows the form's changes from now on (null lets go of the bound form).</summary>
        public void BindTo(Form form)
        {
            if (_BoundForm != null)
            {
                _BoundForm.ResizeEnd -= Form_Changed;
                _BoundForm.Resize -= Form_Changed;
                _BoundForm.Move -= Form_Changed;
                if (_BoundForm is DockContent oldContent) oldContent.DockStateChanged -= Form_Changed;
            }

            _BoundForm = form;

            if (form != null)
            {
                form.ResizeEnd += Form_Changed;
                form.Resize += Form_Changed;
                form.Move += Form_Changed;
                if (form is DockContent content) content.DockStateChanged += Form_Changed;
            }
        }

        private void Form_Changed(object sender, EventArgs e)
        {
            var form = (Form)sender;
            if (!form.Visible || form.WindowState == FormWindowState.Minimized)
            {
                return;
            }

            Capture(form);
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(nameof(Size)));
        }

        private void Capture(Form form)
        {
            WindowState = form.WindowState;
            if (form.WindowState == FormWindowState.Normal)
            {
                Size = form.Size;
                Location = form.Location;
            }
            if (form is DockContent content)
            {
                DockState = content.DockState;
            }
        }

        public void Apply() => Apply(null);

        /// <summary>Puts the saved state on the bound form, then runs the callback (if any).</summary>
        public void Apply(Action callback)
        {
            if (_BoundForm != null && !Size.IsEmpty)
            {
                var form = _BoundForm;
                BindTo(null);
                Apply(form, Size, Location, WindowState, DockState);
                BindTo(form);
            }
            callback?.Invoke();
        }

        /// <summary>Puts a size, place, window state and (for a dock content) dock state on a form.</summary>
        public static void Apply(Form form, Size size, Point location, FormWindowState windowState, DockState dockState)
        {
            if (form is DockContent content && dockState != DockState.Unknown && dockState != DockState.Hidden && content.DockPanel != null)
            {
                content.DockState = dockState;
            }

            if (!size.IsEmpty)
            {
                form.StartPosition = FormStartPosition.Manual;
                form.Size = size;
                if (SystemInformation.VirtualScreen.IntersectsWith(new Rectangle(location, size)))
                {
                    form.Location = location;
                }
            }

            form.WindowState = windowState == FormWindowState.Minimized ? FormWindowState.Normal : windowState;
        }

        public void Dispose() => BindTo(null);
    }
}
