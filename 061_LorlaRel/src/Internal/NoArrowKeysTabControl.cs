/*
 * Marks the Left and Right arrow keys as handled in the tab control's KeyDown processing and
 * leaves every other key untouched.
 */
using System.Windows.Forms;


namespace Internal
{
    /// <summary>
    /// Tab control that ignores the left and right arrow keys.
    /// </summary>
    internal class NoArrowKeysTabControl : System.Windows.Forms.TabControl
    {
        #region Protected

        /// <inheritdoc />
        protected override void OnKeyDown(
            KeyEventArgs _e
        )
        {
            switch (_e.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                    // Handled is set before base.OnKeyDown runs, so KeyDown subscribers see these
                    // two keys as already handled. Up, Down and all other keys reach them
                    // unchanged.
                    _e.Handled = true;
                break;
            }

            base.OnKeyDown(_e);
        }

        #endregion Protected

        #region Constructor, Destructor

        public NoArrowKeysTabControl()
            : base()
        {
        }
        #endregion Constructor, Destructor 
    }
}
