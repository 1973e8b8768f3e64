/*
 * Handles framework segment editing for the map form: it merges two segments in the database and
 * on the map, issues new IDs and checks that routes exist, and sets up the segment grid, editor
 * styles, layers and toolbar state. MergeFrameworkSegments runs every database change for a merge
 * in one transaction. Only after the commit does it repair intersection data and rebuild the map
 * shape from the two source shapes. Helpers such as GenerateNewID, PRExists,
 * InsertOrUpdateFW_Intersection and IsSamePoint give small database and geometry answers. The
 * setup methods configure the shared _Viewer, _FWSegLayer and _IntLayer fields that the editing
 * code relies on.
 */
using System;
using Convert = System.Convert;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;

using System.Windows.Forms;
using LorlaRel.RENNORIX;

using VELVATEC.Common.DB;
using VELVATEC.Roadsoft.Shared;
using VELVATEC.Tatuk;

using DALRINOR.Entity.Storage.TSQL;
using DALRINOR.Entity.View.WinForms;
using DALRINOR.Roadsoft.Shared.PCL;
using DALRINOR.SmartPropertyGrid;

using System.Data.Common;
using System.Data.SqlClient;

using VisualHint.SmartPropertyGrid;

namespace VELVATEC.Roadsoft.Core
{
    public partial class MapFWEdit : RSLDCBaseForm
    {
        /// <summary>
        /// Returns one more than the current maximum of the field inside the caller's transaction,
        /// so rows written earlier in that transaction are counted. An empty table makes COALESCE
        /// yield 0, so the first ID is 1; a maximum of 41 gives 42.
        /// </summary>
        private int GenerateNewID(SqlTransaction trans, string table, string field)
        {
            string query = "SELECT COALESCE(MAX(" + field + "),0) As maxID from " + table;
            // The scalar is cast straight to int, so the field's SQL type must come back as a
            // boxed Int32.
            return (int)DALUtils.Inline.GetScalar(trans, query) + 1;
        }

        /// <summary>
        /// Same MAX+1 rule as the transactional overload, but it runs on its own connection, so it
        /// does not see uncommitted rows from any open transaction.
        /// </summary>
        private int GenerateNewID(string table, string field)
        {
            string query = "SELECT COALESCE(MAX(" + field + "),0) As maxID from " + table;
            return (int)DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, query) + 1;
        }

        private bool PRExists(int prno)
        {
            // The query returns 1 when a framework segment row has this PRNo and returns no row
            // otherwise.
            string query = string.Format("SELECT 1 WHERE EXISTS (SELECT * FROM FW_FWSegMst WHERE PRNo={0})", prno);
            object obj = DALUtils.Inline.GetScalar(CoreUtils.GlobalUserInfo.ConnectionInfo, query);
            // A missing row comes back as null, which is mapped to 0, so a PRNo with no segments
            // gives false.
            return Convert.ToInt32(obj ?? 0) > 0;
        }

        private void InsertOrUpdateFW_Intersection(SqlTransaction trans, int prno, string ptID, Decimal milepoint, string name)
        {
            // If ptID is not numeric, TryParse leaves id at 0 while the raw string is still passed
            // as @PtID.
            int id = 0;
            int.TryParse(ptID, out id);
            // The stored procedure receives alternating name/value pairs, with the point type
            // fixed at 1 and GS fixed at 0.
            var values = new object[] { "@ID", id, "@PRNo", prno, "@PtID", ptID, "@ptType", 1, "@GS", 0, "@MP", milepoint, "@Name", name };
            DALUtils.Procs.ExecuteNonQuery(trans, "FW_InsertOrUpdate_FW_Intersection", values);
        }

        /// <summary>
        /// Two points count as the same if the library reports them identical or if they lie a tiny
        /// nonzero distance apart.
        /// </summary>
        private bool IsSamePoint(DRAROVEL_Point point1, DRAROVEL_Point point2)
        {
            if (DRAROVEL_Utils.GisIsSamePoint(point1, point2))
            {
                return true;
            }

            var dist = DRAROVEL_Utils.GisPoint2Point(point1, point2);

            // The distance must be strictly between 0 and 3.0E-5: 2E-5 matches, 5E-5 does not, and
            // an exact 0 that the library check rejected also fails.
            if (dist > 0 && dist < 3.0E-5)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Folds segment 2 into segment 1 and keeps segment 1's ID. Database work runs first in one
        /// transaction. Intersection repair and the map rebuild happen only after a successful
        /// commit.
        /// </summary>
        private void MergeFrameworkSegments(FWSegment fwSegment1, DRAROVEL_ShapeArc shape1, FWSegment fwSegment2, DRAROVEL_ShapeArc shape2)
        {
            bool merged = false;

            // A dedicated connection is opened so the stored procedure and the reassignment
            // updates share one transaction and commit or roll back together.
            using (var conn = new SqlConnection(((SqlServerConnectionInfo)CoreUtils.GlobalUserInfo.ConnectionInfo).ADONETDTCSafeConnectionString))
            {
                conn.Open();
                using (SqlTransaction trans = conn.BeginTransaction())
                {
                    try
                    {

                        // The same parameter array is passed to the stored procedure and to the
                        // batch of UPDATE statements below.
                        var vals = new object[] { "@FWSegID1", fwSegment1.ID, "@FWSegID2", fwSegment2.ID };

                        DALUtils.Procs.ExecuteNonQuery(trans, "FW_Merge_FW_Segments", vals);

                        // Moves every dependent record in the listed asset, crash, bridge, signal
                        // and inspection tables from segment 2 to segment 1.
                        // Network.PointReference uses LinkID in place of FWSegID. Any table that
                        // references FWSegID but is not listed here keeps pointing at segment 2.
                        const string sql = "UPDATE dbo.SIGN_Support SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.TCOUNT_Station SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.CULVERT SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.DRIVEWAY SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              \r\n                                 " +
                                           "UPDATE dbo.GRAIL SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\r\n\t" +
                                           "                              UPDATE dbo.PMARK_Point SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n                                 " +
                                           "UPDATE dbo.LMARK_LinearSegment SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n                                 " +
                                           "UPDATE dbo.LMARK_Inspection SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n                                 " +
                                           "UPDATE dbo.LMARK_ProjectFWSegMst SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.Sidewalk SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.URCI_SampleAppliesTo SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;\r\n\t" +
                                           "                              UPDATE dbo.Crash SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2; \r\n                                 " +
                                           "UPDATE dbo.Bridge SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2; \r\n                                 " +
                                           "UPDATE [Network].[PointReference] SET LinkID=@FWSegID1 WHERE LinkID=@FWSegID2;\r\n                                 " +
                                           "UPDATE dbo.SIGNAL_Location SET FWSegID=@FWSegID1 WHERE FWSegID=@FWSegID2;";

                        DALUtils.Inline.ExecuteNonQuery(trans, sql, vals);

                        // The commit happens only after both the procedure and the reassignment
                        // batch succeed.
                        trans.Commit();

                        merged = true;
                    }
                    catch (Exception ex)
                    {
                        // On any failure everything in the transaction is undone and the error is
                        // rethrown wrapped. The map-update block and the EndEdit call below
                        // therefore run only after a commit.
                        merged = false;
                        trans.Rollback();
                        throw new RSSharedException("An exception occurred while merging segments.", ex);
                    }
                    finally
                    {
                        // Closes the connection whether or not the commit succeeded; the using
                        // block also disposes it.
                        conn.Close();
                    }
                }
            }
            if (merged)
            {
                // Intersection data for each point-based layer, plus guardrail with both flag
                // values, is recalculated after the commit and outside the merge transaction.
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Sign);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.TrafficCount);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.TrafficSignal);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Culvert);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Driveway);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.PointPavementMarking);
                ValidateDataUtils.FixIntersectionData(RoadsoftLayerType.Generic);
                ValidateDataUtils.FixIntersectionDataForGuardrail(true);
                ValidateDataUtils.FixIntersectionDataForGuardrail(false);

                
                // The combined geometry is computed from the two original shapes before those
                // shapes are deleted from the layer.
                var union = shape1.Union(shape2);

                ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).Delete(fwSegment1.UID);
                ((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).Delete(fwSegment2.UID);

                // The union is added as a new shape, not as an edit of an existing one, so its
                // attributes must be set explicitly below.
                var newShape = (DRAROVEL_ShapeArc)((DRAROVEL_LayerVector)_FWSegLayer.DRAROVELLayer).AddShape(union);

                // The new shape takes its ID, PRNo, BMP and name from segment 1 and its EMP from
                // segment 2. The milepoint range is correct only when segment 1 is the segment
                // where the merged run begins.
                newShape.SetField("ID", fwSegment1.ID);
                newShape.SetField("PRNo", fwSegment1.PRNo);
                newShape.SetField("BMP", fwSegment1.BMP);
                newShape.SetField("EMP", fwSegment2.EMP);
                newShape.SetField("Name", fwSegment1.FullName);

                // Saves the framework segment layer, then the road layer from the current view, so
                // both show the merge.
                _FWSegLayer.DRAROVELLayer.SaveAll();

                _ViewManager.CurrentView.MapLayers[SharedUtils.GetTatukLayerNameForLayer(RoadsoftLayerType.Road)].DRAROVELLayer.SaveAll();

                // Records that the map was changed during this edit session.
                _EditsOccured = true;
            }

            // Redraws the visible area and ends the edit; on the success path this runs after the
            // layers are saved.
            _Viewer.InvalidateExtent(_Viewer.VisibleExtent);
            EndEdit();
        }

        /// <summary>
        /// Rebuilds the property grid from _FWSegment every time it is called. When nothing is
        /// selected it shows only a placeholder category.
        /// </summary>
        private void PopulateFWSegGrid()
        {
            _SmartPropertyGrid.Clear();

            if (_FWSegment == null)
            {
                _SmartPropertyGrid.AppendRootCategory(0, "No Segment Shape Selected");
                return;
            }

            PropertyEnumerator fwSegRoot = _SmartPropertyGrid.AppendRootCategory(0, "FW Segment");

            // Each row binds a display label to a property of _FWSegment by name, for example
            // "NFC" to FunctionClassNFC. Every row is read-only, so the grid only displays values
            // and cannot edit the segment.
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "FWSegID", _FWSegment, "ID", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "FullName", _FWSegment, "FullName", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "UID", _FWSegment, "UID", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "Prefix", _FWSegment, "AliasPrefix", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "Alias", _FWSegment, "Alias", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "Type", _FWSegment, "AliasType", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "Suffix", _FWSegment, "AliasSuffix", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "PRNo", _FWSegment, "PRNo", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "BPT", _FWSegment, "BPT", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "EPT", _FWSegment, "EPT", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "BMP", _FWSegment, "BMP", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "EMP", _FWSegment, "EMP", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "FromDesc", _FWSegment, "FromDescription", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "ToDesc", _FWSegment, "ToDescription", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "NFC", _FWSegment, "FunctionClassNFC", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "Act51", _FWSegment, "LegalSystemAct51", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "CountyL", _FWSegment, "CountyLeft", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "CountyR", _FWSegment, "CountyRight", "").SetPropertyReadOnly();

            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "CityTwpL", _FWSegment, "CityTwpLeft", "").SetPropertyReadOnly();
            _SmartPropertyGrid.AppendProperty(fwSegRoot, 0, "CityTwpR", _FWSegment, "CityTwpRight", "").SetPropertyReadOnly();
        }

        /// <summary>
        /// Sends the save to the method for the current selection mode. None and any mode not
        /// listed here do nothing.
        /// </summary>
        private void SaveMapEdits()
        {
            switch (_MapSelectionMode)
            {
                case MapEditMode.AddNewSegment:
                    AddNewSegment();
                    break;
                case MapEditMode.EditExisting:
                    EditExisting();
                    break;
                case MapEditMode.None:
                    break;
                case MapEditMode.SplitSegment:
                    SplitSegment();
                    break;
            }
        }

        /// <summary>
        /// Converts 5-pixel and 10-pixel distances to map units at the viewer's scale at the time
        /// of the call.
        /// </summary>
        private void SetPixelsToMapUnits()
        {
            _PixelsToMapUnits5 = TatukUtils.PixelsToMapUnits(_Viewer, 5);
            _PixelsToMapUnits10 = TatukUtils.PixelsToMapUnits(_Viewer, 10);
        }

        /// <summary>
        /// Sets the colours, pen styles and font for the editor's lines, point states and tracking
        /// points. 3D points are drawn with clear brush and pen and zero width, and elevation
        /// display is off.
        /// </summary>
        private void SetupEditorStyle()
        {
            _Viewer.Editor.EditingLinesStyle.BrushStyle = DRAROVEL_BrushStyle.Solid;
            _Viewer.Editor.EditingLinesStyle.BrushColor = System.Drawing.Color.Green;
            _Viewer.Editor.EditingLinesStyle.PenStyle = DRAROVEL_PenStyle.Dot;
            _Viewer.Editor.EditingLinesStyle.PenColor = System.Drawing.Color.FromArgb(0, 255, 0);

            _Viewer.Editor.EditingPointsStyle.PointsFont.Name = "Verdana";
            _Viewer.Editor.EditingPointsStyle.PointsFont.Size = 12;
            _Viewer.Editor.EditingPointsStyle.PointsFont.Color = System.Drawing.Color.FromArgb(255, 255, 255);
            //Disable display of elevations
            _Viewer.Editor.ShowPoints3D = false;

            _Viewer.Editor.EditingPointsStyle.ActivePoints.BrushStyle = DRAROVEL_BrushStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.ActivePoints.BrushColor = System.Drawing.Color.Green;
            _Viewer.Editor.EditingPointsStyle.ActivePoints.PenStyle = DRAROVEL_PenStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.ActivePoints.PenColor = System.Drawing.Color.FromArgb(0, 0, 0);

            _Viewer.Editor.EditingPointsStyle.InactivePoints.BrushStyle = DRAROVEL_BrushStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.InactivePoints.BrushColor = System.Drawing.Color.FromArgb(0, 0, 255);
            _Viewer.Editor.EditingPointsStyle.InactivePoints.PenStyle = DRAROVEL_PenStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.InactivePoints.PenColor = System.Drawing.Color.FromArgb(0, 0, 0);

            _Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushStyle = DRAROVEL_BrushStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.SelectedPoints.BrushColor = System.Drawing.Color.FromArgb(255, 0, 0);
            _Viewer.Editor.EditingPointsStyle.SelectedPoints.PenStyle = DRAROVEL_PenStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.SelectedPoints.PenColor = System.Drawing.Color.FromArgb(0, 0, 0);

            _Viewer.Editor.EditingPointsStyle.Points3D.BrushStyle = DRAROVEL_BrushStyle.Clear;
            _Viewer.Editor.EditingPointsStyle.Points3D.BrushColor = System.Drawing.Color.FromArgb(128, 0, 128);
            _Viewer.Editor.EditingPointsStyle.Points3D.PenStyle = DRAROVEL_PenStyle.Clear;
            _Viewer.Editor.EditingPointsStyle.Points3D.PenColor = System.Drawing.Color.FromArgb(128, 128, 0);
            _Viewer.Editor.EditingPointsStyle.Points3D.PenWidth = 0;

            _Viewer.Editor.EditingPointsStyle.TrackingPoints.BrushStyle = DRAROVEL_BrushStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.TrackingPoints.BrushColor = System.Drawing.Color.Brown;
            _Viewer.Editor.EditingPointsStyle.TrackingPoints.PenStyle = DRAROVEL_PenStyle.Solid;
            _Viewer.Editor.EditingPointsStyle.TrackingPoints.PenColor = System.Drawing.Color.Brown;
        }

        /// <summary>
        /// The framework version's Projection string is treated as an EPSG code when it parses as
        /// an integer and as WKT text otherwise.
        /// </summary>
        private void SetupFWSegLayer()
        {
            int epsg;
            if (int.TryParse(_ViewManager.CurrentFrameworkVersionInfo.Projection, out epsg))
                _Viewer.SetCSByEPSG(epsg);
            else
                _Viewer.SetCSByWKT(_ViewManager.CurrentFrameworkVersionInfo.Projection);

            // A clone of the built-in framework segment layer is added to the viewer and drawn as
            // a black dashed line.
            BuiltinMapLayer FWSegBuiltinLayer = BuiltinMapLayer.Load(RoadsoftLayerType.FrameworkSegment);
            _FWSegLayer = (RSMapLayer)FWSegBuiltinLayer.Clone();
            _FWSegLayer.AddLayerToViewer(_Viewer);
            _FWSegLayer.Visible = true;

            _FWSegLayer.VectorParameters.Line.Width = -3;
            _FWSegLayer.VectorParameters.Line.Style = LineStyle.Dash;
            ((FeatureParameters)_FWSegLayer.VectorParameters.Line).OutlineWidth = -1;
            ((FeatureParameters)_FWSegLayer.VectorParameters.Line).Color = System.Drawing.Color.Black;
            ((FeatureParameters)_FWSegLayer.VectorParameters.Line).OutlineColor = System.Drawing.Color.Black;
        }


        /// <summary>
        /// Adds a clone of the current view's intersection layer with point size 0, then adds a
        /// separate scratch layer to the viewer.
        /// </summary>
        private void SetupIntersectionLayers()
        {
            BuiltinMapLayer IntBuiltinLayer = IntersectionMapLayer.Load(_ViewManager.CurrentView);
            _IntLayer = (RSMapLayer)IntBuiltinLayer.Clone();
            _IntLayer.AddLayerToViewer(_Viewer);
            _IntLayer.VectorParameters.Point.Size = 0;

            _IntScratchMapLayer = new ScratchMapLayer();
            _IntScratchMapLayer.AddLayerToViewer(_Viewer);
        }

        private void SetMapModeToolbarButtons()
        {
            // The Select button is checked in both Select and Edit modes. Each other button
            // matches exactly one viewer mode.
            _SelectButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Select || _Viewer.Mode == DRAROVEL_ViewerMode.Edit;
            _PanButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Drag;
            _ZoomButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.Zoom;
            _ZoomExButton.Checked = _Viewer.Mode == DRAROVEL_ViewerMode.ZoomEx;
        }
    }
}
