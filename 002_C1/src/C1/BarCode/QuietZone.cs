namespace C1.BarCode
{
    /// <summary>
    /// QuietZone description
    /// </summary>
    public class QuietZone
    {
        #region private fields
        private double _left;
        private double _right;
        private double _top;
        private double _bottom;
        private INotify _objForNotify;
        #endregion private fields
        #region public methods

        /// <summary>
        /// Gets or sets the left margin, in document units
        /// </summary>
        public double Left
        {
            get
            {
                return _left;
            }
            set
            {
                // Every setter notifies the listener, even when the value is unchanged.
                _left = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the right margin, in document units
        /// </summary>
        public double Right
        {
            get
            {
                return _right;
            }
            set
            {
                _right = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the top margin, in document units
        /// </summary>
        public double Top
        {
            get
            {
                return _top;
            }
            set
            {
                _top = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets the bottom margin, in document units
        /// </summary>
        public double Bottom
        {
            get
            {
                return _bottom;
            }
            set
            {
                _bottom = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets a value indicating whether all margins are empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                // IsEmpty uses exact floating-point comparison, so a tiny nonzero margin counts as
                // not empty.
                return (Bottom == 0) &&
                    (Top == 0) &&
                    (Left == 0) &&
                    (Right == 0);
            }
        }

        #endregion public methods
        #region internal method
        internal void SetListener(INotify controller)
        {
            _objForNotify = controller;
        }
        #endregion internal method

        #region protected method
        /// <summary>
        /// When override in a derived class, notify controller value change and control bound it.
        /// </summary>
        protected void NotifyChangeValue()
        {
            if (_objForNotify != null)
            {
                _objForNotify.ChangeValue(this);
            }
        }
        #endregion protected method

        #region public overrid methods
        /// <summary>
        /// Returns string implant.
        /// e.g.:
        ///     0;0;0;0 (Bottom;Left;Right;Top)
        /// </summary>
        /// <returns>Sets the string, which contains the values of the view, separated by semicolon.
        /// </returns>
        public override string ToString()
        {
            // The order is Bottom;Left;Right;Top, which is neither the constructor order nor the
            // clockwise order.
            return string.Format("{0};{1};{2};{3}",
                 Bottom,
                 Left,
                 Right,
                 Top);
        }
        #endregion

        /// <summary>
        /// The properties are assigned before any listener can be attached, so construction raises
        /// no notification.
        /// </summary>
        public QuietZone(double left, double top, double right, double bottom)
        {
            this.Left = left;
            this.Top = top;
            this.Right = right;
            this.Bottom = bottom;
        }

        public QuietZone()
        {
            this.Left = 0;
            this.Right = 0;
            this.Top = 0;
            this.Bottom = 0;
        }
    }
}
