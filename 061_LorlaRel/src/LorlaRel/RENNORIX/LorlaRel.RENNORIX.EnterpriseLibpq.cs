/*
 * A layer type that hands SQL table writes, geometry reads, GEOUID lookups and bound-field reads
 * to the DRAROVEL_DbLibpq object the constructor stores in oGisDb. Write methods build their
 * commands with inherited prepare helpers and pass the text to oGisDb. Read methods fill the
 * per-cursor shape slots in cursorSql, and getBindedFieldInternal compares against those slots to
 * decide whether to reload a record. The chosen GEOUID column index is cached in fixGEOUID after
 * the first lookup. doDestroy releases oGisDb before the base teardown, and MetaClass supplies a
 * single shared factory instance for the type.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Runtime.CompilerServices;
    using LorlaRel.RTL;

    /// <summary>
    /// Layer whose SQL work is delegated to a DRAROVEL_DbLibpq instance held in oGisDb; this class only
    /// adapts the abstract layer calls to that object.
    /// </summary>
    public class DRAROVEL_LayerSqlLibpq : DRAROVEL_LayerSqlAbstract
    {
        protected internal override void setUp()
        {
            // EnableEnterprise is called on this layer before base.setUp runs.
            __Global.EnableEnterprise(this);
            base.setUp();
        }

        protected internal override void sqlTablePost(int _id)
        {
            this.oGisDb.sqlTablePost(_id);
        }

        protected internal override void sqlTableAppend(int _id, string _table)
        {
            // New rows use the filter for uid -1, the same uid that getBindedFieldInternal treats
            // as having no stored record.
            this.oGisDb.sqlTableAppend(_id, this.prepareAppendCmd(_table, this.prepareFilterUid(-1L)));
        }

        protected internal override void sqlTableOpenWrite(int _id, string _table, string _uidCol, long _uidVal)
        {
            this.oGisDb.sqlTableOpenWrite(_id, this.prepareUpdateCmd(_table, this.prepareFilterUid(_uidVal)));
        }

        protected internal override void sqlTableSetGeometry(int _id, string _name, DRAROVEL_Shape _shp)
        {
            object var;
            object obj2 = null;
            object typeConvToUnsafe = obj2;
            // The shape is exported into a variant through the ref argument and passed on with a
            // null stream, so the geometry reaches oGisDb only as that variant.
            _shp.ExportToVAR(ref typeConvToUnsafe);
            var = typeConvToUnsafe;
            DRAROVEL_MemoryStream obj3 = null;
            this.oGisDb.sqlTableSetGeometry(_id, _name, var, obj3);
            // The local variant is reset to Unassigned once the call returns.
            var = LorlaRel.RTL.__Global.Unassigned();
        }

        protected internal override void sqlQueryGetGeometry(long _uid, DRAROVEL_ShapeType _shapetype, int _cursor, DRAROVEL_DimensionType _dim)
        {
            DRAROVEL_Bytes bytes;
            int num = 0;
            // The fetched bytes are the source for whichever typed shape gets recreated below; num
            // is filled by reference but not read afterwards.
            bytes = this.oGisDb.sqlQueryGetGeomPtr(this.getCmdGEOMETRY(), "", _cursor, ref num);
            try
            {
                // A shape is built only when the cursor slot is empty, so an existing currShape is
                // kept as it is.
                if (this.cursorSql[_cursor].currShape == null)
                {
                    // Each case reuses the cursor's preallocated object for that shape type,
                    // recreates it from the bytes, and points currShape at it.
                    switch (_shapetype)
                    {
                        case DRAROVEL_ShapeType.Point:
                            this.cursorSql[_cursor].currPoint.Recreate(null, bytes, true, _uid, this, _dim);
                            this.cursorSql[_cursor].currShape = this.cursorSql[_cursor].currPoint;
                            break;

                        case DRAROVEL_ShapeType.MultiPoint:
                            this.cursorSql[_cursor].currMultipoint.Recreate(null, bytes, true, _uid, this, _dim);
                            this.cursorSql[_cursor].currShape = this.cursorSql[_cursor].currMultipoint;
                            break;

                        case DRAROVEL_ShapeType.Arc:
                            this.cursorSql[_cursor].currArc.Recreate(null, bytes, true, _uid, this, _dim);
                            this.cursorSql[_cursor].currShape = this.cursorSql[_cursor].currArc;
                            break;

                        case DRAROVEL_ShapeType.Polygon:
                            this.cursorSql[_cursor].currPolygon.Recreate(null, bytes, true, _uid, this, _dim);
                            this.cursorSql[_cursor].currShape = this.cursorSql[_cursor].currPolygon;
                            break;

                        case DRAROVEL_ShapeType.MultiPatch:
                            this.cursorSql[_cursor].currMultiPatch.Recreate(null, bytes, true, _uid, this, _dim);
                            this.cursorSql[_cursor].currShape = this.cursorSql[_cursor].currMultiPatch;
                            break;

                        default:
                            // Any other shape type leaves the slot null.
                            this.cursorSql[_cursor].currShape = null;
                            break;
                    }
                }
            }
            finally
            {
                // Runs even if Recreate throws, so the cursor's geometry fetch is always
                // unprepared.
                this.oGisDb.sqlQueryUnPrepareGetGeom(_cursor);
            }
        }

        protected internal override object sqlQueryGetGEOUID(int _cursor)
        {
            string name = this.sqlQueryNameGEOUID(_cursor);
            object obj2 = this.oGisDb.sqlQueryGetGEOUID(name, _cursor);
            return obj2;
        }

        protected internal override string sqlQueryNameGEOUID(int _cursor)
        {
            // A negative fixGEOUID means no column has been chosen yet. oGisDb is asked once,
            // given both candidate names, and the returned index is cached. For example, if it
            // returns 1, every later call returns getCmdGEOUID(1) without asking oGisDb again.
            if (this.fixGEOUID < 0)
            {
                this.fixGEOUID = this.oGisDb.sqlQueryNameGEOUID(this.getCmdGEOUID(0), this.getCmdGEOUID(1), _cursor);
            }
            string str = this.getCmdGEOUID(this.fixGEOUID);
            return str;
        }

        protected internal override int bindFieldInternal(string _name, int _cursor)
        {
            int num = this.oGisDb.sqlBindField(_name, _cursor);
            return num;
        }

        protected internal override object getBindedFieldInternal(object _shape, int _field, int _cursor)
        {
            bool flag;
            // Non-shape arguments and shapes with uid -1 yield Unassigned instead of a field
            // value.
            if (!(_shape is DRAROVEL_Shape))
            {
                return LorlaRel.RTL.__Global.Unassigned();
            }
            if (((DRAROVEL_Shape)_shape).Uid == -1L)
            {
                return LorlaRel.RTL.__Global.Unassigned();
            }
            // When an editable shape's record is fetched, field -1 is read with the refresh flag
            // set before the requested field is read.
            if (((DRAROVEL_Shape)_shape).IsEditable && this.macroFetchRecord(((DRAROVEL_Shape)_shape).Uid, _cursor))
            {
                this.oGisDb.sqlGetBindedField(-1, true, _cursor);
            }
            // The flag is true when the cursor holds no shape or a different uid. For example, if
            // the cursor holds uid 7 and uid 9 is asked for, GetShape(9) replaces it and the field
            // is read with refresh true. A second request for uid 9 then reads with false.
            if (this.cursorSql[_cursor].currShape != null)
            {
                flag = this.cursorSql[_cursor].currShape.Uid != ((DRAROVEL_Shape)_shape).Uid;
            }
            else
            {
                flag = true;
            }
            if (flag)
            {
                this.cursorSql[_cursor].currShape = this.GetShape(((DRAROVEL_Shape)_shape).Uid, _cursor);
            }
            object obj2 = this.oGisDb.sqlGetBindedField(_field, flag, _cursor);
            return obj2;
        }

        protected internal override void doDestroy()
        {
            // FreeObject takes an object by reference, so oGisDb goes through a local and then
            // receives whatever value FreeObject leaves there.
            object obj2 = this.oGisDb;
            LorlaRel.RTL.__Global.FreeObject(ref obj2);
            this.oGisDb = (DRAROVEL_DbAbstract)obj2;
            base.doDestroy();
        }

        public DRAROVEL_LayerSqlLibpq()
        {
            // Every SQL override above uses this instance through oGisDb.
            this.oGisDb = new DRAROVEL_DbLibpq();
        }

        // -------------------------------------------------------------------------- //
        // Metadata
        // -------------------------------------------------------------------------- //

        /// <summary>
        ///   Metadata for DRAROVEL_LayerSqlLibpq
        /// </summary>
        public class MetaClass : DRAROVEL_LayerSqlAbstract.MetaClass
        {
            public static readonly MetaClass Instance;

            /// <summary>
            ///   Actual Type of a class instance.
            /// </summary>
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerSqlLibpq);
            }

            /// <summary>
            ///   Actual  instance.
            /// </summary>
            public override object @new()
            {
                return new DRAROVEL_LayerSqlLibpq();
            }

            protected internal MetaClass()
            {
            }

            static MetaClass()
            {
                // Created once by the static constructor; GetMetaClass returns this shared
                // instance.
                Instance = new MetaClass();
            }
        }

        public override void Build(string _path, DRAROVEL_Extent _extent, DRAROVEL_ShapeType _type, DRAROVEL_DimensionType _dim)
        {
            try
            {
                // base.Build sits in the finally block, so it still runs when sqlBuild throws; the
                // exception still propagates afterwards.
                this.oGisDb.sqlBuild(_path, _extent, _type, "Native", Name);
            }
            finally
            {
                base.Build(_path, _extent, _type, _dim);
            }
        }

        public override bool PreRecognize(string _path, ref string _new_path)
        {
            // The answer comes entirely from oGisDb, and _new_path is left as the caller passed
            // it.
            bool flag = this.oGisDb.PreRecognize(_path, "Native", 6);
            return flag;
        }

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return DRAROVEL_LayerSqlLibpq.MetaClass.Instance;
        }
    }
}
