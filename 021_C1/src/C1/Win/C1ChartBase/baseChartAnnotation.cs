/*
 * Turns axis values into annotation text and measures where rotated annotation text lands. The
 * AnnoFormat setting passes through getAnnoFormattingString, which yields a .NET standard format
 * specifier or the manual string. getAnnoFormatString then formats the value as a number, a hex
 * integer or an OLE Automation date. The logarithmic overload tries power-style labels such as
 * e**2 first and otherwise falls back to that same path. getAnnoExtents reads a caller-prepared
 * baseAnnoTextRectData, whose Transform matrix and flags decide the rotated bounding box and its
 * offset from the anchor point.
 */
using System;

namespace C1.Win.C1ChartBase
{
	/// <summary>
	/// Base class for holding ChartAnnotation.
	/// </summary>
	public class baseChartAnnotation
	{
		private int				_rotation = 0;
		private AnnotationFormatEnum _format = AnnotationFormatEnum.NumericGeneral;
		private string			_formatstring = "";
		private string			_defaultFormatstring = "";
		private bool			_avert = false;

		public int AnnotationRotation
		{
			get { return _rotation; }
			// The remainder keeps the sign, so the stored angle lies in (-360, 360): 370 becomes
			// 10 and -450 becomes -90. getAnnoExtents branches on this sign.
			set { _rotation = value%360; }
		}
		
		public virtual  AnnotationFormatEnum AnnoFormat
		{
			get { return _format; }
			set { _format = value; }
		}
		public virtual string AnnoFormatString
		{
			get { return _formatstring;}
			set { _formatstring = value;}
		}
		public virtual  bool  AnnoVerticalText
		{
			get { return _avert; }
			set { _avert = value; }
		}
		public virtual string	DefaultAnnoFormatString
		{
			get { return _defaultFormatstring; }
			set { _defaultFormatstring = value; }
		}
		public virtual System.Drawing.StringFormat	CalculatedStringFormat
		{
			get
			{
				// Each read builds a new StringFormat, so the caller owns it and should dispose
				// it. NoClip lets text draw past its layout rectangle.
				System.Drawing.StringFormat sf = 
					new System.Drawing.StringFormat(System.Drawing.StringFormatFlags.NoClip);
				sf.Alignment     = System.Drawing.StringAlignment.Near;
				sf.LineAlignment = System.Drawing.StringAlignment.Near;
			
				if (_avert)
					sf.FormatFlags |= System.Drawing.StringFormatFlags.DirectionVertical;
            
				return sf;
			}
		}

		/// <summary>
		/// Returns the annotation text for a value on a logarithmic axis.
		/// </summary>
		public virtual string getAnnoFormatString(double av, double logbase)
		{
			string annoFormatString = null;
			// A negative base skips every power-style label and formats the raw value.
			if (logbase >= 0)
			{
				string logbaseString = "e**{0}";
				// Bases up to 1, and e itself, are treated as natural logarithms and labelled
				// e**n.
				bool isNatLog = logbase <= 1 || logbase 
					== System.Math.E;
				bool isNumericManual = this._format == 
					AnnotationFormatEnum.NumericManual;
				bool hasFormatString = isNumericManual && this._formatstring != null
					&& this._formatstring.Length > 0;
				if (isNumericManual)
				{
					if (hasFormatString)
					{
						if (this._formatstring.IndexOf ("{0}") >= 0)
						{
							// The exponent is rounded to an integer before formatting: base 10, av
							// 1000 and a manual string "10^{0}" give "10^3".
							int logVal = (int)System.Math.Round(isNatLog ? 
								System.Math.Log (av):  System.Math.Log(av, 
								logbase));
							try
							{
								annoFormatString = string.Format(
									this._formatstring, logVal);
							}
							catch
							{
								// When the manual string fails to format, a natural-log base
								// retries with the base text followed by "**{0}". Other bases
								// leave the result null and fall through to plain formatting.
								if (isNatLog)
								annoFormatString = string.Format (
									logbase.ToString() + 
									logbaseString.Substring (1),logVal);
							}
						}
						else
						{
							// A manual string without a placeholder cancels the e**n label, so the
							// value is later formatted directly with that string.
							logbaseString = null;
						}
					}
				}
				if (isNatLog && annoFormatString == null && 
					logbaseString != null)
				{
					// For av equal to e squared this yields "e**2".
					int log = (int)System.Math.Round (System.Math.Log (av));
					annoFormatString = string.Format(logbaseString, log);
				}
				else
				{
					// Only non-integer bases get a base**n label, so base 2.5 and av 6.25 give
					// "2.5**2". Integer bases such as 10 fall back to plain formatting of av.
					if (!hasFormatString && logbase != System.Math.Round(
						logbase) && annoFormatString == null)
					{
						int log = (int)System.Math.Round(System.Math.Log(av, logbase));
						annoFormatString = string.Format("{0}**{1}", logbase,log);
					}
				}
			}
			if (annoFormatString == null)
			{
				annoFormatString = getAnnoFormatString(av);
			}
			return annoFormatString;
		}
		public virtual string getAnnoFormatString(float av)
		{
			// Widens to double and takes the plain formatting path.
			return getAnnoFormatString((double)av);
		}
		/// <summary>
		/// Returns formating string.
		/// </summary>
		public virtual string getAnnoFormattingString()
		{
			// Any format the switch does not list keeps the general specifier "g".
			string formatString="g";
			switch (this._format)
			{
				case AnnotationFormatEnum.NumericManual:
				case AnnotationFormatEnum.DateManual:
					// Manual formats use the user string, else the default string, else keep "g".
					if (this._formatstring.Length > 0)
						formatString = this._formatstring;
					else if (this._defaultFormatstring.Length > 0)
						formatString = this._defaultFormatstring;
					break;
				case AnnotationFormatEnum.NumericCurrency:        
					formatString="c";
					break;
				case AnnotationFormatEnum.NumericGeneral:         
					formatString="g";
					break;
				case AnnotationFormatEnum.NumericExponential:     
					formatString="e";
					break;
				case AnnotationFormatEnum.NumericPercentage:      
					formatString="p";
					break;
				case AnnotationFormatEnum.NumericRoundtrip:       
					formatString="r";
					break;
				case AnnotationFormatEnum.NumericHexadecimal:     
					formatString="x";
					break;
				case AnnotationFormatEnum.DateShort:              
					formatString="d";
					break;
				case AnnotationFormatEnum.DateLong:               
					formatString="D";
					break;
				case AnnotationFormatEnum.DateFullShortTime:      
					formatString="f";
					break;
				case AnnotationFormatEnum.DateFull:               
					formatString="F";
					break;
				case AnnotationFormatEnum.DateGeneralShortTime:    
					formatString="g";
					break;
				case AnnotationFormatEnum.DateGeneral:            
					formatString="G";
					break;
				case AnnotationFormatEnum.DateMonth:              
					formatString="m";
					break;
				case AnnotationFormatEnum.DateRFC1123:            
					formatString="r";
					break;
				case AnnotationFormatEnum.DateSortable:           
					formatString="s";
					break;
				case AnnotationFormatEnum.DateShortTime:          
					formatString="t";
					break;
				case AnnotationFormatEnum.DateLongTime:           
					formatString="T";
					break;
				case AnnotationFormatEnum.DateUniversalSortable:  
					formatString="u";
					break;
				case AnnotationFormatEnum.DateUniversal:          
					formatString="U";
					break;
				case AnnotationFormatEnum.DateYear:               
					formatString="y";
					break;
			}
			return formatString;
		}

		/// <summary>
		/// Returns a string which will represent anno value.
		/// Reestimate every time since the user may have
		/// change the FormatString at runtime...
		/// </summary>
		/// <param name="av"> axis annotation value</param>
		public virtual string getAnnoFormatString(double av)
		{        
			AnnotationFormatEnum afe = _format;

			string fs = this.getAnnoFormattingString();
			// getAnnoFormattingString is virtual and returns "g" here for NumericGeneral, so an
			// "x" or "X" specifier can come only from an override. Such a specifier is routed to
			// the integer hex branch.
			if (afe == AnnotationFormatEnum.NumericGeneral && 
				"xX".IndexOf(fs.Substring(0,1)) >= 0 )
				afe = AnnotationFormatEnum.NumericHexadecimal;
            								
			// Seeding the result with the specifier means a format value missing from the switch
			// returns the specifier text itself.
			string annos = fs;

			switch (afe)
			{
				case AnnotationFormatEnum.NumericManual:          
				case AnnotationFormatEnum.NumericCurrency:        
				case AnnotationFormatEnum.NumericGeneral:         
				case AnnotationFormatEnum.NumericExponential:     
				case AnnotationFormatEnum.NumericPercentage:      
				case AnnotationFormatEnum.NumericRoundtrip:       
					try
					{
						annos = av.ToString(fs);
					}
					catch (Exception)
					{
						// An invalid custom specifier throws FormatException, and the value is
						// then shown in default form.
						annos = av.ToString();
					}
					break;
				case AnnotationFormatEnum.NumericHexadecimal:     
					// The cast truncates toward zero, so 255.9 with "x" becomes "ff".
					long lav = (long)av;
					try
					{
						annos = lav.ToString(fs);
					}
					catch (Exception)
					{
						annos = av.ToString();
					}
					break;
				case AnnotationFormatEnum.DateManual:             
				case AnnotationFormatEnum.DateShort:              
				case AnnotationFormatEnum.DateLong:               
				case AnnotationFormatEnum.DateFullShortTime:      
				case AnnotationFormatEnum.DateFull:               
				case AnnotationFormatEnum.DateGeneralShortTime:    
				case AnnotationFormatEnum.DateGeneral:            
				case AnnotationFormatEnum.DateMonth:              
				case AnnotationFormatEnum.DateRFC1123:            
				case AnnotationFormatEnum.DateSortable:           
				case AnnotationFormatEnum.DateShortTime:          
				case AnnotationFormatEnum.DateLongTime:           
				case AnnotationFormatEnum.DateUniversalSortable:  
				case AnnotationFormatEnum.DateUniversal:          
				case AnnotationFormatEnum.DateYear:               
					try
					{
						// The value is read as an OLE Automation date, counted in days from 30
						// December 1899, so 1.5 is 31 December 1899 at noon. Out-of-range values
						// throw and show the localized InvalidDate text.
						System.DateTime dt = System.DateTime.FromOADate(av);
						annos = dt.ToString(fs);
					}
					catch (Exception)
					{
						annos = Localizer.GetString("InvalidDate");
					}
					break;
			}
			return annos;
		}

		/// <summary>
		/// Placement input for getAnnoExtents: the anchor point, the unrotated text rectangle, its
		/// transform, and flags choosing whether text starts, ends or is centred at the anchor.
		/// </summary>
		public struct baseAnnoTextRectData{
            public bool atStart;
            public System.Drawing.PointF    pfRot;
            public System.Drawing.RectangleF LayoutRect;
            public System.Drawing.Drawing2D.Matrix Transform;
			public bool half;
			public baseAnnoTextRectData(bool atStart,System.Drawing.PointF pfRot,System.Drawing.RectangleF rf)
			{
				this.atStart = atStart;
				this.pfRot = pfRot;
				this.LayoutRect = rf;
				half = false;
				// Starts as the identity matrix; the caller sets the rotation that getAnnoExtents
				// reads.
				this.Transform = new System.Drawing.Drawing2D.Matrix();
			}
			/// <summary>
			/// Because this is a struct, every copy shares this one Matrix, so it must be disposed
			/// once, after the last use of any copy.
			/// </summary>
			public void Dispose()
			{
				if (this.Transform != null)
					Transform.Dispose();
			}
		}

		public System.Drawing.RectangleF getAnnoExtents(
			baseChartAnnotation.baseAnnoTextRectData atd)
		{			
			// Elements 0 and 1 form the matrix's first row, which for a pure rotation holds the
			// cosine and sine of the angle. The summed absolute projections give the rotated box,
			// so a 40 by 10 rectangle at 90 degrees becomes 10 wide and 40 tall.
			float[] trs = atd.Transform.Elements;
			System.Drawing.SizeF rfs = atd.LayoutRect.Size;
			float x1 = rfs.Width * trs[0];
			float x2 = rfs.Width * trs[1];
			float y1 = rfs.Height * trs[0];
			float y2 = rfs.Height * trs[1];
			System.Drawing.RectangleF rf = new System.Drawing.RectangleF(
				atd.pfRot.X, atd.pfRot.Y, System.Math.Abs(x1) + System.Math.Abs(y2), 
				System.Math.Abs(x2) + System.Math.Abs(y1));
			// half centres the box on pfRot in both directions.
			if (atd.half)
			{
				rf.X -= 0.5f * rf.Width;
				rf.Y -= 0.5f * rf.Height;
			}
			else if (atd.atStart)
			{
				// atStart puts the text's start at pfRot, centred across its height; with the
				// identity matrix, Y moves up by half the height.
				if (_rotation >= 0)
				{
					rf.X -= y2/2.0f;
					rf.Y -= y1/2.0f;
				}
				else
				{
					rf.X += y2/2.0f;
					rf.Y += x2-y1/2.0f;
				}
			}
			else
			{
				// Otherwise the text ends at pfRot: with the identity matrix and a 40 by 10
				// rectangle, X moves left 40 and Y moves up 5.
				if (_rotation >= 0)
				{
					rf.X -= x1+y2/2.0f;
					rf.Y -= x2+y1/2.0f;
				}
				else
				{
					rf.X -= x1-y2/2.0f;
					rf.Y -= y1/2.0f;
				}
			}
			return rf;
		}

	}
}
