using LorlaRel.RTL;

namespace LorlaRel.RENNORIX.WinForms
{
    /// <summary>
    ///  Auxiliary class used to customize some behavior of Vector Classification.
    /// </summary>
    public class DRAROVEL_ControlLegendDialogOptions : TPersistent
    {
        /// <summary>
        /// Default limits are 256 unique values and 16384 shapes searched.
        /// </summary>
        internal int fUniqueLimit;
        internal int fUniqueSearchLimit;
        /// <summary>
        ///  Constructor class instance.
        /// </summary>
        public DRAROVEL_ControlLegendDialogOptions()
            : base()
        {
            fUniqueLimit = 256;
            fUniqueSearchLimit = 16384;
        }

        /// <summary>
        ///  Constructor class instance.
        /// </summary>
        public DRAROVEL_ControlLegendDialogOptions(
            int _uniqueLimit,
            int _uniqueSearchLimit
        )
            : base()
        {
            fUniqueLimit = _uniqueLimit;
            fUniqueSearchLimit = _uniqueSearchLimit;
        }

        /// <summary>
        /// Number of unique values present on a layer for enabling a Vector Classification automatic mode.
        /// </summary>
        public int VectorWizardUniqueLimit
        {
            get
            {
                return fUniqueLimit;
            }

            set
            {
                fUniqueLimit = value;
            }
        }

        /// <summary>
        /// Limit of shapes to be used for unique values search for Vector Classification automatic mode.
        /// </summary>
        public int VectorWizardUniqueSearchLimit
        {
            get
            {
                return fUniqueSearchLimit;
            }

            set
            {
                fUniqueSearchLimit = value;
            }
        }
    }
}
