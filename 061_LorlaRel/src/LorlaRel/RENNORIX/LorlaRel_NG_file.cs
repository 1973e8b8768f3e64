/*
 * Reads a map project XML tree into layer, canvas and legend objects, looks up localized strings,
 * and provides the building blocks for evaluating query expressions. T_Qgis.readXML builds the
 * canvas and legend, then T_projectlayers, which creates one T_maplayer per "maplayer" child and
 * keys it by Id. T_LoadFromStringList resolves keys against a name=value list and collects missing
 * keys, which it writes to a file when the object is destroyed. On the query side, a T_LikeParser
 * must be set up with Prepare before Parse is called. T_LikeList holds prepared parsers, and
 * T_CompiledList, T_FieldList and T_StatList keep T_SqlItem entries in index-aligned lists.
 */
using System;
using System.IO;
using System.Windows.Forms;
using System.Runtime.InteropServices ;
using System.Runtime.CompilerServices ;
using LorlaRel.RTL;
using LorlaRel.XML;

namespace LorlaRel.RENNORIX
{
    #region Project

    internal partial class T_maplayer        : T_srs
    {
        internal String ftype ;
        internal String fid ;
        internal String fdatasource ;
        internal String fpath ;
        /// <summary>
        /// Set only when the datasource has exactly three '|' segments: it holds the text after the
        /// first '=' of the third segment, with "!=" rewritten as "&lt;&gt;". It is "" when the
        /// datasource has no '|'.
        /// </summary>
        internal String fscope ;
        internal String flayername ;
        internal T_QStyle fstyle ;
        /// <summary>
        /// fminscale and fmaxscale are both 0 unless hasScaleBasedVisibilityFlag is exactly "1".
        /// </summary>
        internal double fminscale ;
        internal double fmaxscale ;
        internal String fgeometry ;
        internal String flabelfield ;
        internal Boolean fhaslabel ;
        internal T_labelattrs flabelattrs ;
        /// <summary>
        /// Stored as 100 minus the XML layerTransparency value, so 30 in the XML gives 70. A
        /// missing node gives 100, and non-numeric text also gives 100 because StrToIntDef falls
        /// back to 0.
        /// </summary>
        internal int ftransparency ;

        /// <summary>
        /// Only assigned when the layer has a "pipe" child; otherwise it stays null.
        /// </summary>
        internal T_raster fraster ;

        /// <summary>
        /// Splits fdatasource at '|' using the tokenizer (a single quote is also passed to it) and
        /// sets fpath and fscope. readXML must assign fdatasource before calling this.
        /// </summary>
        internal void parseDatasource()
        {
            if (LorlaRel.RTL.__Global.Pos( "|", fdatasource )>=0)
            {
                DRAROVEL_Tokenizer sl = new DRAROVEL_Tokenizer() ;
                try
                {
                    sl.ExecuteEx( fdatasource, '|', '\'' ) ;

                    // The first segment is always the path, for example "roads.shp" from
                    // "roads.shp|layerid=0|subset=kind!=2".
                    fpath = sl.Result[0] ;
                    if (sl.Result.Count == 3)
                    {
                        fscope = sl.Result[2] ;
                        // Keeps what follows the first '=', so "subset=kind!=2" becomes "kind!=2"
                        // and then "kind<>2". With no '=', Pos yields -1, copying starts at 0 and
                        // the whole segment is kept.
                        fscope = LorlaRel.RTL.__Global.Copy( fscope, LorlaRel.RTL.__Global.Pos( "=", fscope ) +1, ( fscope == null ? 0 : fscope.Length ) ) ;
                        fscope = LorlaRel.RTL.__Global.StringReplace( fscope, "!=", "<>", 1 ) ;
                    }
                }
                finally
                {
                   // Runs even when ExecuteEx throws, so the tokenizer is released on every path.
                   object obj = sl ;
                   LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                   sl = (DRAROVEL_Tokenizer)obj ;
                }
            }
            else
            {
                // Without a '|' the whole datasource is the path and there is no scope filter.
                fpath = fdatasource ;
                fscope = "" ;
            }
        }

        /// <summary>
        /// Fills every field from a maplayer node. Style children are checked in a fixed order, so
        /// when several exist the later one replaces the earlier: graduatedsymbol beats
        /// uniquevalue, which beats singlesymbol, which beats renderer-v2.
        /// </summary>
        public void readXML( IXMLNode _node )
        {
            if (LorlaRel.RTL.__Global.VarToString( _node["hasScaleBasedVisibilityFlag"] ) == "1")
            {
                fminscale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( _node["minimumScale"] ) ) ;
                fmaxscale = LorlaRel.RTL.__Global.DotStrToFloat( LorlaRel.RTL.__Global.VarToString( _node["maximumScale"] ) ) ;
            }
            else
            {
                fminscale = 0 ;
                fmaxscale = 0 ;
            }

            fgeometry = LorlaRel.RTL.__Global.VarToString( _node["geometry"] ) ;
            ftype = LorlaRel.RTL.__Global.VarToString( _node["type"] ) ;
            fid = _node.ChildNodes.FindNode( "id" ).Text ;
            fdatasource = _node.ChildNodes.FindNode( "datasource" ).Text ;

            // Must come after fdatasource is read, because it splits that value into fpath and
            // fscope.
            parseDatasource() ;

            flayername = _node.ChildNodes.FindNode( "layername" ).Text ;
            // parseSrs is inherited from T_srs and reads the layer's "srs" child.
            parseSrs( _node.ChildNodes.FindNode( "srs" ) ) ;

            IXMLNode node ;

            node = _node.ChildNodes.FindNode( "renderer-v2" ) ;
            if (node != null)
            {
                fstyle = new T_QStyle( LorlaRel.RTL.__Global.VarToString( node["type"] ) ) ;
                fstyle.readXML( node ) ;
            }

            node = _node.ChildNodes.FindNode( "singlesymbol" ) ;
            if (node != null)
            {
                fstyle = new T_QStyle( "singlesymbol" ) ;
                fstyle.readXML( node ) ;
            }

            node = _node.ChildNodes.FindNode( "uniquevalue" ) ;
            if (node != null)
            {
                fstyle = new T_QStyle( "uniquevalue" ) ;
                fstyle.readXML( node ) ;
            }

            node = _node.ChildNodes.FindNode( "graduatedsymbol" ) ;
            if (node != null)
            {
                fstyle = new T_QStyle( "graduatedsymbol" ) ;
                fstyle.readXML( node ) ;
            }

            node = _node.ChildNodes.FindNode( "layerTransparency" ) ;
            if (node != null)
            {
                ftransparency = 100 - LorlaRel.RTL.__Global.StrToIntDef( node.Text, 0 ) ;
            }
            else
            {
                ftransparency = 100 ;
            }

            // Labels are switched on by a "label" child whose text is exactly "1". When that child
            // is absent, the mere presence of a "labeling" child switches them on.
            node = _node.ChildNodes.FindNode( "label" ) ;
            if (node != null)
            {
                if (node.Text == "1")
                    fhaslabel = true ;
                else
                    fhaslabel = false ;
            }
            else
            {
                fhaslabel = false ;
                node = _node.ChildNodes.FindNode( "labeling" ) ;
                if (node != null)
                {
                    fhaslabel = true ;
                }
            }
            if (fhaslabel)
            {
                node = _node.ChildNodes.FindNode( "labelfield" ) ;
                if (node != null)
                {
                    flabelfield = node.Text ;
                }

                // If both labelattributes and labeling exist, the labeling settings replace these
                // attributes and also overwrite flabelfield with their FieldName.
                node = _node.ChildNodes.FindNode( "labelattributes" ) ;
                if (node != null)
                {
                    flabelattrs = new T_labelattrs() ;
                    flabelattrs.readXML( node ) ;
                }

                node = _node.ChildNodes.FindNode( "labeling" ) ;
                if (node != null)
                {
                    flabelattrs = new T_labelattrs() ;
                    flabelattrs.readXML( node.ChildNodes["settings"] ) ;
                    flabelfield = flabelattrs.FieldName ;
                }
            }
            else
            {
                // With labels still off, customproperties can switch them on through the Enabled
                // flag of the attributes it loads. An attrs object left from an earlier readXML
                // call is reused rather than replaced.
                node = _node.ChildNodes.FindNode( "customproperties" ) ;
                if (node != null)
                {
                    if (flabelattrs == null)
                        flabelattrs = new T_labelattrs() ;
                    flabelattrs.readXML( node ) ;
                    fhaslabel = flabelattrs.Enabled ;
                }
            }

            node = _node.ChildNodes.FindNode( "pipe" ) ;
            if (node != null)
            {
                fraster = new T_raster() ;
                fraster.readXML( node ) ;
            }
        }

        //<!PROPERTIES>
        public String LayerType
        {
            get
            {
                return ftype ;
            }
        }
        public String Id
        {
            get
            {
                return fid ;
            }
        }
        public String DataSource
        {
            get
            {
                return fdatasource ;
            }
        }
        public String LayerName
        {
            get
            {
                return flayername ;
            }
        }
        /// <summary>
        /// Null when the layer node had none of the four style children.
        /// </summary>
        public T_QStyle Style
        {
            get
            {
                return fstyle ;
            }
        }
        public String Scope
        {
            get
            {
                return fscope ;
            }
        }
        public String Path
        {
            get
            {
                return fpath ;
            }
        }
        public double MinScale
        {
            get
            {
                return fminscale ;
            }
        }
        public double MaxScale
        {
            get
            {
                return fmaxscale ;
            }
        }
        public String Geometry
        {
            get
            {
                return fgeometry ;
            }
        }
        public String LabelField
        {
            get
            {
                return flabelfield ;
            }
        }
        public Boolean HasLabel
        {
            get
            {
                return fhaslabel ;
            }
        }
        public T_labelattrs LabelAttrs
        {
            get
            {
                return flabelattrs ;
            }
        }
        /// <summary>
        /// This is 100 minus the XML layerTransparency value, not the raw value.
        /// </summary>
        public int Transparency
        {
            get
            {
                return ftransparency ;
            }
        }
        public T_raster Raster
        {
            get
            {
                return fraster ;
            }
        }
    }
    /// <summary>
    /// Holds the project's map layers keyed by their Id.
    /// </summary>
    internal class T_projectlayers
    {
        internal TDictionary<String,T_maplayer> flayers ;

        /// <summary>
        /// Replaces the dictionary on every call and reads only children named "maplayer". If
        /// readXML or Add throws for a layer, that layer is freed and skipped, and loading
        /// continues with the next child.
        /// </summary>
        public void readXML( IXMLNode _node )
        {
            flayers = new TDictionary<String, T_maplayer>() ;

            T_maplayer cur_map;
            IXMLNode child;

            for (int i = (0) ; i <= (_node.ChildNodes.Count - 1) ; i++)
            {
                child = _node.ChildNodes[i];
                if (child.NodeName == "maplayer")
                {
                    cur_map = new T_maplayer() ;
                    try
                    {
                        cur_map.readXML( child ) ;
                        flayers.Add( cur_map.Id, cur_map ) ;
                    }
                    catch(Exception)
                    {
                        object obj = cur_map ;
                        LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                        cur_map = (T_maplayer)obj ;
                    }
                }
            }
        }

        //<!PROPERTIES>
        public TDictionary<String,T_maplayer> Layers
        {
            get
            {
                return flayers ;
            }
        }
    }
    internal class T_Qgis
    {
        internal T_projectlayers fprojectlayers ;
        internal T_mapcanvas fmapcanvas ;
        internal T_legend flegend ;

        /// <summary>
        /// Creates the canvas, legend and layer list afresh on each call. The "mapcanvas", "legend"
        /// and "projectlayers" children are each passed straight to their readers.
        /// </summary>
        public void readXML( IXMLNode _node )
        {
            fmapcanvas = new T_mapcanvas() ;
            fmapcanvas.readXML( _node.ChildNodes.FindNode( "mapcanvas" ) ) ;

            flegend = new T_legend() ;
            flegend.readXML( _node.ChildNodes.FindNode( "legend" ) ) ;

            fprojectlayers = new T_projectlayers() ;
            fprojectlayers.readXML( _node.ChildNodes.FindNode( "projectlayers" ) ) ;
        }

        //<!PROPERTIES>
        public T_mapcanvas MapCanvas
        {
            get
            {
                return fmapcanvas ;
            }
        }
        public T_projectlayers ProjectLayers
        {
            get
            {
                return fprojectlayers ;
            }
        }
        public T_legend Legend
        {
            get
            {
                return flegend ;
            }
        }
    }
    #endregion

    #region CS Header

    /// <summary>
    /// Wraps a localized-notification delegate in an object so it can be stored or passed around as
    /// a reference.
    /// </summary>
    internal class T_LocalizedNotificationObj
    {
        public DRAROVEL_LocalizedNotificationProc Prc;
    }

    #endregion

    #region XML Header

    /// <summary>
    /// Supplies localized strings from a name=value string list. When an error path is given, it
    /// also records the keys that had no translation.
    /// </summary>
    internal class T_LoadFromStringList : DRAROVEL_ObjectDisposable
    {
        internal TStringList lstStrings ;
        internal TStringList errStrings ;
        internal String errPath ;

        /// <summary>
        /// Only when recording is enabled: deletes any previous error file and writes a new one
        /// only if at least one key was missing. A run with no misses therefore leaves no file
        /// behind.
        /// </summary>
        protected internal override void  doDestroy()
        {
            if (errStrings != null)
            {
                LorlaRel.RTL.__Global.DeleteFile( errPath ) ;

                if (errStrings.Count > 0)
                    errStrings.SaveToFile( errPath ) ;

                object obj = errStrings ;
                LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
                errStrings = (TStringList)obj ;
            }

            base.doDestroy() ;
        }

        /// <summary>
        /// An empty _errpath leaves errStrings null, which turns off recording of missing keys. The
        /// list itself is kept by reference, not copied.
        /// </summary>
        public T_LoadFromStringList(
            TStringList _lst,
            String _errpath
        )
        {
            lstStrings = _lst ;
            errStrings = null ;

            if (!LorlaRel.RTL.__Global.IsStringEmpty( _errpath ))
            {
                errPath = _errpath ;
                errStrings = new TStringList() ;
            }
        }

        /// <summary>
        /// A non-empty value for _key replaces _original after decoding. Otherwise _original is
        /// left unchanged and, when recording, "key=encodedOriginal" is appended; repeated misses
        /// for the same key are appended each time.
        /// </summary>
        public void GetLocalizedString(
           ref String _original,
           String _key
        )
        {
            String val = lstStrings.get_Values( _key )  ;
            if (!LorlaRel.RTL.__Global.IsStringEmpty( val ))
            {
                _original = fromStrEnc( val ) ;
            }
            else
                if (errStrings != null)
                    errStrings.Add( _key + "=" + toStrEnc( _original ) ) ;
        }

        /// <summary>
        /// A two-state decoder, where st 1 means the previous character was a backslash. "\n"
        /// becomes a single carriage return, any other backslash pair such as "\t" is kept as both
        /// characters, and a trailing lone backslash is kept.
        /// </summary>
        internal static String fromStrEnc(
            String _str
        )
        {
            int i ;
            int st ;
            char c ;
            String res ;

            res = "" ;
            st = 0 ;

            for (i = (0) ; i <= (LorlaRel.RTL.__Global.StringLast( _str )) ; i++)
            { 
                c = _str[i] ;
                switch (st)
                {
                    case 0 :
                        {
                            if (c == '\\')
                                st = 1 ;
                            else
                                res += c ;
                        } break ;

                    case 1 :
                        {
                            if (c == 'n')
                            {
                                res += "\r" ;
                                st = 0 ;
                            }
                            else
                            {
                                res += "\\" + c ;
                                st = 0 ;
                            }
                        } break ;
                }
            }

            // A string ending in a single backslash would otherwise lose it.
            if (st == 1)
                res += "\\" ;

            return res ;
        }

        /// <summary>
        /// The inverse of fromStrEnc: a carriage return becomes "\n" and line feeds are dropped. So
        /// "a\r\nb" encodes to "a\nb" and decodes back to "a\rb".
        /// </summary>
        internal static string toStrEnc(
            String _str
        )
        {
            int i ;
            String res ;

            res = "" ;

            for (i = (0) ; i <= (LorlaRel.RTL.__Global.StringLast( _str )) ; i++)
            {
                switch (_str[i])
                {
                    case '\r' :
                        {
                            res += "\\n" ;
                        } break ;
                    case '\n' :
                        {
                        } break ;
                    default:
                        {
                            res += _str[i];
                        } break;
                }
            }

            return res ;
        }
    }

    #endregion

    #region Query header

    /// <summary>
    /// Matches SQL LIKE patterns with '_' and '%' using bit-parallel state. Bit k, counted from the
    /// most significant bit, stands for pattern position k, and a zero bit means "active/allowed",
    /// the inverse of the usual convention.
    /// </summary>
    internal class T_LikeParser
    {
        /// <summary>
        /// One mask per UTF-16 code unit. A zero at bit k means that character may fill pattern
        /// position k.
        /// </summary>
        internal uint[] charVect ;
        internal uint   stateVal ;
        /// <summary>
        /// Zero bits mark positions followed by '%'; a state that is active there stays active
        /// while any characters are consumed.
        /// </summary>
        internal uint	wildMask ;
        /// <summary>
        /// Has a single one bit at the last pattern position, so (state &amp; endMask) == 0 means
        /// the whole pattern has been matched.
        /// </summary>
        internal uint	endMask ;

        /// <summary>
        /// Returns all ones except a zero at bit _bit counted from the most significant bit, so 0
        /// gives 0x7FFFFFFF and 1 gives 0xBFFFFFFF.
        /// </summary>
        internal static uint ShiftZeroLeft(
            int _bit
        )
        {
            return unchecked( ~( (uint)0x80000000 >> _bit ) ) ;
        }

        /// <summary>
        /// Rebuilds every mask from scratch, so one parser can be re-prepared. Pattern characters
        /// take positions 1, 2, 3 and so on. '%' uses no position; it only marks the previous
        /// position in wildMask, and a leading '%' marks position 0, the start state.
        /// </summary>
        public void Prepare(
            String _pattern
        )
        {
            int i ;
            uint cMask ;
            int bit ;

            for (i = (0) ; i <= (65535) ; i++)
                charVect[i] = 0xFFFFFFFF ;

            cMask = 0xFFFFFFFF ;
            wildMask = 0xFFFFFFFF ;
            charVect[(int)'_'] = charVect[(int)'_'] & ShiftZeroLeft( 0 ) ;

            bit = 1 ;
            i = -1 ;

            while (i < LorlaRel.RTL.__Global.StringLast( _pattern ))
            {
                i++ ;
                switch (_pattern[i])
                {
                    case '_' :
                        {
                            cMask &= ShiftZeroLeft( bit ) ;
                        } break ;

                    // The continue skips bit++, so '%' consumes no pattern position.
                    case '%' :
                        {
                            wildMask &= ShiftZeroLeft( bit - 1 ) ;
                            continue ;
                        }

                    default:
                        {
                            charVect[(int)_pattern[i]] = charVect[(int)_pattern[i]] & ShiftZeroLeft( bit ) ;
                        } break;
                }

                bit++ ;
            }

            // For "A_C", positions 1 to 3 are used, bit ends at 4, and endMask has only position 3
            // set.
            endMask = ~ShiftZeroLeft( bit - 1 ) ;

            // Clears each '_' position in every character's mask, so any character can fill those
            // positions.
            if ( cMask != 0xFFFFFFFF )
            {
                for (i = (0) ; i <= (65535) ; i++)
                    charVect[i] = charVect[i] & cMask ;
            }
        }

        /// <summary>
        /// Uppercases the text, so patterns must already be uppercase, as T_LikeList ensures. Null
        /// input returns false, and so does an empty string, because the loop never runs.
        /// </summary>
        public Boolean Parse(
             object _text
        )
        {
            int i;
            uint val1;
            uint val2;
            String st ;
            Boolean result ;

            result = false ;

            if (LorlaRel.RTL.__Global.VarIsNull( _text ))
                return result ;

            st = LorlaRel.RTL.__Global.UpperCase( LorlaRel.RTL.__Global.VarToString( _text ) ) ;

            stateVal = 0x7FFFFFFF;

            for (i = 0 ; i <= LorlaRel.RTL.__Global.StringLast( st ); i ++)
            {
                // Shifting right advances each active position by one and refills position 0 with
                // zero. The OR then keeps only the positions the current character may fill. For
                // "A_C" against "ABC", the active position moves 1, 2, 3, which is the end
                // position, so the result is true.
                val1 = ( (stateVal >> 1) | charVect[(int) st[ i ] ] );
                // Positions marked in wildMask survive from the previous state; ANDing the
                // inverted masks forms the union of active positions.
                val2 = stateVal | wildMask;
                stateVal = val1 & val2;

                // No position is active, so no continuation can match.
                if (stateVal == 0xFFFFFFFF)
                    return result ;

                // A match counts only if the end position is active after the final character.
                if ( ( (stateVal & endMask) == 0) && ( i == LorlaRel.RTL.__Global.StringLast( st ) ) )
                {
                    result = true;
                    return result ;
                }
            }  

            return result ;
        }

        public T_LikeParser()
        {
            charVect = new uint[65536] ;
        }
    }

    /// <summary>
    /// Binds a name to a delegate that computes a function value.
    /// </summary>
    internal class T_FunctionParser
    {
        internal String fncName;
        internal T_FunctionDelegate fncMethod;

        public void Prepare(
            String                _name,
            T_FunctionDelegate  _method
        )
        {
            fncName = _name;
            fncMethod = _method;
        }

        /// <summary>
        /// Returns NaN without calling the delegate when the first argument is null, so _arg needs
        /// at least one element.
        /// </summary>
        public object Calculate(
            object[] _arg,
            int _count
        )
        {
            if (!LorlaRel.RTL.__Global.VarIsNull( _arg[0] ))
                return fncMethod( _arg, _count ) ;
            else
                return double.NaN ;
        }
    }

    /// <summary>
    /// One token or value of a compiled query: its kind, its payload, and an integer Tag.
    /// </summary>
    internal class T_SqlItem
    {
        public T_SqlItemType ItemType ;
        public object Value ;
        public int Tag ;

        public T_SqlItem()
        {
            ItemType = T_SqlItemType.itUnknown ;
            Value =LorlaRel.RTL.__Global.Unassigned() ;
            Tag = 0 ;
        }

        /// <summary>
        /// Copies the fields one by one; Value keeps the same object reference.
        /// </summary>
        public T_SqlItem(
            T_SqlItem _val
        ) 
        {
            ItemType = _val.ItemType ;
            Value = _val.Value ;
            Tag = _val.Tag ;
        }

        public T_SqlItem(
            T_SqlItemType _itemtype,
            object _value
        ) 
        {
            ItemType = _itemtype ;
            Value = _value ;
            Tag = 0;
        }

        /// <summary>
        /// The lists below create placeholder entries with Tag -1 and an unassigned Value.
        /// </summary>
        public T_SqlItem(
            int _tag
        )
        {
            ItemType = T_SqlItemType.itUnknown ;
            Value =  LorlaRel.RTL.__Global.Unassigned() ;
            Tag = _tag ;
        }

        /// <summary>
        /// Stores the operator's ordinal as Value; Tag keeps its default of 0.
        /// </summary>
        public T_SqlItem(
            T_SqlOperator _val
         ) 
        {
            ItemType = T_SqlItemType.itOperator ;
            Value =__Global.Ord_SqlOperator( _val ) ;
        }
    }

    /// <summary>
    /// An ordered list of T_SqlItem that owns its internal list and frees it when destroyed.
    /// </summary>
    internal class T_CompiledList : DRAROVEL_Object
    {
        internal TList<T_SqlItem> objList ;

        internal T_SqlItem fget_Item(
            int _index
        )
        {
            return objList[_index] ;
        }

        internal int fget_Count(
        )
        {
            return objList.Count ;
        }

        protected internal override void doDestroy()
        {
            Clear() ;
            object obj = objList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            objList = (TList<T_SqlItem>)obj ;
            base.doDestroy() ;
        }

        public T_CompiledList()
        {
            objList = new TList<T_SqlItem>() ;
        }

        public new void Clear( 
        )
        {
            objList.Clear() ;
        }

        public Boolean IsEmpty(
        )
        {
            return Count <= 0 ;
        }

        public void Add(
            T_SqlItem _item
        )
        {
            objList.Add( _item ) ;
        }

        public void AddOperator(
            T_SqlOperator _val
        )
        {
            objList.Add( new T_SqlItem( _val ) ) ;
        }

        /// <summary>
        /// Last and DeleteLast use index Count - 1, so the list must not be empty when they are
        /// called.
        /// </summary>
        public T_SqlItem Last(
        )
        {
            return this[ Count - 1 ] ;
        }

        public void DeleteLast(
        )
        {
            objList.RemoveAt( Count - 1 ) ;
        }

        //<!PROPERTIES>

        [IndexerName("Items")]
        public T_SqlItem this[int _index]
        {
            get
            {
                return fget_Item(_index) ;
            }
        }
        public int Count
        {
            get
            {
                return fget_Count() ;
            }
        }
    }

    /// <summary>
    /// Unique field names with one T_SqlItem each. nameList and objList grow together, so the same
    /// index addresses both.
    /// </summary>
    internal class T_FieldList : DRAROVEL_Object
    {
        internal TStringList nameList ;
        internal TList<T_SqlItem> objList ;

        internal T_SqlItem fget_Item(
            int _index
        )
        {
            return objList[_index] ;
        }

        internal String fget_Name(
            int _index
        )
        {
            return nameList[_index] ;
        }

        internal int fget_Count(
        )
        {
            return objList.Count ;
        }

        internal void fset_Tag(
            int _index,
            int _value
        )
        {
            objList[_index].Tag = _value ;
        }

        internal void fset_Value(
            int _index,
            object _value
        )
        {
            objList[_index].Value = _value ;
        }

        public T_FieldList()
        {
            nameList = new TStringList() ;
            objList = new TList<T_SqlItem>() ;
        }

        protected internal override void  doDestroy()
        {
            object obj = nameList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            nameList = (TStringList)obj ;
            obj = objList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            objList = (TList<T_SqlItem>)obj ;

            base.doDestroy() ;
        }

        public new void Clear(
        )
        {
            nameList.Clear() ;
            objList.Clear() ;
        }
        
        /// <summary>
        /// A name already present returns its existing index and adds nothing. A new name gets a
        /// placeholder item with Tag -1.
        /// </summary>
        public int Add(
            String _name,
            DRAROVEL_SqlQueryBindFun _bind
        )
        {
            int index = nameList.IndexOf( _name ) ;
            if (index < 0)
            {
                index = nameList.Add(_name);
                objList.Add(new T_SqlItem(-1));
            }
            return index ;
        }

        //<!PROPERTIES>

        [IndexerName("Items")]
        public T_SqlItem this[int _index]
        {
            get
            {
                return fget_Item(_index) ;
            }
        }
        public String get_Names(
            int _index
        )
        {
            return fget_Name(_index) ;
        }
        public void set_Tags(
            int _index,
            int value
        )
        {
            fset_Tag( _index, value ) ;
        }
        public void set_Values(
            int _index,
            object value
        )
        {
            fset_Value( _index, value ) ;
        }
        public int Count
        {
            get
            {
                return fget_Count() ;
            }
        }

    }

    /// <summary>
    /// Named statistics, each with a source field and a value item, kept in three index-aligned
    /// lists.
    /// </summary>
    internal class T_StatList : DRAROVEL_Object
    {
        internal TStringList nameList ;
        internal TStringList fieldList ;
        internal TList<T_SqlItem> objList ;

        internal T_SqlItem fget_Item(
            int _index
        )
        {
            return objList[_index] ;
        }

        internal String fget_Name(
            int _index
        )
        {
            return nameList[_index] ;
        }

        internal String fget_Field(
            int _index
        )
        {
            return fieldList[_index] ;
        }

        internal int fget_Count(
            )
        {
            return objList.Count ;
        }

        internal void fset_Value(
            int _index,
            object _value
        )
        {
            objList[_index].Value = _value ;
        }

        public T_StatList()
        {
            nameList = new TStringList() ;
            fieldList = new TStringList() ;
            objList = new TList<T_SqlItem>() ;
        }

        protected internal override void  doDestroy()
        {
            object obj = nameList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            nameList = (TStringList)obj ;
            obj = fieldList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            fieldList = (TStringList)obj ;
            obj = objList ;
            LorlaRel.RTL.__Global.FreeObject( ref obj ) ;
            objList = (TList<T_SqlItem>)obj ;

            base.doDestroy() ;
        }

        public new void Clear(
        )
        {
            nameList.Clear() ;
            fieldList.Clear() ;
            objList.Clear() ;
        }

        /// <summary>
        /// All three lists grow together, so the index returned by fieldList.Add equals the name's
        /// index. A duplicate name returns the existing index and keeps the field it was first
        /// added with.
        /// </summary>
        public int Add(
            String _name,
            String _field
        )
        {
            int index = nameList.IndexOf( _name ) ;
            if (index < 0)
            {
                index = nameList.Add( _name ) ;
                index = fieldList.Add( _field ) ;
                objList.Add( new T_SqlItem( -1 ) ) ;
            }
            return index ;
        }

        //<!PROPERTIES>

        [IndexerName("Items")]
        public T_SqlItem this[int _index]
        {
            get
            {
                return fget_Item(_index) ;
            }
        }
        public String get_Names(
            int _index
        )
        {
            return fget_Name(_index) ;
        }
        public String get_Fields(
            int _index
        )
        {
            return fget_Field(_index) ;
        }
        public void set_Values(
            int _index,
            object value
        )
        {
            fset_Value( _index, value ) ;
        }
        public int Count
        {
            get
            {
                return fget_Count() ;
            }
        }
    }

    /// <summary>
    /// A list of prepared LIKE parsers addressed by the index that Add returns.
    /// </summary>
    internal class T_LikeList : TObjectList<object>
    {
        internal T_LikeParser fget_Item(
            int _index
        )
        {
            // The 'as' cast yields null for any stored element that is not a T_LikeParser.
            return base[_index] as T_LikeParser ;
        }

        /// <summary>
        /// Uppercases the pattern before preparing it, to match the uppercasing T_LikeParser.Parse
        /// applies to the text.
        /// </summary>
        public new int Add(
            String _name
        )
        {
            T_LikeParser parser = new T_LikeParser() ;
            parser.Prepare( LorlaRel.RTL.__Global.UpperCase( _name ) ) ;
            return base.Add( parser ) ;
        }

        //<!PROPERTIES>

        [IndexerName("Items")]
        public T_LikeParser this[int _index]
        {
            get
            {
                return fget_Item(_index) ;
            }
        }

        public T_LikeList(
        ) : base()
        {
        }

        public T_LikeList(
            Boolean _ownsobjects
        ) : base(_ownsobjects)
        {
        }
    }
    #endregion

}
