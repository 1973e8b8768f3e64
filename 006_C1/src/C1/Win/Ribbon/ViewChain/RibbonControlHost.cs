using System.ComponentModel;
using System.Windows.Forms;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// An item that shows a Windows Forms control in the ribbon.
    /// </summary>
    public class RibbonControlHost : RibbonItem
    {
        private Control _control;
        private int _width = -1;
        private int _height = -1;

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonControlHost"/> class with no control.
        /// </summary>
        public RibbonControlHost()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonControlHost"/> class hosting the control.
        /// </summary>
        public RibbonControlHost(Control control)
        {
            _control = control;
        }

        /// <summary>Gets or sets the hosted control.</summary>
        [Browsable(false)]
        public Control Control
        {
            get { return _control; }
            set
            {
                _control = value;
                if (HasElement)
                    ((ControlHostItemElement)XRibbonElement).HostedControl = value;
            }
        }

        /// <summary>Gets or sets the width of the control in logical pixels (-1: the control's own).</summary>
        [DefaultValue(-1)]
        public int Width
        {
            get { return _width; }
            set { _width = value; OnChanged(false); }
        }

        /// <summary>Gets or sets the height of the control in logical pixels (-1: the control's own).</summary>
        [DefaultValue(-1)]
        public int Height
        {
            get { return _height; }
            set { _height = value; OnChanged(false); }
        }

        /// <summary>The ribbon's tooltip forgets the control (it leaves the ribbon).</summary>
        internal void HostControlDisconnectToolTip(Control control)
        {
            XView view = ((IRibbonItem)this).RibbonControl;
            if (view != null && view.ShowToolTips)
                view.EffectiveTooltip.SetToolTip(control, null);
        }

        internal override Element CreateElement()
        {
            ControlHostItemElement element = new ControlHostItemElement(this);
            if (_control != null)
                element.HostedControl = _control;
            return element;
        }
    }
}
