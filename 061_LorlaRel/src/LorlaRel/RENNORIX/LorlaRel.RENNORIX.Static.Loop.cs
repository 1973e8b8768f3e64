using System;
using System.Text;
using LorlaRel.RTL;
using TextCodeEntry = global::Internal.TextCodeEntry;
using CssColorFunction = global::Internal.CssColorFunction;

namespace LorlaRel.RENNORIX
{
    public static partial class __Global
    {

    /// <summary>
    /// Expands a label template. Each "{...}" placeholder is replaced by a formatted value and all
    /// other text is copied unchanged. Inside the braces, a name may be bare, in [brackets] or in
    /// "quotes". It may be followed by "(fn)" for a layer statistic, "!" for XML escaping, "{expr}"
    /// for a computed SQL expression, and ":fmt" for a format string. With a shape, names resolve
    /// to its fields or layer statistics; without one, they go to _fun.
    /// </summary>
    internal static string ExpandLabelExpression(
      String                            _lExpression ,
      DRAROVEL_Shape                        _shp         ,
      DRAROVEL_ExpandLabelFun               _fun
    )
    {
      var exp = new CharReaderState() ;
      char c;
      int state;
      object value = null ;
      string result = "" ;
      StringBuilder fmt  = new StringBuilder() ;
      StringBuilder dic;
      StringBuilder sql;
      StringBuilder acc;

      StringBuilder sb   = new StringBuilder() ;
      DRAROVEL_SqlQuery query = null ;
      bool done ;
      bool xml  = false ;

      exp._text = _lExpression ;

      state = 0 ;
      done = false ;
      dic  = new StringBuilder() ;
      sql  = new StringBuilder() ;
      acc  = new StringBuilder() ;
      try
        {
          // Index starts at -1 so the first NextChar call returns the first character. The loop stops
          // at a 0 char, so a NUL ends the expansion.
          exp.i  = -1 ;
          c      =  NextChar( ref exp ) ;
          while ( c != 0 ) {
            switch ( state ) {
              case 0  :
                // Only '{' leaves plain-text mode, so a stray '}' outside a placeholder is copied
                // literally.
                if ( c == '{' )
                  {
                    // These are reset per placeholder. If they stayed set, one computed expression
                    // or "!" would affect the next placeholder.
                    done = false ;
                    state = 5;
                    c = NextChar( ref exp ) ;
                    xml = false ;
                    continue ;
                  }
                else
                  sb.Append( c ) ;
                  c = NextChar( ref exp ) ;
                continue;
              // Any other character switches to state 10 without being consumed, so it becomes the
              // first letter of a bare name.
              case 5: /* wait for '[' or '"' or space (skip space) */
                if ( c == ' ' )
                  c = NextChar( ref exp ) ;
                else
                if ( c == '[' )
                  {
                    state = 6;
                    c = NextChar( ref exp ) ;
                  }
                else
                if ( c == '"' )
                  {
                    state = 7;
                    c = NextChar( ref exp ) ;
                  }
                else
                  state = 10 ;
                continue;
              case 6: /* wait for ']' */
                if ( c == ']' )
                  {
                    state = 10;
                    c = NextChar( ref exp ) ;
                  }
                else
                  {
                    dic.Append( c ) ;
                    c = NextChar( ref exp ) ;
                  }
                continue;
              case 7: /* wait for '"' */
                if ( c == '"' )
                  {
                    state = 10;
                    c = NextChar( ref exp ) ;
                  }
                else
                  {
                    dic.Append( c ) ;
                    c = NextChar( ref exp ) ;
                  }
                continue;
              // This collects the name and its modifiers in any order until ':' or '}'. Characters
              // not listed here are added to the name.
              case 10:/* start analizing */
                if ( c == ':' ) {
                  state = 20;
                  c = NextChar( ref exp ) ;
                  }
                else
                if ( c == '!' ) {
                  xml = true ;
                  c = NextChar( ref exp ) ;
                  }
                else
                if ( c == '(' ) {
                  state = 15;
                  c = NextChar( ref exp ) ;
                  }
                else
                if ( c == '{' ) {
                  state = 17 ;
                  c = NextChar( ref exp ) ;
                  }
                else
                if ( c == '}' ) {
                  // The '}' is not consumed here. State 30 breaks out to processing, and the read
                  // after processing steps past it.
                  state = 30;
                  }
                else {
                  dic.Append( c ) ;
                  c = NextChar( ref exp ) ;
                  }
                continue;
              case 15: /* wait for ')' */
                if ( c == ')' ) {
                  c = NextChar( ref exp ) ;
                  state = 10;
                  }
                else
                  {
                  acc.Append( c ) ;
                  c = NextChar( ref exp ) ;
                  }
                continue;
              // The text between the inner braces is evaluated as an SQL expression on the shape.
              // A result of NaN is used when no value comes out.
              case 17: /* wait for }' */
                if ( c == '}' ) {
                  // One query object is created lazily and reused for every computed placeholder
                  // in the template. It is freed once in the finally block.
                  if ( query == null )
                    query = new DRAROVEL_SqlQuery() ;
                  query.Prepare( sql.ToString() ) ;
                  sql.Clear();
                  value = query.ParseAsFloat( _shp, NaN, 0 ) ;
                  // This marks the value as already known, so the field or statistic lookup below
                  // is skipped for this placeholder.
                  done  = true ;
                  state = 10;
                  c = NextChar( ref exp ) ;
                  }
                else {
                  sql.Append( c ) ;
                  c = NextChar( ref exp ) ;
                  }
                continue;
              // Everything after ':' up to '}' is the format string, so a format cannot contain
              // '}'.
              case 20: /* wait for '}' */
                if ( c == '}' )
                  state = 30;
                else
                  {
                  fmt.Append( c ) ;
                  c = NextChar( ref exp ) ;
                  }
                continue;
              case 30: /* process it */
                state = 0 ;
                break;
             }
            /* process */
            if (!done)
              if ( _shp != null )
                {
                   // A "(fn)" part turns the name into a layer statistic request instead of a
                   // field read.
                   if ( acc.Length > 0 )
                     value = _shp.Layer.getStatistics( acc.ToString(),
                                                       dic.ToString()
                                                     ) ;
                   else
                     value = _shp.GetFieldEx( GisDeNormalizedSQLName( dic.ToString() ) ) ;
                }
              else
                value = _fun(dic.ToString()) ;

            // Only non-null, non-empty values of the two listed variant types are escaped. Other
            // values are formatted as they are.
            if ( !LorlaRel.RTL.__Global.VarIsNull( value ) && !LorlaRel.RTL.__Global.VarIsEmpty( value ) )
              if ( xml )
                if ( LorlaRel.RTL.__Global.VarTypeEx( value ) == 2 ||
                     LorlaRel.RTL.__Global.VarTypeEx( value ) == 3 )
              {
                var s = value as string ;
                var t = new StringBuilder() ;
                bool was = false ;
                int i ;
                try {
                for ( i = 0 ; i <= LorlaRel.RTL.__Global.StringLast( s ) ; i++ )
                  switch( s[i] )
                  {
                    // Only '<' and '>' are escaped. The string is replaced only if one of them
                    // occurred.
                    case '<' : t.Append( "&lt;") ; was = true ; break ;
                    case '>' : t.Append( "&gt;") ; was = true ; break ;
                    default  : t.Append( s[i]) ;   break ;
                  }
                if ( was ) value = t.ToString() ;
                } finally {
                  object tObj = t ;
                  LorlaRel.RTL.__Global.FreeObject( ref tObj ) ;
                }
              }

            sb.Append( DRAROVEL_StringFormat.Format( fmt.ToString(),value) );
            // Format, name and statistic buffers are cleared after each placeholder. The SQL
            // buffer is already cleared after Prepare.
            fmt.Length = 0 ;
            dic.Length = 0 ;
            acc.Length = 0 ;

            c= NextChar( ref exp ) ;
          } // while
          result = sb.ToString() ;
      } finally {
        object obj ;
        obj = sb    ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = fmt   ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = dic   ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = sql   ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = acc   ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
        obj = query ; LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
      }
      return result;
    }

    /// <summary>
    /// Copies materials, textures, normals, part descriptors and vertex colours from one multipatch
    /// to another. Missing target containers are created first, so Assign always has an object to
    /// fill. A flag is set only for data the source actually has, so the target's existing flags
    /// are never cleared.
    /// </summary>
    internal static void CopyMultiPatchExtras(
      DRAROVEL_ShapeMultiPatch oSource,
      DRAROVEL_ShapeMultiPatch oTarget)
    {
      if (oTarget.__ml == null)
        oTarget.__ml = new DRAROVEL_Materials();

      if (oTarget.__tm == null)
        oTarget.__tm = new DRAROVEL_Textures();

      if (oTarget.__nm == null)
        oTarget.__nm = new DRAROVEL_Normals();

      if (oTarget.__pd == null)
        oTarget.__pd = new DRAROVEL_PartDescriptors();

      if (oSource.HasMaterials)
      {
        oTarget.__ml.Assign(oSource.Materials);
        oTarget.__materials = true;
      }

      if (oSource.HasTextures)
      {
        oTarget.__tm.Assign(oSource.Textures);
        oTarget.__textures = true;
      }

      if (oSource.HasNormals)
      {
        oTarget.__nm.Assign(oSource.Normals);
        oTarget.__normals = true;
      }

      if (oSource.HasPartDescriptors)
      {
        oTarget.__pd.Assign(oSource.PartDescriptors);
        oTarget.HasPartDescriptors = true;
      }

      if (oSource.HasVertexColors)
      {
        oTarget.__vc.Assign(oSource.VertexColors);
        oTarget.HasVertexColors = true;
      }
    }

    /// <summary>
    /// Native notice callback: each message is forwarded to the trace log under the libpq tag, and
    /// _data is not used.
    /// </summary>
    internal static unsafe void LibpqNoticeProcessor(void* _data, nint _message )
    {
      DRAROVEL_Logger.AsTrace(GIS_INI_LAYERSQL_CONNECTOR_LIBPQ, Utf8UnmanagedToString(_message)) ;
    }
    }
}
