/*
 * Translates Carto filter expressions, held as JSON arrays, into bracketed SQL-like filter text.
 * parseExpression reads the operator from element 0 and runs one branch per operator, each
 * building text from its operands. Nested arrays go back into parseExpression through getValueJSO,
 * so the translation is recursive. Property keys are read through getValueJSOgeoprops, which
 * accepts both the legacy bare-name form and the ["get", name] form and maps geometry-type keys to
 * GIS_SHAPE_TYPE. All methods are static and share no state, and operators with no branch are
 * logged as warnings and yield an empty string.
 */
using System;
using System.Runtime.CompilerServices;
using System.Diagnostics.CodeAnalysis;
using System.Resources;
using System.Windows.Forms;
using System.IO.Compression;
using System.Management;
using System.Drawing.Drawing2D;
using System.Device.Location;
using LorlaRel.RENNORIX;
using LorlaRel.RTL;
using EPSGTables;




namespace Internal{
    /// <summary>
    /// Extension for Carto converter (MML to DRAROVEL Style).
    /// </summary>


    internal class CartoExpressionParser {
        /// <summary>
        ///   Simple function (for use only with legacy Carto styles) 
        ///   to convert some Carto expression to DRAROVEL expresion.
        /// </summary>
        /// <param name="_jso">Carto object</param>
        /// <returns>DRAROVEL expression</returns>
        internal static String getValueJSO( DRAROVEL_JSONObject _jso ) {
            // Arrays are whole sub-expressions and are translated recursively; any other node is a
            // scalar and its text is used as it stands.
            if ( _jso.IsArray() ) {
                return parseExpression( _jso.AsArray ) ;
            } else {
                return _jso.Value() ;
            }
        }


        /// <summary>
        ///   Simple function (for use only with legacy Carto styles) 
        ///   to convert some Carto expression to DRAROVEL expresion.
        /// </summary>
        /// <param name="_jso">Carto object</param>
        /// <returns>DRAROVEL expression</returns>
        internal static String getValueJSOgeoprops( DRAROVEL_JSONObject _jso ) {
            String val ;

            if ( _jso.IsArray() ) {
                // Newer styles wrap the key as ["get", "class"], so element 1 holds the name or a
                // nested expression; e.g. ["get", "class"] yields class.
                if ( _jso.AsArray.Count > 1 ) {   // non-legacy
                    if ( _jso.AsArray[1].IsArray() ) {
                        val = parseExpression( _jso.AsArray[1].AsArray ) ;
                    } else {
                        val = _jso.AsArray[1].Value() ;
                    }
                } else if ( _jso.AsArray.Count > 0 ) { // legacy
                    val = _jso.AsArray[0].Value() ;
                } else {
                    val = "" ;
                }
            } else {
                val = _jso.Value() ;
            }

            // Both key spellings are rewritten to the single field name GIS_SHAPE_TYPE, whichever
            // form they came in, e.g. ["geometry-type"] also becomes GIS_SHAPE_TYPE.
            if ( ( val == "$type" ) || ( val == "geometry-type" ) ) {
                val = "GIS_SHAPE_TYPE" ;
            }

            return val ;
        }

        /// <summary>
        /// Parse Carto expression (for use only with legacy Carto styles) 
        /// to convert metadata to DRAROVEL expresion
        /// </summary>
        /// <param name="_jsa">Carto expression</param>
        /// <returns>DRAROVEL expression</returns>
        public static String parseExpression(   DRAROVEL_JSONArray _jsa 
                                            ) {
            String   ret ;
            String   operand ;
            int      i ;
            int      j ;
            int      k ;
            int      n ;
            // tab collects the translated operands of the current branch and tao the per-pair
            // clauses of a long match; both start empty and are resized inside the branch that
            // uses them.
            String[] tab = { } ;
            String[] tao = { } ;
            String   val, ver, ini ;
            bool     bb ;
            DRAROVEL_JSONArray v ;


            ret = "" ;

            // A null or empty array has no operator, so the result is an empty string.
            if ( _jsa == null ) {
                return ret ;
            }

            if ( _jsa.Count == 0 ) {
                return ret ;
            }

            // Element 0 is the operator; each branch below reads its operands from position 1
            // onward and returns at once.
            operand = _jsa [ 0 ].Value() ;
            
            if ( operand == "all" || operand == "any" || operand == "none" ) {
                // Every operand after the operator becomes one parenthesised condition: ["all", A,
                // B] gives (A) AND (B), ["any", A, B] gives (A) OR (B), and ["none", A, B] gives
                // NOT (A) AND NOT (B). With no operands tab is empty and the result stays empty.
                n = _jsa.Count - 1 ;
                Array.Resize(ref tab, n );

                for ( i = 1 ; i <= _jsa.Count - 1 ; i++ ) {
                    tab[i - 1] = getValueJSO( _jsa[i] ) ;
                }

                if ( tab != null ) {
                    if ( tab.Length > 0 ) {
                        if ( operand == "all" ) {
                            ret = LorlaRel.RTL.__Global.Format("(%s)", new object[] {
                                String.Join(") AND (", tab) }
                            ) ;
                        } else if ( operand == "any" ) {
                            ret = LorlaRel.RTL.__Global.Format("(%s)", new object[] {
                                string.Join(") OR (", tab) }
                            ) ;
                        } else if ( operand == "none" ) {
                            ret = LorlaRel.RTL.__Global.Format("NOT (%s)", new object[] {
                                string.Join(") AND NOT (", tab) }
                            ) ;
                        }
                    }
                }

                return ret ;

            } else if ( operand == "==" || operand == "!=" ||
                        operand == ">=" || operand == ">"  ||
                        operand == "<=" || operand == "<"     
                      ) {
                // == and != are rewritten to = and <>, and the other comparisons pass through;
                // e.g. ["==", ["get","class"], "road"] yields [class] = followed by road as quoted
                // by QuotedStr. The right side is quoted in every case, numbers included.
                if ( operand == "==" ) {
                    operand = "=" ;
                } else if ( operand == "!=" ) {
                    operand = "<>" ;
                }
                ret = LorlaRel.RTL.__Global.Format("[%s] %s %s", new object[] {
                    getValueJSOgeoprops( _jsa[ 1 ] ),
                    operand,
                    LorlaRel.RTL.__Global.QuotedStr( getValueJSOgeoprops( _jsa[ 2 ] ) ) }
                ) ;
                
                return ret ;

            } else if ( operand == "!" ) {
                // Negation wraps the translated operand, e.g. ["!", ["has","name"]] gives NOT
                // ([name] IS NOT NULL).
                ret = "NOT (" + 
                    getValueJSO( _jsa[ 1 ] ) + ")" ;

                return ret ;

            } else if ( operand == "has" ) {
                // has and !has only test whether the property is present, giving [name] IS NOT
                // NULL or [name] IS NULL.
                ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;
                ret = LorlaRel.RTL.__Global.Format( "[%s] IS NOT NULL", new object[] { ver } ) ;

                return ret ;

            } else if ( operand == "!has" ) {
                ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;
                ret = LorlaRel.RTL.__Global.Format( "[%s] IS NULL", new object[] { ver } ) ;

                return ret ;

            } else if ( operand == "in" || operand == "!in" ) {
                // Element 1 is the key and every later element is a candidate value, quoted and
                // comma-joined; ["in", "class", "a", "b"] gives [class] IN (...) with the two
                // quoted values. For !in the added IS NULL test also lets rows without the key
                // pass.
                ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;
                n = _jsa.Count - 2 ;
                Array.Resize(ref tab, n );

                for ( i = 2 ; i <= _jsa.Count - 1 ; i++ ) {
                    tab[ i - 2] = LorlaRel.RTL.__Global.QuotedStr(
                        getValueJSO( _jsa[ i ] )
                    ) ;
                }

                if ( operand == "in" ) {
                    ret = LorlaRel.RTL.__Global.Format("[%s] IN (%s)", new object[] {
                        ver,
                        String.Join(", ", tab) }
                    ) ;
                } else {
                    ret = LorlaRel.RTL.__Global.Format("([%s] IS NULL OR [%s] NOT IN (%s))", new object[] {
                        ver,
                        ver,
                        String.Join(", ", tab) }
                    ) ;
                }

                return ret ;

            } else if ( operand == "get" ) {
                // get on its own yields just the property name, without brackets.
                ret = getValueJSOgeoprops( _jsa[ 1 ] ) ;

                return ret ;

            } else if ( operand == "match" ) {
                // A five-element match is read as [match, key, labels, output, fallback]; when
                // both outputs read True or False, it collapses into a single membership test on
                // the key.
                if ( _jsa.Count == 5 ) {
                    val = getValueJSO( _jsa[ 3 ] ) ;
                    ini = getValueJSO( _jsa[ 4 ] ) ;
                    if ( ( ( val == "True" ) || ( val == "False" ) ) &&
                         ( ( ini == "True" ) || ( ini == "False" ) )
                       ) {
                        ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;
                        if ( _jsa[ 2 ].IsArray() ) {
                            v = _jsa[ 2 ].AsArray ;
                            n = v.Count ;
                            Array.Resize(ref tab, n );

                            for ( i = 0 ; i <= v.Count - 1 ; i++ ) {
                                tab[ i] = LorlaRel.RTL.__Global.QuotedStr(
                                    getValueJSO( v[ i ] )
                                ) ;
                            }
                        } else {
                            Array.Resize(ref tab, 1 );
                            tab[ 0 ] = LorlaRel.RTL.__Global.QuotedStr(
                                getValueJSO( _jsa[ 2 ] )
                            ) ;
                        }

                        // Only output False with fallback True turns the test into <> or NOT IN;
                        // e.g. ["match", ["get","k"], ["a","b"], false, true] gives [k] NOT IN
                        // (...), while true/false gives [k] IN (...). A single label uses = or <>
                        // instead of a one-item list.
                        bb = ( val == "False" ) && ( ini == "True" ) ;
                        if ( bb ) {
                            if ( tab.Length == 1) {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] <> %s", new object[] { ver, tab[ 0 ] } ) ;
                            } else {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] NOT IN (%s)", new object[] { ver, String.Join(", ", tab) } ) ;
                            }
                        } else {
                            if ( tab.Length == 1) {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] = %s", new object[] { ver, tab[ 0 ] } ) ;
                            } else {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] IN (%s)", new object[] { ver, String.Join(", ", tab) } ) ;
                            }
                        }
                    } else {
                        // With a non-boolean output the same membership test is built, and then
                        // the text of each non-boolean output is appended with AND.
                        ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;
                        if ( _jsa[ 2 ].IsArray() ) {
                            v = _jsa[ 2 ].AsArray ;
                            n = v.Count ;
                            Array.Resize(ref tab, n );

                            for ( i = 0 ; i <= v.Count - 1 ; i++ ) {
                                tab[ i] = LorlaRel.RTL.__Global.QuotedStr(
                                    getValueJSO( v[ i ] )
                                ) ;
                            }
                        } else {
                            Array.Resize(ref tab, 1 );
                            tab[ 0 ] = LorlaRel.RTL.__Global.QuotedStr(
                                getValueJSO( _jsa[ 2 ] )
                            ) ;
                        }

                        bb = ( val == "False" ) && ( ini == "True" ) ;
                        if ( bb ) {
                            if ( tab.Length == 1) {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] <> %s", new object[] { ver, tab[ 0 ] } ) ;
                            } else {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] NOT IN (%s)", new object[] { ver, String.Join(", ", tab) } ) ;
                            }
                        } else {
                            if ( tab.Length == 1) {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] = %s", new object[] { ver, tab[ 0 ] } ) ;
                            } else {
                                ret = LorlaRel.RTL.__Global.Format( "[%s] IN (%s)", new object[] { ver, String.Join(", ", tab) } ) ;
                            }
                        }
                        if ( !( val == "True" || val == "False" ) ) {
                            ret += " " + "AND" + " " + val ;
                        }
                        if ( !( ini == "True" || ini == "False" ) ) {
                            ret += " " + "AND" + " " + ini ;
                        }
                    }
                } else {
                    // Longer match forms are read as label/output pairs starting at index 2, and
                    // outputs at odd positions are never read. n = (Count - 2) / 2 slots are
                    // reserved; e.g. seven elements give n = 2, and the loop visits labels at 2
                    // and 4 because it stops before the last two elements.
                    ver = getValueJSOgeoprops( _jsa[ 1 ] ) ;

                    j = 2 ;
                    i = 0 ;

                    n = (_jsa.Count - 2) / 2  ;
                    Array.Resize(ref tao, n );

                    // Each label becomes one parenthesised clause and the clauses are ORed, e.g.
                    // labels ["a","b"] then "c" give ([k] IN (...)) OR ([k] = ...).
                    for ( ; j < _jsa.Count - 2 ; j += 2 ) {
                        if ( _jsa[ j ].IsArray() ) {
                            v = _jsa[ j ].AsArray ;

                            n = v.Count ;
                            Array.Resize(ref tab, n );

                            for ( k = 0 ; k <= v.Count - 1 ; k++ ) {
                                tab[ k] = LorlaRel.RTL.__Global.QuotedStr(
                                    getValueJSO( v[ k ] )
                                ) ;
                            }
                            if ( tab.Length == 1 ) {
                                tao[ i ] = LorlaRel.RTL.__Global.Format("([%s] = %s)", new object[] {
                                    ver, tab[ 0 ] }
                                    ) ;
                            } else {
                                tao[ i ] = LorlaRel.RTL.__Global.Format("([%s] IN (%s))", new object[] {
                                    ver,
                                    String.Join(", ", tab) }
                                    ) ;
                            }
                        } else {
                            // A scalar label is quoted and compared by equality.
                            val = LorlaRel.RTL.__Global.QuotedStr(
                                getValueJSO( _jsa[ j ] )
                                ) ;

                            if ( !( val == "True" || val == "False" ) ) {
                                tao[ i ] = LorlaRel.RTL.__Global.Format("([%s] = %s)", new object[] {
                                    ver, val }
                                    ) ;
                            }
                        }
                        // i counts pairs and indexes tao separately from j, which steps two
                        // elements at a time.
                        i += 1 ;
                    }

                    ret = String.Join(" OR ", tao) ;
                }
        
                return ret ;
                
            } else if ( operand == "coalesce" ) {
                // coalesce keeps only its first argument, translated as a nested expression, and
                // drops the rest; to-string, number and case below follow the same rule.
                ret = parseExpression( _jsa [1].AsArray ) ;
                
                return ret ;

            } else if ( operand == "to-string" ) {
                ret = parseExpression( _jsa [1].AsArray ) ;
        
                return ret ;

            } else if ( operand == "abs" ) {
                // The operator's own name is upper-cased into the function name, so ["abs", X]
                // gives ABS(X).
                ver = getValueJSOgeoprops( _jsa[ 0 ] ) ;
                ret = LorlaRel.RTL.__Global.Format( "%s(%s)", new object[] {
                    LorlaRel.RTL.__Global.UpperCase( ver ),
                    getValueJSO( _jsa[ 1 ] ) }
                    ) ;

                return ret ;

            } else if ( operand == "number" ) {
                ret = parseExpression( _jsa[ 1 ].AsArray ) ;
                
                return ret ;

            } else if ( operand == "step" ) {
                // step's operands start at index 2; the first nested array found there is
                // translated and the scalar elements before it are skipped, and if there is no
                // array the result stays empty.
                i = 2 ;
                while ( ( i < _jsa.Count ) && !( _jsa[ i ].IsArray() ) ) {
                    i += 1 ;
                }

                if ( i < _jsa.Count ) {
                    ret = parseExpression( _jsa[i].AsArray ) ;
                }

                return ret ;

            } else if ( operand == "case" ) {
                ret = parseExpression( _jsa[ 1 ].AsArray ) ;

                return ret ;

            } else if ( operand == "literal" ) {
                // literal yields its argument's text, or the argument's translation if it is an
                // array.
                ret = getValueJSO( _jsa[ 1 ] ) ;

                return ret ;

            } else if ( operand == "-" ) {
                // Only binary subtraction is handled. A nested right operand returns its
                // translation in place of a difference; otherwise both scalars are parsed and
                // subtracted, e.g. ["-", "10", "2.5"] gives 7.5 as text. Any other arity returns
                // an empty string.
                if ( _jsa.Count == 3 ) {
                    val = getValueJSO( _jsa[ 1 ] ) ;
                    ver = getValueJSO( _jsa[ 2 ] ) ;
                    if ( _jsa[ 2 ].IsArray() )  {
                        ret = ver;
                    } else {
                        ret = LorlaRel.RTL.__Global.DotFloatToStr(
                            LorlaRel.RTL.__Global.DotStrToFloat(
                                val ) - LorlaRel.RTL.__Global.DotStrToFloat( ver ) );
                    }
                }

                return ret ;

            } else {
                // An operator with no branch above is logged together with the whole array, and it
                // contributes an empty string to any enclosing expression.
                DRAROVEL_Logger.AsWarning( "ParseExpression untested case",
                    LorlaRel.RTL.__Global.Format( "%s in %s", new object[] {
                        operand, 
                        _jsa.ToString() }
                    )
                );
                return "";
            }
        }
    }
}
