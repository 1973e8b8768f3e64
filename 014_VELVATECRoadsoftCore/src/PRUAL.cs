using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Provides support for the <see cref="SelectPrIntersectionForm"/> on using PRs instead of <see cref="RoadPath"/>.
    /// </summary>
    public class PRUAL : IRoadPathUserAccessLayer
    {
        #region Implementation of IRoadPathUserAccessLayer

        /// <summary>
        /// Gets the road path the user selected.
        /// </summary>
        /// <returns>A <see cref="RoadPath"/> object that the user selected.</returns>
        public RoadPath GetRoadPath()
        {
            return SelectPRForm.GetPR();
        }

        /// <summary>
        /// Gets the name of the road path type.
        /// </summary>
        /// <value>The name of the path type.</value>
        public string PathTypeName
        {
            get
            {
                // Used in this form's titles, labels and messages.
                return "PR";
            }
        }

        #endregion
    }
}
