/*
 * Registers a SQL Server spatial layer type and implements its ADO-backed reading and writing. A
 * static MetaClass singleton gives the registry the layer type and a factory. Each layer owns a
 * database object and a topology helper, created in the constructor and freed in doDestroy. On
 * reads, the database returns raw geometry bytes that are decoded into a shape and copied into a
 * reusable shape held per cursor. On writes, macroTableAppend or macroTableUpdate fill a list of
 * column= parameters, and sqlTableSetGeometry exports the shape as a hex literal.
 */
namespace LorlaRel.RENNORIX
{
    using avEuQsNX65nYF5N6Zc;
    using LorlaRel.RTL;

    using System;
    public class Unit_GisLayerSqlMsSpatialAdo
    {
        /// <summary>
        /// Registers under identifier DK-TTKLS as a vector layer of server format, claiming both
        /// .ttkls and .ttklayer through one semicolon-separated string.
        /// </summary>
        public static void SelfRegisterLayer()
        {
            __Global.RegisterLayer
            (
                 "DK-TTKLS",
                 "SQL Layer Connector",
                 DRAROVEL_LayerSqlMsSpatialAdo.MetaClass.Instance,
                 ".ttkls;.ttklayer",
                 DRAROVEL_RegisteredLayerType.Vector,
                 DRAROVEL_RegisteredFormatType.Server,
                 15,
                 true
            );
        }
        public Unit_GisLayerSqlMsSpatialAdo()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
        }
    }

    public class DRAROVEL_LayerSqlMsSpatialAdo : LorlaRel.RENNORIX.DRAROVEL_LayerSqlMsSpatialAbstract
    {
        public class MetaClass : DRAROVEL_LayerSqlMsSpatialAbstract.MetaClass
        {
            public static readonly DRAROVEL_LayerSqlMsSpatialAdo.MetaClass Instance;

            static MetaClass()
            {
                gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
                Instance = new DRAROVEL_LayerSqlMsSpatialAdo.MetaClass();
            }

            protected internal MetaClass()
            {
                gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
                global::Internal.cc6.VTki();
            }

            public override System.Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlMsSpatialAdo);
            }

            public override object @new()
            {
                return new DRAROVEL_LayerSqlMsSpatialAdo();
            }
        }

        /// <summary>
        /// Used only to repair polygons before writing when FFixTopology is set; the layer owns it
        /// and frees it in doDestroy.
        /// </summary>
        internal DRAROVEL_Topology oTopology;

        /// <summary>
        /// Leaves cursorSql[_cursor].currShape null when no bytes come back, when decoding throws,
        /// or when the shape kind is not handled, so callers must test for null.
        /// </summary>
        protected internal override void sqlQueryGetGeometry(long _uid, DRAROVEL_ShapeType _shapetype, int _cursor)
        {
            byte[] byte0;
            int int0 = 0;
            cursorSql[_cursor].currShape = null;

            byte0 = oGisDb.sqlQueryGetGeomPtr(FGeometryColumn, _cursor, ref int0);
            try
            {
                if (byte0 != null)
                {
                    try
                    {
                        // The database's subtype chooses the decoder: SqlGeometry means planar
                        // data, and anything else is read as geography.
                        if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
                            cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeometry(byte0, int0);
                        else
                            cursorSql[_cursor].currShape = DRAROVEL_GeometryFactoryEnt.GisCreateShapeFromSqlGeography(byte0, int0);
                    }
                    finally
                    {
                        // Sits in finally so the prepared geometry read is released even if
                        // decoding throws; it runs only on the branch that received bytes.
                        oGisDb.sqlQueryUnPrepareGetGeom(_cursor);
                    }
                }
                else
                {
                    cursorSql[_cursor].currShape = null;
                    return;
                }
            }
            catch (Exception)
            {
                cursorSql[_cursor].currShape = null;
                return;
            }

            if (cursorSql[_cursor].currShape == null)
                return;
            object a;
            // Copies the decoded shape into the cursor's reusable object of the same kind, tagged
            // with _uid and this layer, and then frees the temporary. currShape ends up pointing
            // at the reusable object, which the next read on this cursor overwrites, so a caller
            // that needs it longer must copy it.
            switch (cursorSql[_cursor].currShape.ShapeType)
            {
                case DRAROVEL_ShapeType.Point:
                    cursorSql[_cursor].currPoint.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                    a = cursorSql[_cursor].currShape;
                    // FreeObject takes its argument by ref, hence the round trip through the local
                    // a.
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    cursorSql[_cursor].currShape = (DRAROVEL_Shape)a;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                    break;
                case DRAROVEL_ShapeType.MultiPoint:
                    cursorSql[_cursor].currMultipoint.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                    a = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    cursorSql[_cursor].currShape = (DRAROVEL_Shape)a;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
                    break;
                case DRAROVEL_ShapeType.Arc:
                    cursorSql[_cursor].currArc.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                    a = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    cursorSql[_cursor].currShape = (DRAROVEL_Shape)a;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                    break;
                case DRAROVEL_ShapeType.Polygon:
                    cursorSql[_cursor].currPolygon.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this);
                    a = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    cursorSql[_cursor].currShape = (DRAROVEL_Shape)a;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                    break;
                case DRAROVEL_ShapeType.Complex:
                    // Complex shapes take an extra dimension argument, which is passed as Unknown.
                    cursorSql[_cursor].currComplex.Recreate(cursorSql[_cursor].currShape, null, false, _uid, this, DRAROVEL_DimensionType.Unknown);
                    a = cursorSql[_cursor].currShape;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    cursorSql[_cursor].currShape = (DRAROVEL_Shape)a;

                    cursorSql[_cursor].currShape = cursorSql[_cursor].currComplex;
                    break;
                default:
                    cursorSql[_cursor].currShape = null;
                    break;
            }
        }

        /// <summary>
        /// The UID column name is resolved once per layer. While fixGEOUID is negative, the
        /// database picks between candidates 0 and 1 from getCmdGEOUID, and the chosen index is
        /// cached, so _cursor matters only on the first call.
        /// </summary>
        protected internal override string sqlQueryNameGEOUID(int _cursor)
        {
            if (fixGEOUID < 0)
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(getCmdGEOUID(0), getCmdGEOUID(1), _cursor);

            string Result = getCmdGEOUID(fixGEOUID);
            return Result;
        }

        /// <summary>
        /// The field index is also looked up only once and cached in idxGEOUID for all cursors,
        /// which relies on every cursor returning its columns in the same order.
        /// </summary>
        protected internal override object sqlQueryGetGEOUID(int _cursor)
        {
            if (idxGEOUID < 0)
                idxGEOUID = oGisDb.sqlQueryGetFieldIndex(sqlQueryNameGEOUID(_cursor), _cursor);
            object result_ = oGisDb.sqlQueryGetGEOUID(idxGEOUID, _cursor);
            return result_;
        }

        /// <summary>
        /// Repair runs outside the try, so its exceptions reach the caller. Export or write
        /// failures are caught instead, and the method returns without setting the geometry.
        /// </summary>
        protected internal override void sqlTableSetGeometry(Int32 _id, string _name, DRAROVEL_Shape _shp)
        {
            DRAROVEL_Shape shp2D;
            bool result = false;
            object obj = null;

            if ((FFixTopology) && (_shp.ShapeType == DRAROVEL_ShapeType.Polygon))
                shp2D = oTopology.FixShapeEx(_shp, true, true, ref result);
            else
                shp2D = _shp;

            try
            {
                // FSrid is held as a string and is converted with StrToInt for the export.
                // writeGeometry then turns the exported value into a 0x hex literal before it
                // reaches the database.
                if (oGisDb.GeometryType == DRAROVEL_SubDataType.SqlGeometry)
                    DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeometry(shp2D, LorlaRel.RTL.__Global.StrToInt(FSrid), ref obj);
                else
                    DRAROVEL_GeometryFactoryEnt.GisExportShapeToSqlGeography(shp2D, LorlaRel.RTL.__Global.StrToInt(FSrid), ref obj);

                oGisDb.sqlTableSetGeometry(_id, _name, writeGeometry(obj, true), null);
                // Only a repaired copy is freed; without repair, shp2D is the caller's own shape
                // and stays alive.
                if (!object.ReferenceEquals(_shp, shp2D))
                {
                    object a = shp2D;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    shp2D = (DRAROVEL_Shape) a;
                }
            }
            catch (Exception)
            {
                if (!object.ReferenceEquals(_shp, shp2D))
                {
                    object a = shp2D;
                    LorlaRel.RTL.__Global.FreeObject(ref a);
                    shp2D = (DRAROVEL_Shape) a;
                }
            }
        }

        /// <summary>
        /// Builds an insert parameter list of name= entries in the order UID, geometry, then each
        /// field flagged Saved. For example, key gid, geometry geom and a saved field NAME give
        /// gid=, geom=, NAME=. With FUseIdentity the gid= entry is omitted, because the server
        /// generates the key. isAppendMode is true here and false after macroTableUpdate.
        /// </summary>
        protected internal override void macroTableAppend(Int32 _id, string _table)
        {
            oGisDb.UseTextParameters = true;

            // one value for each column, UID is calculated if not useIdentity
            LorlaRel.RTL.TStringList SQLPrams = oGisDb.sqlGetParams(_id);
            // The list is kept per _id, so it is cleared first; otherwise entries from an earlier
            // call would pile up.
            SQLPrams.Clear();
            if (!FUseIdentity)
                SQLPrams.Add(LorlaRel.RTL.__Global.Format("%s=", new object[] { FIndexColumn }));
            SQLPrams.Add(LorlaRel.RTL.__Global.Format("%s=", new object[] { FGeometryColumn }));
            for (int i = 0; i <= Fields.Count - 1; i++)
            {
                if ((FieldInfo(i).Flags & (Int32)DRAROVEL_FieldInfoFlags.Saved) == 0) continue;
                SQLPrams.Add(FieldInfo(i).ExportName + "=");
            }

            isAppendMode = true;
        }

        /// <summary>
        /// Returns _store unchanged when _toHex is false. Otherwise it builds a T-SQL binary
        /// literal with two hex digits per array element, from index 0 up to the high bound, so
        /// bytes 1, 171, 255 give 0x01ABFF. Any failure yields Unassigned rather than a partial
        /// string.
        /// </summary>
        protected internal object writeGeometry(Object _store, bool _toHex)
        {
            string sh;
            int iv;
            object str = LorlaRel.RTL.__Global.Unassigned();
            try
            {
                if (!_toHex)
                {
                    str = _store;
                    return str;
                }
                str = "0x";
                for (iv = 0; iv <= LorlaRel.RTL.__Global.VarArrayHighBound(_store, 1); iv++)
                {
                    sh = LorlaRel.RTL.__Global.IntToHex(LorlaRel.RTL.__Global.VarToInt32(LorlaRel.RTL.__Global.VarArrayGetItem(_store, iv)), 2);
                    str = (string)str + sh;
                }
            }
            catch (Exception)
            {
                str = LorlaRel.RTL.__Global.Unassigned();
            }

            return str;
        }

        /// <summary>
        /// Works like macroTableAppend, except that the UID entry carries its value, for example
        /// gid=42 for shape 42. That entry is present whatever FUseIdentity says, and the geometry
        /// and Saved fields follow as empty name= entries.
        /// </summary>
        protected internal override void macroTableUpdate(Int32 _id, DRAROVEL_Shape _shp, bool _skipFields, bool _skipGeom, string _table, string _uidCol)
        {
            oGisDb.UseTextParameters = true;

            LorlaRel.RTL.TStringList SQLPrams = oGisDb.sqlGetParams(_id);
            SQLPrams.Clear();
            SQLPrams.Add(LorlaRel.RTL.__Global.Format("%s=%d", new object[] { FIndexColumn, _shp.Uid }));
            SQLPrams.Add(LorlaRel.RTL.__Global.Format("%s=", new object[] { FGeometryColumn }));
            for (int i = 0; i <= Fields.Count - 1; i++)
            {
                if ((FieldInfo(i).Flags & (Int32)DRAROVEL_FieldInfoFlags.Saved) == 0) continue;
                SQLPrams.Add(FieldInfo(i).ExportName + "=");
            }

            isAppendMode = false;
        }

        protected internal override int bindFieldInternal(string _name, int _cursor)
        {
            int Result = oGisDb.sqlBindField(_name, _cursor);
            return Result;
        }

        /// <summary>
        /// Returns Unassigned for anything that is not a shape, or for a shape whose Uid is -1. For
        /// an editable shape whose record macroFetchRecord finds, the database is first called with
        /// field -1 and a true flag. When the cursor's current shape is missing or carries another
        /// UID, GetShape moves the cursor to this UID, and the same out-of-sync flag goes to
        /// sqlGetBindedField.
        /// </summary>
        protected internal override object getBindedFieldInternal(object _shape, int _field, int _cursor)
        {
            DRAROVEL_Shape shp;
            bool outofsync;
            object Result = LorlaRel.RTL.__Global.Unassigned();

            shp = _shape as DRAROVEL_Shape;
            if (shp == null)
                return Result;
            if (shp.Uid == -1)
                return Result;

            if (shp.IsEditable && macroFetchRecord(shp.Uid, _cursor))
                oGisDb.sqlGetBindedField(-1, true, _cursor);

            outofsync = (cursorSql[_cursor].currShape == null) || (cursorSql[_cursor].currShape.Uid != shp.Uid);
            if (outofsync)
                cursorSql[_cursor].currShape = GetShape(shp.Uid, _cursor);

            Result = oGisDb.sqlGetBindedField(_field, outofsync, _cursor);
            return Result;
        }

        /// <summary>
        /// Frees the database object and the topology helper that the constructor created, then
        /// lets the base class finish. FreeObject works through ref, so each field is reassigned
        /// from the local.
        /// </summary>
        protected internal override void doDestroy()
        {
            object a = oGisDb;
            LorlaRel.RTL.__Global.FreeObject(ref a);
            oGisDb = (DRAROVEL_DbAbstract) a;

            a = oTopology;
            LorlaRel.RTL.__Global.FreeObject(ref a);
            oTopology = (DRAROVEL_Topology) a;
            base.doDestroy();
        }

        public DRAROVEL_LayerSqlMsSpatialAdo()
        {
            gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            oGisDb = new DRAROVEL_DbAdo();
            oTopology = new DRAROVEL_Topology();
        }

        /// <summary>
        /// base.Build sits in finally, so it runs even when sqlBuild throws; the exception still
        /// propagates afterwards.
        /// </summary>
        public override void Build
                              (
                                 string        _path,
                                 DRAROVEL_Extent   _extent,
                                 DRAROVEL_ShapeType  _type,
                                 DRAROVEL_DimensionType _dim
                              )
        {
            try
            {
                oGisDb.sqlBuild(_path, _extent, _type, "Katmai", Name);
            }
            finally
            {
                base.Build(_path, _extent, _type, _dim);
            }
        }

        /// <summary>
        /// Recognition is left entirely to the database object, and _new_path is never assigned
        /// here.
        /// </summary>
        public override bool PreRecognize(string _path, ref string _new_path)
        {
            bool Result = oGisDb.PreRecognize(_path, "Katmai", 1);
            return Result;
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_LayerSqlMsSpatialAdo.MetaClass.Instance;
        }
    }
}
