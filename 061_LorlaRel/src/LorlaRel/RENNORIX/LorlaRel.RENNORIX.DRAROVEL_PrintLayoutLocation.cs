/*
 * Holds the measurements that place a print layout element: a snap grid, a position made of value,
 * unit and anchor, a width, and a location made of four positions plus a pixel Rectangle. Pixel
 * coordinates here are relative to the print area's top-left corner. Margin anchors measure from
 * the print area's edges and border anchors from the page's edges, with right and bottom anchors
 * counting inward. Location turns its positions into Rectangle using page geometry and dpi, turns
 * a dragged pixel rectangle back into positions, and moves positions by whole snap steps, snapping
 * through DRAROVEL_PrintLayoutSnap.Round.
 */
namespace LorlaRel.RENNORIX
{
    using System;
    using System.Drawing;
    using LorlaRel.RTL;
    
    /// <summary>
    ///   Snapping grid settings. 
    /// </summary>
    public class DRAROVEL_PrintLayoutSnap
    {
        /// <summary>
        /// Value.
        /// </summary>
        public double Value;
        /// <summary>
        /// Unit.
        /// </summary>
        public DRAROVEL_PrintLayoutUnits Units;

        /// <summary>
        /// A snap Value of 0 turns snapping off. PixelsToPosition skips Round for it, and the
        /// bounds form of UpdateRectangle keeps the given bounds. The delta form of UpdateRectangle
        /// multiplies every delta by it, so nothing moves.
        /// </summary>
        public static DRAROVEL_PrintLayoutSnap CreateDefault()
        {
            DRAROVEL_PrintLayoutSnap result = new DRAROVEL_PrintLayoutSnap();
            result.Value = 0; 
            result.Units = DRAROVEL_PrintLayoutUnits.uCm;
            return result;
        }
           
        /// <summary>
        /// Return position as a string.
        /// </summary>
        /// <returns>
        /// position as string.
        /// </returns>
        public String AsText()
        {
            // Value.ToString() follows the current culture, so the decimal separator may be a
            // comma. StrToFloat turns a comma into a dot, so SetValues reads either form back.
            String res = Value. ToString()  + DRAROVEL_PrintUtils.UnitToText(Units);

            return res;        
        }
        
        /// <summary>
        /// Set value from string.
        /// </summary>
        /// <param name="_values">
        /// string
        /// </param>   
        public void SetValues(String _values)
        {
            // Example: "5 mm" gives d = 5 and s = "mm", which goes to TextToUnit. "0mm", or text
            // with no readable number, gives d = 0, and the unit is forced to uCm whatever the
            // suffix says, matching CreateDefault.
            double d;
            String s;
            StrToFloat(_values, out d, out s );
            Value = d;
            if (d == 0)
                Units = DRAROVEL_PrintLayoutUnits.uCm;
            else
                Units = DRAROVEL_PrintUtils.TextToUnit(s);
        }

        /// <summary>
        /// Split text into a numeric value and a unit suffix.
        /// </summary>
        internal static void StrToFloat(String _text, out double _value, out String _units)
        {
            // Three-state scan. State 0 takes the first character into the number unconditionally,
            // so a leading '-' survives, and so would a letter. State 1 keeps adding spaces, dots,
            // digits and commas (turned into dots) to the number. The first other character starts
            // the unit, and state 2 copies every remaining character into it. Examples: "2,5cm"
            // gives "2.5" and "cm"; "-1.5 in" gives "-1.5 " and "in"; "1e3mm" gives "1" and
            // "e3mm".
            int state = 0;
            String num = "";
            String unit = "";
            double v;

            if (_text != null)
            {
                for (int i = 0; i < _text.Length; i++)
                {
                    char c = _text[i];
                    switch (state)
                    {
                        case 0:
                            state = 1;
                            num = new String(c, 1);
                            break;
                        case 1:
                            if (c == ',')
                                c = '.';
                            if (c == ' ' || c == '.' || (c >= '0' && c <= '9'))
                                num += new String(c, 1);
                            else
                            {
                                state = 2;
                                unit = new String(c, 1);
                            }
                            break;
                        case 2:
                            unit += new String(c, 1);
                            break;
                    }
                }
            }

            // The collected number is trimmed before parsing. Null or empty text, an empty number,
            // or any exception from DotStrToFloat all end with a value of 0. The unit text is
            // whatever was collected and may be empty.
            num = LorlaRel.RTL.__Global.Trim(num);
            try
            {
                if (!LorlaRel.RTL.__Global.IsStringEmpty(num))
                    v = LorlaRel.RTL.__Global.DotStrToFloat(num);
                else
                    v = 0;
            }
            catch (Exception)
            {
                v = 0;
            }

            _value = v;
            _units = unit;
        }

        /// <summary>
        /// Snaps _v to a multiple of this grid step; _v is a value in unit _u, measured according
        /// to anchor _a. The grid is counted from the print area's left or top edge whatever the
        /// anchor. The value is converted into a distance from that edge, rounded, and converted
        /// back into the anchor's frame. Value must be nonzero, because each unit branch divides by
        /// it and the pixel fallback divides by its pixel size.
        /// </summary>
        public double Round(float _v, DRAROVEL_PrintLayoutUnits _u, DRAROVEL_PrintLayoutAnchor _a, Rectangle _print_area, 
                                       int _page_width, int _page_height, int _dpi
                                      )
        {
            int i, j;
            double v1, v;
            bool incorrect;
            v1 = _v;
            v  = _v;
            double res = v1;

            // size stays 0 for aLeftMargin and aTopMargin. Their values already measure from the
            // print area's left or top edge, so neither anchor switch changes them.
            double size = 0;
            // Example for aRightMargin: with a print area 10.3 cm wide, _u = uCm and _v = 2.2, v
            // becomes 8.1, the distance from the print area's left edge. Border anchors subtract
            // the print area's offset on the page: for aLeftBorder, v is _v minus the print area's
            // Left converted to _u.
            switch (_a) {
                case  DRAROVEL_PrintLayoutAnchor.aRightMargin:
                    size = DRAROVEL_PrintUtils.FromPixels(_print_area.Right - _print_area.Left, _u, _dpi);
                    v = size - v1;
                    break;
                case  DRAROVEL_PrintLayoutAnchor.aBottomMargin:
                    size = DRAROVEL_PrintUtils.FromPixels(_print_area.Bottom - _print_area.Top, _u, _dpi);
                    v = size - v1;
                    break;
                case  DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                    size = DRAROVEL_PrintUtils.FromPixels(_print_area.Left, _u, _dpi);
                    v = v1 - size;
                    break;
                case  DRAROVEL_PrintLayoutAnchor.aTopBorder:
                    size = DRAROVEL_PrintUtils.FromPixels(_print_area.Top, _u, _dpi);
                    v = v1 - size;
                    break;
                case  DRAROVEL_PrintLayoutAnchor.aRightBorder:
                    size = DRAROVEL_PrintUtils.FromPixels(_page_width - _print_area.Left, _u, _dpi);
                    v = size - v1;
                    break;
                case  DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                    size = DRAROVEL_PrintUtils.FromPixels(_page_height - _print_area.Top, _u, _dpi);
                    v = size - v1;
                    break;
            }

            incorrect = false;
            // Rounds v to the grid when the position unit and the snap unit are both metric (cm,
            // mm) or both imperial (in, pt), scaling by 10 or 72 between them. Example: _u = uCm,
            // snap 5 mm and v = 1.3 give j = RoundS(1.3 * 10 / 5) = RoundS(2.6) and res = j * 5 /
            // 10, which is 1.5 when j is 3. Mixed systems and any pixel unit set incorrect
            // instead.
            switch (_u)
	        {
                case DRAROVEL_PrintLayoutUnits.uCm  :
                    switch (this.Units)
	                {
                        case DRAROVEL_PrintLayoutUnits.uCm  :
                            j = (int)RTL.__Global.RoundS(v / this.Value);
                            res = j * this.Value;
                            break;
                        case DRAROVEL_PrintLayoutUnits.uMm : 
                            j = (int)RTL.__Global.RoundS(v * 10 / this.Value);
                            res = j * this.Value / 10;
                            break;
                        default:
                            incorrect = true;
                            break;
		            }
                    break;
                case DRAROVEL_PrintLayoutUnits.uMm :
                    switch (this.Units)
	                {
                        case DRAROVEL_PrintLayoutUnits.uCm  :
                            j = (int)RTL.__Global.RoundS(v / (this.Value * 10));
                            res = j * (this.Value * 10);
                            break;
                        case DRAROVEL_PrintLayoutUnits.uMm  :
                            j = (int)RTL.__Global.RoundS(v / this.Value);
                            res = j * this.Value;
                            break;
                        default :
                            incorrect = true;
                            break;
		            }
		            break;
		            case DRAROVEL_PrintLayoutUnits.uIn  :
                        switch (this.Units)
	                    {
                            case DRAROVEL_PrintLayoutUnits.uIn  :
                                j = (int)RTL.__Global.RoundS(v / this.Value);
                                res = j * this.Value;
                                break;
                            case DRAROVEL_PrintLayoutUnits.uPt  :
                                j = (int)RTL.__Global.RoundS(v * 72 / this.Value);
                                res = j * this.Value / 72;
                                break;
                            default :
                                incorrect = true;
                                break;
		                }
		                break;
                    case DRAROVEL_PrintLayoutUnits.uPt:
                        switch (this.Units)
	                    {
                            case DRAROVEL_PrintLayoutUnits.uIn  :
                                j = (int)RTL.__Global.RoundS(v / (this.Value * 72));
                                res = j * this.Value * 72;
                                break;
                            case DRAROVEL_PrintLayoutUnits.uPt  :
                                j = (int)RTL.__Global.RoundS(v / this.Value);
                                res = j * this.Value;
                                break;
                            default :
                                incorrect = true;
                                break;
		                }
		                break;
                    case DRAROVEL_PrintLayoutUnits.uPx:
                        incorrect = true;
                        break;
            }

            // Pixel fallback: i is the snap step in pixels. v is rounded to a whole number of
            // those steps and converted back to _u, so the result depends on _dpi.
            if (incorrect == true)
            {
                i = DRAROVEL_PrintUtils.ToPixels(this.Value, this.Units, _dpi);
                j = (int)RTL.__Global.RoundS((double) (DRAROVEL_PrintUtils.ToPixels(v, _u, _dpi)) / i);
                res = DRAROVEL_PrintUtils.FromPixels(j * i, _u, _dpi);
            }
                
            // Maps the rounded distance from the print area's left or top edge back into the
            // anchor's frame. Continuing the aRightMargin example with a 1 cm step: if j is 8, res
            // 8 becomes 10.3 - 8 = 2.3, not 2, because the grid lines are counted from the left
            // edge.
            switch (_a)
	        {
                case DRAROVEL_PrintLayoutAnchor.aRightMargin  :
                    res = size - res;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomMargin  :
                    res = size - res;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aLeftBorder  :
                    res += size;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aTopBorder  :
                    res += size;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aRightBorder  :
                    res = size - res;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomBorder  :
                    res = size - res;
                    break;
	        }
            
            return res;
        }

    } // DRAROVEL_PrintLayoutSnap
    

    /////////////////////////////////////////////////////////////////////

    public class DRAROVEL_PrintLayoutPosition 
    {
        /// <summary>
        /// Value.
        /// </summary>
        public double Value;
        
        /// <summary>
        /// Unit.
        /// </summary>
        public DRAROVEL_PrintLayoutUnits Units;

        /// <summary>
        /// Position anchor.
        /// </summary>
        public DRAROVEL_PrintLayoutAnchor Anchor;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_units"></param>
        /// <param name="_anchor"></param>
        public DRAROVEL_PrintLayoutPosition(double _value, DRAROVEL_PrintLayoutUnits _units, DRAROVEL_PrintLayoutAnchor _anchor) 
        {
            Value   = _value;
            Units   = _units;
            Anchor  = _anchor;
        }

        /// <summary>
        /// Return position as a string.
        /// </summary>
        /// <returns>
        /// position as string.
        /// </returns>
        public String AsText()
        {
            // Writes the anchor as its integer value, then a space, then the value via
            // DotFloatToStr, then the unit text.
            String un = DRAROVEL_PrintUtils.UnitToText(Units);
            String res = RTL.__Global.Format("%s %s%s", new Object[] {
                                            LorlaRel.RTL.__Global.IntToStr((int)Anchor),
                                            LorlaRel.RTL.__Global.DotFloatToStr(Value),  
                                            un
                                        });
                                         
            return res;        
        }

        /// <summary>
        /// Return position in a TPL text format.
        /// </summary>
        /// <returns>
        /// TPL string.
        /// </returns>
        public String AsTplText()
        {
            // The template form encodes the anchor without naming it. '!' marks a negative Value,
            // '*' marks a margin anchor (a border anchor gets nothing), and the number is |Value|,
            // negated for right and bottom anchors. Examples: 2 with aRightMargin gives '*', then
            // -2 as DotFloatToStr formats it, then the unit. -2 with aLeftBorder gives '!'
            // followed by 2. -2 with aBottomBorder gives '!' followed by -2. Which edge it is
            // comes from the attribute name Write uses.
            String neg = (Value >= 0) ? "" : "!";
           
            // An anchor outside these eight cases leaves anc null, which String.Format writes as
            // empty, and keeps sig at 1.
            String anc = null ;
            switch ( this.Anchor )
	        {
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin  :
                    anc = "*" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aLeftBorder  :
                    anc = "" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aTopMargin  :
                    anc = "*" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aTopBorder  :
                    anc = "" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aRightMargin  :
                    anc = "*" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aRightBorder  :
                    anc = "" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomMargin  :
                    anc = "*" ;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomBorder  :
                    anc = "" ;
                    break;
	        }
            
            int sig = 1;
            switch ( this.Anchor )
	        {
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin  :
                    sig = 1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aLeftBorder  :
                    sig = 1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aTopMargin  :
                    sig = 1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aTopBorder  :
                    sig = 1;
                    break;
                
                case DRAROVEL_PrintLayoutAnchor.aRightMargin  :
                    sig = -1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aRightBorder  :
                    sig = -1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomMargin  :
                    sig = -1;
                    break;
                case DRAROVEL_PrintLayoutAnchor.aBottomBorder  :
                    sig = -1;
                    break;
	        }
            
            String un = DRAROVEL_PrintUtils.UnitToText(Units);
            String res = String.Format("{0}{1}{2}{3}", neg, anc, LorlaRel.RTL.__Global.DotFloatToStr(sig * LorlaRel.RTL.__Global.Abs(Value)), un );
            
            return res;        
        }

         /// <summary>
        /// Set values from string and unit.
        /// </summary>
        /// <param name="_value">
        /// value.
        /// </param>   
        /// <param name="_units">
        /// position unit.
        /// </param>   
        /// <param name="_anchor">
        /// position anchor.
        /// </param>   
        public void SetValues( double _value, String _units, DRAROVEL_PrintLayoutAnchor _anchor)
        {
            // The unit is parsed from text; the value is stored as given, so the sign is kept,
            // unlike DRAROVEL_PrintLayoutWidth.SetValues.
            Value = _value;
            Units = DRAROVEL_PrintUtils.TextToUnit(_units);
            this.Anchor = _anchor;
        }

    } // DRAROVEL_PrintLayoutPosition
    

    /////////////////////////////////////////////////////////////////////

    public class DRAROVEL_PrintLayoutWidth 
    {
        /// <summary>
        /// Value.
        /// </summary>
        public double Value;
        
        /// <summary>
        /// Unit.
        /// </summary>
        public DRAROVEL_PrintLayoutUnits Units;
        
        /// <summary>
        /// Pixel value.
        /// </summary>
        public int Width;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="_value"></param>
        /// <param name="_units"></param>
        public DRAROVEL_PrintLayoutWidth(double _value, DRAROVEL_PrintLayoutUnits _units)
        {
            Value = _value;
            Units = _units;
            Width = 0;
        }

        /// <summary>
        /// Return width as a string.
        /// </summary>
        /// <returns>
        /// position as string.
        /// </returns>
        public String AsText()
        {
            String un = DRAROVEL_PrintUtils.UnitToText(Units);
            String res = RTL.__Global.Format("%s%s", new Object[] {
                                            LorlaRel.RTL.__Global.DotFloatToStr(Value),  
                                            un
                                        });
                                         
            return res;        
        }

        /// <summary>
        /// Set values from string and unit.
        /// </summary>
        /// <param name="_value">
        /// value.
        /// </param>   
        /// <param name="_units">
        /// position unit.
        /// </param>   
        public void SetValues(double _value, String _units)
        {
            // Abs makes a negative width positive, so -0.5 is stored as 0.5; the unit text is
            // parsed by TextToUnit.
            Value = LorlaRel.RTL.__Global.Abs(_value);
            Units = DRAROVEL_PrintUtils.TextToUnit(_units);
        }

    } // DRAROVEL_PrintLayoutWidth
    

    /////////////////////////////////////////////////////////////////////

    public class DRAROVEL_PrintLayoutLocation 
    {
        /// <summary>
        /// Left.
        /// </summary>
        public DRAROVEL_PrintLayoutPosition Left;

        /// <summary>
        /// Right.
        /// </summary>
        public DRAROVEL_PrintLayoutPosition Right;
        
        /// <summary>
        /// Top.
        /// </summary>
        public DRAROVEL_PrintLayoutPosition Top;

        /// <summary>
        /// Bottom.
        /// </summary>
        public DRAROVEL_PrintLayoutPosition Bottom;
        
        /// <summary>
        /// Position in pixel.
        /// </summary>
        public System.Drawing.Rectangle Rectangle;
        
        /////////////////////////////////////////////////////////////////////

        public static DRAROVEL_PrintLayoutLocation CreateDefault()
        {
            // The default is a 1 cm square. Its left and right edges are 1 and 2 cm from the print
            // area's left edge, and its top and bottom are 1 and 2 cm from its top edge. Right and
            // bottom use left and top margin anchors, so all four count from the same sides.
            // Rectangle gets Rect(1, 1, 2, 2) and matches the positions only after UpdateRectangle
            // runs with real page geometry.
            DRAROVEL_PrintLayoutLocation result = new DRAROVEL_PrintLayoutLocation();
            result.Left   =  new DRAROVEL_PrintLayoutPosition(1, DRAROVEL_PrintLayoutUnits.uCm, DRAROVEL_PrintLayoutAnchor.aLeftMargin);
            result.Right  =  new DRAROVEL_PrintLayoutPosition(2, DRAROVEL_PrintLayoutUnits.uCm, DRAROVEL_PrintLayoutAnchor.aLeftMargin);
            result.Top    =  new DRAROVEL_PrintLayoutPosition(1, DRAROVEL_PrintLayoutUnits.uCm, DRAROVEL_PrintLayoutAnchor.aTopMargin);
            result.Bottom =  new DRAROVEL_PrintLayoutPosition(2, DRAROVEL_PrintLayoutUnits.uCm, DRAROVEL_PrintLayoutAnchor.aTopMargin);
            result.Rectangle = LorlaRel.RTL.__Global.Rect(1, 1, 2, 2);
            return result;
        }
        
        
        /// <summary>
        /// Page geometry bundled so PositionToPixels takes one ref argument: the print area within
        /// the page, the page size in pixels, and the dpi passed to the unit conversions.
        /// </summary>
        internal struct PageInfo
        {
            public Rectangle _print_area;
            public int _page_width;
            public int _page_height;
            public int _dpi;
        }


        /// <summary>
        /// Turns one position into a pixel coordinate relative to the print area's left or top
        /// edge, the frame Rectangle uses. The value is converted to pixels first and then moved
        /// into that frame according to the anchor.
        /// </summary>
        internal static int PositionToPixels( ref PageInfo _aux,  double _value,  DRAROVEL_PrintLayoutAnchor _anchor,  DRAROVEL_PrintLayoutUnits _units) 
        {
            int res = DRAROVEL_PrintUtils.ToPixels( _value, _units, _aux._dpi );
            switch( _anchor ) 
            {
                // Example with print area Left 50 and Right 850, page width 1000 and a converted
                // value of 100 px: aLeftMargin gives 100, aLeftBorder 100 - 50 = 50, aRightMargin
                // 850 - 50 - 100 = 700, and aRightBorder 1000 - 50 - 100 = 850. aLeftMargin has no
                // statements and falls to aTopMargin's break, so both return the converted value
                // unchanged.
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin :
                
                
                case DRAROVEL_PrintLayoutAnchor.aTopMargin :
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                res -= _aux._print_area.Left ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aTopBorder:
                res -= _aux._print_area.Top ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aRightMargin :
                res  = _aux._print_area.Right - _aux._print_area.Left - res ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aBottomMargin :
                res =  _aux._print_area.Bottom - _aux._print_area.Top - res ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aRightBorder :
                res  = _aux._page_width - _aux._print_area.Left - res ;
                
                break;
                
                
                
                case DRAROVEL_PrintLayoutAnchor.aBottomBorder :
                res =  _aux._page_height - _aux._print_area.Top - res ;
                
                break;
            }
            
            return res;
        }

        /// <summary>
        /// Same geometry as PageInfo, plus the snap grid that PixelsToPosition applies.
        /// </summary>
        internal struct SnapPageInfo
        {
            public Rectangle _print_area;
            public int _page_width;
            public int _page_height;
            public int _dpi;
            public DRAROVEL_PrintLayoutSnap _snap;
        }


        /// <summary>
        /// Inverse of PositionToPixels: takes a coordinate relative to the print area's left or top
        /// edge and rewrites it as pixels measured the anchor's way. It then converts to _units,
        /// snaps when _snap.Value is positive, and rounds to a per-unit number of decimals.
        /// _aux._snap must not be null. Example with print area Left 50 and Right 850: _pixels 700
        /// with aRightMargin gives 850 - 50 - 700 = 100 px before conversion.
        /// </summary>
        internal static double PixelsToPosition( ref SnapPageInfo _aux, int _pixels, DRAROVEL_PrintLayoutUnits _units, DRAROVEL_PrintLayoutAnchor _anchor ) 
        {
            int pixels;
            double value;
            double res = 0;
            
            pixels = 0 ;
            switch( _anchor ) 
            {
                case DRAROVEL_PrintLayoutAnchor.aLeftMargin:
                pixels = _pixels ;
                
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aRightMargin:
                pixels  = _aux._print_area.Right - _aux._print_area.Left - _pixels ;
                
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aLeftBorder:
                pixels = _pixels + _aux._print_area.Left ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aRightBorder:
                pixels = _aux._page_width - _aux._print_area.Left - _pixels ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aTopMargin :
                pixels = _pixels ;
                
                
                break;
                
                
                case DRAROVEL_PrintLayoutAnchor.aBottomMargin :
                pixels = _aux._print_area.Bottom - _aux._print_area.Top - _pixels ;
                
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aTopBorder :
                pixels = _pixels + _aux._print_area.Top ;
                
                break;
                
                case DRAROVEL_PrintLayoutAnchor.aBottomBorder:
                pixels = _aux._page_height - _aux._print_area.Top - _pixels ;
                
                break;
            }
            // Round receives the value already in the anchor's frame, which is what it expects,
            // since it undoes and reapplies the anchor itself.
            value = (double)(DRAROVEL_PrintUtils.FromPixels( pixels, _units, _aux._dpi )) ;
            
            // Only a positive snap value snaps; 0 or a negative value leaves the converted value
            // as it is.
            if (  ( _aux._snap.Value > 0 ) ) 
            {
                value = _aux._snap.Round((float)value, _units, _anchor, _aux._print_area, _aux._page_width, _aux._page_height, _aux._dpi) ;
            }

            // RoundTo digits per unit: -2 for cm, in and pt, -1 for mm, and 0 for pixels. A unit
            // outside these five leaves res at 0.
            switch( _units ) {
                case DRAROVEL_PrintLayoutUnits.uCm:
                res = LorlaRel.RTL.__Global.RoundTo( value, -2 ) ;
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uMm:
                res = LorlaRel.RTL.__Global.RoundTo( value, -1 ) ;
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uIn:
                res = LorlaRel.RTL.__Global.RoundTo( value, -2 ) ;
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uPt:
                res = LorlaRel.RTL.__Global.RoundTo( value, -2 ) ;
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uPx:
                res = LorlaRel.RTL.__Global.RoundTo( value, 0 ) ;
                
                break;
            }
            
            return res;
        }

        
        /////////////////////////////////////////////////////////////////////

        internal struct PositionHolder
        {
            /// <summary>
            /// Wraps the position so ShiftValue and ShiftPixels can take it by ref; they only read
            /// its Anchor.
            /// </summary>
            public DRAROVEL_PrintLayoutPosition _position;
        }
        
        /// <summary>
        /// Page geometry plus the snap grid, used by MovePosition and by the delta form of
        /// UpdateRectangle.
        /// </summary>
        internal struct DeltaPageInfo
        {
            public DRAROVEL_PrintLayoutSnap _snap;
            public int _dpi;
            public Rectangle _print_area;
            public int _page_width;
            public int _page_height;
        }


        /// <summary>
        /// Moves a position by _delta, given in the snap grid's unit, and returns the new value.
        /// The position object is not changed here; the caller stores the result. A delta of 0
        /// returns the current value without snapping or rounding. Otherwise the delta is converted
        /// to the position's unit when both are in the same system, applied in the direction the
        /// anchor needs, snapped with Round, and rounded to the unit's decimals.
        /// </summary>
        internal static double MovePosition( ref DeltaPageInfo _aux, DRAROVEL_PrintLayoutPosition _position, double _delta ) 
        {
            
            int pixels;
            bool incorrect;
            float v;
            PositionHolder holder;	
            
            holder = new PositionHolder();
            holder._position = _position ;
            
            double res = holder._position.Value ;
            
            if (  _delta == 0 ) 
            {
                return res ;
            }
            
            // From here on the value is held as float, the type ShiftValue and Round take.
            v = (float)holder._position.Value;
            
            
            incorrect = false ;
            // Example: a 2 cm position anchored aLeftMargin, a 5 mm snap and one step, so _delta =
            // 5. The mm case passes 5 / 10 = 0.5, and the value becomes 2.5, or 1.5 for
            // aRightMargin because right and bottom values grow inward. A cm position against an
            // in, pt or px snap, and any px position, set incorrect.
            switch( holder._position.Units ) {
                
                case DRAROVEL_PrintLayoutUnits.uCm:
                switch( _aux._snap.Units ) {
                    case DRAROVEL_PrintLayoutUnits.uCm:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)_delta );
                    
                    break;
                    
                    case DRAROVEL_PrintLayoutUnits.uMm:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)(_delta / 10) );
                    
                    break;
                    
                    default:
                    incorrect = true ;
                    
                    break;
                }
                
                
                
                
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uMm:
                switch( _aux._snap.Units ) {
                    case DRAROVEL_PrintLayoutUnits.uCm:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)(_delta*10) );
                    
                    break;
                    
                    case DRAROVEL_PrintLayoutUnits.uMm:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)_delta );
                    
                    break;
                    
                    default:
                    incorrect = true ;
                    
                    break;
                }
                
                
                
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uIn:
                switch( _aux._snap.Units ) {
                    case DRAROVEL_PrintLayoutUnits.uIn:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)_delta );
                    
                    break;
                    
                    case DRAROVEL_PrintLayoutUnits.uPt:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)(_delta / 72) );
                    
                    break;
                    
                    default:
                    incorrect = true ;
                    
                    break;
                }
                
                
                
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uPt:
                switch( _aux._snap.Units ) {
                    case DRAROVEL_PrintLayoutUnits.uIn:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)(_delta * 72) );
                    
                    break;
                    
                    case DRAROVEL_PrintLayoutUnits.uPt:
                    v = ShiftValue( ref _aux,  ref holder,  v, (float)_delta );
                    
                    break;
                    
                    default:
                    incorrect = true ;
                    
                    break;
                }
                
                
                
                
                break;
                
                case DRAROVEL_PrintLayoutUnits.uPx:
                incorrect = true ;
                
                break;
            }
            
            // Pixel fallback: the value and the delta are both converted to pixels, shifted as
            // integers and converted back to the position's unit. The shift is therefore whole
            // pixels at _dpi.
            if (  incorrect ) 
            {
                pixels = ShiftPixels( ref _aux, ref holder, DRAROVEL_PrintUtils.ToPixels( v, holder._position.Units, _aux._dpi ), DRAROVEL_PrintUtils.ToPixels( _delta, _aux._snap.Units, _aux._dpi ) );
                v = (float)(DRAROVEL_PrintUtils.FromPixels( pixels, holder._position.Units, _aux._dpi ));
            }
            
            // Snapping runs even when the shifted value is already on the grid. In the delta
            // UpdateRectangle path _aux._snap.Value is nonzero here, since a zero snap makes every
            // delta 0 and MovePosition returns earlier.
            v = (float)_aux._snap.Round( v, holder._position.Units, holder._position.Anchor, _aux._print_area, _aux._page_width, _aux._page_height, _aux._dpi );
            
            // Same per-unit decimal rounding as PixelsToPosition. A unit outside the five returns
            // the original, unshifted value still held in res.
            switch( holder._position.Units ) {
                
                case DRAROVEL_PrintLayoutUnits.uCm:
                res = LorlaRel.RTL.__Global.RoundTo(v, -2);
                break;

                
                case DRAROVEL_PrintLayoutUnits.uMm:
                res = LorlaRel.RTL.__Global.RoundTo(v, -1);
                break;

                
                case DRAROVEL_PrintLayoutUnits.uIn:
                res = LorlaRel.RTL.__Global.RoundTo(v, -2);
                break;

                
                case DRAROVEL_PrintLayoutUnits.uPt:
                res = LorlaRel.RTL.__Global.RoundTo(v, -2);
                break;

                
                case DRAROVEL_PrintLayoutUnits.uPx:
                res = LorlaRel.RTL.__Global.RoundTo(v, 0);
                break;
            }
            
            return res;
        }


        /// <summary>
        /// Applies _delta in screen direction. Values anchored left or top add it; values anchored
        /// right or bottom subtract it, because they are measured inward from the far edge. A
        /// positive delta therefore always moves toward the right or bottom. An anchor outside the
        /// eight returns _value unchanged.
        /// </summary>
        internal static float ShiftValue( ref DeltaPageInfo _aux, ref PositionHolder _holder, float _value, float _delta ) 
        {
            float res;
            
            res = _value;
            
            if (_holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aLeftMargin
                || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aLeftBorder 
              )
            {
                res = (float)(_value + _delta);
            }
            
            if (  _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aTopMargin 
                || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aTopBorder
                )
            {
                res = (float)(_value + _delta);
            }
            if (  _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aRightMargin 
                || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aRightBorder
                )
            {
                res = (float)(_value - _delta);
            }
            
            if (  _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aBottomMargin 
                || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aBottomBorder
                )
            {
                res = (float)(_value - _delta);
            }

            return res;
        }

        /// <summary>
        /// Integer counterpart of ShiftValue, used by MovePosition's pixel fallback. For example,
        /// 120 px with a 10 px delta gives 130 for aTopBorder and 110 for aBottomBorder.
        /// </summary>
        internal static int ShiftPixels( ref DeltaPageInfo _aux, ref PositionHolder _holder, int _value, int _delta ) 
        {
            int res;
            
            res = _value ;
            
            if (  _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aLeftMargin
                || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aLeftBorder 
              ) 
            {
                res = _value + _delta ;
            }
            
            if ( _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aTopMargin 
                 || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aTopBorder 
               )
            {
                res = _value + _delta ;
            }

            if (
                  _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aRightMargin
               || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aRightBorder 
               )
            {
                res = _value - _delta ;
            }
            
            if ( _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aBottomMargin
                 || _holder._position.Anchor == DRAROVEL_PrintLayoutAnchor.aBottomBorder 
               )
            {
                res = _value - _delta ;
            }
            
            return res;
        }

        /// <summary>
        /// Update rectangle basing on position values.
        /// </summary>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        public void UpdateRectangle( System.Drawing.Rectangle _print_area, 
                                     int _page_width, 
                                     int _page_height, 
                                     int _dpi
                                   ) 
        {
            
            PageInfo aux;
            int left;
            int top;
            int right;
            int bottom;
            
            aux = new PageInfo();	
            
            aux._dpi = _dpi;
            aux._print_area = _print_area;
            aux._page_width = _page_width;
            aux._page_height = _page_height;
            
            // Each side is converted on its own with its own unit and anchor, so sides may mix
            // units and anchors. Left, Top, Right and Bottom must all be non-null.
            left = PositionToPixels( ref aux, this.Left.Value, this.Left.Anchor, this.Left.Units );
            
            top = PositionToPixels( ref aux, this.Top.Value, this.Top.Anchor, this.Top.Units );
                        
            right = PositionToPixels( ref aux, this.Right.Value, this.Right.Anchor, this.Right.Units );

            bottom = PositionToPixels( ref aux, this.Bottom.Value, this.Bottom.Anchor, this.Bottom.Units );
            
            // Min and Max order the edges, so a left of 300 and a right of 100 still give a
            // rectangle spanning 100 to 300.
            this.Rectangle = LorlaRel.RTL.__Global.Rect( LorlaRel.RTL.__Global.Min(left,right), LorlaRel.RTL.__Global.Min(top,bottom), LorlaRel.RTL.__Global.Max(left,right), LorlaRel.RTL.__Global.Max(top,bottom) ) ;
        }

        /// <summary>
        /// Update values basing on rectangle.
        /// </summary>
        /// <param name="_bounds"></param>
        /// <param name="_left"></param>
        /// <param name="_top"></param>
        /// <param name="_right"></param>
        /// <param name="_bottom"></param>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        /// <param name="_snap"></param>
        /// 
        public void UpdateRectangle( System.Drawing.Rectangle _bounds, 
                                     bool _left, 
                                     bool _top, 
                                     bool _right,
                                     bool _bottom, 
                                     DRAROVEL_PrintLayoutSnap _snap, 
                                     System.Drawing.Rectangle _print_area, 
                                     int _page_width, 
                                     int _page_height, 
                                     int _dpi
                                   ) 
        {
            SnapPageInfo _aux;
            
            _aux = new SnapPageInfo();

            _aux._print_area = _print_area;
            _aux._page_width = _page_width;
            _aux._page_height = _page_height;
            _aux._dpi = _dpi;
            _aux._snap = _snap;

            // Only sides whose flag is set take their value from _bounds, for example while a drag
            // moves just the right edge; the other sides keep their positions. _bounds must be in
            // the same print-area-relative pixels as Rectangle.
            if (_left) 
            {
                this.Left.Value = PixelsToPosition( ref _aux, _bounds.Left, this.Left.Units, this.Left.Anchor );
            }

            if ( _right) 
            {
                this.Right.Value = PixelsToPosition( ref _aux, _bounds.Right, this.Right.Units, this.Right.Anchor );
            }
                        
            if ( _top ) 
            {
                this.Top.Value = PixelsToPosition( ref _aux, _bounds.Top, this.Top.Units, this.Top.Anchor );
            }
          
            if ( _bottom ) 
            {
                this.Bottom.Value = PixelsToPosition( ref _aux, _bounds.Bottom, this.Bottom.Units, this.Bottom.Anchor );
            }

            // Without snapping, the given bounds become Rectangle as they are, so the decimal
            // rounding of the stored values does not move the drawn box. With a nonzero snap
            // value, Rectangle is rebuilt from the stored positions so it matches the grid.
            if (_aux._snap.Value == 0)
                this.Rectangle = _bounds;
            else
                UpdateRectangle( _aux._print_area, _aux._page_width, _aux._page_height, _aux._dpi) ;
        }

        /// <summary>
        /// Update values basing on rectangle.
        /// </summary>
        /// <param name="_delta_left"></param>
        /// <param name="_delta_top"></param>
        /// <param name="_delta_right"></param>
        /// <param name="_delta_bottom"></param>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        /// <param name="_snap"></param>
        /// 
        public void UpdateRectangle( double _delta_left, 
                                     double _delta_top, 
                                     double _delta_right,
                                     double _delta_bottom, 
                                     DRAROVEL_PrintLayoutSnap _snap, 
                                     System.Drawing.Rectangle _print_area, 
                                     int _page_width, 
                                     int _page_height, 
                                     int _dpi
                                   ) 
        {
            DeltaPageInfo _aux;

            _aux = new DeltaPageInfo();
            
            _aux._snap = _snap;
            _aux._dpi = _dpi;
            _aux._print_area = _print_area;
            _aux._page_width = _page_width;
            _aux._page_height = _page_height;
            
            // Deltas count snap steps and are turned into grid units by multiplying by
            // _snap.Value. For example, -2 with a 0.5 cm grid moves that side 1 cm toward the left
            // or top. A zero snap value zeroes every delta and leaves the values as they are.
            this.Left.Value = MovePosition( ref _aux, this.Left, _delta_left * _aux._snap.Value) ;
            
            this.Right.Value = MovePosition( ref _aux, this.Right, _delta_right * _aux._snap.Value ) ;
            
            this.Top.Value = MovePosition( ref _aux, this.Top, _delta_top * _aux._snap.Value ) ;
                        
            this.Bottom.Value = MovePosition( ref _aux, this.Bottom, _delta_bottom * _aux._snap.Value ) ;
            
            // The rectangle is always rebuilt from the updated positions, even when no value
            // changed.
            UpdateRectangle( _aux._print_area, _aux._page_width, _aux._page_height, _aux._dpi) ;
        }
        
        /// <summary>
        /// Update rectangle basing on position values.
        /// </summary>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        [Obsolete]
        public void UpdateRectangleEx( System.Drawing.Rectangle _print_area,  
                                       int _page_width, 
                                       int _page_height, 
                                       int _dpi
                                   ) 
        {
            // Behaves exactly like the four-argument UpdateRectangle.
            UpdateRectangle( _print_area, _page_width, _page_height, _dpi ) ;
        }

        
        /////////////////////////////////////////////////////////////////////
        /// <summary>
        /// Update values basing on rectangle.
        /// </summary>
        /// <param name="_bounds"></param>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        /// 
        [Obsolete]
        public void UpdateToRectangle( System.Drawing.Rectangle _bounds, 
                                       
                                       System.Drawing.Rectangle _print_area, 
                                       int _page_width, 
                                       int _page_height, 
                                       int _dpi
                                     ) 
        {
            // Updates all four sides with the default snap, whose Value is 0, so nothing is
            // snapped and Rectangle becomes _bounds.
            UpdateRectangle(_bounds, true, true, true, true, DRAROVEL_PrintLayoutSnap.CreateDefault(), _print_area, _page_width, _page_height, _dpi) ;
        }
        
         /// <summary>
        /// Update values basing on rectangle.
        /// </summary>
        /// <param name="_bounds"></param>
        /// <param name="_print_area"></param>
        /// <param name="_page_width"></param>
        /// <param name="_page_height"></param>
        /// <param name="_dpi"></param>
        /// 
        [Obsolete]
        public void UpdateToRectangleEx( System.Drawing.Rectangle _bounds, 
                                       System.Drawing.Rectangle _print_area, 
                                       int _page_width, 
                                       int _page_height, 
                                       int _dpi
                                     ) 
        {
            // Forwards its arguments to UpdateToRectangle unchanged.
            UpdateToRectangle(_bounds, _print_area, _page_width, _page_height, _dpi);
        }


    } // DRAROVEL_PrintLayoutLocation

}
