namespace C1.BarCode
{
    /// <summary>
    /// ModuleSize description
    /// </summary>
    public class ModuleSize
    {
        #region private fields
        /// <summary>
        /// Listener told about every width change; it stays null until SetListener is called.
        /// </summary>
        private INotify _objForNotify;
        private int _barWide = 2;
        private int _barNarrow = 1; 
        #endregion    

        #region public constructor

        public ModuleSize()
        {
        }
        /// <summary>
        /// The parameter order is narrow then wide, the reverse of the field order.
        /// </summary>
        public ModuleSize(int barNarrow, int barWide)
        {
            _barWide = barWide;
            _barNarrow = barNarrow;
        }
        #endregion

        #region public properties
        /// <summary>
        /// Gets or sets a value indicating the width, in pixels, of a wide bar
        /// </summary>
        public int BarWide
        {
            get
            {
                return _barWide;
            }
            set
            {
                // Neither setter checks the value or compares it with the old one, so every
                // assignment notifies the listener.
                _barWide = value;
                NotifyChangeValue();
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the width, in pixels, of a narrow bar
        /// </summary>
        public int BarNarrow
        {
            get
            {
                return _barNarrow;
            }
            set
            {
                _barNarrow = value;
                NotifyChangeValue();
            }
        }

        #endregion public properties

        #region internal method
        /// <summary>
        /// Only a single listener is kept, and a later call replaces the earlier one.
        /// </summary>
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
        /// e.q.:
        ///     Narrow = 1 
        ///     Wide = 2
        /// </summary>
        /// <returns>returns the value in the form of:
        ///		Narrow={0};Wide={1}
        /// </returns>
        public override string ToString()
        {
            // Produces, for example, "Narrow=1;Wide=2" for the default widths.
            return string.Format("Narrow={0};Wide={1}", _barNarrow, _barWide);
        }
        #endregion

    }
}
