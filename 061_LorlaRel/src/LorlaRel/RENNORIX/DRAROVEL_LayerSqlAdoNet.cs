/*
 * Implements a SQL layer on top of an ADO.NET database object held in oGisDb, which the
 * constructor creates and doDestroy frees; nearly every override passes its work to that object.
 * Writes start with sqlTableAppend or sqlTableOpenWrite, which prepare a statement only once per
 * id; geometry is set through sqlTableSetGeometry, and the row is finished with sqlTablePost.
 * Reads fetch geometry for a cursor, rebuild that cursor's cached shape of the matching type, and
 * always release the geometry fetch. Field reads compare the requested shape's uid with the
 * cursor's current shape and reload the shape when they differ.
 */
using System;

namespace LorlaRel.RENNORIX
{
    using DRAROVEL_RTL_math = global::LorlaRel.RTL.__Global;
    using LorlaRel.RTL;

    public class DRAROVEL_LayerSqlAdoNet : LorlaRel.RENNORIX.DRAROVEL_LayerSqlAbstract
    {
        protected internal override void sqlTablePost(int _id)
        {
            oGisDb.sqlTablePost(_id);
        }

        protected internal override void sqlTableAppend(int _id, string _table)
        {
            // A statement that is already prepared for this id is reused, so repeated appends skip
            // both preparation steps below.
            if (oGisDb.sqlTablePrepared(_id))
                return;

            oGisDb.sqlTableAppend(_id, prepareAppendParams(_table));
            macroAppendParams(_table);
        }

        protected internal override void sqlTableOpenWrite(
            int _id, string _table, string _uidCol, Int64 _uidVal
        ) {
            // Only the first call for an id prepares the update statement for the given uid
            // column.
            if (!oGisDb.sqlTablePrepared(_id)) {
                      oGisDb.sqlTableOpenWrite(_id, prepareUpdateParams(_table, _uidCol));
                      macroAppendParams(_table);
            }

                 // The uid is set on every call, prepared or not, so each call selects the row
                 // whose _uidCol equals _uidVal.
                 oGisDb.sqlTableSetField(_id, _uidCol, _uidVal, 1);
        }

        protected internal override void sqlTableSetGeometry(
            int _id, string _name, LorlaRel.RENNORIX.DRAROVEL_Shape _shp
        ) {
            object wkb = null;
            // The shape is exported into an object, which is handed to the database unchanged.
            _shp.ExportToVAR(ref wkb);
            oGisDb.sqlTableSetGeometry(_id, _name, wkb, null);
        }

        protected internal override void sqlQueryGetGeometry(
            Int64 _uid, DRAROVEL_ShapeType _shapetype, int _cursor, DRAROVEL_DimensionType _dim
        ) {
            DRAROVEL_Bytes wkb;
            int isize = 0;

            // isize is filled by the call but not read afterwards.
            wkb = oGisDb.sqlQueryGetGeomPtr(getCmdGEOMETRY(), "", _cursor, ref isize);
            try
            {
                // The cursor's cached shape is rebuilt only when it is null; otherwise the fetched
                // bytes are not used.
                if (cursorSql[_cursor].currShape == null)
                {
                    switch (_shapetype)
                    {
                        case DRAROVEL_ShapeType.Point:
                            // Each shape type has its own reusable object on the cursor, which is
                            // recreated in place and then made the current shape.
                            cursorSql[_cursor].currPoint.Recreate(null, wkb, true, _uid, this, _dim);
                            cursorSql[_cursor].currShape = cursorSql[_cursor].currPoint;
                            break;

                        case DRAROVEL_ShapeType.MultiPoint:
                            cursorSql[_cursor].currMultipoint.Recreate(null, wkb, true, _uid, this, _dim);
                            cursorSql[_cursor].currShape = cursorSql[_cursor].currMultipoint;
                            break;

                        case DRAROVEL_ShapeType.Arc:
                            cursorSql[_cursor].currArc.Recreate(null, wkb, true, _uid, this, _dim);
                            cursorSql[_cursor].currShape = cursorSql[_cursor].currArc;
                            break;

                        case DRAROVEL_ShapeType.Polygon:
                            cursorSql[_cursor].currPolygon.Recreate(null, wkb, true, _uid, this, _dim);
                            cursorSql[_cursor].currShape = cursorSql[_cursor].currPolygon;
                            break;

                        case DRAROVEL_ShapeType.MultiPatch:
                            cursorSql[_cursor].currMultiPatch.Recreate(null, wkb, true, _uid, this, _dim);
                            cursorSql[_cursor].currShape = cursorSql[_cursor].currMultiPatch;
                            break;

                        default:
                            // Unknown shape types leave the cursor with no current shape.
                            cursorSql[_cursor].currShape = null;
                            break;
                    }
                }
            }
            finally
            {
                // Runs even if Recreate throws, so the geometry fetch is always released.
                oGisDb.sqlQueryUnPrepareGetGeom(_cursor);
            }
        }

        protected internal override object sqlQueryGetGEOUID(int _cursor)
        {
            object result;

            // The uid column name is resolved first, so the first call also fixes fixGEOUID.
            result = oGisDb.sqlQueryGetGEOUID(
                        sqlQueryNameGEOUID(_cursor),
                        _cursor
                     );

            return result;
        }

        protected internal override string sqlQueryNameGEOUID(int _cursor)
        {
            string result;

            // A negative fixGEOUID means no choice has been made yet; the database picks between
            // the two candidate names, and the returned value is cached and used as the index from
            // then on.
            if (fixGEOUID < 0)
                fixGEOUID = oGisDb.sqlQueryNameGEOUID(
                                    getCmdGEOUID(0),
                                    getCmdGEOUID(1),
                                    _cursor
                            );

            result = getCmdGEOUID(fixGEOUID);

            return result;
        }

        protected internal override int bindFieldInternal(
            string _name, int _cursor
        ) {
            int result = oGisDb.sqlBindField(_name, _cursor);

            return result;
        }

        protected internal override object getBindedFieldInternal(
            object _shape, int _field, int _cursor
        ) {
            DRAROVEL_Shape shp;
            bool offset;
            // Null, non-shape input or a shape with uid -1 returns this unassigned value.
            object result = LorlaRel.RTL.__Global.Unassigned();

            shp = _shape as DRAROVEL_Shape;

            if (shp == null)
                return result;

            if (shp.Uid == -1)
                return result;

            // For an editable shape, when macroFetchRecord returns true, the bound fields are
            // fetched again with field index -1.
            if (shp.IsEditable && macroFetchRecord(shp.Uid, _cursor))
                oGisDb.sqlGetBindedField(-1, true, _cursor);

            // offset is true when the cursor has no current shape or holds another uid; for
            // example, current uid 7 and requested uid 9 make it true.
            offset = cursorSql[_cursor].currShape != null
                     ? cursorSql[_cursor].currShape.Uid != shp.Uid
                     : true;

            if (offset)
                cursorSql[_cursor].currShape = GetShape(shp.Uid, _cursor);

            result = oGisDb.sqlGetBindedField(_field, offset, _cursor);

            return result;
        }

        // Destroy an object.
        protected internal override void doDestroy()
        {
            // FreeObject needs an object reference, so the field is copied out, freed and cast
            // back.
            object obj = oGisDb; LorlaRel.RTL.__Global.FreeObject(ref obj); oGisDb = (LorlaRel.RENNORIX.DRAROVEL_DbAbstract)obj;

            base.doDestroy();
        }

        /// <summary>
        ///   Default constructor.
        /// </summary>
        public DRAROVEL_LayerSqlAdoNet()
            : base(
        )
        {
            oGisDb = new LorlaRel.RENNORIX.DRAROVEL_DbAdoNet();
        }

        /// <inheritdoc/>
        override public void Build(string _path,
                                   LorlaRel.RENNORIX.DRAROVEL_Extent _extent,
                                   LorlaRel.RENNORIX.DRAROVEL_ShapeType _type,
                                   LorlaRel.RENNORIX.DRAROVEL_DimensionType _dim
                                   )
        {
            try
            {
                // base.Build sits in finally, so it runs even when sqlBuild throws.
                oGisDb.sqlBuild(_path, _extent, _type, "Native", Name);
            }
            finally
            {
                base.Build(_path, _extent, _type, _dim);
            }
        }

        /// <inheritdoc/>
        override public bool PreRecognize(
            string _path, ref string _new_path
        ) {
            // Recognition is left to the database object; _new_path is never changed.
            bool result = oGisDb.PreRecognize(_path, "Native", 4);
            return result;
        }

        public override LorlaRel.RENNORIX.DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return LorlaRel.RENNORIX.DRAROVEL_LayerSqlAdoNet.MetaClass.Instance;
        }

        /// <summary>
        ///   Metaclass.
        /// </summary>
        public new class MetaClass : LorlaRel.RENNORIX.DRAROVEL_LayerSqlAbstract.MetaClass
        {
            /// <summary>
            /// One shared metaclass instance is returned by GetMetaClass.
            /// </summary>
            public static readonly MetaClass Instance = new MetaClass();

            protected internal MetaClass()
            {
            }
            /// <inheritdoc/>
            public override System.Type ActualType()
            {
                return typeof( DRAROVEL_LayerSqlAdoNet );
            }

            /// <inheritdoc/>
            public override Object @new()
            {
              // Each call returns a new layer, whose constructor gives it its own database object.
              return new DRAROVEL_LayerSqlAdoNet();
            }
        }

    }
}
