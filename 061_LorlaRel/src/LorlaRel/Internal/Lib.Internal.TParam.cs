/*
 * Holds the internal data behind vector-tile style parsing: records read from style JSON layer
 * objects, lists of parameter values keyed by an index or by a source name and layer, and symbols
 * that gather those lists per styled property. T_MVTRecord.Parse fills a record's id, type, source
 * layer, zoom range and visibility from one JSON object, and the record's Params symbol starts
 * with every list allocated. T_MVTParams holds a single kind of value chosen when it is built and
 * converts each Add input to that kind. T_MVTSymbol.Copy appends a params object's list to the
 * symbol list named by a SymbolType and then releases the params object. Each class's Destroy
 * passes its lists to FreeObject one at a time.
 */
using System;
using System.Security;
using System.Drawing;
using System.Xml.XPath;

using LorlaRel.RTL;
using LorlaRel.RENNORIX;

namespace LorlaRel.Internal
{
	#region TParamsT<T>
	/// <summary>
	/// One parameter value plus where it came from: either an integer index or a source name and
	/// layer pair. Being a struct, each entry is copied by value when added to or read from a list.
	/// </summary>
	internal struct TParamsT<T>
	{
		/// <summary>
		/// Set to -1 by the name-based constructor; the other two constructors store the caller's
		/// index.
		/// </summary>
		internal int index;
		internal T paramValue;
		internal String source;
		internal String sourceLayer;
		/// <summary>
		/// Index-only entry; source and sourceLayer become empty strings rather than null, so later
		/// string reads on them need no null check.
		/// </summary>
		public TParamsT( int param, T _value)
		{
            unchecked {
               this.index = param;
               this.paramValue = _value;
               this.sourceLayer = "";
               this.source = "" ;
            }
		}

		/// <summary>
		/// The param argument goes to source and the layer argument goes to sourceLayer.
		/// </summary>
		public TParamsT( String param, String layer, T _value)
		{
            unchecked {
               // -1 marks this entry as keyed by source and layer instead of by index.
               this.index = -1;
               this.paramValue = _value;
               this.source = param ;
               this.sourceLayer = layer ;
            }
		}

		/// <summary>
		/// Sets all four fields; Add(int, T_MVTParams) uses it to re-index entries while keeping
		/// their source and layer.
		/// </summary>
		public TParamsT( int param, String layer, String src, T _value)
		{
            unchecked {
               this.index = param;
               this.paramValue = _value;
               this.source = src ;
               this.sourceLayer = layer ;
            }
		}
	}
	#endregion

	#region T_MVTParams
		  /// <summary>
		  /// A typed bag of parameter values: the eParamsType given to the constructor decides
		  /// which single list exists and how every Add overload converts its input.
		  /// </summary>
		  internal class T_MVTParams
		  {
			  /// <summary>
			  /// Fixed at construction; every Add switches on it, so only the list allocated for it
			  /// is ever written by the scalar Add overloads.
			  /// </summary>
			  private eParamsType paramsType ;

			  public TList< TParamsT<DRAROVEL_Color> > Colors;
			  public TList< TParamsT<float> > Floats;
			  public TList< TParamsT<String> > Strings;
			  /// <summary>
			  /// Starts at 1.0 unless the second constructor supplies a factor; Add(int,
			  /// T_MVTParams) overwrites it with the merged object's value.
			  /// </summary>
			  public double Opacity;

			  public T_MVTParams( eParamsType _paramsType )
			  {
				this.paramsType = _paramsType ;
				// Only the matching list is created, and the other two stay null. Line shares
				// Floats with Float, so both kinds store float values. A type with no case here
				// leaves all three lists null, and the Add overloads then store nothing.
				switch( this.paramsType )
				{
				  case eParamsType.Color:
					this.Colors = new TList< TParamsT<DRAROVEL_Color> >( );
					break ;
				  case eParamsType.Float:
				  case eParamsType.Line:
					this.Floats = new TList< TParamsT<float> >( );
					break ;
				  case eParamsType.Text:
					this.Strings = new TList< TParamsT<String> >( );
					break ;
				}

				this.Opacity = 1.0 ;
			  }

			  public T_MVTParams( eParamsType _paramsType, 
			                      double _OpacityFactor)
			  {
				this.paramsType = _paramsType ;
				switch( this.paramsType )
				{
				  case eParamsType.Color:
					this.Colors = new TList< TParamsT<DRAROVEL_Color> >( );
					break ;
				  case eParamsType.Float:
				  case eParamsType.Line:
					this.Floats = new TList< TParamsT<float> >( );
					break ;
				  case eParamsType.Text:
					this.Strings = new TList< TParamsT<String> >( );
					break ;
				}

				this.Opacity = _OpacityFactor ;
			  }

			  /// <summary>
			  /// Each list goes through FreeObject by ref and the result is written back, so the
			  /// field ends up holding whatever FreeObject leaves in tmp. Lists that were never
			  /// allocated are passed in as null.
			  /// </summary>
			  public virtual void Destroy(
			        )
			  {
				  Object tmp ;
				  tmp = this.Colors ;
				  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				  this.Colors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
				  tmp = this.Floats ;
				  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				  this.Floats = (TList< TParamsT<float> >)( tmp ) ;
				  tmp = this.Strings ;
				  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				  this.Strings = (TList< TParamsT<String> >)( tmp ) ;
			  }

			  /// <summary>
			  /// Converts a color to this object's kind: stored as is for Color, its ARGB value
			  /// cast to float for Float and Line, or ToARGB formatted by IntToHex with width 8 for
			  /// Text.
			  /// </summary>
			  public void Add( String source, String layer, DRAROVEL_Color color )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(source, layer , color));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(source, layer , (float)color.ARGB));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(source, layer , LorlaRel.RTL.__Global.IntToHex( (int) color.ToARGB(), 8)));
					  break;
				  }
			  }

			  /// <summary>
			  /// A float becomes a color by passing it through RoundS, casting the result to uint
			  /// and reading that with FromABGR; for Text it is written with DotFloatToStr.
			  /// </summary>
			  public void Add( String source, String layer, float value )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(source, layer , DRAROVEL_Color.FromABGR((uint)LorlaRel.RTL.__Global.RoundS(value))));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(source, layer , value));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(source, layer , LorlaRel.RTL.__Global.DotFloatToStr((float)value)));
					  break;
				  }
			  }

			  /// <summary>
			  /// A string becomes a color through T_MVTUtils.ParseColor or a float through
			  /// DotStrToFloat; for Text it is stored unchanged.
			  /// </summary>
			  public void Add( String source, String layer, String value )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(source, layer , T_MVTUtils.ParseColor(value)));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(source, layer , (float)LorlaRel.RTL.__Global.DotStrToFloat(value)));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(source, layer , value ));
					  break;
				  }
			  }

			  /// <summary>
			  /// Same conversions as the source-and-layer overload, but the entry is keyed by index
			  /// with empty source strings.
			  /// </summary>
			  public void Add( int index, DRAROVEL_Color color )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(index, color));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(index, (float)color.ARGB));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(index, LorlaRel.RTL.__Global.IntToHex( (int) color.ToARGB(), 8)));
					  break;
				  }
			  }

			  public void Add( int index, float value )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(index, DRAROVEL_Color.FromABGR((uint)LorlaRel.RTL.__Global.RoundS(value))));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(index, value));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(index, LorlaRel.RTL.__Global.DotFloatToStr((float)value)));
					  break;
				  }
			  }

			  public void Add( int index, String value )
			  {
				  switch ( this.paramsType )
				  {
					case eParamsType.Color:
					  this.Colors.Add( new TParamsT<DRAROVEL_Color>(index, T_MVTUtils.ParseColor(value)));
					  break;
					 
					case eParamsType.Float:
					case eParamsType.Line:
					  this.Floats.Add( new TParamsT<float>(index, (float)LorlaRel.RTL.__Global.DotStrToFloat(value)));
					  break;
					 
					case eParamsType.Text:
					  this.Strings.Add( new TParamsT<String>(index,  value ));
					  break;
				  }
			  }

			  /// <summary>
			  /// Appends every entry of obj, re-keyed to the given index and keeping its source and
			  /// layer. The branch follows obj's type but writes into this object's list of that
			  /// kind, so this object must have been built with a matching type.
			  /// </summary>
			  public void Add( int index, T_MVTParams obj)
			  {
                 unchecked {
					// Opacity is taken from obj even if obj has no entries, so the last merged
					// object decides the final value.
					this.Opacity = obj.Opacity ;

					switch ( obj.paramsType )
					  {
						case eParamsType.Color:
						  {
							if ( obj.Colors != null )
							foreach(TParamsT<DRAROVEL_Color> m_color in obj.Colors )
							{
							 this.Colors.Add( new TParamsT<DRAROVEL_Color>( index , m_color.sourceLayer, m_color.source, m_color.paramValue ));
							}
						  break;
						  }

						case eParamsType.Float:
						case eParamsType.Line:
						  {
							if ( obj.Floats != null )
							foreach(TParamsT<float> m_float in obj.Floats )
							{
							 this.Floats.Add( new TParamsT<float>( index , m_float.sourceLayer , m_float.source , m_float.paramValue));
							}
						  break;
						  }

						case eParamsType.Text:
						  {
							if ( obj.Strings != null )
							foreach(TParamsT<String> m_str in obj.Strings )
							{
							 this.Strings.Add( new TParamsT<String>( index , m_str.sourceLayer , m_str.source , m_str.paramValue));
							}
						  break;
						  }
					  }
                 }
			  }

		  }
		#endregion

	#region T_MVTSymbol
	  /// <summary>
	  /// Collects the style values for one layer. Each property is a list of indexed or named
	  /// entries, plus scalar settings for fill, line, text and icon.
	  /// </summary>
	  internal class T_MVTSymbol
	  {
		  private SymbolType symbolType ;
		  public double Opacity  ;
		  public DRAROVEL_Color Background ;
		  public TList< TParamsT<DRAROVEL_Color> > FillColors ;
		  public TList< TParamsT<DRAROVEL_Color> > FillOutlineColors ;
		  public TList< TParamsT<float> > FillOpacities ;
		  public String FillPattern ;
		  public TList< TParamsT<DRAROVEL_Color> > LineColors ;
		  public TList< TParamsT<float> > LineWidths ;
		  public TList< TParamsT<float> > LineOpacities ;
		  public Boolean Dashed ;
		  public float[] Pattern ;


		  public float Offset  ;
		  public TList< TParamsT<float> > TextSizes ;
		  public String Text  ;

		  public DRAROVEL_FontStyle TextStyle ;
		  public String FontName ;
		  public Boolean HaloEnabled ;
		  public float TextSize ;


		  public String ImageId ;
		  public Boolean AllowOverlap ;
		  public DRAROVEL_LabelAlignment Alignment ;
		  public DRAROVEL_LabelPosition RefMode ;
		  public TList< TParamsT<DRAROVEL_Color> > TextColors ;
		  public TList< TParamsT<DRAROVEL_Color> > TextHaloColors ;
		  public String FontName2 ;
		  public TList< TParamsT<float> > SymbolSizes ;
		  public DRAROVEL_Color ColorHalo ;
		  public float OffsetHalo ;

		  /// <summary>
		  /// Allocates every list, so Copy works for any SymbolType; T_MVTRecord builds its Params
		  /// this way.
		  /// </summary>
		  public T_MVTSymbol( )
		  {
			Background = DRAROVEL_Color.None;
			this.symbolType = SymbolType.None;
			FillColors = new TList< TParamsT<DRAROVEL_Color> >();
			FillOutlineColors = new TList< TParamsT<DRAROVEL_Color> >();
			FillOpacities = new TList< TParamsT<float> >();
			FillPattern = "";
			LineColors = new TList< TParamsT<DRAROVEL_Color> >();
			LineWidths = new TList< TParamsT<float> >();
			LineOpacities = new TList< TParamsT<float> >();
			Pattern = null ;
			Offset = 0;
			TextSizes = new TList< TParamsT<float> >();
			Text = "";
			TextStyle = new DRAROVEL_FontStyle();
			TextSize = 0;
			ImageId = "";
			TextColors = new TList< TParamsT<DRAROVEL_Color> >();
			TextHaloColors = new TList< TParamsT<DRAROVEL_Color> >();
			SymbolSizes = new TList< TParamsT<float> >();
			ColorHalo = DRAROVEL_Color.None;
		  }

		  /// <summary>
		  /// Allocates only the list matching the given type and leaves the others null, so Copy on
		  /// this object only works for that same type. TextHaloColors is not set here and keeps
		  /// its field default of null unless the type is TextHaloColor.
		  /// </summary>
		  public T_MVTSymbol( SymbolType _symbolType )
		  {
			this.symbolType = _symbolType;
			Background = DRAROVEL_Color.None;
			FillPattern = "";

			FillColors = null ;
			FillOutlineColors = null ;
			FillOpacities = null ;
			LineColors = null ;
			LineWidths = null ;
			LineOpacities = null ;
			Pattern = null ;

			Offset = 0;
			Text = "";
			TextStyle = new DRAROVEL_FontStyle();
			HaloEnabled = false;
			TextSize = 0;
			TextSizes = null ;

			ImageId = "";
			TextColors = null ;
			SymbolSizes = null ;
			ColorHalo = DRAROVEL_Color.None;
			OffsetHalo = 0 ;

			switch (this.symbolType) {
			  case SymbolType.FillColor:
				this.FillColors = new TList< TParamsT<DRAROVEL_Color> >();
				break;
			 
			  case SymbolType.FillOutlineColor:
				this.FillOutlineColors = new TList< TParamsT<DRAROVEL_Color> >();
				break;
			 
			  case SymbolType.FillOpacity:
				this.FillOpacities = new TList< TParamsT<float> >();
				break;
			 
			  case SymbolType.LineColor:
				this.LineColors = new TList< TParamsT<DRAROVEL_Color> >();
				break;
			 
			  case SymbolType.LineWidth:
				this.LineWidths = new TList< TParamsT<float> >();
				break;
			 
			  case SymbolType.LineOpacity:
				this.LineOpacities = new TList< TParamsT<float> >();
				break;
			 
			  case SymbolType.TextSize:
				this.TextSizes = new TList< TParamsT<float> >();
				break;
			 
			  case SymbolType.TextColor:
				this.TextColors = new TList< TParamsT<DRAROVEL_Color> >();
				break;
			 
			  case SymbolType.TextHaloColor:
				this.TextHaloColors = new TList< TParamsT<DRAROVEL_Color> >();
				break;
			 
			  case SymbolType.SymbolSize:
				this.SymbolSizes = new TList< TParamsT<float> >();
				break;
			}


		  }

		  /// <summary>
		  /// Releases the ten property lists in the same ref round-trip way as T_MVTParams.Destroy;
		  /// scalar fields and Pattern are left as they are.
		  /// </summary>
		  public virtual void Destroy(
		          )
		  {
			  Object tmp ;
			  tmp = this.FillColors ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.FillColors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
			  tmp = this.FillOutlineColors ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.FillOutlineColors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
			  tmp = this.FillOpacities ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.FillOpacities = (TList< TParamsT<float> >)( tmp ) ;
			  tmp = this.LineColors ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.LineColors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
			  tmp = this.LineWidths ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.LineWidths = (TList< TParamsT<float> >)( tmp ) ;
			  tmp = this.LineOpacities ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.LineOpacities = (TList< TParamsT<float> >)( tmp ) ;

			  tmp = this.TextSizes ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.TextSizes = (TList< TParamsT<float> >)( tmp ) ;
			  tmp = this.TextColors ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.TextColors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
			  tmp = this.TextHaloColors ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.TextHaloColors = (TList< TParamsT<DRAROVEL_Color> >)( tmp ) ;
			  tmp = this.SymbolSizes ;
			  LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
			  this.SymbolSizes = (TList< TParamsT<float> >)( tmp ) ;
		  }



		  /// <summary>
		  /// Takes ownership of parameter: its list entries are appended to the chosen property and
		  /// the object is then released, so the caller must not use it afterwards. Color
		  /// properties read parameter.Colors and size, width and opacity properties read
		  /// parameter.Floats, so the params object must have been built with the matching type.
		  /// </summary>
		  public void Copy( SymbolType symbol, T_MVTParams  parameter )
		  {
			// Overwritten on each call, so with several Copy calls the last parameter's opacity is
			// the one kept.
			Opacity = parameter.Opacity ;
			switch ( symbol ) {
			  case SymbolType.FillColor:
				FillColors.AddRange( parameter.Colors ) ;
				break;
			  case SymbolType.FillOutlineColor:
				FillOutlineColors.AddRange( parameter.Colors ) ;
				break;
			  case SymbolType.FillOpacity:
				FillOpacities.AddRange( parameter.Floats ) ;
				break;
			  case SymbolType.LineColor:
				LineColors.AddRange( parameter.Colors ) ;
				break;
			  case SymbolType.LineWidth:
				LineWidths.AddRange( parameter.Floats ) ;
				break;
			  case SymbolType.LineOpacity:
				LineOpacities.AddRange( parameter.Floats ) ;
				break;
			  case SymbolType.TextSize:
				TextSizes.AddRange( parameter.Floats ) ;
				break;
			  case SymbolType.TextColor:
				TextColors.AddRange( parameter.Colors ) ;
				break;
			  case SymbolType.TextHaloColor:
				TextHaloColors.AddRange( parameter.Colors ) ;
				break;
			  case SymbolType.SymbolSize:
				SymbolSizes.AddRange( parameter.Floats ) ;
				break;
			}
			LorlaRel.RTL.__Global.FreeObjectNotNil( parameter ) ;
		  }

	  }
		#endregion


	#region T_MVTRecord
		  /// <summary>
		  /// One style layer entry as read from JSON, holding its identity, geometry kind, zoom
		  /// range, visibility and symbol parameters.
		  /// </summary>
		  internal class T_MVTRecord
		  {
			public String Id;
			public eParamsLayerType Type;
			public String SourceLayer;
			/// <summary>
			/// Stays -1 when the style has no minzoom; MaxLevel likewise for maxzoom.
			/// </summary>
			public int MinLevel;
			public int MaxLevel;
			public Boolean Visible ;
			public String QStr;
			public T_MVTSymbol Params;

			public T_MVTRecord(  )
			{
				Id = "";
				SourceLayer = "";
				MinLevel = -1;
				MaxLevel = -1;
				Visible = true;
				QStr = "";
				Params = new T_MVTSymbol( );
			}

			/// <summary>
			/// Only Params is released; the string and numeric fields are left as they are.
			/// </summary>
			public virtual void Destroy()
			{
				Object tmp ;
				tmp = this.Params ;
				LorlaRel.RTL.__Global.FreeObject( ref tmp ) ;
				this.Params = (T_MVTSymbol)( tmp ) ;
			}

			/// <summary>
			/// <para>
			/// Debug information.
			/// </para>
			/// </summary>
			public String DebugUp(
			       )
			{
				String s;
				s = "Id: " + Id + "\r\nSource: " + SourceLayer + "\r\n";
				// Background has no case, so a background record prints no Type line.
				switch (Type)
					{
					  case eParamsLayerType.Fill :
						s += "Type: Fill\r\n" ;
						break ;
					  case eParamsLayerType.Line :
						s += "Type: Line\r\n" ;
						break ;
					  case eParamsLayerType.Symbol :
						s += "Type: Symbol\r\n" ;
						break ;
					}
				s += "Visible: " + LorlaRel.RTL.__Global.BoolToStr( Visible, true ) + "\r\n" ;
				s += "Min:Max level: " + MinLevel.ToString() + " : " + MaxLevel.ToString() + "\r\n" ;
				// The Query line appears only when QStr is not empty.
				if ( !LorlaRel.RTL.__Global.IsStringEmpty( QStr ))
				{
				 s += "Query: " + QStr + "\r\n" ;
				}
				s += Params.DebugUp();
				return s;
			}

			/// <summary>
			/// <para>
			/// Parse style object.
			/// </para>
			/// </summary>
			public void Parse(
				   DRAROVEL_JSONObject obj
			)
			{
				string param;
				// The id is read before the type check, so it is set even when the method returns
				// early.
				this.Id = obj.GetValue<String>("id");
				string type;

				// Without a "type" key the method stops here, leaving SourceLayer, the levels and
				// Visible at their previous values.
				if ( !obj.TryGetValue<String>("type", out type) ) {
				return ;
				}

				// Any other type string leaves Type unchanged, which for a fresh record is the
				// enum's default value.
				switch (type)
				{
					case "fill" :
						this.Type = eParamsLayerType.Fill ;
						break ;
					case "line" :
						this.Type = eParamsLayerType.Line ;
						break ;
					case "symbol" :
						this.Type = eParamsLayerType.Symbol ;
						break ;
					case "background" :
						this.Type = eParamsLayerType.Background ;
						break ;
				}

				param = ""  ;
				if ( obj.TryGetValue<String>( "source-layer", out param ))
				this.SourceLayer = param ;

				double val = -1 ;
				// Zoom values pass through RoundS and are then cast to Int32.
				if ( obj.TryGetValue<double>( "minzoom", out val ))
				this.MinLevel = (Int32)(LorlaRel.RTL.__Global.RoundS( val )) ;

				val = -1 ;
				if ( obj.TryGetValue<double>( "maxzoom", out val ))
				this.MaxLevel = (Int32)(LorlaRel.RTL.__Global.RoundS( val )) ;

				// Only the exact string "none" hides the layer; "visible", any other value or a
				// missing key gives true.
				if ( obj.TryGetValue<String>( "visibility", out param ))
					this.Visible = ( param != "none" );
				else
					this.Visible = true ;

			}
		  }

		#endregion

}
