using System;

namespace VELVATEC.Roadsoft.Sign {
    /// <summary>
    /// Delegate for notifying an observer of changes to a support
    /// </summary>
    delegate void UpdateSupportEventHandler(UpdateSupportEventArgs e);
}
