using System;
using System.Collections.Generic;

using LorlaRel.RENNORIX;
using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    ///   Abstract sql class for vector layers.
    /// </summary>
    public abstract class DRAROVEL_LayerVectorSqlAbstract : DRAROVEL_LayerVector
    {
        /// <summary>
        /// Working state below is filled by initializeConnect and finalizeCommandList. FSQLCommands
        /// holds dialect commands at indexes 0..FLastCmdId, followed by the common commands that
        /// addCommonCommands appends.
        /// </summary>
        protected internal string FViewFeatures;
        protected internal string FCurrTable;
        protected internal LorlaRel.RTL.TStringList FSQLParameters;
        protected internal LorlaRel.RTL.TStringList FSQLDialectList;
        protected internal LorlaRel.RTL.TStringList FSQLCommands;
        protected internal LorlaRel.RTL.TStringList FSQLParametersEx;
        protected internal int iCodePage;
        protected internal int iJoinCodePage;
        protected internal DRAROVEL_DbAbstract oGisDb;
        protected internal int FLastCmdId;
        protected internal bool FUseMasterTable;
        protected internal string FQuoteLeft;
        protected internal string FQuoteRight;
        protected internal string FConnectionPoolId;

        /// <summary>
        ///   Prepare the list of SQL commands.
        /// </summary>
        protected internal abstract void prepareCommandList();

        /// <summary>
        ///   Set the callback fired when SQL is about to execute.
        /// </summary>
        /// <param name="_event">
        ///   callback
        /// </param>
        protected internal void fset_SQLExecuteEvent(
            LorlaRel.RTL.TGetStrProc _event
        )
        {
            // Without a database object the callback is dropped, not stored. A later
            // fget_SQLExecuteEvent then returns null.
            if (oGisDb != null)
                oGisDb.SQLExecuteEvent = _event;
        }

        /// <summary>
        ///   Get the callback fired when SQL is about to execute.
        /// </summary>
        /// <returns>
        ///   callback or null
        /// </returns>
        protected internal LorlaRel.RTL.TGetStrProc fget_SQLExecuteEvent(
            
        )
        {
            // Null when no database object exists, even if a callback was assigned earlier.
            if (oGisDb != null)
                return oGisDb.SQLExecuteEvent;
            else
                return null;
        }

        /// <summary>
        ///   Get value of SQL parameter.
        /// </summary>
        /// <param name="_name">
        ///   name of parameter
        /// </param>
        /// <returns>
        ///   value of parameter
        /// </returns>
        protected internal string fget_SQLParameter(
            string _name   
        )
        {
            // Lookup is by name in the "name=value" list. A name that is not present gives its
            // empty value.
            return FSQLParameters.get_Values(_name);
        }

        /// <summary>
        ///   Set value of SQL parameter.
        /// </summary>
        /// <param name="_name">
        ///   name of parameter
        /// </param>
        /// <param name="_value">
        ///   value of parameter
        /// </param>
        protected internal void fset_SQLParameter(
            string _name  ,
            string _value
        )
        {
            // Writes into the same list that initializeConnect fills. Values set before connecting
            // take precedence over values read from Path.
            FSQLParameters.set_Values(_name, _value);
        }

        /// <summary>
        ///   On password callback
        /// </summary>
        /// <param name="_token">
        ///   key to be converted
        /// </param>
        /// <returns>
        ///   token replaced with a value
        /// </returns>
        protected internal string passwordCallBack(
            string _token
        )
        {
            // Answers are cached per layer Name and token, so the FOnPassword handler is asked at
            // most once for each pair.
            var res = __Global.GisPasswordList().Get(Name, _token);
            // Only an empty cached answer leads to asking again.
            if (String.IsNullOrEmpty(res))
            {
                // With no handler the token stands in for its own value. That answer is cached
                // too, so a handler attached later is not consulted for this pair.
                if (FOnPassword != null)
                    res = FOnPassword(this, new DRAROVEL_TemplateProducerEventArgs(_token));
                else
                    res = _token;

                __Global.GisPasswordList().Add(Name, _token, res);
            }

            return res;
        }

        /// <summary>
        ///   Get SQL command from the command list.
        /// </summary>
        /// <param name="_id">
        ///   Number of element in array
        /// </param>
        /// <returns>
        ///   SQL command
        /// </returns>
        protected internal string getCmd(
            int _id
        )
        {
            // _id is absolute. Common commands sit at FLastCmdId+1 and up, so callers add
            // FLastCmdId to a fixed offset.
            return FSQLCommands[_id];
        }

        /// <summary>
        ///   Initialize the SQL commands.
        /// </summary>
        /// <param name="_cnt">
        ///   number of commands
        /// </param>
        protected internal void initializeCommandList(
            int _cnt
        )
        {
            // Listeners are told before the old command set is discarded.
            if (FOnBeforeDialectChange != null)
                FOnBeforeDialectChange(this, new EventArgs());

            FSQLCommands.Clear();

            // Reserves _cnt+1 empty slots, indexes 0.._cnt, for dialect commands. For example,
            // _cnt = 40 gives slots 0..40, and the first common command later lands at 41 = 1 +
            // FLastCmdId.
            for (int i = 0; i <= _cnt; i++)
            {
                FSQLCommands.Add("");
            }

            // Every getCmd(k + FLastCmdId) call depends on this value matching the last reserved
            // slot.
            FLastCmdId = _cnt;
        }

        /// <summary>
        ///   Finalize the SQL commands.
        /// </summary>
        protected internal void finalizeCommandList()
        {
            // Must run after the dialect slots are filled and before template expansion, so the
            // common commands are expanded too.
            addCommonCommands();

            var ls = new TStringList();

            try
            {
                // Parameters are placed ahead of dialect entries in the lookup list, then both are
                // used to resolve <#...#> tokens in every command.
                ls.AddStrings(FSQLParameters);
                ls.AddStrings(FSQLDialectList);

                for (int i = 0; i <= SQLCommands.Count - 1; i++)
                {
                    // Rewrites each command in place. Raw templates are not kept, so running this
                    // again only sees already expanded text.
                    SQLCommands[i] = __Global.TemplateProducer(FSQLCommands[i], ls, null, false);
                }
            }
            finally
            {
                object obj = ls; LorlaRel.RTL.__Global.FreeObject(ref obj); ls = (TStringList)obj;
            }
            // Fired only after all commands are expanded, so listeners see the final command set.
            if (FOnAfterDialectChange != null)
                FOnAfterDialectChange(this, new EventArgs());
        }

        /// <summary>
        ///   View Features
        /// </summary>
        /// <returns>
        ///   Features
        /// </returns>
        protected internal virtual string fget_ViewFeatures(
        )
        {
            return FViewFeatures;
        }

        /// <summary>
        ///   Initialize connection parameters.
        /// </summary>
        protected internal void initializeConnect(
            bool _prepare
        )
        {
            // The provider is initialized before any parameter or dialect work that the database
            // object consumes later.
            oGisDb.InitializeProvider();

            var sls = new TStringList();

            try
            {
                // Values read from Path only fill names that are still empty. Values already set
                // through the indexer are kept.
                __Global.ReadSQLParamsFromPath(Path, sls);
                for (int i = 0; i <= sls.Count - 1; i++)
                {
                    string s = sls.get_Names(i);
                    if (String.IsNullOrEmpty(FSQLParameters.get_Values(s)))
                        FSQLParameters.set_Values(s, sls.get_Values(s));
                }
            }
            finally
            {
                object obj = sls; LorlaRel.RTL.__Global.FreeObject(ref obj); sls = (TStringList)obj;
            }

            // Expands tokens in the parameters themselves, resolving them through
            // passwordCallBack. This runs after merging so values from Path are covered.
            FSQLParameters.Text = __Global.TemplateProducer(
                                    FSQLParameters.Text,
                                    null,
                                    passwordCallBack,
                                    false
                                   );

            // The dialect key is upper-cased before lookup, so "postgresql" and "POSTGRESQL"
            // select the same dialect.
            FSQLDialectList.Text = __Global.GetSQLDialect(LorlaRel.RTL.__Global.UpperCase(FSQLParameters.get_Values("Dialect")));

            FCurrTable = FSQLParameters.get_Values("Layer");
            FViewFeatures = FSQLParameters.get_Values("Features");

            bool readOnly = __Global.ParamBoolean(FSQLParameters.get_Values("ReadOnly"), false);
            // The metadata table is used only when MetadataTable is exactly "Internal", compared
            // case-sensitively. Any other value, including empty, turns all master-table methods
            // into no-ops.
            FUseMasterTable = __Global.ParamString(FSQLParameters.get_Values("MetadataTable"), "") == "Internal";

            // A read-only layer loses the Cached subtype flag.
            if (readOnly)
                //Reset savedit flag
                FSubType = FSubType & ~(int)DRAROVEL_LayerSubType.Cached;

            //Just for Oracle - remove unsupported constants
            if (FSQLParameters.get_Values("DriverID") == "Ora")
            {
                // Blanking these entries makes any template that refers to them expand to empty
                // text when DriverID is "Ora".
                FSQLDialectList.set_Values(":WKB_GEOMETRY", "");
                FSQLDialectList.set_Values(":GEOMETRY", "");
                FSQLDialectList.set_Values(":CELL", "");
            }

            // Commands are built once. A list that is already filled is kept even if the dialect
            // read above differs.
            if (_prepare && (FSQLCommands.Count == 0))
                prepareCommandList();

            // A missing dialect entry falls back to a double quote, for example name -> "name" in
            // safeName.
            FQuoteLeft = FSQLDialectList.get_Values("QUOTE LEFT");
            if (String.IsNullOrEmpty(FQuoteLeft))
                FQuoteLeft = new String('"', 1);
            FQuoteRight = FSQLDialectList.get_Values("QUOTE RIGHT");
            if (String.IsNullOrEmpty(FQuoteRight))
                FQuoteRight = new String('"', 1);

            // The database object receives the parameter and dialect lists only after quotes,
            // Oracle adjustments and commands are settled.
            oGisDb.sqlInitialize(FSQLParameters, FSQLDialectList);

            // Layers under the same viewer share one pool id from the viewer's hash code. Without
            // a viewer, the id set in the constructor is kept.
            if (Viewer != null)
                FConnectionPoolId = Viewer.GetHashCode().ToString();

            // Published as a parameter so the database object and other readers can find it by
            // name.
            FSQLParameters.set_Values("ConnectionPoolId", FConnectionPoolId);
        }

        /// <summary>
        ///   Name of the current table.
        /// </summary>
        /// <returns>
        ///   Table name.
        /// </returns>
        protected internal virtual string fget_Table(
        )
        {
            return FCurrTable;
        }

        /// <summary>
        ///   Metadata table name.
        /// </summary>
        /// <returns>
        ///   Table name.
        /// </returns>
        protected internal virtual string fget_MasterTable(
        )
        {
            // Slot 3 past the dialect commands holds only the expanded metadata table name, not a
            // statement.
            return getCmd(3 + FLastCmdId);
        }

        /// <summary>
        ///   Prepare  parameters list
        /// </summary>
        protected internal virtual void prepareParametersExList(
        )
        {
            // Derived classes extend this list. The base version only empties it.
            FSQLParametersEx.Clear();
        }

        /// <summary>
        ///   Add common SQL commands for metadata, style and project tables.
        /// </summary>
        protected internal void addCommonCommands()
        {
            // Order of these Add calls is an index contract. Offsets from FLastCmdId are: 1-2
            // create the metadata table and index, 3 its name, 4 delete, 5 insert, 6 update, 7
            // select; 8-9 create the style table and index, 10 read style data, 11 insert, 12
            // update, 13 list names, 14 select with a condition; 15-16 create the project table
            // and index, 17 read project data, 18 list names, 19 select with a condition, 20
            // insert, 21 update. Inserting or reordering a line shifts every later offset.
            FSQLCommands.Add("CREATE TABLE <#TTKGIS_GEOMETRY_COLUMNS#> (TABLE_NAME       <#VARCHAR#>(64),GEOMETRY_COLUMN  <#VARCHAR#>(64),INDEX_COLUMN     <#VARCHAR#>(64),STORAGE          <#VARCHAR#>(64),GEOMETRY_TYPE    <#INTEGER#>,SRID             <#INTEGER#>,XMIN             <#DOUBLE#>,XMAX             <#DOUBLE#>,YMIN             <#DOUBLE#>,YMAX             <#DOUBLE#> ) ");
            FSQLCommands.Add("CREATE UNIQUE INDEX <#TTKGIS_GEOMETRY_COLUMNS#><#_IDX#> ON <#TTKGIS_GEOMETRY_COLUMNS#>(<#TABLE_NAME#>)");
            FSQLCommands.Add("<#TTKGIS_GEOMETRY_COLUMNS#>");
            FSQLCommands.Add("DELETE FROM <#TTKGIS_GEOMETRY_COLUMNS#> WHERE TABLE_NAME='%s'");
            // Extents are inserted as quoted text, '%s', but written unquoted by the update at
            // offset 6.
            FSQLCommands.Add("INSERT INTO <#TTKGIS_GEOMETRY_COLUMNS#>(TABLE_NAME,GEOMETRY_COLUMN,INDEX_COLUMN,STORAGE,GEOMETRY_TYPE,SRID,XMIN,XMAX,YMIN,YMAX) VALUES('%s','%s','%s','%s',%d,%d,'%s','%s','%s','%s')");
            FSQLCommands.Add("UPDATE <#TTKGIS_GEOMETRY_COLUMNS#> SET GEOMETRY_TYPE=%d, SRID=%d, XMIN=%s, XMAX=%s, YMIN=%s, YMAX=%s WHERE TABLE_NAME='%s'");
            FSQLCommands.Add("SELECT * FROM <#TTKGIS_GEOMETRY_COLUMNS#> WHERE TABLE_NAME='%s' AND STORAGE='%s'");
            FSQLCommands.Add("CREATE TABLE <#ttkGISStyle#> (  STYLE_NAME <#VARCHAR#>(64),  STYLE_DESC <#VARCHAR#>(255),  STYLE_DATA <#CLOB#> ) ");
            FSQLCommands.Add("CREATE UNIQUE INDEX <#ttkGISStyle#><#_IDX#> ON <#ttkGISStyle#>(STYLE_NAME)");
            FSQLCommands.Add("SELECT STYLE_DATA FROM <#ttkGISStyle#> WHERE STYLE_NAME='%s' ");
            // Uses named parameters, :NAME, bound through sqlTableCreateParam and
            // sqlTableSetField. The WHERE clauses instead take a formatted, escaped name.
            FSQLCommands.Add("INSERT INTO <#ttkGISStyle#>(STYLE_NAME,STYLE_DESC,STYLE_DATA) VALUES(:STYLE_NAME,:STYLE_DESC,:STYLE_DATA)");
            FSQLCommands.Add("UPDATE <#ttkGISStyle#> SET STYLE_DESC=:STYLE_DESC,STYLE_DATA=:STYLE_DATA WHERE STYLE_NAME='%s'");
            FSQLCommands.Add("SELECT STYLE_NAME FROM <#ttkGISStyle#> ");
            // %s receives a whole condition such as "IS NULL" or "='x'", not just a value.
            FSQLCommands.Add("SELECT * FROM <#ttkGISStyle#> WHERE STYLE_NAME %s");
            FSQLCommands.Add("CREATE TABLE <#ttkGISProject#> (  PROJECT_NAME <#VARCHAR#>(64),  PROJECT_DESC <#VARCHAR#>(255),  PROJECT_DATA <#CLOB#> ) ");
            FSQLCommands.Add("CREATE UNIQUE INDEX <#ttkGISProject#><#_IDX#> ON <#ttkGISProject#>(PROJECT_NAME)");
            FSQLCommands.Add("SELECT PROJECT_DATA FROM <#ttkGISProject#> WHERE PROJECT_NAME='%s'");
            FSQLCommands.Add("SELECT PROJECT_NAME FROM <#ttkGISProject#> ");
            FSQLCommands.Add("SELECT * FROM <#ttkGISProject#> WHERE PROJECT_NAME %s");
            FSQLCommands.Add("INSERT INTO <#ttkGISProject#>(PROJECT_NAME,PROJECT_DESC,PROJECT_DATA) VALUES(:PROJECT_NAME,:PROJECT_DESC,:PROJECT_DATA)");
            FSQLCommands.Add("UPDATE <#ttkGISProject#> SET PROJECT_DESC=:PROJECT_DESC, PROJECT_DATA=:PROJECT_DATA WHERE PROJECT_NAME='%s'");
        }

        /// <summary>
        ///   Map shape type and dimension to a geometry type number.
        /// </summary>
        /// <param name="_type">
        ///   shape type
        /// </param>
        /// <param name="_dim">
        ///   dimension
        /// </param>
        /// <returns>
        ///   mapped type number
        /// </returns>
        protected internal int getGeometryShapeType(
            DRAROVEL_ShapeType    _type,
            DRAROVEL_DimensionType _dim
        )
        {
            // Encodes dimension in the thousands digit: XYZ +1000, XYM +2000, XYZM +3000, and any
            // other dimension +0. For example, shape type 3 with XYZ gives 1003. ReadMasterTable
            // reverses this with /1000 and %1000, so shape type values must stay below 1000.
            var val = ((Int32)_type);
            switch (_dim)
            {
                case DRAROVEL_DimensionType.XYZ: val += 1000; break;
                case DRAROVEL_DimensionType.XYM: val += 2000; break;
                case DRAROVEL_DimensionType.XYZM: val += 3000; break;
            }
            return val;
        }

        /// <summary>
        ///   Escape a value to be embedded in a quoted SQL literal.
        /// </summary>
        /// <param name="_value">
        ///   value to escape
        /// </param>
        /// <returns>
        ///   escaped value
        /// </returns>
        private string escapeSqlValue(
            string _value
        )
        {
            // Null and empty are returned unchanged.
            if (String.IsNullOrEmpty(_value))
                return _value;

            // Doubles single quotes so the value stays inside a '...' literal. For example, O'Hara
            // -> O''Hara.
            return _value.Replace("'", "''");
        }

        /// <summary>
        ///   Translate name to the safe format.
        /// </summary>
        /// <param name="_txt">
        ///   name to translate
        /// </param>
        /// <returns>
        ///   translated name
        /// </returns>
        protected internal virtual string safeName(
            string _txt
        )
        {
            // Wraps the name in the dialect quotes without escaping quote characters inside _txt.
            return String.Format("{0}{1}{2}", FQuoteLeft, _txt, FQuoteRight);
        }

        /// <summary>
        ///   Translate param name to the safe format (used in querying parameters).
        /// </summary>
        /// <param name="_param">
        ///   name to translate
        /// </param>
        /// <returns>
        ///   translated name
        /// </returns>
        protected internal virtual string safeParam(
            string _param
        )
        {
            // Parameter naming rules belong to the database object and can differ per provider.
            return oGisDb.safeParam(_param);
        }

        /// <summary>
        ///   Connect to the database server.
        /// </summary>
        protected internal virtual void macroConnect(
        )
        {
        }

        /// <summary>
        ///   Disconnect from the database server.
        /// </summary>
        protected internal virtual void macroDisconnect(
        )
        {
        }

        /// <summary>
        ///   Drop the table.
        /// </summary>
        protected internal virtual void macroTableDrop(
        )
        {
        }

        /// <summary>
        ///   Alter the table structure.
        /// </summary>
        /// <param name="_layer">
        ///   alterable layer
        /// </param>
        protected internal virtual void macroTableAlter(
            DRAROVEL_LayerVector _layer
        )
        {
        }

        /// <summary>
        ///   Start update transaction.
        /// </summary>
        protected internal virtual void macroUpdateStart(
        )
        {
        }

        /// <summary>
        ///   End update transaction.
        /// </summary>
        protected internal virtual void macroUpdateEnd(
        )
        {
        }

        /// <summary>
        ///   Build the spatial index.
        /// </summary>
        protected internal virtual void macroBuildRtree(
        )
        {
        }

        /// <summary>
        ///   Load data from shape.
        /// </summary>
        /// <param name="_shp">
        ///   source shape
        /// </param>
        /// <param name="_import">
        ///   if true function is called from import routine
        /// </param>
        protected internal virtual void macroShapeUpdate(
            DRAROVEL_Shape _shp,
            bool       _import
        )
        {
        }

        /// <summary>
        ///   Update metadata table (bounds, type, etc...)
        /// </summary>
        protected internal virtual void macroMasterUpdate(
            DRAROVEL_Extent        _extent,
            DRAROVEL_ShapeType     _type,
            string             _name,
            DRAROVEL_DimensionType _dim
        )
        {
        }

        /// <summary>
        ///   Max allowed field name length.
        ///    If not reimplemented the default value of 16 will be returned.
        /// </summary>
        protected internal virtual int macroMaxNameLength(
        )
        {
            // Passed to PrepareExportFieldNames in InitializeDirectWrite, so field names longer
            // than this are shortened for export.
            var res = 16;
            return res;
        }

        /// <summary>
        ///   Before batch upadtes.
        /// </summary>
        protected internal virtual void macroBeginBatchMode(
        )
        {
            // A flag on the shared database object. Every begin needs a matching
            // macroEndBatchMode.
            oGisDb.InBatchMode = true;
        }

        /// <summary>
        ///   After batch updates.
        /// </summary>
        protected internal virtual void macroEndBatchMode(
        )
        {
            oGisDb.InBatchMode = false;
        }

        /// <summary>
        /// Empty on purpose at this level: assigning UseRTree has no effect. Spatial indexing goes
        /// through macroBuildRtree.
        /// </summary>
        protected internal override void fset_UseRTree(
            bool _value
        )
        {
        }

        /// <summary>
        ///   3rd (last) stage of initialization post-import.
        /// </summary>
        protected internal override void setUp3(
        )
        {
            // The base setup runs first so the layer is fully prepared before a stored style
            // overrides its parameters.
            base.setUp3();

            // A layer without a Style parameter keeps its default look, with no database query.
            string s = FSQLParameters.get_Values("Style");
            if (String.IsNullOrEmpty(s))
                return;

            // A missing or unreadable style makes ReadStyle return empty, and ApplyStyle then does
            // nothing.
            ApplyStyle(ReadStyle(s));
        }

        protected internal override void doDestroy()
        {
            // The lists are freed before the base class is destroyed. The base destructor must not
            // use them afterwards.
            object obj = FSQLParameters; LorlaRel.RTL.__Global.FreeObject(ref obj); FSQLParameters = (LorlaRel.RTL.TStringList)obj;
            obj = FSQLDialectList; LorlaRel.RTL.__Global.FreeObject(ref obj); FSQLDialectList = (LorlaRel.RTL.TStringList)obj;
            obj = FSQLCommands; LorlaRel.RTL.__Global.FreeObject(ref obj); FSQLCommands = (LorlaRel.RTL.TStringList)obj;
            obj = FSQLParametersEx; LorlaRel.RTL.__Global.FreeObject(ref obj); FSQLParametersEx = (LorlaRel.RTL.TStringList)obj;

            base.doDestroy();
        }
        /// <summary>
        ///   Create an instance of class.
        /// </summary>
        public DRAROVEL_LayerVectorSqlAbstract(
        )
            : base()
        {
            FSQLParameters = new LorlaRel.RTL.TStringList();
            FSQLDialectList = new LorlaRel.RTL.TStringList();
            FSQLCommands = new LorlaRel.RTL.TStringList();
            // This is a virtual call inside the constructor. A derived override runs before the
            // derived constructor body, so it can only rely on fields set up here.
            FSQLParametersEx = new LorlaRel.RTL.TStringList(); prepareParametersExList();
            // Fallback pool id unique to this instance. initializeConnect replaces it when a
            // viewer is attached.
            FConnectionPoolId = GetHashCode().ToString();
        }

        /// <summary>
        ///   Event fired before the SQL dialect changes.
        /// </summary>
        public event System.EventHandler BeforeDialectChangeEvent
        {
            // Combine and Remove keep the field null when no handler is attached. The null checks
            // before invoking depend on that.
            add { FOnBeforeDialectChange = System.Delegate.Combine(FOnBeforeDialectChange, value) as System.EventHandler; }
            remove { FOnBeforeDialectChange = System.Delegate.Remove(FOnBeforeDialectChange, value) as System.EventHandler; }
        }
        protected internal System.EventHandler FOnBeforeDialectChange;

        /// <summary>
        ///   Define callback to track UID value.
        /// </summary>
        public event DRAROVEL_ShapeEvent BeforeUidReserveEvent
        {
            add { FOnBeforeUidReserve = System.Delegate.Combine(FOnBeforeUidReserve, value) as DRAROVEL_ShapeEvent; }
            remove { FOnBeforeUidReserve = System.Delegate.Remove(FOnBeforeUidReserve, value) as DRAROVEL_ShapeEvent; }
        }
        protected internal DRAROVEL_ShapeEvent FOnBeforeUidReserve;

        /// <summary>
        ///   Event fired after the SQL dialect changes.
        /// </summary>
        public event System.EventHandler AfterDialectChangeEvent
        {
            add { FOnAfterDialectChange = System.Delegate.Combine(FOnAfterDialectChange, value) as System.EventHandler; }
            remove { FOnAfterDialectChange = System.Delegate.Remove(FOnAfterDialectChange, value) as System.EventHandler; }
        }
        protected internal System.EventHandler FOnAfterDialectChange;

        public override DRAROVEL_Layer.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        public new class MetaClass : DRAROVEL_LayerVector.MetaClass
        {
            public static readonly MetaClass Instance = new MetaClass();
            protected internal MetaClass() { }
            public override Type ActualType()
            {
                return typeof(DRAROVEL_LayerVectorSqlAbstract);
            }
            public override object @new()
            {
                // The class is abstract, so the metaclass cannot create instances. Derived
                // metaclasses supply their own @new.
                throw new Exception("abstract method");
            }
        }


        /// <summary>
        ///   Executes the SQL posted through parameter _sql. Useful for creating or
        ///    any schema altering, and transactions.
        /// </summary>
        /// <param name="_sql">
        ///   sql statement
        /// </param>
        public virtual bool ExecuteSQL(
            string _sql
        )
        {
            try
            {
                // Only EGIS_Exception is rewrapped with the query error text. Other exception
                // types pass through unchanged. True is returned only when no exception occurs.
                oGisDb.sqlExec(_sql);
            }
            catch (EGIS_Exception e)
            {
                throw new EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SQLQUERY), e.Message, 0);
            }

            return true;
        }

        /// <summary>
        ///   Open connection -> if not already opened.
        /// </summary>
        public void OpenConnection(
        )
        {
            macroConnect();
        }

        /// <summary>
        ///   Close connection if has no references.
        /// </summary>
        public void CloseConnection(
        )
        {
            macroDisconnect();
        }

        /// <summary>
        ///   Resets the layer's current dataset
        /// </summary>
        public virtual void ResetDataset(
        )
        {
            oGisDb.sqlQueryReset(0);
        }

        /// <summary>
        ///   Closes Active open and prepared HSTMT for this layer
        /// </summary>
        public void CloseActiveDatasets(
        )
        {
            // Closes both query slots, 0 and 1, used by this layer on the database object.
            for (int i = 0; i <= 1; i++)
            {
                oGisDb.sqlQueryClose(i);
            }
        }

        /// <summary>
        ///   Create master table.
        /// </summary>
        public void CreateMasterTable(
        )
        {
            // Errors such as "table already exists" are swallowed, so calling this again is
            // harmless.
            if (!FUseMasterTable)
                return;

            // fail silently
            try
            {
                oGisDb.sqlExec(getCmd(1 + FLastCmdId));
                // The unique index on TABLE_NAME allows at most one metadata row per table.
                oGisDb.sqlExec(getCmd(2 + FLastCmdId));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        ///   Delete from mater table
        /// </summary>
        public void DeleteFromMasterTable(
        )
        {
            if (!FUseMasterTable)
                return;

            // fail silently
            try
            {
                // Deletes by the Table property, escaped.
                oGisDb.sqlExec(LorlaRel.RTL.__Global.Format(getCmd(4 + FLastCmdId), new object[] { escapeSqlValue(Table) }));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        ///   Add layer to master table.
        /// </summary>
        /// <param name="_layerName">
        ///   name of the table or file
        /// </param>
        /// <param name="_geometryColumn">
        ///   geometry column name
        /// </param>
        /// <param name="_indexColumn">
        ///   geometry index column name
        /// </param>
        /// <param name="_storage">
        ///   storage type
        /// </param>
        /// <param name="_geometryType">
        ///   type
        /// </param>
        /// <param name="_srid">
        ///   srid
        /// </param>
        /// <param name="_extent">
        ///   extent of the layer
        /// </param>
        public void AddToMasterTable(
            string             _layerName    ,
            string             _geometryColumn,
            string             _indexColumn  ,
            string             _storage      ,
            DRAROVEL_ShapeType     _geometryType ,
            DRAROVEL_DimensionType _dim          ,
            int                _srid         ,
            DRAROVEL_Extent        _extent
        )
        {
            if (!FUseMasterTable)
                return;

            // fail silently
            try
            {
                // Writes the Table property, not _layerName. Extents use a dot decimal separator
                // regardless of culture, so the SQL stays parseable. A duplicate TABLE_NAME fails
                // on the unique index, and the error is swallowed.
                oGisDb.sqlExec(LorlaRel.RTL.__Global.Format(
                                         getCmd(5 + FLastCmdId)             ,
                                         new object[] {
                                         escapeSqlValue(Table)              ,
                                         escapeSqlValue(_geometryColumn)    ,
                                         escapeSqlValue(_indexColumn)       ,
                                         escapeSqlValue(_storage)           ,
                                         getGeometryShapeType(_geometryType, _dim),
                                         _srid                              ,
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.XMin),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.XMax),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.YMin),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.YMax)
                                         }
                                        )
                              );
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        ///   Read master table and set required values.
        /// </summary>
        /// <param name="_layerName">
        ///   name of the table or file
        /// </param>
        /// <param name="_geometryColumn">
        ///   geometry column name
        /// </param>
        /// <param name="_indexColumn">
        ///   geometry index column name
        /// </param>
        /// <param name="_storage">
        ///   storage type
        /// </param>
        /// <param name="_geometryType">
        ///   type
        /// </param>
        /// <param name="_dim">
        ///   dimension
        /// </param>
        /// <param name="_srid">
        ///   srid
        /// </param>
        /// <param name="_extent">
        ///   extent of the layer
        /// </param>
        /// <returns>
        ///   true if value read from table
        /// </returns>
        public bool ReadMasterTable(
            string             _layerName          ,
            string             _storage            ,
            ref string         _geometryColumn     ,
            ref string         _indexColumn        ,
            ref DRAROVEL_ShapeType _geometryType       ,
            ref int            _dim                ,
            ref int            _srid               ,
            ref DRAROVEL_Extent    _extent
        )
        {
            // When no row matches, or the query fails, all ref arguments are left as the caller
            // passed them and false is returned.
            int iGeometryType;

            bool res = false;

            if (!FUseMasterTable)
                return res;

            try
            {
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(
                                          getCmd(7 + FLastCmdId),
                                          new object[] {
                                          escapeSqlValue(_layerName),
                                          escapeSqlValue(_storage)
                                          }
                                         ), 0
                               );
                if (!oGisDb.sqlQueryEof(0))
                {
                    _geometryColumn = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetField("GEOMETRY_COLUMN", 0));
                    _indexColumn = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetField("INDEX_COLUMN", 0));
                    iGeometryType = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("GEOMETRY_TYPE", 0));
                    // Dimension is returned as a count of ordinates: 1003 -> 3, 2003 -> 3, 3003 ->
                    // 4, 3 -> 2. XYZ and XYM both give 3, so they cannot be told apart from _dim
                    // alone.
                    switch (iGeometryType / 1000)
                    {
                        case 1: _dim = 3; break;
                        case 2: _dim = 3; break;
                        case 3: _dim = 4; break;
                        default: _dim = 2; break;
                    }
                    // Remainder after removing the dimension code. For example, 3003 % 1000 = 3.
                    _geometryType = (DRAROVEL_ShapeType)(iGeometryType % 1000);
                    _srid = LorlaRel.RTL.__Global.VarToInt32(oGisDb.sqlQueryGetField("SRID", 0));
                    _extent.XMin = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("XMIN", 0));
                    _extent.XMax = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("XMAX", 0));
                    _extent.YMin = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("YMIN", 0));
                    _extent.YMax = LorlaRel.RTL.__Global.VarToDouble(oGisDb.sqlQueryGetField("YMAX", 0));

                    res = true;
                }

                // Skipped if a field read throws. The catch below does not close slot 0.
                oGisDb.sqlQueryClose(0);
            }
            catch (System.Exception)
            {
            }

            return res;
        }

        /// <summary>
        ///   Update row in the master table.
        /// </summary>
        /// <param name="_layerName">
        ///   name of the table or file
        /// </param>
        /// <param name="_geometryType">
        ///   type
        /// </param>
        /// <param name="_srid">
        ///   srid
        /// </param>
        /// <param name="_extent">
        ///   extent of the layer
        /// </param>
        public void UpdateMasterTable(
            string          _layerName,
            DRAROVEL_ShapeType  _geometryType,
            DRAROVEL_DimensionType _dim,
            int             _srid,
            DRAROVEL_Extent     _extent
        )
        {
            if (!FUseMasterTable)
                return;

            // fail silently
            try
            {
                // Keyed by the Table property, not _layerName. The argument order must follow the
                // placeholders at offset 6, with TABLE_NAME last.
                oGisDb.sqlExec(LorlaRel.RTL.__Global.Format(
                                         getCmd(6 + FLastCmdId)         ,
                                         new object[] {
                                         getGeometryShapeType(_geometryType, _dim),
                                         _srid                          ,
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.XMin),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.XMax),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.YMin),
                                         LorlaRel.RTL.__Global.DotFloatToStr(_extent.YMax),
                                         escapeSqlValue(Table)
                                         }
                                        )
                              );
            }
            catch (System.Exception)
            {
            }
        }

        //==============================================================================
        // DirectWrite routines
        //==============================================================================

        /// <summary>
        ///   Initializes the direct out writing to disk. I.e. as Shapefile. Client
        ///    code has to make sure said file does not exist already, as contents of it's
        ///    file(s) will be overwritten
        /// </summary>
        /// <param name="_path">
        ///   name and path of new file
        /// </param>
        /// <param name="_extent">
        ///   extent of the layer
        /// </param>
        /// <param name="_type">
        ///   type
        /// </param>
        public override void InitializeDirectWrite(
            string             _path,
            DRAROVEL_Extent        _extent,
            DRAROVEL_ShapeType     _type,
            DRAROVEL_DimensionType _dim
          )
        {
            // Build must run before the defaults are set and before connecting, since the later
            // steps work on the newly built layer.
            Build(_path, _extent, _type, _dim);
            DefaultShapeType = _type;
            DefaultDimension = _dim;

            // The field names are prepared after connecting and before macroTableAlter, so the
            // table is created with names that fit macroMaxNameLength.
            macroConnect();

            //Prepare fields depending on driver type
            PrepareExportFieldNames(macroMaxNameLength(), false, false);

            macroTableAlter(this);
            // Leaves an update started. FinalizeDirectWrite is expected to end it.
            macroUpdateStart();
        }

        /// <summary>
        ///   Finalize direct writing to disk.
        /// </summary>
        public override void FinalizeDirectWrite(
        )
        {
            // Metadata is written with the extent gathered by WriteShapeDirect, before the update
            // ends and before the spatial index is built.
            macroMasterUpdate(Extent, DefaultShapeType, Table, DefaultDimension);
            macroUpdateEnd();
            macroBuildRtree();
            // Items and Fields are cleared and the layer is marked closed, so it must be opened
            // again before being read.
            FIsModified = false;

            macroDisconnect();
            Items.Clear();
            Fields.Clear();
            FIsModified = false;
            FIsOpened = false;
        }

        /// <summary>
        ///   Writes shape to disk immediately. Use in conjunction with CreateFile/LayerPgSql/etc
        /// </summary>
        /// <param name="_shape">
        ///   shape to write to disk
        /// </param>
        public override void WriteShapeDirect(
            DRAROVEL_Shape _shape
        )
        {
            // Sent as an import write, then the layer extent grows to include the shape, for
            // FinalizeDirectWrite to record.
            macroShapeUpdate(_shape, true);
            Extent = __Global.GisMaxExtent(Extent, _shape.Extent);
        }

        /// <summary>
        ///   Create style table.
        /// </summary>
        public void CreateStyleTable(
        )
        {
            // fail silently
            try
            {
                // As with the metadata table, errors such as an existing table are swallowed.
                oGisDb.sqlExec(getCmd(8 + FLastCmdId));
                oGisDb.sqlExec(getCmd(9 + FLastCmdId));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        ///   Read style table and apply style for the current layer.
        /// </summary>
        /// <param name="_styleData">
        ///   style data
        /// </param>
        public void ApplyStyle(
            string _styleData
        )
        {
            // Empty style data leaves the layer unchanged.
            if (String.IsNullOrEmpty(_styleData))
                return;

            DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig(this, "");

            try
            {
                TStringList lst = new TStringList();
                try
                {
                    lst.Text = _styleData;
                    // The style text is loaded as config lines, then section 0 is read into the
                    // layer.
                    cfg.SetStrings(lst);
                }
                finally
                {
                    object obj = lst; LorlaRel.RTL.__Global.FreeObject(ref obj); lst = (TStringList)obj;
                }

                cfg.SetLayer(this);
                cfg.SetSection(0, false);
                applyConfigOptions(cfg);

                // Layer parameters are loaded after the config options are applied.
                ParamsList.LoadFromConfig(cfg);
            }
            finally
            {
                object obj = cfg; LorlaRel.RTL.__Global.FreeObject(ref obj); cfg = (DRAROVEL_Config)obj;
            }
        }

        /// <summary>
        ///   Read style from the database.
        /// </summary>
        /// <param name="_name">
        ///   name of the style
        /// </param>
        /// <returns>
        ///   content of style data field, empty string otherwise
        /// </returns>
        public string ReadStyle(
            string _name
        )
        {
            string result = "";

            // An empty name skips the query. Any database error also yields "".
            if (String.IsNullOrEmpty(_name))
                return result;

            // fail silently
            try
            {
                oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(10 + FLastCmdId), new object[] { escapeSqlValue(_name) }), 0);
                try
                {
                    // Only the first matching row is used. The unique index allows at most one.
                    if (!oGisDb.sqlQueryEof(0))
                        result = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetField("STYLE_DATA", 0));
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
            }
            catch (System.Exception)
            {
            }

            return result;
        }

        /// <summary>
        ///   Write style to the database.
        /// </summary>
        /// <param name="_name">
        ///   name of the style
        /// </param>
        /// <param name="_desc">
        ///   description of the style
        /// </param>
        /// <param name="_style">
        ///   style data
        /// </param>
        public void WriteStyle(
            string _name,
            string _desc ,
            string _style
        )
        {
            // first check if style keyword already exists
            oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(10 + FLastCmdId), new object[] { escapeSqlValue(_name) }), 0);

            if (oGisDb.sqlQueryEof(0))
            {          // not found -> insert
                oGisDb.sqlQueryClose(0);

                // Every path starts an update with the condition "IS NULL", whatever the insert or
                // update target.
                oGisDb.sqlUpdateStart(0, LorlaRel.RTL.__Global.Format(getCmd(14 + FLastCmdId), new object[] { "IS NULL" }));

                // Providers are chosen by runtime class name. The one named DRAROVEL_DbAdo appends
                // through a select statement instead of the INSERT at offset 11.
                if (oGisDb.GetType().Name != "DRAROVEL_DbAdo")
                    oGisDb.sqlTableAppend(0, getCmd(11 + FLastCmdId));
                else
                    oGisDb.sqlTableAppend(0, LorlaRel.RTL.__Global.Format(getCmd(14 + FLastCmdId), new object[] { "IS NULL" }));


                // STYLE_NAME length is fixed at 64, matching the column. The other lengths follow
                // the actual text, with null counted as 0.
                oGisDb.sqlTableCreateParam(0, safeParam("STYLE_NAME"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, 64);
                oGisDb.sqlTableCreateParam(0, safeParam("STYLE_DESC"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableCreateParam(0, safeParam("STYLE_DATA"), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, (_style != null ? _style.Length : 0));

                oGisDb.sqlTableSetField(0, "STYLE_NAME", _name, (_name != null ? _name.Length : 0));
                oGisDb.sqlTableSetField(0, "STYLE_DESC", _desc, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableSetField(0, "STYLE_DATA", _style, (_style != null ? _style.Length : 0));

                // Nothing is saved until this post.
                oGisDb.sqlTablePost(0);
            }
            else
            {    // found -> update
                oGisDb.sqlQueryClose(0);

                oGisDb.sqlUpdateStart(0, LorlaRel.RTL.__Global.Format(getCmd(14 + FLastCmdId), new object[] { "IS NULL" }));
                // The update keeps STYLE_NAME and rewrites only the description and data.
                if (oGisDb.GetType().Name != "DRAROVEL_DbAdo")
                    oGisDb.sqlTableOpenWrite(0, LorlaRel.RTL.__Global.Format(getCmd(12 + FLastCmdId), new object[] { escapeSqlValue(_name) }));
                else
                    oGisDb.sqlTableOpenWrite(0, LorlaRel.RTL.__Global.Format(getCmd(14 + FLastCmdId), new object[] { "=" + LorlaRel.RTL.__Global.QuotedStr(_name) }));

                oGisDb.sqlTableCreateParam(0, safeParam("STYLE_DESC"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableCreateParam(0, safeParam("STYLE_DATA"), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, (_style != null ? _style.Length : 0));

                oGisDb.sqlTableSetField(0, "STYLE_DESC", _desc, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableSetField(0, "STYLE_DATA", _style, (_style != null ? _style.Length : 0));

                oGisDb.sqlTablePost(0);
            }
        }

        /// <summary>
        ///   Write style to the database.
        /// </summary>
        /// <param name="_name">
        ///   name of the style
        /// </param>
        /// <param name="_layer">
        ///   style layer
        /// </param>
        public void WriteStyleEx(
            string           _name ,
            DRAROVEL_LayerVector _layer
        )
        {
            // Nothing is written for an empty name or null layer, and no error is raised.
            if (String.IsNullOrEmpty(_name))
                return;

            if (_layer == null)
                return;

            DRAROVEL_Config cfg = DRAROVEL_ConfigFactory.CreateConfig(this, "");

            try
            {
                // Parameters come from _layer, while the config is created for this layer.
                cfg.SetLayer(_layer);
                _layer.ParamsList.SaveToConfig(cfg);

                TStringList lst = new TStringList();

                try
                {
                    cfg.GetStrings(lst);
                    // The text is saved under _name with the source layer's Name as description.
                    WriteStyle(_name, _layer.Name, lst.Text);
                }
                finally
                {
                    object obj = lst; LorlaRel.RTL.__Global.FreeObject(ref obj); lst = (TStringList)obj;
                }
            }
            finally
            {
                object obj = cfg; LorlaRel.RTL.__Global.FreeObject(ref obj); cfg = (DRAROVEL_Config)obj;
            }
        }

        /// <summary>
        ///   Retrive available styles.
        /// </summary>
        /// <returns>
        ///   List of style names.
        /// </returns>
        public TStrings GetAvailableStyles(
        )
        {
            string s;
            // Returns an empty list, never null, when the table is missing or the query fails. The
            // caller owns and frees the list.
            TStrings result = new TStringList();

            // fail silently
            try
            {
                oGisDb.sqlQueryOpen(getCmd(13 + FLastCmdId), 0);
                try
                {
                    while (!oGisDb.sqlQueryEof(0))
                    {
                        // Reads column 0 by position, which is STYLE_NAME in the offset-13 query.
                        s = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                        result.Add(s);
                        oGisDb.sqlQueryMoveNext(0);
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
            }
            catch (System.Exception)
            {
            }

            return result;
        }

        /// <summary>
        ///   Create project table.
        /// </summary>
        public void CreateProjectTable(
        )
        {
            // fail silently
            try
            {
                // Errors such as an existing table are swallowed.
                oGisDb.sqlExec(getCmd(15 + FLastCmdId));
                oGisDb.sqlExec(getCmd(16 + FLastCmdId));
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        ///   Read project from the database.
        /// </summary>
        /// <param name="_name">
        ///   name of the project
        /// </param>
        /// <param name="_tokens">
        ///   tokens to be replaced in project content
        /// </param>
        /// <returns>
        ///   Project configuration
        /// </returns>
        public DRAROVEL_ConfigAbstract GetProject(
            string        _name,
            LorlaRel.RTL.TStringList _tokens
        )
        {
            // A config object is always returned, empty when the name is empty or nothing is
            // found. The caller owns it.
            DRAROVEL_ConfigAbstract res = DRAROVEL_ConfigFactory.CreateConfig(null, _name);

            if (String.IsNullOrEmpty(_name))
                return res;     // not a valid name

            try
            {
                macroConnect();
                try
                {
                    // The lookup key is _name without its extension, so "city.ttkproject" finds
                    // the row "city". WriteProject stores the name as given, without stripping.
                    oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(17 + FLastCmdId), new object[] { escapeSqlValue(__Global.GetPathNoExt(_name)) }), 0);
                    if (!oGisDb.sqlQueryEof(0))
                    {
                        var lt = new TStringList();

                        try
                        {
                            lt.Text = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                            // Tokens are replaced line by line. A token split across lines is not
                            // matched.
                            for (int i=0; i<=lt.Count - 1; i++)
                                lt[i] = __Global.TemplateProducer(lt[i], _tokens, null, false);
                            
                            (res as DRAROVEL_Config).SetStrings(lt);
                        }
                        finally
                        {
                            object obj = lt; LorlaRel.RTL.__Global.FreeObject(ref obj); lt = (TStringList)obj;
                        }
                    }

                }
                catch (System.Exception)
                {
                }
                finally
                {
                    // Runs even when opening the query failed, and the disconnect pairs with the
                    // connect above. Errors in this cleanup are swallowed by the outer catch.
                    oGisDb.sqlQueryClose(0);
                    macroDisconnect();
                }
            }
            catch (System.Exception)
            {
            }

            return res;
        }

        /// <summary>
        ///   Write project to the database.
        /// </summary>
        /// <param name="_name">
        ///   name of the project
        /// </param>
        /// <param name="_desc">
        ///   description of the project
        /// </param>
        /// <param name="_project">
        ///   project content
        /// </param>
        public void WriteProject(
            string _name   ,
            string _desc   ,
            string _project
        )
        {
            // first check if project keyword already exists
            oGisDb.sqlQueryOpen(LorlaRel.RTL.__Global.Format(getCmd(17 + FLastCmdId), new object[] { escapeSqlValue(_name) }), 0);
            if (oGisDb.sqlQueryEof(0))
            {          // not found -> insert
                oGisDb.sqlQueryClose(0);

                oGisDb.sqlUpdateStart(0, LorlaRel.RTL.__Global.Format(getCmd(19 + FLastCmdId), new object[] { "IS NULL" }));

                // The same provider split as in WriteStyle, with offsets 19, 20 and 21 in place of
                // 14, 11 and 12.
                if (oGisDb.GetType().Name != "DRAROVEL_DbAdo")
                    oGisDb.sqlTableAppend(0, getCmd(20 + FLastCmdId));
                else
                    oGisDb.sqlTableAppend(0, LorlaRel.RTL.__Global.Format(getCmd(19 + FLastCmdId), new object[] { "IS NULL" }));


                // PROJECT_NAME length is fixed at 64, matching the column.
                oGisDb.sqlTableCreateParam(0, safeParam("PROJECT_NAME"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, 64);
                oGisDb.sqlTableCreateParam(0, safeParam("PROJECT_DESC"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableCreateParam(0, safeParam("PROJECT_DATA"), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, (_project != null ? _project.Length : 0));

                oGisDb.sqlTableSetField(0, "PROJECT_NAME", _name, (_name != null ? _name.Length : 0));
                oGisDb.sqlTableSetField(0, "PROJECT_DESC", _desc, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableSetField(0, "PROJECT_DATA", _project, (_project != null ? _project.Length : 0));

                oGisDb.sqlTablePost(0);
            }
            else
            {    // found -> update
                oGisDb.sqlQueryClose(0);

                oGisDb.sqlUpdateStart(0, LorlaRel.RTL.__Global.Format(getCmd(19 + FLastCmdId), new object[] { "IS NULL" }));
                if (oGisDb.GetType().Name != "DRAROVEL_DbAdo")
                    oGisDb.sqlTableOpenWrite(0, LorlaRel.RTL.__Global.Format(getCmd(21 + FLastCmdId), new object[] { escapeSqlValue(_name) }));
                else
                    oGisDb.sqlTableOpenWrite(0, LorlaRel.RTL.__Global.Format(getCmd(19 + FLastCmdId), new object[] { "=" + LorlaRel.RTL.__Global.QuotedStr(_name) }));

                oGisDb.sqlTableCreateParam(0, safeParam("PROJECT_DESC"), DRAROVEL_DataType.String, DRAROVEL_SubDataType.Unknown, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableCreateParam(0, safeParam("PROJECT_DATA"), DRAROVEL_DataType.Memo, DRAROVEL_SubDataType.Unknown, (_project != null ? _project.Length : 0));

                oGisDb.sqlTableSetField(0, "PROJECT_DESC", _desc, (_desc != null ? _desc.Length : 0));
                oGisDb.sqlTableSetField(0, "PROJECT_DATA", _project, (_project != null ? _project.Length : 0));

                oGisDb.sqlTablePost(0);
            }
            return;
        }

        /// <summary>
        ///   Retrive available projects.
        /// </summary>
        /// <returns>
        ///   List of project names.
        /// </returns>
        public TStrings GetAvailableProjects(
        )
        {
            string s;
            // Always a new list, never null. The caller frees it.
            TStrings result = new TStringList();

            // fail silently
            try
            {
                oGisDb.sqlQueryOpen(getCmd(18 + FLastCmdId), 0);
                try
                {
                    while (!oGisDb.sqlQueryEof(0))
                    {
                        // Column 0 of the offset-18 query is PROJECT_NAME.
                        s = LorlaRel.RTL.__Global.VarToString(oGisDb.sqlQueryGetFieldById(0, 0));
                        result.Add(s);
                        oGisDb.sqlQueryMoveNext(0);
                    }
                }
                finally
                {
                    oGisDb.sqlQueryClose(0);
                }
            }
            catch (System.Exception)
            {
            }

            return result;
        }

        /// <summary>
        ///   Delete layer from database.
        /// </summary>
        public virtual void DeleteLayer()
        {
            try
            {
                // Reconnects before dropping the table. The metadata row is removed only if the
                // drop does not throw.
                macroDisconnect();
                macroConnect();
                macroTableDrop();

                DeleteFromMasterTable();

            }
            catch (EGIS_Exception e)
            {
                // Only EGIS_Exception is logged and suppressed. Other exception types propagate.
                DRAROVEL_Logger.AsError(__Global.GetClassName(this), e.Message);
            }
        }

        /// <summary>
        ///   SQL Parameter accessor.
        /// </summary>
        /// <param name="_name">
        ///   name of parameter
        /// </param>
        /// <returns>
        ///   Vlaue of paramter
        /// </returns>
        [System.Runtime.CompilerServices.IndexerName("SQLParameter")]
        public string this[string _name]
        {
            get { return fget_SQLParameter(_name); }
            set { fset_SQLParameter(_name, value); }
        }

        /// <summary>
        ///   Additional SQL Parameters Accessor.
        /// </summary>
        public TStringList SQLParametersEx
        {
            // The same instance is returned, so edits through this property change the layer's
            // list.
            get { return FSQLParametersEx; }
        }

        /// <summary>
        ///   Used SQL Dialect.
        /// </summary>
        public TStringList SQLDialectList
        {
            get { return FSQLDialectList; }
        }

        /// <summary>
        ///   Commands of SQL Dialect.
        /// </summary>
        public TStringList SQLCommands
        {
            get { return FSQLCommands; }
        }

        /// <summary>
        ///   View Features.
        ///   <note>SQL Storage only.</note>
        /// </summary>
        /// <returns>
        ///   Features
        /// </returns>
        public string ViewFeatures
        {
            get { return fget_ViewFeatures(); }
            // The setter writes the field directly and bypasses any fget_ViewFeatures override. A
            // derived getter may then return something else.
            set { FViewFeatures = value; }
        }

        /// <summary>
        ///   Name of a current opened table if any or current fields table .
        /// </summary>
        public string Table
        {
            get { return fget_Table(); }
            // The setter writes FCurrTable directly. A derived fget_Table may not reflect it.
            set { FCurrTable = value; }
        }

        /// <summary>
        ///   Metadata table name.
        /// </summary>
        /// <returns>
        ///   Table name.
        /// </returns>
        public string MasterTable
        {
            // Valid only after finalizeCommandList. Before that, getCmd fails or returns
            // unexpanded text.
            get{return fget_MasterTable();}
        }

        /// <summary>
        ///   If true then a metadata table has been used.
        /// </summary>
        public bool UseMasterTable
        {
            get { return FUseMasterTable; }
        }

        /// <summary>
        ///   SQL driver connection id.
        /// </summary>
        public string ConnectionPoolId
        {
            get { return FConnectionPoolId; }
            // Assign this after initializeConnect, otherwise it is overwritten there and the
            // parameter copy is not updated.
            set { FConnectionPoolId = value; }
        }

        /// <summary>
        ///   This event is fired when SQL is about execute.
        /// </summary>
        public LorlaRel.RTL.TGetStrProc SQLExecuteEvent
        {
            get { return fget_SQLExecuteEvent(); }
            // Stored on the database object, so it takes effect only once oGisDb exists.
            set { fset_SQLExecuteEvent(value); }
        }

    } // DRAROVEL_LayerVectorSqlAbstract
} // namespace LorlaRel.RENNORIX
