using System.Windows.Forms;
using VELVATEC.Roadsoft.Shared.OM;

namespace VELVATEC.Roadsoft.Core
{
    /// <summary>
    /// Implements the <see cref="IRoadPathUserAccessLayer"/> for the <see cref="SelectControlSectionForm"/>.
    /// </summary>
    public class ControlSectionUAL : IRoadPathUserAccessLayer
    {
        #region Implementation of IRoadPathUserAccessLayer

        /// <summary>
        /// Gets the road path.
        /// </summary>
        /// <returns></returns>
        public RoadPath GetRoadPath()
        {
            // Loads the control section again through a fresh DAL, turning the picker's value into
            // a RoadPath object.
            var curCs = SelectControlSectionForm.GetControlSection();

            var controlSectionDAL = new ControlSectionDAL(CoreUtils.GlobalUserInfo.ConnectionInfo);

            return controlSectionDAL.GetControlSection(curCs);
        }

        /// <summary>
        /// Gets the name of the path type.
        /// </summary>
        /// <value>The name of the path type.</value>
        public string PathTypeName
        {
            get
            {
                // Used in this form's titles, labels and messages.
                return "Control Section";
            }
        }

        #endregion
    }
}
