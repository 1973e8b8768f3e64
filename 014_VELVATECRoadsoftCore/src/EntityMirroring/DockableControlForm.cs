using VELVATEC.Roadsoft.Shared;

namespace VELVATEC.Roadsoft.Core.EntityMirroring {
    /// <summary>
    ///  Needed to give a DockableControlForm, because the child class does not implement GetPersistString
    /// </summary>
    public class DockableControlForm : RSLDCBaseDockableForm {
        private readonly string _Guid;

        public DockableControlForm(string guid) {
            _Guid = guid;
        }

        /// <summary>
        /// The dock layout is saved and restored by this string, so the constructor's guid must
        /// stay identical between sessions.
        /// </summary>
        protected override string GetPersistString() {
            return _Guid;
        }
    }
}
