using System;
using System.ComponentModel;
using System.Drawing;
using C1.Framework;

namespace C1.Win.Ribbon
{
    /// <summary>
    /// The base of the ribbon's tabs, groups and items: text, state and a click, shown by an
    /// element that the item builds and keeps up to date.
    /// </summary>
    [ToolboxItem(false), DesignTimeVisible(false)]
    public abstract partial class RibbonItem : Component, IRibbonItem, ISupportDpi
    {
        private IRibbonItem _owner;
        private Element _element;
        private Element _barElement;
        private string _name = string.Empty;
        private string _text = string.Empty;
        private string _toolTip = string.Empty;
        private bool _enabled = true;
        private bool _visible = true;

        /// <summary>
        /// Occurs when the item is clicked.
        /// </summary>
        public event EventHandler Click;

        /// <summary>
        /// Gets or sets the name of the item.
        /// </summary>
        [DefaultValue("")]
        public string Name
        {
            get { return Site != null ? Site.Name : _name; }
            set { _name = value ?? string.Empty; }
        }

        /// <summary>
        /// Gets or sets the text of the item.
        /// </summary>
        [DefaultValue("")]
        public virtual string Text
        {
            get { return _text; }
            set
            {
                value = value ?? string.Empty;
                if (_text != value)
                {
                    _text = value;
                    OnChanged(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets the tooltip text of the item.
        /// </summary>
        [DefaultValue("")]
        public string ToolTip
        {
            get { return _toolTip; }
            set
            {
                _toolTip = value ?? string.Empty;
                OnChanged(false);
            }
        }

        /// <summary>
        /// Gets or sets whether the item responds to the user.
        /// </summary>
        [DefaultValue(true)]
        public bool Enabled
        {
            get { return _enabled; }
            set
            {
                if (_enabled != value)
                {
                    _enabled = value;
                    OnChanged(false);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the item is shown.
        /// </summary>
        [DefaultValue(true)]
        public bool Visible
        {
            get { return _visible; }
            set
            {
                if (_visible != value)
                {
                    _visible = value;
                    OnChanged(true);
                }
            }
        }

        /// <summary>
        /// Gets or sets an object with data about the item.
        /// </summary>
        [DefaultValue(null), Browsable(false)]
        public object Tag { get; set; }

        /// <summary>
        /// Gets the ribbon control the item is on, or null.
        /// </summary>
        [Browsable(false)]
        public MellaRa Ribbon
        {
            get { return ((IRibbonItem)this).RibbonControl as MellaRa; }
        }

        /// <summary>
        /// Raises the item's <see cref="Click"/> event when the item is enabled and visible.
        /// </summary>
        public void PerformClick()
        {
            if (_enabled && _visible)
            {
                OnClick(EventArgs.Empty);
            }
        }

        /// <summary>
        /// Raises the <see cref="Click"/> event.
        /// </summary>
        protected virtual void OnClick(EventArgs e)
        {
            if (Click != null)
            {
                Click(this, e);
            }
        }

        IRibbonItem IRibbonItem.Owner
        {
            get { return _owner; }
        }

        RibbonControl IRibbonItem.RibbonControl
        {
            get { return _owner != null ? _owner.RibbonControl : null; }
        }

        bool IRibbonItem.Initializing
        {
            get { return _owner != null && _owner.Initializing; }
        }

        /// <summary>
        /// Items scale to the resolution of the screen.
        /// </summary>
        int ISupportDpi.LogicalToDeviceUnits(int value)
        {
            return DpiScale.ToDevice(value, C1.Win.Util.DpiHelper.SystemDpi);
        }

        void ISupportDpi.ScaleBitmapLogicalToDevice(ref Bitmap logicalBitmap)
        {
            DpiScale.ScaleBitmap(ref logicalBitmap, C1.Win.Util.DpiHelper.SystemDpi);
        }

        internal void SetOwner(IRibbonItem owner)
        {
            _owner = owner;
        }

        /// <summary>
        /// The element that shows the item in the ribbon's view, built on first use.
        /// </summary>
        internal Element XRibbonElement
        {
            get
            {
                if (_element == null)
                {
                    _element = CreateElement();
                    UpdateElement();
                }
                return _element;
            }
        }

        internal bool HasElement
        {
            get { return _element != null; }
        }

        internal abstract Element CreateElement();

        /// <summary>
        /// Copies the item's state to its element.
        /// </summary>
        internal virtual void UpdateElement()
        {
            _element.Enabled = _enabled;
            _element.Visible = _visible;
        }

        /// <summary>
        /// The element that shows the item in the plain bar view (<see cref="RibbonBarElement"/>), built on first use;
        /// null for the items that view doesn't show.
        /// </summary>
        internal Element BarElement
        {
            get
            {
                if (_barElement == null)
                {
                    _barElement = CreateBarElement();
                    if (_barElement != null)
                        UpdateBarElement();
                }
                return _barElement;
            }
        }

        internal bool HasBarElement
        {
            get { return _barElement != null; }
        }

        internal virtual Element CreateBarElement()
        {
            return null;
        }

        /// <summary>
        /// Copies the item's state to its bar element.
        /// </summary>
        internal virtual void UpdateBarElement()
        {
            _barElement.Enabled = _enabled;
            _barElement.Visible = _visible;
            _barElement.ToolTip = _toolTip;
        }

        /// <summary>
        /// Shows a changed value: the elements take the item's state, and the tree above them is laid
        /// out again (rebuilt when the set of shown parts changed).
        /// </summary>
        internal void OnChanged(bool structure)
        {
            if (_element != null)
            {
                UpdateElement();
                _element.SetDirty();
            }
            if (_barElement != null)
            {
                UpdateBarElement();
                _barElement.SetDirty();
            }
            OnTreeChanged(structure);
        }

        internal virtual void OnTreeChanged(bool structure)
        {
            RibbonItem owner = _owner as RibbonItem;
            if (owner != null)
            {
                owner.OnTreeChanged(structure);
            }
        }

        private bool _disposed;

        /// <summary>Whether the item was disposed (a designer or click handler may remove it while a pop-up still shows it).</summary>
        internal bool IsDisposed
        {
            get { return _disposed; }
        }

        /// <summary>
        /// Releases the item's element.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            _disposed = true;
            if (disposing && _element != null)
            {
                _element.Dispose();
                _element = null;
            }
            if (disposing && _barElement != null)
            {
                _barElement.Dispose();
                _barElement = null;
            }
            base.Dispose(disposing);
        }
    }
}
