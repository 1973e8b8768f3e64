namespace C1.BarCode
{
    /// <summary>
    /// Barcode's whole size by inch
    /// </summary>
    public class WholeSize
    {
        /// <summary>
        /// Neither setter notifies anyone, unlike ModuleSize and QuietZone.
        /// </summary>
        private float _wholeWidth;
        private float _wholeHeight;
        
        /// <summary>Initializes a new instance of the WholeSize class.</summary>
        public WholeSize()
        {
        }

        /// <summary>Initializes a new instance of the WholeSize class.</summary>
        public WholeSize(float wholeWidth, float wholeHeight)
        {
            _wholeWidth = wholeWidth;
            _wholeHeight = wholeHeight;
        }
        #region public methods

        /// <summary>
        /// Gets or sets a value indicating the whole width, in inches
        /// </summary>
        public float WholeWidth
        {
            get
            {
                return this._wholeWidth;
            }
            set
            {
                _wholeWidth = value;
            }
        }

        /// <summary>
        /// Gets or sets a value indicating the whole height, in inches
        /// </summary>
        public float WholeHeight
        {
            get
            {
                return this._wholeHeight;
            }
            set
            {
                _wholeHeight = value;
            }
        }
        #endregion public methods
    }
}
