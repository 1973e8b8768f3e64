/*
 * Reads an SLD styling document from disk and turns its rules into the layer's parameter sections.
 * The constructor loads the XML, and ReadConfig binds a target layer before doSldRead walks
 * NamedLayer/UserLayer, then NamedStyle/UserStyle, then every FeatureTypeStyle and Rule. Each Rule
 * is filled into the section held in SldFeature by doSldReadRule, which hands symbolizer nodes to
 * the point, line, polygon, text and raster readers. Those readers share the stroke, fill, mark,
 * colour and filter helpers, which return their results through ref parameters. SldFeature,
 * SldGraphicFeature and SldFeatureTypeStyle are shared state that only makes sense during one
 * ReadConfig call.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Text;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;
    using LorlaRel.XML;

    public class DRAROVEL_SldFile : DRAROVEL_ObjectDisposable
    {
        /// <summary>
        /// Parsed XML document created in the constructor; this object owns it and frees it in
        /// doDestroy.
        /// </summary>
        internal DRAROVEL_XMLDocument SldXmlRoot;

        /// <summary>
        /// Document element of SldXmlRoot; ReadConfig does nothing while it is null.
        /// </summary>
        internal IXMLNode SldDocument;

        /// <summary>
        /// Layer whose parameter list receives the parsed rules; set by ReadConfig before any
        /// reading starts, and every reader depends on it.
        /// </summary>
        internal DRAROVEL_Layer SldLayer;

        /// <summary>
        /// Path given to the constructor; its folder is the base for resolving relative
        /// OnlineResource links to images and symbols.
        /// </summary>
        internal string SldFileName;

        /// <summary>
        /// Parameter section currently being filled; doSldReadRule takes it from SldLayer.Params,
        /// and the symbolizer readers cast it to the vector or pixel section type.
        /// </summary>
        internal DRAROVEL_ParamsSection SldFeature;

        /// <summary>
        /// Number of FeatureTypeStyle elements seen in the style; more than one switches on
        /// multipass rendering for vector layers.
        /// </summary>
        internal int SldFeatureTypeStyle;

        /// <summary>
        /// Number of LineSymbolizers already read in the current Rule; reset at the start of each
        /// rule and used to split extra line symbolizers into new sections.
        /// </summary>
        internal int SldGraphicFeature;

        /// <summary>
        /// Finds the layer and style element, resets the layer's parameter list, then reads every
        /// Rule of every FeatureTypeStyle in document order. The first rule goes into the section
        /// left by ClearAndSetDefaults, and ParamsList.Add is called before each later rule, so
        /// three rules yield the default section plus two added ones.
        /// </summary>
        private void doSldRead()
        {
            DRAROVEL_SldFile _object = this ;
            // NamedLayer is preferred; UserLayer is tried only when no NamedLayer child exists.
            // Without either, the layer's parameters are left untouched.
            IXMLNode _root = SldDocument.ChildNodes.FindNode("NamedLayer");
            if (_root == null)
                _root = SldDocument.ChildNodes.FindNode("UserLayer");

            if (_root == null)
                return;

            // NamedStyle is tried before UserStyle, and only the first match found is read; any
            // further style elements are ignored.
            IXMLNode _usr = _root.ChildNodes.FindNode("NamedStyle");
            if (_usr == null)
                _usr = _root.ChildNodes.FindNode("UserStyle");

            if (_usr == null)
                return;

            // The parameters are cleared only after a layer and style element were both found, so
            // an SLD without them keeps the layer's current styling.
            SldLayer.ParamsList.ClearAndSetDefaults();

            // Counted afresh on each read; the count feeds the multipass decision below.
            SldFeatureTypeStyle = 0;
            IXMLNode _node;
            IXMLNode _node2;
            int _i1;
            int _i10;
            int _rule_cnt = 0;
            // FeatureTypeStyle elements are not given sections of their own; their rules are all
            // flattened into one sequence of sections.
            for (_i10 = 0; _i10 <= _usr.ChildNodes.Count - 1; _i10++)
            {
                _node = _usr.ChildNodes[_i10];
                if (_node.LocalName == "FeatureTypeStyle")
                {
                    SldFeatureTypeStyle++;
                    for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
                    {
                        _node2 = _node.ChildNodes[_i1];
                        if (_node2.LocalName == "Rule")
                        {
                            // The first rule reuses the section left by ClearAndSetDefaults; only
                            // later rules need a new section.
                            if (_rule_cnt > 0)
                                SldLayer.ParamsList.Add();
                            
                            _object.doSldReadRule(_node2);
                            _rule_cnt ++;
                        }
                    }
                }
            }

            // Multipass is on with two or more FeatureTypeStyles, or when the last rule read had
            // more than one LineSymbolizer, since SldGraphicFeature is reset per rule and holds
            // only that rule's count.
            if (SldLayer.IsVector())
                (SldLayer as DRAROVEL_LayerVector).MultipassRendering = SldFeatureTypeStyle > 1 ? true : SldGraphicFeature > 1;
        }

        /// <summary>
        /// Applies one Rule to the current parameter section: legend text, scale range, filter
        /// query and the symbolizers. A second or later LineSymbolizer in the rule opens a new
        /// section that inherits the legend and scale range, so each line stroke gets its own
        /// section.
        /// </summary>
        private void doSldReadRule(IXMLNode _rule)
        {
            DRAROVEL_SldFile _object = this ;
            // Rebound for each rule, because doSldRead may have added a new section just before
            // this call.
            SldFeature = SldLayer.Params;
            // Reset per rule so that only this rule's LineSymbolizers decide whether a new section
            // must be opened.
            SldGraphicFeature = 0;

            IXMLNode _node ;
            double _val ;
            string _legend ;
            double _minscale, _maxscale ;
            int _i10;
            for (_i10 = 0; _i10 <= _rule.ChildNodes.Count - 1; _i10++)
            {
                _node = _rule.ChildNodes[_i10];
                
                // Name and Title both write the legend, so whichever comes later in the rule wins.
                if (_node.LocalName == "Name")
                    SldFeature.Legend = _node.Text;
              
                else if (_node.LocalName == "Title")
                    SldFeature.Legend = _node.Text;
               
                else if (_node.LocalName == "MaxScaleDenominator")
                {
                    // The denominator is inverted into a scale factor, e.g. 50000 gives a MinScale
                    // of 0.00002. A zero or unparsed value is stored as zero instead of being
                    // divided.
                    _val = LorlaRel.RTL.__Global.DotStrToFloat( _node.Text ) ;
                    if (_val != 0)
                        SldFeature.MinScale = 1 / _val;
                    else
                        SldFeature.MinScale = _val;

                    // A denominator of exactly 1 gives 1/1 = 1, which is then turned into 0 like
                    // an absent limit.
                    if (SldFeature.MinScale == 1)
                        SldFeature.MinScale = 0;
                }
                else if (_node.LocalName == "MinScaleDenominator")
                {
                    // The minimum denominator gives the maximum scale by the same inversion; 1000
                    // yields MaxScale 0.001, and unlike MaxScaleDenominator a result of 1 is kept.
                    _val = LorlaRel.RTL.__Global.DotStrToFloat( _node.Text ) ;
                    if (_val != 0)
                        SldFeature.MaxScale = 1 / _val;
                    else
                        SldFeature.MaxScale = _val;
                }
                else if (_node.LocalName == "Filter")
                {
                    (SldFeature as DRAROVEL_ParamsSectionVector).Query = _object.doSldReadFilter("", _node);
                }
                else if (_node.LocalName == "PointSymbolizer")
                    _object.doSldReadPointSymbolizer(_node);
                else if (_node.LocalName == "LineSymbolizer")
                {
                    // For the second LineSymbolizer onward, a new section is added and the
                    // previous section's legend and scale range are copied into it, so the new
                    // stroke is shown under the same legend and at the same scales.
                    if (SldGraphicFeature > 0)
                    {
                        SldLayer.ParamsList.Add();
                        _legend = SldFeature.Legend;
                        _minscale = SldFeature.MinScale;
                        _maxscale = SldFeature.MaxScale;
                        SldFeature = SldLayer.Params;
                        SldFeature.Legend = _legend;
                        SldFeature.MinScale = _minscale;
                        SldFeature.MaxScale = _maxscale;
                    }

                    // Counted after reading, so the first LineSymbolizer fills the current section
                    // and only later ones trigger the split above.
                    _object.doSldReadLineSymbolizer(_node);
                    SldGraphicFeature ++;
                }
                else if (_node.LocalName == "PolygonSymbolizer")
                    _object.doSldReadPolygonSymbolizer(_node);
                else if (_node.LocalName == "TextSymbolizer")
                    _object.doSldReadTextSymbolizer(_node);
                else if (_node.LocalName == "RasterSymbolizer")
                    _object.doSldReadRasterSymbolizer(_node);
            }
        }

        /// <summary>
        /// Builds a query string from a filter element by recursion: comparisons become
        /// field-operator-value text, and And/Or/Not children are read with their own separator and
        /// wrapped in parentheses. _sep joins sibling terms at this level; the top-level call
        /// passes an empty separator.
        /// </summary>
        private string doSldReadFilter(string _sep, IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _child ;
            int _i;

            string _f1 = null;
            string _op = null;
            string _f2 = null;

            StringBuilder _sb = new StringBuilder();
            try
            {
                string _p;
                string _q;

                // Trace for Filter containing And with NAME equal to 'x' and POP greater than 100:
                // the And branch recurses with " AND ", which returns "NAME='x' AND POP>100", and
                // this level appends "(NAME='x' AND POP>100)".
                for (_i = 0; _i <= _node.ChildNodes.Count - 1; _i++)
                {
                    _child = _node.ChildNodes[_i];

                    // Any element whose local name contains PropertyIs is treated as a comparison;
                    // Pos returns 0 or more when the text is found.
                    if (LorlaRel.RTL.__Global.Pos("PropertyIs", _child.LocalName) >= 0)
                    {
                        _object.doSldReadFilterPropertyIs(_child, ref _op, ref _f1, ref _f2);

                        if (_sb.Length != 0)
                            _sb.Append(_sep);
                        
                        // The field name, the mapped operator and the value are joined with no
                        // added spaces, so operators such as " LIKE " carry their own spaces.
                        _sb.Append(LorlaRel.RTL.__Global.Format("%s%s%s", new Object[]{_f1, _object.doSldGetOperation(_op), _f2}));
                    }
                    else if (_child.LocalName == "And")
                    {
                        // Children of And are joined with " AND " by the nested call, and the
                        // result is parenthesised here so it groups correctly inside an enclosing
                        // Or.
                        _p = " AND ";
                        _q = _object.doSldReadFilter(_p, _child);
                        if (_sb.Length != 0)
                            _sb.Append(_sep);
                        
                        _sb.Append(LorlaRel.RTL.__Global.Format("(%s)", new Object[]{_q}));
                    }
                    else if (_child.LocalName == "Or")
                    {
                        _p = " OR ";
                        _q = _object.doSldReadFilter(_p, _child);
                        if (_sb.Length != 0)
                            _sb.Append(_sep);
                        
                        _sb.Append(LorlaRel.RTL.__Global.Format("(%s)", new Object[]{_q}));
                    }
                    else if (_child.LocalName == "Not")
                    {
                        // Children of Not are joined with " NOT " and the whole group is prefixed,
                        // so a single child yields "NOT (A=1)".
                        _p = " NOT ";
                        _q = _object.doSldReadFilter(_p, _child);
                        if (_sb.Length != 0)
                            _sb.Append(_sep);
                        
                        _sb.Append(LorlaRel.RTL.__Global.Format("NOT (%s)", new Object[]{_q}));
                    }
                }

                // Children whose names match none of the branches add nothing, so a filter without
                // usable comparisons yields an empty query.
                return _sb.ToString();
            }
            finally
            {
                // The builder is released in finally, after ToString has produced the return
                // value.
                object _obj = _sb;
                LorlaRel.RTL.__Global.FreeObject(ref _obj);
            }
        }

        /// <summary>
        /// Returns the text of a Literal child when there is one, otherwise the node's own text, so
        /// parameters work whether the value is wrapped in a Literal or written directly.
        /// </summary>
        private string doSldReadFilterAttr(IXMLNode _node)
        {
            IXMLNode _child = _node.ChildNodes.FindNode("Literal");

            string _return ;
            if (_child != null)
                _return = _child.Text;
            else
                _return = _node.Text;
            
            return _return;
        }
        
        /// <summary>
        /// Maps an SLD comparison name, or its function-style name, to query operator text. An
        /// unknown name gives an empty string, which leaves field and value joined with nothing
        /// between them.
        /// </summary>
        private string doSldGetOperation(string _name)
        {
            string _return ;        

            // Each branch accepts both the element name and the short function name, as
            // doSldReadFilterPropertyIs can replace the element name with a Function name.
            if (_name == "PropertyIsEqualTo" || _name == "equalTo")
                _return = new String('=', 1) ;
            
            else if (_name == "PropertyIsNotEqualTo" || _name == "notEqual")
                _return = "<>";
            
            else if (_name == "PropertyIsLessThan" || _name == "lessThan")
                _return = new String('<', 1) ;
            
            else if (_name == "PropertyIsLessThanOrEqualTo" || _name == "lessEqualThan")
                _return = "<=";
            
            else if (_name == "PropertyIsGreaterThan" || _name == "greaterThan")
                _return = new String('>', 1) ;
            
            else if (_name == "PropertyIsGreaterThanOrEqualTo" || _name == "greaterEqualThan")
                _return = ">=";
            
            else if (_name == "PropertyIsLike" || _name == "isLike")
                _return = " LIKE ";
            
            else if (_name == "PropertyIsNull" || _name == "isNull")
                _return = " IS NULL";
            
            else if (_name == "PropertyIsBetween" || _name == "between" || _name == "in")
                _return = " IN ";
            
            else
                _return = "";

            return _return;
        }

        /// <summary>
        /// Maps a WellKnownName to a built-in marker style for point symbolizers; star and x share
        /// DiagCross, and any other name falls back to Box.
        /// </summary>
        private DRAROVEL_MarkerStyle doSldMarketStyle(string _name)
        {
            DRAROVEL_MarkerStyle _return ;
            if (_name == "circle")
                _return = DRAROVEL_MarkerStyle.Circle;
            
            else if (_name == "square")
                _return = DRAROVEL_MarkerStyle.Box;
            
            else if (_name == "triangle")
                _return = DRAROVEL_MarkerStyle.TriangleUp;
            
            else if (_name == "cross")
                _return = DRAROVEL_MarkerStyle.Cross;
            
            else if (_name== "star")
                _return = DRAROVEL_MarkerStyle.DiagCross;
            
            else if (_name == "x")
                _return = DRAROVEL_MarkerStyle.DiagCross;
            
            else
                _return = DRAROVEL_MarkerStyle.Box;
            
            
            return _return;
        }

        /// <summary>
        /// Turns a WellKnownName into shape text for mark-based strokes and fills. Matching is
        /// case-insensitive because the input is upper-cased first; unknown names give
        /// "STOCK:SOLID".
        /// </summary>
        private string doSldMarkerShape( string _text )
        {
            string _shape ;
            // Only the comparison uses the upper-cased copy; the TTF branch below takes its font
            // text from the original input so its case is kept.
            string _stmp = LorlaRel.RTL.__Global.UpperCase( _text ) ;
            
            if (_stmp == "CIRCLE")
                _shape = "SYMBOL:LIBSVG:std:Circle01";
            
            else if (_stmp == "SQUARE")
                _shape = "SYMBOL:LIBSVG:std:Square01";
            
            else if (_stmp == "TRIANGLE")
                _shape = "SYMBOL:LIBSVG:std:Triangle01";
            
            else if (_stmp == "CROSS")
                _shape = "SYMBOL:LIBSVG:std:Cross02";
            
            else if (_stmp == "SHAPE://PLUS")
                _shape = "SYMBOL:LIBSVG:std:Cross02";
            
            else if (_stmp == "STAR")
                _shape = "SYMBOL:LIBSVG:std:Star01";
            
            else if (_stmp == "X")
                _shape = "SYMBOL:LIBSVG:std:Star01";
            
            else if (LorlaRel.RTL.__Global.Pos("TTF://", _stmp) == 0)
            {
                _shape = "SYMBOL:" + LorlaRel.RTL.__Global.Copy(_text, 6, (_text != null ? _text.Length : 0) - 6);
                // The character-code marker is rewritten, so the example above ends as
                // "SYMBOL:Arial:$0041".
                _shape = LorlaRel.RTL.__Global.StringReplaceAll(_shape, "#U+", ":$");
            }
            else if (_stmp == "SHAPE://VERTLINE")
                _shape = "STOCK:VERTICAL";
            
            else if (_stmp == "SHAPE://HORLINE")
                _shape = "STOCK:HORIZONTAL";
            
            else if (_stmp == "SHAPE://SLASH")
                _shape = "STOCK:BDIAGONAL";
            
            else if (_stmp == "SHAPE://BACKSLASH")
                _shape = "STOCK:FDIAGONAL";
            
            else if (_stmp == "SHAPE://PLUS")
                _shape = "STOCK:CROSS";
            
            else if (_stmp == "SHAPE://TIMES")
                _shape = "STOCK:DIAGCROSS";
            
            else if (_stmp == "SHAPE://OARROW")
                _shape = "LIBSVG:std:Triangle02";
            else if (_stmp == "SHAPE://CARROW")
                _shape = "LIBSVG:std:Triangle02";
            else
                _shape = "STOCK:SOLID";
            
            

            return _shape;
        }

        /// <summary>
        /// Parses an SLD colour: "#rgb", "#rrggbb" and "0xrrggbb" are read as hex channels, and
        /// other text goes to ParamColor with black as the fallback. Empty text yields black.
        /// </summary>
        private DRAROVEL_Color doSldColor(string _text)
        {
            byte _r, _g, _b;
            string _sr, _sg, _sb;
            int _factor;
            DRAROVEL_Color _return = DRAROVEL_Color.Black;
            
            if (LorlaRel.RTL.__Global.IsStringEmpty(_text))
                return _return;
            
            // Pos returns the zero-based index of the match, so 0 means the text starts with '#'.
            if (LorlaRel.RTL.__Global.Pos( new String('#', 1) , _text) == 0)
            {
                // Short form: one hex digit per channel scaled by 17, so "#a3f" gives 10*17=170,
                // 3*17=51 and 15*17=255, and "f" reaches exactly 255.
                if ((_text != null ? _text.Length : 0) == 4)
                {
                    _sr = LorlaRel.RTL.__Global.Copy(_text, 1, 1);
                    _sg = LorlaRel.RTL.__Global.Copy(_text, 2, 1);
                    _sb = LorlaRel.RTL.__Global.Copy(_text, 3, 1);
                    // 17 maps the 0..15 range of a single digit onto 0..255 without overflowing
                    // the byte cast.
                    _factor = 17;
                }
                else if ((_text != null ? _text.Length : 0) == 7)
                {
                    _sr = LorlaRel.RTL.__Global.Copy(_text, 1, 2);
                    _sg = LorlaRel.RTL.__Global.Copy(_text, 3, 2);
                    _sb = LorlaRel.RTL.__Global.Copy(_text, 5, 2);
                    _factor = 1;
                }
                else
                {
                    // A '#' value of any other length, such as "#ffff", becomes three zero
                    // channels, giving black.
                    _sr = new String('0', 1) ;
                    _sg = new String('0', 1) ;
                    _sb = new String('0', 1) ;
                    _factor = 1;
                }
            }
            else if (LorlaRel.RTL.__Global.Pos("0x", _text) == 0)
            {
                // Copy is zero-based here, so index 2 skips "0x"; "0x00ff80" gives channels 0, 255
                // and 128.
                _sr = LorlaRel.RTL.__Global.Copy(_text, 2, 2);
                _sg = LorlaRel.RTL.__Global.Copy(_text, 4, 2);
                _sb = LorlaRel.RTL.__Global.Copy(_text, 6, 2);
                _factor = 1;
            }
            else
            {
                // Names and other formats are left to ParamColor, with black as the fallback.
                _return = __Global.ParamColor(_text, DRAROVEL_Color.Black);
                return _return;
            }

            try
            {
                // The "$" prefix makes StrToInt read the digits as hex. Each channel is parsed on
                // its own, so one bad channel becomes 0 without losing the others.
                _r = (byte)(LorlaRel.RTL.__Global.StrToInt("$" + _sr) * _factor);
            }
            catch (System.Exception)
            {
                _r = 0;
            }

            try
            {
                _g = (byte)(LorlaRel.RTL.__Global.StrToInt("$" + _sg) * _factor);
            }
            catch (System.Exception)
            {
                _g = 0;
            }
            
            try
            {
                _b = (byte)(LorlaRel.RTL.__Global.StrToInt("$" + _sb) * _factor);
            }
            catch (System.Exception)
            {
                _b = 0;
            }

            // The colour is built opaque here; doSldMakeColor applies opacity later.
            _return = DRAROVEL_Color.FromRGB(_r, _g, _b);
            return _return;
        }

        /// <summary>
        /// Turns an SLD anchor point into a label position. Only the exact values 0, 0.5 and 1 on
        /// each axis are recognised; any other combination returns the enum's default value.
        /// </summary>
        private DRAROVEL_LabelPosition CalculateAnchor(DRAROVEL_Point _ptr)
        {
            DRAROVEL_LabelPosition _return = default(DRAROVEL_LabelPosition);
            
            // The anchor is the point of the label that sits on the feature, so X = 0 puts the
            // label to the right of it, e.g. (0, 0.5) gives MiddleRight and (0.5, 0.5) gives
            // MiddleCenter.
            if (_ptr.X == 0)
            {
                if (_ptr.Y == 0)
                {
                    _return = DRAROVEL_LabelPosition.UpRight;
                }
                else if (_ptr.Y == 0.5)
                {
                    _return = DRAROVEL_LabelPosition.MiddleRight;
                }
                else if (_ptr.Y == 1)
                {
                    _return = DRAROVEL_LabelPosition.DownRight;
                }
            }
            else if (_ptr.X == 0.5)
            {
                if (_ptr.Y == 0)
                {
                    _return = DRAROVEL_LabelPosition.UpCenter;
                }
                else if (_ptr.Y == 0.5)
                {
                    _return = DRAROVEL_LabelPosition.MiddleCenter;
                }
                else if (_ptr.Y == 1)
                {
                    _return = DRAROVEL_LabelPosition.DownCenter;
                }
            }
            else if (_ptr.X == 1)
            {
                if (_ptr.Y == 0)
                {
                    _return = DRAROVEL_LabelPosition.UpLeft;
                }
                else if (_ptr.Y == 0.5)
                {
                    _return = DRAROVEL_LabelPosition.MiddleLeft;
                }
                else if (_ptr.Y == 1)
                {
                    _return = DRAROVEL_LabelPosition.DownLeft;
                }
            }

            return _return;
        }

        /// <summary>
        /// Rebuilds the colour with the given opacity as its alpha, passing hue, saturation and
        /// lightness through unchanged, so only transparency is affected.
        /// </summary>
        private DRAROVEL_Color doSldMakeColor( DRAROVEL_Color _color             ,               double   _opacity )
        {
            double _h = 0;
            double _s = 0;
            double _l = 0;
            // The round trip through HSL is the only way this code sets alpha; the original alpha
            // of _color is not used.
            _color.ToHSL( ref _h, ref _s, ref _l );
            DRAROVEL_Color _return = DRAROVEL_Color.FromAHSL((float)_opacity, (float)_h, (float)_s, (float)_l);
            return _return;
        }
 
        /// <summary>
        /// Builds the line-pattern text for a dash array. Values are read in pairs as dash length
        /// then gap length, each rounded, and the pattern is wrapped as "&amp;...E()". For "5 3"
        /// with no gap or offset the result is "&amp;F(100%)L(5P)M(3P 0)E()".
        /// </summary>
        private string doSldMakeLine(string _text, double _gap, int _perpendicular_offset)
        {
            DRAROVEL_Tokenizer _box = new DRAROVEL_Tokenizer();
            int _i;
            StringBuilder _sb;
            string _return;
            try
            {
                // Splits on spaces, so comma-separated dash arrays come through as single tokens.
                _box.ExecuteEx(_text, (char)' ');

                _sb = new StringBuilder();
                try
                {
                    _i = 0;
                    _sb.Append('&');
                    // A nonzero perpendicular offset adds a leading move across the line, e.g. 2
                    // gives "M(0 2P)".
                    if (_perpendicular_offset != 0)
                        _sb.Append(LorlaRel.RTL.__Global.Format("M(0 %dP)", new Object[]{_perpendicular_offset}));
                    
                    // Written once, before the first dash pair.
                    _sb.Append("F(100%)");
                    // The loop needs both members of a pair, so an odd trailing value such as the
                    // 4 in "5 3 4" is dropped.
                    for (; _i < _box.Result.Count - 1; _i += 2)
                    {
                        if (_gap != 0)
                            _sb.Append(LorlaRel.RTL.__Global.Format ("M(%dP 0)", new Object[]{LorlaRel.RTL.__Global.RoundS(_gap)}));

                        _sb.Append(LorlaRel.RTL.__Global.Format("L(%dP)M(%dP 0)", new Object[]{LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_box.Result[_i])), LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_box.Result[_i + 1]))}));
                    }
                    // Closing marker that ends the pattern text.
                    _sb.Append("E()");
                    _return = _sb.ToString();
                }
                finally
                {
                    object _obj = _sb;
                    LorlaRel.RTL.__Global.FreeObject(ref _obj);
                }
            }
            finally
            {
                object _obj = _box;
                LorlaRel.RTL.__Global.FreeObject(ref _obj);
            }

            return _return;
        }

        /// <summary>
        /// Reports whether a field of the bound vector layer has string type, so filter literals
        /// for it get quoted. Non-vector layers and unknown names (FindField below 0) give false.
        /// </summary>
        private bool doSldIsStringField(string _name)
        {
            DRAROVEL_LayerVector _lv;
            int _fld;
            bool _return = false;
            if (SldLayer.IsVector())
            {
                _lv = SldLayer as DRAROVEL_LayerVector;
                _fld = _lv.FindField(_name);
                // FindField uses -1 for a missing field, so only a real index reaches FieldInfo.
                if (_fld > -1)
                {
                    if (_lv.FieldInfo(_fld).FieldType == DRAROVEL_FieldType.String)
                    {
                        _return = true ;
                    }
                }
            }

            return _return;
        }
        
        /// <summary>
        /// Reads one comparison element into operator name, field name and value text. A Function
        /// child such as "in" gathers its literals into a list, and a later Literal "true" makes
        /// the comma-joined list the value and the function name the operator. For a Function "in"
        /// on a string field TYPE with a and b, then Literal true, the result is TYPE, " IN " and
        /// "'a','b'".
        /// </summary>
        private void doSldReadFilterPropertyIs(IXMLNode _node, ref string _sop, ref string _name, ref string _return)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _child;
            int _i;
            int _j;
            bool quote = false;
            string _value = null;
            string[] _list = null;
            _name = "";
            _return = "";
            // The element name is the default operator, so PropertyIsLessThan becomes "<" in
            // doSldGetOperation unless a Function replaces it.
            _sop = _node.LocalName;

            for (_i = 0; _i <= _node.ChildNodes.Count - 1; _i++)
            {
                _child = _node.ChildNodes[_i];

                if (_child.LocalName == "PropertyName")
                {
                    _name = _child.Text;
                }
                else if (_child.LocalName == "Literal")
                {
                    // The field's type is checked when the Literal is met, so the PropertyName
                    // must come before the Literal for quoting to see the right field.
                    quote = _object.doSldIsStringField(_name);
                    
                    // The list branch needs a Function with at least one slot read earlier in the
                    // element; without one, "true" is taken as a plain literal value.
                    if (_child.Text == "true" && (_list != null ? _list.Length : 0) > 0)
                    {
                        _return = String.Join(new String (',', 1), _list);
                        if (_value != "")
                            _sop = _value;
                        
                    }
                    else
                    {
                        // LIKE patterns are quoted even on non-string fields, so "A%" becomes
                        // 'A%'.
                        if (quote || _sop == "PropertyIsLike")
                            _return = LorlaRel.RTL.__Global.QuotedStr(_child.Text);
                        else 
                            _return = _child.Text;
                    }
                }
                else if (_child.LocalName == "Function")
                {
                    // The function name is kept for the later Literal "true", where it replaces
                    // the operator.
                    _value = LorlaRel.RTL.__Global.VarToString(_child["name"]);
                    IXMLNode _child2 = _child.ChildNodes.FindNode("PropertyName");
                    if (_child2 != null)
                    {
                        _name = _child2.Text;
                        // Room for every child but one, on the expectation that one child is the
                        // PropertyName and the rest are literals; _k counts only the Literal
                        // children actually filled.
                        System.Array.Resize<string>(ref _list, _child.ChildNodes.Count - 1);
                        int _k = 0;
                        quote = _object.doSldIsStringField(_name);
                        for (_j = 0; _j <= _child.ChildNodes.Count - 1; _j++)
                        {
                            if (_child.ChildNodes[_j].LocalName == "Literal")
                            {
                                if (quote)
                                    _list[_k] = LorlaRel.RTL.__Global.QuotedStr(_child.ChildNodes[_j].Text);
                                else
                                    _list[_k] = _child.ChildNodes[_j].Text;

                                _k++;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a Fill element: fill colour and opacity from its parameters, plus an optional
        /// GraphicFill holding an image, a size or a mark. Outputs start at black, opacity 1, size
        /// 1 and empty style. _rotate keeps its incoming value unless a Mark sets it, and any
        /// Bitmap created here belongs to the caller.
        /// </summary>
        private void doSldReadFill(IXMLNode _fill, ref DRAROVEL_Color _color, ref DRAROVEL_Bitmap _bitmap, ref string _style, ref double _opacity, ref double _size, ref double _rotate)
        {
            DRAROVEL_SldFile _object = this ;
            int _i1;
            int _i2;
            IXMLNode _node2, _location, _node3;

            double _tmp5 = 0;
            double _tmp6 = 0;
            string _tmp2 = null;
            double _tmp4 = 0;
            DRAROVEL_Color _linec, _backc;
            string _imgurl, _imgpath;
            _backc = default(DRAROVEL_Color);
            _linec = _backc;
            // Cleared first so callers can test for null to learn whether an image was loaded.
            _bitmap = null;

            // These defaults mean a Fill with no parameters gives opaque black with size 1.
            _opacity = 1;
            _color = DRAROVEL_Color.Black;
            _size = 1;
            _style = "";

            for (_i1 = 0; _i1 <= _fill.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _fill.ChildNodes[_i1];
                if (_node2.LocalName == "CssParameter" || _node2.LocalName == "SvgParameter")
                {
                    // CssParameter and SvgParameter are treated the same, so both older and newer
                    // SLD parameter element names are read.
                    if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "fill")
                        _color = _object.doSldColor(_object.doSldReadFilterAttr(_node2));
                    else if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "fill-opacity")
                        _opacity = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2));
                }
                else if (_node2.LocalName == "GraphicFill")
                {
                    _location = _node2.ChildNodes.FindNode("Graphic");

                    if (_location != null)
                    {
                        for (_i2 = 0; _i2 <= _location.ChildNodes.Count - 1; _i2++)
                        {
                            _node3 = _location.ChildNodes[_i2];
                            if (_node3.LocalName == "ExternalGraphic")
                            {
                                IXMLNode _tres = _node3.ChildNodes.FindNode("OnlineResource");
                                if (_tres != null)
                                {
                                    _imgurl = LorlaRel.RTL.__Global.VarToString(_tres["xlink:href"]);
                                    // The link is resolved against the SLD file's folder, so a
                                    // relative "hatch.png" is found next to the SLD.
                                    _imgpath = __Global.GetPathAbsolute(__Global.GetFilePath(SldFileName), _imgurl);

                                    _bitmap = new DRAROVEL_Bitmap();
                                    _bitmap.LoadFromFile(_imgpath);
                                }
                            }
                            else if (_node3.LocalName == "Size")
                            {
                                _size = LorlaRel.RTL.__Global.DotStrToFloat(_node3.Text);
                            }
                            else if (_node3.LocalName == "Mark")
                            {
                                // The GraphicFill node is passed and doSldReadMark looks up its
                                // Graphic again; only the shape style, rotation and the mark's
                                // stroke colour are kept, and the stroke colour becomes the fill
                                // colour.
                                _object.doSldReadMark(_node2, ref _linec, ref _backc, ref _tmp5, ref _tmp6, ref _tmp2, ref _style, ref _rotate, ref _tmp4);
                                _color = _linec;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Reads a Stroke element: colour, width, opacity, dash array and dash offset from its
        /// parameters, or a GraphicStroke mark. All outputs except _rotate are reset first, so a
        /// bare Stroke yields black, width 1, opacity 1 and no dash.
        /// </summary>
        private void doSldReadStroke(IXMLNode _node, ref DRAROVEL_Color _linec, ref DRAROVEL_Color _backc, ref double _width, ref double _size, ref string _stylet, ref string _style, ref double _rotate, ref double _opacity, ref double _offset)
        {
            DRAROVEL_SldFile _object = this ;
            // These defaults make values from a previous call impossible to leak, since callers
            // reuse the same locals for several strokes.
            _opacity = 1;
            _linec = DRAROVEL_Color.Black;
            _backc = DRAROVEL_Color.Black;
            _width = 1;
            _size = 1;
            _style = "";
            _stylet = "";
            _offset = 0;
            
            int _i1;
            IXMLNode _node2;

            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _node.ChildNodes[_i1];

                // Parameter names are compared exactly, so an unlisted name such as
                // stroke-linejoin is skipped.
                if (_node2.LocalName == "CssParameter" || _node2.LocalName == "SvgParameter")
                {
                    if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "stroke")
                        _linec = _object.doSldColor(_object.doSldReadFilterAttr(_node2));
                    else if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "stroke-width")
                        _width = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2));
                    else if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "stroke-opacity")
                        _opacity = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2));
                    else if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "stroke-dasharray")
                        _stylet = _object.doSldReadFilterAttr(_node2);
                    else if (LorlaRel.RTL.__Global.VarToString(_node2["name"]) == "stroke-dashoffset")
                        _offset = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2));
                }
                else if (_node2.LocalName == "GraphicStroke")
                    _object.doSldReadMark(_node2, ref _linec, ref _backc, ref _width, ref _size, ref _stylet, ref _style, ref _rotate, ref _opacity);
            }
        }

        /// <summary>
        /// Reads the Graphic inside a GraphicStroke or GraphicFill. The mark's fill becomes _backc,
        /// the mark's stroke becomes _linec and _width, WellKnownName or ExternalGraphic gives
        /// _style, and Size, Opacity and Rotation are read from the Graphic itself. _stylet is not
        /// changed here.
        /// </summary>
        private void doSldReadMark(IXMLNode _stroke, ref DRAROVEL_Color _linec, ref DRAROVEL_Color _backc, ref double _width, ref double _size, ref string _stylet, ref string _style, ref double _rotate, ref double _opacity)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _graphic;
            IXMLNode _node2;
            int _i1;
            int _i10;

            double _tmp5;

            _tmp5 = 0;

            DRAROVEL_Color _color1 = default(DRAROVEL_Color);
            DRAROVEL_Color _color2 = default(DRAROVEL_Color);
            DRAROVEL_Bitmap _tmp6x = null;
            double _tmp4x = 0;
            double _tmp4y = 0;
            double _tmp4z = 0;
            string _tmp2x = null;
            string _tmp2y = null;
            double _tmp4w = 0;
            double _offset = 0;
            // Both colours are set to black before the Graphic lookup, so a node without Graphic
            // still returns defined colours.
            _linec = DRAROVEL_Color.Black;
            _backc = DRAROVEL_Color.Black;

            // Without a Graphic element nothing else is changed, leaving the caller's width, size
            // and style as they were.
            _graphic = _stroke.ChildNodes.FindNode("Graphic");
            if (_graphic == null)
                return;

            // Fixed multiplier of 1 for the fill and stroke opacities; the Graphic's own Opacity
            // is returned separately through _opacity.
            _tmp5 = 1;
            // Rotation is converted from degrees to radians, so 90 becomes about 1.5708.
            for (_i1 = 0; _i1 <= _graphic.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _graphic.ChildNodes[_i1];

                if (_node2.LocalName == "Mark")
                {
                    for (_i10 = 0; _i10 <= _node2.ChildNodes.Count - 1; _i10++)
                    {
                        IXMLNode _tmp3 = _node2.ChildNodes[_i10];

                        if (_tmp3.LocalName == "WellKnownName")
                            _style = _object.doSldMarkerShape(_tmp3.Text);
                        else if (_tmp3.LocalName == "Fill")
                        {
                            // Only the fill colour and opacity are kept; the other fill outputs go
                            // into scratch locals.
                            _object.doSldReadFill(_tmp3, ref _color1, ref _tmp6x, ref _tmp2x, ref _tmp4x, ref _tmp4z, ref _tmp4w);
                            _backc = _object.doSldMakeColor(_color1, _tmp4x * _tmp5);
                            
                            // An image loaded by the nested fill is not used by a mark, so it is
                            // released at once.
                            if (_tmp6x != null)
                            {
                                object _obj = _tmp6x;
                                LorlaRel.RTL.__Global.FreeObject(ref _obj);
                                _tmp6x = (DRAROVEL_Bitmap)_obj;
                            }
                        }
                        else if (_tmp3.LocalName == "Stroke")
                        {
                            // Both colours come back through locals, and only the stroke colour
                            // and rounded width reach the caller; the mark's dash text is
                            // discarded.
                            _object.doSldReadStroke(_tmp3, ref _color2, ref _color1, ref _tmp4y, ref _tmp4z, ref _tmp2y, ref _tmp2x, ref _tmp4w, ref _tmp4x, ref _offset);
                            _linec = _object.doSldMakeColor(_color2, _tmp5 * _tmp4x);
                            // Width is rounded to a whole number, so 1.6 becomes 2.
                            _width = LorlaRel.RTL.__Global.RoundS(_tmp4y);
                        }
                    }
                }
                else if (_node2.LocalName == "ExternalGraphic")
                {
                    // An external image replaces a WellKnownName shape when it comes later in the
                    // Graphic, with its path resolved against the SLD file's folder.
                    IXMLNode _node6 = _node2.ChildNodes.FindNode("OnlineResource");
                    if (_node6 != null)
                    {
                        string _url = LorlaRel.RTL.__Global.VarToString(_node6["xlink:href"]);
                        string _path = __Global.GetPathAbsolute(__Global.GetFilePath(SldFileName), _url);

                        _style = "SYMBOL:" + _path ;
                    }
                }
                else if (_node2.LocalName == "Opacity")
                    _opacity = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2));
                else if (_node2.LocalName == "Size")
                    _size = LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2)));
                else if (_node2.LocalName == "Rotation")
                    _rotate = LorlaRel.RTL.__Global.DotStrToFloat(_object.doSldReadFilterAttr(_node2)) * Math.PI / 180;
            }
        }

        /// <summary>
        /// Reads a PointPlacement: AnchorPoint into _start, Displacement into _end and Rotation in
        /// degrees into _rotate. All three start at zero, so a missing element leaves zero.
        /// </summary>
        private void doSldReadAnchorPoint(IXMLNode _node, ref DRAROVEL_Point _start, ref DRAROVEL_Point _end, ref double _rotate)
        {
            _start = __Global.GisPoint(0, 0);
            _end = __Global.GisPoint(0, 0);
            _rotate = 0;
            int _i1;

            IXMLNode _node2;

            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _node.ChildNodes[_i1];
                if (_node2.LocalName == "AnchorPoint")
                {
                    // The X and Y child elements are looked up by name inside AnchorPoint.
                    _start.X = LorlaRel.RTL.__Global.DotStrToFloat(_node2.ChildNodes["AnchorPointX"].Text);
                    _start.Y = LorlaRel.RTL.__Global.DotStrToFloat(_node2.ChildNodes["AnchorPointY"].Text);
                }
                else if (_node2.LocalName == "Displacement")
                {
                    _end.X = LorlaRel.RTL.__Global.DotStrToFloat(_node2.ChildNodes["DisplacementX"].Text);
                    _end.Y = LorlaRel.RTL.__Global.DotStrToFloat(_node2.ChildNodes["DisplacementY"].Text);
                }
                else if (_node2.LocalName == "Rotation")
                    _rotate = LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text);
            }
        }
        
        /// <summary>
        /// Reads a Displacement into whole-number X and Y offsets, each rounded and defaulting to
        /// 0, so "1.5" and "-2" give 2 and -2.
        /// </summary>
        private void doSldReadDisplacement(IXMLNode _node, ref int _start, ref int _end)
        {
            _start = 0;
            _end = 0;
            int _i10;
            IXMLNode _node2;

            for (_i10 = 0; _i10 <= _node.ChildNodes.Count - 1; _i10++)
            {
                _node2 = _node.ChildNodes[_i10];
                if (_node2.LocalName == "DisplacementX")
                    _start = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text));
                else if (_node2.LocalName == "DisplacementY")
                    _end = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text));
            }
        }

        /// <summary>
        /// Fills the marker of the current vector section from a PointSymbolizer's Graphic: a
        /// built-in shape with fill and outline, or an external symbol fetched over HTTP or loaded
        /// from a file, plus size and rotation.
        /// </summary>
        private void doSldReadPointSymbolizer(IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _graphic;
            IXMLNode _node2;
            IXMLNode _node3;
            DRAROVEL_HttpResponse _response;
            int _i1, _i10;
            DRAROVEL_ParamsSectionVector _vect_params;

            double _tmp6 = 0;

            DRAROVEL_Color _tmp4x, _tmp4y ;

            DRAROVEL_Bitmap _tmp4 = null;

            double _tmp4z, _tmp4w, _tmp4v, _tmp4xx;

            string _tmp2, _tmp2x ;

            double _tmp7;

            _tmp4x = default(DRAROVEL_Color);
            _tmp4y = _tmp4x;

            _tmp4z = 0;
            _tmp4w = 0;
            _tmp4v = 0;
            _tmp4xx = 0;

            _tmp2 = null;
            _tmp2x = null;

            _tmp7 = 0;

            // The cast assumes the current section is a vector section; doSldReadRasterSymbolizer
            // is the only reader that checks the section type.
            _vect_params = (DRAROVEL_ParamsSectionVector)SldFeature;

            _graphic = _node.ChildNodes.FindNode("Graphic");
            if (_graphic == null)
                return;

            // The legend flag is set only once a Graphic is present; a symbolizer without one
            // changes nothing.
            _vect_params.Marker.ShowLegend = true;

            // Graphic opacity is read in document order, so it only scales the mark's fill and
            // outline if the Opacity element comes before the Mark.
            _tmp6 = 1;

            for (_i1 = 0; _i1 <= _graphic.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _graphic.ChildNodes[_i1];

                if (_node2.LocalName == "Mark")
                {
                    for (_i10 = 0; _i10 <= _node2.ChildNodes.Count - 1; _i10++)
                    {
                        _node3 = _node2.ChildNodes[_i10];
                        // The name is mapped to a marker style enum, not to shape text;
                        // doSldMarkerShape is used only for strokes and fills.
                        if (_node3.LocalName == "WellKnownName")
                            _vect_params.Marker.Style = _object.doSldMarketStyle(_node3.Text);
                        else if (_node3.LocalName == "Fill")
                        {
                            // Fill opacity times graphic opacity, e.g. 0.8 and 0.5, gives an alpha
                            // from 0.4.
                            _object.doSldReadFill(_node3, ref _tmp4x, ref _tmp4, ref _tmp2, ref _tmp4z, ref _tmp4v, ref _tmp4xx);
                            _vect_params.Marker.Color = _object.doSldMakeColor(_tmp4x, _tmp4z * _tmp6);
                            // The loaded image is handed to the marker, then the local reference
                            // is released with FreeObject.
                            if (_tmp4 != null)
                            {
                                _vect_params.Marker.Bitmap = _tmp4;
                                object tres = _tmp4;
                                LorlaRel.RTL.__Global.FreeObject(ref tres);
                                _tmp4 = (DRAROVEL_Bitmap)tres;
                            }
                        }
                        else if (_node3.LocalName == "Stroke")
                        {
                            // The colour handed in as _tmp4x is overwritten as the stroke's second
                            // colour, but the marker's fill colour was already set from it above.
                            _object.doSldReadStroke(_node3, ref _tmp4y, ref _tmp4x, ref _tmp4w, ref _tmp4v, ref _tmp2x, ref _tmp2, ref _tmp4xx, ref _tmp4z, ref _tmp7);
                            _vect_params.Marker.OutlineColor = _object.doSldMakeColor(_tmp4y, _tmp6 * _tmp4z);
                            // Width is stored negated after rounding, so a stroke-width of 2
                            // becomes -2.
                            _vect_params.Marker.OutlineWidth = (int)(-1 * LorlaRel.RTL.__Global.RoundS(_tmp4w));
                        }
                    }
                }
                else if (_node2.LocalName == "ExternalGraphic")
                {
                    IXMLNode _node6 = _node2.ChildNodes.FindNode("OnlineResource");

                    if (_node6 != null)
                    {
                        string _url = LorlaRel.RTL.__Global.VarToString(_node6["xlink:href"]);
                        string _path = __Global.GetPathAbsolute( __Global.GetFilePath( SldFileName ), _url);

                        // Paths that IsServerPath accepts are downloaded; the symbol is set only
                        // on HTTP status 200, so a failed fetch leaves the marker symbol
                        // unchanged.
                        if (__Global.IsServerPath(_path))
                        {
                            // Only the URL and the flags given here are passed; credentials and
                            // extra header values are left empty.
                            _response = DRAROVEL_WebUtils.HttpFetch(_path, null, null, true, 0, "", "", "", "", true);
                            if (_response.Status == 200)
                            {
                                try
                                {
                                    // The symbol is prepared from the downloaded stream and
                                    // registered under its URL, and the stream is released in
                                    // finally whether or not Prepare succeeds.
                                    _vect_params.Marker.Symbol = __Global.SymbolList().Prepare(_path, _response.Stream);
                                }
                                finally
                                {
                                    object _obj = _response.Stream;
                                    LorlaRel.RTL.__Global.FreeObject(ref _obj);
                                    _response.Stream = (System.IO.Stream)_obj;
                                }
                            }
                        }
                        else
                        {
                            // Local paths are prepared straight from the file.
                            _vect_params.Marker.Symbol = __Global.SymbolList().Prepare(_path);
                        }
                    }
                }
                else if (_node2.LocalName == "Opacity")
                    _tmp6 = LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text);
                else if (_node2.LocalName == "Size")
                    _vect_params.Marker.Size = (int)(-1 * LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text)));
                else if (_node2.LocalName == "Rotation")
                    _vect_params.Marker.SymbolRotate = LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text) * Math.PI / 180;
            }
        }

        /// <summary>
        /// Fills the line style of the current vector section from one LineSymbolizer's Stroke and
        /// PerpendicularOffset. A plain stroke sets colour and width; a graphic stroke sets fill
        /// and outline colours, symbol size, shape text and rotation; a dash array finally replaces
        /// the style text with a generated line pattern.
        /// </summary>
        private void doSldReadLineSymbolizer(IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _node2;
            int _i1;
            DRAROVEL_ParamsSectionVector _vect_params;

            double _tmp5 = 0;

            DRAROVEL_Color _tmp4x, _tmp4y;

            double _tmp4, _tmp4x2, _tmp4y2;

            string _tmp2y, _tmp2x;

            double _tmp6;

            int _ioffset;

            _tmp4x = default(DRAROVEL_Color);
            _tmp4y = _tmp4x;

            _tmp4 = 0;
            _tmp4x2 = 0;
            _tmp4y2 = 0;

            _tmp2y = null;
            _tmp2x = null;

            _tmp6 = 0;

            // Called by doSldReadRule after SldFeature has possibly been moved to a new section,
            // so each extra LineSymbolizer writes into its own section.
            _vect_params = (DRAROVEL_ParamsSectionVector)SldFeature;

            _vect_params.Line.ShowLegend = true;

            _ioffset = 0;

            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _node.ChildNodes[_i1];
                if (_node2.LocalName == "Stroke")
                {
                    // The ref order maps stroke colour, mark fill colour, width, size, dash array,
                    // shape style, rotation, opacity and dash offset into the locals, which are
                    // read below.
                    _object.doSldReadStroke(_node2, ref _tmp4y, ref _tmp4x, ref _tmp4x2, ref _tmp4, ref _tmp2x, ref _tmp2y, ref _tmp4y2, ref _tmp5, ref _tmp6);

                    // An empty shape style means no GraphicStroke mark was read, so the stroke
                    // colour and width describe the line directly.
                    if (LorlaRel.RTL.__Global.IsStringEmpty(_tmp2y))
                    {
                        _vect_params.Line.Color = _object.doSldMakeColor(_tmp4y, _tmp5);
                        _vect_params.Line.Width = (int)(-1 * LorlaRel.RTL.__Global.RoundS(_tmp4x2));
                    }
                    else
                    {
                        // With a mark, its fill becomes the line colour, its outline the outline
                        // colour, and the Graphic size the width.
                        _vect_params.Line.Color = _object.doSldMakeColor(_tmp4x, _tmp5);
                        _vect_params.Line.OutlineColor = _object.doSldMakeColor(_tmp4y, _tmp5);
                        _vect_params.Line.Width = (int)(-1 * LorlaRel.RTL.__Global.RoundS(_tmp4));
                        _vect_params.Line.StyleAsText = _tmp2y;
                        _vect_params.Line.SymbolRotate = _tmp4y2;
                    }
                }
                else if (_node2.LocalName == "PerpendicularOffset")
                    _ioffset = (int)LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.DotStrToFloat(_node2.Text));
            }

            // Done after the loop so that a PerpendicularOffset appearing after the Stroke is
            // included; the dash offset serves as the pattern's leading gap. For dash array "4 2"
            // and offset 0 the style is "SYMBOL:&F(100%)L(4P)M(2P 0)E()".
            if (!LorlaRel.RTL.__Global.IsStringEmpty(_tmp2x))
                _vect_params.Line.StyleAsText = "SYMBOL:" + _object.doSldMakeLine( _tmp2x, _tmp6, _ioffset);
        }

        /// <summary>
        /// Fills the area style of the current vector section from a PolygonSymbolizer: outline
        /// from Stroke, solid or image or pattern fill from Fill, and offsets from Displacement.
        /// With no Fill, the area stays Clear and only the outline is drawn.
        /// </summary>
        private void doSldReadPolygonSymbolizer(IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _node2;
            int _i1;
            DRAROVEL_ParamsSectionVector _vect_params;

            double _tmp5 = 0;

            DRAROVEL_Color _tmp4x, _tmp4y;

            double _tmp4, _tmp4x2, _tmp4y2;

            string _tmp2y, _tmp2x;

            double _tmp6;

            int _tmp7, _tmp7x;

            DRAROVEL_Bitmap _bmp;

            _tmp4x = default(DRAROVEL_Color);
            _tmp4y = _tmp4x;

            _tmp4 = 0;
            _tmp4x2 = 0;
            _tmp4y2 = 0;

            _tmp2y = null;
            _tmp2x = null;

            _tmp6 = 0;

            _tmp7 = 0;
            _tmp7x = 0;
            _bmp = null;

            _vect_params = (DRAROVEL_ParamsSectionVector)SldFeature;

            _vect_params.Area.ShowLegend = true;
            // Clear is the starting pattern, so an outline-only polygon has no fill.
            _vect_params.Area.Pattern = DRAROVEL_BrushStyle.Clear;

            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _node2 = _node.ChildNodes[_i1];
                if (_node2.LocalName == "Stroke")
                {
                    // Stroke and Fill share _tmp5 for opacity, but each helper resets it to 1
                    // first, so one opacity does not carry into the other.
                    _object.doSldReadStroke (_node2 , ref _tmp4y, ref _tmp4x, ref _tmp4x2, ref _tmp4, ref _tmp2x, ref _tmp2y, ref _tmp4y2, ref _tmp5, ref _tmp6);

                    _vect_params.Area.OutlineColor = _object.doSldMakeColor(_tmp4y, _tmp5);
                    // Outline width is stored negated, so a stroke-width of 1.5 becomes -2 after
                    // rounding.
                    _vect_params.Area.OutlineWidth = (int)(-1 * LorlaRel.RTL.__Global.RoundS(_tmp4x2));
                }
                else if (_node2.LocalName == "Fill")
                {
                    // The ref order maps colour, image, shape style, opacity, size and rotation of
                    // the fill into the locals.
                    _object.doSldReadFill(_node2, ref _tmp4x, ref _bmp, ref _tmp2y, ref _tmp5, ref _tmp4, ref _tmp4y2);

                    // A Fill element switches the pattern to Solid even when it only holds a
                    // GraphicFill.
                    _vect_params.Area.Pattern = DRAROVEL_BrushStyle.Solid;
                    _vect_params.Area.Color = _object.doSldMakeColor(_tmp4x, _tmp5);

                    if (_bmp != null)
                    {
                        _vect_params.Area.Bitmap = _bmp;
                        object _tmp1 = _bmp;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp1);
                        _bmp = (DRAROVEL_Bitmap)_tmp1;
                    }

                    // A GraphicFill Mark gives shape text such as "STOCK:BDIAGONAL" for a slash
                    // hatch; the fill size becomes the negated symbol size, e.g. 8 becomes -8.
                    if (!LorlaRel.RTL.__Global.IsStringEmpty (_tmp2y))
                    {
                        _vect_params.Area.PatternAsText = _tmp2y;
                        _vect_params.Area.SymbolSize = (int)(-1 * LorlaRel.RTL.__Global.RoundS(_tmp4));
                        _vect_params.Area.SymbolRotate = _tmp4y2;
                    }
                }
                else if (_node2.LocalName == "Displacement")
                {
                    // Offsets are rounded to whole numbers before they reach the area style.
                    _object.doSldReadDisplacement(_node2, ref _tmp7, ref _tmp7x);
                    _vect_params.Area.OffsetX = _tmp7;
                    _vect_params.Area.OffsetY = _tmp7x;
                }
            }
        }

        /// <summary>
        /// Fills the label settings of the current vector section from a TextSymbolizer: the field
        /// to show, font name, style and size, placement and rotation, and colour from Fill or
        /// Halo.
        /// </summary>
        private void doSldReadTextSymbolizer(IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            int _i1, _i10;
            
            IXMLNode _tmp2, _tmp2x;
            
            DRAROVEL_ParamsSectionVector _vect_params;

            double _tmp5 = 0;

            double _tmp4, _tmp4w;
            
            DRAROVEL_Bitmap _tmp6x = null;

            DRAROVEL_Point _tmp8, _tmp8x;
            DRAROVEL_Color _tmp3x;
            _tmp3x = default(DRAROVEL_Color);
            _tmp8 = default(DRAROVEL_Point);
            _tmp8x = _tmp8;
            
            _tmp4 = 0;
            _tmp4w = 0;

            string _tmp2y = null;
            _vect_params = (DRAROVEL_ParamsSectionVector)SldFeature;


            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _tmp2 = _node.ChildNodes[_i1];
                // Only PropertyName parts of Label are read, each replacing the last, so the value
                // becomes one field reference such as "{NAME}".
                if (_tmp2.LocalName == "Label")
                {
                    for (_i10 = 0; _i10 <= _tmp2.ChildNodes.Count - 1; _i10++)
                    {
                        _tmp2x = _tmp2.ChildNodes[_i10];
                        if (_tmp2x.LocalName == "PropertyName")
                            _vect_params.Labels.Value =  LorlaRel.RTL.__Global.Format("{%s}", new Object[]{_tmp2x.Text} ) ;
                    }
                }
                else if (_tmp2.LocalName == "Font")
                {
                    for (_i10 = 0; _i10 <= _tmp2.ChildNodes.Count - 1; _i10++)
                    {
                        _tmp2x = _tmp2.ChildNodes[_i10];
                        if (_tmp2x.LocalName == "CssParameter" || _tmp2x.LocalName == "SvgParameter")
                        {
                            // font-style and font-weight add flags to the existing style and never
                            // clear them, so italic and bold can both apply.
                            if (LorlaRel.RTL.__Global.VarToString(_tmp2x["name"]) == "font-family")
                            {
                                _vect_params.Labels.Font.Name = _tmp2x.Text;
                            }
                            else if (LorlaRel.RTL.__Global.VarToString(_tmp2x["name"]) == "font-style")
                            {
                                if (_tmp2x.Text == "italic")
                                {
                                    _vect_params.Labels.FontStyle = _vect_params.Labels.FontStyle | DRAROVEL_FontStyle.Italic;
                                }
                            }
                            else if (LorlaRel.RTL.__Global.VarToString(_tmp2x["name"]) == "font-weight")
                            {
                                if (_tmp2x.Text == "bold")
                                {
                                    _vect_params.Labels.FontStyle = _vect_params.Labels.FontStyle | DRAROVEL_FontStyle.Bold;
                                }
                            }
                            else if (LorlaRel.RTL.__Global.VarToString(_tmp2x["name"]) == "font-size")
                            {
                                // The size is read as an integer with 0 as the default when the
                                // text is not accepted.
                                _vect_params.Labels.Font.Size = LorlaRel.RTL.__Global.StrToIntDef(_tmp2x.Text, 0);
                            }
                        }
                    }
                }
                else if (_tmp2.LocalName == "LabelPlacement")
                {
                    for (_i10 = 0; _i10 <= _tmp2.ChildNodes.Count - 1; _i10++)
                    {
                        _tmp2x = _tmp2.ChildNodes[_i10];
                        if (_tmp2x.LocalName == "PointPlacement")
                        {
                            // Only the anchor and the rotation are used; the displacement read
                            // into _tmp8x is not applied.
                            _object.doSldReadAnchorPoint(_tmp2x, ref _tmp8, ref _tmp8x, ref _tmp4w);
                            // Rotation is converted from degrees to radians, e.g. 45 gives about
                            // 0.785.
                            _vect_params.Labels.Rotate = _tmp4w * Math.PI / 180;
                            _vect_params.Labels.Position = _object.CalculateAnchor(_tmp8);
                        }
                        else if (_tmp2x.LocalName == "LinePlacement")
                            _vect_params.Labels.Alignment = DRAROVEL_LabelAlignment.Follow;
                    }
                }
                else if (_tmp2.LocalName == "Halo")
                {
                    for (_i10 = 0; _i10 <= _tmp2.ChildNodes.Count - 1; _i10++)
                    {
                        _tmp2x = _tmp2.ChildNodes[_i10];
                        // A Halo's fill colour is written to the label colour, as the label Fill
                        // is; whichever of the two comes later in the symbolizer wins.
                        if (_tmp2x.LocalName == "Fill")
                        {
                            _object.doSldReadFill(_tmp2x, ref _tmp3x, ref _tmp6x, ref _tmp2y, ref _tmp4, ref _tmp5, ref _tmp4w);
                            _vect_params.Labels.Color = _object.doSldMakeColor(_tmp3x, _tmp4 );
                        }
                    }
                }
                else if (_tmp2.LocalName == "Fill")
                {
                    // The label Fill sets both the label colour and the font colour, with
                    // fill-opacity as alpha.
                    _object.doSldReadFill(_tmp2, ref _tmp3x, ref _tmp6x, ref _tmp2y, ref _tmp4, ref _tmp5, ref _tmp4w);
                    _vect_params.Labels.Color = _object.doSldMakeColor(_tmp3x, _tmp4);
                    _vect_params.Labels.Font.Color = _vect_params.Labels.Color;

                    // An image from a GraphicFill is passed to the labels, and the local reference
                    // is then released with FreeObject.
                    if (_tmp6x != null)
                    {
                        _vect_params.Labels.Bitmap = _tmp6x;

                        object _tmp6y = _tmp6x;
                        LorlaRel.RTL.__Global.FreeObject(ref _tmp6y);
                        _tmp6x = (DRAROVEL_Bitmap)_tmp6y;
                    }
                }
            }
        }

        /// <summary>
        /// Fills the pixel settings of a raster section: opacity, altitude colour zones from
        /// ColorMap, contrast options and shaded relief. It returns at once when the current
        /// section is not a pixel section, so raster symbolizers on vector layers are skipped.
        /// </summary>
        private void doSldReadRasterSymbolizer(IXMLNode _node)
        {
            DRAROVEL_SldFile _object = this ;
            IXMLNode _node2, _location, _tmp2x;
            int _i1, _i10;
            DRAROVEL_ParamsSectionPixel _rp;
            double _tmp6;

            DRAROVEL_Color _tmp4y;

            _tmp4y = default(DRAROVEL_Color);

            // Guard against applying raster settings to a vector section.
            if (!(SldFeature is DRAROVEL_ParamsSectionPixel))
                return ;

            _rp = (DRAROVEL_ParamsSectionPixel)SldFeature;
            
            _node2 = null;
            
            // Opacity is applied to ColorMap colours as they are read, so it only takes effect if
            // the Opacity element comes before the ColorMap.
            _tmp6 = 1;

            for (_i1 = 0; _i1 <= _node.ChildNodes.Count - 1; _i1++)
            {
                _tmp2x = _node.ChildNodes[_i1];
                if (_tmp2x.LocalName == "Opacity")
                {
                    // Raster opacity such as 0.7 becomes the alpha of every later colour map
                    // entry.
                    _tmp6 = LorlaRel.RTL.__Global.DotStrToFloat(_tmp2x.Text);
                }
                else if (_tmp2x.LocalName == "ColorMap")
                {
                    // Entries are paired with their successor, so the loop stops one short of the
                    // last child; a ColorMap with fewer than two children never enters it.
                    for (_i10 = 0; _i10 < _tmp2x.ChildNodes.Count - 1; _i10++)
                    {
                        _location = _tmp2x.ChildNodes[_i10];
                        // The next child gives the upper bound of the zone that starts at the
                        // current entry.
                        _node2 = _tmp2x.ChildNodes[_i10 + 1];
                        if (_location.LocalName == "ColorMapEntry")
                        {
                            _tmp4y = _object.doSldColor(LorlaRel.RTL.__Global.VarToString(_location.get_ChildValues("color")));
                            _tmp4y = _object.doSldMakeColor(_tmp4y, _tmp6);

                            // Each zone is "lower,upper,R:G:B:A,label". Entries 0 blue, 100 green
                            // and 200 red give zones from 0 to 100 in blue and from 100 to 200 in
                            // green here; the last entry is added below.
                            _rp.Pixel.AltitudeMapZones.Add(LorlaRel.RTL.__Global.Format("%s,%s,%d:%d:%d:%d,%s", new Object[]{_location.get_ChildValues("quantity"), _node2.get_ChildValues("quantity"), (int)_tmp4y.R, (int)_tmp4y.G, (int)_tmp4y.B, (int)_tmp4y.A, _location.get_ChildValues("label")} ));
                        }
                    }
                    
                    // After the loop _node2 holds the last child, which gets an open-ended zone
                    // with an empty upper bound, e.g. "200,,R:G:B:A,label" for the red entry
                    // above.
                    if (_node2 != null)
                    {
                        _tmp4y = _object.doSldColor(LorlaRel.RTL.__Global.VarToString(_node2.get_ChildValues("color")));

                        _tmp4y = _object.doSldMakeColor(_tmp4y, _tmp6);
                        _rp.Pixel.AltitudeMapZones.Add(LorlaRel.RTL.__Global.Format("%s,%s,%d:%d:%d:%d,%s", new Object[]{_node2.get_ChildValues("quantity"), "", (int)_tmp4y.R, (int)_tmp4y.G, (int)_tmp4y.B, (int)_tmp4y.A, _node2.get_ChildValues("label")} ));
                    }
                }
                else if (_tmp2x.LocalName == "ContrastEnhancement")
                {
                    // GammaValue is scaled by 100 and truncated into brightness, so 1.5 gives 150
                    // and 0.333 gives 33.
                    for (_i10 = 0; _i10 <= _tmp2x.ChildNodes.Count - 1; _i10++)
                    {
                        _location = _tmp2x.ChildNodes[_i10];
                        // Normalize and Histogram only switch flags on; their absence leaves the
                        // defaults from ClearAndSetDefaults.
                        if (_location.LocalName == "Normalize")
                            _rp.Pixel.ContrastEnhanced = true;
                        else if (_location.LocalName == "Histogram")
                            _rp.Pixel.Histogram = true;
                        else if (_location.LocalName == "GammaValue")
                            _rp.Pixel.Brightness = (int)(LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.DotStrToFloat(_location.Text) * 100 ));
                    }
                }
                else if (_tmp2x.LocalName == "ShadedRelief")
                {
                    // Shading is switched on by the ShadedRelief element alone, whatever its
                    // children are.
                    _rp.Pixel.GridShadow = true;

                    for (_i10 = 0; _i10 <= _tmp2x.ChildNodes.Count - 1; _i10++)
                    {
                        _location = _tmp2x.ChildNodes[_i10];

                        // ReliefFactor is used as the shadow angle, and only for grid layers.
                        if (_location.LocalName == "ReliefFactor" && SldLayer.IsGrid())
                            _rp.Pixel.GridShadowAngle = LorlaRel.RTL.__Global.DotStrToFloat(_location.Text);
                    }
                }
            }
        }

        /// <summary>
        /// Frees the XML document owned by this object before the base class cleanup runs;
        /// FreeObject takes the field by ref and its result is written back to the field.
        /// </summary>
        protected internal override void doDestroy()
        {
            object tres = SldXmlRoot;
            LorlaRel.RTL.__Global.FreeObject(ref tres);
            SldXmlRoot = (DRAROVEL_XMLDocument)tres;

            base.doDestroy();
        }
        /// <summary>
        /// Loads the SLD file into a new XML document when the file exists. A missing file leaves
        /// the document empty, and ReadConfig then returns without changes when SldDocument is
        /// null.
        /// </summary>
        public DRAROVEL_SldFile( string _fileName ) 
        {
            // Library initialisation runs before any library object is created.
            DRAROVEL_Utils.ForceInit();

            SldXmlRoot = new DRAROVEL_XMLDocument ();
            SldFileName = _fileName;
            // A path that does not exist is not an error here; the object is built and reading
            // just finds nothing.
            if (__Global.SafeFileExists(_fileName))
                SldXmlRoot.LoadFromFile(_fileName);
            
            // Taken once at construction; every reader starts from this element.
            SldDocument = SldXmlRoot.DocumentElement;
        }

        /// <summary>
        /// Applies the loaded SLD to the given layer, replacing its parameter list when a layer and
        /// style element are found. Null layer or no document element returns without changes.
        /// </summary>
        public void ReadConfig(DRAROVEL_Layer _layer)
        {
            DRAROVEL_SldFile _object = this ;
            // Both guards run before SldLayer is assigned, so a rejected call leaves any earlier
            // bound layer in place.
            if (_layer == null)
                return;

            if (SldDocument == null)
                return;

            // SldLayer must be set before doSldRead, because every reader works on this layer and
            // its current parameter section.
            SldLayer = _layer;
            _object.doSldRead();
        }
    }
}
