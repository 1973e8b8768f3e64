using System;
using System.Diagnostics;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.ExceptionHandling.WinForms;
using Microsoft.SqlServer.MessageBox;

namespace DALRINOR.Common.Utils
{
    /// <summary>
    /// Shows exceptions to the user, titled with the program's name and version. Instance is
    /// handed to PortableUtils.SetCreator so portable code shows its exceptions the same way.
    /// </summary>
    public class CommonUtils : IPortableUtilsCreator
    {
        public static CommonUtils Instance { get; } = new CommonUtils();

        /// <summary>The program name shown in the title of an exception box.</summary>
        public static string ExceptionApplicationName { get; set; }

        /// <summary>The program version shown in the title of an exception box.</summary>
        public static string ExceptionApplicationVersion { get; set; }

        public static void DisplayException(Exception ex)
        {
            DisplayException(ex, null);
        }

        /// <summary>
        /// Traces the whole chain of the exception, then shows it over the owner (from another
        /// thread the box is queued on the owner's thread). With exitApplication the program
        /// is asked to exit once the box is shown or queued.
        /// </summary>
        public static void DisplayException(Exception ex, IWin32Window owner, bool exitApplication = false)
        {
            try
            {
                Trace.WriteLine(new ExceptionData(ex, ExceptionApplicationName, ExceptionApplicationVersion).ToString(), typeof(CommonUtils).Name);

                var box = new ExceptionMessageBox(ex) { Caption = Caption };
                var ownerControl = owner as Control;
                if (ownerControl != null && !ownerControl.IsDisposed && ownerControl.InvokeRequired)
                {
                    ownerControl.BeginInvoke(new MethodInvoker(() => box.Show(owner)));
                }
                else
                {
                    box.Show(ownerControl != null && ownerControl.IsDisposed ? null : owner);
                }

                if (exitApplication)
                {
                    Application.Exit();
                }
            }
            catch (Exception failure)
            {
                // The exception box itself failed: both exceptions go to a plain message box.
                MessageBox.Show(failure.Message + Environment.NewLine + Environment.NewLine + "Original Exception:" +
                    Environment.NewLine + ex.Message + Environment.NewLine + ex.StackTrace, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private static string Caption
        {
            get
            {
                var caption = string.IsNullOrEmpty(ExceptionApplicationName) ? Application.ProductName : ExceptionApplicationName;
                return string.IsNullOrEmpty(ExceptionApplicationVersion) ? caption : caption + " " + ExceptionApplicationVersion;
            }
        }

        void IPortableUtilsCreator.DisplayException(Exception ex, object owner)
        {
            DisplayException(ex, owner as IWin32Window);
        }

        /// <summary>
        /// The machine's system, processors and memory, as a system-information screen lists them.
        /// </summary>
        public static class WindowsInformation
        {
            public static string FriendlyWindowsName => Environment.OSVersion.VersionString + (Environment.Is64BitOperatingSystem ? " (64-bit)" : " (32-bit)");

            public static string NumberOfProcessors => Environment.ProcessorCount.ToString();

            public static string TotalRAM
            {
                get
                {
                    var bytes = new Microsoft.VisualBasic.Devices.ComputerInfo().TotalPhysicalMemory;
                    return string.Format("{0:0.0} GB", bytes / (1024.0 * 1024 * 1024));
                }
            }
        }
    }

    /// <summary>
    /// ex.DisplayException(owner): the same as CommonUtils.DisplayException.
    /// </summary>
    public static class ExceptionExtensions
    {
        public static void DisplayException(this Exception ex)
        {
            CommonUtils.DisplayException(ex, null);
        }

        public static void DisplayException(this Exception ex, IWin32Window owner)
        {
            CommonUtils.DisplayException(ex, owner);
        }
    }
}

namespace DALRINOR.Common.Extensions
{
    /// <summary>
    /// Runs code on the thread that owns a control.
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>
        /// Runs the action on the control's thread: at once when already there (or the control
        /// has no window yet), else through Invoke when wait is set and BeginInvoke when not.
        /// </summary>
        public static void DoOnUIThread(this Control control, MethodInvoker action, bool wait = true)
        {
            if (control.InvokeRequired)
            {
                if (wait)
                {
                    control.Invoke(action);
                }
                else
                {
                    control.BeginInvoke(action);
                }
            }
            else
            {
                action();
            }
        }
    }
}

namespace DALRINOR.Common.WinForms
{
    /// <summary>
    /// The program's windows as platform-neutral code needs them.
    /// </summary>
    public static class PlatformUtils
    {
        /// <summary>The active form, else the last one opened (null when none is open).</summary>
        public static Form CurrentForm =>
            Form.ActiveForm ?? (Application.OpenForms.Count > 0 ? Application.OpenForms[Application.OpenForms.Count - 1] : null);
    }
}
