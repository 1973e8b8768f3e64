using DALRINOR.DockPanelSuite;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using DALRINOR.Entity.Core;
using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Roadsoft.Shared.PCL;
using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Core;
using DALRINOR.Entity.Storage;
using VELVATEC.Roadsoft.Guardrail.OM;

namespace VELVATEC.Roadsoft.Guardrail
{
  /// <summary>
  /// This is the data manager used to track the selection in the Guardrail viewer and
  /// it is also used to relay events occurring in map viewer windows, namely the 
  /// selecting of a new Guardrail. 
  /// </summary>
  public class GuardrailDataManager : INotifyPropertyChanged, IModuleDataManager, IModuleMiniMapInfo
  {
    private OM.Guardrail _CurrentGuardrailData = null;
    private GuardrailModuleManager _moduleManager;

    internal const string NO_GUARDRAIL_SELECTED = "No Guardrail Selected";
    internal const string NO_BEAMS = "No beams entered";
    internal const string NO_POSTS = "No posts entered";
    internal const string NO_BLOCKS = "No blocks entered";
    internal const string NO_WORKORDERS = "No work orders entered";
    internal const string NO_INSPECTIONS = "No inspections entered";
    internal const string NO_MAINTENANCE = "No maintenance entered";

    /// <summary>
    /// Empty: this module offers no mini-map actions.
    /// </summary>
    public MiniMapAction[] MiniMapActions { get; } = [];

    public GuardrailDataManager(OM.Guardrail grail, GuardrailModuleManager guardrailModuleManager)
    {
      CurrentGuardrailData = grail;
      _moduleManager = guardrailModuleManager;
    }

    /// <summary>
    /// The currently selected Guardrail
    /// </summary>
    public OM.Guardrail CurrentGuardrailData
    {
      [System.Diagnostics.DebuggerStepThrough]
      get
      {
        return _CurrentGuardrailData;
      }

      set
      {
        // Unhook the old Guardrail first so edits to a no-longer-selected record do not raise
        // GuardrailDataChanged.
        if (_CurrentGuardrailData != null)
        {
          _CurrentGuardrailData.PropertyChanged -= _CurrentGuardrailData_PropertyChanged;
        }
        OM.Guardrail prevGuardrail = _CurrentGuardrailData;
        _CurrentGuardrailData = value;
        if (_CurrentGuardrailData != null)
        {
          _CurrentGuardrailData.PropertyChanged += _CurrentGuardrailData_PropertyChanged;
          // The mini-map lists are reloaded only when the route changes or a full rebuild is
          // requested, so selecting another Guardrail on the same PRNo reuses the loaded segments
          // and features. _CurrentPRNo starts at 0, so the first selection reloads unless its PRNo
          // is also 0.
          if (_CurrentPRNo != _CurrentGuardrailData.PRNo || MiniMapRebuildAll)
          {
            MiniMapFWSegUIDs = CoreUtils.GetFWSegUIDsforPRNo(_CurrentGuardrailData.PRNo);
            MiniMapFeatures = MiniMapGetFeaturesforPRNo(_CurrentGuardrailData.PRNo);
          }

          _CurrentPRNo = _CurrentGuardrailData.PRNo;
          MiniMapCurrentUID = _CurrentGuardrailData.UID;


        }
        // Raised on every assignment, including null and re-selecting the same Guardrail, so
        // listeners must handle a null current Guardrail.
        OnGuardrailSelectionChanged(prevGuardrail);
      }
    }

    /// <summary>
    /// Returns the id of the currently selected Guardrail.
    /// </summary>
    public int CurrentFeatureID
    {
      get
      {
        // Throws if nothing is selected; check HasSelection first.
        return CurrentGuardrailData.ID;
      }
    }

    /// <summary>
    /// Returns the Module Manager.
    /// </summary>
    public IModuleManager ModuleManager
    {
      get
      {
        return _moduleManager;
      }
    }

    /// <summary>
    /// Allow adding multiple data objects to the collection
    /// </summary>
    public bool AllowManySelections
    {
      // Allows more than one Guardrail to be added to the collection.
      get
      {
        return true;
      }
    }


    private void _CurrentGuardrailData_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
      // Changes to the selection flag alone are not data edits, so they do not raise
      // GuardrailDataChanged.
      if (e.PropertyName == nameof(DALRINOR.Entity.Core.Selectable.Selected))
        return;

      OnGuardrailDataChanged();
    }

    /// <summary>
    /// This event is raised whenever a new Guardrail is selected.
    /// Any ListeningToDataManager objects should be updated with 
    /// the new Guardrail ID when this event is raised.
    /// </summary>
    public event EventHandler CurrentFeatureIDChanged;

    /// <summary>
    /// This event is raised everytime the currently selected Guardrail is changed.
    /// </summary>
    public event CurrentGuardrailChangedEventHandler GuardrailSelectionChanged;

    private void OnGuardrailSelectionChanged(OM.Guardrail prevGuardrail)
    {
      // CurrentFeatureIDChanged is always raised before GuardrailSelectionChanged.
      if (CurrentFeatureIDChanged != null)
        CurrentFeatureIDChanged(this, EventArgs.Empty);

      if (GuardrailSelectionChanged != null)
      {
        GuardrailSelectionChanged(prevGuardrail);
      }
    }

    /// <summary>
    /// Event raised when the current Guardrail is deleted.
    /// </summary>
    public event EventHandler GuardrailDeleted;

    private void OnGuardrailDeleted()
    {
      if (GuardrailDeleted != null)
      {
        GuardrailDeleted(this, EventArgs.Empty);
      }
    }

    /// <summary>
    /// Event raised whenever the data for current Guardrail is changed.
    /// </summary>
    public event EventHandler GuardrailDataChanged;

    private void OnGuardrailDataChanged()
    {
      if (GuardrailDataChanged != null)
      {
        GuardrailDataChanged(this, EventArgs.Empty);
      }
    }

    internal void DeleteGuardrail()
    {
      if (_CurrentGuardrailData == null)
        return;
      _CurrentGuardrailData.Delete();

      // Read the ID before the selection is cleared below, because CurrentFeatureID dereferences
      // CurrentGuardrailData and would throw once it is null.
      int currentFeatureId = CurrentFeatureID;

      // Clearing the selection unsubscribes from the deleted record's PropertyChanged and raises
      // the selection-changed events with the deleted Guardrail as the previous one, before
      // GuardrailDeleted fires.
      CurrentGuardrailData = null;

      OnGuardrailDeleted();

      //Loop through all rows and Remove the row with the ID of the deleted Guardrail
      foreach (DataRow row in MiniMapFeatures.Rows)
      {
        if ((int)row["ID"] == currentFeatureId)
        {
          MiniMapFeatures.Rows.Remove(row);
          // Stop after the first match: removing a row while the foreach continues over Rows would
          // invalidate the enumerator.
          break;
        }
      }
    }


    public DataTable FeaturesIDfromUIDs(IEnumerable<int> UIDs)
    {
      // The UIDs are joined into the IN list, e.g. 4, 9, 12 gives "IN (4,9,12)". An empty sequence
      // gives "IN ()", which SQL Server rejects.
      string sql = @"SELECT ID AS 'ID' FROM RSUser.TTK_Grail_FEA fea
                        WHERE fea.UID IN (" + string.Join(",", UIDs) + ")";

      return DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
    }

    public bool HasSelection()
    {
      if (_CurrentGuardrailData == null)
        return false;

      return true;
    }
    #region INotifyPropertyChanged Members

    [field: NonSerialized]
    public event PropertyChangedEventHandler PropertyChanged;

    protected virtual void OnPropertyChanged(string propertyName)
    {
      PropertyChangedEventHandler handler = PropertyChanged;
      if (handler != null)
      {
        handler(this, new PropertyChangedEventArgs(propertyName));
      }
    }

    #endregion

    #region IModuleDataManager Members

    public event EventHandler MiniMapCurrentFeatureSelectionFlagChanged;
    public DataTable MiniMapFeatures { get; set; }
    private int _CurrentPRNo;

    public List<int> MiniMapFWSegUIDs { get; set; }
    public int MiniMapCurrentUID { get; set; }

    /// <summary>
    /// Returns one row per Guardrail on the route, with columns UID, ID and PRNo. On a query
    /// failure the error is displayed and an empty table with no columns is returned.
    /// </summary>
    public DataTable MiniMapGetFeaturesforPRNo(int prno)
    {
      DataTable returnTable = new DataTable();
      try
      {
        string sql = @"SELECT fea.UID, s.ID, s.RefPRNo as PRNo FROM RSUser.TTK_Grail_FEA fea INNER JOIN dbo.GRAIL s ON fea.ID=s.ID
                           WHERE s.RefPRNO = @PRNo";

        returnTable = DALUtils.Inline.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, "@PRNo", prno);
      }
      catch (Exception ex)
      {
        DALRINOR.Common.Utils.CommonUtils.DisplayException(ex);
      }
      return returnTable;
    }

    /// <summary>
    /// Loads the Guardrail with the given ID and makes it the current selection, which raises the
    /// selection-changed events.
    /// </summary>
    public void UpdateCurrentFeature(int featureID)
    {
      CurrentGuardrailData = new OM.Guardrail(featureID);
    }

    public bool MiniMapRebuildAll { get; set; }
    #endregion

    #region IModuleDataManager Members


    public RoadsoftModuleType ModuleType
    {
      get { return RoadsoftModuleType.Guardrail; }
    }

    #endregion

    #region INotifyPropertyChanged Members

    /// <summary>
    /// Explicit interface event that forwards to the public PropertyChanged, so subscribers through
    /// either path share one handler list.
    /// </summary>
    event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
    {
      add { PropertyChanged += value; }
      remove { PropertyChanged -= value; }
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Defines the method signature for all event handlers dealing with current Guardrail selection.
    /// </summary>
    /// <param name="previousGuardrail">The Guardrail that was current before the new Guardrail was selected.</param>
    public delegate void CurrentGuardrailChangedEventHandler(OM.Guardrail previousGuardrail);

    #endregion
  }
}
