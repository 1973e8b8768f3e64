/*
 * Stores a network module window's layout as one database row, mapped through its Table and Column
 * attributes to NetworkModuleSettings. The layout covers size, position, window state, dock state,
 * splitter distances and dock panel state strings. All data access goes through the
 * NetworkSettings set of the static NetworkApp.NetworkDBContext. Save inserts or updates the row
 * and then raises Saved, while Delete and Undo hand the object straight to that set. The
 * InitializeStorageContext overloads only replace the DBSet property, which Save, Delete and Undo
 * do not read.
 */
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Data.Common;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Entity.Storage;
using WeifenLuo.WinFormsUI.Docking;

namespace VELVATEC.Roadsoft.Core.EntityMirroring
{
  [Table( "NetworkModuleSettings", "Network", IncludeCustomFieldsTable = false, IncludeSettingsTable = false )]
  public class NetworkModuleDockSettings : IDatabaseEntity
  {
    protected virtual void OnSaved() {
      Saved?.Invoke( this, System.EventArgs.Empty );
    }

    protected virtual void OnPropertyChanged( [CallerMemberName] string propertyName = null ) => PropertyChanged?.Invoke( this, new System.ComponentModel.PropertyChangedEventArgs( propertyName ) );

    #region IDatabaseEntity Implementation

    /// <summary>
    /// Both initializers read NetworkApp.NetworkDBContext as each instance is created, so that
    /// context must already be set up before any settings object is constructed.
    /// </summary>
    public IDBSet DBSet { get; set; } = NetworkApp.NetworkDBContext.NetworkSettings;
    public IStorageContext StorageContext { get; } = NetworkApp.NetworkDBContext;

    #endregion

    public bool IsDatabaseStateInitialized { get; protected set; }

    public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

    public string DisplayValue { get; } = "";

    public void Dispose() {
    }

    [System.ComponentModel.Browsable( false )] public string Guid { get; set; } = "";


    [Key]
    [Identity( true )]
    [Column( "ID", SqlDbType.Int )]
    public int ID { get; set; } = -1;

    public void DatabaseStateInitialized() {
    }

    public void Save() => Save( null );

    public void Save( DbTransaction transaction ) {
      // For example, a freshly constructed object still has ID -1, so it is created with the given
      // transaction, while one with ID 12 is updated in place. Saved fires only after either call
      // returns.
      if ( ID == -1 ) {
        NetworkApp.NetworkDBContext.NetworkSettings.Create( this, transaction );
      } else {
        NetworkApp.NetworkDBContext.NetworkSettings.Update( this, transaction );
      }

      OnSaved();
    }

    public void Delete() => NetworkApp.NetworkDBContext.NetworkSettings.Delete( this, null );

    public void Undo() => NetworkApp.NetworkDBContext.NetworkSettings.Revert( this );

    public void InitializeStorageContext( IStorageContext storageContext, IDBSet dbSet ) {
      DBSet = dbSet;
    }

    public void InitializeStorageContext( IDBSet dbSet ) {
      DBSet = dbSet;
    }

    public void InitializeStorageContext( IStorageContext storageContext ) {
      // Finds the set from the Table attribute on the runtime type, so a type that carries a
      // different Table attribute gets that table's set instead.
      DBSet = storageContext.GetDBSet( GetType().GetCustomAttribute<TableAttribute>() );
    }

    public void InitializeStorageContext( IStorageContext storageContext, TableAttribute table ) {
      DBSet = storageContext.GetDBSet( table );
    }

    public bool IsDirty { get; }
    public bool ShowNonEditWindowFeatures { get; set; }

    [Column( "NetworkID", SqlDbType.Int )]
    public int NetworkID { get; set; }

    [Column( nameof( PRMapSplitDistance ), SqlDbType.Int )]
    public int PRMapSplitDistance { get; set; }

    [Column( nameof( SelectionSplitDistance ), SqlDbType.Int )]
    public int SelectionSplitDistance { get; set; }

    [Column( nameof( WidthSize ), SqlDbType.Int )]
    public int WidthSize { get; set; }

    [Column( nameof( HeightSize ), SqlDbType.Int )]
    public int HeightSize { get; set; }

    [Column( nameof( XPoint ), SqlDbType.Int )]
    public int XPoint { get; set; }

    [Column( nameof( YPoint ), SqlDbType.Int )]
    public int YPoint { get; set; }

    /// <summary>
    /// Both enum properties are stored as their integer values in Int columns.
    /// </summary>
    [Column( nameof( WindowState ), SqlDbType.Int )]
    public FormWindowState WindowState { get; set; }

    [Column( nameof( DockState ), SqlDbType.Int )]
    public DockState DockState { get; set; }


    [Column( nameof( MapDockPanelState ), SqlDbType.VarChar )]
    public string MapDockPanelState { get; set; } = "";

    [Column( nameof( ItemSelectionDockPanelState ), SqlDbType.VarChar )]
    public string ItemSelectionDockPanelState { get; set; } = "";

    public event System.EventHandler Saved;
  }
}
