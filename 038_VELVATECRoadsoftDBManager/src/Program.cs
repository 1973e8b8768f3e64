/*
 * Starts the database manager's Windows Forms UI. Before anything else it logs unhandled
 * exceptions, brings user settings over from a previous install once, and deletes leftover
 * per-user settings folders. It then wires up the shared UI helpers and exception reporting, and
 * runs the main form. From then on, any settings property change schedules one delayed save on a
 * background thread, so a burst of changes ends in a single Save call.
 */
using System;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.View.Core;
using DALRINOR.Entity.View.WinForms;

namespace VELVATEC.Roadsoft.DBManager
{
	static class Program
	{
        /// <summary>
        /// Non-null while a delayed save is pending. It is the flag that keeps
        /// Settings_PropertyChanged to one pending save at a time, and the save callback clears it.
        /// </summary>
        private static System.Threading.ThreadStart _Settings_DelayedEventHandler;

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);

			Assembly entryAssembly = Assembly.GetEntryAssembly();
			if (entryAssembly == null)
			{
				Assembly executingAssembly = Assembly.GetExecutingAssembly();
			}

			// Registered before the settings and UI setup, so failures in those steps or in the
			// main form are also written to the log file.
			AppDomain.CurrentDomain.UnhandledException += CurrentDomain_UnhandledException;

            #region Settings Upgrade and Legacy Cleanup

            // CallUpgrade defaults to True, so a new settings file pulls values from the previous
            // version's settings and then turns the flag off. Both branches leave
            // ClearedLegacySettings true, so ClearOldSettings runs once per settings file.
            if (Properties.Settings.Default.CallUpgrade)
            {
                Properties.Settings.Default.Upgrade();
                Properties.Settings.Default.CallUpgrade = false;
                Properties.Settings.Default.Save();

                ClearOldSettings();
                Properties.Settings.Default.ClearedLegacySettings = true;
                Properties.Settings.Default.Save();
            }
            else if (!Properties.Settings.Default.ClearedLegacySettings)
            {
                ClearOldSettings();
                Properties.Settings.Default.ClearedLegacySettings = true;
                Properties.Settings.Default.Save();
            }

            // Subscribed only after the startup assignments and saves, so those writes do not
            // schedule an extra delayed save.
            Properties.Settings.Default.PropertyChanged += Settings_PropertyChanged;

            #endregion

            //Set up UI Helpers
            var helper = new UserInterfaceHelper();
            // The same helper instance backs both UIDBHelper and UIHelper.
            UIDBHelper.Helper = helper;
            UIHelper.Helper = helper;
            UIHelper.MessageBox = new UserInterfaceHelperNonAsync();

			PortableUtils.SetCreator(CommonUtils.Instance);
            CommonUtils.ExceptionApplicationName = "Database Manager";
            CommonUtils.ExceptionApplicationVersion = Utils.ReleaseVersion.ToString();

			Application.Run(new MainForm());
		}

        private static void ClearOldSettings()
		{
			try
			{
				// This is the folder that holds the current user config file. Going two levels up
				// gives the folder whose subfolders are scanned: for a config folder A\B\C, the
				// directories of A are listed.
				string localAppData = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);
				DirectoryInfo currentDir = new DirectoryInfo(localAppData);
				string[] appDirs = Directory.GetDirectories(Directory.GetParent(Directory.GetParent(localAppData).FullName).FullName);

				var hasCurrent = false;
				foreach (string dir in appDirs)
				{
					// ToLower makes the name match case-insensitive, so every app folder for this
					// program matches, whatever its suffix.
					if (dir.ToLower().Contains("velvatec.roadsoft.dbmanager"))
					{
						DirectoryInfo appDir = new DirectoryInfo(dir);

						foreach (DirectoryInfo subDir in appDir.GetDirectories())
						{
							if (subDir.FullName == currentDir.FullName)
							{
								hasCurrent = true;
							}
							else
							{
								// Removes each sibling folder except the current one, with all its
								// contents.
								subDir.Delete(true);
							}
						}

						// A matching folder that does not hold the current folder belongs to
						// another install, so it is deleted entirely.
						if (!hasCurrent)
						{
							appDir.Delete(true);
						}

						// Reset so the next matching app folder is judged on its own contents.
						hasCurrent = false;
					}
				}
			}
			catch (Exception ex)
			{
				// Any I/O or permission error stops the remaining cleanup. The error is only
				// traced, and startup continues.
				Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Removing old Settings folders: " + ex, typeof(Program).Name);
			}
		}

		/// <summary>
		/// The first change starts a one-second sleep on a background thread. Changes made during
		/// that wait return early, because the pending save will include them. When the sleep
		/// completes, the callback saves and clears the field, so the next change schedules a new
		/// save.
		/// </summary>
		static void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            //Only save the settings AFTER all changes have been processed, as trying to save While changing settings causes errors and recursion

            if (_Settings_DelayedEventHandler != null)
            {
                return;
            }

            _Settings_DelayedEventHandler = () =>
            {
                //Thread.Sleep needed to allow other threads to finish what they were doing before the settings are saved
                Thread.Sleep(1000);
            };

            AsyncCallback callbackSave = ar =>
            {
                Trace.WriteLine("Saving app.settings", typeof(Program).Name);
                Properties.Settings.Default.Save();
                _Settings_DelayedEventHandler = null;
            };

            // BeginInvoke runs the sleep delegate asynchronously and calls callbackSave when it
            // finishes.
            _Settings_DelayedEventHandler.BeginInvoke(callbackSave, null);
        }

        /// <summary>
        /// Builds one log entry: a separator, a timestamp, then one Type/Message/Stack block per
        /// exception, from the outermost to the innermost inner exception. A non-Exception object
        /// yields only the header.
        /// </summary>
        static void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e)
		{
			var exception = e.ExceptionObject as Exception;

			string errors = "-----------------------------------------------------------------------" + Environment.NewLine;
			errors += DateTime.Now.ToString() + Environment.NewLine;
			errors += "Unhandled Application Exception was caught by the StartupContext:" + Environment.NewLine;

			while (exception != null)
			{
				errors += "Type: " + exception.GetType().Name + Environment.NewLine +
						"Message: " + exception.Message + Environment.NewLine +
						"Stack: " + exception.StackTrace + Environment.NewLine;

				exception = exception.InnerException;
			}

			// LocalAppDataPath already ends with a separator and creates the folder if it is
			// missing, so the file name is appended directly.
			File.AppendAllText(Utils.LocalAppDataPath + "UnhandledExceptions.txt", errors);

			if (e.ExceptionObject != null) //This really shouldn't happen...
			{
				CommonUtils.DisplayException(e.ExceptionObject as Exception);
			}
		}
	}
}
