using System.Windows.Forms;

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// Asks the user for a folder: the folder passed in is the one first shown, and on OK it holds the chosen one.
    /// </summary>
    public static class FolderBrowserDialogHelper
    {
        public static DialogResult ShowDialog(IWin32Window owner, string description, ref string folder)
        {
            return ShowDialog(owner, description, false, ref folder);
        }

        public static DialogResult ShowDialog(IWin32Window owner, string description, bool showNewFolderButton, ref string folder)
        {
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = description;
                dialog.ShowNewFolderButton = showNewFolderButton;
                if (!string.IsNullOrEmpty(folder))
                    dialog.SelectedPath = folder;
                DialogResult result = dialog.ShowDialog(owner);
                if (result == DialogResult.OK)
                    folder = dialog.SelectedPath;
                return result;
            }
        }
    }
}
