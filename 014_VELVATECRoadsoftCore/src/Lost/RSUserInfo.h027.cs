using System;
using System.Collections.Generic;

namespace VELVATEC.Roadsoft.Core {
    public partial class RSUserInfo {
        /// <summary>
        /// The saved views the user may open. Which procedure listed them is lost: it raises.
        /// </summary>
        public IList<ViewInfo> GetViewsList() {
            throw new NotSupportedException("RSUserInfo.GetViewsList is lost.");
        }
    }
}
