using System;
using ADODB;

using LorlaRel.RTL;

namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Base class for DRAROVEL_AnyConnection class.
    /// </summary>
    public abstract class DRAROVEL_AnyConnection : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        ///   Server's name.
        /// </summary>
        protected internal String Server          ;

        /// <summary>
        ///   User name.
        /// </summary>
        protected internal String User            ;

        /// <summary>
        ///   User password.
        /// </summary>
        protected internal String Password        ;

        /// <summary>
        ///   User schema.
        /// </summary>
        protected internal String Schema          ;

        /// <summary>
        ///   Additional params.
        /// </summary>
        protected internal TStrings Params        ;

        /// <summary>
        /// Open connection.
        /// </summary>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public abstract void Open();
        /// <summary>
        /// Close connection.
        /// </summary>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public abstract void Close();

        /// <inheritdoc/>
        override protected internal void doDestroy(){
            object o;
            // Params is released through FreeObject, which hands back a cleared reference, before
            // the base class tears down, so the field is never left pointing at a freed list.
            o = Params; RTL.__Global.FreeObject( ref o ); Params  = (RTL.TStrings )o;
            base.doDestroy();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_AnyConnection(
        )
        {
            // Every connection owns its own Params list. OpenAny copies the caller's name/value
            // pairs into it, so later edits to the caller's list do not reach an open connection.
            Params = new TStringList();
        }

        #region MetaClass
            /// <summary>
            /// Meta class for DRAROVEL_AnyConnection class.
            /// </summary>
            public class MetaClass
            {
                protected internal MetaClass(
                )
                {
                }

                /// <summary>
                /// Object DRAROVEL_AnyConnection.MetaClass Singleton instance.
                /// </summary>
                public readonly static MetaClass Instance = new MetaClass();
                /// <summary>
                /// Create instance.
                /// </summary>
                public virtual System.Type ActualType()
                {
                    // The base meta class reports the abstract type. Subclasses override
                    // ActualType together with @new so that OpenAny can build the concrete
                    // connection type.
                    return  typeof( DRAROVEL_AnyConnection );
                }

                
                /// <summary>
                ///  Create object instance.
                ///  For details: http://docwiki.embarcadero.com/Libraries/en/System.TMetaClass.New
                /// </summary>
                public virtual object @new(
                )
                {
                    // OpenAny calls @new on the meta class it is given. Passing this base
                    // instance, rather than a subclass meta class, makes every OpenAny call throw
                    // here.
                    throw new Exception("abstract method");
                }

                /// <summary>
                /// Special method to support operators(Implicit) definition.
                /// </summary>
                public static implicit operator System.Type( MetaClass aInst )
                {
                    return aInst.ActualType();
                }
            }

            /// <summary>
            /// Meta class instance.
            /// </summary>
            public virtual DRAROVEL_AnyConnection.MetaClass GetMetaClass()
            {
               return DRAROVEL_AnyConnection.MetaClass.Instance;
            }
        #endregion MetaClass
    }


    /// <summary>
    /// Class holding references to the objects.
    /// </summary>
    public class DRAROVEL_SharedConnections : TObjectList<object>, IDisposable
    {
        /// <summary>
        /// Internal structure.
        /// </summary>
        internal struct ConnectionInfo
        {
            public String _provider                  ;
            public String _connectString             ;
        };

        /// <inheritdoc/>
        override protected internal void Dispose()
        {
            // Dispose only suppresses finalization. Pooled items are released one by one when
            // their usage count reaches zero in the Close methods.
            GC.SuppressFinalize( this );
        }

        /// <summary>
        /// Open a new ADO connection.
        /// If object already exists in list maintaining counter value, only count is increased.
        /// </summary>
        /// <param name="_connect_string">
        /// connection string
        /// </param>
        /// <param name="_user_name">
        /// user name string
        /// </param>
        /// <param name="_password">
        /// password string
        /// </param>
        /// <param name="_options">
        /// additional ADO connection options
        /// </param>
        /// <param name="_params">
        /// additional parameters
        /// </param>
        /// <returns>
        /// If successful, opened ADO connection or null otherwise
        /// </returns>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public ADODB._Connection OpenADO(
            string _connect_string,
            string _user_name,
            string _password,
            Int32 _options,
            RTL.TStrings _params
        )
        {
            global::Internal.SharedConnectionItem    connection   ;
            ADODB._Connection result =  null;
            int    i            ;
            String key          ;
            bool   found        ;
            bool   forceNew     ;


            // A single shared lock covers all three pools (ADO, Any, ADO.NET). Both the key lookup
            // and the add happen inside it, so two callers with the same key cannot both create a
            // connection.
            __Global.op7().Enter();
            try {
                result = null;
                // create combined key
                key = RTL.__Global.UpperCase(_connect_string) + ";" + _user_name + ";" + _password + ";" + _params.get_Values("ConnectionPoolId");

                // force new connection
                forceNew = __Global.ParamBoolean( _params.get_Values("ForceNewConnection"), false );

                // check thru a list of existing connections
                found = false;
                // The first item whose key matches wins. Keys are unique because the add happens
                // under the lock, except when ForceNewConnection has added duplicates.
                for (i = 0; i <= this.Count - 1; i++)
                {
                    // The key check below assumes every element is a SharedConnectionItem; any
                    // other object in the list would give null here.
                    connection = this[i] as global::Internal.SharedConnectionItem;
                    if( connection.Key != key )
                        continue;

                    // With ForceNewConnection the matching connection is neither counted nor
                    // reused. found stays false, so a separate connection with the same key is
                    // opened and added below.
                    if( !forceNew )
                      {
                          connection.UsageCount = connection.UsageCount + 1;
                          found = true;
                      }

                    result = connection.AdoConnection as ADODB._Connection;
                    break;
                }

                if( !found )
                {
                    // add new connection
                    connection = new global::Internal.SharedConnectionItem();
                    connection.Key            = key;
                    connection.UsageCount     = 1;
                    // The usage count starts at 1 for the caller that opens the connection. Each
                    // later OpenADO with an equal key adds 1, and each CloseADO takes 1 away.
                    connection.AdoConnection  =  new ADODB.ConnectionClass();
                    try
                    {
                        (connection.AdoConnection as ADODB._Connection).Open(_connect_string, _user_name,_password , _options );
                        result = (connection.AdoConnection as ADODB._Connection);
                        this.Add( connection );
                    }
                    catch( System.Exception )
                    {
                        result = null;
                        object item = connection;
                        // On failure the half-built item is released, which also disposes its ADO
                        // object, and the exception is rethrown. The caller never receives null
                        // from a failed open.
                        RTL.__Global.FreeObject( ref item );
                        connection = (global::Internal.SharedConnectionItem)item;
                        DRAROVEL_Logger.AsTrace("SharedConnections.OpenADO", "open failed" );
                        throw;
                    }

                }
            }
            finally
            {
                __Global.op7().Leave();
            }

            return result;
        }


        /// <summary>
        /// Close ADO connection.
        /// </summary>
        /// <param name="_conn">
        /// ADO connection to close
        /// </param>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public void CloseADO(
            ADODB._Connection _conn
        )
        {
            global::Internal.SharedConnectionItem conn  ;
            int i              ;

            // When __Global.SoF (the shared instance) is null, close requests return without touching the pool or the
            // counts. This check runs before the lock is taken.
            if( __Global.SoF == null )
                return;

            __Global.op7().Enter();
            try {
                if( _conn == null )
                    return;

                for (i = 0; i <= this.Count - 1; i++)
                {
                    conn = this[i] as global::Internal.SharedConnectionItem;

                    // Matching is by reference to the connection object that OpenADO returned, not
                    // by key, so each close releases the exact instance it was given.
                    if ( conn.AdoConnection != (_conn as object) )
                        continue;

                    // Closing a connection that is not in the pool does nothing. Only a pooled
                    // instance has its count lowered.
                    conn.UsageCount = conn.UsageCount - 1;

                    // if no client than close connection
                    if ( conn.UsageCount <= 0) {
                        object item = conn;
                        // At zero users the item is freed, which releases the connection object,
                        // and then removed from the list. Deleting at index i is safe here because
                        // the loop breaks right after.
                        RTL.__Global.FreeObject( ref item );
                        conn = (global::Internal.SharedConnectionItem)item;
                        this.Delete( i );
                    }
                    break;
                }
            }
            finally
            {
                __Global.op7().Leave();
            }
        }


        /// <summary>
        /// Get an opened connection to any DB.
        /// </summary>
        /// <param name="_user_name">
        /// user name
        /// </param>
        /// <param name="_password">
        /// user password
        /// </param>
        /// <param name="_database">
        /// database name
        /// </param>
        /// <param name="_schema">
        /// schema name
        /// </param>
        /// <param name="_params">
        /// additional params
        /// </param>
        /// <param name="_class">
        /// class pointer
        /// </param>
        /// <returns>
        /// Counted connection to database or null otherwise in case of error
        /// </returns>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public DRAROVEL_AnyConnection OpenAny(
            string _user_name,
            string _password,
            string _database,
            string _schema,
            RTL.TStrings _params,
            DRAROVEL_AnyConnection.MetaClass _class
        )
        {
            global::Internal.SharedConnectionItem    connection   ;
            DRAROVEL_AnyConnection result =  null;
            int    i            ;
            String key          ;
            bool   found        ;
            bool   forceNew     ;


            __Global.op7().Enter();
            try {
                result = null;
                // create combined key
                key = RTL.__Global.UpperCase( RTL.__Global.Trim( _user_name ) ) + ";" +
                                              RTL.__Global.Trim( _password ) + ";" +
                      RTL.__Global.UpperCase( RTL.__Global.Trim( _database ) + ";" +
                                              RTL.__Global.Trim( _schema  ) + ";" +
                                              _params.get_Values("ConnectionPoolId")
                                            );

                // force new connection
                forceNew = __Global.ParamBoolean( _params.get_Values("ForceNewConnection"), false );

                // check thru a list of existing connections
                found = false;
                for (i = 0; i <= this.Count - 1; i++)
                {
                    connection = this[i] as global::Internal.SharedConnectionItem;
                    if( connection.Key != key )
                        continue;

                    if( !forceNew )
                      {
                          connection.UsageCount = connection.UsageCount + 1;
                          found = true;
                      }

                    result = connection.AnyConnection;
                    break;
                }

                if( !found )

                {
                    // add new connection

                    // create instance of DRAROVEL_AnyConnection
                    connection = new global::Internal.SharedConnectionItem();
                    connection.Key = key;
                    connection.UsageCount = 1;
                    // The meta class builds the concrete DRAROVEL_AnyConnection. A meta class whose
                    // @new returns an object of another type makes the as-cast return null, and
                    // the assignments that follow then fail.
                    connection.AnyConnection = _class.@new() as DRAROVEL_AnyConnection;
                    connection.AnyConnection.User = _user_name;
                    connection.AnyConnection.Password = _password;
                    connection.AnyConnection.Server = _database;
                    connection.AnyConnection.Schema = _schema;
                    // Params are copied by name through get_Names and get_Values, so only
                    // name=value entries carry over. A repeated name keeps its last value.
                    for (i = 0; i <= _params.Count - 1; i++) {
                        connection.AnyConnection.Params.set_Values(_params.get_Names(i), _params.get_Values(_params.get_Names(i)));
                    }
                    try
                    {
                        // Open runs after all the credentials and params are set, because concrete
                        // types read them inside Open.
                        connection.AnyConnection.Open();
                        result = connection.AnyConnection;
                        this.Add( connection );
                    }
                    catch( System.Exception )
                    {
                        result = null;
                        object item = connection;
                        RTL.__Global.FreeObject( ref item );
                        connection = (global::Internal.SharedConnectionItem)item;
                        throw;
                    }
                }
            }
            finally
            {
                __Global.op7().Leave();
            }

            return result;
        }

        /// <summary>
        /// Close connection object.
        /// </summary>
        /// <param name="_conn">
        /// connections object
        /// </param>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public void CloseAny(
            DRAROVEL_AnyConnection _conn
            )
        {
            global::Internal.SharedConnectionItem conn = null ;
            int i              ;

            if( __Global.SoF == null )
                return;

            __Global.op7().Enter();
            try {
                if( _conn == null )
                    return;

                for (i = 0; i <= this.Count - 1; i++)
                {
                    conn = this[i] as global::Internal.SharedConnectionItem;

                    // Reference comparison here as well. A connection made outside OpenAny is
                    // never found, so it is neither counted nor freed.
                    if ( conn.AnyConnection != _conn )
                        continue;

                    conn.UsageCount = conn.UsageCount - 1;

                    // if no client than close connection
                    if ( conn.UsageCount <= 0 ) {
                        object item = conn;
                        RTL.__Global.FreeObject( ref item );
                        conn = (global::Internal.SharedConnectionItem)item;
                        this.Delete( i );
                    }
                    break;
                }
            }
            finally
            {
                __Global.op7().Leave();
            }
        }

        /// <summary>
        /// Open a new ADO.NET connection.
        /// If object already exists in list maintaining counter value, only count is increased.
        /// </summary>
        /// <param name="_connectString">
        /// connection string
        /// </param>
        /// <param name="_provider">
        /// connection provider name
        /// </param>
        /// <param name="_params">
        /// additional params
        /// </param>
        /// <returns>
        /// If successful, opened ADO.NET connection or null otherwise
        /// </returns>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public System.Data.Common.DbConnection OpenADONET(
            String _connectString,
            String _provider,
            TStrings _params
            )
        {
            ConnectionInfo  obj        ;
            global::Internal.SharedConnectionItem    connection ;
            System.Data.Common.DbConnection result = null ;
            int         i          ;
            String      key        ;
            bool        found      ;
            bool        forceNew   ;

            obj._provider = _provider;
            obj._connectString = _connectString;

            __Global.op7().Enter();
            try {
                result = null;
                // create combined key
                key = RTL.__Global.UpperCase( RTL.__Global.Trim( obj._connectString ) + ";" +
                                              RTL.__Global.Trim( obj._provider ) + ";" +
                                              _params.get_Values("ConnectionPoolId") + ";"
                                            );

                // force new connection
                forceNew = __Global.ParamBoolean( _params.get_Values("ForceNewConnection"), false );

                // check thru a list of existing connections
                found = false;
                for (i = 0; i <= this.Count - 1; i++)
                {
                    connection = this[i] as global::Internal.SharedConnectionItem;
                    if( connection.Key  != key )
                        continue;

                    if (!forceNew)
                    {
                        connection.UsageCount = connection.UsageCount + 1;
                        found = true;
                    }

                    result = connection.NetConnection;
                    break;
                }

                if( !found )
                {
                    // add new connection
                    connection = new global::Internal.SharedConnectionItem();
                    connection.Key            = key;
                    connection.UsageCount     = 1;
                    try
                    {
                       connection.NetConnection = CreateDbConnection(ref obj);
                       // CreateDbConnection may return null when the factory yields no connection.
                       // That null item is still added to the pool and returned as null.
                       if( connection.NetConnection != null )
                            connection.NetConnection.Open();

                       result = connection.NetConnection;
                        this.Add( connection );
                    }
                    catch( System.Exception )
                    {
                        result = null;
                        object item = connection;
                        RTL.__Global.FreeObject( ref item );
                        connection = (global::Internal.SharedConnectionItem)item;
                        DRAROVEL_Logger.AsTrace("SharedConnections.OpenADONET", obj._provider );
                        throw;
                    }

                }
            }
            finally
            {
                __Global.op7().Leave();
            }
            return result;
        }

        /// <summary>
        /// Close ADO.NET connection.
        /// </summary>
        /// <param name="_conn">
        /// ADO.NET connection to close
        /// </param>
        /// <exception cref="RENNORIX.EGIS_Exception">on problem</exception>
        public void CloseADONET(
            System.Data.Common.DbConnection _conn
            )
        {
            global::Internal.SharedConnectionItem conn = null;
            int i              ;

            if( __Global.SoF == null )
                return;

            __Global.op7().Enter();
            try {
                if( _conn == null )
                    return;

                for (i = 0; i <= this.Count - 1; i++)
                {
                    conn = this[i] as global::Internal.SharedConnectionItem;

                    if ( conn.NetConnection != _conn )
                        continue;

                    conn.UsageCount = conn.UsageCount - 1;

                    // if no client than close connection
                    if ( conn.UsageCount <= 0) {
                        object item = conn;
                        RTL.__Global.FreeObject( ref item );
                        conn = (global::Internal.SharedConnectionItem)item;
                        this.Delete( i );
                    }
                    break;
                }
            }
            finally
            {
                __Global.op7().Leave();
            }
        }

        #region constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public DRAROVEL_SharedConnections()
          :base()
        {
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_ownsobjects">
        ///   if True then objects will be stored in UO list and owned,
        ///   if False only reference will be stored
        /// </param>
        public DRAROVEL_SharedConnections (
            bool _ownsobjects
        )
            :
#pragma warning disable 219
            base(_ownsobjects)
#pragma warning restore 219
        {
        }

      #endregion constructors

        #region .NET implementation
            static internal System.Data.Common.DbConnection
                            CreateDbConnection(ref ConnectionInfo _info
                            )
            {
                System.Data.Common.DbProviderFactory dbProviderFactory ;
                System.Data.Common.DbConnection result;

                result = null;

                try
                {
                    // GetFactory throws for a provider name that is not registered. Every
                    // exception in this block is rethrown as EGIS_Exception that carries the
                    // original message.
                    dbProviderFactory = System.Data.Common.DbProviderFactories.GetFactory( _info._provider );

                    if (dbProviderFactory != null)
                      result = dbProviderFactory.CreateConnection();

                    if (result != null)
                        result.ConnectionString = _info._connectString;

                }
                catch (System.Exception e)
                {
                   throw new LorlaRel.RENNORIX.EGIS_Exception(
                       __Global._rsrc(__Global.GIS_RS_ERR_LAYERSQLERROR), e.Message, 0
                       );
                }
                return result;
            }
        #endregion .NET implementation
    }

}//namespace

namespace Internal
{
    using LorlaRel.RENNORIX;
    using ADODB;
    using System.Data.Common;

    /// <summary>
    /// Class holding object reference and usage counter.
    /// </summary>
    internal class SharedConnectionItem : LorlaRel.RTL.DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// ADO object.
        /// </summary>
        protected internal object AdoConnection = null            ;

        /// <summary>
        /// DRAROVEL_AnyConnection object.
        /// </summary>
        protected internal DRAROVEL_AnyConnection AnyConnection = null     ;

        /// <summary>
        /// ADO.NET object.
        /// </summary>
        protected internal DbConnection NetConnection = null ;

        /// <summary>
        /// key for connection
        /// </summary>
        protected internal String Key              ;

        /// <summary>
        /// connection count
        /// </summary>
        protected internal int UsageCount              ;

        /// <inheritdoc/>
        override protected internal void doDestroy()
        {
            if( AdoConnection != null )
            {
                // The ADO object is released as a COM interface (ReleaseInterface) rather than closed. After that the field
                // is cleared so a repeated destroy skips it.
                LorlaRel.RTL.__Global.ReleaseInterface( ref AdoConnection );
                AdoConnection = null;
            }

            object   o;
            if( AnyConnection != null )
            {
                // Close is called before the object is freed. Any and ADO.NET connections are
                // closed explicitly before they are released.
                AnyConnection.Close();
                o = AnyConnection; LorlaRel.RTL.__Global.FreeObject( ref  o ); AnyConnection = (DRAROVEL_AnyConnection )o;
            }

            if( NetConnection != null )
            {
                NetConnection.Close();
                o = NetConnection; LorlaRel.RTL.__Global.FreeObject( ref  o ); NetConnection = (DbConnection )o;
            }

            base.doDestroy();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        public SharedConnectionItem(
        )
        {
            AdoConnection  = null ;
            AnyConnection  = null ;
            NetConnection  = null ;
        }

    }
} // end of namespace Internal
