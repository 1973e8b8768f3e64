using System.Windows.Forms;
using VELVATEC.Common.DB;

namespace VELVATEC.Roadsoft.Core
{
    public static partial class CoreDBUtils
    {
        /// <summary>
        /// Offers a backup of the signed-in database; OK when the backup was made, Cancel when the
        /// form was closed without one.
        /// </summary>
        public static DialogResult ShowBackupForm(IWin32Window owner)
        {
            using (var form = new CurrentDatabaseBackupForm())
            {
                return form.ShowDialog(owner) == DialogResult.OK ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        /// <summary>The backup form filled in with the signed-in database; it closes with OK once the backup is made.</summary>
        private class CurrentDatabaseBackupForm : DatabaseBackupForm
        {
            public CurrentDatabaseBackupForm()
                : base(new RSDBBackupRestorePlugin())
            {
                SetLogin(CoreUtils.GlobalUserInfo.ConnectionInfo);
            }

            protected override void DoAction()
            {
                base.DoAction();
                DialogResult = DialogResult.OK;
            }
        }
    }
}
