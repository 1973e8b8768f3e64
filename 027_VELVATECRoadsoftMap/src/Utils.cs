using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

using LorlaRel.RENNORIX.WinForms;

using DALRINOR.Common;
using DALRINOR.Common.Extensions;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.PCL.Security;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.Roadsoft.Shared.TSQL.PCL.DataAccess;
using DALRINOR.Entity.Storage;
using DALRINOR.ExceptionHandling.WinForms;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using Microsoft.SqlServer.MessageBox;

namespace VELVATEC.Roadsoft.Map
{
  /// <summary>
  /// Utility class containing properties, methods, and events that are used
  /// quite often across the RoadsoftMap assembly.
  /// </summary>
  public static class Utils
  {

    #region Fields

    // cached values used for performance
    private static string _TechSupportInfo = string.Empty;
    private static string _ReleaseVersionString = string.Empty;

    /// <summary>
    /// Holds the release version of Roadsoft read from the map assembly.
    /// </summary>
    private static Version _ReleaseVersion;

    /// <summary>
    /// Will contain the command line arguments to the Map launcher.
    /// </summary>
    private static CommandLineArguments _CommandLineArguments;

    /// <summary>
    /// Holds the singleton instance of the ViewManager class that manages all
    /// map layers in the current application session.
    /// </summary>
    private static ViewManager _MasterViewManager;

    /// <summary>
    /// Holds a reference to the current View.
    /// </summary>
    private static VELVATEC.Roadsoft.Core.View _CurrentView;

    /// <summary>
    /// Holds a reference to the current RoadMapLayer within the ViewManager.
    /// This is only updated when we get notification from the ViewManager that
    /// the value has been updated.
    /// </summary>
    private static RoadMapLayer _RoadLayer;

    /// <summary>
    /// Holds a reference to the current LinearMarkMapLayer within the ViewManager.
    /// This is only updated when we get notification from the ViewManager that
    /// the value has been updated.
    /// </summary>
    private static LinearMarkMapLayer _LMarkLayer;

    /// <summary>
    /// Holds a reference to the current PluginManager that client code can use
    /// to gain knowledge of the plugin assemblies that were loaded.
    /// </summary>
    private static PluginManager _PluginsManager;

    /// <summary>
    /// This is the connection information.
    /// </summary>
    private static SqlDBConnectionInfo _MasterConnectionInfo = null;

    /// <summary>
    /// This is the user information.
    /// </summary>
    private static RSUserInfo _MasterRSUserInfo = null;

    /// <summary>
    /// A specialized structure containing settings specific to a signle user's session
    /// with Roadsoft.
    /// </summary>
    private static UserSessionInfo _UserSessionInfo;

    private static bool? _IgnoreVersionDifferences = null;

    #endregion Fields

    #region Constructors
    #endregion Constructors

    #region Methods

    /// <summary>
    /// We need to track the current layers of the current view.
    /// </summary>
    private static void MapLayers_ListChanged(object sender, ListChangedEventArgs e)
    {
      // Any change to the list re-resolves both layers. The "as" casts give null when a layer is
      // absent or of another type, and the setters ignore an unchanged instance, so the saved
      // attribute is applied only when the layer object actually changes.
      var roadMapLayer = _CurrentView.MapLayers[RoadsoftLayerType.Road] as RoadMapLayer;
      RoadLayer = roadMapLayer;

      var linearMarkMapLayer = _CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking] as LinearMarkMapLayer;
      LinearMarkLayer = linearMarkMapLayer;
    }

    /// <summary>
    /// If the properties change, then update the ones the user persists.
    /// </summary>
    private static void _MasterConnectionInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (Properties.Settings.Default.RSServer != _MasterConnectionInfo.Server)
      {
        Properties.Settings.Default.RSServer = _MasterConnectionInfo.Server;
      }

      if (Properties.Settings.Default.RSDatabase != _MasterConnectionInfo.Database)
      {
        Properties.Settings.Default.RSDatabase = _MasterConnectionInfo.Database;
      }

      // The password is stored encrypted with RSUser as the key. ConnectionInfo decrypts it with
      // the same key, so the two must stay paired. The comparison is done on the encrypted form
      // because that is what the setting holds.
      string v = Security.ReversableEncrypt(Properties.Settings.Default.RSUser, _MasterConnectionInfo.Password);

      if (Properties.Settings.Default.RSUserPassword != v)
      {
        Properties.Settings.Default.RSUserPassword = v;
      }
    }

    /// <summary>
    /// If the properties change, then update the ones the user persists.
    /// </summary>
    private static void _MasterRSUserInfo_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // A blank or whitespace-only user name is never persisted, and no password is stored for it.
      if (!string.IsNullOrEmpty(_MasterRSUserInfo.UserName.Trim()))
      {
        if (Properties.Settings.Default.UserName != _MasterRSUserInfo.UserName)
        {
          Properties.Settings.Default.UserName = _MasterRSUserInfo.UserName;
        }
      }

      if (!string.IsNullOrEmpty(_MasterRSUserInfo.UserName.Trim()))
      {
        // The password is encrypted with the user name as the key. A later name change therefore
        // changes the stored value.
        string p = Security.ReversableEncrypt(_MasterRSUserInfo.UserName, _MasterRSUserInfo.Password);
        if (Properties.Settings.Default.UserPassword != p)
        {
          Properties.Settings.Default.UserPassword = p;
        }
      }
    }

    /// <summary>
    /// If the PluginManager is disposed, then let's remove our reference to it.
    /// </summary>
    private static void _PluginsManager_Disposed(object sender, EventArgs e)
    {
      // The handler is removed before the reference is dropped, so the disposed manager holds no
      // path back into this class.
      _PluginsManager.Disposed -= new EventHandler(_PluginsManager_Disposed);
      _PluginsManager = null;
    }

    private static void _LinearMarkLayer_SelectByAttributeChanged(object sender, EventArgs e)
    {
      Properties.Settings.Default.LastLMarkSelectByAttribute = _LMarkLayer.SelectByAttribute;
    }

    private static void _RoadLayer_SelectByAttributeChanged(object sender, EventArgs e)
    {
      Properties.Settings.Default.LastRoadSelectByAttribute = _RoadLayer.SelectByAttribute;
    }

    /// <summary>
    /// If the ViewManager is disposed, then let's remove our reference to it.
    /// </summary>
    private static void _MasterViewManager_Disposed(object sender, EventArgs e)
    {
      // The handler is removed before the reference is dropped, as for the plugin manager.
      _MasterViewManager.Disposed -= new EventHandler(_MasterViewManager_Disposed);
      _MasterViewManager = null;
    }

    /// <summary>
    /// Track the ViewManager's current view.
    /// </summary>
    private static void _MasterViewManager_CurrentViewChanged(object sender, EventArgs e)
    {
      CurrentView = _MasterViewManager.CurrentView;
    }

    private static void _MasterViewManager_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      // The two branches compare names differently. Both ignore case.
      if (e.PropertyName.Equals("LastBackupRestorePath", StringComparison.OrdinalIgnoreCase))
      {
        Properties.Settings.Default.LastBackupRestorePath = _MasterViewManager.LastBackupRestorePath;
      }
      else if (e.PropertyName.EqualsIgnoreCase("StickySelectionMode"))
      {
        Properties.Settings.Default.StickyMode = _MasterViewManager.StickySelectionMode;
      }
    }

    #endregion Methods

    #region Properties

    /// <summary>
    /// Gets the command line arguments that were passed into the first entry point
    /// of the application (in the Map Launcher).
    /// </summary>
    internal static CommandLineArguments CommandLineArgs
    {
      [DebuggerStepThrough]
      get { return _CommandLineArguments; }
    }

    internal static SqlDBConnectionInfo ConnectionInfo
    {
      get
      {
        if (_MasterConnectionInfo == null)
        {
          // The connection is built once from saved settings, and its PropertyChanged handler
          // keeps those settings in step from then on.
          _MasterConnectionInfo = new SqlDBConnectionInfo(
            Properties.Settings.Default.RSServer,
            Properties.Settings.Default.RSDatabase,
            Properties.Settings.Default.RSUser,
            Security
              .ReversableDecrypt(
                Properties.Settings.Default.RSUser,
                Properties.Settings.Default.RSUserPassword)
            );

          _MasterConnectionInfo.PropertyChanged += new PropertyChangedEventHandler(_MasterConnectionInfo_PropertyChanged);
        }

        return _MasterConnectionInfo;
      }
    }

    private static VELVATEC.Roadsoft.Core.View CurrentView
    {
      get { return _CurrentView; }
      set
      {
        if (_CurrentView != null)
        {
          // Only the current view's layer list may drive the tracked layers, so the old view's
          // handler is removed before switching.
          _CurrentView.MapLayers.ListChanged -= new ListChangedEventHandler(MapLayers_ListChanged);
        }
        _CurrentView = value;
        // Both layers are cleared before the new view is read, so the old view's layers always
        // lose their handlers, even when the new view is null or lacks those layers.
        RoadLayer = null;
        LinearMarkLayer = null;
        if (_CurrentView != null)
        {
          _CurrentView.MapLayers.ListChanged += new ListChangedEventHandler(MapLayers_ListChanged);
          var roadMapLayer = _CurrentView.MapLayers[RoadsoftLayerType.Road] as RoadMapLayer;
          RoadLayer = roadMapLayer;

          var linearMarkMapLayer = _CurrentView.MapLayers[RoadsoftLayerType.LinearPavementMarking] as LinearMarkMapLayer;
          LinearMarkLayer = linearMarkMapLayer;
        }
      }
    }

    /// <summary>
    /// Gets the plugin manager that is responsible for managing plugin dependent operations
    /// as well as housing the plugin assemblies that were loaded.
    /// </summary>
    public static PluginManager Plugins
    {
      [DebuggerStepThrough]
      get { return _PluginsManager; }
    }

    /// <summary>
    /// Gets the version of Roadsoft that was shipped.  This information is embedded into
    /// the version build fields of the assembly.
    /// </summary>
    internal static Version ReleaseVersion
    {
      get
      {
        // Reading the assembly attribute is cached. A missing attribute throws on every read,
        // because nothing gets cached.
        if (_ReleaseVersion == null)
        {
          Assembly a = CoreUtils.VELVATECRoadsoftMapAssembly;
          var ra = a.GetAttribute<ApplicationReleaseVersionAttribute>();
          if (ra == null)
          {
            throw new MapException("No ReleaseVersionAttribute found!?");
          }
          _ReleaseVersion = ra.Version;
        }
        return _ReleaseVersion;
      }
    }

    internal static string ReleaseVersionString
    {
      get
      {
        // The cache test is for an empty string, so an empty result would be rebuilt on every
        // read.
        if (string.IsNullOrEmpty(_ReleaseVersionString))
        {
          Assembly a = CoreUtils.VELVATECRoadsoftMapAssembly;
          var ra = a.GetAttribute<ApplicationReleaseVersionAttribute>();
          if (ra == null)
          {
            throw new MapException("No ReleaseVersionAttribute found!?");
          }
          // The depth is 3 when the revision is above zero and 2 otherwise. A version with
          // revision 0 therefore gets two fields, and one with revision 4 gets three.
          int revDepth = (ra.Version.Revision > 0) ? 3 : 2;
          _ReleaseVersionString = ra.ToString(revDepth);
        }
        return _ReleaseVersionString;
      }
    }

    /// <summary>
    /// Holds a reference to the current LinearMarkMapLayer within the ViewManager.
    /// This is only updated when we get notification from the ViewManager that
    /// the value has been updated.
    /// </summary>
    public static LinearMarkMapLayer LinearMarkLayer
    {
      [DebuggerStepThrough]
      get { return _LMarkLayer; }
      set
      {
        if (_LMarkLayer != value)
        {
          if (_LMarkLayer != null)
          {
            _LMarkLayer.SelectByAttributeChanged -= new EventHandler(_LinearMarkLayer_SelectByAttributeChanged);
          }

          _LMarkLayer = value;

          if (_LMarkLayer != null)
          {
            _LMarkLayer.SelectByAttributeChanged += new EventHandler(_LinearMarkLayer_SelectByAttributeChanged);
            // The handler is attached first, so if this assignment raises
            // SelectByAttributeChanged, the handler only writes the same saved value back.
            _LMarkLayer.SelectByAttribute = Properties.Settings.Default.LastLMarkSelectByAttribute;
          }
        }
      }
    }

    /// <summary>
    /// Holds a reference to the current RoadMapLayer within the ViewManager.
    /// This is only updated when we get notification from the ViewManager that
    /// the value has been updated.
    /// </summary>
    public static RoadMapLayer RoadLayer
    {
      [DebuggerStepThrough]
      get { return _RoadLayer; }
      set
      {
        if (_RoadLayer != value)
        {
          if (_RoadLayer != null)
          {
            _RoadLayer.SelectByAttributeChanged -= new EventHandler(_RoadLayer_SelectByAttributeChanged);
          }
          _RoadLayer = value;
          if (_RoadLayer != null)
          {
            _RoadLayer.SelectByAttributeChanged += new EventHandler(_RoadLayer_SelectByAttributeChanged);
            // The same order as the linear-mark layer: subscribe, then restore the last saved
            // attribute.
            _RoadLayer.SelectByAttribute = Properties.Settings.Default.LastRoadSelectByAttribute;
          }
        }
      }
    }

    /// <summary>
    /// Gets the technical support contact information, which depends on
    /// the region of the current framework version.
    /// </summary>
    internal static string TechSupportInfo
    {
      get
      {
        // The chosen text is cached for the rest of the session, so a later change to the
        // framework version info is not reflected.
        if (string.IsNullOrEmpty(_TechSupportInfo))
        {
          if (CoreDBUtils.CurrentFWVersionInfo.IsRenteno)
          {
            _TechSupportInfo = "555-0100 or support@helpdesk.example";
          }
          else
          {
            _TechSupportInfo = "555-0100 or support-us@helpdesk.example";
          }
        }
        return _TechSupportInfo;
      }
    }

    /// <summary>
    /// Gets the current user's information.
    /// </summary>
    internal static RSUserInfo UserInfo
    {
      get
      {
        if (_MasterRSUserInfo == null)
        {
          // The user name comes from settings. The password is not restored here.
          _MasterRSUserInfo = new RSUserInfo();
          _MasterRSUserInfo.UserName = Properties.Settings.Default.UserName;
          _MasterRSUserInfo.PropertyChanged += new PropertyChangedEventHandler(_MasterRSUserInfo_PropertyChanged);
        }
        return _MasterRSUserInfo;
      }
    }

    /// <summary>
    /// Gets the current session information class.
    /// </summary>
    public static UserSessionInfo UserSessionInfo
    {
      get { return _UserSessionInfo; }
    }

    /// <summary>
    /// Gets the singleton instance of the ViewManager class.
    /// </summary>
    public static ViewManager ViewManager
    {
      [DebuggerStepThrough]
      get { return _MasterViewManager; }
    }

    #endregion Properties

    #region Internal Methods

    internal static void HandleMapLayerFileDrop(Control owner, DragEventArgs e)
    {
      // Drops are ignored while no usable ViewManager exists.
      if (ViewManager == null || ViewManager.IsDisposing || ViewManager.IsDisposed)
      {
        return;
      }

      //files dnd.
      if (e.Data.GetDataPresent(DataFormats.FileDrop))
      {
        Array df = (Array)e.Data.GetData(DataFormats.FileDrop);

        if (df == null)
          return;

        // Names are trimmed and lowercased so they compare with the lowercased format extensions.
        // Path.GetExtension keeps the leading dot, so a format extension only matches if it
        // includes the dot.
        IEnumerable<string> items =
          from df1
            in df.Cast<string>()
          select df1.Trim().ToLower();

        IEnumerable<FileLayerFormat> fileMapLayerFormats = FileLayerFormat.GetLayerFormats();

        // Every file is paired with every format. A file whose extension matches several formats
        // appears once for each match.
        var desiredFileFormats =
          from df1 in items
          from df2 in fileMapLayerFormats
          select new { file = df1, format = df2 }
            into a
            where a.format.Extensions.Any(ext => ext.Trim().ToLower().Equals(Path.GetExtension(a.file)))
            select a.file;

        // preserve cursor
        Cursor owningCursor = owner.Cursor;

        try
        {
          // Count() runs the whole query. The early return still passes through finally, so the
          // cursor is restored.
          if (desiredFileFormats.Count() == 0)
          {
            return;
          }

          owner.Cursor = Cursors.WaitCursor;
          // The query is deferred and is evaluated again by AddExternalLayers.
          AddLayerForm.AddExternalLayers(desiredFileFormats, Utils.ViewManager);
        }
        finally
        {
          // restore cursor
          owner.Cursor = owningCursor;
        }
      }
    }

    /// <summary>
    /// Given an array of command line arguments, attempt to load and initialize
    /// those arguments.
    /// </summary>
    /// <param name="args"></param>
    internal static bool InitializeCommandLineArgs(string[] args)
    {
      try
      {
        if (args == null)
        {
          // This exception is caught below. Null input is shown to the user and reported as false,
          // never thrown to the caller.
          throw new ArgumentNullException("args", "Parameter 'args' can not be null.");
        }
        _CommandLineArguments = new CommandLineArguments(args);

        // The debug flag from the command line is copied into CoreUtils for use elsewhere.
        CoreUtils.VELVATECDebug = _CommandLineArguments.TDGDBG;
        return true;
      }
      catch (Exception ex)
      {
        StaticDisplayException(ex);
      }
      return false;
    }

    /// <summary>
    /// Initializes the plugins of the singleton plugin manager instance.  The master
    /// connection info, user info and view manager must not be null before this is called.
    /// </summary>
    internal static void InitializePluginManager()
    {
      if (_MasterConnectionInfo == null)
      {
        throw new MapException("Unable to initialize PluginManager : Master Connection Info is null!");
      }
      if (_MasterRSUserInfo == null)
      {
        throw new MapException("Unable to initialize PluginManager : Master RSUser Info is null!");
      }
      if (_MasterViewManager == null)
      {
        throw new MapException("Unable to initialize PluginManager : Master ViewManager is null!");
      }

      // The three checks above make this method valid only after InitializeViewManager has run.
      Plugins.InitializePlugins(_MasterViewManager);
    }

    /// <summary>
    /// If the master ViewManager instance has not been created, then create it.
    /// It also initializes the members.
    /// </summary>
    /// <remarks>
    /// NOTE: This is intended to be called before the pluginmanager is initialized
    /// </remarks>
    /// <param name="invokerForm">The OwnerForm to expose to the ViewManager.</param>
    internal static void InitializeViewManager(Form invokerForm, DRAROVEL_ViewerWnd viewer)
    {
      // Only the first call does anything. Later calls ignore their form and viewer.
      if (_MasterViewManager != null)
      {
        return;
      }

      string distUnits = Properties.Settings.Default.ReferenceDistanceUnits;

      // Reading UserInfo and ConnectionInfo here creates both masters, which
      // InitializePluginManager later requires to be non-null.
      _UserSessionInfo = new UserSessionInfo(UserInfo, ConnectionInfo);

      // The plugin manager must exist before the ViewManager, because its LoadedPluginsInfo is
      // passed to the ViewManager's constructor.
      _PluginsManager = new PluginManager(CoreUtils.GlobalUserInfo.IsPowerUser);
      Plugins.Disposed += new EventHandler(_PluginsManager_Disposed);

      _MasterViewManager = new ViewManager(
        invokerForm,
        viewer,
        Plugins.LoadedPluginsInfo,
        distUnits,
        _UserSessionInfo);

      // Saved values are restored before PropertyChanged is subscribed, so the restore itself does
      // not write back to settings.
      _MasterViewManager.StickySelectionMode = Properties.Settings.Default.StickyMode;
      
      _MasterViewManager.LastBackupRestorePath = Properties.Settings.Default.LastBackupRestorePath;
      
      _MasterViewManager.Disposed += new EventHandler(_MasterViewManager_Disposed);
      _MasterViewManager.PropertyChanged += new PropertyChangedEventHandler(_MasterViewManager_PropertyChanged);
      _MasterViewManager.CurrentViewChanged += new EventHandler(_MasterViewManager_CurrentViewChanged);

      // The CurrentViewChanged handler covers later changes; this call picks up the view that
      // exists when the manager is created.
      CurrentView = _MasterViewManager.CurrentView;
    }

    /// <summary>
    /// The same as FormMain.DisplayException(), but doesn't need an explict instance
    /// of Form Main or itself in order for it to Invoke on top of the main form's
    /// thread.
    /// </summary>
    /// <param name="ex">The exception to display</param>
    internal static void StaticDisplayException(Exception ex)
    {
      StaticDisplayException(ex, false);
    }

    /// <summary>
    /// The same as FormMain.DisplayException(), but doesn't need an explict instance
    /// of Form Main or itself in order for it to Invoke on top of the main form's
    /// thread.
    /// </summary>
    /// <param name="ex">The exception to display</param>
    internal static void StaticDisplayException(Exception ex, bool dieHard)
    {
      try
      {
        string debugString = string.Empty;

        debugString = "--------------------------------------------------";
        // The whole InnerException chain is traced, outermost first, with type, message and stack
        // for each level.
        for (Exception innerException = ex;
            innerException != null;
            innerException = innerException.InnerException)
        {
          debugString += string.Format("Exception Type: {0}{3}   Exception Text: {1}{3}   Stack: {2}{3}",
              innerException.GetType().Name, innerException.Message, innerException.StackTrace,
              Environment.NewLine);
        }
        Trace.WriteLine(debugString, typeof(Utils).Name);
        ExceptionMessageBox boxen = new ExceptionMessageBox(ex);
        Form ownerForm = null;
        // A disposing or disposed ViewManager gives no owner, so the box is shown unowned on the
        // calling thread.
        if (_MasterViewManager != null
            && !_MasterViewManager.IsDisposing
            && !_MasterViewManager.IsDisposed)
        {
          ownerForm = _MasterViewManager.HostingForm;
        }
        MethodInvoker mi = delegate()
        {
          boxen.Show(ownerForm);
        };

        // From a non-UI thread, the box is queued onto the owner form's thread. In that case this
        // method returns before the box is shown.
        if (ownerForm != null && ownerForm.InvokeRequired)
        {
          ownerForm.BeginInvoke(mi);
        }
        else
        {
          mi();
        }

        // The exit request is made right after showing or queuing the box, not after the user
        // closes it.
        if (dieHard)
        {
          Application.Exit();
        }
      }
      catch (Exception hmmm)
      {
        // This is the last fallback. A plain MessageBox is used because the rich box itself
        // failed, and both exceptions are listed.
        MessageBox.Show("Oh man...we got an exception while trying to display a previous exception!"
          + "\n\n" + hmmm.Message
          + "\nStack: " + hmmm.StackTrace
          + "\n\n"
          + "\n\nOriginal Exception:"
          + "\n\n" + ex.Message
          + "\nStack: " + ex.StackTrace,
          "Can It Get Any Worse?", MessageBoxButtons.OK, MessageBoxIcon.Warning);
      }
    }

    internal static bool IgnoreVersionDifferences(IWin32Window owner)
    {
      // This always returns false, and the owner is not used.
      _IgnoreVersionDifferences = false;
      return _IgnoreVersionDifferences.Value;
    }
    #endregion Internal Methods

  }

  /// <summary>
  /// This lists version details of the map assembly and of loaded plugins, one entry per assembly.
  /// </summary>
  internal sealed class VersionInfoProvider : IVersionInfoProvider
  {
    private Assembly _BaseAssembly;

    public VersionInfoProvider()
    {
      _BaseAssembly = CoreUtils.VELVATECRoadsoftMapAssembly;
    }

    public Assembly Assembly
    {
      [DebuggerStepThrough]
      get { return _BaseAssembly; }
    }

    public IEnumerable<VersionInfo> GetVersionInfos()
    {
      List<VersionInfo> items = SimpleVersionProvider.GetAllAssemblyInfo(_BaseAssembly);
      items.AddRange(PluginManager.GetPluginAssemblyInfo());

      // Entries are grouped by full assembly name and the first one is kept. Base-assembly entries
      // come first in the list, so they win over plugin duplicates. The result is sorted by short
      // name.
      List<VersionInfo> kawls =
        (from item in items
         group item by
           item.AssemblyFullName into groupedItem
         select groupedItem.First())
        .OrderBy(uniqueItem => uniqueItem.AssemblyName)
        .ToList();

      return kawls;
    }

  }
}
