using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.RENNORIX {
    /// <summary>
    ///   Allow to specify a list of Legend options.
    /// </summary>
    public class DRAROVEL_ControlLegendDialogOptions : TPersistent {
        /// <summary>
        ///   Unique value limit.
        /// </summary>
        internal int uniqueLimit;

        /// <summary>
        ///   Layer size limit for Unique values search.
        /// </summary>
        internal int uniqueSearchLimit;

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_ControlLegendDialogOptions()
             : base() {
            global::Internal.cc6.VTki();
            // Defaults are 256 unique values and a layer size of 16384 for the unique-value
            // search.
            uniqueLimit = 256;
            uniqueSearchLimit = 16384;
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_uniqueLimit">Limit of unique values</param>
        /// <param name="_uniqueSearchLimit">Limit of unique values search</param>
        public DRAROVEL_ControlLegendDialogOptions(int _uniqueLimit, int _uniqueSearchLimit)
             : base() {
            global::Internal.cc6.VTki();
            // Both limits are stored as given, and so are the property setters below; zero or
            // negative values are not rejected.
            uniqueLimit = _uniqueLimit;
            uniqueSearchLimit = _uniqueSearchLimit;
        }

        public int VectorWizardUniqueLimit {
            get {
                return uniqueLimit;
            }
            set {
                uniqueLimit = value;
            }
        }

        public int VectorWizardUniqueSearchLimit {
            get {
                return uniqueSearchLimit;
            }
            set {
                uniqueSearchLimit = value;
            }
        }
    }
}
