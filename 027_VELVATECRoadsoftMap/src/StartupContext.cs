/*
 * Runs the application's lifetime as a WinForms ApplicationContext. The constructor does one-time
 * setup, shows a splash window, and shows a login window owned by the splash. When the login
 * window closes, a successful login initializes the database-backed services, handles any forced
 * password change, and checks the framework and possibly the data under a progress indicator, then
 * opens the main window. A failed or cancelled login ends the message loop. When the main window
 * closes, its restart mode decides whether to go back to splash and login, reopen the main window,
 * or exit. The three form fields are shared state and are nulled after disposal, so handlers can
 * test which window is still alive.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DALRINOR.DockPanelSuite;
using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Entity.Storage;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.Core;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Common.DB;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Map.Properties;
using VELVATEC.Roadsoft.Shared;
using DALRINOR.Roadsoft.Shared.TSQL.PCL;
using DALRINOR.Common.Utils;
using DALRINOR.Common.WinForms;

namespace VELVATEC.Roadsoft.Map {
    /// <summary>
    /// Represents the main context of a Roadsoft.Map instance.
    /// </summary>
    /// <remarks>
    /// An instance of this object coordinates the user-interface, user-account, and user-settings bridging of the
    /// Roadsoft.Map application.
    /// </remarks>
    public class StartupContext : ApplicationContext {
        #region Fields

        #region Private
        /// <summary>
        /// Recreated on a hard restart. Its FormClosed handler disposes it and sets this field to
        /// null.
        /// </summary>
        SplashForm _SplashForm;
        /// <summary>
        /// Set by ShowMainForm and nulled after disposal in its FormClosed handler. ExitProgram and
        /// DoOnUIThread dereference it, so they work only while a main window exists.
        /// </summary>
        MainForm _MainForm;
        LoginForm _LoginForm;
        /// <summary>
        /// Non-null only while tracing is on; ToggleTrace uses null to tell which state is active,
        /// making repeated calls harmless.
        /// </summary>
        private TimestampableTextWriterTraceListener _TraceWriter;
        #endregion

        #endregion

        #region Constructors

        /// <summary>
        /// Constructs a new instance that represents a Roadsoft.Map application.
        /// </summary>
        public StartupContext() {
            // Runs before Current is assigned and before any form exists, so nothing it starts can
            // rely on Current or on a window.
            Bootstrap();
            Current = this;
            // Uses HideClose mode at first launch, whereas a hard restart creates the splash in
            // Topmost mode.
            _SplashForm = new SplashForm(SplashForm.Mode.HideClose);
            _SplashForm.FormClosed += _SplashForm_FormClosed;

            // The splash must exist and be shown first, because ShowLoginForm makes the login form
            // an owned form of it.
            _SplashForm.Show();

            // If the user has specified data-source, then just execute it.
            if (!Utils.CommandLineArgs.ServerName.IsNullOrEmpty()) {
                // Command-line values are written into the shared connection info before the login
                // form is constructed from it.
                Utils.ConnectionInfo.Server = Utils.CommandLineArgs.ServerName;
                Utils.ConnectionInfo.Password = "garbage";
                // A database name is applied only when a server name was also given; on its own it
                // is ignored.
                if (!Utils.CommandLineArgs.DbName.IsNullOrEmpty()) {
                    Utils.ConnectionInfo.Database = Utils.CommandLineArgs.DbName;
                }
            }

            // The constructor ends here; the rest of startup continues in _LoginForm_FormClosed
            // once the user finishes with the login window.
            ShowLoginForm();
        }
        #endregion

        #region Properties

        /// <summary>
        /// Returns the one and only self-instance of this type.
        /// </summary>
        public static StartupContext Current { get; private set; }

        #endregion

        #region Events

        /// <summary>
        /// Indicates the main-form has been loaded and is ready for whatever it needs to do before the user can continue to
        /// use it.
        /// </summary>
        public static event EventHandler ProgramLoaded;
        
        /// <summary>
        /// Indicaates the login-dialog has loaded and is ready for the user to login.
        /// </summary>
        public static event EventHandler LoginLoaded;
        #endregion

        #region Methods

        #region Public

        /// <summary>
        /// Requests the main form to reload, which lets it run its checks before quitting.
        /// </summary>
        public static void ExitProgram() {
            // Routes through the main form's reload handler with default arguments instead of
            // closing the form directly, so its own checks decide what happens next.
            Current._MainForm._ViewManager_MainFormReloadRequest(new ViewManager.ReloadRequestEventArgs());
        }

        /// <summary>
        /// Provides easy access to calling an action on the UI thread from any other thread.
        /// </summary>
        public static void DoOnUIThread(MethodInvoker action) {
            // Marshals through the main form, so callers must not use this before the main window
            // is shown or after it is disposed.
            Current._MainForm.DoOnUIThread(action, false);
        }

        protected virtual void OnProgramLoaded() {
            // Raised after every ShowMainForm, so subscribers see it again after each soft or hard
            // restart.
            ProgramLoaded?.Invoke(this, EventArgs.Empty);
        }
        private static void OnLoginLoaded() {
            // The method is static, so the sender is null; it is raised after each login form is
            // shown, including after a hard restart.
            LoginLoaded?.Invoke(null, EventArgs.Empty);
        }

        public static void AttemptLogin() {
            // Forwards to the open login form; _LoginForm is null once login has closed, so this
            // only works while that window is showing.
            Current._LoginForm.AttemptLogin();
        }

        #endregion

        #region Private

        /// <summary>
        /// Writes the whole exception chain to a log file, then shows the error, which also tears
        /// down every form and ends the message loop.
        /// </summary>
        private void CurrentDomain_UnhandledException(object sender, UnhandledExceptionEventArgs e) {
            var ex = e.ExceptionObject as Exception;

            // Log it to a file.
            var unhandledExceptionLog = "-----------------------------------------------------------------------" + Environment.NewLine + DateTime.Now + 
                                        Environment.NewLine + "Unhandled Application Exception was caught by the StartupContext:" + Environment.NewLine;
            // Walks the InnerException chain from outermost to innermost, writing one
            // Type/Message/Stack block for each. If ExceptionObject is not an Exception, only the
            // header is written.
            while(ex != null) {
                unhandledExceptionLog += "Type: " + ex.GetType().Name + Environment.NewLine + "Message: " + ex.Message + Environment.NewLine + "Stack: " +
                                         ex.StackTrace + Environment.NewLine;
                ex = ex.InnerException;
            }
            
            // Appends, so the file grows across runs; the path is built by plain concatenation and
            // relies on LocalAppDataPath ending in a separator.
            File.AppendAllText(CoreUtils.LocalAppDataPath + "UnhandledExceptions.txt", unhandledExceptionLog);

            if(e.ExceptionObject != null)
                DisplayException(e.ExceptionObject as Exception);
        }

        /// <summary>
        /// Invoked when the LoginForm has closed.
        /// </summary>
        private void _LoginForm_FormClosed(object sender, FormClosedEventArgs e) {
            // The finally block closes the splash on every path, including the early returns
            // below.
            try {
                // The flags are copied before Dispose so they can still be used after the form is
                // gone.
                bool createdNewDb = _LoginForm.CreatedNewDB;
                bool passwordExpired = _LoginForm.PasswordExpired;
                bool emptyFWDataFolder = _LoginForm.EmptyFWDataFolder;
                _LoginForm.Dispose();
                _LoginForm = null;
                // An ID of -1 is treated as no logged-in user, so the application exits without
                // building any services.
                if(Utils.UserInfo.ID == -1) {
                    ExitThread();
                    return;
                } else {
                    //create entity context
                    EntityStorageManager.Initialize(new CustomFieldDBContext(CoreUtils.GlobalUserInfo.ConnectionInfo, TsqlLanguageService.Current));

                    //Register Point-On-Span and Span-On-Span strategies for use in applying Scoping Objects.
                    PointOnSpanStrategy.Register();
                    // These registrations run after every successful login, including each login
                    // that follows a hard restart.
                    SpanOnSpanStrategy.Register();

                    //SharedUtils depends directly on SharedDAL to generate new IDs.
                    SharedDAL.OM = new DAL(CoreUtils.GlobalUserInfo.ConnectionInfo, TsqlLanguageService.Current);

                    //SharedUtils should refresh when a new connection is instantiated.
                    SharedUtils.Initialize();

                    _SplashForm.Refresh(); // For some reason, allows the splash to show again.
                    // No longer topmost, so the password dialog and later windows can appear above
                    // the splash.
                    _SplashForm.TopMost = false;

                    // A password prompt is shown when the password has expired or a new database
                    // was just created; both operands are plain bools, so the non-short-circuit |
                    // gives the same result as ||.
                    if(passwordExpired | createdNewDb) {
                        string newPassword = UserPasswordChangeForm.ChangePassword();
                        // When password rules are off, the value returned by the dialog is neither
                        // checked nor stored.
                        if(Utils.UserInfo.PasswordRulesEnabled) {
                            // An empty result from the dialog is treated as cancellation and ends
                            // the application.
                            if(newPassword.IsNullOrEmpty())  //Check for user selecting to cancel password change and close Roadsoft
                            {
                                ExitThread();
                                return;
                            }

                            var dbConnection = Utils.UserInfo.ConnectionInfo;
                            // The new password is stored before the change record is written, and
                            // the same user name is logged as both the changed and the changing
                            // account.
                            PasswordAgeValidator.StoreNewPassword(dbConnection, Utils.UserInfo.UserName, newPassword);
                            AccessChangeLogWriter.AddPasswordChangeRecord(dbConnection, Utils.UserInfo.UserName, Utils.UserInfo.UserName);
                        }
                    }

                    //Next, check empty and exists FrameworkData folders and perform the appropriate actions when needed
                    if(emptyFWDataFolder) {
                        // Failure to empty the folder is only traced; startup continues
                        // regardless.
                        try {
                            if(Directory.Exists(SharedUtils.FrameworkDataLocalFolder))
                                SharedUtils.EmptyFolder(SharedUtils.FrameworkDataLocalFolder);
                        }
                        catch (Exception ex) {
                            Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Emptying FWDataFolder: " + ex.ToHumanReadableString(), "StartupContext");
                        }
                    }

                    // The progress display is placed just below the splash window (its Top plus
                    // Height) and stays active through validation and main form creation.
                    using (new ProgressHelper("Roadsoft Startup", _SplashForm.Top + _SplashForm.Height, _SplashForm))
                    {
                        //Checks to verify that the correct Roadsoft framework is installed in the database.
                        if (!StartupIntegrity.EnsureHasValidFramework(_SplashForm)) {
                            // An invalid framework ends the application; the finally block still
                            // closes the splash.
                            ExitThread();
                            return;
                        }

                        var distInfo = new DistributionInfo();

                        //Only check data if not state, i.e. if county
                        if (distInfo.FrameworkVersionInfo.JurisdictionType != DALRINOR.Roadsoft.Shared.PCL.FWJurisdictionType.State)
                        {
                            // Reads the last validation time with NOLOCK, so the query does not
                            // wait on locks held by other sessions.
                            string dateString = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, "SELECT LastValidation FROM dbo.DBDataValidation WITH (NOLOCK)", null).ToSafeString();
                            bool performDataValidation = false;
                            DateTime result = DateTime.MinValue;
                            // If parsing fails (null, empty or unreadable text), result is
                            // DateTime.MinValue, so the elapsed time exceeds one day and the
                            // checks run. For example, a timestamp 30 hours old gives 30h > 24h
                            // and validates, while one 2 hours old skips.
                            DateTime.TryParse(dateString, out result);
                            if (DateTime.Now - result > TimeSpan.FromDays(1)) {
                                performDataValidation = true;
                            }
                            if (performDataValidation)
                            {
                                ValidateDataUtils.PerformDataChecks(_SplashForm);
                            }
                        }

                        // From here the main form's closing drives _MainForm_FormClosed, which
                        // decides what follows.
                        ShowMainForm();
                    }
                }
            }
            catch (Exception ex) {
                // Shown over whichever window is still alive; DisplayException disposes all forms
                // and ends the message loop.
                DisplayException(ex);
                this.ExitThread();
            }
            finally {
                // The splash may already be null here, since DisplayException or its own
                // FormClosed handler clears it; closing it triggers _SplashForm_FormClosed, which
                // disposes it and sets it to null.
                if (_SplashForm != null)
                    _SplashForm.Close();
            }
        }


        /// <summary>
        /// Invoked when the main form of the program closes and we need to figure out what to do next.
        /// </summary>
        private void _MainForm_FormClosed(object sender, FormClosedEventArgs e) {
            try {
                // Read before the form is disposed below.
                var restartMode = _MainForm.RestartMode;

                using(new ProgressHelper("Disposing of Main Form Objects...")) {
                    // Plugins are disposed only when they exist and are not already disposed or in
                    // the middle of disposing.
                    if(Utils.Plugins != null && !Utils.Plugins.IsDisposed && !Utils.Plugins.IsDisposing)
                        Utils.Plugins.Dispose();

                    if(Utils.ViewManager != null)
                        Utils.ViewManager.Dispose();

                    // Unsubscribed before Dispose so this handler cannot be entered again for the
                    // same form.
                    _MainForm.FormClosed -= _MainForm_FormClosed;
                    _MainForm.Dispose();
                    _MainForm = null;
                }

                // A hard restart repeats the full splash and login sequence, and the next login
                // reinitializes every database-backed service.
                if(restartMode == RestartMode.HardRestart) {
                    _SplashForm = new SplashForm(SplashForm.Mode.Topmost);
                    _SplashForm.FormClosed += _SplashForm_FormClosed;
                    _SplashForm.Show();
                    ShowLoginForm();
                } else if(restartMode == RestartMode.SoftRestart) {
                    // A soft restart reruns the data checks with no owner window unless
                    // SkipValidation was set; the flag is then reset, so a skip applies to one
                    // restart only.
                    if(!ValidateDataUtils.SkipValidation) {
                        ValidateDataUtils.PerformDataChecks(null);
                    }
                    ValidateDataUtils.SkipValidation = false;
                    ShowMainForm();
                } else if(restartMode == RestartMode.NoRestart) {
                    ExitThread();
                } else {
                    // Any other restart mode lands in the catch below, which shows the error and
                    // exits.
                    throw new MapException("Unhandled restart-mode encountered: " + restartMode);
                }
            } catch(Exception ex) {
                DisplayException(ex);
                ExitThread();
            }
        }

        /// <summary>
        /// Schedules work only when DelayedEvent reports false for this key. The 2000 ms action
        /// captures this call's e, so only the property that started the schedule is checked for
        /// tracing, while Save persists all settings.
        /// </summary>
        private void Settings_PropertyChanged(object sender, PropertyChangedEventArgs e) {
                       
            var name = "AppSettingsSave";
            if(!DALRINOR.Common.DelayedEventHandler.DelayedEvent(this, name)) {
                DelayedEventHandler.DelayedEvent(this, name, SynchronizationContext.Current, 2000, () => {
                    // Both property names lead to ToggleTrace, which itself reads only the
                    // TraceEnabled setting.
                    if(e.PropertyName.Equals("TraceEnabled", StringComparison.OrdinalIgnoreCase))
                        ToggleTrace();
                    if(e.PropertyName.Equals("LTSTraceEnabled", StringComparison.OrdinalIgnoreCase))
                        ToggleTrace();
                    Trace.WriteLine("Saving app.settings:", typeof(StartupContext).Name);
                    Settings.Default.Save();
                });
            }
        }

        /// <summary>
        /// Setting the field to null lets DisplayException and the finally block in
        /// _LoginForm_FormClosed skip an already closed splash.
        /// </summary>
        private void _SplashForm_FormClosed(object sender, FormClosedEventArgs e) {
            _SplashForm.Dispose();
            _SplashForm = null;
        }

        private void _SqlDBLoginForm_RequestDefaultPasswords(RequestDefaultPasswordsEventArgs e) {
            try {
                // Any failure here goes through DisplayException, which closes all forms and ends
                // the application.
                var encyptedPws = CoreUtils.GetRSUserPasswords();
                // Select is deferred, so decryption actually runs inside AddRange, and errors
                // thrown there still reach the catch.
                var pws         = encyptedPws.Select(crypt => Security.ReversableDecrypt("DECRYPTION_KEY_PLACEHOLDER", crypt));
                e.Passwords.AddRange(pws);
            }
            catch (Exception ex) {
                DisplayException(ex);
            }
        }

        /// <summary>
        /// Performs some basic initialization that should occur before the user-interface is shown to the user.
        /// </summary>
        private void Bootstrap() {
            // The view manager is passed as a lambda because Utils.ViewManager is read when it is
            // needed, not now, before any main window exists.
            EntityMirrorArchitecture.Initialize(
                new Core.Forms.RoadsoftUserInterfaceHelper(() => Utils.ViewManager),
                 new Core.EntityMirroring.EntityMirrorModuleProviderManager(),
                 TsqlLanguageService.Current);

            SharedRoadsoftUtils.SharedUtils = new SharedUtilsAccess();

            UIDBHelper.Helper = RoadsoftUIHelper.Helper;
            UIHelper.Helper = RoadsoftUIHelper.Helper;
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // Starts tracing from the saved setting before any window opens, so startup itself can
            // be traced.
            ToggleTrace();



            var transactionLevels = Enum.GetValues(typeof(System.Transactions.IsolationLevel)).Cast<System.Transactions.IsolationLevel>().ToArray();

            // After ApplicationSettingsBase.Upgrade copies the previous version's user settings,
            // CallUpgrade is saved as false so the migration happens once per install.
            if(Settings.Default.CallUpgrade) {
                Settings.Default.Upgrade();
                Settings.Default.CallUpgrade = false;
                Settings.Default.Save();

                ClearOldSettings();
                Settings.Default.ClearedLegacySettings = true; //Don't need to clear them again next time the user logs in after an upgrade.
                Settings.Default.Save();
            } else if(!Settings.Default.ClearedLegacySettings) {
                // Installs that never went through an upgrade still get legacy folders cleared
                // exactly once.
                ClearOldSettings();
                Settings.Default.ClearedLegacySettings = true;
                Settings.Default.Save();
            }

            // Subscribed only after the upgrade and cleanup saves, so those changes do not trigger
            // the delayed save handler.
            Settings.Default.PropertyChanged += Settings_PropertyChanged;

            // Setup lookup options for SmartPropertyGrid
            DALRINOR.SmartPropertyGrid.SmartPropertyGridExtensions.ApplicationSettings.DisplayLookupEditHyperlinks = true;

            //Assign the theme the user last selected.
            ThemeUtils.DockPanelTheme = Settings.Default.DockPanelTheme;
        }

        private void ClearOldSettings() {
            //Remove all settings versions that do not match the current.
            try {
                // Directory of the per-user config file for the running version; two levels up is
                // the folder that holds the per-executable settings folders.
                string currentPath = Path.GetDirectoryName(ConfigurationManager.OpenExeConfiguration(System.Configuration.ConfigurationUserLevel.PerUserRoamingAndLocal).FilePath);

                DirectoryInfo currentDI = new DirectoryInfo(currentPath);
                string userFolder = System.IO.Directory.GetParent(System.IO.Directory.GetParent(currentPath).FullName).FullName;

                string[] directories = System.IO.Directory.GetDirectories(userFolder);
                bool deleteRequested = false;
                foreach (string di in directories) {
                    // Case-insensitive substring match, so every settings folder for this
                    // executable is treated alike.
                    if (di.ToLower().Contains("velvatec.roadsoft.map.exe")) {
                        DirectoryInfo mapfolder = new DirectoryInfo(di);
                        // Inside each matching folder, every version subfolder except the current
                        // one is deleted recursively.
                        foreach (DirectoryInfo sub in mapfolder.GetDirectories()) {
                            if (sub.FullName == currentDI.FullName) {
                                deleteRequested = true;
                                continue;
                            }
                            sub.Delete(true);
                        }
                        // A matching folder that does not contain the current version folder is
                        // deleted entirely; the flag is reset for the next folder.
                        if (!deleteRequested) {
                            mapfolder.Delete(true);
                        }
                        deleteRequested = false;
                    }
                }
            } catch (Exception ex) {
                // The first IO error stops the remaining cleanup but is only traced, so startup
                // continues.
                Trace.WriteLine("Swallowed exception (" + ex.GetType().Name + ") Removing old Settings folders: " + ex.ToString(), "StartupContext");
            }
        }

        /// <summary>
        /// Displays a nice informative form on the user's screen for the specified exception.
        /// </summary>
        private void DisplayException(Exception ex) {
            // Chooses the owner window in order of preference: login, then splash, then main,
            // skipping any that are null or disposed.
            Form formToComeUpWith = null;

            if(_LoginForm != null && !_LoginForm.IsDisposed)
                formToComeUpWith = _LoginForm;
            else if(_SplashForm != null && !_SplashForm.IsDisposed)
                formToComeUpWith = _SplashForm;
            else if(_MainForm != null && !_MainForm.IsDisposed)
                formToComeUpWith = _MainForm;

            DALRINOR.Common.Utils.CommonUtils.DisplayException(ex, formToComeUpWith);

            // After the message is shown, every form is disposed and the message loop ended, so
            // any exception that reaches here ends the application.
            if(_LoginForm != null) {
                _LoginForm.Dispose();
                _LoginForm = null;
            }

            if(_SplashForm != null) {
                _SplashForm.Dispose();
                _SplashForm = null;
            }
            
            if(_MainForm != null) {
                _MainForm.Dispose();
                _MainForm = null;
            }
            ExitThread();
        }

        private void ShowLoginForm() {
            // Show the login form
            _LoginForm = new LoginForm(Utils.ConnectionInfo, Utils.UserInfo);
            // Owned by the splash so the login window stays above it.
            _SplashForm.AddOwnedForm(_LoginForm);
            _LoginForm.FormClosed += _LoginForm_FormClosed;
            // Default passwords are supplied only when the login form asks for them.
            _LoginForm.RequestDefaultPasswords += _SqlDBLoginForm_RequestDefaultPasswords;
            _LoginForm.Show();
            OnLoginLoaded();
        }

        private void ShowMainForm() {
            // Show the main window
            _MainForm = new MainForm();
            _MainForm.FormClosed += _MainForm_FormClosed;
            _MainForm.Show();
            OnProgramLoaded();
        }

        private void ToggleTrace() {
            // Turning tracing on is idempotent: an existing listener returns early, so repeated
            // setting changes never add a second one.
            if(Settings.Default.TraceEnabled) {
                if(_TraceWriter != null)
                    return; //Already done.

                _TraceWriter = new TimestampableTextWriterTraceListener(CoreUtils.TraceLogPath);
                // Adds DateTime to the listener's existing output options rather than replacing
                // them.
                _TraceWriter.TraceOutputOptions |= TraceOptions.DateTime;
                // AutoFlush is process-wide and is left on after tracing is turned off.
                Trace.AutoFlush = true;
                Trace.Listeners.Add(_TraceWriter);
                Trace.WriteLine("****StartTrace****", typeof(StartupContext).Name);
            } else {
                if(_TraceWriter == null)
                    return; //Already done.

                Trace.Listeners.Remove(_TraceWriter);

                //Flush before disposing, otherwise trace-data is lost when tracing is enabled-then-disabled.
                _TraceWriter.Flush();
                _TraceWriter.Dispose();
                _TraceWriter = null;
            }
        }
        #endregion

        #endregion
    }
}
