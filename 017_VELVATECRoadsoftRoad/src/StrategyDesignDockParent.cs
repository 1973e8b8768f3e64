/*
 * Hosts the strategy module: a docking window that arranges a network pane, a design pane, an
 * optimize pane and three chart panes, all built on one shared StrategyDataManager and driven from
 * a toolbar and two context menus. On Load the manager's data is rebuilt behind a progress dialog.
 * On Shown the saved or default dock layout creates the child forms through lazy properties, and
 * later handlers that touch the backing fields directly depend on that having happened. Most edits
 * go through ResetData, which rebuilds the manager's data and then refreshes the child forms in a
 * fixed order. When the strategy is optimized and manual apply is on, changes from the optimize
 * pane only mark the Apply button dirty until ApplyChanges pushes them through.
 */
using System;
using System.IO;
using System.Text;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Data.Common;
using System.Diagnostics;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using C1.Win.C1Command;
using Microsoft.SqlServer.MessageBox;
using WeifenLuo.WinFormsUI.Docking;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL;
using DALRINOR.Common.Utils.WinForms;
using DALRINOR.Common.WinForms;
using DALRINOR.DockPanelSuite;
using DALRINOR.Roadsoft.Shared.PCL;
using Microsoft.Win32;
using VELVATEC.Roadsoft.Core;
using VELVATEC.Roadsoft.Core.Filter;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Roadsoft.Road.OM.Strategy;
using DALRINOR.Common.Utils;
using Strategy = VELVATEC.Roadsoft.Road.OM.Strategy.Strategy;

namespace VELVATEC.Roadsoft.Road
{
  /// <summary>
  /// Every child pane is created on the same _StrategyDataManager, so rebuilding data here and then
  /// refreshing the panes keeps them in step with each other.
  /// </summary>
  public class StrategyDesignDockParent : RSLDCBaseForm
  {
    #region Private Variables

    /// <summary>
    /// Shared data source handed to each child form. Its Strategy is set to null when this form
    /// closes.
    /// </summary>
    private StrategyDataManager _StrategyDataManager;
    /// <summary>
    /// Backing fields for the lazy properties below. Each stays null until its getter is first
    /// used, and is cleared again by ApplyDefaultDockPanelState and Dispose. ResetData,
    /// ApplyChanges and several handlers read these fields directly, so they rely on the dock
    /// layout having created the forms.
    /// </summary>
    private StrategyDesignForm _StrategyForm;
    private OptimizeDesignForm _OptimizeForm;
    private AllStrategiesChartForm _AllStrategiesChartForm;
    private DynamicStrategiesChartForm _DynamicStrategiesChartForm;
    private ManualStrategiesChartForm _ManualStrategiesChartForm;
    private StrategyNetworkForm _NetworkForm;
    /// <summary>
    /// True while the optimize pane holds edits that have not been applied. It is set only through
    /// UpdateApplyButtonState. Print, Compare, EditSettings and unchecking manual apply call
    /// ApplyChanges first when it is true.
    /// </summary>
    private bool _IsDirty;

    /// <summary>
    /// The two clear texts swap with the Optimized flag, in the Load handler, SetToOptimized and
    /// SetToNotOptimized, so the menu names what the clear command will wipe.
    /// </summary>
    private const string _CLEARSTRATEGY = "Clear Strategy Design";
    private const string _CLEARBUDGETS = "Clear Optimize Design Budgets";
    /// <summary>
    /// Also used as the key for the HushHelper in ApplyChanges and for the IsKeyHushed check in
    /// _OptimizeForm_DataChanged.
    /// </summary>
    private const string _MANUALLYAPPLYCHANGES = "Manually Apply Changes";

    #endregion

    #region Constructor & Destructor

    /// <summary>
    /// The Load handler subscribed here runs before Form_Shown, so the manager's data is rebuilt
    /// before the child forms created by the dock layout in Form_Shown read it.
    /// </summary>
    internal StrategyDesignDockParent( StrategyDataManager dataManager)
    {
      // This call is required by the designer.
      InitializeComponent();
      ThemeUtils.SetDockPanelGlobalTheme(this);

      // Change to shared resources images
      _SaveButton.Image = Shared.Properties.Resources.disk;
      _EditButton.Image = Road.Properties.Resources.Application_edit;
      _OptimizeButton.Image = Road.Properties.Resources.increase;
      _PrintButton.Image = Shared.Properties.Resources.printer;
      _CompareButton.Image = Road.Properties.Resources.compare;
      _ApplyButton.Image = Shared.Properties.Resources.arrow_refresh;
      
      // Reduces all fonts by one size
      this.IncreaseDecreaseDefaultFont = -1;

      _StrategyDataManager = dataManager;

      Load += ( o, e ) =>
              {
                try
                {
                  Cursor.Current = Cursors.WaitCursor;

                  // The rebuild runs inside a modal LongProcessRunnerForm. The order is
                  // RebuildBRATETORAtBaseYear, then the filter summary, then design data, then
                  // optimize design data. Exceptions from these steps are displayed inside the
                  // lambda and do not reach the outer catch, so SetIcon and the menu text still
                  // run after a failed rebuild.
                  using ( LongProcessRunnerForm f = new LongProcessRunnerForm( () =>
                                                                               {
                                                                                 try
                                                                                 {
                                                                                   // Recalculate with current logic.
                                                                                   _StrategyDataManager.RebuildBRATETORAtBaseYear();
                                                                                   _StrategyDataManager.Strategy.FilterSummary_Build();
                                                                                   _StrategyDataManager.BuildInitialDesignData();
                                                                                   _StrategyDataManager.BuildInitialOptimizeDesignData();
                                                                                 }
                                                                                 catch ( Exception ex )
                                                                                 {
                                                                                   ex.DisplayException();
                                                                                 }
                                                                               }, "Preparing Design Form..." ) )
                    f.ShowDialog();
                  
                  SetIcon();
                  
                  // The menu text matches what the clear command acts on: the budget grids when
                  // optimized, the plans otherwise.
                  if ( _StrategyDataManager.Strategy.Optimized == true ) _ClearToolStripMenuItem.Text = _CLEARBUDGETS;
                  else _ClearToolStripMenuItem.Text = _CLEARSTRATEGY;
                  // Any exception from this reflection check, including one from a private field
                  // that cannot be found, lands in the catch below and is displayed.
                  CheckSystemEventsHandlersForFreeze();
                }
                catch ( Exception ex )
                {
                  ex.DisplayException( this );
                }
                finally
                {
                  Cursor.Current = Cursors.Default;
                }
              };
    }

    /// <summary>
    /// Checks the static system events handlers for delegates that are bound to background threads, which can cause the application to freeze on desktop-shutdown (or logoff)
    /// </summary>
    private void CheckSystemEventsHandlersForFreeze()
    {

      // Reads the non-public static _handlers field of SystemEvents. Its value is a keyed
      // collection whose Values are themselves enumerable lists of handler entries. GetField
      // returns null when no field has that name, and the following GetValue call then throws.
      FieldInfo f = typeof( SystemEvents ).GetField( "_handlers", BindingFlags.Static | BindingFlags.NonPublic );
      object holder = f.GetValue( null );
      object handlers = holder.GetType().GetProperty("Values").GetValue( holder );
      StringBuilder error = new StringBuilder();

      // ToArray takes a snapshot at both levels before the loops walk them.
      foreach ( object msgWindow in (handlers as IEnumerable).OfType<object>().ToArray()  )
        foreach ( var handlerItem in ( msgWindow as IEnumerable ).OfType<object>().ToArray() )
        {
          object syncObject;

          // Each handler entry carries the synchronization context captured when it subscribed. An
          // entry without one throws and stops the whole check.
          syncObject = handlerItem.GetType().GetField( "_syncContext", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( handlerItem );
          if ( syncObject == null )
            throw new Exception( "syncContext missing" );

          // Only Windows Forms contexts are examined. Their destinationThreadRef is a weak
          // reference to the owning thread, and an entry whose thread has already been collected
          // is skipped.
          if ( syncObject is WindowsFormsSynchronizationContext )
          {
            var weakRefThread = (WeakReference)syncObject.GetType().GetField( "destinationThreadRef", BindingFlags.Instance | BindingFlags.NonPublic ).GetValue( syncObject );
            if ( weakRefThread.IsAlive ) {
              Thread threadObject = (Thread)weakRefThread.Target;
              // An entry whose owning thread has a ManagedThreadId other than 1 is reported. The
              // report gives the handler's declaring type and method name, then the thread id, the
              // thread-pool flag, whether the thread is alive, and its name.
              if (threadObject.ManagedThreadId!=1 ) {
                Delegate handlerDelegate = (Delegate)handlerItem.GetType().GetField("_delegate", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(handlerItem);
                error.AppendLine($"SystemEvents handler '{handlerDelegate.Method.DeclaringType}.{handlerDelegate.Method.Name}' could freeze app due to wrong thread: " +
                  $"{threadObject.ManagedThreadId},{threadObject.IsThreadPoolThread},{threadObject.IsAlive},{threadObject.Name}");
              }
            }
          }
        }
      // The warning appears only when at least one entry was recorded. The form carries on either
      // way.
      if ( error.Length>0 ) {
        MessageBox.Show( this, error.ToString(), "Caption", MessageBoxButtons.OK, MessageBoxIcon.Warning );
      }
     
    }
  
    /// <summary>
    /// The first get builds a StrategyDesignForm on the shared manager through the setter.
    /// Assigning null makes the next get create a fresh instance, and ApplyDefaultDockPanelState
    /// relies on this.
    /// </summary>
    private StrategyDesignForm StrategyForm
    {
      get
      {
        if ( _StrategyForm == null )
          StrategyForm = new StrategyDesignForm( _StrategyDataManager );
        return _StrategyForm;
      }
      set
      {
        if ( _StrategyForm != value )
        {
          _StrategyForm = value;
        }
      }
    }

    /// <summary>
    /// Follows the same lazy pattern, but the setter moves the DataChanged subscription from the
    /// old instance to the new one. Assigning null, as Dispose and ApplyDefaultDockPanelState do,
    /// therefore detaches the handler.
    /// </summary>
    private OptimizeDesignForm OptimizeForm
    {
      get
      {
        if ( _OptimizeForm == null )
          OptimizeForm = new OptimizeDesignForm( _StrategyDataManager );
        return _OptimizeForm;
      }
      set
      {
        if ( _OptimizeForm != value )
        {
          if ( _OptimizeForm != null )
            _OptimizeForm.DataChanged -= _OptimizeForm_DataChanged; 
          _OptimizeForm = value;
          if ( _OptimizeForm != null )
            _OptimizeForm.DataChanged += _OptimizeForm_DataChanged;
        }
      }
    }

    /// <summary>
    /// Runs when the optimize pane reports changed data. It returns at once while ApplyChanges
    /// holds its HushHelper on the same key, so that rebuild does not start another one. With
    /// manual apply on, it only marks the Apply button dirty. Otherwise ResetData(false) rebuilds
    /// the design side at once, leaving the optimize data as it is.
    /// </summary>
    void _OptimizeForm_DataChanged(object sender, EventArgs e)
    {
      // Clear plans and all associated maps etc
      if ( HushHelper.IsKeyHushed( _MANUALLYAPPLYCHANGES ) )
        return;
      if ( _StrategyDataManager.UserSettings.ManuallyApplyChanges == true )
        UpdateApplyButtonState( true );
      else
        ResetData(false);
    }

    /// <summary>
    /// Lazy like StrategyForm: the first get builds the network form on the shared manager.
    /// </summary>
    private StrategyNetworkForm NetworkForm
    {
      get
      {
        if (_NetworkForm == null)
          NetworkForm = new StrategyNetworkForm(_StrategyDataManager);
        return _NetworkForm;
      }

      set
      {
        if (_NetworkForm != value)
        {
          _NetworkForm = value;
        }
      }
    }

    /// <summary>
    /// The three chart getters each pass a different StrategyChartForm.Caller value: AllSubtypes
    /// here, DynamicSubtypes and ManualSubtypes below.
    /// </summary>
    private AllStrategiesChartForm AllStrategiesChartForm
    {
      get
      {
        if ( _AllStrategiesChartForm == null )
          AllStrategiesChartForm = new AllStrategiesChartForm( _StrategyDataManager, StrategyChartForm.Caller.AllSubtypes );
        return _AllStrategiesChartForm;
      }
      set
      {
        if ( _AllStrategiesChartForm != value )
        {
          _AllStrategiesChartForm = value;
        }
      }
    }

    private DynamicStrategiesChartForm DynamicStrategiesChartForm
    {
      get
      {
        if ( _DynamicStrategiesChartForm == null )
          DynamicStrategiesChartForm = new DynamicStrategiesChartForm( _StrategyDataManager, StrategyChartForm.Caller.DynamicSubtypes );
        return _DynamicStrategiesChartForm;
      }
      set
      {
        if ( _DynamicStrategiesChartForm != value )
        {
          _DynamicStrategiesChartForm = value;
        }
      }
    }

    private ManualStrategiesChartForm ManualStrategiesChartForm
    {
      get
      {
        if ( _ManualStrategiesChartForm == null )
          ManualStrategiesChartForm = new ManualStrategiesChartForm( _StrategyDataManager, StrategyChartForm.Caller.ManualSubtypes );
        return _ManualStrategiesChartForm;
      }
      set
      {
        if ( _ManualStrategiesChartForm != value )
        {
          _ManualStrategiesChartForm = value;
        }
      }
    }

    #endregion

    #region Private Functions

    #region events 

    #region DirtyEditorBlink

    /// <summary>
    /// Each tick flips the Apply button between SystemColors.Menu and DodgerBlue.
    /// UseVisualStyleBackColor is turned off for the blue phase because, while it is on, the button
    /// paints its themed background instead of BackColor.
    /// </summary>
    private void DirtyEditorBlink_Tick(object sender, EventArgs e)
    {
      if ( _ApplyButton.BackColor == SystemColors.Menu )
      {
        _ApplyButton.UseVisualStyleBackColor = false;
        _ApplyButton.BackColor = Color.DodgerBlue;
      }
      else
      {
        _ApplyButton.BackColor = SystemColors.Menu;
        _ApplyButton.UseVisualStyleBackColor = true;
      }
    }

    #endregion
    
    /// <summary>
    /// Saves the dock layout when the form closes. DockPanel.SaveAsXml is given a file path, so the
    /// layout goes through a temporary file whose text is then stored in
    /// UserSettings.DockPanelStateXML. Any failure is displayed, and the close is not cancelled.
    /// </summary>
    private void StrategyDockParent_FormClosing( object sender, FormClosingEventArgs e )
    {
      try
      {
        _StrategyDataManager.Strategy = null;

        // Only the file name produced by GetTempFileName is used. The layout file itself is
        // written under CoreUtils.LocalAppDataPath.
        String path = CoreUtils.LocalAppDataPath + Path.GetFileName( Path.GetTempFileName() );

        try
        {
          _DockPanel.SaveAsXml( path );

          String s = File.ReadAllText( path );

          _StrategyDataManager.UserSettings.DockPanelStateXML = s;
          OptimizeForm.UpdateDockPanelStateXML();
          _StrategyDataManager.UserSettings.Save();
        }
        finally
        {
          // The delete has its own try, so a failed cleanup is only traced and does not hide the
          // outcome of the save.
          try
          {
            File.Delete( path );
          }
          catch ( Exception x )
          {
            Trace.WriteLine( "Swallowed exception (" + x.GetType().Name + ") trying to delete temp dockpanel state persistance file: " + path + " : " + x.ToHumanReadableString(), typeof( StrategyDesignDockParent ).Name );
          }
        }
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    /// <summary>
    /// Runs after the Load handler has rebuilt the data. It restores the window state first: a new
    /// FormState on the first run, otherwise the stored one is bound and applied.
    /// ApplySavedDockPanelState must come before the optimization block, because it creates
    /// _OptimizeForm through the lazy getter and the field would otherwise still be null.
    /// </summary>
    private void Form_Shown(object sender, EventArgs e)
    {
      try
      {
        // Maximize form
        WindowState = FormWindowState.Maximized;


        // Get user settings
        if (_StrategyDataManager.UserSettings.DesignFormState == null)
        {
          _StrategyDataManager.UserSettings.DesignFormState = new FormState(this);
        }
        else
        {
          _StrategyDataManager.UserSettings.DesignFormState.BindTo(this);
          _StrategyDataManager.UserSettings.DesignFormState.Apply(null);
        }

        ApplySavedDockPanelState();

        // Optimization
        if (_StrategyDataManager.Strategy.Optimized == false)
        {
          _OptimizeForm.DockState = DockState.Hidden;
          _OptimizeButton.Checked = false;
          _ManuallyApplyCheckBox.Visible = false;
          _ApplyButton.Visible = false;
        }
        else
        {
          _OptimizeForm.Show();
          _OptimizeButton.Checked = true;
          _ManuallyApplyCheckBox.Visible = true;
        }
        // Manually apply Values
        _ManuallyApplyCheckBox.Checked = _StrategyDataManager.UserSettings.ManuallyApplyChanges;
      }
      catch (Exception ex)
      {
        ex.DisplayException(this);
      }
    }

    #region _EditButton_Click

    /// <summary>
    /// The edit menu offers settings, clear and scheduled maintenance, and opens at the mouse
    /// position.
    /// </summary>
    private void _EditButton_Click(object sender, EventArgs e)
    {
      _EditContextMenuStrip.Show( Cursor.Position );
    }

    #endregion

    #region _PrintButton_Click

    /// <summary>
    /// Gates the report behind the same steps as Compare. Pending optimize edits are applied and at
    /// least one plan is required. A new strategy must go through SaveAs, or the report is dropped.
    /// A modified one may be saved first. The report dialog then gets a list holding only the
    /// current strategy.
    /// </summary>
    private void _PrintButton_Click( object sender, EventArgs e )
    {
      try
      {
        if (_IsDirty == true) ApplyChanges();

        if ( _StrategyDataManager.Strategy.Plans.Count < 1 )
        {
          MessageBox.Show( this
                         , "No treatments for strategy have been entered. Add treatments before printing."
                         , "No Treatments Found"
                         , MessageBoxButtons.OK
                         , MessageBoxIcon.Warning );
          return;
        }

        if (_StrategyDataManager.Strategy.NewAndUnsaved == true)
        {
          if ( MessageBox.Show( this
                              , "Select Yes to save changes before printing."
                              , "Save Changes?"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.Yes )
          {
            SaveAs();
          }
          else
          {
            // Both remaining reasons for this dialog box are printing (budget exceeded or no treatments)
            return;
          }
        }
        else if (_StrategyDataManager.Strategy.Modified == true)
        {
          if (MessageBox.Show(this
                             , "Select Yes to save changes before printing." + Environment.NewLine
                             + "Select No to print before saving changes."
                             , "Save Changes?"
                             , MessageBoxButtons.YesNo
                             , MessageBoxIcon.Question) == DialogResult.Yes)
          {
            // The strategy is saved only when ShareFilter reports the filter as shared. Answering
            // No here still prints the unsaved state.
            if (ShareFilter() == true)
              _StrategyDataManager.Strategy.Save();
          }
          else
          {
            // User selected no to save, proceedings to print, otherwise printing is useless
          }
        }
        
        // Create list of strategys and use odd constructor for StrategyDesignReportForm
        List<Strategy> strategies = new List<Strategy>();
        strategies.Add( _StrategyDataManager.Strategy );

        using ( StrategyDesignReportForm frm = new StrategyDesignReportForm( _StrategyDataManager, strategies, true ) )
        {
          if ( frm.ShowDialog( this ) != DialogResult.OK )
            return;
        }
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    #endregion

    #region _OptimizeButton_Click

    /// <summary>
    /// CheckOnClick has already flipped Checked before Click fires, so a No answer flips it back.
    /// The direction is decided from the optimize pane's DockState, not from the button. Activating
    /// asks for confirmation only when plans exist.
    /// </summary>
    private void _OptimizeButton_Click(object sender, EventArgs e)
    {
      if ( _OptimizeForm.DockState == DockState.Hidden )
      {
        if (_StrategyDataManager.Strategy.Plans.Count > 0)
        {
          if ( MessageBox.Show( "Activating optimization will clear or update values in Strategy Design. This sets the strategy to optimized.\r\n\r\nContinue?"
                              , "Activate Optimization"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.No )
          {
            _OptimizeButton.Checked = false;
            return;
          }
        }
        // SetToOptimized runs before ResetData(true), so the rebuild sees Optimized set and the
        // treatments just added to TreatmentsOptimized.
        SetToOptimized();

        // Need to re-build the filter counts and optimize data if
        // rebuilding from a non-optimized state.
        ResetData(true);
        UpdateApplyButtonState( false );
      }
      else
      {
        if ( MessageBox.Show( "Deactivating optimization closes Optimize Design and sets the strategy to not optimized.\r\n\r\nContinue?"
                            , "Deactivate Optimization"
                            , MessageBoxButtons.YesNo
                            , MessageBoxIcon.Question ) == DialogResult.No )
        {
          _OptimizeButton.Checked = true;
          return;
        }
        // Deactivation clears the constraints, then calls ResetData(false) without rebuilding
        // optimize data. Both paths leave the Apply button clean.
        SetToNotOptimized();

        ResetData(false);
        UpdateApplyButtonState( false );
      }
    }

    #endregion

    #region _CompareButton_Click

    /// <summary>
    /// Uses the same apply, plan-count and save checks as the print handler. Declining to save a
    /// new strategy cancels the comparison. The comparison window is then opened on the same
    /// manager.
    /// </summary>
    private void _CompareButton_Click(object sender, EventArgs e)
    {
      try
      {
        if (_IsDirty == true) ApplyChanges();

        if ( _StrategyDataManager.Strategy.Plans.Count < 1 )
        {
          MessageBox.Show( this
                         , "No treatments for strategy have been entered. Add treatments before comparing strategies."
                         , "No Treatments Found"
                         , MessageBoxButtons.OK
                         , MessageBoxIcon.Warning );
          return;
        }

        if (_StrategyDataManager.Strategy.NewAndUnsaved == true)
        {
          if ( MessageBox.Show( this
                              , "Select Yes to save changes before comparing strategies."
                              , "Save Changes?"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.Yes )
          {
            SaveAs();
          }
          else
          {
            return;
          }
        }
        else if ( _StrategyDataManager.Strategy.Modified == true )
        {
          if ( MessageBox.Show( this
                              , "Save changes before comparing strategies?"
                              , "Save Changes?"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.Yes )
          {
            if ( ShareFilter() == true )
              _StrategyDataManager.Strategy.Save();
          }
        }
        StrategyCompareDockParent.OpenComparison( _StrategyDataManager, true );
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    #endregion

    #region _SaveButton_Click

    /// <summary>
    /// A strategy that has never been saved has no stored name, so it goes straight to SaveAs.
    /// Saved strategies get the Save / Save As menu.
    /// </summary>
    private void _SaveButton_Click(object sender, EventArgs e)
    {
      //function to save a strategy
      if (_StrategyDataManager.Strategy.NewAndUnsaved)
      {
        SaveAs();
        return;
      }
      else
      {
        _SaveContextMenuStrip.Show(Cursor.Position);
      }
    }

    private void _SaveAsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      SaveAs();
    }

    /// <summary>
    /// Overwrites the existing record in place, guarded by the filter-share check.
    /// </summary>
    private void _SaveToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (ShareFilter() == true)
        _StrategyDataManager.Strategy.Save();
    }

    #endregion

    #region _ClearToolStripMenuItem_Click

    /// <summary>
    /// Clears according to the mode. When optimized, the three budget constraint lists are replaced
    /// with empty lists, leaving plans and ConstraintsOptimizer untouched. Otherwise Plans is
    /// replaced. Both paths then call ResetData(true).
    /// </summary>
    private void _ClearToolStripMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if ( _StrategyDataManager.Strategy.Optimized == true )
        {
          if ( MessageBox.Show( "Clear all the values in the Optimize Design Budget Grid?"
                              , "Clear Optimize Design Budgets Grid"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.No )
          {
            return;
          }
          // Wipe out constraints
          _StrategyDataManager.Strategy.ConstraintsOverallBudget = new List<OptimizeOverallBudget>();
          _StrategyDataManager.Strategy.ConstraintsSubtypeBudget = new List<OptimizeSubtypeBudget>();
          _StrategyDataManager.Strategy.ConstraintsTreatmentBudget = new List<OptimizeTreatmentBudget>();
        }
        else
        {
          if ( MessageBox.Show( "Clear all the values in the Strategy Design Grid?"
                              , "Clear Strategy Design Grid"
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.No )
          {
            return;
          }
          // Wipe out plans
          _StrategyDataManager.Strategy.Plans = new List<Plan>();
        }
        ResetData(true);
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    #endregion

    #region _EditSettingsToolStripMenuItem_Click

    private void _EditSettingsToolStripMenuItem_Click(object sender, EventArgs e)
    {
      EditSettings();
    }

    #endregion

    /// <summary>
    /// Merges the manager's scheduled maintenance items into Plans. It is refused for optimized
    /// strategies. An item is skipped unless its subtype is in SubTypes with Use true and its
    /// ActualYear falls inside the strategy's window.
    /// </summary>
    private void _AddScheduledMaintenanceToolStripMenuItem_Click(object sender, EventArgs e)
    {
      if (_StrategyDataManager.Strategy.Optimized == true )
      {
        MessageBox.Show( this
                       , "Unable to apply scheduled maintenance on an optimized strategy."
                       , "Optimized Strategy"
                       , MessageBoxButtons.OK
                       , MessageBoxIcon.Warning );
        return;
      }
      foreach ( var schedMaint in _StrategyDataManager.ScheduledMaintenanceByYearList )
      {
        // Fit inside of window and subtype is used
        if ( _StrategyDataManager.Strategy.SubTypes.Where( str => str.ID == schedMaint.SubTypeID && str.Use == true ).FirstOrDefault() != null && schedMaint.ActualYear >= _StrategyDataManager.Strategy.BaseYear && schedMaint.ActualYear < _StrategyDataManager.Strategy.BaseYear + _StrategyDataManager.Strategy.Years )
        {
					// Plan years are 1-based offsets from the base year. For example, with
					// BaseYear 2020 an ActualYear of 2020 becomes year 1 and 2023 becomes year 4.
					// The window check above allows ActualYear up to BaseYear + Years - 1, so the top
					// value maps to Years.
					int year = schedMaint.ActualYear - _StrategyDataManager.Strategy.BaseYear + 1;
          var p = _StrategyDataManager.Strategy.Plans.Where( pl => pl.Year == year && pl.TreatmentID == schedMaint.TreatmentID && pl.SubTypeID == schedMaint.SubTypeID ).FirstOrDefault();
          if ( p != null )
          {
            // When a plan already exists for the same year, treatment and subtype, its LaneMiles
            // is only ever raised. A plan of 3.0 with a scheduled 5.5 becomes 5.5, while a plan of
            // 6.0 stays 6.0.
            if ( p.LaneMiles < schedMaint.LaneMiles )
              p.LaneMiles = (decimal)schedMaint.LaneMiles; 
          }
          else
          {
            // A new plan needs the matching treatment for its cost and type code. Items without
            // one are skipped silently.
            var treatment = _StrategyDataManager.Strategy.Treatments.Where( str => str.SubTypeID == schedMaint.SubTypeID && str.TreatmentID == schedMaint.TreatmentID ).FirstOrDefault();
            if ( treatment != null )
            {
              // Cost per lane mile is the treatment cost times the inflation multiplier for the
              // 1-based plan year. A cost of 20,000 with a multiplier of 1.1 gives 22,000.
              decimal cost = ( decimal )( treatment.Cost * _StrategyDataManager.Strategy.InflationMultiplier[year] );
              Plan plan = new Plan( _StrategyDataManager.Strategy );
              plan.ID = -1; //Because we are loading a new plan, we need to set the plan ID to -1
              plan.LaneMiles = schedMaint.LaneMiles;
              plan.CostPerLaneMile = cost;
              plan.ProjectID = 0;
              plan.Projects = false;
              plan.StrategyID = _StrategyDataManager.Strategy.StrategyID;
              plan.SubTypeID = schedMaint.SubTypeID;
              plan.TreatmentID = schedMaint.TreatmentID;
              plan.TreatmentType = treatment.TypeCode;
              plan.Year = year;
              _StrategyDataManager.Strategy.Plans.Add( plan );
            }
          }
        }
      }
      // Calls ResetData(false) because optimize data is untouched here. Only the design side and
      // the panes are refreshed.
      ResetData(false);
    }

    /// <summary>
    /// Ignored unless the strategy is optimized. Checking shows the Apply button. Unchecking first
    /// pushes any pending edits through ApplyChanges, then hides the button. The choice is written
    /// to UserSettings on every change.
    /// </summary>
    private void _ManuallyApplyCheckBox_CheckedChanged( object sender, EventArgs e )
    {
      if ( _StrategyDataManager.Strategy.Optimized == false )
        return;
      if ( _ManuallyApplyCheckBox.Checked == true )
      {
        _ApplyButton.Visible = true;
        _StrategyDataManager.UserSettings.ManuallyApplyChanges = true;
      }
      else
      {
        if ( _IsDirty == true )
          ApplyChanges();

        _ApplyButton.Visible = false;
        _StrategyDataManager.UserSettings.ManuallyApplyChanges = false;
      }
      _StrategyDataManager.UserSettings.Save();
    }

    private void _ApplyButton_Click( object sender, EventArgs e )
    {
      ApplyChanges();
    }

    #endregion

    #region Misc Functions

    /// <summary>
    /// Checks to see if a filter needs to be shared before saving
    /// </summary>
    /// <returns></returns>
    private bool ShareFilter()
    {
      // Loads the strategy's filter by FilterID. If it is not shared, the user is asked. Yes
      // re-saves it with the same name, description, ID and group and the shared flag set. No
      // shows a warning that the strategy was not saved. The return value is fb.Shared read after
      // this step, and callers save only when it is true.
      using ( RoadFilterBuilder fb = new RoadFilterBuilder() )
      {
        fb.Load( _StrategyDataManager.Strategy.FilterID );

        if ( fb.Shared == false )
        {
          if ( MessageBox.Show( this
                              , "Share this filter?"
                              , "A Filter used in a Strategy must be shared."
                              , MessageBoxButtons.YesNo
                              , MessageBoxIcon.Question ) == DialogResult.Yes )
          {
            fb.Save( fb.Name, fb.Description, true, (int)fb.ID, fb.Group );
          }
          else
          {
            MessageBox.Show( this
                           , "Strategy not saved."
                           , "Filter is not shared."
                           , MessageBoxButtons.OK
                           , MessageBoxIcon.Warning );
          }
        }
        return fb.Shared;
      }
    }

    /// <summary>
    /// Applies the form docking settings, forms may update these settings during runtime.
    /// </summary>
    private void ApplyDefaultDockPanelState()
    {
      // Rebuilds the default layout from scratch. Each existing child is disposed and its field
      // cleared through the setter, which also detaches the optimize DataChanged handler. The Show
      // calls then create fresh instances through the lazy getters.
      Trace.WriteLine("Applying default Dock Panel state", typeof(StrategyDesignDockParent).Name);
      if (_NetworkForm != null)
      {
        NetworkForm.Dispose();
      }
      NetworkForm = null;

      if (_StrategyForm != null)
      {
        StrategyForm.Dispose();
      }
      StrategyForm = null;

      if (_OptimizeForm != null)
      {
        OptimizeForm.Dispose();
      }
      OptimizeForm = null;

      if (_AllStrategiesChartForm != null)
      {
        AllStrategiesChartForm.Dispose();
      }
      AllStrategiesChartForm = null;

      if (_DynamicStrategiesChartForm != null)
      {
        DynamicStrategiesChartForm.Dispose();
      }
      DynamicStrategiesChartForm = null;

      if (_ManualStrategiesChartForm != null)
      {
        ManualStrategiesChartForm.Dispose();
      }
      ManualStrategiesChartForm = null;

      // The network pane is docked left, and the design and optimize forms become documents. The
      // all-strategies chart is split off to the right of the design form's pane, taking 0.45 of
      // it. The dynamic and manual charts are added as documents of the panel hosting it. Floating
      // sizes are widened by 25 pixels.
      NetworkForm.Show(_DockPanel, DockState.DockLeft);
      StrategyForm.Show(_DockPanel, DockState.Document);
      OptimizeForm.Show(_DockPanel, DockState.Document);
      _DockPanel.DockRightPortion = 350F;
      _DockPanel.DocumentTabStripLocation = DocumentTabStripLocation.Top;

      AllStrategiesChartForm.Show(StrategyForm.Pane, DockAlignment.Right, 0.45);
      AllStrategiesChartForm.DockPanel.DefaultFloatWindowSize = new Size(AllStrategiesChartForm.Width + 25, AllStrategiesChartForm.Height);
      AllStrategiesChartForm.DockPanel.DocumentTabStripLocation = DocumentTabStripLocation.Top;

      DynamicStrategiesChartForm.Show(AllStrategiesChartForm.DockPanel, DockState.Document);
      DynamicStrategiesChartForm.DockPanel.DefaultFloatWindowSize = new Size(DynamicStrategiesChartForm.Width + 25, DynamicStrategiesChartForm.Height);
      ManualStrategiesChartForm.Show(AllStrategiesChartForm.DockPanel, DockState.Document);
      ManualStrategiesChartForm.DockPanel.DefaultFloatWindowSize = new Size(ManualStrategiesChartForm.Width + 25, ManualStrategiesChartForm.Height);

      // These last Show calls bring the all-strategies chart and the design form to the front of
      // their panes.
      AllStrategiesChartForm.Show();
      StrategyForm.Show();
    }

    /// <summary>
    /// Applies the saved window (form docking) state
    /// </summary>
    private void ApplySavedDockPanelState()
    {
      // A missing or empty saved layout falls back to the default. The loader maps each persisted
      // string, a full type name as produced by Type.ToString, to the matching lazy property,
      // which creates the form if needed, and records the type. Unknown strings return null.
      string dockStateXml = _StrategyDataManager.UserSettings.DockPanelStateXML;
      if (string.IsNullOrEmpty(dockStateXml) == true)
      {
        ApplyDefaultDockPanelState();
        return;
      }
      List<Type> loadedFormTypes = new List<Type>();
      DeserializeDockContent loader = delegate(string persistString)
      {
        if (persistString == typeof(StrategyNetworkForm).ToString())
        {
          loadedFormTypes.Add(typeof (StrategyNetworkForm));
          return NetworkForm;
        }
        if (persistString == typeof(StrategyDesignForm).ToString())
        {
          loadedFormTypes.Add(typeof(StrategyDesignForm));
          return StrategyForm;
        }
        if (persistString == typeof(OptimizeDesignForm).ToString())
        {
          loadedFormTypes.Add(typeof(OptimizeDesignForm));
          return OptimizeForm;
        }
        if (persistString == typeof(DynamicStrategiesChartForm).ToString())
        {
          loadedFormTypes.Add(typeof(DynamicStrategiesChartForm));
          return DynamicStrategiesChartForm;
        }
        if (persistString == typeof(AllStrategiesChartForm).ToString())
        {
          loadedFormTypes.Add(typeof(AllStrategiesChartForm));
          return AllStrategiesChartForm;
        }
        if (persistString == typeof(ManualStrategiesChartForm).ToString())
        {
          loadedFormTypes.Add(typeof(ManualStrategiesChartForm));
          return ManualStrategiesChartForm;  
        }
        return null;    
      };
      try
      {
        Trace.WriteLine("Applying saved dock panel state", typeof(StrategyDesignDockParent).Name);
        using (MemoryStream stream = new MemoryStream())
        {
          // The stored XML is written as UTF-16 into a memory stream. The writer is flushed and
          // the stream rewound, so LoadFromXml reads the whole text from the start.
          using (StreamWriter sw = new StreamWriter(stream, UnicodeEncoding.Unicode))
          {
            sw.Write(dockStateXml);
            sw.Flush();
            stream.Seek(0, SeekOrigin.Begin);
            _DockPanel.LoadFromXml(stream, loader);
          }
        }
        // If any of the six form types was absent from the saved XML, the whole layout is replaced
        // with the default, so every pane exists afterwards. A load exception leads to the default
        // in the same way.
        Type[] requiredFormTypes = new Type[] { typeof(StrategyNetworkForm),
                                                typeof(StrategyDesignForm),
                                                typeof(OptimizeDesignForm),
                                                typeof(DynamicStrategiesChartForm),
                                                typeof(AllStrategiesChartForm),
                                                typeof(ManualStrategiesChartForm) };
        foreach (Type formType in requiredFormTypes)
        {
          if (loadedFormTypes.Contains(formType) == false)
          {
            //if this form wasn't loaded, that means a new form was added, so we need to revert to default.
            Trace.WriteLine("Reverting DockPanelState to default", typeof(StrategyDesignDockParent).Name);
            ApplyDefaultDockPanelState();
            break;
          }
        }
      }
      catch (Exception e)
      {
        Trace.WriteLine("Swallowed exception (" + e.GetType().Name + ") Loading Saved DockPanelState: " +
                        e.ToHumanReadableString(), typeof(StrategyDesignDockParent).Name);
        ApplyDefaultDockPanelState();
      }
    }

    /// <summary>
    /// Allows editing of the strategy settings
    /// </summary>
    private void EditSettings()
    {
      try
      {
        // Apply changes so that the budget values are updated before editing
        if (_IsDirty == true) ApplyChanges();

        // Snapshot taken before the dialog so that changes can be detected afterwards. The
        // included subtype IDs and the hidden treatment IDs are copied into new lists, so later
        // changes to the originals do not alter the snapshot.
        int oldBaseYear = _StrategyDataManager.Strategy.BaseYear;
        int oldYears = _StrategyDataManager.Strategy.Years;
        double oldInflation = _StrategyDataManager.Strategy.Inflation;
        Int16 oldFilter = _StrategyDataManager.Strategy.FilterID;
        string oldFilterName = _StrategyDataManager.Strategy.FilterName;
        bool oldConstant = _StrategyDataManager.Strategy.InflationBudgetConstant;
        DateTime oldDate = _StrategyDataManager.Strategy.DateRun.Date;
        List<int> oldIncludedSubtypeIds = new List<int>();
        foreach ( SurfaceSubtype subtype in _StrategyDataManager.Strategy.SubTypes )
          if ( subtype.Use == true )
            oldIncludedSubtypeIds.Add( subtype.ID );

        List<int> oldHiddenTreatmentIds = new List<int>();
        foreach (int id in _StrategyDataManager.UserSettings.HiddenTreatments)
          oldHiddenTreatmentIds.Add(id);

        // The road layer of the current view is passed to the settings dialog.
        var map = _StrategyDataManager.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
        // A null result is taken as a cancel. Because the dialog may already have written into the
        // strategy, a change to the base year, years, inflation, filter or subtype Use flags (a
        // filter or date pick reloads the subtypes) is reverted here and the strategy reloaded
        // through PreLoad. The subtype Use flags are then restored from the snapshot, since
        // PreLoad runs before they are set back.
        if ( StrategyCreateForm.EditSettings( map
                                          , _StrategyDataManager
                                          , false
                                          , false ) == null )
        {
          // Values that need to be re-calculated on the change in filter.
          // Only do the work for strategies that have been run.
          if ( oldBaseYear != _StrategyDataManager.Strategy.BaseYear ||
               oldYears != _StrategyDataManager.Strategy.Years ||
               oldInflation != _StrategyDataManager.Strategy.Inflation ||
               oldFilter != _StrategyDataManager.Strategy.FilterID ||
               _StrategyDataManager.Strategy.SubTypes.Any( subtype => subtype.Use != oldIncludedSubtypeIds.Contains( subtype.ID ) ) )
          {
            _StrategyDataManager.Strategy.FilterID = oldFilter;
            _StrategyDataManager.Strategy.FilterName = oldFilterName;
            _StrategyDataManager.Strategy.Years = oldYears;
            _StrategyDataManager.Strategy.BaseYear = oldBaseYear;
            _StrategyDataManager.Strategy.Inflation = oldInflation;
            _StrategyDataManager.Strategy.PreLoad();
            // The Use flags are rebuilt from the snapshot: subtypes whose IDs were included become
            // true, and all others false.
            foreach ( SurfaceSubtype subtype in _StrategyDataManager.Strategy.SubTypes )
              if ( oldIncludedSubtypeIds.Contains( subtype.ID ) == true )
                subtype.Use = true;
              else
                subtype.Use = false;
          }
          return;
        }

        // Settings for the views may be updated at the form level.
        int newBaseYear = _StrategyDataManager.Strategy.BaseYear;
        // Second snapshot, taken after the dialog was accepted, to compare against the first.
        int newYears = _StrategyDataManager.Strategy.Years;
        double newInflation = _StrategyDataManager.Strategy.Inflation;
        Int16 newFilter = _StrategyDataManager.Strategy.FilterID;
        DateTime newDate = _StrategyDataManager.Strategy.DateRun.Date;
        List<int> newIncludedSubtypeIds = new List<int>();
        foreach (SurfaceSubtype subtype in _StrategyDataManager.Strategy.SubTypes)
          if (subtype.Use == true)
            newIncludedSubtypeIds.Add(subtype.ID);

        List<int> newHiddenTreatmentIds = new List<int>();
        foreach (int id in _StrategyDataManager.UserSettings.HiddenTreatments)
          newHiddenTreatmentIds.Add(id);

        // Gathers whether any relevant setting changed. Only then is the strategy marked Modified
        // and fully reset.
        bool refreshChange = false;
        if ( newYears != oldYears )
        {
          // Remove future costs beyond new year count otherwise mess-up inflation calc.
          _StrategyDataManager.Strategy.Plans.RemoveAll( pl => { return ( pl.Year > newYears ); } );

          refreshChange = true;
        }

        // Only the calendar day of DateRun is compared.
        if ( oldDate.Date != newDate.Date )
        {
          // Need re-calc with new date.
          // Cost expenditures will be reset
          _StrategyDataManager.RebuildBRATETORAtBaseYear();

          refreshChange = true;
        }

        // Shows a two-button dialog. Button1, Lane Miles, sets InflationBudgetConstant to false,
        // and Button2, Budget, sets it to true. The label of the present choice carries
        // "(current)", and any other result leaves the flag as it was. A changed choice is also
        // saved as the user's default.
        if ( oldInflation != newInflation )
        {
          // Update the inflation calcs so that the grids update.

          string a = " Lane Miles ";
          string b = " Budget ";
          string msg = "Treatment costs will be adjusted for inflation. " +
                       "When rows for new years are added for a treatment, either " + a + " or " + b + " can be held constant. " +
                       "Choose one.";

          string current = " (current) ";

          bool saveVal = _StrategyDataManager.Strategy.InflationBudgetConstant;

          if (saveVal == true)
            b += current;
          else
            a += current;

          ExceptionMessageBox dlg = new ExceptionMessageBox(msg);
          dlg.Buttons = ExceptionMessageBoxButtons.Custom;
          dlg.SetButtonText(a, b);
          dlg.ShowCheckBox = false;
          dlg.ShowToolBar = false;
          dlg.Symbol = ExceptionMessageBoxSymbol.Question;
          dlg.Show(this);

          switch (dlg.CustomDialogResult)
          {
            case ExceptionMessageBoxDialogResult.Button1:
              _StrategyDataManager.Strategy.InflationBudgetConstant = false;
              break;
            case ExceptionMessageBoxDialogResult.Button2:
              _StrategyDataManager.Strategy.InflationBudgetConstant = true;
              break;
          }

          if ( saveVal != _StrategyDataManager.Strategy.InflationBudgetConstant )
          {
            _StrategyDataManager.UserSettings.InflationBudgetConstant = _StrategyDataManager.Strategy.InflationBudgetConstant;
            _StrategyDataManager.UserSettings.Save();
          }

          // Yearly inflation is rebuilt before the plans are adjusted. With the budget held
          // constant, plan lane miles are recomputed; otherwise plan costs are.
          _StrategyDataManager.Strategy.YearlyInflation_Build();

          if ( _StrategyDataManager.Strategy.InflationBudgetConstant )
            _StrategyDataManager.Strategy.UpdatePlanMiles();
          else
            _StrategyDataManager.Strategy.UpdatePlanCosts();

          refreshChange = true;
        }

        // Differences in either direction trigger a refresh. With old subtypes {1,2,3} and new
        // {2,3,4}, newSubtypes is {4} and oldSubtypes is {1}, and the loop below removes every
        // plan for subtype 1.
        List<int> newSubtypes = newIncludedSubtypeIds.Except( oldIncludedSubtypeIds ).ToList();
        List<int> oldSubtypes = oldIncludedSubtypeIds.Except( newIncludedSubtypeIds ).ToList();
        if ( newSubtypes.Any() || oldSubtypes.Any() )
          refreshChange = true;

        foreach ( int oldSubtype in oldIncludedSubtypeIds )
          if ( newIncludedSubtypeIds.Contains( oldSubtype ) == false )
          {
            // Lose old subtypes
            _StrategyDataManager.Strategy.Plans.RemoveAll( pl => { return ( pl.SubTypeID == oldSubtype ); } );
            refreshChange = true;
          }

        // Hidden-treatment changes only trigger a refresh. The oldSubtypes variable is reused here
        // to hold treatment IDs that are no longer hidden.
        List<int> newTreatments = newHiddenTreatmentIds.Except( oldHiddenTreatmentIds ).ToList();
        oldSubtypes = oldHiddenTreatmentIds.Except( newHiddenTreatmentIds ).ToList();
        if ( newTreatments.Any() || oldSubtypes.Any() )
          refreshChange = true;

        // A filter change sets NewAndUnsaved. The next Save then goes through SaveAs, and Print
        // and Compare require a save first.
        if ( newFilter != oldFilter )
        {
          refreshChange = true;
          _StrategyDataManager.Strategy.NewAndUnsaved = true;
        }

        if ( refreshChange == true )
        {
          _StrategyDataManager.Strategy.Modified = true;
          ResetData( true );
        }
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    /// <summary>
    /// Requires a shared filter and a non-blank name from the input box, which is trimmed. The name
    /// is looked up only for a new strategy or a renamed one.
    /// </summary>
    private void SaveAs()
    {
      try
      {
        if ( ShareFilter() == false )
          return;

        string name = _StrategyDataManager.Strategy.StrategyName;
        if ( InputBoxForm.Show( "Strategy Name"
                              , "Enter a name for the strategy."
                              , name
                              , new InputBoxValidatingHandler( InputBox_Validating ), out name) == DialogResult.Cancel)
        {
          return;
        }

        name = name.Trim();

        // Load strategy with string from input box before setting _StrategyDataManager.Strategy.StrategyName
        // int loaded may not updated outside of clause, therefore if loaded is greater than 0 the strategy exists in the database
        // The _StrategyDataManager.Strategy.StrategyName gets set when !(_StrategyDataManager.Strategy.StrategyID > 0)

        if ( _StrategyDataManager.Strategy.StrategyID <= 0 || _StrategyDataManager.Strategy.StrategyName != name )
        {
          // id stays 0 when Strategy.Load returns no strategy with a StrategyID above 0. If one
          // exists and the user agrees, its ID is taken so the save replaces it. For example,
          // saving as "B" when "B" already has ID 12 leaves StrategyID at 12.
          int id = 0;
          Strategy strategy = Strategy.Load( name );
          if ( strategy.StrategyID > 0 )
          {
            if ( MessageBox.Show( this
                                , "Strategy name (" + name + ") already exists in the database. Overwrite?"
                                , "Overwrite Strategy?"
                                , MessageBoxButtons.YesNo
                                , MessageBoxIcon.Question ) == DialogResult.No )
            {
              return;
            }
            id = strategy.StrategyID;
          }

          _StrategyDataManager.Strategy.StrategyID = id;
          _StrategyDataManager.Strategy.StrategyName = name;
        }

        // An existing strategy saved under its current name keeps its ID and is saved directly.
        _StrategyDataManager.Strategy.Save();
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    /// <summary>
    /// This is the shared refresh. It builds the filter summary, optionally rebuilds optimize data
    /// and the optimize forms, rebuilds design data, updates the state matrix, raises
    /// OnDataChanged, then refreshes the network pane, icon, design grid and manual chart. It reads
    /// the backing fields directly, so the dock layout must already have created those forms.
    /// </summary>
    private void ResetData(bool rebuildOptimizeData)
    {
      // Re-calcuate filter options and clear/rebuild optimize data if specified
      _StrategyDataManager.Strategy.FilterSummary_Build();

      if ( rebuildOptimizeData == true )
      {
        // The argument is true from clear, from a settings change, and when optimization is
        // activated. It is false from optimize-pane changes, from scheduled maintenance and when
        // optimization is deactivated.
        _StrategyDataManager.BuildInitialOptimizeDesignData();
        _OptimizeForm.RebuildForms();
      }

      // Rebuild data
      _StrategyDataManager.BuildInitialDesignData();

      // Ensure that the consistency of Plans is maintained
      _StrategyDataManager.Strategy.UpdateStateMatrix(); // Map already updated on run
      _StrategyDataManager.OnDataChanged();

      _NetworkForm.BuildForm();

      SetIcon();

      _StrategyForm.RebuildGrid();
      _ManualStrategiesChartForm.RefreshControls();
    }

    /// <summary>
    /// Method which sets the controls to the not optimized state.
    /// </summary>
    private void SetToNotOptimized()
    {
      // Reverses SetToOptimized. Unlike the clear command, this empties all four constraint lists,
      // ConstraintsOptimizer included, and marks the strategy modified.
      _ClearToolStripMenuItem.Text = _CLEARSTRATEGY;

      _OptimizeForm.DockState = DockState.Hidden;
      _StrategyDataManager.Strategy.Optimized = false;
      _StrategyDataManager.Strategy.Modified = true;
      _ManuallyApplyCheckBox.Visible = false;
      _ApplyButton.Visible = false;
      // Need to clear the optimizer settings when setting back to non-optimized.
      _StrategyDataManager.Strategy.ConstraintsOptimizer.Clear();
      _StrategyDataManager.Strategy.ConstraintsOverallBudget.Clear();
      _StrategyDataManager.Strategy.ConstraintsSubtypeBudget.Clear();
      _StrategyDataManager.Strategy.ConstraintsTreatmentBudget.Clear();
    }

    /// <summary>
    /// Method which sets the controls to the optimized state.
    /// </summary>
    private void SetToOptimized()
    {
      // The Apply button is shown only if manual apply is already checked. The optimize pane is
      // shown and brought forward.
      _ClearToolStripMenuItem.Text = _CLEARBUDGETS;

      _ManuallyApplyCheckBox.Visible = true;
      
      if ( _ManuallyApplyCheckBox.Checked == true )
        _ApplyButton.Visible = true;

      // Optimized stuff
      _OptimizeForm.Show();
      _OptimizeForm.Activate();
      _StrategyDataManager.Strategy.Optimized = true;
      _StrategyDataManager.Strategy.Modified = true;

      // Set interventions which were not selected for the Optimized strategy to be selected but marked as hidden,
      // so that the user may de-hide the treatments instead of starting the strategy over.
      // For the initial condition of the optimized strategy all appropriate default strategies should be transfered from
      // the dynamic strategy.
      foreach ( Plan plan in _StrategyDataManager.Strategy.Plans.Where( p => p.LaneMiles > 0 ) )
      {
        // Only plans with positive lane miles count. A treatment is added, with Use set to true,
        // only if it is not already in TreatmentsOptimized and a match exists in Treatments, so
        // repeated activation does not duplicate entries.
        if ( _StrategyDataManager.Strategy.TreatmentsOptimized.Where( trt => trt.SubTypeID == plan.SubTypeID && trt.TreatmentID == plan.TreatmentID ).FirstOrDefault() == null )
        {
          var t = _StrategyDataManager.Strategy.Treatments.Where( trt => trt.SubTypeID == plan.SubTypeID && trt.TreatmentID == plan.TreatmentID ).FirstOrDefault();
          if ( t != null )
          {
            t.Use = true;
            _StrategyDataManager.Strategy.TreatmentsOptimized.Add( t );
          }
        }
      }
    }

    /// <summary>
    /// Checks that a strategy name has been entered.
    /// </summary>
    /// <param name="e"></param>
    private void InputBox_Validating(InputBoxValidatingArgs e)
    {
      // A whitespace-only name is rejected, and e.Message explains why.
      if (e.Text.Trim().Length == 0)
      {
        e.Cancel = true;
        e.Message = "A strategy name is required.";
      }
    }

    /// <summary>
    /// Sets the docked icon to indicate whether its an optimized or unoptimized strategy.
    /// </summary>
    private void SetIcon()
    {
      // The document icon is shown only for optimized strategies.
      if ( _StrategyDataManager.Strategy.Optimized == true )
        _DockPanel.ShowDocumentIcon = true;
      else
        _DockPanel.ShowDocumentIcon = false;
    }

    /// <summary>
    /// Applies the changes in the data entry control to the underlying data.
    /// </summary>
    private void ApplyChanges()
    {
      // Does nothing when the strategy is not optimized, leaving _IsDirty as it was. Compared with
      // ResetData, it skips the filter summary, the optimize data rebuild and the network pane
      // refresh.
      if ( _StrategyDataManager.Strategy.Optimized == false )
        return;
      try
      {
        // Use listener to flag further datachanges to not reset the window when we
        // update the budgets.
        using ( HushHelper h = new HushHelper( _MANUALLYAPPLYCHANGES ) )
        {
          // Transform user input to budget grids
          _OptimizeForm.ManuallyApplyChanges();

          _StrategyDataManager.BuildInitialDesignData();

          // Ensure that the consistency of Plans is maintained
          _StrategyDataManager.Strategy.UpdateStateMatrix();
          _StrategyDataManager.OnDataChanged();

          _StrategyForm.RebuildGrid();

          _ManualStrategiesChartForm.RefreshControls();

          // The dirty flag is cleared while the HushHelper scope is still open.
          UpdateApplyButtonState( false );
        }
      }
      catch ( Exception ex )
      {
        ex.DisplayException( this );
      }
    }

    /// <summary>
    /// Dirty shows red bold text, clean shows the default colour in regular text. A new Font is
    /// built from the current one on each call. _IsDirty is what the print, compare and settings
    /// paths check.
    /// </summary>
    private void UpdateApplyButtonState( bool isDirty )
    {
      if ( isDirty == true )
      {
        _ApplyButton.ForeColor = Color.Red;
        _ApplyButton.Font = new Font(_ApplyButton.Font, FontStyle.Bold);
      }
      else
      {
        _ApplyButton.ForeColor = SystemColors.ControlText;
        _ApplyButton.Font = new Font( _ApplyButton.Font, FontStyle.Regular );
      }
      _IsDirty = isDirty;
    }

    #endregion

    #endregion

    #region Designer Code ------------------------------------

    /// <summary>
    /// Cleans up any resources being used.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      // Each child is disposed in its own try, so a failure in one is only written to Debug and
      // the rest are still disposed. Assigning null through the OptimizeForm setter also detaches
      // its DataChanged handler.
      if (disposing)
      {
        if (components != null)
        {
          components.Dispose();
        }
        try
        {
          if (_OptimizeForm != null)
          {
            OptimizeForm.Dispose();
          }
          OptimizeForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of OptimizeForm: " + e);
        }
        try
        {
          if (_NetworkForm != null)
          {
            NetworkForm.Dispose();
          }
          NetworkForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of NetworkForm: " + e);
        }
        try
        {
          if (_AllStrategiesChartForm != null)
          {
            AllStrategiesChartForm.Dispose();
          }
          AllStrategiesChartForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of AllStrategiesChartForm: " + e);
        }

        try
        {
          if (_DynamicStrategiesChartForm != null)
          {
            DynamicStrategiesChartForm.Dispose();
          }
          DynamicStrategiesChartForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of DynamicStrategiesChartForm: " + e);
        }
        try
        {
          if (_ManualStrategiesChartForm != null)
          {
            ManualStrategiesChartForm.Dispose();
          }
          ManualStrategiesChartForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of ManualStrategiesChartForm: " + e);
        }
        StrategyForm = null;
        try
        {
          if (_StrategyForm != null)
          {
            StrategyForm.Dispose();
          }
          StrategyForm = null;
        }
        catch (Exception e)
        {
          Debug.WriteLine("Swallowed exception (" + e.GetType().Name + ") Disposing of StrategyForm: " + e);
        }
        // Clears BoundForm on the module's stored form state so it no longer refers to this form.
        _StrategyDataManager.UserSettings.ModuleFormState.BoundForm = null; 
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Designer layout. FormClosing and Shown are wired at the end, while Load is wired in the
    /// constructor. The Apply button starts hidden, and the clear item starts with the strategy
    /// text, which the Load handler replaces when the strategy is optimized.
    /// </summary>
    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(StrategyDesignDockParent));
      _DockPanel = new WeifenLuo.WinFormsUI.Docking.DockPanel();
      _ToolStrip = new System.Windows.Forms.ToolStrip();
      _SaveButton = new System.Windows.Forms.ToolStripButton();
      _EditButton = new System.Windows.Forms.ToolStripButton();
      _ToolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      _OptimizeButton = new System.Windows.Forms.ToolStripButton();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      _PrintButton = new System.Windows.Forms.ToolStripButton();
      _CompareButton = new System.Windows.Forms.ToolStripButton();
      _SaveContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      _SaveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      _SaveAsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      _EditContextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
      _EditSettingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      _ClearToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      _AddScheduledMaintenanceToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
      _LableAlignmentTableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
      _ApplyButton = new System.Windows.Forms.Button();
      _ManuallyApplyCheckBox = new System.Windows.Forms.CheckBox();
      _ToolStrip.SuspendLayout();
      _SaveContextMenuStrip.SuspendLayout();
      _EditContextMenuStrip.SuspendLayout();
      _LableAlignmentTableLayoutPanel.SuspendLayout();
      this.SuspendLayout();
      // 
      // _DockPanel
      // 
      _DockPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
      this._DockPanel.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this._DockPanel.DockBackColor = System.Drawing.SystemColors.Control;
      this._DockPanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this._DockPanel.Location = new System.Drawing.Point(0, 37);
      this._DockPanel.Name = "_DockPanel";
      this._DockPanel.ShowDocumentIcon = true;
      this._DockPanel.Size = new System.Drawing.Size(969, 593);
      this._DockPanel.TabIndex = 2;
      // 
      // _ToolStrip
      // 
      _ToolStrip.Dock = System.Windows.Forms.DockStyle.None;
      _ToolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
      _ToolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            _SaveButton,
            _EditButton,
            _ToolStripSeparator1,
            _OptimizeButton,
            this.toolStripSeparator1,
            _PrintButton,
            _CompareButton});
      _ToolStrip.LayoutStyle = System.Windows.Forms.ToolStripLayoutStyle.HorizontalStackWithOverflow;
      _ToolStrip.Location = new System.Drawing.Point(3, 3);
      _ToolStrip.Name = "_ToolStrip";
      _ToolStrip.Size = new System.Drawing.Size(251, 25);
      _ToolStrip.TabIndex = 3;
      // 
      // _SaveButton
      // 
      _SaveButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      _SaveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      _SaveButton.Name = "_SaveButton";
      _SaveButton.Size = new System.Drawing.Size(35, 22);
      _SaveButton.Text = "Save";
      _SaveButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      _SaveButton.ToolTipText = "Save the current strategy";
      _SaveButton.Click += new System.EventHandler(this._SaveButton_Click);
      // 
      // _EditButton
      // 
      _EditButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      _EditButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      _EditButton.Name = "_EditButton";
      _EditButton.Size = new System.Drawing.Size(31, 22);
      _EditButton.Text = "Edit";
      _EditButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      _EditButton.ToolTipText = "Clear design data or edit settings";
      _EditButton.Click += new System.EventHandler(this._EditButton_Click);
      // 
      // _ToolStripSeparator1
      // 
      _ToolStripSeparator1.Name = "_ToolStripSeparator1";
      _ToolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // _OptimizeButton
      // 
      _OptimizeButton.CheckOnClick = true;
      _OptimizeButton.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
      _OptimizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      _OptimizeButton.Name = "_OptimizeButton";
      _OptimizeButton.Size = new System.Drawing.Size(59, 22);
      _OptimizeButton.Text = "Optimize";
      _OptimizeButton.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      _OptimizeButton.ToolTipText = "Toggle Optimize Design Form";
      _OptimizeButton.Click += new System.EventHandler(this._OptimizeButton_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
      // 
      // _PrintButton
      // 
      _PrintButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      _PrintButton.Name = "_PrintButton";
      _PrintButton.Size = new System.Drawing.Size(51, 22);
      _PrintButton.Text = "Reports";
      _PrintButton.ToolTipText = "View reports for strategy";
      _PrintButton.Click += new System.EventHandler(this._PrintButton_Click);
      // 
      // _CompareButton
      // 
      _CompareButton.ImageTransparentColor = System.Drawing.Color.Magenta;
      _CompareButton.Name = "_CompareButton";
      _CompareButton.Size = new System.Drawing.Size(60, 22);
      _CompareButton.Text = "Compare";
      _CompareButton.ToolTipText = "Compare other strategies to the current stategy";
      _CompareButton.Click += new System.EventHandler(this._CompareButton_Click);
      // 
      // _SaveContextMenuStrip
      // 
      _SaveContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            _SaveToolStripMenuItem,
            _SaveAsToolStripMenuItem});
      _SaveContextMenuStrip.Name = "_CheckContextMenuStrip";
      _SaveContextMenuStrip.Size = new System.Drawing.Size(115, 48);
      // 
      // _SaveToolStripMenuItem
      // 
      _SaveToolStripMenuItem.Name = "_SaveToolStripMenuItem";
      _SaveToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
      _SaveToolStripMenuItem.Text = "Save";
      _SaveToolStripMenuItem.Click += new System.EventHandler(this._SaveToolStripMenuItem_Click);
      // 
      // _SaveAsToolStripMenuItem
      // 
      _SaveAsToolStripMenuItem.Name = "_SaveAsToolStripMenuItem";
      _SaveAsToolStripMenuItem.Size = new System.Drawing.Size(114, 22);
      _SaveAsToolStripMenuItem.Text = "Save As";
      _SaveAsToolStripMenuItem.Click += new System.EventHandler(this._SaveAsToolStripMenuItem_Click);
      // 
      // _EditContextMenuStrip
      // 
      _EditContextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            _EditSettingsToolStripMenuItem,
            _ClearToolStripMenuItem,
            this.toolStripSeparator2,
            _AddScheduledMaintenanceToolStripMenuItem});
      _EditContextMenuStrip.Name = "_CheckContextMenuStrip";
      _EditContextMenuStrip.Size = new System.Drawing.Size(319, 76);
      // 
      // _EditSettingsToolStripMenuItem
      // 
      _EditSettingsToolStripMenuItem.Name = "_EditSettingsToolStripMenuItem";
      _EditSettingsToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
      _EditSettingsToolStripMenuItem.Text = "Edit Strategy Settings";
      _EditSettingsToolStripMenuItem.Click += new System.EventHandler(this._EditSettingsToolStripMenuItem_Click);
      // 
      // _ClearToolStripMenuItem
      // 
      _ClearToolStripMenuItem.DoubleClickEnabled = true;
      _ClearToolStripMenuItem.Name = "_ClearToolStripMenuItem";
      _ClearToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
      _ClearToolStripMenuItem.Text = "Clear Strategy Design";
      _ClearToolStripMenuItem.Click += new System.EventHandler(this._ClearToolStripMenuItem_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(315, 6);
      // 
      // _AddScheduledMaintenanceToolStripMenuItem
      // 
      _AddScheduledMaintenanceToolStripMenuItem.Name = "_AddScheduledMaintenanceToolStripMenuItem";
      _AddScheduledMaintenanceToolStripMenuItem.Size = new System.Drawing.Size(318, 22);
      _AddScheduledMaintenanceToolStripMenuItem.Text = "Add Scheduled Maintenance Items to Strategy";
      _AddScheduledMaintenanceToolStripMenuItem.Click += new System.EventHandler(this._AddScheduledMaintenanceToolStripMenuItem_Click);
      // 
      // _LableAlignmentTableLayoutPanel
      // 
      _LableAlignmentTableLayoutPanel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      _LableAlignmentTableLayoutPanel.ColumnCount = 2;
      _LableAlignmentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
      _LableAlignmentTableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
      _LableAlignmentTableLayoutPanel.Controls.Add(_ApplyButton, 0, 0);
      _LableAlignmentTableLayoutPanel.Controls.Add(_ManuallyApplyCheckBox, 1, 0);
      _LableAlignmentTableLayoutPanel.Location = new System.Drawing.Point(563, -1);
      _LableAlignmentTableLayoutPanel.Margin = new System.Windows.Forms.Padding(0);
      _LableAlignmentTableLayoutPanel.Name = "_LableAlignmentTableLayoutPanel";
      _LableAlignmentTableLayoutPanel.RowCount = 1;
      _LableAlignmentTableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle());
      _LableAlignmentTableLayoutPanel.Size = new System.Drawing.Size(406, 31);
      _LableAlignmentTableLayoutPanel.TabIndex = 49;
      // 
      // _ApplyButton
      // 
      _ApplyButton.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      _ApplyButton.AutoSize = true;
      _ApplyButton.Location = new System.Drawing.Point(105, 3);
      _ApplyButton.MinimumSize = new System.Drawing.Size(25, 25);
      _ApplyButton.Name = "_ApplyButton";
      _ApplyButton.Size = new System.Drawing.Size(150, 25);
      _ApplyButton.TabIndex = 4;
      _ApplyButton.Text = "Apply Changes";
      _ApplyButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
      _ApplyButton.UseVisualStyleBackColor = true;
      _ApplyButton.Visible = false;
      _ApplyButton.Click += new System.EventHandler(this._ApplyButton_Click);
      // 
      // _ManuallyApplyCheckBox
      // 
      _ManuallyApplyCheckBox.Anchor = System.Windows.Forms.AnchorStyles.Right;
      _ManuallyApplyCheckBox.AutoSize = true;
      _ManuallyApplyCheckBox.Location = new System.Drawing.Point(261, 7);
      _ManuallyApplyCheckBox.Name = "_ManuallyApplyCheckBox";
      _ManuallyApplyCheckBox.Size = new System.Drawing.Size(142, 17);
      _ManuallyApplyCheckBox.TabIndex = 5;
      _ManuallyApplyCheckBox.Text = "Manually Apply Changes";
      _ManuallyApplyCheckBox.UseVisualStyleBackColor = true;
      _ManuallyApplyCheckBox.CheckedChanged += new System.EventHandler(this._ManuallyApplyCheckBox_CheckedChanged);
      // 
      // StrategyDesignDockParent
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
      this.ClientSize = new System.Drawing.Size(970, 631);
      this.Controls.Add(_LableAlignmentTableLayoutPanel);
      this.Controls.Add(_ToolStrip);
      this.Controls.Add(this._DockPanel);
      this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
      this.MinimizeBox = false;
      this.Name = "StrategyDesignDockParent";
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Strategy Module";
      this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.StrategyDockParent_FormClosing);
      this.Shown += new System.EventHandler(this.Form_Shown);
      _ToolStrip.ResumeLayout(false);
      _ToolStrip.PerformLayout();
      _SaveContextMenuStrip.ResumeLayout(false);
      _EditContextMenuStrip.ResumeLayout(false);
      _LableAlignmentTableLayoutPanel.ResumeLayout(false);
      _LableAlignmentTableLayoutPanel.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    #endregion

    #region Designer Variables

    private IContainer components;

    #region _DockPanel
    private DockPanel _DockPanel;
    #endregion

    #region _ToolStrip
    private ToolStrip _ToolStrip;

    #region _SaveButton
    private ToolStripButton _SaveButton;
    #endregion

    #region _EditButton
    private ToolStripButton _EditButton;
    #endregion

    #region _ToolStripSeparator1
    private ToolStripSeparator _ToolStripSeparator1;
    #endregion

    #region _OptimizeButton
    private ToolStripButton _OptimizeButton;
    #endregion

    #region toolStripSeparator1
    private ToolStripSeparator toolStripSeparator1;
    #endregion

    #region _PrintButton
    private ToolStripButton _PrintButton;
    #endregion

    #endregion

    #region _SaveContextMenuStrip
    private ContextMenuStrip _SaveContextMenuStrip;
    #endregion

    #region _SaveToolStripMenuItem
    private ToolStripMenuItem _SaveToolStripMenuItem;
    #endregion

    #region _SaveAsToolStripMenuItem
    private ToolStripMenuItem _SaveAsToolStripMenuItem;
    #endregion

    #region _EditContextMenuStrip
    private ContextMenuStrip _EditContextMenuStrip;
    #endregion

    #region _ClearToolStripMenuItem
    private ToolStripMenuItem _ClearToolStripMenuItem;
    #endregion

    #region _EditSettingsToolStripMenuItem
    private ToolStripMenuItem _EditSettingsToolStripMenuItem;
    #endregion

    #region _CompareButton
    private ToolStripButton _CompareButton;
    #endregion

    #region toolStripSeparator2
    private ToolStripSeparator toolStripSeparator2;
    #endregion

    #region _AddScheduledMaintenanceToolStripMenuItem
    private ToolStripMenuItem _AddScheduledMaintenanceToolStripMenuItem;
    #endregion

    #region _LableAlignmentTableLayoutPanel
    private TableLayoutPanel _LableAlignmentTableLayoutPanel;
    #endregion

    #region _ApplyButton
    /// <summary>
    /// Visibility is set in Form_Shown, SetToOptimized, SetToNotOptimized and the checkbox handler.
    /// Colour and font change in UpdateApplyButtonState and DirtyEditorBlink_Tick.
    /// </summary>
    private Button _ApplyButton;
    #endregion

    #region _ManuallyApplyCheckBox;
    /// <summary>
    /// Mirrors UserSettings.ManuallyApplyChanges. It is set from that value in Form_Shown and
    /// written back in its CheckedChanged handler.
    /// </summary>
    private CheckBox _ManuallyApplyCheckBox;
    #endregion

    #endregion
  }
}
