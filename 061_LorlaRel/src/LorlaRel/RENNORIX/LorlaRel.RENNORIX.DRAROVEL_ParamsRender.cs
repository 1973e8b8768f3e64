/*
 * Holds the settings for thematic rendering of vector shapes. These are value ranges and zone
 * counts, graduated sizes and colours, a normal set and an "Ex" set for calculated values,
 * interpolation options, and compiled SQL queries for the expression and the colon-separated chart
 * definition. Each public setter hands off to a private fset_ method. That method asks CreateNew
 * for the object to change, returns early when the value is unchanged, stores the value and calls
 * Touch. Size properties also keep a text form next to the number, while colour text forms are
 * parsed and formatted on demand. LoadFromConfig and SaveToConfig move every setting to or from a
 * config in one of two layouts, chosen by kVx and JVl, and the compiled queries owned here are
 * freed when replaced and in doDestroy.
 */
namespace LorlaRel.RENNORIX
{
	using System;
	using System.Collections.Concurrent;
	using System.Drawing;

	using LorlaRel.RENNORIX;
	using LorlaRel.RTL;

	
	/// <summary>
	/// Thematic render settings for a vector layer. Every setter writes through CreateNew(), so a
	/// change can land in a section-specific copy rather than in this instance. Every real change
	/// ends with Touch().
	/// </summary>
	public class DRAROVEL_ParamsRender : DRAROVEL_ParamsVector
	{
		#region internal properties

		/// <summary>
		/// Compiled form of Expression. It is null while no expression is set, which is what makes
		/// the Expression getter return "".
		/// </summary>
		internal DRAROVEL_SqlQuery expressionObj ;
		/// <summary>
		/// Chart text as last accepted by fset_Chart. It becomes "" when none of the assigned
		/// segments was non-empty, even if chartObj was filled.
		/// </summary>
		internal string chart  ;
		/// <summary>
		/// One compiled query per processed chart segment, in segment order. set_Chart_Add builds
		/// the entries, and fset_Chart frees and rebuilds the whole list on every change.
		/// </summary>
		internal LorlaRel.RTL.TList<DRAROVEL_SqlQuery> chartObj  ;

		/// <summary>
		/// Range bounds and zone count for normal values. The Ex trio below plays the same part for
		/// calculated values, and all six start at zero.
		/// </summary>
		internal double minVal  ;
		internal double maxVal  ;
		internal int zones  ;
				
		internal double minValEx  ;
		internal double maxValEx  ;
		internal int zonesEx  ;
				
		/// <summary>
		/// Each *AsText field keeps the text last given to the matching text property. The numeric
		/// setter resets it to "" whenever the number changes, so a stored text never belongs to an
		/// older number.
		/// </summary>
		internal int sizeDefault  ;
		internal string sizeDefaultAsText  ;
		internal DRAROVEL_Color colorDefault  ;
		
		internal int startSize  ;
		internal string startSizeAsText  ;
		internal int endSize  ;
		internal string endSizeAsText  ;
		internal DRAROVEL_Color startColor  ;
		internal DRAROVEL_Color endColor  ;

		internal int startSizeEx  ;
		internal string startSizeExAsText  ;
		internal int endSizeEx  ;
		internal string endSizeExAsText  ;
		internal DRAROVEL_Color startColorEx  ;
		internal DRAROVEL_Color endColorEx  ;

		internal int round  ;

        /// <summary>
        /// Kept above zero by fset_InterpolationBase, which turns zero or negative input into 1.
        /// </summary>
        internal double interpolationBase;
        internal DRAROVEL_ColorInterpolationMode colorInterpolationMode;
        /// <summary>
        /// Held by reference. Neither the setter nor the getter copies the array.
        /// </summary>
        internal DRAROVEL_ColorMap[] colorRamp;
		#endregion

		#region private

		private string fget_Expression(
		)
		{
			if ( expressionObj != null )
				return expressionObj.Query ;
			else
				return "" ;
		}

		private void fset_Expression(
			 string _expression
		)
		{
			// The object CreateNew returns may be a section-local copy, so the checks below
			// compare against that copy's state, not this instance.
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			// Two cases return early: the new text equals the current query text, or there is no
			// query yet and the new text is null or empty. Anything else rebuilds the query.
			if (lpar.expressionObj !=null)
			{
				if ( _expression == lpar.expressionObj.Query ) return ;
			}
			else
			{
				if ( String.IsNullOrEmpty( _expression ) )
					return ;
			}

			// The old compiled query is always freed first. For an empty or null expression,
			// expressionObj stays null, and fget_Expression then reports "".
			object tmp = lpar.expressionObj;
			// FreeObject takes its argument by ref as object, so the field goes through a
			// temporary. Whatever FreeObject leaves there is cast back into the field.
			LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			lpar.expressionObj = (DRAROVEL_SqlQuery)tmp;
			
			if (!String.IsNullOrEmpty( _expression )  )
			{
				// If Prepare throws, the exception leaves this setter with the old query already
				// freed, the new object left in expressionObj, and no Touch.
				lpar.expressionObj = new DRAROVEL_SqlQuery() ;
				lpar.expressionObj.Prepare( _expression ) ;
			}

			// Touch is reached only on a real change, because both no-change cases returned above.
			lpar.Touch();
		}

		private void fset_Chart(
			 string _chart
		)
		{
			// item carries the segment text being collected, and its compiled query, between this
			// method and set_Chart_Add. It is passed by ref so the helper can clear the text after
			// each segment.
			ChartItem item = default( ChartItem ) ;

			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			// The comparison uses the stored chart, which is "" after a rejected assignment.
			// Assigning the same rejected text again therefore parses it anew.
			if ( lpar.chart  == _chart  ) return ;

			if ( lpar.chartObj  != null  )
			{
				// Each query is freed before the list that holds it. item.obj serves only as a
				// temporary here.
				for ( int _self = 0 ; _self < lpar.chartObj .Count ; _self++ )
				{
					item.obj = lpar.chartObj [_self];
					object tmpElement = item.obj;
					LorlaRel.RTL.__Global.FreeObject( ref tmpElement ) ;
					item.obj = (DRAROVEL_SqlQuery)tmpElement;
				}

				object tmpList = lpar.chartObj ;
				LorlaRel.RTL.__Global.FreeObject( ref tmpList ) ;
				lpar.chartObj  = (LorlaRel.RTL.TList<DRAROVEL_SqlQuery>)tmpList;
			}

			// lv_r turns true once any non-empty segment has been added. set_Chart_Add stands
			// first in each || so it runs even when lv_r is already true.
			bool lv_r = false ;
			if (!String.IsNullOrEmpty(_chart)  )
			{
				lpar.chartObj  = new LorlaRel.RTL.TList<DRAROVEL_SqlQuery>( ) ;

				item.itm = "" ;
				// Characters are collected into item.itm one by one. Each ':' closes the current
				// segment and hands it to set_Chart_Add, which also empties item.itm.
				for (int idx = 0; idx <= LorlaRel.RTL.__Global.StringLast(_chart) ; idx++)
				{
					var ch =  _chart[idx]  ;
					if ( ch ==  ':' )
						lv_r = set_Chart_Add( ref item, lpar ) || lv_r ;
					else
						item.itm = item.itm + new string(                 ch , 1) ;
				}

				// Example: "A:B" adds A at the colon and B here, giving two queries and lv_r true.
				// With "A:" the text is empty after the loop, so no extra segment is added.
				if (!String.IsNullOrEmpty( item.itm )  )
				{
					lv_r = set_Chart_Add( ref item, lpar ) || lv_r ;
				}
			}

			// Example: "::" yields two empty segments. Each is compiled as "0" because the list
			// then holds fewer than two entries, but lv_r stays false, so chartObj ends with two
			// queries while chart is stored as "".
			if ( lv_r )
				lpar.chart = _chart ;
			else
				lpar.chart = "" ;
			
			// Touch runs on every call that got past the equality check, even when the stored
			// chart ends up "".
			lpar.Touch();
		}

		private void fset_MinVal(
			 double _minv
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			// Exact double comparison: only an identical value counts as no change, and that path
			// skips Touch.
			if ( lpar.minVal == _minv  )
				return ;

			lpar.minVal = _minv ;
			lpar.Touch();
		}

		private void fset_MaxVal(
			 double _maxv
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.maxVal == _maxv  )
				return ;

			lpar.maxVal = _maxv ;
			lpar.Touch();
		}

		private void fset_Zones(
			 int _zones
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.zones == _zones  )
				return ;

			lpar.zones = _zones ;
			lpar.Touch();
		}

		private void fset_MinValEx(
			 double _minv
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.minValEx == _minv  )
				return ;

			lpar.minValEx = _minv ;
			lpar.Touch();
		}

		private void fset_MaxValEx(
			 double _maxv
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.maxValEx == _maxv  )
				return ;

			lpar.maxValEx = _maxv ;
			lpar.Touch();
		}

		private void fset_ZonesEx(
			 int _zones
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.zonesEx == _zones  )
				return ;

			lpar.zonesEx = _zones ;
			lpar.Touch();
		}

		/// <summary>
		/// Changing the number discards any stored text form. fget_SizeDefaultAsText then falls back
		/// to formatting the number.
		/// </summary>
		private void fset_SizeDefault(
			 int _size
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.sizeDefault == _size  )
				return ;

			lpar.sizeDefault = _size ;
			lpar.sizeDefaultAsText = "" ;
			lpar.Touch();
		}

		private string 
			fget_SizeDefaultAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			// Reads this instance, not the target CreateNew returns. After a write redirected to a
			// section copy, this getter still reports this instance's values.
			string retValue = __Global.ConstructParamSize( this.sizeDefaultAsText, lpar.SizeDefault, null ) ;
			return retValue ;
		}

		private void fset_SizeDefaultAsText(
			 string _size
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_ParamsRender lpar ;
			// size starts as the current number, so ParseParamSizeOnly gets the present value as
			// its starting point. The instance itself is also passed in.
			int size = lpar2.SizeDefault  ;

			try
			{
				__Global.ParseParamSizeOnly( this, _size, ref size ) ;
				// Example: with SizeDefault 120 and no stored text, a text that parses to 120
				// leaves the number alone, then differs from "" and is stored with one Touch. A
				// text that parses to 200 causes two Touch calls, one for the number and one for
				// the text.
				lpar2.SizeDefault = size;
				lpar = (DRAROVEL_ParamsRender)CreateNew() ;
				
				if ( lpar.sizeDefaultAsText != _size  )
				{
					lpar.sizeDefaultAsText = _size ;
					lpar.Touch();

				}
			}
			catch ( Exception )
			{
				// Any exception from parsing or storing is logged as a warning with the text in
				// quotes and is not rethrown. When the parse itself throws, nothing has been
				// written.
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.SizeDefault",
				  "\"" + _size + "\""
				);
			}
		}

		private void fset_ColorDefault(
			 DRAROVEL_Color _clr
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			// Colours are compared by ARGB only, so two colours with the same ARGB count as equal
			// and cause no Touch.
			if ( lpar.colorDefault.ARGB == _clr.ARGB  )
				return ;

			lpar.colorDefault = _clr ;
			lpar.Touch();
		}

		private string 
			fget_ColorDefaultAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			// No text is kept for colours. The text read back is whatever ConstructParamColor
			// produces from the current colour, not the text that was assigned.
			string retValue = __Global.ConstructParamColor( lpar.ColorDefault ) ;
			return retValue ;
		}

		private void fset_ColorDefaultAsText(
			 string _color
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			// The current colour is passed as the second argument to ParamColor, and clr keeps it
			// if ParamColor throws.
			DRAROVEL_Color clr = lpar2.ColorDefault  ;

			try
			{
				clr = __Global.ParamColor( _color, clr ) ;
				// The write goes through the property, so the ARGB comparison and Touch happen in
				// fset_ColorDefault.
				lpar2.ColorDefault = clr;
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad ColorDefault",
				  "\"" + _color + "\""
				);
			}
		}

		private void fset_StartSize(
			 int _size
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.startSize == _size  )
				return ;

			lpar.startSize = _size ;
			// A new number resets the stored text, so StartSizeAsText no longer returns text
			// written for an older number.
			lpar.startSizeAsText = "" ;
			lpar.Touch();
		}

		private string 
			fget_StartSizeAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamSize( this.startSizeAsText, lpar.StartSize, null ) ;
			return retValue ;
		}

		/// <summary>
		/// Same order as fset_SizeDefaultAsText: the number is set first, because that clears the
		/// text, and the raw text is saved second.
		/// </summary>
		private void fset_StartSizeAsText(
			 string _size
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_ParamsRender lpar ;
			int size = lpar2.StartSize  ;

			try
			{
				__Global.ParseParamSizeOnly( this, _size, ref size ) ;
				lpar2.StartSize = size;
				lpar = (DRAROVEL_ParamsRender)CreateNew() ;
				
				if ( lpar.startSizeAsText != _size  )
				{
					lpar.startSizeAsText = _size ;
					lpar.Touch();

				}
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.StartSize",
				  "\"" + _size + "\""
				);
			}
		}

		private void fset_EndSize(
			 int _size
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.endSize == _size  )
				return ;

			lpar.endSize = _size ;
			// Same reset as in fset_StartSize: the text form is dropped whenever the number
			// changes.
			lpar.endSizeAsText = "" ;
			lpar.Touch();
		}

		private string 
			fget_EndSizeAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamSize( this.endSizeAsText, lpar.EndSize, null ) ;
			return retValue ;
		}

		/// <summary>
		/// Same order as fset_SizeDefaultAsText: the number is set first, because that clears the
		/// text, and the raw text is saved second.
		/// </summary>
		private void fset_EndSizeAsText(
			 string _size
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_ParamsRender lpar ;
			int size = lpar2.EndSize  ;

			try
			{
				__Global.ParseParamSizeOnly( this, _size, ref size ) ;
				lpar2.EndSize = size;
				lpar = (DRAROVEL_ParamsRender)CreateNew() ;
				
				if ( lpar.endSizeAsText != _size  )
				{
					lpar.endSizeAsText = _size ;
					lpar.Touch();

				}
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.EndSize",
				  "\"" + _size + "\""
				);
			}
		}

		private void fset_StartColor(
			 DRAROVEL_Color _clr
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.startColor.ARGB == _clr.ARGB  )
				return ;

			lpar.startColor = _clr ;
			lpar.Touch();
		}

		private string 
			fget_StartColorAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamColor( lpar.StartColor ) ;
			return retValue ;
		}

		/// <summary>
		/// Same parse-into-current-value pattern as fset_ColorDefaultAsText.
		/// </summary>
		private void fset_StartColorAsText(
			 string _color
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_Color clr = lpar2.StartColor  ;

			try
			{
				clr = __Global.ParamColor( _color, clr ) ;
				lpar2.StartColor = clr;
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.StartColor",
				  "\"" + _color + "\""
				);
			}
		}

		private void fset_EndColor(
			 DRAROVEL_Color _clr
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.endColor.ARGB == _clr.ARGB  )
				return ;

			lpar.endColor = _clr ;
			lpar.Touch();
		}

		private string 
			fget_EndColorAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamColor( lpar.EndColor ) ;
			return retValue ;
		}

		/// <summary>
		/// Same parse-into-current-value pattern as fset_ColorDefaultAsText.
		/// </summary>
		private void fset_EndColorAsText(
			 string _color
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_Color clr = lpar2.EndColor  ;

			try
			{
				clr = __Global.ParamColor( _color, clr ) ;
				lpar2.EndColor = clr;
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.EndColor",
				  "\"" + _color + "\""
				);
			}
		}

		private void fset_StartSizeEx(
			 int _size
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.startSizeEx == _size  )
				return ;

			lpar.startSizeEx = _size ;
			// A new number drops the stored text form here too.
			lpar.startSizeExAsText = "" ;
			lpar.Touch();
		}

		private string 
			fget_StartSizeExAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamSize( this.startSizeExAsText, lpar.StartSizeEx, null ) ;
			return retValue ;
		}

		private void fset_StartSizeExAsText(
			 string _size
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_ParamsRender lpar ;
			int size = lpar2.StartSizeEx  ;

			try
			{
				__Global.ParseParamSizeOnly( this, _size, ref size ) ;
				lpar = (DRAROVEL_ParamsRender)CreateNew() ;
				
				// Here the parsed number is written straight into the field of the CreateNew
				// target, and only when the text differs from the stored one. Assigning the stored
				// text again changes neither the number nor the text.
				if ( lpar.startSizeExAsText != _size  )
				{
					lpar.startSizeEx = size ;
					lpar.startSizeExAsText = _size ;
					lpar.Touch();

				}
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.StartSizeEx",
				  "\"" + _size + "\""
				);
			}
		}

		private void fset_EndSizeEx(
			 int _size
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.endSizeEx == _size  )
				return ;

			lpar.endSizeEx = _size ;
			// A new number drops the stored text form, as the other size setters do.
			lpar.endSizeExAsText = "" ;
			lpar.Touch();
		}

		private string 
			fget_EndSizeExAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamSize( this.endSizeExAsText, lpar.EndSizeEx, null ) ;
			return retValue ;
		}

		/// <summary>
		/// Same order as fset_SizeDefaultAsText: the number is set first, because that clears the
		/// text, and the raw text is saved second.
		/// </summary>
		private void fset_EndSizeExAsText(
			 string _size
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_ParamsRender lpar ;
			int size = lpar2.EndSizeEx  ;

			try
			{
				__Global.ParseParamSizeOnly( this, _size, ref size ) ;
				lpar2.EndSizeEx = size;
				lpar = (DRAROVEL_ParamsRender)CreateNew() ;
				
				if ( lpar.endSizeExAsText != _size  )
				{
					lpar.endSizeExAsText = _size ;
					lpar.Touch();

				}
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.EndSizeEx",
				  "\"" + _size + "\""
				);
			}
		}

		private void fset_StartColorEx(
			 DRAROVEL_Color _clr
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.startColorEx.ARGB == _clr.ARGB  )
				return ;

			lpar.startColorEx = _clr ;
			lpar.Touch();
		}

		private string 
			fget_StartColorExAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamColor( lpar.StartColorEx ) ;
			return retValue ;
		}

		/// <summary>
		/// Same parse-into-current-value pattern as fset_ColorDefaultAsText.
		/// </summary>
		private void fset_StartColorExAsText(
			 string _color
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_Color clr = lpar2.StartColorEx  ;

			try
			{
				clr = __Global.ParamColor( _color, clr ) ;
				lpar2.StartColorEx = clr;
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.StartColorEx",
				  "\"" + _color + "\""
				);
			}
		}

		private void fset_EndColorEx(
			 DRAROVEL_Color _clr
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.endColorEx.ARGB == _clr.ARGB  )
				return ;

			lpar.endColorEx = _clr ;
			lpar.Touch();
		}

		private string 
			fget_EndColorExAsText(          
		)
		{
			DRAROVEL_ParamsRender lpar = this ;
			
			string retValue = __Global.ConstructParamColor( lpar.EndColorEx ) ;
			return retValue ;
		}

		/// <summary>
		/// Same parse-into-current-value pattern as fset_ColorDefaultAsText.
		/// </summary>
		private void fset_EndColorExAsText(
			 string _color
		)
		{
			DRAROVEL_ParamsRender lpar2 = this ;
			DRAROVEL_Color clr = lpar2.EndColorEx  ;

			try
			{
				clr = __Global.ParamColor( _color, clr ) ;
				lpar2.EndColorEx = clr;
			}
			catch ( Exception )
			{
				DRAROVEL_Logger.AsWarning(
				  "Bad Render.EndColorEx",
				  "\"" + _color + "\""
				);
			}
		}

		private void fset_Round(
			 int _round
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew() ;

			if ( lpar.round == _round  )
				return ;

			lpar.round = _round ;
			lpar.Touch();
		}

		private void fset_InterpolationBase(
			 double _ib
		)
		{
			double ib;

			// Example: -2 or 0 becomes 1, while 0.5 is kept. A NaN input fails the <= test and is
			// kept, and since NaN never equals itself, each such assignment calls Touch.
			if (_ib <= 0)
				ib = 1.0;
			else
				ib = _ib;

			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew();

			// Comparison comes after the mapping, so assigning -3 while the base is already 1 is a
			// no-op.
			if (lpar.interpolationBase == ib)
				return;

			lpar.interpolationBase = ib;
			lpar.Touch();
		}

		private void fset_ColorInterpolationMode(
			DRAROVEL_ColorInterpolationMode _colormode
		)
		{
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew();

			if (lpar.colorInterpolationMode == _colormode)
				return;

			lpar.colorInterpolationMode = _colormode;
			lpar.Touch();
		}

        private void fset_ColorRamp(
			DRAROVEL_ColorMap[] _ramp
		)
		{
			// No comparison is made. Every assignment, even of the same array, stores the
			// reference and calls Touch.
			DRAROVEL_ParamsRender lpar = (DRAROVEL_ParamsRender)CreateNew();
			lpar.colorRamp = _ramp;
			lpar.Touch();
		}
		#endregion

		#region internal methods

		/// <summary>
		/// Copy-on-write lookup. When this object belongs to a section locked to a shape (FShape),
		/// edits must not reach the shared instance. The first write clones this object into the
		/// local section's oRender and parents the clone to that section. Later writes reuse that
		/// clone. Otherwise edits go straight to this object.
		/// </summary>
		internal override DRAROVEL_ParamsVector CreateNew(
		)
		{
			DRAROVEL_ParamsVector vv ;

			// The owner cast is unconditional, so an owner that is not a
			// DRAROVEL_ParamsSectionVector makes this throw InvalidCastException. Only a non-null
			// FShape triggers the redirect.
			if ( this.owner != null && ( ( DRAROVEL_ParamsSectionVector )this.owner ).FShape != null )
			{
				var tpar = ( ( DRAROVEL_ParamsSectionVector )this.owner ).getLocalParams();
				// The clone is made once per local section. Later calls find oRender already set
				// and return it.
				if ( tpar.oRender == null )
				{
					tpar.oRender = (DRAROVEL_ParamsRender)this.CreateCopy() ;
					// The clone's Parent is set to the local section object, which ties the copy
					// to that section.
					tpar.oRender.Parent = tpar ;
				}
				vv = tpar.oRender ;
			}
			else
				vv = this ;

			return vv;
		}

		internal override void AssignInternal(
			LorlaRel.RTL.TPersistent _source
		)
		{
			LorlaRel.RTL.TPersistent src ;

			// A null source means reset. A default-constructed instance is used as the source, so
			// every setting returns to its constructor value.
			if ( _source == null )
				src = new DRAROVEL_ParamsRender() ;
			else
				src = _source ;
			try
			{

				if ( src is DRAROVEL_ParamsRender )
				{
					// Expression and Chart go through their setters, so the compiled queries are
					// rebuilt here from text rather than taken from the source. The other settings
					// are written to fields directly, without the setters' checks or Touch.
					this.Expression = ((DRAROVEL_ParamsRender)src).Expression ;
					this.Chart = ((DRAROVEL_ParamsRender)src).Chart ;
					this.minVal = ((DRAROVEL_ParamsRender)src).MinVal ;
					this.maxVal = ((DRAROVEL_ParamsRender)src).MaxVal ;
					this.zones = ((DRAROVEL_ParamsRender)src).Zones ;
					this.minValEx = ((DRAROVEL_ParamsRender)src).MinValEx ;
					this.maxValEx = ((DRAROVEL_ParamsRender)src).MaxValEx ;
					this.zonesEx = ((DRAROVEL_ParamsRender)src).ZonesEx ;
					this.sizeDefault = ((DRAROVEL_ParamsRender)src).SizeDefault ;
					this.sizeDefaultAsText = ((DRAROVEL_ParamsRender)src).SizeDefaultAsText ;
					this.colorDefault = ((DRAROVEL_ParamsRender)src).ColorDefault ;
					this.startSize = ((DRAROVEL_ParamsRender)src).StartSize ;
					this.startSizeAsText = ((DRAROVEL_ParamsRender)src).StartSizeAsText ;
					this.endSize = ((DRAROVEL_ParamsRender)src).EndSize ;
					this.endSizeAsText = ((DRAROVEL_ParamsRender)src).EndSizeAsText ;
					this.startColor = ((DRAROVEL_ParamsRender)src).StartColor ;
					this.endColor = ((DRAROVEL_ParamsRender)src).EndColor ;
					this.startSizeEx = ((DRAROVEL_ParamsRender)src).StartSizeEx ;
					this.startSizeExAsText = ((DRAROVEL_ParamsRender)src).StartSizeExAsText ;
					this.endSizeEx = ((DRAROVEL_ParamsRender)src).EndSizeEx ;
					this.endSizeExAsText = ((DRAROVEL_ParamsRender)src).EndSizeExAsText ;
					this.startColorEx = ((DRAROVEL_ParamsRender)src).StartColorEx ;
					this.endColorEx = ((DRAROVEL_ParamsRender)src).EndColorEx ;
					this.round = ((DRAROVEL_ParamsRender)src).Round ;
					this.interpolationBase = ((DRAROVEL_ParamsRender)src).InterpolationBase;
					this.colorInterpolationMode = ((DRAROVEL_ParamsRender)src).ColorInterpolationMode;
					// The colour ramp array is shared with the source, not copied.
					this.colorRamp = ((DRAROVEL_ParamsRender)src).ColorRamp;
				}

				// Base settings are copied after the render-specific ones, and also for sources
				// that are not DRAROVEL_ParamsRender.
				base.AssignInternal( src ) ;
			}
			finally
			{
				// Only the temporary default created above is freed. A caller's source is never
				// freed here.
				if (!Object.ReferenceEquals( src,_source ))
				{
					object tmp = src;
					LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
					src = (LorlaRel.RTL.TPersistent)tmp;
				}
			}
		}

		#endregion

		#region protected

		protected internal override void doDestroy(
		)
		{
			// Each chart query is freed before the list that holds it. The expression query is
			// freed next, and the base class is destroyed last.
			if ( chartObj != null  )
			{
				for ( int _self = 0 ; _self < chartObj.Count ; _self++ )
				{
					var element = chartObj[_self];
					object tmpElement = element;
					LorlaRel.RTL.__Global.FreeObject( ref tmpElement ) ;
					element = (DRAROVEL_SqlQuery)tmpElement;
				}
			}

			object tmpList = chartObj;
			LorlaRel.RTL.__Global.FreeObject( ref tmpList ) ;
			this.chartObj = (LorlaRel.RTL.TList<DRAROVEL_SqlQuery>)tmpList;

			object tmpExpression = expressionObj;
			LorlaRel.RTL.__Global.FreeObject( ref tmpExpression ) ;
			this.expressionObj = (DRAROVEL_SqlQuery)tmpExpression;
			base.doDestroy();
		}

		#endregion
		public DRAROVEL_ParamsRender()
		{
		// After this constructor the effective defaults are: ranges and zones 0, sizes 1 to 480
		// for both sets, sizeDefault 120, colorDefault Navy, white to green for normal values, red
		// to white for Ex values, round 0, interpolation base 1, RGB interpolation and no colour
		// ramp. sizeDefault and colorDefault are each assigned twice and keep the later value.
		minVal =0.0;
		maxVal =0.0;
		zones =0;
		minValEx =0.0;
		maxValEx =0.0;
		zonesEx =0;
		sizeDefault = (int)-(double)0xfffffff ;
		colorDefault = DRAROVEL_Color.RenderColor;
		startSize = 1;
		endSize = 480;
		sizeDefault =  120;
				startColor = DRAROVEL_Color.White ;
				endColor = DRAROVEL_Color.Green ;
				colorDefault = DRAROVEL_Color.Navy ;
				startSizeEx = 1;
		endSizeEx = 480;
		startColorEx = DRAROVEL_Color.Red ;
				endColorEx = DRAROVEL_Color.White ;
				round =0;
		interpolationBase = 1;
		colorInterpolationMode = DRAROVEL_ColorInterpolationMode.RGB;
		colorRamp = null;
		}

		public override void Assign(
			LorlaRel.RTL.TPersistent _source
		)
		{
			// Assignment goes to the object CreateNew returns. Assigning into a section-bound
			// instance therefore fills that section's own copy.
			var par = (DRAROVEL_ParamsRender)(this.CreateNew());
			par.AssignInternal( _source ) ;
		}

		/// <summary>
		/// Every key is read with the current value as its fallback, so a missing key leaves that
		/// setting unchanged. Older configs (kVx) store plain numbers and colours. Version 11
		/// configs (JVl) use the text forms, which can keep the exact text written, and they also
		/// carry the interpolation settings and colour ramp. Values go through the properties, so each change calls Touch()
		/// on the target returned by CreateNew().
		/// </summary>
		public override void LoadFromConfig(
			  LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _cfg
		)
		{
			DRAROVEL_ParamsRender lpar = this ;

			DRAROVEL_Config config = _cfg as DRAROVEL_Config;
			// oCfgBkp refers to the config only while loading and is cleared at the end.
			oCfgBkp = _cfg as DRAROVEL_Config;

			if ( __Global.kVx( _cfg ) )
			{
				// In this layout sizes are read as integers and colours as colours, each through
				// its typed property.
				lpar.Expression = config.ReadString(       "Render.Expression", lpar.Expression );
				lpar.Chart = config.ReadString(       "Render.Chart", lpar.Chart );
				lpar.MinVal = config.ReadFloat(       "Render.MinVal", lpar.MinVal );
				lpar.MaxVal = config.ReadFloat(       "Render.MaxVal", lpar.MaxVal );
				lpar.Zones = config.ReadInteger(       "Render.Zones", lpar.Zones );
				lpar.MinValEx = config.ReadFloat(       "Render.MinValEx", lpar.MinValEx );
				lpar.MaxValEx = config.ReadFloat(       "Render.MaxValEx", lpar.MaxValEx );
				lpar.ZonesEx = config.ReadInteger(       "Render.ZonesEx", lpar.ZonesEx );
				lpar.SizeDefault = config.ReadInteger(       "Render.SizeDefault", lpar.SizeDefault );
				lpar.ColorDefault = config.ReadColor(       "Render.ColorDefault", lpar.ColorDefault );
				lpar.StartSize = config.ReadInteger(       "Render.StartSize", lpar.StartSize );
				lpar.EndSize = config.ReadInteger(       "Render.EndSize", lpar.EndSize );
				lpar.StartColor = config.ReadColor(       "Render.StartColor", lpar.StartColor );
				lpar.EndColor = config.ReadColor(       "Render.EndColor", lpar.EndColor );
				lpar.StartSizeEx = config.ReadInteger(       "Render.StartSizeEx", lpar.StartSizeEx );
				lpar.EndSizeEx = config.ReadInteger(       "Render.EndSizeEx", lpar.EndSizeEx );
				lpar.StartColorEx = config.ReadColor(       "Render.StartColorEx", lpar.StartColorEx );
				lpar.EndColorEx = config.ReadColor(       "Render.EndColorEx", lpar.EndColorEx );
				lpar.Round = config.ReadInteger(       "Render.Round", lpar.Round );
			}

		if ( __Global.JVl( _cfg ) )
		{
				lpar.Expression = config.ReadString(       "Render.Expression", lpar.Expression );
				lpar.Chart = config.ReadString(       "Render.Chart", lpar.Chart );
				lpar.MinVal = config.ReadFloat(       "Render.MinVal", lpar.MinVal );
				lpar.MaxVal = config.ReadFloat(       "Render.MaxVal", lpar.MaxVal );
				lpar.Zones = config.ReadInteger(       "Render.Zones", lpar.Zones );
				lpar.MinValEx = config.ReadFloat(       "Render.MinValEx", lpar.MinValEx );
				lpar.MaxValEx = config.ReadFloat(       "Render.MaxValEx", lpar.MaxValEx );
				lpar.ZonesEx = config.ReadInteger(       "Render.ZonesEx", lpar.ZonesEx );
				// In the version 11 layout the same keys hold text, so they go to the *AsText
				// properties. Text that cannot be parsed is logged as a warning and leaves the
				// previous value in place.
				lpar.SizeDefaultAsText = config.ReadString(       "Render.SizeDefault", lpar.SizeDefaultAsText );
				lpar.ColorDefaultAsText = config.ReadString(       "Render.ColorDefault", lpar.ColorDefaultAsText );
				lpar.StartSizeAsText = config.ReadString(       "Render.StartSize", lpar.StartSizeAsText );
				lpar.EndSizeAsText = config.ReadString(       "Render.EndSize", lpar.EndSizeAsText );
				lpar.StartColorAsText = config.ReadString(       "Render.StartColor", lpar.StartColorAsText );
				lpar.EndColorAsText = config.ReadString(       "Render.EndColor", lpar.EndColorAsText );
				lpar.StartSizeExAsText = config.ReadString(       "Render.StartSizeEx", lpar.StartSizeExAsText );
				lpar.EndSizeExAsText = config.ReadString(       "Render.EndSizeEx", lpar.EndSizeExAsText );
				lpar.StartColorExAsText = config.ReadString(       "Render.StartColorEx", lpar.StartColorExAsText );
				lpar.EndColorExAsText = config.ReadString(       "Render.EndColorEx", lpar.EndColorExAsText );
				lpar.Round = config.ReadInteger(       "Render.Round", lpar.Round );
                // Only this layout reads the interpolation base. A stored value of zero or below
                // becomes 1 in the setter.
                lpar.InterpolationBase = config.ReadFloat("Render.InterpolationBase", lpar.InterpolationBase);
                lpar.ColorInterpolationMode = config.ReadColorInterpolationMode("Render.ColorInterpolationMode", lpar.ColorInterpolationMode);
                // The reader's result is stored by reference. Touch runs on every assignment, even
                // when the fallback, the current ramp, comes back unchanged.
                lpar.ColorRamp = config.ReadColorRamp("Render.ColorRamp", lpar.ColorRamp);
			}
			
			oCfgBkp = null ;
		}

		/// <summary>
		/// Each value is written together with the matching value from a freshly built default
		/// instance, which is freed in the finally block. Older (typed) and version 11 (text)
		/// configs use the same key names but different value forms, and only version 11 configs
		/// store the interpolation settings and colour ramp.
		/// </summary>
		public override void SaveToConfig(
			  LorlaRel.RENNORIX.DRAROVEL_ConfigAbstract _cfg
		)
		{
			DRAROVEL_ParamsRender lpar = this ;

			DRAROVEL_ParamsRender dflt = new DRAROVEL_ParamsRender();
			try
			{
				DRAROVEL_Config config = _cfg as DRAROVEL_Config;

				if ( __Global.kVx( _cfg ) )
				{
					config.WriteString(       "Render.Expression", lpar.Expression, dflt.Expression );
					config.WriteString(       "Render.Chart", lpar.Chart, dflt.Chart );
					// The range bounds are written with a fixed literal as the comparison value,
					// not with a field of dflt.
					config.WriteFloat(       "Render.MinVal", lpar.MinVal, 6.247998945834358e+08  );
					config.WriteFloat(       "Render.MaxVal", lpar.MaxVal, 6.247998945834358e+08  );
					config.WriteInteger(       "Render.Zones", lpar.Zones, dflt.Zones );
					config.WriteFloat(       "Render.MinValEx", lpar.MinValEx, 6.247998945834358e+08  );
					config.WriteFloat(       "Render.MaxValEx", lpar.MaxValEx, 6.247998945834358e+08  );
					config.WriteInteger(       "Render.ZonesEx", __Global.TVZ( lpar.ZonesEx ), dflt.ZonesEx );
					// The sizes are passed through TVZ before they are written, as the marker
					// sizes are.
					config.WriteInteger(       "Render.SizeDefault", __Global.TVZ( lpar.SizeDefault ), dflt.SizeDefault );
					config.WriteColor(       "Render.ColorDefault", lpar.ColorDefault, dflt.ColorDefault );
					config.WriteInteger(       "Render.StartSize", __Global.TVZ( lpar.StartSize ), dflt.StartSize );
					config.WriteInteger(       "Render.EndSize", __Global.TVZ( lpar.EndSize ), dflt.EndSize );
					config.WriteColor(       "Render.StartColor", lpar.StartColor, dflt.StartColor );
					config.WriteColor(       "Render.EndColor", lpar.EndColor, dflt.EndColor );
					config.WriteInteger(       "Render.StartSizeEx", __Global.TVZ( lpar.StartSizeEx ), dflt.StartSizeEx );
					config.WriteInteger(       "Render.EndSizeEx", __Global.TVZ( lpar.EndSizeEx ), dflt.EndSizeEx );
					config.WriteColor(       "Render.StartColorEx", lpar.StartColorEx, dflt.StartColorEx );
					config.WriteColor(       "Render.EndColorEx", lpar.EndColorEx, dflt.EndColorEx );
					config.WriteInteger(       "Render.Round", lpar.Round, dflt.Round );
				}

		if ( __Global.JVl( _cfg ) )
		{
				config.WriteString(       "Render.Expression", lpar.Expression, dflt.Expression );
					config.WriteString(       "Render.Chart", lpar.Chart, dflt.Chart );
					config.WriteFloat(       "Render.MinVal", lpar.MinVal, 6.247998945834358e+08  );
					config.WriteFloat(       "Render.MaxVal", lpar.MaxVal, 6.247998945834358e+08  );
					config.WriteInteger(       "Render.Zones", lpar.Zones, dflt.Zones );
					config.WriteFloat(       "Render.MinValEx", lpar.MinValEx, 6.247998945834358e+08  );
					config.WriteFloat(       "Render.MaxValEx", lpar.MaxValEx, 6.247998945834358e+08  );
					config.WriteInteger(       "Render.ZonesEx", lpar.ZonesEx, dflt.ZonesEx );
					// Size and colour text forms are compared with dflt's text forms, which come
					// from the same getters on a default instance.
					config.WriteString(       "Render.SizeDefault", lpar.SizeDefaultAsText, dflt.SizeDefaultAsText );
					config.WriteString(       "Render.ColorDefault", lpar.ColorDefaultAsText, dflt.ColorDefaultAsText );
					config.WriteString(       "Render.StartSize", lpar.StartSizeAsText, dflt.StartSizeAsText );
					config.WriteString(       "Render.EndSize", lpar.EndSizeAsText, dflt.EndSizeAsText );
					config.WriteString(       "Render.StartColor", lpar.StartColorAsText, dflt.StartColorAsText );
					config.WriteString(       "Render.EndColor", lpar.EndColorAsText, dflt.EndColorAsText );
					config.WriteString(       "Render.StartSizeEx", lpar.StartSizeExAsText, dflt.StartSizeExAsText );
					config.WriteString(       "Render.EndSizeEx", lpar.EndSizeExAsText, dflt.EndSizeExAsText );
					config.WriteString(       "Render.StartColorEx", lpar.StartColorExAsText, dflt.StartColorExAsText );
					config.WriteString(       "Render.EndColorEx", lpar.EndColorExAsText, dflt.EndColorExAsText );
					config.WriteInteger(       "Render.Round", lpar.Round, dflt.Round );
                    config.WriteFloat("Render.InterpolationBase", lpar.InterpolationBase, dflt.InterpolationBase);
                    config.WriteColorInterpolationMode("Render.ColorInterpolationMode", lpar.ColorInterpolationMode, dflt.ColorInterpolationMode);
                    config.WriteColorRamp("Render.ColorRamp", lpar.ColorRamp, dflt.ColorRamp);
			}
			}
			finally
			{
				// dflt is freed even when a write throws.
				object tmp = dflt;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				dflt = (DRAROVEL_ParamsRender)tmp;
			}
		}

		/// <summary> 
		/// Colormap collection used as source for color interpolation for MINVAL to MAXVAL.
		/// </summary>
		public DRAROVEL_ColorMap[] ColorRamp 
		{ 
			get
			{
				// The array itself is returned, so changing its elements alters this instance
				// without going through fset_ColorRamp or Touch.
				return colorRamp;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_ColorRamp( value ) ;
			}
		}

		/// <summary> 
		/// SQL expression used in render fit procedures.
		/// </summary>
		public string Expression 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				// Returns "" when no expression is set.
				return lpar.fget_Expression() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_Expression( value ) ;
			}
		}

		public DRAROVEL_SqlQuery ExpressionObj 
		{ 
			get
			{
				// null while Expression is empty. The object is owned by this instance and freed
				// by fset_Expression and doDestroy.
				return expressionObj;
			}
		}

		public LorlaRel.RTL.TList<DRAROVEL_SqlQuery> ChartObj 
		{ 
			get
			{
				// null until a non-empty chart is first set. After that it holds one entry per
				// segment processed on the last chart change.
				return chartObj;
			}
		}

		/// <summary> 
		/// Chart definitions for rendering GIS_TYPE_CHART shapes.
		/// Each pair of SQL expressions when evaluate to True will draw
		/// a single chart element. Has to have format: (sql1):(asql1):(sql2):(asql2)...:(sqlN):(asqlN) ,
		/// </summary>
		public string Chart 
		{ 
			get
			{
				// Can read back as "" after assigning text that contained no non-empty segment.
				return chart;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_Chart( value ) ;
			}
		}

		/// <summary> 
		/// Normal Min value.
		/// </summary>
		public double MinVal 
		{ 
			get
			{
				return minVal;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_MinVal( value ) ;
			}
		}

		/// <summary> 
		/// Normal Max value.
		/// </summary>
		public double MaxVal 
		{ 
			get
			{
				return maxVal;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_MaxVal( value ) ;
			}
		}

		/// <summary> 
		/// Unique values number for MinVal=MaxVal.
		/// </summary>
		public int Zones 
		{ 
			get
			{
				return zones;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_Zones( value ) ;
			}
		}

		/// <summary> 
		/// Experimental Min value (used by calculated values).
		/// </summary>
		public double MinValEx 
		{ 
			get
			{
				return minValEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_MinValEx( value ) ;
			}
		}

		/// <summary> 
		/// Experimental Max value (used by calculated values).
		/// </summary>
		public double MaxValEx 
		{ 
			get
			{
				return maxValEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_MaxValEx( value ) ;
			}
		}

		/// <summary> 
		/// Experimental Unique values number for
		/// MinValEx=MaxValEx (used by calculated values).
		/// </summary>
		public int ZonesEx 
		{ 
			get
			{
				return zonesEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_ZonesEx( value ) ;
			}
		}

		/// <summary> 
		/// Default size used by graduated signs.
		/// </summary>
		public int SizeDefault 
		{ 
			get
			{
				return sizeDefault;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_SizeDefault( value ) ;
			}
		}

		public string SizeDefaultAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				// Built on each read from the stored text and the current number.
				return lpar.fget_SizeDefaultAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_SizeDefaultAsText( value ) ;
			}
		}

		/// <summary> 
		/// Default color used by graduated signs.
		/// </summary>
		public DRAROVEL_Color ColorDefault 
		{ 
			get
			{
				return colorDefault;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_ColorDefault( value ) ;
			}
		}

		public string ColorDefaultAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				// Built from the colour on each read. The assigned text is not kept.
				return lpar.fget_ColorDefaultAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_ColorDefaultAsText( value ) ;
			}
		}

		/// <summary> 
		/// Size value at MinVal - for unique values not used.
		/// </summary>
		public int StartSize 
		{ 
			get
			{
				return startSize;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartSize( value ) ;
			}
		}

		public string StartSizeAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_StartSizeAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartSizeAsText( value ) ;
			}
		}

		/// <summary> 
		/// Size value at MaxVal - for unique values not used.
		/// </summary>
		public int EndSize 
		{ 
			get
			{
				return endSize;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndSize( value ) ;
			}
		}

		public string EndSizeAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_EndSizeAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndSizeAsText( value ) ;
			}
		}

		/// <summary> 
		/// Color at MinVal - for unique values not used.
		/// </summary>
		public DRAROVEL_Color StartColor 
		{ 
			get
			{
				return startColor;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartColor( value ) ;
			}
		}

		public string StartColorAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_StartColorAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartColorAsText( value ) ;
			}
		}

		/// <summary> 
		/// Color at MaxVal - for unique values not used.
		/// </summary>
		public DRAROVEL_Color EndColor 
		{ 
			get
			{
				return endColor;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndColor( value ) ;
			}
		}

		public string EndColorAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_EndColorAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndColorAsText( value ) ;
			}
		}

		/// <summary> 
		/// Experimental size value at MinValEx (used by calculated values).
		/// </summary>
		public int StartSizeEx 
		{ 
			get
			{
				return startSizeEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartSizeEx( value ) ;
			}
		}

		public string StartSizeExAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_StartSizeExAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartSizeExAsText( value ) ;
			}
		}

		/// <summary> 
		/// Experimental size value at MaxValEx (used by calculated values).
		/// </summary>
		public int EndSizeEx 
		{ 
			get
			{
				return endSizeEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndSizeEx( value ) ;
			}
		}

		public string EndSizeExAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_EndSizeExAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndSizeExAsText( value ) ;
			}
		}

		/// <summary> 
		/// Experimental color at MinvalEx (used by calculated values).
		/// </summary>
		public DRAROVEL_Color StartColorEx 
		{ 
			get
			{
				return startColorEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartColorEx( value ) ;
			}
		}

		public string StartColorExAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_StartColorExAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_StartColorExAsText( value ) ;
			}
		}

		/// <summary> 
		/// Experimental color at MaxValEx (used by calculated values).
		/// </summary>
		public DRAROVEL_Color EndColorEx 
		{ 
			get
			{
				return endColorEx;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndColorEx( value ) ;
			}
		}

		public string EndColorExAsText 
		{ 
			get
			{
				DRAROVEL_ParamsRender lpar = this ;

				return lpar.fget_EndColorExAsText() ;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_EndColorExAsText( value ) ;
			}
		}

		/// <summary> 
		/// Rounding decimal digit that is used to reduce distinct values count.
		/// </summary>
		public int Round 
		{ 
			get
			{
				return round;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_Round( value ) ;
			}
		}

        /// <summary> 
        /// Original value of base for interpolation function. If value is less or 
        ///  equal 0 value will be treat as 1
        /// </summary>
		public double InterpolationBase 
		{ 
			get
			{
				// After construction or any set through the property, the value is above zero,
				// except for NaN, because the setter maps zero and below to 1.
				return interpolationBase;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_InterpolationBase( value );
			}
		}

		/// <summary> 
		/// Interpolation mode for color interpolation from MINVAL to MAXVAL.
		/// </summary>
		public DRAROVEL_ColorInterpolationMode ColorInterpolationMode 
		{ 
			get
			{
				return colorInterpolationMode;
			}
			set
			{
				DRAROVEL_ParamsRender lpar = this ;

				lpar.fset_ColorInterpolationMode( value ) ;
			}
		}

        #region Meta

        public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass(
        )
        {
            // Returns the shared singleton, which the static constructor creates once.
            return MetaClass.Instance;
        }

        /// <summary>
        /// Type descriptor for this class. It reports the concrete type and creates default
        /// instances.
        /// </summary>
        public class MetaClass : DRAROVEL_ParamsVector.MetaClass
        {
            protected internal MetaClass()
            {
            }

            public static readonly DRAROVEL_ParamsRender.MetaClass Instance ;
            static MetaClass()
            {
                Instance = new DRAROVEL_ParamsRender.MetaClass();
            }

            public override System.Type ActualType(
            )
            {
                return typeof(DRAROVEL_ParamsRender);
            }

            public override object @new(
            )
            {
                // The new instance carries the constructor defaults.
                return new DRAROVEL_ParamsRender(
                );
            }

        }

        #endregion
        #region private utils
        /// <summary>
        /// One chart segment during parsing: itm collects its text, and obj receives the query
        /// compiled from it.
        /// </summary>
        internal struct ChartItem
        {
            public DRAROVEL_SqlQuery obj;
            public string itm;
        }
        internal static bool set_Chart_Add(
             ref DRAROVEL_ParamsRender.ChartItem a,
             DRAROVEL_ParamsRender c
        )
        {
            // obj is cleared first, so on the early return below the finally block appends null to
            // the list.
            a.obj = null;
            bool retValue;
            try
            {
                // An empty segment never counts toward the result. While the list has fewer than
                // two entries it is compiled as "0". From the third entry on, an empty segment is
                // not compiled.
                if ( String.IsNullOrEmpty( a.itm ) )
                {
                    retValue = false;
                    if ( c.chartObj .Count < 2 )
                        a.itm = new string('0',  1) ;
                    else
                        return retValue;
                }
                else
                    retValue = true;
                a.obj = new DRAROVEL_SqlQuery();
                try
                {
                    // A segment that fails to compile is replaced by the query "0". It still
                    // counts as non-empty, so the result stays true.
                    a.obj.Prepare(a.itm);
                }
                catch ( Exception )
                {
                    a.obj.Prepare(new string('0',  1));
                }
            }
            finally
            {
                // The finally block runs on every path, so each call appends exactly one entry and
                // leaves itm empty for the next segment.
                c.chartObj .Add(a.obj);
                a.itm = "";
            }
            // Returns true only for a non-empty segment, whether or not its own text compiled.
            return retValue;
        }
    
        #endregion
    
    }
}
