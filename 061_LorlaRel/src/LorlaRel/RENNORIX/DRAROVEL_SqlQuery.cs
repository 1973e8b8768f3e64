namespace LorlaRel.RENNORIX
{
    using system = global::System;
    using diag = global::System.Diagnostics;
    using io = global::System.IO;
    using sd = global::System.Drawing;
    using cs = global::System.ComponentModel;
    using stc = global::System.Runtime.CompilerServices;
    using RTL = global::LorlaRel.RTL;
    /// <summary>
    ///   SQL query which can be shared between multiple shapes/layers or written
    ///   externally to non-standard data source.
    ///   Due to flexibility is slower than using query parameters in Locate or
    ///   HandleFileCustom events.
    ///   Simple arithmetic and comparision example:
    ///   <code>
    ///   speed * 3.6 > 80
    ///   </code>
    ///   Example of DRAROVEL_SqlQueryStatFun - statistical expression:
    ///   <code>
    ///   min( val ) * avg( val ) &lt; 3000 + max( val )
    ///   </code>
    ///   Example of user-defined function use:
    ///   <code>
    ///   45 &lt; (1.0 - (sqr(X) + sqr(Y))) * ((sqr(X) + sqr(Y))*-.5)
    ///   </code>
    ///   NaN constant may be used and comparing it to other value always returns false.
    /// </summary>
    public class DRAROVEL_SqlQuery : LorlaRel.RTL.DRAROVEL_Object
    {
    #region 562312937=0
        /// <summary>
        /// Engine that prepares and evaluates the query text. Every member below casts it to T_SqlParser,
        /// and it is freed in doDestroy.
        /// </summary>
        internal object fEngine;

        internal string fQueryText;

        /// <summary>
        /// Layer that was last bound to this query. It lets the Parse methods skip rebinding while
        /// consecutive shapes come from the same layer.
        /// </summary>
        internal object lastLayer;

        protected internal override void doDestroy()
        {
            // FreeObject takes a ref object, so the field is copied out and the result is written
            // back. That keeps the reference it leaves in fEngine after freeing.
            object obj_562311466 = (object)fEngine;
            RTL.__Global.FreeObject(ref obj_562311466);
            fEngine = (object)obj_562311466;
            base.doDestroy();
        }
        #region 562440204=0

        /// <summary>
        ///   Create object
        /// </summary>
        public DRAROVEL_SqlQuery()
        {
            // Both setup calls run before any field is assigned. Every constructor in these files
            // uses the same order.
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            global::Internal.cc6.VTki();
            lastLayer = null;
            // The engine is created once per query object. Every public method relies on it being
            // non-null and of type T_SqlParser.
            fEngine = new T_SqlParser();
        }
        #endregion //562440204
        #region 562631434=11

        /// <summary>
        ///   Bind callback functions used by the query engine.
        /// </summary>
        /// <param name="_bind_fun">
        ///   code binder
        /// </param>
        /// <param name="_field_bind_fun">
        ///   field binder reference
        /// </param>
        /// <param name="_stat_fun">
        ///   optional; external fuction call for statistic
        /// </param>
        public void BindSqlQueryCallBack(DRAROVEL_SqlQueryBindFun _bind_fun, DRAROVEL_SqlQueryFieldBindFun _field_bind_fun, DRAROVEL_SqlQueryStatFun _stat_fun)
        {
            (fEngine as T_SqlParser).getFieldFun = null;
            (fEngine as T_SqlParser).getBindFun = _bind_fun;

            (fEngine as T_SqlParser).getFieldBindFun = _field_bind_fun;

            (fEngine as T_SqlParser).getStatFun = _stat_fun;
        }
        #endregion //562631434
        #region 562757370=1

        /// <summary>
        ///   Prepare query statement.
        /// </summary>
        /// <param name="_query">
        ///   SQL query statement
        /// </param>
        /// <returns>
        ///   Return iterator which can be used in Parse function
        ///   <seealso cref="DRAROVEL_SqlQuery.Parse"/>
        /// @throws EGIS_Exception Raised on invalid query.
        /// </returns>
        public int Prepare(string _query)
        {
            // The text is stored before preparing, so Query and the exception message both report
            // the text that was attempted, even when preparing fails.
            if (fQueryText != _query)
            {
                fQueryText = _query;
                lastLayer = null;
            }

            try
            {
                // The value returned here is the iterator that the Parse methods are expected to
                // be used with.
                return (fEngine as T_SqlParser).Prepare(fQueryText);
            }
            catch (system.Exception)
            {
                // Any engine failure is rethrown as EGIS_Exception carrying the query text, so
                // callers see a single exception type. The inner exception is not kept.
                throw new LorlaRel.RENNORIX.EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SQLQUERY), fQueryText, 0);
            }
        }
        #endregion //562757370

        #region 562929169=2

        /// <summary>
        ///   Prepare for re-prepare on each shape.
        ///   @throws EGIS_Exception Raised on invalid query.
        /// </summary>
        public void RePrepare()
        {
            (fEngine as T_SqlParser).RePrepare();
        }
        #endregion //562929169

        #region 562883552=3

        /// <summary>
        ///   Parse statement using externa property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_field_fun">
        ///   field function code
        /// </param>
        /// <param name="_bind_fun">
        ///   code binder
        /// </param>
        /// <param name="_field_bind_fun">
        ///   field binder reference
        /// </param>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query which might be bool, float (double) or string.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsBoolean"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsFloat"/>
        ///   @throws EGIS_Exception Raised on invalid query evaluation.
        /// </returns>
        public object Parse(DRAROVEL_SqlQueryFieldFun _field_fun, DRAROVEL_SqlQueryBindFun _bind_fun, DRAROVEL_SqlQueryFieldBindFun _field_bind_fun, object _shape, int _cursor)
        {
            // A null field function leaves the previously installed field provider in place; it
            // does not clear it. The bind arguments are not used by this overload.
            if (_field_fun != null)
            {
                (fEngine as T_SqlParser).getFieldFun = (_uid, _name) => _field_fun(_uid, _name);
            }
            // The field provider installed above stays on the engine after this call, so later
            // calls to the shape-only overloads still use it.
            return this.Parse(_shape, _cursor);
        }
        #endregion //562883552

        #region 563008071=4

        /// <summary>
        ///   Parse statement using internal property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query which might be any type.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsBoolean"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsFloat"/>
        ///   @throws EGIS_Exception Raised on invalid query evaluation.
        /// </returns>
        public object Parse(object _shape, int _cursor)
        {
            try
            {
                // A null shape skips layer binding and is passed to the engine as it is. The cast
                // assumes that any non-null shape is a DRAROVEL_Shape; otherwise the cast yields null
                // and the exception is wrapped below.
                if (_shape != null)
                {
                    DRAROVEL_Layer layer = (_shape as DRAROVEL_Shape).Layer;
                    if (layer != null)
                    {
                        // The layer is rebound only when it changes, so a run of shapes from one
                        // layer binds it once. lastLayer is updated only after the bind call
                        // returns, so a bind that throws is retried on the next shape.
                        if (layer != lastLayer)
                        {
                            (_shape as DRAROVEL_Shape).Layer.BindSqlQueryInternal(this);
                            lastLayer = (_shape as DRAROVEL_Shape).Layer;
                        }
                    }
                }

                // Evaluation errors, including errors from binding the layer, surface as
                // EGIS_Exception, unlike the ParseAs variants, which return the default.
                return (fEngine as T_SqlParser).Parse(_shape, _cursor);
            }
            catch (system.Exception)
            {
                throw new LorlaRel.RENNORIX.EGIS_Exception(__Global._rsrc(__Global.GIS_RS_ERR_SQLQUERY), fQueryText, 0);
            }
        }
        #endregion //563008071

        #region 563032580=5

        /// <summary>
        ///   Parse statement using external property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_field_fun">
        ///   field function code
        /// </param>
        /// <param name="_bind_fun">
        ///   code binder
        /// </param>
        /// <param name="_field_bind_fun">
        ///   field binder reference
        /// </param>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_default">
        ///   default result in case of errors
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsFloat"/> ,  <see cref="DRAROVEL_SqlQuery.Parse"/>
        /// </returns>
        public bool ParseAsBoolean(DRAROVEL_SqlQueryFieldFun _field_fun, DRAROVEL_SqlQueryBindFun _bind_fun, DRAROVEL_SqlQueryFieldBindFun _field_bind_fun, object _shape, bool _default, int _cursor)
        {
            // Same convention as Parse: a null field function keeps the current provider, and the
            // bind arguments are ignored.
            if (_field_fun != null)
            {
                (fEngine as T_SqlParser).getFieldFun = (_uid, _name) => _field_fun(_uid, _name);
            }
            return this.ParseAsBoolean(_shape, _default, _cursor);
        }
        #endregion //563032580

        #region 563169783=6

        /// <summary>
        ///   Parse statement using internal property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_default">
        ///   default result in case of errors
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsFloat"/> ,  <see cref="DRAROVEL_SqlQuery.Parse"/>
        /// </returns>
        public bool ParseAsBoolean(object _shape, bool _default, int _cursor)
        {
            try
            {
                if (_shape != null)
                {
                    DRAROVEL_Layer layer = (_shape as DRAROVEL_Shape).Layer;
                    if (layer != null)
                    {
                        // Same layer caching as Parse, so switching between these methods still
                        // binds each layer only once.
                        if (layer != lastLayer)
                        {
                            (_shape as DRAROVEL_Shape).Layer.BindSqlQueryInternal(this);
                            lastLayer = (_shape as DRAROVEL_Shape).Layer;
                        }
                    }
                }

                object _temp_620 = (fEngine as T_SqlParser).Parse(_shape, _cursor);
                // Both an empty result and a null result map to _default. This covers an engine
                // that yields no value as well as a null field.
                if ((RTL.__Global.VarIsEmpty(_temp_620)) || (RTL.__Global.VarIsNull(_temp_620)))
                {
                    return _default;
                }
                else
                {
                    // Non-boolean results go through VarToBoolean. A conversion failure is caught
                    // below and also yields _default.
                    return RTL.__Global.VarToBoolean(_temp_620);
                }
            }
            catch (system.Exception)
            {
                // Any failure, whether in binding, evaluation or conversion, returns _default
                // instead of throwing.
                return _default;
            }
        }
        #endregion //563169783

        #region 563190359=7

        /// <summary>
        ///   Parse statement using external property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_field_fun">
        ///   field function code
        /// </param>
        /// <param name="_bind_fun">
        ///   code binder
        /// </param>
        /// <param name="_field_bind_fun">
        ///   field binder reference
        /// </param>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_default">
        ///   default result in case of errors
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsBoolean"/> ,  <see cref="DRAROVEL_SqlQuery.Parse"/>
        /// </returns>
        public double ParseAsFloat(DRAROVEL_SqlQueryFieldFun _field_fun, DRAROVEL_SqlQueryBindFun _bind_fun, DRAROVEL_SqlQueryFieldBindFun _field_bind_fun, object _shape, double _default, int _cursor)
        {
            // Same convention as Parse: a null field function keeps the current provider, and the
            // bind arguments are ignored.
            if (_field_fun != null)
            {
                (fEngine as T_SqlParser).getFieldFun = (_uid, _name) => _field_fun(_uid, _name);
            }
            return this.ParseAsFloat(_shape, _default, _cursor);
        }
        #endregion //563190359

        #region 563049959=8

        /// <summary>
        ///   Parse statement using internal property provider.
        ///   In case of any errors, the query result is false.
        /// </summary>
        /// <param name="_shape">
        ///   shape which provide data
        /// </param>
        /// <param name="_default">
        ///   default result in case of errors
        /// </param>
        /// <param name="_cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   Result of the query.
        ///   <see cref="DRAROVEL_SqlQuery.Prepare"/> ,  <see cref="DRAROVEL_SqlQuery.ParseAsBoolean"/> ,  <see cref="DRAROVEL_SqlQuery.Parse"/>
        /// </returns>
        public double ParseAsFloat(object _shape, double _default, int _cursor)
        {
            try
            {
                if (_shape != null)
                {
                    DRAROVEL_Layer layer = (_shape as DRAROVEL_Shape).Layer;
                    if (layer != null)
                    {
                        if (layer != lastLayer)
                        {
                            (_shape as DRAROVEL_Shape).Layer.BindSqlQueryInternal(this);
                            lastLayer = (_shape as DRAROVEL_Shape).Layer;
                        }
                    }
                }

                object _temp_621 = (fEngine as T_SqlParser).Parse(_shape, _cursor);
                // Only null maps to _default here. An empty result goes on to VarToDouble; if that
                // throws, the catch still returns _default.
                if ((RTL.__Global.VarIsNull(_temp_621)))
                {
                    return _default;
                }
                else
                {
                    return RTL.__Global.VarToDouble(_temp_621);
                }
            }
            catch (system.Exception)
            {
                // Any failure returns _default instead of throwing.
                return _default;
            }
        }
        #endregion //563049959

        #endregion //562312937

        #region 562344395=9
        
        /// <summary>
        ///  Prepared SQL query syntax.
        /// </summary>
        public string Query
        {
            get
            {
                // This returns the text last passed to Prepare, even when that Prepare failed.
                return fQueryText;
            }
        }
        #endregion //562344395
    }
}
