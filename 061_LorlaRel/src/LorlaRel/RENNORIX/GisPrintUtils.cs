//=============================================================================
//
// Description:
// Additional functions and classes for CustomSettings
//
//=============================================================================

#region Using directives

using System;
using LorlaRel.RTL;
using static LorlaRel.RTL.__Global;
using static LorlaRel.RENNORIX.__Global;
#endregion

#region class DRAROVEL_CustomPrinterSettings

namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Describes the structure of PrinterSettings.CustomSettings
	/// </summary>
	public class DRAROVEL_CustomPrinterSettings
	{
	    #region PublicFields

	    /// <summary>
	    /// Name of the page size.
	    /// </summary>
		public String Name;
	    /// <summary>
	    /// Specifies if orientation is landscape.
	    /// <value>Specify true for landscape</value>
	    /// </summary>
		public bool Landscape;
        /// <summary>
        /// Specifies if orientation is portrait.
        /// <value>Specify true for portrait</value>
        /// </summary>
		public bool Portrait;
        /// <summary>
        /// Size in pixels. X = Width, Y = Height.
        /// </summary>
		public System.Drawing.Point PageSize;
        /// <summary>
        /// Printable area in pixels.
        /// </summary>
		public System.Drawing.Rectangle  PrintArea;
        /// <summary>
        /// Resolution in pixels per inch.
        /// </summary>
		public int PPI;
	    #endregion

        #region Constructor/destructor
        /// <summary>
        /// Constructor to create instance of DRAROVEL_CustomPrinterSettings.
        /// </summary>
        public DRAROVEL_CustomPrinterSettings()
            : base()
        {
            // A zero size and an empty name mean that nothing was resolved.
            // ResolveCustomPrinterSettings relies on this to decide whether to return the object.
            Name = "";
            Landscape = false;
            Portrait = false;
            PageSize = Point(0, 0);
            PrintArea = Rect(0, 0, 0, 0);
            PPI = 0;
        }

        #endregion
	}
}
#endregion

#region class DRAROVEL_PageSizeTable
namespace LorlaRel.RENNORIX
{
	/// <summary>
	/// Table of all default paper sizes.
	/// </summary>
	public static class DRAROVEL_PageSizeTable
	{
	    /// <summary>
	    /// Page size definitions.
	    /// </summary>
	    public static DRAROVEL_PageSizeEntry[] Table;

	    #region internal routines

	    /// <summary>
	    /// The table is filled once, in the static constructor. It always has exactly 20 entries,
	    /// which is the bound hard-coded in IndexOf and GetPage.
	    /// </summary>
	    static DRAROVEL_PageSizeTable()
	    {
		    Table = new DRAROVEL_PageSizeEntry[20];
		    initTable();
	    }
	    
        internal static void initTable()		
        {
		    // All sizes are portrait pixels at 600 PPI with a 300 px (half-inch) margin. For
		    // example, A4 is 4960 x 7016 px, which is 8.27 x 11.69 in.
		    setEntry(0, "A0", Point(19866, 28087),
			    Rect(300, 300, 19566, 27787), 600);
		    setEntry(1, "A1", Point(14043, 19866),
			    Rect(300, 300, 13743, 19566), 600);
		    setEntry(2, "A2", Point(9933, 14043),
			    Rect(300, 300, 9633, 13743), 600);
		    setEntry(3, "A3", Point(7016, 9933),
			    Rect(300, 300, 6716, 9633), 600);
		    setEntry(4, "A4", Point(4960, 7016),
				Rect(300, 300, 4660, 6716), 600);
		    setEntry(5, "A5", Point(3508, 4960),
				Rect(300, 300, 3208, 4660), 600);
		    setEntry(6, "Arch A", Point(5400, 7200), 
			    Rect(300, 300, 5100, 6900), 600);
		    setEntry(7, "Arch B", Point(7200, 10800),
			    Rect(300, 300, 6900, 10500), 600);
		    setEntry(8, "Arch C", Point(10800, 14400),
			    Rect(300, 300, 10500, 14100), 600);
		    setEntry(9, "Arch D", Point(14400, 21600),
			    Rect(300, 300, 14100, 21300), 600);
		    setEntry(10, "Arch E", Point(21600, 28800),
			    Rect(300, 300, 21300, 28500), 600);
		    setEntry(11, "Arch E1", Point(18000, 25200),
			    Rect(300, 300, 17700, 24900), 600);
		    setEntry(12, "B3", Point(8338, 11811),
			    Rect(300, 300, 8038, 11511), 600);
		    setEntry(13, "B4", Point(5905, 8338),
			    Rect(300, 300, 5605, 8038), 600);
		    setEntry(14, "B5", Point(4157, 5905),
			    Rect(300, 300, 3857, 5605), 600);	    
		    setEntry(15, "Half Letter", Point(3300, 5100),
			    Rect(300, 300, 3000, 4800), 600);
		    setEntry(16, "Junior Legal", Point(3000, 4800),
			    Rect(300, 300, 2700, 4500), 600);
            setEntry(17, "Ledger/Tabloid", Point(6600, 10200),
		        Rect(300, 300, 6300, 9900), 600);
            setEntry(18, "Legal", Point(5100, 8400),
			    Rect(300, 300, 4800, 8100), 600);
            setEntry(19, "Letter", Point(5100, 6600),
			    Rect(300, 300, 4800, 6300), 600);
        }

        internal static void setEntry(int _index, String _name, System.Drawing.Point _pageSize,
                                      System.Drawing.Rectangle _printArea, int _ppi)
        {
            // Table elements are written in place by index. The index must be in the range 0..19.
            Table[_index].Name      = _name;
            Table[_index].PageSize  = _pageSize;
            Table[_index].PrintArea = _printArea;
            Table[_index].PPI       = _ppi;
        }
	    #endregion				

	    #region public static routines

	    /// <summary>
	    /// Determine the index of a page size definition by its name.
	    /// </summary>
	    /// <param name="_name">
	    /// Name of page size
	    /// </param>
	    /// <returns>
	    /// Index of the pager size or -1 if not found
	    /// </returns>
	    public static int IndexOf(String _name)
	    {
		    int result = -1;

		    // The bound 19 must match the table length set in the static constructor. The match is
		    // case-sensitive and returns the first hit.
		    for ( int i = 0; i <= 19; i++)
		    {
			    if (Table[i].Name == _name)
			    {
					result = i;
					break;
			    }
		    }
		    return result;		
	    }

	    /// <summary>
	    /// Obtain page size settings specified by an index.
	    /// </summary>
	    /// <param name="_index">
	    /// Index of a page size
	    /// </param>
	    /// <param name="_landscape">
	    /// Orientation
	    /// </param>
	    /// <param name="_name">
	    /// Name of page size
	    /// </param>
	    /// <param name="_pageSize">
	    /// Size of page size
	    /// </param>
	    /// <param name="_printArea">
	    /// Printable area
	    /// </param>
	    /// <param name="_ppi">
	    /// Resolution in Pixels Per Inch
	    /// </param>
	    /// <returns>
	    /// True if index is valid. False otherwise.
	    /// </returns>
	    public static bool GetPage(int     _index,
							       bool    _landscape,
							       ref string    _name,
								   ref System.Drawing.Point   _pageSize,
								   ref System.Drawing.Rectangle    _printArea,
								   ref int _ppi)
	    {
		    // The valid range is 0..19. An out-of-range index returns false and leaves all ref
		    // arguments untouched.
		    if ( (_index < 0) || (_index > 19) )
			    return false;
	    	
		    _name        = Table[_index].Name;
		    _pageSize    = Table[_index].PageSize;
		    _printArea   = Table[_index].PrintArea;
		    _ppi         = Table[_index].PPI;
	    	
		    // Entries are stored in portrait. Landscape swaps width and height, for example A4
		    // becomes 7016 x 4960, and the x and y coordinates of the printable area are swapped
		    // to match.
		    if(_landscape)
		    {
		        _pageSize = Point(_pageSize.Y, _pageSize.X);
		        _printArea = Rect(_printArea.Top, _printArea.Left,
		            _printArea.Bottom, _printArea.Right);
		    }
	    	
		    return true;
	    }
        #endregion
    }
}
#endregion

#region class DRAROVEL_PrintUtils
namespace LorlaRel.RENNORIX
{
    /// <summary>
    /// Miscellaneous print utilities.
    /// </summary>
    public class DRAROVEL_PrintUtils
    {
        #region routines

        /// <summary>
        /// Resolve printer custom settings text into its components.
        /// </summary>
        /// <param name="_settings">
        /// Text containing custom printer settings in one of the forms:
        /// a) &lt;name&gt;[;&lt;orientation&gt;]
        /// b) &lt;width&gt;&lt;unit&gt;;&lt;height&gt;&lt;unit&gt;
	    /// 
	    /// \&lt;orientation&gt;::&lt;landscape|portrait&gt;
	    /// \&lt;width&gt;::&lt;floating_point&gt;
	    /// \&lt;height&gt;::&lt;floating_point&gt;
	    /// \&lt;unit&gt;::&lt;cm|mm|in|pt|px&gt;
        /// </param>
        /// <returns>
        /// DRAROVEL_CustomPrinterSettings instance or null if nothing valid was resolved
        /// </returns>
        public static DRAROVEL_CustomPrinterSettings ResolveCustomPrinterSettings(String _settings)
        {
            // The whole text is trimmed first, so leading or trailing blanks never decide the
            // result. An empty or blank string returns null before any object is created.
            String Tmp = Trim(_settings);
			int iState;
			String sName, sOrientation; 
			String sWidth, sHeight;
			String sUnits, sHUnits;
            uint Params;
            bool done;

            sName = ""; sOrientation = ""; sWidth = ""; sUnits = "";
            sHeight = ""; sHUnits = "";
            iState = 0; Params = 1; done = false;

            if (IsStringEmpty(Tmp))
                return null; // custom NOT VALID

            // The result object is created only once the input is known to be non-empty. It is
            // freed again below if nothing usable is parsed.
            DRAROVEL_CustomPrinterSettings Result = new DRAROVEL_CustomPrinterSettings();

            {
                uint cTmp;

			    // This is a character-driven state machine. State 0 waits for the first character
			    // of a token. State 1 collects a page name and state 2 collects the orientation
			    // after the name. State 3 collects a number and state 4 collects its unit. The
			    // loop ends when done is set or the text runs out, so trailing text after a
			    // terminating ';' is ignored.
			    for ( int i = 0; (i <= Tmp.Length - 1) && !done; i++)
			    {
				    cTmp = Tmp[i];

				    switch( iState )
				    {
					    // A letter starts a name token. A sign, dot or digit starts a numeric
					    // token instead. Any other first character ends parsing, keeping whatever
					    // was collected so far.
					    case 0: if (((cTmp >= 97)&&(cTmp <= 122)) || ((cTmp >= 65)&&(cTmp <= 90))) //In ['a'..'z','A'..'Z']
								{
									iState = 1;
									sName = new String((char)cTmp, 1);;
								}
								else if (CharInSet((char)cTmp, new BranoMex.Elements.System.Set<char>( new byte[] {0,0,0,0,0,104,255,3})))// ['+','-','.','0'..'9']
								{
									// Params decides which dimension the number belongs to: 1 for
									// width, 2 for height. It only becomes 2 after the first unit
									// is closed by ';'.
									iState = 3;
									if(Params == 1)
										sWidth = new String((char)cTmp, 1);;
									if(Params == 2)
										sHeight = new String((char)cTmp, 1);;
								}	
							    else done = true;
							    break;
					    // Inside a name, ';' switches to orientation. For example, "A4;landscape"
					    // gives the name "A4" and the orientation "landscape".
					    case 1: if (cTmp == ';')
									    iState = 2;
								  else
								    sName += new String((char)cTmp, 1);;
							    break;
					    // A second ';' after the orientation stops parsing, so "A4;landscape;x"
					    // keeps only the first two fields.
					    case 2: if (cTmp == ';') 
							    done = true; 
						        else 
							    	sOrientation += new  String((char)cTmp, 1);;
							    break;
					    // Digits, signs, dots and blanks extend the number. The first other
					    // character is taken as the start of the unit. For example, in "210mm" the
					    // 'm' moves to state 4.
					    case 3: if (CharInSet((char)cTmp, new BranoMex.Elements.System.Set<char>( new byte[] {0,0,0,0,1,104,255,3})))// [' ','+','-','.','0'..'9']
								{
									if(Params == 1)
										sWidth += new  String((char)cTmp, 1);;
									if(Params == 2)
										sHeight += new  String((char)cTmp, 1);;
								}
								else
								{
									iState = 4;
									if (Params == 1)
										sUnits = new String((char)cTmp, 1);
									if (Params == 2)
										sHUnits = new String((char)cTmp, 1);

								}
							    break;
					    // A ';' after the first unit restarts at state 0 for the height. A ';'
					    // after the second unit ends parsing. For example, "210mm;297mm" gives
					    // width "210", unit "mm", height "297" and unit "mm".
					    case 4: if (cTmp == ';')
							    {
									if (Params == 1)
									{
										Params = 2;
										iState = 0;
										break;
									}
									else 
								    	done = true;
								}
								else 
									if (Params == 1)
										sUnits += new  String((char)cTmp, 1);
								else 
									sHUnits += new  String((char)cTmp, 1);
								break;
				    }
			    }
            }

			sName = Trim(sName);
			// A bare orientation such as "Landscape" is collected as a name by state 1. It is
			// moved here so that it sets the orientation flags instead of being used as a page
			// name. The comparison ignores case.
			if ((LowerCase(sName) == "landscape") ||(LowerCase(sName) == "portrait")) 
			{
				sOrientation = sName;
				sName = "";
			}

            Result.Name = sName;

			// The orientation is matched case-insensitively after trimming. Any other text leaves
			// both Landscape and Portrait false.
			sOrientation = Trim(sOrientation);
			sOrientation = LowerCase(sOrientation);
            if (sOrientation == "landscape")
                Result.Landscape = true;
			if (sOrientation == "portrait")
                Result.Portrait = true;

			// Numeric sizes are used only when no name was given and both numbers were collected.
			// If a name is present, any numbers are ignored.
			if ( ( IsStringEmpty(Result.Name) ) && 
				(!IsStringEmpty(sWidth)) &&
				(!IsStringEmpty(sHeight)) )
			{
				double dWidth, dHeight;

				sWidth = Trim(sWidth);
				// A number that cannot be parsed, such as "1.2.3", becomes 0. It is then rejected
				// by the positive-value test below instead of raising an exception to the caller.
				try
                {
                    dWidth = DotStrToFloat(sWidth);
                }
                catch (Exception)
                {
                    dWidth = 0;
                }

				sHeight = Trim(sHeight);
                try
                {
                    dHeight = DotStrToFloat(sHeight);
                }
                catch (Exception)
                {
                    dHeight = 0;
                }

				// Both values must be positive, and both units must be one of the exact lower-case
				// tokens accepted by IsUnit. Width and height may use different units.
				if ((dWidth > 0) && (dHeight > 0) 
					&& IsUnit(sUnits)
					&& IsUnit(sHUnits))
				{
					// The custom size is always expressed at 600 PPI, matching the entries in
					// DRAROVEL_PageSizeTable. For example, 210 mm gives 210*600/2.54/10 ≈ 4961 px.
					Result.PageSize = Point(ToPixels(dWidth,TextToUnit(sUnits),600), 
						ToPixels(dHeight,TextToUnit(sHUnits),600));

					// The accepted range is 600 to 10000 px per side, which is 1 inch to about
					// 16.7 inches at 600 PPI. A size outside this range is cleared to 0,0 and
					// counts as no size.
					if ((Result.PageSize.X > 10000) || (Result.PageSize.Y > 10000)
						 || (Result.PageSize.X < 600) || (Result.PageSize.Y < 600)) 
					{
						Result.PageSize = Point(0 ,0); //wrong custom
					}
					else
					{
						// The printable area leaves a 300 px margin (half an inch at 600 PPI) on
						// every side, the same margin used by the table entries.
						Result.PrintArea = Rect(300, 300, Result.PageSize.X - 300 , 
							Result.PageSize.Y - 300);
						Result.PPI = 600;
					}
				}
			}

			// The result is returned if at least one of these was resolved: a name, an
			// orientation, or a valid size. Otherwise it is freed and the caller gets null.
			if ((!IsStringEmpty(Result.Name)) || Result.Landscape || Result.Portrait
				|| ((Result.PageSize.X > 0) && (Result.PageSize.Y > 0)))
				return Result;

			object obj = Result;
			FreeObject(ref obj);
            return null;
        }

		/// <summary>
        /// Convert units into text.
		/// </summary>
		/// <param name="_u">
		/// Unit
		/// </param>
		/// <returns>
		/// Text
		/// </returns>
		public static String UnitToText(DRAROVEL_PrintLayoutUnits _u)
		{
		    // An unlisted unit value yields an empty string.
		    String Result = "";

		    switch ( _u ) 
		    {
                case DRAROVEL_PrintLayoutUnits.uCm : Result = "cm"; break;
                case DRAROVEL_PrintLayoutUnits.uMm : Result = "mm"; break;
                case DRAROVEL_PrintLayoutUnits.uIn : Result = "in"; break;
                case DRAROVEL_PrintLayoutUnits.uPt : Result = "pt"; break;
                case DRAROVEL_PrintLayoutUnits.uPx : Result = "px"; break;
		    }

		    return Result;
		}
		
	    /// <summary>
        /// Convert text into units.
        /// </summary>
        /// <param name="_u">
        /// Text
        /// </param>
        /// <returns>
		/// Unit
		/// </returns>
		public static DRAROVEL_PrintLayoutUnits TextToUnit(String _u)
	    {
		    // The match ignores case. Any unrecognised or empty text falls back to pixels, so this
		    // never fails. Callers that need strict checking use IsUnit first.
		    if (CompareText(_u, "cm") == 0)
			        return DRAROVEL_PrintLayoutUnits.uCm;
		    if (CompareText(_u, "mm") == 0)
			        return DRAROVEL_PrintLayoutUnits.uMm;
            if (CompareText(_u, "in") == 0)
			        return DRAROVEL_PrintLayoutUnits.uIn;
            if (CompareText(_u, "pt") == 0)
			        return DRAROVEL_PrintLayoutUnits.uPt;
            else
			        return DRAROVEL_PrintLayoutUnits.uPx;
	    }

	    /// <summary>
        /// Convert Width into text.
        /// </summary>
        /// <param name="_width">
        /// Width
        /// </param>
        /// <returns>
		/// Text
		/// </returns>
		public static String WidthToText(DRAROVEL_PrintLayoutWidth _width)
	    {
		    // The "SIZE:" prefix marks the text as a size value. PointsToText and SnapToText use
		    // the same prefix.
		    String Result = "SIZE:" + _width.AsText();
		    return Result;
	    }

		/// <summary>
		/// Convert points into text.
		/// </summary>
		/// <param name="_points">
		/// Points
		/// </param>
		/// <returns>
		/// Text
		/// </returns>
		public static String PointsToText(double _points)
		{
		    String Result = "SIZE:" + FloatToStr(_points) + "pt";
		    return Result;
		}

		/// <summary>
        /// Convert color into text.
        /// </summary>
        /// <param name="_color">
        /// Color
        /// </param>
        /// <returns>
		/// Text
		/// </returns>
		public static String ColorToText(DRAROVEL_Color _color)
	    {
		    // The colour is written as "ARGB:" followed by 8 hex digits. TextToColor reads this
		    // same form back.
		    String Result = "ARGB:" +IntToHex((int)_color.ARGB, 8);
		    return Result;
	    }

		/// <summary>
		/// Convert text into color.
		/// </summary>
		/// <param name="_color">
		/// Text
		/// </param>
		/// <returns>
		/// Color
		/// </returns>
		public static DRAROVEL_Color TextToColor(String _color)
	    {
		    int I;
		    DRAROVEL_Color Result = DRAROVEL_Color.None;
        	
		    // Only text whose part before the first ':' is "ARGB" (in any case) is parsed.
		    // Anything else returns DRAROVEL_Color.None. The "$" prefix makes StrToInt read the rest
		    // as hexadecimal.
		    I = Pos(":" , _color);
		    if ((I >= 0) && (UpperCase(Copy(_color, 0, I)) == "ARGB"))
			    Result = DRAROVEL_Color.FromARGB((uint)StrToInt("$" + Copy(_color, I + 1, 4096)));

            return Result;
	    }

		/// <summary>
		/// Convert font style into text.
		/// </summary>
		/// <param name="_style">
		/// Font
		/// </param>
		/// <returns>
		/// Text
		/// </returns>
		public static String FontStyleToText(DRAROVEL_FontStyle _style)
		{
		    // interleave records whether a style has already been written, so that commas go only
		    // between entries. For example, Bold plus Italic gives "[<bold>,<italic>]", and no
		    // style gives "[]".
		    bool interleave = false;
		    String Result = "[";

		    if ((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold) == (_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Bold))
		    { 
			    // The style names come from resources, so the resulting text is localised rather
			    // than fixed English.
			    Result += _rsrc(GIS_RS_TPL_DESIGNER_FONT_BOLD);
			    interleave = true;
		    }

		    if ((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic) == (_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Italic))
		    {
			    if (interleave)
				    Result += ",";
			    Result += _rsrc(GIS_RS_TPL_DESIGNER_FONT_ITALIC);
			    interleave = true;
			}

			if ((LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline) == (_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.Underline))
			{
				if (interleave)
					Result += ",";
				Result += _rsrc(GIS_RS_TPL_DESIGNER_FONT_UNDERLINE);
				interleave = true;
			}

		    if	((LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut) == (_style & LorlaRel.RENNORIX.DRAROVEL_FontStyle.StrikeOut))
		    {
				if 	(interleave)
					Result += ",";
				Result += _rsrc(GIS_RS_TPL_DESIGNER_FONT_STRIKEOUT);
		    }
			Result += "]";
		    return Result;
		}
		
		/// <summary>
		/// Convert snap into text.
		/// </summary>
		/// <param name="_snap">
		/// Snap
		/// </param>
		/// <returns>
		/// Text
		/// </returns>
		public static string SnapToText(DRAROVEL_PrintLayoutSnap _snap)
	    {
		    String Result = "SIZE:" + _snap.AsText();
		    return Result;
	    }

		#region converting units
		/// <summary>
        /// Convert text value to twips.
		/// </summary>
		/// <param name="_value">
		/// Text
		/// </param>
		/// <param name="_unit">
        /// Unit
        /// </param>
        /// <param name="_ppi">
        /// PPI
        /// </param>
        /// <returns>
        /// Twips
        /// </returns>
		public static int ToTwips(String _value, string _unit, int _ppi)
		{
            double tmpDouble;
            int tmpInt = 0;

			// Twips are 1/1440 inch. For example, 1 cm gives 1440/2.54 ≈ 567 twips. Only "px"
			// depends on _ppi. An unknown unit returns 0.
			tmpDouble = DotStrToFloat(_value);
			if (_unit == "cm")
				tmpInt = (int)(RoundS((tmpDouble * 1440) / 2.54));
			else if (_unit == "mm")
				tmpInt = (int)(RoundS((tmpDouble * 1440) / 2.54 / 10));
			else if (_unit == "in")
				tmpInt = (int)(RoundS(tmpDouble * (1440)));
			else if (_unit == "pt")
				tmpInt = (int)(RoundS((tmpDouble * 1440) / 72));
			else if (_unit == "px")
				tmpInt = (int)(RoundS((tmpDouble * 1440)/_ppi));
            return tmpInt;
		}

		/// <summary>
        /// Convert twips to value.
		/// </summary>
		/// <param name="_value">
		/// Twips
		/// </param>
		/// <param name="_unit">
        /// Unit
        /// </param>
        /// <param name="_ppi">
        /// PPI
        /// </param>
		/// <returns>
		/// Converted value
		/// </returns>
		public static double FromTwips(int _value, String _unit, int _ppi)
		{
            double Result = 0;
			// This is the inverse of ToTwips. For example, 567 twips in "cm" gives about 1.0. An
			// unknown unit returns 0.
			if (_unit == "cm")
				Result = _value * 2.54 / 1440;
			else if (_unit == "mm")
				Result = (_value * 2.54 * 10) / 1440;
			else if (_unit == "in")
				Result = (_value) / 1440d;
			else if (_unit == "pt")
				Result = (_value * 72) / 1440d;
			else if (_unit == "px")
				Result = (_value * _ppi) / 1440d;

            return Result;
		}

		/// <summary>
        /// Convert value to pixels.
		/// </summary>
		/// <param name="_value">
		/// Value
		/// </param>
		/// <param name="_unit">
        /// Unit
        /// </param>
        /// <param name="_ppi">
        /// PPI
        /// </param>
        /// <returns>
        /// Pixels
        /// </returns>
		public static int ToPixels(double _value, DRAROVEL_PrintLayoutUnits _unit, int _ppi)
		{
            // Pixels are computed from inches times _ppi. For example, 1 in at 600 PPI is 600 px,
            // and 72 pt is also 600 px. A "px" value is only rounded and ignores _ppi.
            int Result = 0;
		    switch (_unit)
		    {
                case DRAROVEL_PrintLayoutUnits.uCm : Result = (int)RoundS(_value * _ppi / 2.54); break; // centimeters
                case DRAROVEL_PrintLayoutUnits.uMm : Result = (int)RoundS(_value * _ppi / 2.54/ 10); break; // mm 
                case DRAROVEL_PrintLayoutUnits.uIn : Result = (int)RoundS(_value * _ppi); break; // inches 
                case DRAROVEL_PrintLayoutUnits.uPt : Result = (int)RoundS(_value * _ppi / 72); break; // points 
                case DRAROVEL_PrintLayoutUnits.uPx : Result = (int)RoundS(_value); break; // pixels 		       
            }
		    return Result;
		}

		/// <summary>
        /// Convert pixels to value.
        /// </summary>
        /// <param name="_value">
        /// Pixels
        /// </param>
        /// <param name="_unit">
        /// Unit
        /// </param>
        /// <param name="_ppi">
        /// PPI
        /// </param>
        /// <returns>
        /// Converted value
        /// </returns>
		public static double FromPixels(int _value, DRAROVEL_PrintLayoutUnits _unit, int _ppi)
		{
            // This is the inverse of ToPixels. For example, 600 px at 600 PPI gives 1 in or 2.54
            // cm. _ppi must be non-zero for every unit except pixels.
            double Result = 0;
		    switch (_unit) 
		    {
			    case DRAROVEL_PrintLayoutUnits.uCm : Result = _value * 2.54 / _ppi; break; // centimeters
			    case DRAROVEL_PrintLayoutUnits.uMm : Result = _value * 2.54 * 10 / _ppi; break; // milimeters 
			    case DRAROVEL_PrintLayoutUnits.uIn : Result = (double)_value / _ppi; break; // inches 
			    case DRAROVEL_PrintLayoutUnits.uPt : Result = (double)(_value*72) / _ppi; break; // points 
			    case DRAROVEL_PrintLayoutUnits.uPx : Result = _value; break; // pixels 			    
		    }
		    return Result;
		}
		#endregion
        #endregion

        #region protected routines

        internal static bool IsUnit(String a)
        {
            // The comparison is exact and case-sensitive, so "MM" is not accepted here even though
            // TextToUnit would accept it.
            if ((a == "cm") || (a == "mm") || (a == "in") ||
                (a == "pt") || (a == "px"))
            {
                return true;
            }
            else
                return false;
        }
        #endregion
    }
}
#endregion
