namespace VELVATEC.Roadsoft.Core {
    public partial class RSUserInfo {
        /// <summary>
        /// The view this user works in; the view manager opens it.
        /// </summary>
        public ViewInfo CurrentViewInfo { get; set; }
    }
}
