/*
 * Runs the road module inside the host application. It builds the road menus, sends their clicks
 * to dialogs, stored procedures and inline SQL, and keeps at most one road dock form open at a
 * time. InitializeSettings loads the road and strategy settings. Initialize reads _Settings, so
 * those settings must already exist when it runs; it then wires the data layer, custom fields,
 * report engine and events, and queues a startup check for stale BRATETOR values. GenerateMenus
 * keeps several menu items in fields so that CurrentView_ActiveLayerChanged can later show or hide
 * them. The add and resegment commands first make sure the road layer is loaded and active and
 * that segments are selected.
 */
namespace VELVATEC.Roadsoft.Road
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Data;
  using System.Data.SqlClient;
  using System.Linq;
  using System.Windows.Forms;
  using DALRINOR.Common;
  using DALRINOR.Common.DB.PCL;
  using DALRINOR.Common.Extensions;
  using DALRINOR.Common.Extensions.PCL;
  using DALRINOR.Common.PCL;
  using DALRINOR.Common.Utils;
  using DALRINOR.Common.WinForms;
  using DALRINOR.Entity.Storage;
  using DALRINOR.Entity.Storage.TSQL;
  using DALRINOR.Roadsoft.Shared.PCL;
  using DALRINOR.Roadsoft.Shared.PCL.Enums;
  using DALRINOR.WinForms.Controls;
  using LorlaRel.RENNORIX;
  using VELVATEC.Roadsoft.Core;
  using VELVATEC.Roadsoft.Core.Filter;
  using VELVATEC.Roadsoft.Road.Curve;
  using VELVATEC.Roadsoft.Road.Forms;
  using VELVATEC.Roadsoft.Road.MultiEdit;
  using VELVATEC.Roadsoft.Road.OM;
  using VELVATEC.Roadsoft.Road.OM.Strategy;
  using VELVATEC.Roadsoft.Road.Properties;
  using VELVATEC.Roadsoft.Road.Translation;
  using VELVATEC.Roadsoft.Shared;
  using VELVATEC.Roadsoft.Shared.FileStore;
  using VELVATEC.Roadsoft.Core.Reports;
  using System.Diagnostics;

  /// <summary>
  /// Module manager for the road layer. It holds the dock form, the two settings objects and the
  /// menu items it must update after creating them, and it supplies menus, the find form and
  /// lookups to the host.
  /// </summary>
  public class RoadModuleManager : ModuleManagerBase
  {
    /// <summary>
    /// The one open road module form, or null. Show creates it and the FormClosed handler clears
    /// it. IsModuleOpen, MultiEdit, ShowCustomFieldsMultiEdit and the reset handlers test it for
    /// null to tell whether the module is open.
    /// </summary>
    private RoadModuleDockParentForm _RoadModuleDockParent;
    /// <summary>
    /// Road module settings, loaded by InitializeSettings. They are passed to the find form, the
    /// report engine, the project search dialogs and the dock form.
    /// </summary>
    private RoadModuleSettings _Settings;
    /// <summary>
    /// Strategy settings, held apart from _Settings. InitializeSettings moves any embedded copy out
    /// of _Settings into this field. The history trend and history map handlers copy it back onto
    /// _Settings.StrategyModuleSettings just before they pass _Settings to a form.
    /// </summary>
    private StrategyModuleSettings _StrategyModuleSettings;
    private List<int> _ComWindowHandles = new List<int>();

    /// <summary>
    /// Null until the Small Segment Tool is first opened. It is set back to null when that form
    /// closes, so the next click builds a new form instead of showing a disposed one.
    /// </summary>
    private SmallSegmentToolForm _SmallSegmentToolForm;

    /// <summary>
    /// These are kept as fields so CurrentView_ActiveLayerChanged can toggle their visibility. The
    /// top-level items and the context menu items are separate instances, each built by
    /// GenerateMenus.
    /// </summary>
    private ClonableToolStripMenuItem _ProjectTopMenu;
    private ClonableToolStripMenuItem _ProjectContextMenu;
    private ToolStripSeparator _ProjectToolstripSeparator;
    private ToolStripSeparator _ProjectToolstripSeparatorContext;

    /// <summary>
    /// The routine maintenance versions of the project menu fields above. They are toggled by the
    /// same rule.
    /// </summary>
    private ClonableToolStripMenuItem _RMaintTopMenu;
    private ClonableToolStripMenuItem _RMaintContextMenu;
    private ToolStripSeparator _RMaintToolstripSeparator;
    private ToolStripSeparator _RMaintToolstripSeparatorContext;
    /// <summary>
    /// Starts hidden. The Ctrl+Alt+E key handler set up in Initialize makes it visible.
    /// </summary>
    private ClonableToolStripMenuItem _CalculateESLNewMenu;
    private ClonableToolStripMenuItem _deteriorationCurveDefNewMenu;
    /// <summary>
    /// Built by GetSTRATSettingMenus. Its check mark is refreshed from _StrategyModuleSettings each
    /// time its parent drop-down opens, because the click handler only flips the setting.
    /// </summary>
    private ClonableToolStripMenuItem _UseWidthSettingMenu;
    /// <summary>
    /// Cached in the same way as the small segment form: null until first shown, and reset to null
    /// when the form closes.
    /// </summary>
    private SegsImprovedWithNoTreatmentForm _SegsImprovedWithNoTreatmentForm;

    /// <summary>
    /// Creates the find form on first use and reuses it afterwards. Closing the form clears the
    /// field, so the next access builds a fresh form on the module layer instead of returning a
    /// disposed one.
    /// </summary>
    protected override Form FindForm
    {
      get
      {
        if (this._FindForm == null)
        {
          this._FindForm = new FindRoadForm((BuiltinMapLayer)this.ModuleLayer, this._Settings.FindFeatureFormSettings);
          this._FindForm.FormClosed += (sender, e) => this._FindForm = null;
        }
        return this._FindForm;
      }
    }

    /// <summary>
    /// Shows the project and routine maintenance menus and their separators, both top-level and in
    /// the context menu, only while the road layer is active. Each field is null-checked because
    /// GenerateMenus may not have run yet. Exceptions are written to Trace and not shown to the
    /// user.
    /// </summary>
    private void CurrentView_ActiveLayerChanged(object sender, VELVATEC.Tatuk.ActiveLayerChangedEventArgs<RSMapLayer> e)
    {
      try
      {
        if (this._ProjectTopMenu != null)
        {
          this._ProjectTopMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._ProjectToolstripSeparator != null)
        {
          this._ProjectToolstripSeparator.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._RMaintTopMenu != null)
        {
          this._RMaintTopMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._RMaintToolstripSeparator != null)
        {
          this._RMaintToolstripSeparator.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }

        if (this._ProjectContextMenu != null)
        {
          this._ProjectContextMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._ProjectToolstripSeparatorContext != null)
        {
          this._ProjectToolstripSeparatorContext.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._RMaintContextMenu != null)
        {
          this._RMaintContextMenu.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
        if (this._RMaintToolstripSeparatorContext != null)
        {
          this._RMaintToolstripSeparatorContext.Visible = CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
        }
      }
      catch (Exception ex)
      {
        Trace.WriteLine(
          "Swallowed exception (" + ex.GetType().Name + ") " +
          "handling CurrentView.ActiveLayerChanged: " + ex.ToHumanReadableString(),
          typeof(RoadModuleManager).Name);
      }
    }

    /// <summary>
    /// Removes both handlers that Show added and clears the field. IsModuleOpen then reports false,
    /// and the next Show builds a new dock form.
    /// </summary>
    private void _RoadModuleDockParent_FormClosed(object sender, FormClosedEventArgs e)
    {
      try
      {
        this._RoadModuleDockParent.FormClosed -= this._RoadModuleDockParent_FormClosed;
        this._RoadModuleDockParent.PrintSegmentRequested -= this._RoadModuleDockParent_PrintSegmentRequested;
        this._RoadModuleDockParent = null;
      }
      catch (Exception ex)
      {
        Trace.WriteLine(
          "Swallowed exception (" + ex.GetType().Name + ") " +
          "unhooking DockParent events: " + ex.ToHumanReadableString(),
          typeof(RoadModuleManager).Name);
      }
    }

    /// <summary>
    /// Prints one segment. The dataset raised by the dock form goes to the road report engine, and
    /// the report with ID PrintSegment is shown modally over the hosting form. ReportEngine is
    /// expected to be the RoadReportEngine created in Initialize.
    /// </summary>
    private void _RoadModuleDockParent_PrintSegmentRequested(DataSet segmentDataSet)
    {
      try
      {
        var reportEngine = this.ReportEngine as RoadReportEngine;
        reportEngine.SetPrintScreenData(segmentDataSet);
        // Options is replaced with a new object, not edited, so any options set earlier on the
        // shared engine are dropped for this print.
        reportEngine.Options = new ReportEngineOptions { ReportID = "PrintSegment" };

        using (var reportForm = new ReportEngineReportViewerForm(reportEngine))
        {
          reportForm.ShowDialog(this.HostingForm);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Keeps filter field captions in step with renamed generic lookups. When a lookup raises a
    /// LookupName change, the filter field Generic1 to Generic4 that matches the sender's value
    /// type takes the lookup's new name. All other property changes are ignored. The filter builder
    /// must contain a field with the matching name.
    /// </summary>
    private void GenericLookup_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
      if (e.PropertyName.Equals("LookupName"))
      {
        if (sender is Shared.EnhancedLookup.DefaultLookup<OM.Generic1LookupValue>)
        {
          this.FilterBuilder.FilterFields.Find(
            filterField => filterField.Name.Equals("Generic1")).Description =
                          OM.Lookups.Generic1Lookup.LookupName;
        }
        else if (sender is Shared.EnhancedLookup.DefaultLookup<OM.Generic2LookupValue>)
        {
          this.FilterBuilder.FilterFields.Find(
            filterField => filterField.Name.Equals("Generic2")).Description =
                          OM.Lookups.Generic2Lookup.LookupName;
        }
        else if (sender is Shared.EnhancedLookup.DefaultLookup<OM.Generic3LookupValue>)
        {
          this.FilterBuilder.FilterFields.Find(
            filterField => filterField.Name.Equals("Generic3")).Description =
                          OM.Lookups.Generic3Lookup.LookupName;
        }
        else if (sender is Shared.EnhancedLookup.DefaultLookup<OM.Generic4LookupValue>)
        {
          this.FilterBuilder.FilterFields.Find(
            filterField => filterField.Name.Equals("Generic4")).Description =
                          OM.Lookups.Generic4Lookup.LookupName;
        }
      }
    }
    /// <summary>
    /// Rebuilds dbo.PROJ_Segment from scratch in one SQL batch, then confirms. Any SQL failure is
    /// shown through DisplayException, and the success message is then skipped.
    /// </summary>
    private void FixOrphanedProjectSegmentsMenu_Click(object sender, EventArgs e)
    {
      try
      {
        // The progress helper stays up only while the batch runs, and the batch is given a 240
        // second timeout.
        using (var helper = new ProgressHelper("Fixing Orphaned Projects Segments"))
        {
          // First the batch collects every road segment that lies inside an existing project
          // range. It then adds segments linked to a project through ROAD_History that were not
          // already collected. Next it merges runs of touching segments. A segment is first when
          // no other segment of the same project and route ends at its start, and last when none
          // starts at its end. Firsts and lasts are numbered by position and paired by number. For
          // example, 0.000-0.500, 0.500-1.000 and 2.000-2.300 give the ranges 0.000-1.000 and
          // 2.000-2.300.
          string sql = @"CREATE TABLE #ProjSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #ProjSegs 
SELECT DISTINCT f.ProjectID, f.PRNo, seg.bmp, seg.Emp
FROM dbo.PROJ_Segment f INNER JOIN dbo.ROAD_Segment seg ON f.PRNo=seg.PRNo 
WHERE seg.bmp>=f.Bmp AND seg.emp<=f.Emp

CREATE TABLE #HistSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #HistSegs
SELECT DISTINCT h.ProjectID, seg.PRNo, seg.Bmp, seg.Emp
FROM dbo.ROAD_History h INNER JOIN dbo.ROAD_Segment seg ON h.SegmentID=seg.ID
WHERE ISNULL(h.ProjectID,0)>0

INSERT INTO #ProjSegs
SELECT hSeg.*
FROM #HistSegs hSeg LEFT JOIN #ProjSegs pSeg ON hSeg.ProjectID=pSeg.ProjectID 
	AND hseg.PRNo=pseg.PRNo AND hSeg.Bmp=pseg.Bmp AND hSeg.Emp=pSeg.Emp
WHERE pSeg.ProjectID is null

CREATE TABLE #mps (ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, emp decimal(6,3), bFirst bit default(0), 
bLast bit default(0), PRIMARY KEY (ProjectID, PRNo, bmp)); 
INSERT INTO #mps (ProjectID, PRNo, BMP, EMP) SELECT * FROM #ProjSegs WHERE BMP<EMP;
UPDATE #mps set #mps.bFirst=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.bmp=mp2.emp WHERE mp2.emp is null;
UPDATE #mps set #mps.bLast=1 FROM #mps LEFT JOIN #mps mp2 ON #mps.ProjectID=mp2.ProjectID AND #mps.PRNo=mp2.PRNo AND #mps.emp=mp2.bmp WHERE mp2.bmp is null;
create table #first (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, bmp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, bmp));
INSERT INTO #first SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Bmp), ProjectID, PRNo, Bmp FROM #mps WHERE bFirst=1;
create table #last (RNum int, ProjectID int NOT NULL, PRNo int NOT NULL, emp decimal(6,3) NOT NULL, PRIMARY KEY (RNum, ProjectID, PRNo, emp));
INSERT INTO #last SELECT ROW_NUMBER() OVER(PARTITION BY ProjectID, PRNo ORDER BY Emp), ProjectID, PRNo, Emp FROM #mps WHERE bLast=1;

CREATE TABLE #MergedSegs (ProjectID int, PRNo int, Bmp decimal(7,3), Emp decimal(7,3), PRIMARY KEY (ProjectID, PRNo, Bmp))

INSERT INTO #MergedSegs (ProjectID, PRNo, BMP, EMP) 
SELECT #first.ProjectID, #first.PRNo, #first.bmp, #last.emp FROM #first INNER JOIN #last ON #first.ProjectID=#last.ProjectID AND #first.PRNo=#last.PRNo AND #first.RNum=#last.RNum;

TRUNCATE TABLE dbo.PROJ_Segment

INSERT INTO dbo.PROJ_Segment
SELECT DISTINCT mSegs.* FROM #MergedSegs mSegs INNER JOIN dbo.PROJECT p ON mSegs.ProjectID=p.ID 

DROP TABLE #ProjSegs
DROP TABLE #HistSegs
DROP TABLE #mps
DROP TABLE #first
DROP TABLE #last
DROP TABLE #MergedSegs";

          // Segments whose Bmp is not below Emp are dropped before merging. The batch truncates
          // PROJ_Segment and reinserts only merged ranges whose ProjectID still exists in
          // dbo.PROJECT.
          DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql, timeout: 240);
        }

        MessageBox.Show(this.HostingForm
          , "Orphaned Project Segments fixed",
          "Done", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }
    /// <summary>
    /// Asks for confirmation, then rebuilds the road ownership lookup through DistributionBuilder.
    /// The work runs inside one transaction on a new connection and is committed only if
    /// PopulateZlkRoadOwnership returns without throwing. A transaction disposed without Commit is
    /// rolled back under ADO.NET rules.
    /// </summary>
    private void RebuildRoadOwnershipLookup_Click(object sender, EventArgs e)
    {
      try
      {
        var resp = MessageBox.Show(this.HostingForm,
          "This will rebuild the lookup table for Road Ownership.\n\nThis should only be done at the direction of Roadsoft Technical Support staff.",
          "Rebuild Road Ownership Lookup",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question);

        if (resp == DialogResult.No)
          return;

        // The wait cursor is cleared on the success path, in the catch block and in finally, so it
        // is off however the method exits after this point.
        System.Windows.Forms.Application.UseWaitCursor = true;

        // Assumes the global connection info is a SQL Server one. Any other kind throws
        // InvalidCastException, and the catch displays it.
        using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {
          conn.Open();
          using (var trans = conn.BeginTransaction())
          {
            DistributionBuilder db = new DistributionBuilder();
            db.PopulateZlkRoadOwnership(trans);
            trans.Commit();
          }
          conn.Close();
        }
        System.Windows.Forms.Application.UseWaitCursor = false;
        MessageBox.Show(this.HostingForm,
          "Road Ownership Lookup table successfully rebuilt.",
          "Rebuild Complete", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        System.Windows.Forms.Application.UseWaitCursor = false;
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
      finally
      {
        System.Windows.Forms.Application.UseWaitCursor = false;
      }
    }
    /// <summary>
    /// Asks up to four questions before removing zero-length segments: confirm, accept a possible
    /// restart, offer a backup, and, only if the backup form is cancelled, confirm again. Choosing
    /// Cancel on the backup offer skips the backup and goes straight on to removal.
    /// </summary>
    private void RemoveZeroLengthSegmentsMenu_Click(object sender, EventArgs e)
    {
      try
      {
        if (MessageBox.Show(this.HostingForm, "Remove zero length segments from the Database?", "Remove Zero Length Segments?", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
        {
          return;
        }

        if (MessageBox.Show(this.HostingForm, "Roadsoft may restart after performing removal. \nChoose 'OK' to continue.", "Remove Zero Length Segments?", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.Cancel)
        {
          return;
        }

        if (MessageBox.Show(this.HostingForm, "It is recommended to perform a backup prior to removing zero length segments \nChoose 'OK' to perform backup.", "Backup Recommended", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
        {
          if (CoreDBUtils.ShowBackupForm(ViewManager.HostingForm) == DialogResult.Cancel)
          {
            if (MessageBox.Show(this.HostingForm, "Backup not completed.  Continue with removal anyway?", "Backup not completed", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
              return;
            }
          }
        }

        // The stored procedure reports how many segments it removed through the @NumberOfRecs
        // output parameter. The value is parsed from its string form, so a value that is not an
        // integer throws FormatException, and the catch displays it.
        int iRows = 0;
        using (SqlConnection conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETConnectionString))
        {

          conn.Open();
          using (SqlCommand cmd = conn.CreateCommand())
          {
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.CommandText = "ROAD_RemoveZeroLengthSegments";
            SqlParameter iRowsp = new SqlParameter("@NumberOfRecs", SqlDbType.Int);
            iRowsp.Direction = ParameterDirection.Output;
            cmd.Parameters.Add(iRowsp);
            cmd.ExecuteNonQuery();
            iRows = int.Parse(cmd.Parameters["@NumberOfRecs"].Value.ToString());
          }
          conn.Close();
        }

        // Road shapes are recreated, and a main form reload requested, only when at least one row
        // was removed. Zero removals leave the map as it was.
        if (iRows > 0)
        {
          using (var helper = new ProgressHelper("Creating Road Shapes"))
          {
            RoadShapeCreator rsc = new RoadShapeCreator();
            // Progress callback. A positive percent updates the main bar, a negative percent hides
            // it, and exactly zero changes nothing.
            rsc.ShapeCreatorStatusUpdated += (se, ea) =>
            {
              if (ea.PctDone > 0)
              {
                helper.SetMainStatus(ea.PctDone);
              }
              else if (ea.PctDone < 0)
              {
                helper.HideMainProgress();
              }
            };
            rsc.CreateRoadShapes(CoreUtils.GlobalUserInfo.ConnectionInfo);
          }

          // AsNecessary lets the view manager decide whether a full restart is needed. This
          // matches the earlier warning that Roadsoft may restart.
          this.ViewManager.RequestMainFormReload(RestartMode.AsNecessary);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    private void _EditPriorityWeightsMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        using (EditPriorityWeightsForm form = new EditPriorityWeightsForm())
        {
          form.ShowDialog(this.HostingForm);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Handles every pavement management item by the enum that GenerateMenus stored in its Tag. A
    /// sender that is not a ClonableToolStripMenuItem is ignored. A Tag of another type throws
    /// InvalidCastException, and an unmatched value throws NotImplementedException; the catch shows
    /// both to the user.
    /// </summary>
    private void pavmentManagementMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var item = sender as ClonableToolStripMenuItem;
        if (item == null) return;

        var type = (PavementManagementMenuTypeEnum)item.Tag;
        switch (type)
        {
          case PavementManagementMenuTypeEnum.SurfaceTypeDefinition:
            using (var surfTypeDefForm = new SurfaceTypeDefinitionForm(this.ViewManager))
            {
              surfTypeDefForm.ShowDialog();
              // After the dialog closes, the subtype lookup is reset and then the type lookup,
              // whether or not anything was edited.
              Road.OM.Lookups.ResetLookup("SurfaceSubTypeLookup");
              Road.OM.Lookups.ResetLookup("SurfaceTypeLookup");
            }
            break;
          case PavementManagementMenuTypeEnum.SurfaceCondTrend:
            // InitializeSettings clears this property, so the separate strategy settings are
            // copied back just before _Settings is handed to the form.
            this._Settings.StrategyModuleSettings = this._StrategyModuleSettings;
            using (var histTrendForm = new RoadHistoryTrendFilterForm(this, this.FilterBuilder, this._Settings))
            {
              histTrendForm.ShowDialog(this.HostingForm);
            }
            break;
          case PavementManagementMenuTypeEnum.DeteriorationCurveDefinition:
            // CurveFromHistoryVisible stays false until Ctrl+Alt+E is pressed on the hosting form.
            Curve.CurveDefinitionForm.CurveDefinition(this.ViewManager, this, this.StrategySettings, this.CurveFromHistoryVisible);
            break;
          case PavementManagementMenuTypeEnum.ProjectPlanner:
            using (var strategyPlanForm = new PlannerManagerForm(this, this._StrategyModuleSettings))
            {
              strategyPlanForm.ShowDialog();
            }
            break;
          case PavementManagementMenuTypeEnum.RoadHistoryMap:
            this._Settings.StrategyModuleSettings = this._StrategyModuleSettings;
            using (var histMapForm = new RoadHistoryMapFilterForm(this, this.FilterBuilder, this._Settings))
            {
              histMapForm.ShowDialog(this.HostingForm);
            }
            break;
          case PavementManagementMenuTypeEnum.CleanupRatings:
            using (var cleanupForm = new CleanupRatingsFilterForm(this, this.FilterBuilder))
            {
              cleanupForm.ShowDialog();
            }
            break;
          case PavementManagementMenuTypeEnum.RebuildBRATETOR:
            Road.Curve.BRATETOR.RebuildBRATETOR_ChooseNetwork(ViewManager);
            break;
          case PavementManagementMenuTypeEnum.DeteriorationCurveSettings:
            Curve.CurveSettingsForm.CurveSettings(this.HostingForm);
            break;
          // The older and the new ESL menu items open the same settings form.
          case PavementManagementMenuTypeEnum.ESLCalc:
          case PavementManagementMenuTypeEnum.ESLCalcNew:
            using (var eslSetForm = new ESLSettingsForm(this.ViewManager))
            {
              eslSetForm.ShowDialog();
            }
            break;
          default:
            throw new NotImplementedException(item.Text + " not implemented");
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Handles project items by the ProjectMenuTypeEnum in their Tag, with the same rules for a
    /// wrong sender, a wrong Tag type or an unknown value as the pavement management handler.
    /// </summary>
    private void projectMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var item = sender as ClonableToolStripMenuItem;
        if (item == null) return;

        var type = (ProjectMenuTypeEnum)item.Tag;
        switch (type)
        {
          case ProjectMenuTypeEnum.ViewList:
            this.Project_ViewList();
            break;
          case ProjectMenuTypeEnum.Add:
            this.Project_AddFromSelection();
            break;
          case ProjectMenuTypeEnum.Resegment:
            this.Project_Resegment();
            break;
          case ProjectMenuTypeEnum.Reports:
            this.Project_ShowReportForm();
            break;
          default:
            throw new NotImplementedException(item.Text + " not implemented");
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Handles routine maintenance items by their Tag. Open goes to the parameterless RMaint_Open,
    /// which goes through the search dialog. RMaint_AddKind and RMaint_ShowReportForm have no catch
    /// of their own, so their exceptions are displayed here.
    /// </summary>
    private void rmaintMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var item = sender as ClonableToolStripMenuItem;
        if (item == null) return;

        var type = (RMaintMenuTypeEnum)item.Tag;
        switch (type)
        {
          case RMaintMenuTypeEnum.Open:
            this.RMaint_Open();
            break;
          case RMaintMenuTypeEnum.Add:
            this.RMaint_AddFromSelection();
            break;
          case RMaintMenuTypeEnum.Resegment:
            this.RMaint_Resegment();
            break;
          case RMaintMenuTypeEnum.SearchReports:
            this.RMaint_ShowReportForm();
            break;
          case RMaintMenuTypeEnum.AddKind:
            this.RMaint_AddKind();
            break;
          default:
            throw new NotImplementedException(item.Text + " not implemented");
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    private void reportsMenu_Click(object sender, EventArgs e)
    {
      this.ShowReportsForm();
    }

    /// <summary>
    /// Builds a new StrategyDataManager from the current strategy settings on each click. The
    /// report form receives a null strategy list and false.
    /// </summary>
    private void reportsStrategyMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var strategyManager = new StrategyDataManager(this.ViewManager, this._StrategyModuleSettings);
        List<OM.Strategy.Strategy> selectedStrats = null;
        using (StrategyDesignReportForm reportForm = new StrategyDesignReportForm(strategyManager, selectedStrats, false))
        {
          reportForm.ShowDialog(this.HostingForm);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Lists the road module's attached documents, keeping only the first file for each FSID so
    /// that a file returned more than once appears once. FileManager must be a FileStoreManager,
    /// because it is cast twice.
    /// </summary>
    private void docsMenu_Click(object sender, EventArgs e)
    {
      try
      {
        using (var dlg = new DocAssetInfoForm(((FileStoreManager)this.FileManager).GetFiles(RoadsoftModuleType.Road).GroupBy(q => q.FSID).Select(ret => ret.First()).ToList(), (FileStoreManager)this.FileManager, this.ViewManager, RoadsoftModuleType.Road, RoadsoftLayerType.Road))
        {
          dlg.ShowDialog(this.HostingForm);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// The argument tells the reset whether the road dock form is open right now.
    /// </summary>
    private void _ResetModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        this.ResetDockWindowState(this._RoadModuleDockParent != null);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    private void _ResetRoadModuleSettings_Click(object sender, EventArgs e)
    {
      try
      {
        // Like the dock layout reset, this passes whether the dock form is open, along with the
        // road settings object to reset.
        this.ResetModuleSettings(this._RoadModuleDockParent != null,this._Settings, RoadsoftModuleType.Road);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Clears all three saved strategy dock layouts (main, planner and optimize), saves, and
    /// confirms. It does nothing when the strategy settings are absent.
    /// </summary>
    private void _ResetStrategyModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this._StrategyModuleSettings == null) return;
        this._StrategyModuleSettings.DockPanelStateXML = string.Empty;
        this._StrategyModuleSettings.DockPanelStateXMLPlanner = string.Empty;
        this._StrategyModuleSettings.DockPanelStateXMLOptimize = string.Empty;
        this._StrategyModuleSettings.Save();
        MessageBox.Show(this.HostingForm, "Strategy Module docked window state has been reset.",
          "Reset Strategy Module Window Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Clears only the planner layout and saves. The main and optimize strategy layouts are kept.
    /// </summary>
    private void _ResetPlannerModuleDockPanelSettingsMenuItem_Click(object sender, EventArgs e)
    {
      try
      {
        if (this._StrategyModuleSettings == null) return;
        this._StrategyModuleSettings.DockPanelStateXMLPlanner = string.Empty;
        this._StrategyModuleSettings.Save();
        MessageBox.Show(this.HostingForm, "Project Planner docked window state has been reset.",
          "Reset Project Planner Tool Window Layout", MessageBoxButtons.OK, MessageBoxIcon.Information);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Handles URCI items by their Tag. After the UAV import the viewer is cast to DRAROVEL_Viewer
    /// and updated; the unpaved import does not refresh the viewer here.
    /// </summary>
    private void urciMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var item = sender as ClonableToolStripMenuItem;
        if (item == null) return;

        var type = (URCIMenuTypeEnum)item.Tag;
        switch (type)
        {
          case URCIMenuTypeEnum.URCISampleSort:
            using (var sampleSortForm = new URCISampleSortForm(this.ViewManager))
            {
              sampleSortForm.ShowDialog(this.HostingForm);
            }
            break;
          case URCIMenuTypeEnum.ImportUAV:
            URCIRoadsoftUtils.ImportUAVxml(this.ViewManager, this.HostingForm);
            ((DRAROVEL_Viewer)this.ViewManager.Viewer).Update();
            break;
          case URCIMenuTypeEnum.ImportUnpaved:
            URCIRoadsoftUtils.ImportUnpavedRoads(this.ViewManager, this.HostingForm);
            break;
          default:
            throw new NotImplementedException(item.Text + " not implemented");
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Handles strategy items by their PM_Strategy Tag. Create/edit gets the road layer from
    /// MapLayers together with the strategy settings. Compare gets a new StrategyDataManager each
    /// time.
    /// </summary>
    private void pm_StrategyMenu_Click(object sender, EventArgs e)
    {
      try
      {
        var item = sender as ClonableToolStripMenuItem;
        if (item == null) return;

        var type = (PM_Strategy)item.Tag;
        switch (type)
        {
          case PM_Strategy.PM_CreateEditMenu:
            using (StrategyManagerForm strategyManger = new StrategyManagerForm(this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road], this.ViewManager, this._StrategyModuleSettings))
            {
              strategyManger.ShowDialog();
            }
            break;
          case PM_Strategy.PM_TreatmentVisibility:
            using (StrategyTreatmentVisibilityForm strategyVis = new StrategyTreatmentVisibilityForm(this._StrategyModuleSettings))
            {
              strategyVis.ShowDialog(this.HostingForm);
            }
            break;
          case PM_Strategy.PM_Compare:
            StrategyCompareDockParent.OpenComparison(new StrategyDataManager(ViewManager, _StrategyModuleSettings), false);
            break;
          default:
            throw new NotImplementedException(item.Text + " not implemented");
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Flips the width setting in memory; nothing in this handler saves it. The menu's check mark
    /// is not set here and is read back by STRATSettingsMenu_DropDownOpening when the submenu next
    /// opens.
    /// </summary>
    private void _UseRoadWidthforLaneMileage_Click(object sender, EventArgs e)
    {
      try
      {
        this._StrategyModuleSettings.UseWidthSetting = !this._StrategyModuleSettings.UseWidthSetting;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Reuses one modeless Small Segment Tool form. The road layer cast to RoadMapLayer and the
    /// jurisdiction type are read only when the form is first built.
    /// </summary>
    private void smallSegToolMenu_Click(object sender, EventArgs e)
    {
      try
      {
        if (this._SmallSegmentToolForm == null)
        {
          var roadLayer = (RoadMapLayer)this.ViewManager.CurrentView.MapLayers[RoadsoftLayerType.Road];
          this._SmallSegmentToolForm = new SmallSegmentToolForm(roadLayer, ViewManager.CurrentFrameworkVersionInfo.JurisdictionType);
          this._SmallSegmentToolForm.FormClosed += (foo, er) => this._SmallSegmentToolForm = null;
        }
        this._SmallSegmentToolForm.Show(this.HostingForm);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Every access returns the shared road lookup instance, not a per-manager copy.
    /// </summary>
    public override ILookupManager Lookups
    {
      get
      {
        return Road.OM.Lookups.Instance;
      }
    }

    public override RoadsoftModuleType ImplementsModule()
    {
      return RoadsoftModuleType.Road;
    }

    public override string Name { [DebuggerStepThrough] get { return "Road Module"; } }

    public override IModuleSettings Settings
    {
      [DebuggerStepThrough]
      get { return this._Settings; }
    }
    /// <summary>
    /// Exposes the separate strategy settings. The curve definition dialog receives it.
    /// </summary>
    public IModuleSettings StrategySettings
    {
      get { return this._StrategyModuleSettings; }
    }

    public override bool SupportsDataInterface
    {
      get { return true; }
    }

    public override bool SupportsMultiEdit
    {
      get { return true; }
    }

    /// <summary>
    /// Public access to ModuleLayer. It returns the same value.
    /// </summary>
    public RSMapLayer Layer
    {
      get { return ModuleLayer; }
    }

    /// <summary>
    /// GenerateMenus sets this to false each time it runs, and the Ctrl+Alt+E handler sets it to
    /// true. Its value is passed to the curve definition dialog.
    /// </summary>
    public bool CurveFromHistoryVisible { get; private set; }

    /// <summary>
    /// Startup task. It waits two seconds and then does nothing if there is no view manager or a
    /// migration is required. Otherwise it runs the stale-BRATETOR check inside a long-process
    /// dialog. If stale rows exist, it asks the user before resetting them and rebuilding. The
    /// sleep blocks whichever thread runs the task.
    /// </summary>
    private void CheckRebuildBRATETOR_Async()
    {
      System.Threading.Thread.Sleep(TimeSpan.FromSeconds(2));
      if (ViewManager == null || ViewManager.MigrationRequired) return;

      var hasOldBRATETOR = false;
      // The lambda stores the check's result in the captured local hasOldBRATETOR, which is read
      // only after ShowDialog returns.
      using (DALRINOR.Common.WinForms.LongProcessRunnerForm dlg = new DALRINOR.Common.WinForms.LongProcessRunnerForm(() => hasOldBRATETOR = CheckBRATETORNeedsRebuild(), "Validating Road Segments BRATETOR..."))
      {
        // Exceptions from the check dialog occur outside the try block below. They reach
        // InitializationTask, which writes them to Trace.
        base.HostingForm.Cursor = Cursors.WaitCursor;
        dlg.ShowDialog(base.HostingForm);
        base.HostingForm.Cursor = Cursors.Default;
      }

      try
      {
        if (hasOldBRATETOR)
        {
          string msg = "You have some road segments whose BRATETOR is out of date." + Environment.NewLine + "Would you like to rebuild BRATETOR for those segments now?" + Environment.NewLine + Environment.NewLine + "(It is strongly encouraged that you do so " + Environment.NewLine + "and should only take a few moments.)";
          var result = MessageBox.Show(base.HostingForm, msg, "Rebuild BRATETOR", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
          if (result == DialogResult.Yes)
          {
            // Order matters: stale BRATETOR values are cleared first, and the rebuild then recomputes
            // them.
            this.ResetOldRatings();
            Road.Curve.BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Runs the same check as CheckRebuildBRATETOR_Async but does not ask the user. It is used after
    /// migration.
    /// </summary>
    private void CheckRebuildBRATETOR()
    {
      try
      {
        // Errors here are shown to the user, while the startup path only traces them.
        if (CheckBRATETORNeedsRebuild())
        {
          ResetOldRatings();
          Road.Curve.BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }

    }
    /// <summary>
    /// Returns true when any segment has a nonzero BRATETORYear earlier than the current server year.
    /// The query returns 1 or 0. If the value cannot be parsed, iCount stays 0 and the method
    /// reports false.
    /// </summary>
    private bool CheckBRATETORNeedsRebuild()
    {
      int iCount = 0;
      // NOLOCK reads without taking shared locks, so the check may see uncommitted rows.
      string sql = "IF EXISTS (SELECT 1 FROM dbo.ROAD_Segment WITH (NOLOCK) WHERE BRATETORYear>0 AND BRATETORYear<YEAR(GETDATE()))    SELECT 1 ELSE    SELECT 0";
      int.TryParse(DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, sql).ToSafeString(), out iCount);
      return iCount == 1;
    }

    /// <summary>
    /// Closes only the dock form. That form's FormClosed handler then clears the field. Does
    /// nothing when the module is not open.
    /// </summary>
    public override void Close()
    {
      if (this._RoadModuleDockParent != null)
        this._RoadModuleDockParent.Close();
    }

    /// <summary>
    /// Uses the same WHERE clause as CheckBRATETORNeedsRebuild, so exactly the segments found stale are
    /// reset. BRATETORYear = 0 falls outside that clause, so a later check does not find the same rows
    /// again.
    /// </summary>
    private void ResetOldRatings()
    {
      // The same rows also get Confidence, RStatus and CurrRating set to 0. Both callers follow
      // this with RebuildBRATETOR_Resets.
      string sql = "UPDATE dbo.ROAD_Segment SET BRATETOR=NULL, BRATETORYear=0, Confidence=0, RStatus=0, CurrRating = 0 WHERE BRATETORYear>0 AND BRATETORYear<YEAR(GETDATE()) ";
      DALUtils.Inline.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo, sql);
    }

    /// <summary>
    /// Guards against running twice: it returns early, skipping base.Dispose, when already disposed
    /// or disposing. Under a shared lock it raises OnDisposing and removes the ActiveLayerChanged
    /// handler added in Initialize, then calls base.Dispose.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (this.IsDisposed.Equals(true) || this.IsDisposing.Equals(true))
          return;
        // CompareExchange stores a new object only when _DisposeLock is still null, so callers
        // that arrive at the same time lock the same instance.
        System.Threading.Interlocked.CompareExchange(ref this._DisposeLock, new object(), null);
        lock (this._DisposeLock)
        {
          this.IsDisposing = true;
          this.OnDisposing();
          try
          {
            if (CurrentView != null)
              CurrentView.ActiveLayerChanged -= this.CurrentView_ActiveLayerChanged;
          }
          catch (Exception ex)
          {
            Trace.WriteLine(
              "Swallowed exception (" + ex.GetType().Name + ") " +
              "unhooking CurrentView.ActiveLayerChanged: " + ex.ToHumanReadableString(),
              typeof(RoadModuleManager).Name);
          }
          // IsDisposing returns to false once the handler is removed, before base.Dispose runs.
          this.IsDisposing = false;
        }
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Builds the module's menus keyed by menu type: the Road menu, the map context menu, the
    /// project and routine maintenance icon lists, Reports, Other, Tools, Help and File.
    /// GetProjectMenus and GetRMaintMenus are each called three times, and each call returns new
    /// items, so the Road menu, the context menu and the icon lists hold separate instances.
    /// </summary>
    protected override Dictionary<MenuType, List<ToolStripItem>> GenerateMenus()
    {
      var permissions = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];
      // Only Edit permission counts. Read or None leave the edit-only items disabled.
      var editButton = (permissions == ModulePermissions.Edit);

      var menus = new Dictionary<MenuType, List<ToolStripItem>>();
      var roadMenu = new List<ToolStripItem>();
      var surfaceTypeLookupsMenu = new ClonableToolStripMenuItem(Localization.SurfaceTypeDefinition,
                                                                     Resources.road_8477,
                                                                     this.pavmentManagementMenu_Click);
      surfaceTypeLookupsMenu.Tag = PavementManagementMenuTypeEnum.SurfaceTypeDefinition;

      var surfCondTrendMenu = new ClonableToolStripMenuItem("Surface Condition Trend Analysis...",
                                                                     Resources.chart_curve_go,
                                                                     this.pavmentManagementMenu_Click);
      surfCondTrendMenu.Tag = PavementManagementMenuTypeEnum.SurfaceCondTrend;

      var roadRatingMapFilterMenu = new ClonableToolStripMenuItem("Road Rating History Map...",
                                                                     Resources.roadhistory16,
                                                                     this.pavmentManagementMenu_Click);
      roadRatingMapFilterMenu.Tag = PavementManagementMenuTypeEnum.RoadHistoryMap;

      var roadRatingCleanupFilterMenu = new ClonableToolStripMenuItem("Ratings Cleanup...",
                                                                     Resources.chart_curve_edit,
                                                                     this.pavmentManagementMenu_Click);
      roadRatingCleanupFilterMenu.Tag = PavementManagementMenuTypeEnum.CleanupRatings;

      var definMenu = new ClonableToolStripMenuItem(Localization.DeteriorationCurveDefinition,
                                                                Resources.chart_curve, this.pavmentManagementMenu_Click,
                                                                "toolsPmDeteriorationCurveDefMenu");
      definMenu.Tag = PavementManagementMenuTypeEnum.DeteriorationCurveDefinition;
      // Resets the curve-from-history option each time menus are built. Ctrl+Alt+E turns it on
      // again.
      this.CurveFromHistoryVisible = false;

      var strategyPlanningMenu = new ClonableToolStripMenuItem("Project Planning and Selection Tool",
                                           Resources.ProjectPlanner, this.pavmentManagementMenu_Click);
      strategyPlanningMenu.Tag = PavementManagementMenuTypeEnum.ProjectPlanner;
      strategyPlanningMenu.Enabled = editButton;

      var rebuiltBRATETORMenu = new ClonableToolStripMenuItem(Localization.RebuildBRATETOR, Resources.cone,
                                                     this.pavmentManagementMenu_Click,
                                                     "toolsPmRebuildBRATETORMenu");
      rebuiltBRATETORMenu.Tag = PavementManagementMenuTypeEnum.RebuildBRATETOR;
      rebuiltBRATETORMenu.Enabled = editButton;

      var deteriorationCurveSettingsMenu = new ClonableToolStripMenuItem("Deterioration Curve Settings",
                                                                (Resources.gear_new), this.pavmentManagementMenu_Click,
                                                                "toolsPmDeteriorationCurveSetMenu");
      deteriorationCurveSettingsMenu.Tag = PavementManagementMenuTypeEnum.DeteriorationCurveSettings;

      var editPrioritWeightItem = new ClonableToolStripMenuItem("Edit Road Priority Weights...",
                                                                (Resources.anchor.ToBitmap()),
                                                                this._EditPriorityWeightsMenuItem_Click) { Enabled = editButton };

      var calculateESLMenu = new ClonableToolStripMenuItem("Extended Service Life Calculator",
                                           Resources.curve, this.pavmentManagementMenu_Click,
                                           "toolsPmCalculateESLMenu");
      calculateESLMenu.Tag = PavementManagementMenuTypeEnum.ESLCalc;

      // Hidden item with no icon. The Ctrl+Alt+E handler in Initialize shows it, and it opens the
      // same ESL form as the older item.
      this._CalculateESLNewMenu = new ClonableToolStripMenuItem("ESL Calculator (New In Progress)", null,
                                         this.pavmentManagementMenu_Click);
      this._CalculateESLNewMenu.Tag = PavementManagementMenuTypeEnum.ESLCalcNew;
      this._CalculateESLNewMenu.Visible = false;

      var strategyMenu = new ClonableToolStripMenuItem(Localization.StrategyEvalOptimization, Resources.strategy);
      strategyMenu.DropDownItems.AddRange(this.GetSTRATMenus().ToArray());
              
      var strategySettingsMenu = new ClonableToolStripMenuItem("Strategy/Planner Settings", Resources.strategy);
      strategySettingsMenu.DropDownItems.AddRange(this.GetSTRATSettingMenus().ToArray());
      // Refreshes the width check mark as the submenu opens, because the toggle handler never sets
      // Checked.
      strategySettingsMenu.DropDownOpening += this.STRATSettingsMenu_DropDownOpening;

      this._ProjectTopMenu = new ClonableToolStripMenuItem(Localization.Projects, Resources.project);
      // Starting visibility follows the layer that is active when the menus are built. Later
      // changes come from CurrentView_ActiveLayerChanged.
      this._ProjectTopMenu.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
      this._ProjectTopMenu.DropDownItems.AddRange(this.GetProjectMenus().ToArray());
              
      this._ProjectToolstripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this._ProjectToolstripSeparator.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;

      this._RMaintTopMenu = new ClonableToolStripMenuItem("Routine Maintenance", Resources.rMaint);
      this._RMaintTopMenu.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
      this._RMaintTopMenu.DropDownItems.AddRange(this.GetRMaintMenus().ToArray());

      this._RMaintToolstripSeparator = new System.Windows.Forms.ToolStripSeparator();
      this._RMaintToolstripSeparator.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;

      var roadModuleDashboardMenu = new ClonableToolStripMenuItem("Road Data Dashboard...",
                                                             CoreResources.DashboardImage);
      // These lambdas have no catch of their own. Each target method catches and displays its own
      // exceptions.
      roadModuleDashboardMenu.Click += (s, e) => this.ShowDashboardForm();
              
      var customFieldsMultiEditMenu = new ClonableToolStripMenuItem("Custom Fields Multi-edit...",
                                                                     Resources.table_multiple);
      customFieldsMultiEditMenu.Click += (s, e) => this.ShowCustomFieldsMultiEdit();
      customFieldsMultiEditMenu.Enabled = editButton;
              
      var dataInterfaceMenu = new ClonableToolStripMenuItem("Open Road Data Interface...",
                                                          CoreResources.DataInterfaceImage);
      dataInterfaceMenu.Click += (s, e) => this.ShowDataInterface();

      var showImprovedItem = new ClonableToolStripMenuItem("View Segs that Improved with no Treatment...",
                                                          CoreResources.DataInterfaceImage);
      showImprovedItem.Click += (s, e) => this.ShowImprovedNoTreamtentsForm();
      
      #region dockparent item
      var resetRoadModuleDockPanelSettingsMenuItem = new ClonableToolStripMenuItem("Reset Road Module Dock Window Layout...",
                                                                 Shared.Properties.Resources.arrow_refresh, _ResetModuleDockPanelSettingsMenuItem_Click);
      var resetStrategyModuleDockPanelSettingsMenuItem = new ClonableToolStripMenuItem("Reset Strategy Module Dock Window Layout...",
                                                                 Shared.Properties.Resources.arrow_refresh, _ResetStrategyModuleDockPanelSettingsMenuItem_Click);
      var resetPlannerModuleDockPanelSettingsMenuItem =
        new ClonableToolStripMenuItem("Reset Project Planner Tool Dock Window Layout...",
                                      Shared.Properties.Resources.arrow_refresh, _ResetPlannerModuleDockPanelSettingsMenuItem_Click);
      #endregion
      var resetStrategyModuleSettings = new ClonableToolStripMenuItem("Reset Road Module Settings...",
                                                                  Shared.Properties.Resources.arrow_refresh,
                                                                  this._ResetRoadModuleSettings_Click);
      var docsMneu = new ClonableToolStripMenuItem("Attached Documents", CoreResources.DocumentsImage,
                                                             this.docsMenu_Click);
              
      // Separators group the list into data tools, pavement condition, strategy, curve and ESL,
      // projects, routine maintenance, and documents. The project and routine maintenance
      // separators are the fields toggled with their menus, so each disappears together with its
      // menu when a layer other than road is active.
      roadMenu = new List<ToolStripItem>()
      {
        roadModuleDashboardMenu,

        dataInterfaceMenu,
        customFieldsMultiEditMenu,
        showImprovedItem,
        editPrioritWeightItem, new ToolStripSeparator(),
	  
        surfaceTypeLookupsMenu,
        definMenu,
        surfCondTrendMenu,
        roadRatingMapFilterMenu,
        roadRatingCleanupFilterMenu, new ToolStripSeparator(),
	  
        strategyMenu,
        strategyPlanningMenu,
        strategySettingsMenu, new ToolStripSeparator(),

        rebuiltBRATETORMenu,
        deteriorationCurveSettingsMenu,
        calculateESLMenu,
        _CalculateESLNewMenu,

        _ProjectToolstripSeparator,
        _ProjectTopMenu,

        _RMaintToolstripSeparator,
        _RMaintTopMenu, new ToolStripSeparator(),
        docsMneu
      };
      menus.Add(MenuType.Road, roadMenu);

      var contextMenus = new List<ToolStripItem>();
      this._ProjectContextMenu = new ClonableToolStripMenuItem(Localization.Projects, Resources.project);
      this._ProjectContextMenu.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
      this._ProjectContextMenu.DropDownItems.AddRange(this.GetProjectMenus().ToArray());
              
      this._ProjectToolstripSeparatorContext = new System.Windows.Forms.ToolStripSeparator();
      this._ProjectToolstripSeparatorContext.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;

      this._RMaintContextMenu = new ClonableToolStripMenuItem("Routine Maintenance", Resources.rMaint);
      this._RMaintContextMenu.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;
      this._RMaintContextMenu.DropDownItems.AddRange(this.GetRMaintMenus().ToArray());

      this._RMaintToolstripSeparatorContext = new System.Windows.Forms.ToolStripSeparator();
      this._RMaintToolstripSeparatorContext.Visible = this.ViewManager.CurrentView.ActiveLayer.RSLayerType == RoadsoftLayerType.Road;

      contextMenus.Add(this._ProjectToolstripSeparatorContext);
      contextMenus.Add(this._ProjectContextMenu);
      contextMenus.Add(this._RMaintToolstripSeparatorContext);
      contextMenus.Add(this._RMaintContextMenu);

      menus.Add(MenuType.WidgetMap, contextMenus);
      menus.Add(MenuType.ProjectIcons, this.GetProjectMenus());
      menus.Add(MenuType.RMaintIcons, this.GetRMaintMenus());

      var reportMenus = new List<ToolStripItem>();
      // Road reporting needs any road permission other than None. The strategy reporting item has
      // no permission check here.
      var roadReportsMenu = new ClonableToolStripMenuItem(Localization.RoadReporting + "...",
                                                Resources.road_report,
                                                this.reportsMenu_Click, "Road")
      {
        Enabled = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road] != ModulePermissions.None
      };
      reportMenus.Add(roadReportsMenu);

      var strategyReportingMenu = new ClonableToolStripMenuItem("Strategy Reporting...", Resources.strategy_report,
                                                                this.reportsStrategyMenu_Click, "Strategy");
      reportMenus.Add(strategyReportingMenu);
      menus.Add(MenuType.Reports, reportMenus);

      var otherMenuItems = new List<ToolStripItem>();
      var roadlevelMenu = new ClonableToolStripMenuItem("Road", null);
      var resetGenUserSettingsMenu = new ClonableToolStripMenuItem("Rebuild Road Ownership Lookup Table...", null, RebuildRoadOwnershipLookup_Click);
      // The ownership lookup rebuild is enabled only for power users.
      resetGenUserSettingsMenu.Enabled = CoreUtils.GlobalUserInfo.IsPowerUser;
      roadlevelMenu.DropDownItems.Add(resetGenUserSettingsMenu);
      otherMenuItems.Add(roadlevelMenu);
      menus.Add(MenuType.Other, otherMenuItems);

      var segToolsMenu = new List<ToolStripItem>();
      var smallSegToolMenu = new ClonableToolStripMenuItem("Small Segment Tool", null, this.smallSegToolMenu_Click);

      segToolsMenu.Add(new ToolStripSeparator());
      segToolsMenu.Add(smallSegToolMenu);
      menus.Add(MenuType.Tools, segToolsMenu);

      var resetMenus = new List<ToolStripItem>();
      resetMenus.Add(resetRoadModuleDockPanelSettingsMenuItem.Clone());
      resetMenus.Add(resetStrategyModuleDockPanelSettingsMenuItem.Clone());
      resetMenus.Add(resetPlannerModuleDockPanelSettingsMenuItem.Clone());
      menus.Add(MenuType.Help, resetMenus);

      menus.Add(MenuType.File, new List<ToolStripItem>()
      {
        resetStrategyModuleSettings.Clone(),
      });

      return menus;
    }

    /// <summary>
    /// Copies UseWidthSetting into the check mark each time the submenu opens. GenerateMenus calls
    /// GetSTRATSettingMenus, which sets _UseWidthSettingMenu, before it attaches this handler.
    /// </summary>
    private void STRATSettingsMenu_DropDownOpening(object sender, EventArgs e)
    {
      try
      {
        this._UseWidthSettingMenu.Checked = this._StrategyModuleSettings.UseWidthSetting;
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }


    /// <summary>
    /// Returns a new list of routine maintenance items on each call. Open and Reports need Read or
    /// Edit, and the items that change data need Edit. Every item also needs the framework version
    /// check below to pass; when it fails, each item gets a tooltip stating the version needed.
    /// </summary>
    private List<ToolStripItem> GetRMaintMenus()
    {
      var menuItems = new List<ToolStripItem>();

      var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      var readItem = permission == ModulePermissions.Read;
      var editItem = permission == ModulePermissions.Edit;

      // Uses an ordinal string comparison of the map version against "12", not a numeric one. For
      // example "9" compares greater than "12", while "10" and "12" compare as expected.
      // Frameworks that are not Renteno always count as compatible.
      var isFW12CompatVersion = ViewManager.CurrentFrameworkIsRenteno
        ? (String.CompareOrdinal(ViewManager.CurrentFrameworkMapVersion, "12") >= 0)
        : true;

      var openRMaint = new ClonableToolStripMenuItem("Open Saved Routine Maintenance Activity", Resources.rMaint_open, this.rmaintMenu_Click)
      { Tag = RMaintMenuTypeEnum.Open};
      openRMaint.Enabled = (readItem || editItem) && isFW12CompatVersion;
      openRMaint.ToolTipText = (isFW12CompatVersion ? String.Empty : "Roadsoft must be at Framework version 12 or later to work with Routine Maintenance.");
      menuItems.Add(openRMaint);

      var addRMaint = new ClonableToolStripMenuItem("Add a Routine Maintenance Activity using Selection", Resources.rMaint_add, this.rmaintMenu_Click)
      { Tag = RMaintMenuTypeEnum.Add };
      addRMaint.Enabled = (editItem) && isFW12CompatVersion;
      addRMaint.ToolTipText = (isFW12CompatVersion ? String.Empty : "Roadsoft must be at Framework version 12 or later to work with Routine Maintenance.");
      menuItems.Add(addRMaint);

      var resegRMaint = new ClonableToolStripMenuItem("Resegment Existing Routine Maintenance Activity", Resources.rMaint_resegment, this.rmaintMenu_Click)
      { Tag = RMaintMenuTypeEnum.Resegment };
      resegRMaint.Enabled = (editItem) && isFW12CompatVersion;
      resegRMaint.ToolTipText = (isFW12CompatVersion ? String.Empty : "Roadsoft must be at Framework version 12 or later to work with Routine Maintenance.");
      menuItems.Add(resegRMaint);

      var searchReportsRMaint = new ClonableToolStripMenuItem("Run Routine Maintenance Activity Reports", Resources.rMaint_report, this.rmaintMenu_Click)
      { Tag = RMaintMenuTypeEnum.SearchReports };
      searchReportsRMaint.Enabled = (readItem || editItem) && isFW12CompatVersion;
      searchReportsRMaint.ToolTipText = (isFW12CompatVersion ? String.Empty : "Roadsoft must be at Framework version 12 or later to work with Routine Maintenance.");
      menuItems.Add(searchReportsRMaint);

      var addKindRMaint = new ClonableToolStripMenuItem("Add/Edit Routine Maintenance Activity Types", Resources.rMaint_add, this.rmaintMenu_Click)
      { Tag = RMaintMenuTypeEnum.AddKind };
      addKindRMaint.Enabled = (editItem) && isFW12CompatVersion;
      addKindRMaint.ToolTipText = (isFW12CompatVersion ? String.Empty : "Roadsoft must be at Framework version 12 or later to work with Routine Maintenance.");

      menuItems.Add(addKindRMaint);
      return menuItems;
    }

    /// <summary>
    /// Loads all routine maintenance jobs into a six-column table, lets the user pick a row, and
    /// returns the matching job. It returns null when there are no jobs (after telling the user),
    /// when the user cancels, or when no job has the chosen ID. An ID that fails to parse leaves
    /// RMaintID at 0.
    /// </summary>
    private RoutineMaintenance GetUserSelectedRoutineMaintenance()
    {
      RoutineMaintenance selectedJob = null;
      var jobs = Road.OM.RoutineMaintenance.GetAllRoutineMaintenance().ToList();

      var dataTable = new DataTable();
      dataTable.Columns.Add("ID"          , typeof(int));
      dataTable.Columns.Add("Location"    , typeof(string));
      dataTable.Columns.Add("Activity"    , typeof(string));
      dataTable.Columns.Add("Status"      , typeof(string));
      dataTable.Columns.Add("StartDate"   , typeof(DateTime));
      dataTable.Columns.Add("Description" , typeof(string));

      jobs.ForEach(delegate(RoutineMaintenance job)
      {
        dataTable.Rows.Add(new object[] {
          job.ID,
          job.Location,
          job.Kind.Name,
          job.Status.ToSafeString(),
          job.StartDate,
          job.Description});
      });

      if (dataTable.Rows.Count == 0)
      {
        MessageBox.Show(this.HostingForm, "There are no Routine Maintenance activities in the database.",
        "Open Existing Routine Maintenance Activity", MessageBoxButtons.OK, MessageBoxIcon.Information);
        return selectedJob;
      }

      var row = SelectListForm.GetUserSelection(dataTable, this.HostingForm ,"Open Existing Routine Maintenance Activity", "Select Routine Maintenance activity from list:");
      if (row == null) return selectedJob;

      var RMaintID = 0;
      int.TryParse(row["ID"].ToString(), out RMaintID);
      selectedJob = jobs.Find(job => job.ID == RMaintID);

      return selectedJob;
    }

    /// <summary>
    /// Returns a new list on each call. View and Reports need Read or Edit, and Add needs Edit. A
    /// separator splits the read items from the edit item.
    /// </summary>
    private List<ToolStripItem> GetProjectMenus()
    {
      var menuItems = new List<ToolStripItem>();

      var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      var readItem = permission == ModulePermissions.Read;
      var editItem = permission == ModulePermissions.Edit;

      var viewList = new ClonableToolStripMenuItem("View Projects List...", Resources.project, this.projectMenu_Click);
      viewList.Tag = ProjectMenuTypeEnum.ViewList;
      viewList.Enabled = (readItem || editItem);
      menuItems.Add(viewList);

      var searchReports = new ClonableToolStripMenuItem("Run Project Reports...", Resources.project_report, this.projectMenu_Click);
      searchReports.Tag = ProjectMenuTypeEnum.Reports;
      searchReports.Enabled = (readItem || editItem);
      menuItems.Add(searchReports);

      menuItems.Add(new ToolStripSeparator());

      var addProject = new ClonableToolStripMenuItem("Add Project Using Selection...", Resources.project_add, this.projectMenu_Click);
      addProject.Tag = ProjectMenuTypeEnum.Add;
      addProject.Enabled = (editItem);
      menuItems.Add(addProject);

      return menuItems;
    }

    /// <summary>
    /// Same permission split as the project items: sample ranking needs Read or Edit, and both
    /// imports need Edit.
    /// </summary>
    private List<ToolStripItem> GetURCIMenus()
    {
      var menuItems = new List<ToolStripItem>();

      var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      var readItem = permission == ModulePermissions.Read;
      var editItem = permission == ModulePermissions.Edit;

      var urciSampleSort = new ClonableToolStripMenuItem("URCI Samples Ranking", Resources.project, this.urciMenu_Click);
      urciSampleSort.Tag = URCIMenuTypeEnum.URCISampleSort;
      urciSampleSort.Enabled = readItem || editItem;
      menuItems.Add(urciSampleSort);

      var UAVImport = new ClonableToolStripMenuItem("Import UAV URCI Samples...", Shared.Properties.Resources.add, this.urciMenu_Click);
      UAVImport.Tag = URCIMenuTypeEnum.ImportUAV;
      UAVImport.Enabled = editItem;
      menuItems.Add(UAVImport);

      var unpvImport = new ClonableToolStripMenuItem("Import Unpaved Road from eCognition...", Shared.Properties.Resources.add, this.urciMenu_Click);
      unpvImport.Tag = URCIMenuTypeEnum.ImportUnpaved;
      unpvImport.Enabled = editItem;
      menuItems.Add(unpvImport);

      return menuItems;
    }

    /// <summary>
    /// All three strategy items need Edit permission, so Read users see them disabled.
    /// </summary>
    private List<ToolStripItem> GetSTRATMenus()
    {
      var menuItems = new List<ToolStripItem>();

      var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      var editItem = permission == ModulePermissions.Edit;

      var strategyCreateEditMenu = new ClonableToolStripMenuItem("Create or Open a Strategy", Resources.strategy, this.pm_StrategyMenu_Click);
      strategyCreateEditMenu.Tag = PM_Strategy.PM_CreateEditMenu;
      strategyCreateEditMenu.Enabled = editItem;
      menuItems.Add(strategyCreateEditMenu);

      var strategyTreatVisMenu = new ClonableToolStripMenuItem("Strategy Treatment Visibility", Resources.visibility_icon_green, this.pm_StrategyMenu_Click);
      strategyTreatVisMenu.Tag = PM_Strategy.PM_TreatmentVisibility;
      strategyTreatVisMenu.Enabled = editItem;
      menuItems.Add(strategyTreatVisMenu);

      var compareStrategiesMenu = new ClonableToolStripMenuItem("Compare Strategies", Resources.multi_edit_icon.ToBitmap(), this.pm_StrategyMenu_Click);
      compareStrategiesMenu.Tag = PM_Strategy.PM_Compare;
      compareStrategiesMenu.Enabled = editItem;
      menuItems.Add(compareStrategiesMenu);
      return menuItems;
    }

    /// <summary>
    /// Stores the one width item in _UseWidthSettingMenu so the toggle and drop-down handlers can
    /// reach it. Each GenerateMenus call replaces the field with a new item.
    /// </summary>
    private List<ToolStripItem> GetSTRATSettingMenus()
    {
      var menuItems = new List<ToolStripItem>();
      var permission = CoreUtils.GlobalUserInfo[RoadsoftModuleType.Road];

      var editItem = permission == ModulePermissions.Edit;

      this._UseWidthSettingMenu = new ClonableToolStripMenuItem("Use Road Width for Lane (Area) Mileage");
      this._UseWidthSettingMenu.Click += this._UseRoadWidthforLaneMileage_Click;
      this._UseWidthSettingMenu.Enabled = editItem;
      menuItems.Add(this._UseWidthSettingMenu);

      return menuItems;
    }

    /// <summary>
    /// After the base setup it installs the road data access layer and the custom field context,
    /// and builds the report engine from _Settings. It then queues the BRATETOR startup check,
    /// points the filter builder at the custom field set, and subscribes to layer, key and lookup
    /// events. Dispose removes the ActiveLayerChanged subscription.
    /// </summary>
    public override void Initialize(ViewManager viewManager)
    {
      base.Initialize(viewManager);

      Road.OM.DAL.OMDAL = new RoadSQLServerDataAccessLayer(false);

      OM.RoadCustomFieldsApp.Initialize(CoreUtils.GlobalUserInfo.ConnectionInfo);
      var aDBM                   = new DALRINOR.Entity.Storage.DBContextManager(OM.RoadCustomFieldsApp.DBContext, DALRINOR.Common.DB.PCL.SQLLanguageService.TSQL);

      this.ReportEngine = new RoadReportEngine(this._Settings.ReportFormSettings);

      // The BRATETOR check is queued as a startup task and does not run inline here.
      this.ViewManager.AddStartupTask(() => this.InitializationTask());
      this.FilterBuilder.CustomFieldsDBSet = (DALRINOR.Entity.Storage.CustomFieldsDBSet)OM.RoadCustomFieldsApp.DBContext.RoadCustomFields.CustomFieldHelper.CustomFieldsDBSet;
      this.CurrentView.ActiveLayerChanged += this.CurrentView_ActiveLayerChanged;
      // Ctrl+Alt+E on the hosting form shows the new ESL calculator item and turns on the
      // curve-from-history option; no key turns them off again. Keys are ignored while the form is
      // being disposed or after it has been.
      this.HostingForm.KeyDown += (sender, e) =>
      {
        if (this.HostingForm.Disposing || this.HostingForm.IsDisposed)
          return;

        if (e.Control && e.Alt && e.KeyCode == Keys.E)
        {
          this._CalculateESLNewMenu.Visible = true;
          this.CurveFromHistoryVisible = true;
        }
      };

      // All four generic lookups share one handler, which tells them apart by the generic type of
      // the sender.
      Road.OM.Lookups.Generic1Lookup.PropertyChanged += this.GenericLookup_PropertyChanged;
      Road.OM.Lookups.Generic2Lookup.PropertyChanged += this.GenericLookup_PropertyChanged;
      Road.OM.Lookups.Generic3Lookup.PropertyChanged += this.GenericLookup_PropertyChanged;
      Road.OM.Lookups.Generic4Lookup.PropertyChanged += this.GenericLookup_PropertyChanged;
    }

    /// <summary>
    /// Wraps the startup check so that any exception from it is written to Trace and never shown.
    /// </summary>
    private void InitializationTask()
    {
      try { CheckRebuildBRATETOR_Async(); }
      catch (Exception ex)
      {
        Trace.WriteLine(
          "Swallowed exception (" + ex.GetType().Name + ") " +
          "CheckRebuildBRATETOR(): " + ex.ToHumanReadableString(),
          typeof(RoadModuleManager).Name);
      }
    }
    /// <summary>
    /// Loads the road settings from the database, or uses defaults. If those settings carry an
    /// embedded StrategyModuleSettings, it becomes the strategy settings and the property is
    /// cleared. Otherwise strategy settings are loaded on their own, or defaulted. Both objects are
    /// initialized. Both are saved only when such a move happened, so the embedded copy is not
    /// found again on the next load.
    /// </summary>
    protected override void InitializeSettings()
    {
      object obj = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Road, typeof(RoadModuleSettings));
      if (obj == null)
      {
        Trace.WriteLine("Initializing settings to their default state.", typeof(RoadModuleManager).Name);
        this._Settings = new RoadModuleSettings();
      }
      else
      {
        Trace.WriteLine("Initializing settings to their saved state.", typeof(RoadModuleManager).Name);
        this._Settings = (RoadModuleSettings)obj;
      }

      // Convert settings sub property to dedicated setting object
      bool resaveRoadModuleSettings = false;
      if (this._Settings.StrategyModuleSettings != null)
      {
        this._StrategyModuleSettings = this._Settings.StrategyModuleSettings;
        this._Settings.StrategyModuleSettings = null;
        resaveRoadModuleSettings = true;
      }
      else
      {
        obj = ModuleSettingsBase.LoadFromDatabase(RoadsoftModuleType.Strategy, typeof(StrategyModuleSettings));
        if (obj == null)
        {
          Trace.WriteLine("Initializing strategy settings to their default state.", typeof(RoadModuleManager).Name);
          this._StrategyModuleSettings = new StrategyModuleSettings();
        }
        else
        {
          Trace.WriteLine("Initializing strategy settings to their saved state.", typeof(RoadModuleManager).Name);
          this._StrategyModuleSettings = ((StrategyModuleSettings)obj);
        }
      }
      this._Settings.Initialize(this, RoadsoftModuleType.Road);
      this._StrategyModuleSettings.Initialize(this, RoadsoftModuleType.Strategy);
      if (resaveRoadModuleSettings)
      {
        this._Settings.Save();
        this._StrategyModuleSettings.Save();
      }
    }

    protected override void InstantiateFilterBuilder()
    {
      this.FilterBuilder = new RoadFilterBuilder();
    }

    /// <summary>
    /// Open means the dock form exists. The field is cleared when that form closes.
    /// </summary>
    public override bool IsModuleOpen()
    {
      return this._RoadModuleDockParent != null;
    }

    /// <summary>
    /// Requires a selection on the active layer and no unsaved changes in the dock form. After the
    /// dialog closes, it asks the open dock form's data manager to update its selected PRs and
    /// segments.
    /// </summary>
    public override void MultiEdit()
    {
      try
      {
        if (this.ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must select at least one segment for multi-edit.",
          "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
        if (this._RoadModuleDockParent != null && this._RoadModuleDockParent.NeedsSaveIndicator)
        {
          MessageBox.Show(this.HostingForm, "You must save changes befor doing multi-edit.",
          "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
        using (var dlg = new MultiEditForm(this.ViewManager))
        {
          dlg.ShowDialog(this.HostingForm);
        }

        if (this._RoadModuleDockParent != null)
        {
          this._RoadModuleDockParent.DataManager.UpdateSelectedPRsAndSegments();
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Import, LDC and Strategy always rebuild BRATETOR. Migration rebuilds it only when stale segments
    /// exist. Any other key is ignored.
    /// </summary>
    public override void ProcessPostImport(object[] parms)
    {
      // parms[0] must be a string. Any other type throws InvalidCastException and an empty array
      // throws IndexOutOfRangeException; neither is caught here.
      switch ((string)parms[0])
      {
        case "Import":
          // The second argument to Trace.WriteLine is the category, so the event name is logged as
          // the category and the rebuild name as the message.
          Trace.WriteLine("Curve.BRATETOR.RebuildBRATETOR", "After Roadsoft Import");
          BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
          break;

        case "LDC":
          Trace.WriteLine("Curve.BRATETOR.RebuildBRATETOR", "After LDC Import");
          BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
          break;

        case "Strategy":
          Trace.WriteLine("Curve.BRATETOR.RebuildBRATETOR", "Before Strategy");
          BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
          break;

        case "Migration":
          Trace.WriteLine("CheckRebuildBRATETOR()", "After Migration");
          CheckRebuildBRATETOR();
          break;
      }
    }

    /// <summary>
    /// Requires the road layer to be loaded and makes it the active layer if it is not. The
    /// selection check runs after that switch, so it tests the road layer's selection and not that
    /// of the previously active layer.
    /// </summary>
    public void Project_AddFromSelection()
    {
      try
      {
        // MapLayers is indexed here by LegacyName, while other methods index it with the layer
        // type itself.
        var lyrType = RoadsoftLayerType.Road.LegacyName;
        if (!this.CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
        {
          MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Projects.",
            "Add Project from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        if (this.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
          this.CurrentView.ActiveLayer = this.CurrentView.MapLayers[lyrType];

        if (this.CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must have at least one road segment selected.",
          "Add Project from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        ProjectAddEditForm.AddProjectFromSelection(this.ViewManager);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Unlike adding, opening the project list does not make the road layer active.
    /// </summary>
    private void Project_ViewList()
    {
      try
      {
        if (!this.CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
        {
          MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Projects.",
            "Open Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        ProjectSearchForm.SelectProject(this.ViewManager, this._Settings);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Makes the road layer active, selects the project's segments by UID, zooms to them and opens
    /// the project form. It does not check that the road layer is loaded; Project_Resegment calls
    /// it only after its own loaded check.
    /// </summary>
    public void Project_Open(int projectID)
    {
      try
      {
        if (this.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road )
          this.CurrentView.ActiveLayer = this.CurrentView.MapLayers[RoadsoftLayerType.Road];

        var project = new OM.Project(projectID);
        var uids = OM.Project.GetSegmentUIDs(projectID);

        this.CurrentView.ActiveLayer.SelectShapes(uids,
                                       true);
        this.CurrentView.ActiveLayer.ZoomToSelection();

        ProjectAddEditForm.ViewProject(this.ViewManager,project);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Applies the current road selection to a project through dbo.PROJ_Update_Project. Returns
    /// true once that procedure succeeds. A projectID of 0 means it was run from the menu: the user
    /// picks a project, and a linked-planner warning replaces the normal confirmation. Setting
    /// justResegment skips the confirmation and the reopening. Example: called with (42, true), it
    /// checks the layer and selection, runs the procedure, rebuilds BRATETOR if the project is
    /// Planned, and returns true without any prompt.
    /// </summary>
    public bool Project_Resegment(int projectID = 0, bool justResegment = false)
    {
      bool didResegment = false;
      bool bFromCommand = false;
      // Records whether the call came from the menu before the picker below overwrites projectID.
      if (projectID == 0)
      {
        bFromCommand = true;
      }
      try
      {
        var lyrType = RoadsoftLayerType.Road.LegacyName;
        if (!CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
        {
          MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Projects.",
          "Resegment Existing Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return didResegment;
        }
        if (CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
          CurrentView.ActiveLayer = CurrentView.MapLayers[lyrType];

        if (CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must have at least one road segment selected.",
          "Resegment Existing Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return didResegment;
        }
        if (projectID == 0)
        {
          projectID = ProjectSearchForm.SelectProjectForResegment(this.ViewManager, this._Settings);
          if (projectID == 0)
          {
            return didResegment;
          }
        }
        string strMsgBox = "";
        // A non-empty result means the project is linked to a planner. That text is placed in the
        // warning shown for menu calls.
        string strPlanMsg = OM.Project.CheckForLinkedPlanner(projectID);
        OM.Project project = new OM.Project(projectID);
        if (!justResegment)
        {
          if (!string.IsNullOrEmpty(strPlanMsg) && bFromCommand)
          {
            strMsgBox = "Do you want to resegment this project plan?\r\n\r\nThe selected project plan in " + strPlanMsg + ", is linked to road project number/id " + project.ProjectNumber.ToString() + " and segmentation will not match the project plan.\r\n\r\nResegmenting removes existing segments and treatments from the Roadsoft project and applies the treatments to the current segment selections.";
            if (MessageBox.Show(this.HostingForm, strMsgBox, "Project/Plan Segmentation Mismatch", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == System.Windows.Forms.DialogResult.No)
            {
              return false;
            }
          }
          else
          {
            if (MessageBox.Show(this.HostingForm, "Resegmenting removes existing segments and treatments from the Roadsoft project and applies the treatments to the current segment selections.\r\n\r\nDo you want to resegment this project?", "Resegment Existing Project", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.No)
            {
              return false;
            }
          }
        }

        // Parameters alternate between name and value. The project's own fields come from the
        // freshly loaded project and are sent along with the session ID and user name.
        var parms = new object[]
          {
            "@ID"              , project.ID,
            "@SessionID"       , ((UserInfo)CoreUtils.GlobalUserInfo).SessionID.ToSafeString(),
            "@EditedBy"        , ((UserInfo)CoreUtils.GlobalUserInfo).UserName,

            "@SubTypeID"       , project.SurfaceSubtype.ID,
            "@TimeCreated"     , DateTime.Today,
            "@SurfaceTypeID"   , project.SurfaceSubtype.SurfTypeID,
            "@ActivityID"      , project.Treatment.ID,
            "@Rating"          , project.Rating,
            "@ProjectNum"      , project.ProjectNumber,
            "@Location"        , project.Location,
            "@Description"     , project.Description,
            "@StartDate"       , project.StartDate,
            "@FinishDate"      , project.FinishDate,
            "@SourceFund"      , project.SourceOfFunds,
            "@Status"          , project.Status,
            "@EstimCosts"      , project.EstimatedCosts,
            "@TotalCosts"      , project.TotalCosts,
            "@Memo"            , project.Memo,
            "@LifeExpectancy"  , project.LifeExpectancy,
            "@IsReactionary"   , project.IsReactionary,
            "@HasWarranty"     , project.HasWarranty,
            "@JobNetID"        , project.JobNetID
          };
        DALUtils.Procs.ExecuteNonQuery(CoreUtils.GlobalUserInfo.ConnectionInfo,"dbo.PROJ_Update_Project", parms);
        didResegment = true;

        // Only planned projects trigger an BRATETOR rebuild after resegmenting.
        if (project.Status == ProjectStatus.Planned)
        {
          Road.Curve.BRATETOR.RebuildBRATETOR_Resets(this.ViewManager, false);
        }
        // Reopening selects the project's segments and shows its form. This is skipped when
        // justResegment is set.
        if (!justResegment)
        {
          this.Project_Open(projectID);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
      // An exception thrown after the procedure has succeeded is displayed and the method still
      // returns true. An exception thrown earlier returns false.
      return didResegment;
    }

    public void Project_ShowReportForm()
    {
      try
      {
        ProjectSearchForm.ProjectReports(this.ViewManager, (RoadReportEngine)this.ReportEngine, this._Settings);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Has no catch of its own. When reached through rmaintMenu_Click, that handler displays any
    /// exception.
    /// </summary>
    public void RMaint_AddKind()
    {
      var dlg = new RoutineMaintenanceKindForm();
      dlg.ShowDialog();
    }

    /// <summary>
    /// The loaded check runs only when the road layer is not already the active layer. The job is
    /// saved with the session ID only when the edit form returns OK.
    /// </summary>
    public void RMaint_AddFromSelection()
    {
      try
      {
        if (CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
        {
          if (!CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
          {
            MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Routine Maintenance.",
            "Add Routine Maintenance from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }
          CurrentView.ActiveLayer = CurrentView.MapLayers[RoadsoftLayerType.Road];
        }

        if (CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must have at least one road segment selected.",
          "Add Routine Maintenance from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        var job = new Road.OM.RoutineMaintenance();
        var form = new RoutineMaintenanceEditForm(job);
        if (form.ShowDialog() == DialogResult.OK)
        {
          Road.OM.RoutineMaintenance.Save(job, ((UserInfo)CoreUtils.GlobalUserInfo).SessionID);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Requires the road layer to be loaded and makes it active, then lets the search dialog handle
    /// choosing a routine maintenance activity.
    /// </summary>
    public void RMaint_Open()
    {
      try
      {
        if (!CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
        {
          MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Projects.",
            "Open Project", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        if (CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
          CurrentView.ActiveLayer = CurrentView.MapLayers[RoadsoftLayerType.Road];

        ProjectSearchForm.SelectRoutineMaintenance(this.ViewManager, this._Settings);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Loads a job by ID, selects and zooms to its segments, and opens the edit form. On OK, the
    /// form's DataStatus decides: DATA_EDITED saves, REMOVE_REQUEST deletes, and any other status
    /// does nothing. A job that loads as null ends the method without a message.
    /// </summary>
    private void RMaint_Open(int rmaintID)
    {
      try
      {
        if (this.CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
          this.CurrentView.ActiveLayer = this.CurrentView.MapLayers[RoadsoftLayerType.Road];

        var job = Road.OM.RoutineMaintenance.LoadByID(rmaintID);
        if (job != null)
        {
          var uids = job.Segments.Select(segment => segment.UID);
          this.CurrentView.ActiveLayer.SelectShapes(uids,
                                         true);
          this.CurrentView.ActiveLayer.ZoomToSelection();

          var form = new RoutineMaintenanceEditForm(job);
          if (form.ShowDialog() == DialogResult.OK)
          {
            if (form.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.DATA_EDITED)
            {
              Road.OM.RoutineMaintenance.Save(job, ((UserInfo)CoreUtils.GlobalUserInfo).SessionID);
            }
            else if (form.DataStatus == RoutineMaintenanceEditForm.DATA_STATUS.REMOVE_REQUEST)
            {
              Road.OM.RoutineMaintenance.DeleteFromDatabase(job);
            }
          }
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Needs an active road layer with a selection. The user picks a job, which is loaded and
    /// confirmed, then saved with the session ID and reopened by ID, which selects its segments and
    /// shows its form. A zero ID from the picker, or a job that loads as null, ends the method
    /// silently.
    /// </summary>
    public void RMaint_Resegment()
    {
      try
      {
        if (CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
        {
          if (!CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
          {
            MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with Routine Maintenance.",
            "Resegment Existing Routine Maintenance from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            return;
          }
          CurrentView.ActiveLayer = CurrentView.MapLayers[RoadsoftLayerType.Road];
        }

        if (CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must have at least one road segment selected.",
          "Resegment Existing Routine Maintenance from Selection", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }

        var rmaintID = ProjectSearchForm.SelectRoutineMaintenanceForResegment(this.ViewManager, this._Settings);
        if (rmaintID == 0) return;

        var job = Road.OM.RoutineMaintenance.LoadByID(rmaintID);
        if (job == null) return;

        var msg = string.Format(
          "Are you sure you want to re-segment the Routine Maintenance activity using the current selected segments?\n\n");
        if (MessageBox.Show(msg, "Resegment Existing Routine Maintenance",
          MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
          return;

        Road.OM.RoutineMaintenance.Save(job, ((UserInfo)CoreUtils.GlobalUserInfo).SessionID);
        this.RMaint_Open(rmaintID);
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Has no catch of its own. When reached through rmaintMenu_Click, that handler displays any
    /// exception.
    /// </summary>
    public void RMaint_ShowReportForm()
    {
      ProjectSearchForm.RoutineMaintenanceReports(this.ViewManager, (RoadReportEngine)this.ReportEngine, this._Settings);
    }

    public override void SetCurrentModuleInfo(ModuleInfo info)
    {
    }

    public override void Show()
    {
      this.Show(null);
    }

    /// <summary>
    /// Loads the module layer if it is missing. If no dock form exists, it creates one (only when
    /// something is selected on the active layer), hooks its close and print events and shows it.
    /// Otherwise it passes any ModuleInfo on and shows the form again. Only an args object whose
    /// type is exactly ModuleInfo is used; a subclass instance fails the GetType test.
    /// </summary>
    public override void Show(object args)
    {
      if (this.ModuleLayer == null)
        SneakyLoadLayer();

      ModuleInfo info = null;
      if (args != null && args.GetType() == typeof(ModuleInfo))
        info = (ModuleInfo)args;

      if (this._RoadModuleDockParent == null)
      {
        if (this.ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "Please select a road segment to view in the module.",
          "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
        this._RoadModuleDockParent = new RoadModuleDockParentForm(this.ViewManager, this, this._Settings, info);
        this._RoadModuleDockParent.FormClosed += this._RoadModuleDockParent_FormClosed;
        this._RoadModuleDockParent.PrintSegmentRequested += this._RoadModuleDockParent_PrintSegmentRequested;
        this.ShowForm(this._RoadModuleDockParent);
      }
      else
      {
        if (info != null)
          this._RoadModuleDockParent.SetCurrentModuleInfo(info);

        this._RoadModuleDockParent.Show();
      }
    }

    /// <summary>
    /// Uses the same selection and unsaved-change checks as MultiEdit, and also stops when no
    /// custom columns are defined. A temporary add-on instance supplies both the column list and
    /// the field values for the property model. Afterwards the open dock form's data is updated.
    /// </summary>
    public void ShowCustomFieldsMultiEdit()
    {
      try
      {
        if (this.ViewManager.CurrentView.ActiveLayer.IsSelectionEmpty)
        {
          MessageBox.Show(this.HostingForm, "You must select at least one segment for multi-edit.", "No Selection Found", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }
        if (this._RoadModuleDockParent != null && this._RoadModuleDockParent.NeedsSaveIndicator)
        {
          MessageBox.Show(this.HostingForm, "You cannot multi-edit with unsaved changes.", "Unsaved Changes", MessageBoxButtons.OK, MessageBoxIcon.Information);
          return;
        }

        RoadCustomFieldsAddOn temp = new RoadCustomFieldsAddOn();
        if (!temp.CustomData.CustomColumns.Any())
        {
          MessageBox.Show("No Custom Fields are defined.", "Undefined", MessageBoxButtons.OK);
          return;
        }
        DynamicPropertyListBase kModelAsBuiltIn = typeof(RoadCustomFieldsAddOn).BuildModelForView(true, "", "Custom Fields");
        kModelAsBuiltIn.InstanceProperties = temp.CustomData.CustomFields;
        Form mef = new CustomFieldsMultiEditForm(this, kModelAsBuiltIn, temp, "Road");
        mef.StartPosition = FormStartPosition.CenterScreen;
        mef.ShowDialog();

        if (this._RoadModuleDockParent != null)
        {
          this._RoadModuleDockParent.DataManager.UpdateSelectedPRsAndSegments();
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex);
      }
    }

    private void ShowDashboardForm()
    {
      try
      {
        // The dashboard receives the view manager and the shared report engine, and it is shown
        // modally over the hosting form.
        using (var dlg = new DashboardForm(new RoadModuleDashboardInfo(this.ViewManager, this.ReportEngine)))
        {
          dlg.ShowDialog(this.HostingForm);
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }

    /// <summary>
    /// Keeps one modeless form. The first call loads dbo.ROAD_ImprovedRatingNoTreatment under a
    /// progress helper and builds the form from the result; later calls show the existing form.
    /// Closing the form clears the field, so the next call loads the data again.
    /// </summary>
    private void ShowImprovedNoTreamtentsForm()
    {
      try
      {
        var lyrType = RoadsoftLayerType.Road.LegacyName;
        if (!CurrentView.IsLayerLoaded(RoadsoftLayerType.Road))
        {
          MessageBox.Show(this.HostingForm, "The Road Layer must be loaded to work with segments.",
          "Show Imporoved segments with no Treatment", MessageBoxButtons.OK, MessageBoxIcon.Warning);
          return;
        }
        if (CurrentView.ActiveLayer.RSLayerType != RoadsoftLayerType.Road)
          CurrentView.ActiveLayer = CurrentView.MapLayers[lyrType];

        if (this._SegsImprovedWithNoTreatmentForm == null)
        {
          using (var helper = new ProgressHelper("Loading segments...", this.HostingForm))
          {
            var ds = DALUtils.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "dbo.ROAD_ImprovedRatingNoTreatment");
            this._SegsImprovedWithNoTreatmentForm = new SegsImprovedWithNoTreatmentForm(
              (BuiltinMapLayer)this.ModuleLayer
              , this.ReportEngine as RoadReportEngine
              , ds
              , this.ViewManager.CurrentFrameworkVersionInfo.IsRegion);
              
            this._SegsImprovedWithNoTreatmentForm.FormClosed += (sender, e) =>
              this._SegsImprovedWithNoTreatmentForm = null;

            // Show is passed to HostingForm.DoOnUIThread inside the progress helper's using block,
            // with the hosting form as owner.
            this.HostingForm.DoOnUIThread(
            () => this._SegsImprovedWithNoTreatmentForm.Show(this.HostingForm));
          }
        }
        else
        {
          this._SegsImprovedWithNoTreatmentForm.Show();
        }
      }
      catch (Exception ex)
      {
        CommonUtils.DisplayException(ex, this.HostingForm);
      }
    }
  }
}
