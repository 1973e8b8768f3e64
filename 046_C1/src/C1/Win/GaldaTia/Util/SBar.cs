/*
 * Wraps a Windows Forms ScrollBar so a grid view can own, place and size it, and can react when
 * the user scrolls. The base class subscribes to the control's Scroll and MouseEnter events in its
 * constructor and removes both subscriptions before disposing the control. VBar and HBar each
 * create their own control and route Scroll to the owner's vertical or horizontal handler. Setters
 * that change appearance call back into the owner to rebuild the scroll bars or the layout. The
 * vertical bar also notifies the grid's lateBoundSource whenever its position changes, whether the
 * user or code moved it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using C1.Win.GaldaTia.BaseGrid;

namespace C1.Win.GaldaTia.Util
{
    /// <summary>
    /// the base class for scrollbar
    /// </summary>
    public class SBar : IDisposable
    {
        /// <summary>
        /// Explicit interface implementation: callers that hold an SBar reference use the public
        /// Dispose(bool), and both paths end there with disposing set to true.
        /// </summary>
        void IDisposable.Dispose() { Dispose(true); }

        /// <summary>
        /// The wrapped control. Every internal property below reads or writes it directly, and
        /// Dispose(true) disposes it along with this wrapper.
        /// </summary>
        internal ScrollBar scrollBar;

        private bool disposed = false;

        /// <summary>
        /// clean up any resources being used
        /// </summary>
        public virtual void Dispose(bool disposing)
        {
            // The disposed flag turns a second Dispose call into a no-op, so the handlers are not
            // removed twice and the control is not disposed twice.
            if (!this.disposed)
            {
                if (disposing)
                {
                    // Handlers are detached before the control is disposed, matching the two
                    // subscriptions made in the constructor; a delegate built from the same method
                    // on the same instance compares equal, so each removal finds its subscription.
                    this.scrollBar.Scroll -= new ScrollEventHandler(OnScroll);
                    this.scrollBar.MouseEnter -= new EventHandler(OnMouseEnter);
                    this.scrollBar.Dispose();
                }

                this.disposed = true;
            }
        }

        /// <summary>
        ///	Handles the Scroll event of the scroll bar.
        ///	</summary>
        protected virtual void OnScroll(object sender, ScrollEventArgs e)
        { }

        #region properties

        /// <summary>
        /// Starts as Automatic, which matches the DefaultValue attribute on Style, so the designer
        /// leaves it out while it is unchanged.
        /// </summary>
        ScrollBarStyleEnum style = ScrollBarStyleEnum.Automatic;

        /// <summary>
        /// Controls whether the scrollbar is shown or hidden.
        /// </summary>
        [DefaultValue(ScrollBarStyleEnum.Automatic)]
        public ScrollBarStyleEnum Style
        {
            get
            {
                return this.style;
            }
            set
            {
                this.style = value;
                // Changing the style asks the owning view to rebuild its scroll bars; the setter
                // itself never changes the control's visibility.
                this.owner.UpdateScrollBars();
            }
        }

        /// <summary>
        /// Controls whether the scrollbar is visible or not.
        /// </summary>
        [Browsable(false)]
        public bool Visible
        {
            get
            {
                // Reads the live control, whose Visible getter in Windows Forms also reflects
                // whether its parents are shown, so it can read false after true was set;
                // VisibleSet keeps the value that was requested.
                return this.scrollBar.Visible;
            }
            set
            {
                this.scrollBar.Visible = value;
                this.visible = value;
            }
        }

        /// <summary>
        /// Determines the position of this ScrollBar.
        /// </summary>
        protected internal virtual int Value
        {
            get
            {
                return this.scrollBar.Value;
            }
            set
            {
                this.scrollBar.Value = value;
            }
        }
        #endregion

        #region helper function
        internal ScrollBar ScrollBarControl
        {
            get
            {
                return this.scrollBar;
            }
        }

        /// <summary>
        /// Reads or writes only the cached flag and leaves the control untouched, so the owner can
        /// record an intended visibility without showing or hiding the bar.
        /// </summary>
        internal bool VisibleSet
        {
            get
            {
                return this.visible;
            }
            set
            {
                this.visible = value;
            }
        }

        internal Point Location
        {
            get
            {
                return this.scrollBar.Location;
            }
            set
            {
                this.scrollBar.Location = value;
            }
        }

        internal int Maximum
        {
            get
            {
                return this.scrollBar.Maximum;
            }
            set
            {
                this.scrollBar.Maximum = value;
            }
        }

        internal int Minimum
        {
            get
            {
                return this.scrollBar.Minimum;
            }
            set
            {
                this.scrollBar.Minimum = value;
            }
        }

        internal int LargeChange
        {
            get
            {
                return this.scrollBar.LargeChange;
            }
            set
            {
                this.scrollBar.LargeChange = value;
            }
        }

        internal int SmallChange
        {
            get
            {
                return this.scrollBar.SmallChange;
            }
            set
            {
                this.scrollBar.SmallChange = value;
            }
        }

        #endregion

        /// <summary>
        /// The grid view that receives scroll notifications and layout requests. OnScroll and
        /// OnMouseEnter skip their work when it is null, but Style and the size setters use it
        /// directly and need it set.
        /// </summary>
        internal C1.Win.GaldaTia.BaseGrid.View owner;

        /// <summary>
        /// The last visibility requested through Visible or VisibleSet; it starts as false.
        /// </summary>
        private bool visible;

        /// <summary>
        /// Constructor
        /// </summary>
        public SBar(C1.Win.GaldaTia.BaseGrid.View owner, ScrollBar sbar)
        {
            this.owner = owner;
            this.scrollBar = sbar;
            // The subscription is made in the base constructor, but because OnScroll is virtual, a
            // derived class's override receives the events.
            this.scrollBar.Scroll += new ScrollEventHandler(OnScroll);
            this.scrollBar.MouseEnter += new EventHandler(OnMouseEnter);
        }

        /// <summary>
        /// When the pointer moves onto the scroll bar, the owning view gets a mouse-leave
        /// notification and a host layout reset, just as if the pointer had left the view.
        /// </summary>
        private void OnMouseEnter(object sender, System.EventArgs e)
        {
            if (this.owner != null)
            {
                owner.OnMouseLeave();
                owner.ResetHostLayout();
            }
        }
    }


    /// <summary>
    /// Represents the vertical scroll bar.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(GenericTypeConverter))]
    public class VBar : SBar
    {
        /// <summary>
        /// constructor
        /// </summary>
        public VBar(C1.Win.GaldaTia.BaseGrid.View owner)
            : base(owner, new VScrollBar())
        { }

        /// <summary>
        ///	Handles the Scroll event of the scroll bar.
        ///	</summary>
        protected override void OnScroll(object sender, ScrollEventArgs e)
        {
            // The view handles the scroll first, and the bound source is told afterwards, so its
            // notification always follows the view's own scroll handling.
            if (this.owner != null)
            {
                owner.OnVerticalScroll(e);
                if (owner.Grid.lateBoundSource != null) owner.Grid.lateBoundSource.BoundControlScrolled();
            }
        }

        /// <summary>
        /// A string representation of the object
        /// </summary>
        public override string ToString()
        {
            return "Vertical ScrollBar";
        }

        #region properties

        /// <summary>
        /// Internal and set by layout code; unlike Width, it does not trigger a relayout.
        /// </summary>
        internal int Height
        {
            get
            {
                return this.scrollBar.Height;
            }
            set
            {
                this.scrollBar.Height = value;
            }
        }

        /// <summary>
        /// Gets or sets the width (in pixels) of the vertical scroll bar.
        /// </summary>
        public int Width
        {
            get
            {
                return this.scrollBar.Width;
            }
            set
            {
                this.scrollBar.Width = value;
                // Resizing a visible bar changes the space left for the view, so the layout is
                // recomputed and the host repainted; a hidden bar is resized without either.
                if (this.Visible)
                {
                    owner.RecalculateLayout(false);
                    owner.InvalidateHost();
                }
            }
        }

        /// <summary>
        /// Designer convention: the width is saved only when it differs from the system default,
        /// and ResetWidth restores that default through the setter, which triggers the same
        /// relayout.
        /// </summary>
        protected virtual bool ShouldSerializeWidth()
        {
            return this.Width != SystemInformation.VerticalScrollBarWidth;
        }

        protected void ResetWidth()
        {
            this.Width = SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>
        /// Overridden so that code moving the bar gives the bound source the same notification a
        /// user scroll does; setting the control's Value does not raise its Scroll event, so
        /// OnScroll alone would miss it.
        /// </summary>
        protected internal override int Value
        {
            get
            {
                return base.Value;
            }
            set
            {
                base.Value = value;
                if (owner.Grid.lateBoundSource != null) owner.Grid.lateBoundSource.BoundControlScrolled();
            }
        }
        #endregion
    }

    /// <summary>
    /// Represents the horizontal scroll bar.
    /// </summary>
    [System.ComponentModel.TypeConverterAttribute(typeof(GenericTypeConverter))]
    public class HBar : SBar
    {
        /// <summary>
        /// constructor
        /// </summary>
        public HBar(C1.Win.GaldaTia.BaseGrid.View owner)
            : base(owner, new HScrollBar())
        { }

        /// <summary>
        ///	Handles the Scroll event of the scroll bar.
        ///	</summary>
        protected override void OnScroll(object sender, ScrollEventArgs e)
        {
            // Horizontal scrolling is only forwarded to the view; there is no bound-source
            // notification here or from Value.
            if (this.owner != null)
            {
                owner.OnHorizontalScroll(e);
            }
        }

        /// <summary>
        /// A string representation of the object
        /// </summary>
        public override string ToString()
        {
            return "Horizontal ScrollBar";
        }

        #region properties
        /// <summary>
        /// Gets or sets the height (in pixels) of the horizontal scroll bar.
        /// </summary>
        public int Height
        {
            get
            {
                return this.scrollBar.Height;
            }
            set
            {
                // Same relayout rule as VBar.Width: only a visible bar triggers RecalculateLayout
                // and a repaint.
                this.scrollBar.Height = value;
                if (this.Visible)
                {
                    owner.RecalculateLayout(false);
                    owner.InvalidateHost();
                }
            }
        }

        /// <summary>
        /// Saved only when it differs from the system horizontal scroll bar height; ResetHeight
        /// goes through the setter, so a visible bar triggers a relayout.
        /// </summary>
        protected virtual bool ShouldSerializeHeight()
        {
            return this.Height != SystemInformation.HorizontalScrollBarHeight;
        }

        protected void ResetHeight()
        {
            this.Height = SystemInformation.HorizontalScrollBarHeight;
        }

        /// <summary>
        /// Internal and set by layout code; it does not recompute the layout.
        /// </summary>
        internal int Width
        {
            get
            {
                return this.scrollBar.Width;
            }
            set
            {
                this.scrollBar.Width = value;
            }
        }

        #endregion

    }
}
