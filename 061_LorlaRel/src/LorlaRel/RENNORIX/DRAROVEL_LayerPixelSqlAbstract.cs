/// <summary>
/// An abstract class for raster SQL layers based on different db providers.
/// </summary>
using System ;
using System.Linq ;

using System.Windows.Forms ;
using System.IO ;

using LorlaRel.RTL ;

namespace  LorlaRel.RENNORIX
{

    /// <summary>
    /// An abstract class for raster SQL layers based on different db providers.
    /// </summary>
    public abstract class DRAROVEL_LayerPixelSqlAbstract : DRAROVEL_LayerPixel
    {

        #region Private

            #region property SQLExecuteEvent
                    /// <summary>
                    /// Forwards the delegate to the database object. When oGisDb is null the value
                    /// is dropped and not kept anywhere, so a handler set before the database
                    /// object exists is lost.
                    /// </summary>
                    protected internal void fset_SQLExecuteEvent( LorlaRel.RTL.TGetStrProc _event ) {
                        if ( oGisDb != null )
                           oGisDb.SQLExecuteEvent = _event ;
                    }

                    /// <summary>
                    /// Mirrors the setter: with no database object this returns null, so reading
                    /// the property back may not give what was assigned earlier.
                    /// </summary>
                    protected internal LorlaRel.RTL.TGetStrProc fget_SQLExecuteEvent(
                    ) {
                        LorlaRel.RTL.TGetStrProc result ;
                        if ( oGisDb != null )
                            result = oGisDb.SQLExecuteEvent ;
                        else
                            result = null ;
                        return result ;
                    }
            #endregion property SQLExecuteEvent

        #endregion Private

        #region Protected


            /// <summary>
            /// These back BeforeDialectChangeEvent and AfterDialectChangeEvent. The first is raised
            /// in initializeCommandList before the command list is cleared, while the old commands
            /// are still readable. The second is raised at the end of finalizeCommandList, once
            /// every command has been expanded.
            /// </summary>
            protected internal System.EventHandler FOnBeforeDialectChange ;
            protected internal System.EventHandler FOnAfterDialectChange  ;

            /// <summary>
            ///   Stores the paramaters.
            /// </summary>
            protected internal LorlaRel.RTL.TStringList   FSQLParameters     ;
            /// <summary>
            /// Set from the "Layer" parameter on every initializeConnect. Between connects it can
            /// also be replaced through the Table setter.
            /// </summary>
            protected internal string                     FCurrTable         ;
            /// <summary>
            /// Filled by GetSQLDialect from the upper-cased "Dialect" parameter. It serves as
            /// template values in finalizeCommandList and is handed to the database object together
            /// with the parameters.
            /// </summary>
            protected internal LorlaRel.RTL.TStringList   FSQLDialectList    ;
            /// <summary>
            /// Commands are addressed by position through getCmd. initializeCommandList sizes the
            /// list, prepareCommandList is the hook for overrides, and finalizeCommandList expands
            /// the templates in place.
            /// </summary>
            protected internal LorlaRel.RTL.TStringList   FSQLCommands       ;
            /// <summary>
            /// Exposed as SQLParametersEx. The base prepareParametersExList only empties it.
            /// </summary>
            protected internal LorlaRel.RTL.TStringList   FSQLParametersEx   ;
            protected internal int                        iCodePage          ;
            protected internal int                        iJoinCodePage      ;

            /// <summary>
            /// ExecuteSQL, ResetDataset and initializeConnect use this without a null check, so it
            /// must be assigned before any of them is called. Only the SQLExecuteEvent accessors
            /// tolerate null.
            /// </summary>
            protected internal DRAROVEL_DbAbstract            oGisDb ;


            #region property SQLParameter

                    protected internal string fget_SQLParameter(
                        string _name
                    )
                    {
                        // Plain lookup by name in FSQLParameters. The indexer reads through this.
                        string result = FSQLParameters.get_Values( _name ) ;
                        return result ;
                    }

                    protected internal void fset_SQLParameter(
                        string _name ,
                        string _value
                    )
                    {
                        // Writes straight into FSQLParameters. A value stored here before
                        // initializeConnect is kept over the one read from the layer path.
                        FSQLParameters.set_Values( _name , _value ) ;
                    }
                    #endregion property SQLParameter



            /// <summary>
            ///   Return a password callback.
            /// </summary>
            protected internal string passwordCallBack(
                string _token
            )
            {
                    string result;
                    // The cache is keyed by layer Name plus token, so two layers with the same
                    // token do not share an answer.
                    result = __Global.GisPasswordList().Get( Name , _token ) ;
                    if ( LorlaRel.RTL.__Global.IsStringEmpty( result ) )
                    {
                        // Fallback order is cache, then the FOnPassword handler, then the token
                        // itself. Example: token "pwd" with no cached entry and no handler returns
                        // "pwd" unchanged.
                        if ( FOnPassword != null )
                           result = FOnPassword( this , new DRAROVEL_TemplateProducerEventArgs( _token ) ) ;
                        else
                           result = _token ;

                        // Caches whatever was resolved, including the bare-token fallback. A later
                        // call with the same name and token is served from the list, unless the
                        // stored value is empty, in which case it is asked for again.
                        __Global.GisPasswordList().Add( Name , _token , result ) ;
                    }
                    return result ;
            } // passwordCallBack

            /// <summary>
            ///   Return commands list.
            /// </summary>
            protected internal string getCmd(
                int _id
            )
            {
                    string result;

                    // _id must fall inside the range built by initializeCommandList, from 0 up to
                    // the count passed there.
                    result = FSQLCommands[ _id ] ;

                    return result ;
            } // getCmd

            /// <summary>
            ///   prepareCommandList.
            /// </summary>
            protected internal void initializeCommandList(
                int _cnt
            )
            {
                    // Raised before Clear, so listeners still see the previous dialect's commands.
                    if ( FOnBeforeDialectChange != null )
                       FOnBeforeDialectChange( this, new System.EventArgs() ) ;

                    // The old commands are dropped before new empty slots are made. Any command
                    // text from an earlier dialect is therefore lost at this point.
                    FSQLCommands.Clear(  ) ;
                    { int _i_p1 = 0 ; int _i_p2 = _cnt ;
                    // This loop runs from 0 to _cnt inclusive, so it adds _cnt + 1 empty strings.
                    // Example: _cnt = 3 gives slots 0 to 3. A negative _cnt fails this test and
                    // leaves the list empty.
                    if ( _i_p1 <= _i_p2 ) {
                        _i_p2 ++;
                        do
                        {
                            FSQLCommands.Add( "" ) ;
                            _i_p1 ++;
                        } while ( _i_p1 != _i_p2 ) ;
                    } }


            } // initializeCommandList

            /// <summary>
            ///   Process all commands from list.
            /// </summary>
            protected internal void finalizeCommandList(
            )
            {
                    // A temporary list holds the layer parameters followed by the dialect entries,
                    // so command templates can refer to either. It is freed in the finally block
                    // even if expansion throws.
                    LorlaRel.RTL.TStringList _params = new LorlaRel.RTL.TStringList() ; try {
                    _params.AddStrings( FSQLParameters ) ;
                    _params.AddStrings( FSQLDialectList ) ;

                    { int _i_p1 = 0 ; int _i_p2 = FSQLCommands.Count-1 ;
                    // An empty command list fails this test, so no expansion is done. The
                    // after-event is still raised.
                    if ( _i_p1 <= _i_p2 ) {
                        _i_p2 ++;
                        do
                        {
                            // Each command is overwritten in place with TemplateProducer's output
                            // over the combined list. The call passes null where initializeConnect
                            // passes the password callback.
                            FSQLCommands[ _i_p1 ] = __Global.TemplateProducer(
                                                                           FSQLCommands[ _i_p1 ],
                                                                           _params,
                                                                           null,
                                                                           false
                                                                      ) ;
                            _i_p1 ++;
                        } while ( _i_p1 != _i_p2 ) ;
                    } }
                    } finally {LorlaRel.RTL.__Global.FreeObject( ref _params );}

                    // Raised only after the loop and after the temporary list is freed. If
                    // expansion throws, this event is not raised.
                    if ( FOnAfterDialectChange != null )
                       FOnAfterDialectChange( this, new System.EventArgs() ) ;
            } // finalizeCommandList

            /// <summary>
            ///   Common initialize connection.
            /// </summary>
            protected internal void initializeConnect(
                bool _prepare
            )
            {

                    // The provider is initialized first, before any parameter is read. A null
                    // oGisDb fails here, at the very start of the method.
                    oGisDb.InitializeProvider() ;

                    {
                        LorlaRel.RTL.TStringList _temp;
                        _temp = new LorlaRel.RTL.TStringList() ; try {
                        // Loads the parameters stored for this layer's Path into a scratch list.
                        // Nothing from it reaches the layer except through the merge below.
                        __Global.ReadSQLParamsFromPath(
                                                           Path, _temp
                        ) ;

                        { int _i_p1 = 0 ; int _i_p2 = _temp.Count-1 ;
                        if ( _i_p1 <= _i_p2 ) {
                            _i_p2 ++;
                            do
                            {
                                string _n = _temp.get_Names( _i_p1 ) ;

                                // A file value is copied only where the current value is empty, so
                                // parameters set earlier through the indexer win. Example: if
                                // "Layer" was already set to "roads" and the file says "rivers",
                                // "roads" is kept.
                                if ( LorlaRel.RTL.__Global.IsStringEmpty(FSQLParameters.get_Values( _n )) )
                                     FSQLParameters.set_Values( _n,  _temp.get_Values(_n ) ) ;
                                _i_p1 ++;
                            } while ( _i_p1 != _i_p2 ) ;
                        } }
                        } finally {LorlaRel.RTL.__Global.FreeObject( ref _temp );}
                    }

                    // Expansion runs after the merge, so tokens from the file are also resolved
                    // through passwordCallBack. Each resolved token lands in the global password
                    // list.
                    FSQLParameters.Text   = __Global.TemplateProducer(
                                                                       FSQLParameters.Text,
                                                                       null,
                                                                       new DRAROVEL_TemplateProducerCallBack( this.passwordCallBack ),
                                                                       false
                                                           )  ;

                    // The dialect is chosen from the already expanded, upper-cased "Dialect"
                    // value. The list's previous text is replaced.
                    FSQLDialectList.Text  = __Global.GetSQLDialect(
                                                    LorlaRel.RTL.__Global.UpperCase(FSQLParameters.get_Values(
                                                                "Dialect"
                                                    ))
                    ) ;

                    // This overwrites any value given earlier through the Table setter.
                    FCurrTable = FSQLParameters.get_Values("Layer");

                    {
                        // ParamBoolean is given false as the default, so the "ReadOnly" parameter
                        // turns read-only on only when the helper reads its value as true.
                        bool _ro = __Global.ParamBoolean( FSQLParameters.get_Values("ReadOnly"), false  ) ;
                        // Only clears the Editable bit. Nothing in this method sets it back when
                        // ReadOnly is false.
                        if ( _ro ) FSubType &= ~(int)DRAROVEL_LayerSubType.Editable ;
                    }


                    // Exact, case-sensitive comparison. The three blanks are set after
                    // GetSQLDialect, so they override whatever the dialect supplied for these
                    // keys.
                    if (FSQLParameters.get_Values("DriverID") == "Ora")  {
                        FSQLDialectList.set_Values( ":WKB_GEOMETRY",""                ) ;
                        FSQLDialectList.set_Values( ":GEOMETRY",    ""                ) ;
                        FSQLDialectList.set_Values( ":CELL",        ""                ) ;
                    }

                    // Commands are built only when asked for and only if none exist yet, so a
                    // later connect keeps the commands already prepared. This runs after the
                    // dialect list is final, Ora blanks included.
                    if ( _prepare )
                    {
                        if ( FSQLCommands.Count == 0 )
                           prepareCommandList() ;
                    }

                    // The last step hands over both finished lists. Changes made to them
                    // afterwards are not passed on by this method.
                    oGisDb.sqlInitialize( FSQLParameters, FSQLDialectList ) ;

            } // initializeConnect

            /// <summary>
            /// Virtual, so a subclass can compute the table name differently. The base simply
            /// returns FCurrTable.
            /// </summary>
            protected internal virtual string fget_Table(
            )
            {
                    string result = FCurrTable ;
                    return result ;
            } // fget_Table

            /// <summary>
            ///   prepareCommandList.
            /// </summary>
            protected internal virtual void prepareCommandList(
            ) {}

            /// <summary>
            ///   prepareParametersExclude list.
            /// </summary>
            protected internal virtual void prepareParametersExList(
            )
            {
                // The base only empties the list. Overrides can refill it.
                FSQLParametersEx.Clear(  ) ;
            } // prepareParametersExList

        #endregion Protected

        #region Public

        protected internal override void doDestroy()
        {
           // The four lists created in the constructor are released here before the base cleanup.
           LorlaRel.RTL.__Global.FreeObject( ref FSQLParameters );
           LorlaRel.RTL.__Global.FreeObject( ref FSQLDialectList );
           LorlaRel.RTL.__Global.FreeObject( ref FSQLCommands );
           LorlaRel.RTL.__Global.FreeObject( ref FSQLParametersEx );

           base.doDestroy();
        }

        /// <summary>
        ///   Create an instance of a raster class for internal purposes only.
        /// </summary>
        public DRAROVEL_LayerPixelSqlAbstract(
        )
        : base(

        )
        {
            // All four lists exist from construction on, so the accessors and initializeConnect
            // can use them without null checks.
            FSQLParameters   = new LorlaRel.RTL.TStringList(  ) ;
            FSQLDialectList  = new LorlaRel.RTL.TStringList(  ) ;
            FSQLCommands     = new LorlaRel.RTL.TStringList(  ) ;
            FSQLParametersEx = new LorlaRel.RTL.TStringList(  ) ;
        } // DRAROVEL_LayerPixelSqlAbstract


        /// <summary>
        ///   Execute a SQL query to perform specified command.
        ///   DBMS layer will not be refreshed.
        /// </summary>
        /// <param name="_sql">
        ///   SQL query
        /// </param>
        public virtual bool ExecuteSQL(
            string _sql
        )
        {
            try {
                   // The SQL is passed on as is. The layer is not refreshed afterwards.
                   oGisDb.sqlExec(
                                     _sql
                                  ) ;
            }
            catch ( EGIS_Exception ex) {
                    // Only EGIS_Exception is rewrapped, with the resource message and the original
                    // message. Other exception types pass through unchanged.
                    throw new LorlaRel.RENNORIX.EGIS_Exception(
                              __Global._rsrc( __Global.GIS_RS_ERR_SQLQUERY),
                              ex.Message,
                              0
                    ) ;
            }
            // This is reached only when no exception was thrown, so the method returns true or
            // throws and never returns false.
            bool result = true ;
            return result ;
        } // ExecuteSQL

        /// <summary>
        ///   Clear all data in underlying dataset.
        /// </summary>
        public virtual void ResetDataset(
        )
        {

                // Delegates to the database object. oGisDb must be non-null.
                oGisDb.sqlQueryReset( 0 ) ;
        } // ResetDataset

        /// <summary>
        ///   Universal property.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName( "SQLParameter" )]
        public string this[string _name] {
            get {
                // Reads go straight to FSQLParameters through fget_SQLParameter.
                return fget_SQLParameter( _name ) ;
            }
            set {
                // Writes go straight to FSQLParameters. Done before connecting, they take
                // precedence over the values stored for the layer path.
                fset_SQLParameter( _name,
                                   value
                ) ;
            }
        } // this[...]

        #region property SQLParametersEx
        /// <summary>
        ///   Excluded connection parameters.
        /// </summary>
        public LorlaRel.RTL.TStringList SQLParametersEx {
            get {
                // Returns the live list itself, so changes made by a caller change the layer's
                // state.
                return FSQLParametersEx ;
            }
        }
        #endregion property SQLParametersEx

        #region property SQLDialectList
        /// <summary>
        ///   Dialect list
        /// </summary>
        public LorlaRel.RTL.TStringList SQLDialectList {
            get {
                // The live list. Edits made by a caller after initializeConnect are not resent to
                // the database object by this class.
                return FSQLDialectList ;
            }
        }
        #endregion property SQLDialectList

        #region property SQLCommands
        /// <summary>
        ///   Dialect dependent SQL commands.
        /// </summary>
        public LorlaRel.RTL.TStringList SQLCommands {
            get {
                // The live list. Expanded commands appear here only after finalizeCommandList has
                // run.
                return FSQLCommands ;
            }
        }
        #endregion property SQLCommands

        #region property Table

                public string Table {
                    get {
                       // Reads through the virtual fget_Table, so an override may return a name
                       // other than the one stored by the setter.
                       return fget_Table() ;
                    }
                    set {
                        // Stores into FCurrTable directly. The next initializeConnect replaces it
                        // with the "Layer" parameter.
                        FCurrTable = value ;
                    }
                }


        #endregion property Table

        #region property SQLExecuteEvent
            /// <summary>
            ///   Event fired for each Execute operation. For internal use only.
            ///   </summary>
            public LorlaRel.RTL.TGetStrProc SQLExecuteEvent {
                get {
                   // Returns null while no database object is assigned.
                   return fget_SQLExecuteEvent() ;
                }
                set {
                   // Has no effect while no database object is assigned.
                   fset_SQLExecuteEvent( value ) ;
                }
            }
        #endregion property SQLExecuteEvent

        /// <inheritdoc/>
        public override DRAROVEL_Layer.MetaClass GetMetaClass() { return DRAROVEL_LayerPixelSqlAbstract.MetaClass.Instance ; }
        #endregion Public

        #region Events

            public event System.EventHandler BeforeDialectChangeEvent {
                // Handlers are combined onto the field that initializeCommandList checks and
                // invokes.
                add    { FOnBeforeDialectChange  += value; }
                remove { FOnBeforeDialectChange  -= value; }
            }
            public event System.EventHandler AfterDialectChangeEvent {
                // Handlers are combined onto the field that finalizeCommandList invokes at its
                // end.
                add    { FOnAfterDialectChange  += value; }
                remove { FOnAfterDialectChange  -= value; }
            }
        #endregion Events


        /// <summary>
        /// Meta information object about DRAROVEL_LayerPixelSqlAbstract class.
        /// </summary>
        public new class MetaClass : DRAROVEL_LayerPixel.MetaClass
        {
            /// <summary>
            /// Created instance.
            /// </summary>
            public static readonly DRAROVEL_LayerPixelSqlAbstract.MetaClass Instance = new DRAROVEL_LayerPixelSqlAbstract.MetaClass() ;

            protected internal MetaClass(
            ) {}

            /// <inheritdoc/>
            public override Type ActualType() { return typeof(DRAROVEL_LayerPixelSqlAbstract); }

            /// <inheritdoc/>
            public override Object @new() { throw new Exception("abstract method"); }
        }

    }
}
