    using System ;
    using LorlaRel.RTL ;

namespace LorlaRel.RENNORIX
{
    static public partial class __Global
    {
            public static TDictionary<String, DRAROVEL_BitmapFactory.MetaClass> BitmapFactoryList;

            /// <summary>
            /// Register new bitmap factory.
            /// </summary>
            /// <param name="_name">name of the bitmap factory</param>
            /// <param name="_class">class type of the bitmap factory</param>
            public static void RegisterBitmapFactory( String _name, DRAROVEL_BitmapFactory.MetaClass _class )
            {
                if ( BitmapFactoryList == null ) {
                    // Created on first registration, with case-insensitive names, so "PNG" and
                    // "png" count as the same factory name.
                    BitmapFactoryList = new TDictionary<string, DRAROVEL_BitmapFactory.MetaClass>( StringComparer.OrdinalIgnoreCase );
                }
                // Whatever Add does with a name that is already present decides how a second
                // registration of that name behaves.
                BitmapFactoryList.Add( _name, _class );
            }

            /// <summary>
            /// Find first JSON item for the loop.
            /// </summary>
            /// <param name="_obj">root object to search in</param>
            /// <param name="_iter">iterator</param>
            /// <returns>
            /// true if JSON item was found or false otherwise
            /// </returns>
            /// <exception cref="System.InvalidCastException">
            ///   if parameters are not of correct type
            /// </exception>
            public static bool JSONObjectFindFirst( DRAROVEL_JSONObject _obj, ref DRAROVEL_JSONIter _iter )
            {
                // Unlike the keyed overload, this one does not check _obj for null first.
                _iter.Iter = new DRAROVEL_JSONIterator( _obj.AsObject ) ;
                _iter.Iter.First() ;
                // The cast throws InvalidCastException if the current entry is not a
                // DRAROVEL_JSONItem. A null item means the object has no members.
                DRAROVEL_JSONItem item = (DRAROVEL_JSONItem)_iter.Iter.GetIter() ;
                if ( item != null ) {
                    // The first item's key comes from Name, while the keyed search and FindNext
                    // take it from WpBl.
                    _iter.key = item.Name ;
                    _iter.val = item.Value ;
                    return true ;
                }
                else
                    return false ;
            }

            /// <summary>
            /// Search for key starting from root.
            /// </summary>
            /// <param name="_key">
            ///   key to search for
            ///</param>
            /// <param name="_obj">
            ///   root object to search in
            ///</param>
            /// <param name="_iter">
            ///   iterator; can be null
            ///</param>
            /// <returns>
            /// true if JSON item was found or false otherwise
            /// </returns>
            /// <exception cref="System.InvalidCastException">
            ///   if parameters are not of correct type
            /// </exception>
            public static bool JSONObjectFindFirst( string _key, DRAROVEL_JSONObject _obj, ref DRAROVEL_JSONIter _iter )
            {
                DRAROVEL_JSONItem item ;
                if ( _obj != null ) {
                    _iter.Iter = new DRAROVEL_JSONIterator( _obj.AsObject ) ;
                    _iter.Iter.Search( _key ) ;
                    item = (DRAROVEL_JSONItem)_iter.Iter.CurrentObj ;
                    if ( item != null ) {
                        // Search can stop on an item whose Name differs from the key, so the
                        // result depends on this match. The key and value below are still copied
                        // into the iterator even when the match fails.
                        bool found = _iter.Iter.CurrentObj.Name == _key ;
                        _iter.key = (String)_iter.Iter.CurrentObj.Name ;
                        _iter.val = _iter.Iter.CurrentObj.Value ;
                        return found ;
                    }
                    else
                        return false ;
                }
                else {
                    // With no root there is no iterator, so a later JSONObjectFindClose has
                    // nothing to free.
                    _iter.Iter = null ;
                    return false;
                }            
            }

            /// <summary>
            /// Search for key starting from root.
            /// </summary>
            /// <param name="_key">
            ///   key to search for
            ///</param>
            /// <param name="_root">
            ///   root object to search in
            ///</param>
            /// <returns>
            ///   JSON object if found or null
            /// </returns>
            [Obsolete( "Will be removed in GIS.NET v.12. Use JSONIterFind from __Global")]
            [RefactorExceptionAttribute("DEP600", "JSONIterFind")]
            public static DRAROVEL_JSONObject JSONObjectFind(String _key, DRAROVEL_JSONObject _root)
            {
                DRAROVEL_JSONIter iterator = new DRAROVEL_JSONIter() ;
                try {
                    // The finally block closes the iterator on every path, including when the
                    // search or the cast throws.
                    if ( JSONObjectFindFirst( _key, _root, ref iterator ) ) {
                        return iterator.val ;
                    }
                    else
                        return null ;
                }
                finally {
                    JSONObjectFindClose( ref iterator ) ;
                }
            }

            /// <summary>
            /// Search for key starting from root.
            /// </summary>
            /// <param name="_key">
            ///   key to search for
            ///</param>
            /// <param name="_root">
            ///   root object to search in
            ///</param>
            /// <returns>
            ///   JSON pair or empty pair of object not found
            /// </returns>
            [Obsolete( "Will be removed in GIS.NET v.12. Use JSONIterFind from __Global")]
            [RefactorExceptionAttribute("DEP600", "JSONIterFind")]
            public static DRAROVEL_JSONPair JSONObjectFindPair( String _key, DRAROVEL_JSONObject _root )
            {
                DRAROVEL_JSONPair result ;
                DRAROVEL_JSONIter iterator = new DRAROVEL_JSONIter() ;
                try {
                    if ( JSONObjectFindFirst( _key, _root, ref iterator ) ) {
                        result.Val = iterator.val ;
                        result.Key = iterator.key ;
                    }
                    else {
                        // A not-found result is a null value with an empty key, so callers should
                        // test Val rather than Key.
                        result.Val = null ;
                        result.Key = "" ;
                    }
                }
                finally {
                    JSONObjectFindClose( ref iterator ) ;
                }
                
                return result ;
            }

            /// <summary>
            /// Search for key starting from root and returns a value.
            /// </summary>
            /// <param name="_root">
            ///   root object to search in
            ///</param>
            /// <param name="_key">
            ///   key to search for
            ///</param>
            /// <returns>
            ///   JSON object if found or null
            /// </returns>
            [Obsolete( "Will be removed in GIS.NET v.12. Use JSONIterFind from __Global")]
            [RefactorExceptionAttribute("DEP600", "JSONIterFind")]
            public static Object JSONObjectGetValue( DRAROVEL_JSONObject _root, String _key )
            {
                DRAROVEL_JSONIter iterator = new DRAROVEL_JSONIter() ;
                try {
                    if ( JSONObjectFindFirst( _key, _root, ref iterator ) ) {
                        if ( iterator.val != null ) {
                            // Number and Integer are separate JSON types and come back as double
                            // and integer. The value's type is not converted to fit the caller.
                            switch ( iterator.val.JSONType ) {
                                // A JSON null gives NullVar, which is different from the
                                // Unassigned used for a missing key or an unhandled type.
                                case DRAROVEL_JSONType.Null    : return LorlaRel.RTL.__Global.NullVar() ; 
                                case DRAROVEL_JSONType.Boolean    : return iterator.val.AsBoolean() ; 
                                case DRAROVEL_JSONType.Double  : return iterator.val.AsDouble() ;
                                case DRAROVEL_JSONType.Int : return iterator.val.AsInteger() ; 
                                case DRAROVEL_JSONType.String  : return iterator.val.AsString() ; 
                                // Object and array values, and any type not listed, give
                                // Unassigned instead of a nested object.
                                default                    : return LorlaRel.RTL.__Global.Unassigned();
                            }
                        }
                        else
                            return LorlaRel.RTL.__Global.Unassigned();
                    }
                    else
                        return LorlaRel.RTL.__Global.Unassigned();
                }
                finally {
                    JSONObjectFindClose( ref iterator ) ;
                }                
            }

            /// <summary>
            /// Find next item in the loop.
            /// </summary>
            /// <param name="_iter">iterator</param>
            /// <returns>
            /// true if the next item can be found or false otherwise
            /// </returns>
            public static bool JSONObjectFindNext(ref DRAROVEL_JSONIter _iter)
            {
                // The iterator advances before it is read, so this must follow a successful
                // FindFirst. Null marks the end of the loop.
                _iter.Iter.Next() ;
                DRAROVEL_JSONItem item = (DRAROVEL_JSONItem)_iter.Iter.GetIter() ;
                if ( item != null ) {
                    // The key is taken from Name and cast to String, the same way as in the keyed
                    // search.
                    _iter.key = (String)( item.Name ) ;
                    _iter.val = item.Value ;
                    return true ;
                }
                else
                    return false ;
            }

            /// <summary>
            /// Close all pending search loops.
            /// </summary>
            /// <param name="_iter">iterator</param>
            public static void JSONObjectFindClose( ref DRAROVEL_JSONIter _iter )
            {
                // FreeObject takes its argument as a ref Object, so the iterator goes through an
                // untyped local and is cast back afterwards.
                DRAROVEL_JSONIterator tempvalue = _iter.Iter ;
                Object tempObject = tempvalue ;
                LorlaRel.RTL.__Global.FreeObject( ref tempObject );
                tempvalue = (DRAROVEL_JSONIterator ) ( tempObject ) ;
                // Clearing val drops the iterator's reference to the last value it found.
                _iter.val = null ;
            }

            /// <summary>
            /// Get JSON object type
            /// </summary>
            /// <param name="_obj">object</param>
            /// <returns>
            ///   requestd type
            /// </returns>
            [Obsolete( "Will be removed in GIS.NET v.12. Use JSONIterGetType from __Global")]
            [RefactorExceptionAttribute( "DEP900", "JSONIterGetType(DRAROVEL_JSONObject _obj)" )]
            public static DRAROVEL_JSONType JSONObjectGetType(DRAROVEL_JSONObject _obj)
            {
                // A null object reports the Null type, so a missing value and an explicit JSON
                // null look the same here.
                if ( _obj != null )
                    return _obj.JSONType ;
                return DRAROVEL_JSONType.Null ;
            }

            /// <summary>
            ///   Singleton for DRAROVEL_SharedConnections class.
            /// </summary>
            /// <returns>
            ///   Shared object or null if some critical error occurred.
            /// </returns>
            public static DRAROVEL_SharedConnections SharedConnections()
            {
                // The instance is created lazily on the first call, and every later call returns
                // the same object.
                if ( SoF == null)
                    SoF = new DRAROVEL_SharedConnections();

                return SoF ;
            }
            internal static DRAROVEL_SharedConnections SoF;

            /// <summary>
            /// Create singleton global license objects as DRAROVEL_LicenseProvider
            /// implementation is defined.
            /// </summary>
            /// <param name="_parent">
            /// optional parmeter passed as an additional information to affect license settings
            /// </param>
            /// <exception cref="System.MissingMethodException">
            /// no license instance was found
            /// </exception>
            public static void VerifyLicense( Object _parent )
            {
                aVL(_parent);
            }

            /// <summary>
            /// Create singleton global license objects as DRAROVEL_LicenseProvider
            /// implementation is defined.
            /// </summary>
            /// <param name="_product_id">
            /// optional parmeter customizing product id
            /// </param>
            /// <exception cref="System.MissingMethodException">
            /// no license instance was found
            /// </exception>
            public static void VerifyLicense( String _product_id )
            {
                // productId is stored before aVL runs so that the license check can see the custom
                // id.
                productId = _product_id;
                aVL(null);
            }

            /// <summary>
            /// Create singleton global license objects as DRAROVEL_LicenseProvider
            /// implementation is defined.
            /// </summary>
            /// <param name="_obj">
            /// should always be a Viewer (fti legacy code)
            /// </param>
            /// <exception cref="System.Exception">
            /// if the current license is not of an enterprise kind an exception is thrown
            /// when _obj is the LorlaRel.RENNORIX.Viewer
            /// </exception>
            public static void EnableEnterprise( Object _obj )
            {
                // The exception message includes _obj's type name, so a null _obj fails while the
                // message is being built.
                if ( !uVr( KVP( "plZXz6aUpfWF69kFy7cEcZgPPw8JhO5cQ5nqg+Uep3KEjRrU+uYaUn/jrmJRcCZa" ) ) )
                {
                    throw new System.Exception( LorlaRel.RTL.__Global.Format( KVP(PDvPTNdoKaAMc7Jezc1yh8guKg ), new Object[] {
                                                                     _obj.GetType().Name
                                                                 }
                                                               )
                                              );
                }
            }
    }
}
