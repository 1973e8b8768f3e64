namespace C1.Win.BrataRel
{
    using System.ComponentModel;
    using Framework;

    /// <summary>
    /// Base class of the input panel control.
    /// </summary>
    [ToolboxItem(false)]
    public class BrataRelBase : XView
    {
        /// <summary>
        /// This property is not available in this control.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        public override System.Drawing.Point ScrollPosition { get => base.ScrollPosition; set { } }
    }
}
