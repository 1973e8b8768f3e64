/*
 * Represents a photolog point layer and turns its shapes into PhotologShapeInfo records that pair
 * a photo path with a referenced location. Shape data come from one of two sources. The first is
 * the layer itself, with one referenced-point stored procedure call per shape. The second is a
 * road-selection stored procedure that returns shape and location columns together. Both sources
 * share the same row conversion into a ReferencedPoint. CreatePhotologLayer builds the backing
 * database point layer. The SelectShapes override raises SingleShapeSelected when the selection
 * narrows to a different single shape.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using VELVATEC.Tatuk;
using VELVATEC.Roadsoft.Shared.OM;
using DALRINOR.Common.DB.PCL;
using DALRINOR.Common.Extensions.PCL;
using DALRINOR.Common.PCL.UtilityTypes;
using LorlaRel.RENNORIX;
using DALRINOR.Roadsoft.Shared.PCL;
using TPR = DALRINOR.Roadsoft.Shared.PCL.PR;

namespace VELVATEC.Roadsoft.Core
{
    public class PhotologMapLayer : SlaveModuleMapLayer, ISlaveModuleMapLayer
    {
        #region Constants
        /// <summary>
        /// Number column placed first in every created photolog layer, and read back from shapes
        /// and procedure rows to identify a photo point.
        /// </summary>
        public const string SHAPE_ID_COLUMN = "ShapeID";
        #endregion

        #region Events

        public event PhotologShapeEventHandler SingleShapeSelected;

        private void OnSingleShapeSelected(Int32 uid)
        {
            // Copying the delegate first keeps the null check and the call on the same handler
            // list, even if a subscriber is removed in between.
            PhotologShapeEventHandler h = this.SingleShapeSelected;
            if (h != null)
            {
                h.Invoke(this, uid);
            }
        }
        #endregion

        #region Constructors

        public PhotologMapLayer(String ttkLayerName, int viewLayerID)
            : base(RoadsoftLayerType.Photolog, ttkLayerName, viewLayerID)
        { }

        public PhotologMapLayer(PhotologSlaveModuleInfo plModuleInfo)
            : base(RoadsoftLayerType.Photolog, plModuleInfo)
        { }

        #endregion

        #region Properties (Public)

        public PhotologSlaveModuleInfo PhotologModuleInfo
        { get { return (PhotologSlaveModuleInfo)ModuleInfo; } }

        #endregion

        #region Methods (Public)

        /// <summary>
        /// Builds the field list as ShapeID followed by each import field whose name appears in
        /// fieldNames, compared without case. It then replaces any existing layer of that name with
        /// a new point layer in the given coordinate system. On failure it deletes a partly created
        /// layer and throws a PluginException. If that cleanup also fails, the first exception is
        /// wrapped in a second one.
        /// </summary>
        public static void CreatePhotologLayer(IDBConnectionProvider connectionProvider, String layerName,
            IEnumerable<String> fieldNames, Extent extent, DRAROVEL_CSCoordinateSystem cs, IEnumerable<DRAROVEL_FieldInfo> importSourceFields)
        {
            try
            {
                var fields = new List<DRAROVEL_FieldInfo>();
                var idInfo = new DRAROVEL_FieldInfo { Name = SHAPE_ID_COLUMN, FieldType = DRAROVEL_FieldType.Number };
                fields.Add(idInfo);

                var fieldsNameComparer = new CaselessStringComparer();
                foreach (var info in importSourceFields) //Check LHS
                    if (fieldNames.Contains(info.Name, fieldsNameComparer)) //RHS structure
                        fields.Add(info); //Add to local copy

                SqlMapLayer.DeleteDBLayer(connectionProvider, layerName);
                var l = SqlMapLayer.CreateDBLayer(connectionProvider, layerName, DRAROVEL_ShapeType.Point,
                    (DRAROVEL_Extent)extent, fields, new[] { SHAPE_ID_COLUMN }, false);
                l.DRAROVELLayer.SetCSByEPSG(cs.EPSG);
                l.DRAROVELLayer.SaveAll();
            }
            catch (Exception e)
            {
                var pe = new PluginException("Failed generating reference points.", e);
                try
                {
                    if (SqlMapLayer.LayerExists(connectionProvider, layerName))
                        SqlMapLayer.DeleteDBLayer(connectionProvider, layerName);
                }
                catch (Exception)
                { pe = new PluginException("Failed generating reference points, and further failed trying to revert layer creation.", pe); }
                throw pe;
            }
        }

        public PhotologShapeInfo GetPLShapeInfo(Int32 uid)
        {
            if (!this.IsOpen) return (null);

            DRAROVEL_Shape shp = ((DRAROVEL_LayerVector)this).GetShape(uid);
            return GetPLShapeInfo(shp);
        }

        public PhotologShapeInfo GetPLShapeInfo(DRAROVEL_Shape shp)
        {
            // A null shape throws even on a closed layer, because the argument check comes first.
            // A shape from another layer throws InvalidOperationException.
            if (shp == null) throw new ArgumentNullException("shp", "Parameter 'shp' can not be null.");
            if (!this.IsOpen) return (null);
            if (shp.Layer != this.DRAROVELLayer)
                throw new InvalidOperationException("Specified shape is not located on the '" + this.DRAROVELLayer.Name + "' layer.");

            Int32 uid = (int)shp.Uid;
            String imagePath = shp.GetField(this.PhotologModuleInfo.TTKPhotoFieldName).ToSafeString();
            Int32 shapeID = (Int32)shp.GetField(SHAPE_ID_COLUMN);
            // Arguments are name/value pairs; the module ID and the shape's ShapeID select the
            // referenced point.
            Object[] arguments = { "@PhotologID", this.PhotologModuleInfo.ID, "@ShapeID", shapeID };

            ReferencedPoint refPoint = null;
            using (DataTable refPtTable = VELVATEC.Common.DB.DALUtils.DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, "PL_ReferencedPoint_R", arguments))
            {
                refPoint = ProcessReferencedPointTable(refPtTable);
            }
            // The referenced point is tied to this shape's UID after conversion.
            refPoint.ReferencedShapeUID = uid;

            PhotologShapeInfo shapeInfo = new PhotologShapeInfo() { Uid = uid, ImagePath = imagePath, ShapeID = shapeID, RefPoint = refPoint };
            return (shapeInfo);
        }

        public IEnumerable<PhotologShapeInfo> GetPLShapeInfosForRoadSelection(Guid sessionID)
        {
            List<PhotologShapeInfo> shapeInfos = new List<PhotologShapeInfo>();

            // One call returns every photolog row for the road-selection session, with shape and
            // location columns together, so no per-shape query is needed. The procedure name comes
            // from the module info.
            Object[] arguments = { "@PhotologID", this.PhotologModuleInfo.ID, "@SessionID", sessionID };
            String columnName = this.PhotologModuleInfo.TTKPhotoFieldName;

            using (DataTable allPLsTbl = VELVATEC.Common.DB.DALUtils.DAL.Procs.GetDataTable(CoreUtils.GlobalUserInfo.ConnectionInfo, PhotologModuleInfo.PLsFromRoadSelProcName, arguments))
            {
                foreach (DataRow row in allPLsTbl.Rows)
                {
                    Int32 uid = (Int32)row["UID"];
                    Int32 shapeID = (Int32)row[VELVATEC.Roadsoft.Core.PhotologMapLayer.SHAPE_ID_COLUMN];

                    String imagePath = row[columnName].ToSafeString();
                    ReferencedPoint refPoint = ProcessReferencedPointRow(row);
                    refPoint.ReferencedShapeUID = uid;

                    PhotologShapeInfo shapeInfo = new PhotologShapeInfo() { Uid = uid, ImagePath = imagePath, ShapeID = shapeID, RefPoint = refPoint };
                    shapeInfos.Add(shapeInfo);
                }
            }

            return (shapeInfos);
        }

        public IEnumerable<PhotologShapeInfo> GetSelectedPLShapeInfos()
        {
            List<PhotologShapeInfo> shapeInfos = new List<PhotologShapeInfo>();
            DRAROVEL_LayerVector ttkLayer = (DRAROVEL_LayerVector)this;

            // Each selected UID costs one procedure call through GetPLShapeInfo. On a closed layer
            // every entry is null.
            foreach (Int32 uid in this.SelectedUIDs)
            {
                DRAROVEL_Shape shp = ttkLayer.GetShape(uid);
                PhotologShapeInfo shapeInfo = this.GetPLShapeInfo(shp);
                shapeInfos.Add(shapeInfo);
            }
            return (shapeInfos);
        }

        #endregion

        #region Methods (Protected)

        /// <summary>
        /// Requires at least one row. The module info is rebuilt from that row's PLID after the
        /// base load.
        /// </summary>
        protected override void Load(DataTable dataTable)
        {
            base.Load(dataTable);
            Int32 plID = (Int32)dataTable.Rows[0]["PLID"];
            this.ModuleInfo = new PhotologSlaveModuleInfo(plID);
        }

        #endregion

        #region Methods (Private)

        private void Load(PhotologSlaveModuleInfo plModuleInfo)
        {
            // Copies the module's names into the layer, marks it as a point vector layer and sets
            // the point styling.
            this.LayerName = plModuleInfo.TTKLayerName;
            this.DisplayName = plModuleInfo.Name;
            this.Type = LayerType.Vector;
            this.VectorTypes = VectorType.Point;

            // Overwrite default layer parameters.
            this.VectorParameters.Point.Color = System.Drawing.Color.Wheat;
            this.VectorParameters.Point.OutlineColor = System.Drawing.Color.Black;
            this.VectorParameters.Point.OutlinePattern = Pattern.Default;
            this.VectorParameters.Point.OutlineStyle = LineStyle.Default;
            this.VectorParameters.Point.OutlineWidth = -1; // 1pt
            this.VectorParameters.Point.Pattern = Pattern.Default;
            this.VectorParameters.Point.Size = -8; // Zoom-independent size.
            this.VectorParameters.Point.Style = PointStyle.SolidCircle;
        }

        /// <summary>
        /// A negative RefMiles is replaced by a distance from the nearer of the segment's begin and
        /// end points. The distance is positive from the begin point and negative back from the end
        /// point. Example: MP 2.3 between BMP 2.0 and EMP 3.0 gives BPT with 0.3, and MP 2.8 gives
        /// EPT with -0.2. Equal distances choose the begin point. A non-negative RefMiles keeps
        /// PtID as given.
        /// </summary>
        private static ReferencedPoint ProcessReferencedPointRow(DataRow row)
        {
            if (row == null) throw new ArgumentNullException("row", "Parameter 'row' can not be null.");

            TPR pr = new TPR((Int32)row["PRNo"]);
            Int32 fwSegID = (Int32)row["FWSegID"];
            String mpStr = row["PtID"].ToSafeString();
            Decimal rel = System.Convert.ToDecimal(row["RefMiles"]);
            Decimal atMP = System.Convert.ToDecimal(row["MP"]);
            Decimal bMP = System.Convert.ToDecimal(row["BMP"]);
            Decimal eMP = System.Convert.ToDecimal(row["EMP"]);
            String bpt = row["BPT"].ToSafeString();
            String ept = row["EPT"].ToSafeString();

            if (rel < 0.0M)
            {
                Decimal bDist = (atMP - bMP);
                Decimal eDist = (eMP - atMP);
                if (bDist <= eDist)
                {
                    mpStr = bpt;
                    rel = bDist;
                }
                else
                {
                    mpStr = ept;
                    rel = -1.0M * eDist;
                }
            }

            ReferencedPoint refPoint = new ReferencedPoint(-1, (Int32)pr, mpStr, rel, atMP, fwSegID, -1, bMP, eMP);
            return (refPoint);
        }

        /// <summary>
        /// More than one row throws MapLayerException, and an empty table fails at Rows[0] with
        /// IndexOutOfRangeException.
        /// </summary>
        private ReferencedPoint ProcessReferencedPointTable(DataTable table)
        {
            if (table == null) throw new ArgumentNullException("table", "Parameter 'table' can not be null.");
            if (table.Rows.Count > 1)
                throw new MapLayerException("Expected only one row to be returned from PL_ReferencedPoint_R, " + table.Rows.Count.ToString() + " returned.");

            return (ProcessReferencedPointRow(table.Rows[0]));
        }

        #endregion

        #region VELVATEC.Tatuk.MapLayer Override Methods
        //Overriden this here because since there can only be one photolog at at time we want to clear the form.
        public override Boolean SelectShapes(Extent extent, Boolean clearFirst, Boolean clearSelectionOnMiss)
        {
            // Example: a previous {5} followed by {5} raises nothing, while a previous {5, 7}
            // followed by {5} raises the event with 5. A result of {5, 9} raises nothing. The base
            // result is returned either way.
            Int32 prevCount = this.SelectedUIDs.Count();
            Int32 prevSelection = -1;
            if (prevCount == 1)
                prevSelection = this.SelectedUIDs.First<Int32>();

            Boolean result = base.SelectShapes(extent, clearFirst, clearSelectionOnMiss);

            if (this.SelectedUIDs.Count<Int32>() == 1)
            {
                if ((prevCount == 1) && (prevSelection == this.SelectedUIDs.First<Int32>()))
                    return result;

                this.OnSingleShapeSelected(this.SelectedUIDs.First<Int32>());
            }

            return (result);
        }
        #endregion
    }
}
