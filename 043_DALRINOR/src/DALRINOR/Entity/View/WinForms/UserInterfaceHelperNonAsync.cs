/*
 * Implements IUIHelperNonAsync by forwarding each call to the matching
 * System.Windows.Forms.MessageBox.Show overload. Each project enum argument is cast to the
 * WinForms enum of the same name, and the WinForms result is cast back to the DialogResult type in
 * scope. These casts convert by numeric value, so the project enums must use the same values as
 * their WinForms counterparts. A value with no defined member passes through the cast unchanged.
 */
using DALRINOR.Entity.View.Core;

namespace DALRINOR.Entity.View.WinForms
{
    /// <summary>
    /// Holds no state, so a single instance can serve every caller.
    /// </summary>
    public class UserInterfaceHelperNonAsync : UIHelper.IUIHelperNonAsync
    {
        public DialogResult Show(string text)
        {
            // Shows only the text, with an empty caption and an OK button.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text);
        }

        public DialogResult Show(string text, string caption)
        {
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons)
        {
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon)
        {
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton)
        {
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options)
        {
            // The options value may combine flags, and the cast keeps every bit.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath)

        {
            // helpFilePath is passed unchanged, giving the message box a Help button tied to that
            // file.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options, helpFilePath);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, bool displayHelpButton)
        {
            // displayHelpButton decides only whether a Help button appears; no help file is
            // supplied.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options, displayHelpButton);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator)
        {
            // The navigator is cast to the WinForms HelpNavigator and selects how the help file is
            // opened.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options, helpFilePath, (System.Windows.Forms.HelpNavigator)navigator);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, string keyword)
        {
            // The keyword is passed with the help file to select the help topic shown.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options, helpFilePath, keyword);
        }

        public DialogResult Show(string text, string caption, MessageHelpers.MessageBoxButtons buttons, MessageHelpers.MessageBoxIcon icon, MessageHelpers.MessageBoxDefaultButton defaultButton, MessageHelpers.MessageBoxOptions options, string helpFilePath, MessageHelpers.HelpNavigator navigator, object param)
        {
            // param is handed through untouched as the extra argument for the chosen navigator.
            return (DialogResult)System.Windows.Forms.MessageBox.Show(text, caption, (System.Windows.Forms.MessageBoxButtons)buttons, (System.Windows.Forms.MessageBoxIcon)icon, (System.Windows.Forms.MessageBoxDefaultButton)defaultButton, (System.Windows.Forms.MessageBoxOptions)options, helpFilePath, (System.Windows.Forms.HelpNavigator)navigator, param);
        }
    }
}
