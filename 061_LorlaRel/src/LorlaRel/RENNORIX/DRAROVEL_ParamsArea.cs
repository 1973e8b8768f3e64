/*
 * Holds the settings used to paint areas. These cover a fill symbol with its size, gap and
 * rotation, an outline symbol with its gap and rotation, and the colours, patterns, pen style,
 * offsets and smart size handled through the DRAROVEL_ParamsFeature base. Most values exist twice:
 * as a number and as a text form that can also bind the value to a field expression. Setters write
 * through CreateNew, so a change made during a feature lock lands on a per-feature copy, and
 * setting a number clears its stored text so the text is rebuilt from the new number.
 * LoadFromConfig and SaveToConfig move the values through "Area.*" keys in a typed branch gated by
 * kVx and a text branch gated by JVl. AssignInternal copies between instances, and doDestroy frees
 * the one field binding this class keeps.
 */
namespace LorlaRel.RENNORIX
{
		using System ;
		using LorlaRel.RTL ;

		/// <summary>
		///	  Object with all parameters used by DRAROVEL_LayerVector to paint areas.
		/// </summary>

		public class DRAROVEL_ParamsArea : DRAROVEL_ParamsFeature
		{
			#region fields

			/// <summary>
			/// Fill symbol painted inside the area; fget_PatternAsText prefers it over Bitmap and
			/// Pattern when it is non-null.
			/// </summary>
			internal DRAROVEL_SymbolAbstract symbol ;
			internal int symbolSize ;
			/// <summary>
			/// Text form of symbolSize as last given to SymbolSizeAsText; psetSymbolSize resets it
			/// to "" whenever the number changes.
			/// </summary>
			internal string symbolSizeEx ;
			internal double symbolRotate ;
			/// <summary>
			/// Text form of the fill rotation; psetSymbolRotate resets it to "" and the
			/// SymbolRotateAsText setter stores the raw input here.
			/// </summary>
			internal string symbolRotateAsText ;
			/// <summary>
			/// Field binding for the fill rotation, filled by ParseParamAngle or readFromConfig;
			/// when non-null, pgetSymbolRotate hands it to GetFieldAngle together with the current
			/// Shape.
			/// </summary>
			internal DRAROVEL_ParamsField symbolRotateEx ;
			internal int symbolGap ;
			internal string symbolGapEx ;
			internal DRAROVEL_SymbolAbstract outlineSymbol ;
			internal int outlineSymbolGap ;
			internal string outlineSymbolGapEx ;
			internal double outlineSymbolRotate ;
			/// <summary>
			/// Unlike symbolRotateEx this is plain text, not a field binding, so the outline
			/// rotation has no per-shape expression.
			/// </summary>
			internal string outlineSymbolRotateEx ;

			#endregion //-- fields

			#region property functions

			/// <summary>
			/// Each setter writes through CreateNew so that, while a feature lock is active, changes
			/// land on the locked copy; equal values return early and do not call Touch.
			/// </summary>
			internal void psetSymbol(
				DRAROVEL_SymbolAbstract _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				if ( self.symbol == _value ) return ;

				self.symbol = _value ;
				self.Touch() ;
			}

			/// <summary>
			/// The size is stored as a number, and symbolSizeEx is emptied so SymbolSizeAsText
			/// rebuilds the text from it; for example, going from 120 to 150 makes the getter call
			/// ConstructParamSize("", 150, null). Setting 120 again hits the early return and keeps
			/// the stored text.
			/// </summary>
			internal void psetSymbolSize(
				int _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				if ( self.symbolSize == _value ) return ;

				self.symbolSize = _value ;
				self.symbolSizeEx = "" ;

				self.Touch() ;
			}

			/// <summary>
			/// Reads from this object rather than from the locked copy; the angle is resolved by
			/// __Global.GetFieldAngle from the current Shape, the stored number and the
			/// symbolRotateEx binding.
			/// </summary>
			internal double pgetSymbolRotate(
			)
			{
				DRAROVEL_ParamsArea self = this ;
				
				return __Global.GetFieldAngle(
							  self.Shape, symbolRotate, symbolRotateEx
							   ) ;
			}

			internal void psetSymbolRotate(
				double _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				// The equality test uses only the number, so setting the same angle also keeps any
				// existing symbolRotateEx binding.
				if ( self.symbolRotate == _value ) return ;

				// A fixed angle replaces an expression: the binding is freed and nulled before the
				// number is stored, so pgetSymbolRotate stops resolving through it.
				object d = self.symbolRotateEx ; LorlaRel.RTL.__Global.FreeObject( ref d ) ; self.symbolRotateEx = ( DRAROVEL_ParamsField )d ;
				self.symbolRotate         = _value ;
				self.symbolRotateAsText   = "" ;

				self.Touch() ;
			}

			internal void psetSymbolGap(
				int _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				// Same pattern as psetSymbolSize: a changed gap empties symbolGapEx so
				// SymbolGapAsText is rebuilt from the number.
				if ( self.symbolGap == _value ) return ;

				self.symbolGap   = _value ;
				self.symbolGapEx = "" ;

				self.Touch() ;
			}

			internal void psetOutlineSymbol(
				DRAROVEL_SymbolAbstract _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				if ( self.outlineSymbol == _value ) return ;

				self.outlineSymbol = _value ;
				// Changing the outline symbol clears FOutlineStyleAsText, so the next OutlineStyle
				// read is rebuilt from the new symbol rather than from text naming the old one.
				self.FOutlineStyleAsText = "" ;

				self.Touch() ;
			}

			internal void psetOutlineSymbolGap(
				int _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				// A changed outline gap empties outlineSymbolGapEx; an equal value leaves both the
				// number and the text untouched and skips Touch.
				if ( self.outlineSymbolGap == _value ) return ;

				self.outlineSymbolGap = _value ;
				self.outlineSymbolGapEx = "" ;

				self.Touch() ;
			}

			internal void psetOutlineSymbolRotate(
				double _value
			)
			{
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;

				if ( self.outlineSymbolRotate == _value ) return ;

				self.outlineSymbolRotate = _value ;
				// Clears the stored outline angle text so OutlineSymbolRotateAsText falls back to
				// formatting the new number.
				self.outlineSymbolRotateEx = "" ;

				self.Touch() ;
			}

			#endregion //-- property functions

			#region property overrides

			internal override string fget_PatternAsText(
			)
			{
				DRAROVEL_ParamsArea self = this ;
				// A fill symbol takes priority in the text form; Bitmap and Pattern are used
				// only when no symbol is set.
				return __Global.aVa(
						self.symbol, self.Bitmap, self.Pattern
					   ) ;
			}

			internal override void fset_PatternAsText(
				string _value
			)
			{
				DRAROVEL_ParamsArea self            = this ;
				// The temporaries start from the current values, so anything gV7 leaves unchanged
				// is written back as it was.
				DRAROVEL_SymbolAbstract tmp_symbol = self.Symbol ;
				DRAROVEL_Bitmap tmp_bitmap        = self.Bitmap ;
				DRAROVEL_BrushStyle tmp_pattern   = self.Pattern ;
				try
				{
					// oCfgBkp is passed so the parser can resolve names against the configuration
					// being loaded; outside a load it is whatever oCfgBkp holds at the time.
					__Global.gV7(
						oCfgBkp, _value, ref tmp_symbol, ref tmp_bitmap, ref tmp_pattern, true
					) ;

					// Goes through the Symbol property, so psetSymbol and CreateNew decide which
					// object receives the value.
					self.Symbol     = tmp_symbol   ;
					// assign HDL
					self.Bitmap     = tmp_bitmap   ;
					// If the Bitmap property did not end up holding the parsed instance, that
					// instance is freed here so it is not left without an owner.
					if ( ( tmp_bitmap != null ) && ( tmp_bitmap != self.Bitmap ) )
					{
						object d = tmp_bitmap ;
						LorlaRel.RTL.__Global.FreeObject( ref d ) ;
						tmp_bitmap = ( DRAROVEL_Bitmap )d ;
					}
					self.Pattern    = tmp_pattern  ;
				}
				catch ( System.Exception )
				{
					// Any exception from parsing or from a setter is logged as a warning and
					// swallowed; assignments made before the failure stay in place.
					DRAROVEL_Logger.AsWarning( "Bad Area.Pattern", "\"" + _value + "\"" ) ;
				}
			}

			internal override string fget_OutlineStyleAsText(
			)
			{
				DRAROVEL_ParamsArea self = this ;
				// YV4 receives the outline symbol, the stored style text, the plain pen style and
				// the FOutlineStyleField binding, and builds the text form from them.
				return __Global.YV4(
						self.OutlineSymbol, FOutlineStyleAsText, self.OutlineStyle, FOutlineStyleField
					   ) ;
			}

			internal override void fset_OutlineStyleAsText(
				string _value
			)
			{
				DRAROVEL_ParamsArea self            = this ;
				// Seeded with the current symbol and style, so parts the text does not change are
				// assigned back unchanged.
				DRAROVEL_SymbolAbstract tmp_symbol = self.OutlineSymbol               ;
				DRAROVEL_PenStyle tmp_style        = self.OutlineStyle                ;
				try
				{
					__Global.YV9(
						oCfgBkp, this,
						_value, ref tmp_symbol, ref tmp_style, ref FOutlineStyleField,
						true
					) ;

					self.OutlineSymbol = tmp_symbol ;
					// When the style text resolves to a field expression, FOutlineStyleField is
					// non-null and the plain pen style is left unchanged; the expression takes
					// precedence at draw time.
					if ( FOutlineStyleField == null )
					{
						self.OutlineStyle = tmp_style ;
					}

					// The text form is stored on the object returned by CreateNew, which is the
					// per-feature locked copy while a lock is active, so a locked feature's style
					// text never overwrites the shared layer parameters.
					DRAROVEL_ParamsArea tmp = ( DRAROVEL_ParamsArea )this.CreateNew() ;
					// The comparison avoids a Touch when the same text is assigned again, for
					// example when loading a configuration that repeats the current value.
					if ( tmp.FOutlineStyleAsText != _value )
					{
						// set in proper place
						tmp.FOutlineStyleAsText = _value ;
						tmp.Touch() ;
					}
				}
				catch ( System.Exception )
				{
					DRAROVEL_Logger.AsWarning( "Bad Area.OutlineStyle", "\"" + _value + "\"" ) ;
				}
			}

			internal override string  fget_OutlinePatternAsText(
			)
			{
				DRAROVEL_ParamsArea d = this ;
				// The outline text form never includes a symbol, because null is passed where the
				// fill version passes the fill symbol.
				return __Global.aVa( null, d.OutlineBitmap, d.OutlinePattern ) ;
			}

			internal override void fset_OutlinePatternAsText(
				string _value
			)
			{
				DRAROVEL_ParamsArea self              = this ;
				// No outline symbol is parsed from this text: gV7 starts from null here, and the
				// symbol it returns is discarded. The last argument is false, where the fill
				// version passes true.
				DRAROVEL_SymbolAbstract tmp_symbol   = null                ;
				DRAROVEL_Bitmap tmp_bitmap          = self.OutlineBitmap  ;
				DRAROVEL_BrushStyle tmp_outlinePattern = self.OutlinePattern ;
				try
				{
					__Global.gV7(
						oCfgBkp, _value, ref tmp_symbol, ref tmp_bitmap, ref tmp_outlinePattern,
						false
					) ;

					// assign HDL
					self.OutlineBitmap   = tmp_bitmap   ;
					// Frees the parsed outline bitmap when OutlineBitmap did not keep that
					// instance, matching the fill pattern setter.
					if ( ( tmp_bitmap != null ) && ( tmp_bitmap != self.OutlineBitmap ) )
					{
						object d = tmp_bitmap ;
						LorlaRel.RTL.__Global.FreeObject( ref d ) ;
						tmp_bitmap = ( DRAROVEL_Bitmap )d ;
					}
					self.OutlinePattern  = tmp_outlinePattern ;
				}
				catch ( System.Exception )
				{
					// On failure the warning names the key "Area.OutlinePattern"; the outline
					// bitmap may already have been replaced before the exception.
					DRAROVEL_Logger.AsWarning( "Bad Area.OutlinePattern", "\"" + _value + "\"" ) ;
				}
			}

			#endregion

			#region string version properties

			/// <summary>
			///   String version of SymbolSize property.
			/// </summary>
			public string SymbolSizeAsText
			{
				get {
						DRAROVEL_ParamsArea self = this ;
						// ConstructParamSize gets the stored text, the number and null, so the
						// text form follows the last value given as text until a numeric set
						// clears it.
						return __Global.ConstructParamSize(
						  self.symbolSizeEx, self.SymbolSize, null
						 ) ;
					}
				set {
						DRAROVEL_ParamsArea self        = this ;
						DRAROVEL_ParamsArea lock_pending;
						// Starts from the current size, so ParseParamSizeOnly only needs to change
						// tmp_int when the text yields a number.
						int tmp_int                = self.SymbolSize ;
						try
						{
							__Global.ParseParamSizeOnly( this, value, ref tmp_int ) ;
							// The number must be set before the text is stored: this setter calls
							// psetSymbolSize, which empties symbolSizeEx, so storing the text
							// first would wipe it out again.
							self.SymbolSize = tmp_int ;

							lock_pending         = ( DRAROVEL_ParamsArea )this.CreateNew() ;
							// The text is written to the object CreateNew returns, which is the
							// locked copy during a lock; an unchanged text skips Touch.
							if ( lock_pending.symbolSizeEx != value )
							{
								// set in proper place
								lock_pending.symbolSizeEx = value   ;
								lock_pending.Touch()               ;
							}
						}
						catch ( Exception )
						{
							DRAROVEL_Logger.AsWarning(
								"Bad Area.SymbolSize", "\"" + value + "\""
							) ;
						}
					}
			}

			/// <summary>
			///   String version of SymbolGap property.
			/// </summary>
			public string SymbolGapAsText
			{
				get {
						DRAROVEL_ParamsArea self = this ;
						return __Global.ConstructParamSize(
						  self.symbolGapEx, self.SymbolGap, null
						 ) ;
					}
				set {
						DRAROVEL_ParamsArea self        = this ;
						DRAROVEL_ParamsArea lock_pending;
						int tmp_int                = self.SymbolGap ;
						try
						{
							__Global.ParseParamSizeOnly( this, value, ref tmp_int ) ;
							// As with SymbolSizeAsText, the numeric set comes first because
							// psetSymbolGap clears symbolGapEx, which the following lines then
							// fill in.
							self.SymbolGap = tmp_int ;

							lock_pending         = ( DRAROVEL_ParamsArea )this.CreateNew() ;
							if ( lock_pending.symbolGapEx != value )
							{
								// set in proper place
								lock_pending.symbolGapEx = value   ;
								lock_pending.Touch()              ;
							}
						}
						catch ( Exception )
						{
							DRAROVEL_Logger.AsWarning(
								"Bad Area.SymbolGap", "\"" + value + "\""
							) ;
						}
					}
			}

			/// <summary>
			///   String version of SymbolRotate property.
			/// </summary>
			public string SymbolRotateAsText
			{
				get {
						DRAROVEL_ParamsArea self = this ;
						// The argument order differs from the size getters: number first, then
						// stored text, then the field binding.
						return __Global.ConstructParamAngle(
						  self.SymbolRotate, self.symbolRotateAsText, self.symbolRotateEx
						 ) ;
					}
				set {
						DRAROVEL_ParamsArea self        = this ;
						DRAROVEL_ParamsArea lock_pending;
						double tmp_double          = self.SymbolRotate ;
						try
						{
							// ParseParamAngle may set symbolRotateEx by reference on this object
							// when the text names a field expression.
							__Global.ParseParamAngle(
							  this, value, ref tmp_double, ref symbolRotateEx
							 ) ;
							// A plain number is applied only when no binding resulted, so an
							// expression leaves the numeric angle as it was and only the text
							// below changes.
							if ( symbolRotateEx == null )
							{
								self.SymbolRotate = tmp_double ;
							}

							// Runs after the numeric set, because psetSymbolRotate resets
							// symbolRotateAsText to "" and would overwrite the text just stored.
							lock_pending         = ( DRAROVEL_ParamsArea )this.CreateNew() ;
							if ( lock_pending.symbolRotateAsText != value )
							{
								// set in proper place
								lock_pending.symbolRotateAsText = value   ;
								lock_pending.Touch()               ;
							}
						}
						catch ( Exception )
						{
							DRAROVEL_Logger.AsWarning(
								"Bad Area.SymbolRotate", "\"" + value + "\""
							) ;
						}
					}
			}

			/// <summary>
			///   String version of OutlineSymbolGap property.
			/// </summary>
			public string OutlineSymbolGapAsText
			{
				get {
						DRAROVEL_ParamsArea self = this ;
						// Same size formatting as the fill gap, using outlineSymbolGapEx as the
						// stored text.
						return __Global.ConstructParamSize(
						  self.outlineSymbolGapEx, self.OutlineSymbolGap, null
						 ) ;
					}
				set {
						DRAROVEL_ParamsArea self        = this ;
						DRAROVEL_ParamsArea lock_pending;
						int tmp_int                = self.OutlineSymbolGap ;
						try
						{
							__Global.ParseParamSizeOnly( this, value, ref tmp_int ) ;
							self.OutlineSymbolGap = tmp_int ;

							lock_pending         = ( DRAROVEL_ParamsArea )this.CreateNew() ;
							if ( lock_pending.outlineSymbolGapEx != value )
							{
								// set in proper place
								lock_pending.outlineSymbolGapEx = value   ;
								lock_pending.Touch()                     ;
							}
						}
						catch ( Exception )
						{
							// The warning key uses "Area.OutlineGap", the configuration key name,
							// rather than the property name.
							DRAROVEL_Logger.AsWarning(
								"Bad Area.OutlineGap", "\"" + value + "\""
							) ;
						}
					}
			}

			/// <summary>
			///   String version of OutlineSymbolRotate property.
			/// </summary>
			public string OutlineSymbolRotateAsText
			{
				get {
						DRAROVEL_ParamsArea self = this ;
						// Here outlineSymbolRotateEx is passed as the text argument and null as
						// the binding, so the outline angle text never resolves to a field
						// expression.
						return __Global.ConstructParamAngle(
						  self.OutlineSymbolRotate, self.outlineSymbolRotateEx, null
						 ) ;
					}
				set {
						DRAROVEL_ParamsArea self        = this ;
						DRAROVEL_ParamsArea lock_pending;
						double tmp_double          = self.OutlineSymbolRotate ;
						try
						{
							// ParseParamAngleOnly has no binding argument, so every accepted
							// string ends up as a plain number.
							__Global.ParseParamAngleOnly(
							  this, value, ref tmp_double
							 ) ;
							// The number is set first because psetOutlineSymbolRotate empties
							// outlineSymbolRotateEx, which is then refilled with the raw input.
							self.OutlineSymbolRotate = tmp_double ;

							lock_pending         = ( DRAROVEL_ParamsArea )this.CreateNew() ;
							if ( lock_pending.outlineSymbolRotateEx != value )
							{
								// set in proper place
								lock_pending.outlineSymbolRotateEx = value   ;
								lock_pending.Touch()                       ;
							}
						}
						catch ( Exception )
						{
							DRAROVEL_Logger.AsWarning(
								"Bad Area.OutlineRotate", "\"" + value + "\""
							) ;
						}
					}
			}

			#endregion

			#region helper function

			// Set to -1 by the constructor; no other code in the tree reads it.
			internal int innerDpi ;

			// Setters that __Global.cVC hands the bitmaps read from a configuration to.
			internal void hdl_Area_Bitmap( DRAROVEL_Bitmap _bitmap )
			{
				// Used as the callback passed to cVC for the "Area.Bitmap" key in LoadFromConfig.
				Bitmap = _bitmap ;
			}

			internal void hdl_Area_OutlineBitmap( DRAROVEL_Bitmap _bitmap )
			{
				// Used as the callback passed to cVC for the "Area.OutlineBitmap" key.
				OutlineBitmap = _bitmap ;
			}

			/// <summary>
			/// Returns the object that writes must go to. Without an active lock it is this object.
			/// With a lock it is the section's oArea, created lazily on first write as a copy of
			/// this object and parented to the lock section, so later writes reuse the same copy.
			/// </summary>
			internal override DRAROVEL_ParamsVector CreateNew(
			)
			{
				DRAROVEL_ParamsArea self = this ;

				if (
					( owner != null ) &&
					( ( ( DRAROVEL_ParamsSectionVector )owner ).FShape != null )
				)
				{
					// getLocalParams returns the section that holds per-feature copies; each
					// parameter object keeps its own slot there, and this one uses oArea.
					DRAROVEL_ParamsSectionVector lock_pending =  ( ( DRAROVEL_ParamsSectionVector )owner ).getLocalParams() ;

					if ( lock_pending.oArea == null )
					{
						// The copy starts with every current value, so a single changed property
						// on a locked feature does not lose the others.
						lock_pending.oArea = ( DRAROVEL_ParamsArea )this.CreateCopy() ;
						// Parenting the copy to the lock section makes its own CreateNew calls and
						// GetRoot lookups resolve through that section.
						lock_pending.oArea.Parent = lock_pending ;
					}

					return lock_pending.oArea ;
				}
				else
				{
					return this ;
				}
			}

			#endregion

			#region assign\clone
		
			internal override void AssignInternal (
				TPersistent _source
			)
			{
				// A null source is replaced by a fresh default instance, so assigning null resets
				// every value to the constructor defaults.
				TPersistent s = _source ;
				if( s == null )
					s = new DRAROVEL_ParamsArea() ;

				try
				{

			// Area-specific fields are copied only when the source is an area; base.AssignInternal
			// runs for any source type.
			if( s is DRAROVEL_ParamsArea )
			{
				this.symbol              = ( (DRAROVEL_ParamsArea)s).Symbol;
				this.symbolSize          = ( (DRAROVEL_ParamsArea)s).SymbolSize;
				// The text forms are taken from the AsText properties, so the copy receives the
				// text as the getters build it, not the raw stored field.
				this.symbolSizeEx        = ( (DRAROVEL_ParamsArea)s).SymbolSizeAsText;
				this.symbolGap           = ( (DRAROVEL_ParamsArea)s).SymbolGap;
				this.symbolGapEx         = ( (DRAROVEL_ParamsArea)s).SymbolGapAsText;
				this.symbolRotate        = ( (DRAROVEL_ParamsArea)s).SymbolRotate;
				this.symbolRotateAsText  = ( (DRAROVEL_ParamsArea)s).SymbolRotateAsText;
				// The field binding goes through assignEx rather than a reference copy, so the two
				// objects do not share one DRAROVEL_ParamsField instance.
				DRAROVEL_ParamsField.assignEx( this, ref symbolRotateEx,
									( (DRAROVEL_ParamsArea)s).symbolRotateEx
								  ) ;
				// Symbol references are copied, not cloned, so both objects point to the same
				// symbol instance.
				this.outlineSymbol       = ( (DRAROVEL_ParamsArea)s).OutlineSymbol;
				this.outlineSymbolGap    = ( (DRAROVEL_ParamsArea)s).OutlineSymbolGap;
				this.outlineSymbolGapEx  = ( (DRAROVEL_ParamsArea)s).OutlineSymbolGapAsText;
				this.outlineSymbolRotate = ( (DRAROVEL_ParamsArea)s).OutlineSymbolRotate;
				// Copies OutlineSymbolRotateAsText into the stored-text field, so the result is
				// the formatted angle when the source had no stored text.
				this.outlineSymbolRotateEx = ( (DRAROVEL_ParamsArea)s).OutlineSymbolRotateAsText;
			}
					base.AssignInternal( s );
				}
				finally
				{
					// Only the temporary default created above is freed; a caller-supplied source
					// is left alone.
					if( s != _source )
					{ object d = s ; LorlaRel.RTL.__Global.FreeObject( ref d ) ; s = (TPersistent)d ;}
				}
			}

			#endregion //-- assign\clone

			#region destructor
			
			/// <inheritdoc />
			protected internal override void doDestroy(
			)
			{
				// Frees the binding that assignEx or readFromConfig gave this object before the
				// base class releases its own fields.
				object d = symbolRotateEx; LorlaRel.RTL.__Global.FreeObject( ref d ); symbolRotateEx = (DRAROVEL_ParamsField)d ;

				base.doDestroy();
			}

			#endregion //-- destructor

			#region Constructor

			/// <summary>
			/// Defines constructor of an object
			/// </summary>
			public DRAROVEL_ParamsArea(
			) : base()
			{

							// These defaults are what SaveToConfig compares against when this
							// object is the root section's Area, so values equal to them are
							// passed as unchanged.
							innerDpi               = -1 ;
							FColor               = DRAROVEL_Color.Silver ;
							FPattern             = DRAROVEL_BrushStyle.Solid ;
							//--
							symbol                = null              ;
							// Fill symbol size and gap both start at 120, while the outline symbol
							// gap starts at 0.
							symbolSize            = 120               ;
							symbolGap             = 120               ;
							symbolRotate          = 0.0               ;
							symbolRotateAsText    = ""                ;
							//--
							FOutlineStyle        = DRAROVEL_PenStyle.Solid ;
							FOutlineStyleAsText     = ""                ;
							FOutlineWidth        = 1                 ;
							FOutlineWidthAsText     = ""                ;
							FOutlineColor        = DRAROVEL_Color.Gray ;
							// The outline back colour starts as DRAROVEL_Color.Crazy, the same value
							// the constructor sets for FOutlineBackcolor.
							FOutlineBackcolor    = DRAROVEL_Color.Crazy ;
							FOutlinePattern      = DRAROVEL_BrushStyle.Solid ;
							//--
							outlineSymbol          = null              ;
							outlineSymbolGap       = 0                 ;
							outlineSymbolRotate    = 0.0               ;
							//--
							FOffsetX                = 0                 ;
							FOffsetXAsText          = ""                ;
							FOffsetY                = 0                 ;
							FOffsetYAsText          = ""                ;
							FOffsetPosition         = 	DRAROVEL_OffsetPosition.DownRight;

			}
							#endregion //-- .ctor
		
			#region Properties

			/// <inheritdoc />
			 public override void Assign(
				LorlaRel.RTL.TPersistent _source
			)
			{
				// Routes the whole assignment through CreateNew, so assigning during a lock fills
				// the per-feature copy rather than the shared object.
				DRAROVEL_ParamsArea self = ( DRAROVEL_ParamsArea )this.CreateNew() ;
				self.AssignInternal( _source ) ;
			}

			/// <inheritdoc />
			public override void LoadFromConfig(
				 DRAROVEL_ConfigAbstract _cfg
			)
			{
				DRAROVEL_ParamsArea root = this ;

				string field ;
				string tmp_string = null ;
				DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;

					// oCfgBkp is visible to the pattern and outline style parsers while loading;
					// it is cleared again at the end, so it is non-null only during
					// LoadFromConfig.
					oCfgBkp = _cfg as DRAROVEL_Config ;

				// When kVx holds, typed values are read under each key with the current value as
				// the fallback.
				if( __Global.kVx( _cfg ) )
				{
					root.Color                   = cfg.ReadColor ( "Area.Color",
																	root.Color
																  ) ;

					// The text form read alongside the colour binding goes into tmp_string and is
					// not kept.
					DRAROVEL_ParamsField.readFromConfig(
						this, ref FColorField, _cfg, "Area.ColorEx", FColorField, ref tmp_string
					) ;

					// cVC delivers the bitmap read for the key through hdl_Area_Bitmap, so
					// assignment goes through the Bitmap property.
					__Global.cVC( _cfg, hdl_Area_Bitmap,
									   "Area.Bitmap",
									   root.Bitmap ) ;

					root.Pattern                 = cfg.ReadPattern ( "Area.Pattern",
																	root.Pattern
																  ) ;

					root.Symbol                  = cfg.ReadSymbol  ( "Area.Symbol",
																	root.Symbol
																  ) ;

					root.SymbolSize              = cfg.ReadInteger( "Area.SymbolSize",
																	root.SymbolSize
																  ) ;

					root.SymbolGap               = cfg.ReadInteger( "Area.SymbolGap",
																	root.SymbolGap
																  ) ;

					root.SymbolRotate            = cfg.ReadFloat ( "Area.SymbolRotate",
																	root.SymbolRotate
																  ) ;

					// Here the text form is passed by reference to symbolRotateAsText, so loading
					// the binding can also update the stored rotation text.
					DRAROVEL_ParamsField.readFromConfig(
						this, ref symbolRotateEx, _cfg, "Area.SymbolRotateEx", symbolRotateEx, ref symbolRotateAsText
					) ;

					root.OutlineStyle            = cfg.ReadPen ( "Area.OutlineStyle",
																	root.OutlineStyle
																  ) ;

					DRAROVEL_ParamsField.readFromConfig(
						this, ref FOutlineStyleField, _cfg, "Area.OutlineStyleEx", FOutlineStyleField, ref tmp_string
					) ;

					root.OutlineWidth            = cfg.ReadInteger( "Area.OutlineWidth",
																	root.OutlineWidth
																  ) ;

					DRAROVEL_ParamsField.readFromConfig(
						this, ref FOutlineWidthField, _cfg, "Area.OutlineWidthEx", FOutlineWidthField, ref FOutlineWidthAsText
					) ;

					root.OffsetX                 = cfg.ReadInteger( "Area.OffsetX",
																	root.OffsetX
																 ) ;

					DRAROVEL_ParamsField.readFromConfig(
						this, ref FOffsetXField, _cfg, "Area.OffsetXEx", FOffsetXField, ref FOffsetXAsText
					) ;

					root.OffsetY                 = cfg.ReadInteger( "Area.OffsetY",
																	root.OffsetY
																 ) ;

					DRAROVEL_ParamsField.readFromConfig(
						this, ref FOffsetYField, _cfg, "Area.OffsetYEx", FOffsetYField, ref FOffsetYAsText
					) ;

					root.OffsetPosition          = cfg.ReadOffsetPosition ( "Area.OffsetPosition",
																			 root.OffsetPosition
																		  ) ;

					root.OutlineColor            = cfg.ReadColor ( "Area.OutlineColor",
																	root.OutlineColor
																  ) ;

					DRAROVEL_ParamsField.readFromConfig(
						this, ref FOutlineColorField, _cfg, "Area.OutlineColorEx", FOutlineColorField, ref tmp_string
					) ;

					__Global.cVC( _cfg, hdl_Area_OutlineBitmap,
									   "Area.OutlineBitmap",
									   root.OutlineBitmap ) ;

					root.OutlinePattern          = cfg.ReadPattern ( "Area.OutlinePattern",
																	root.OutlinePattern
																  ) ;

					root.OutlineSymbol           = cfg.ReadSymbol  ( "Area.OutlineSymbol",
																	root.OutlineSymbol
																  ) ;

					root.OutlineSymbolGap        = cfg.ReadInteger( "Area.OutlineGap",
																	root.OutlineSymbolGap
																  ) ;

					root.OutlineSymbolRotate     = cfg.ReadFloat ( "Area.OutlineRotate",
																	root.OutlineSymbolRotate
																  ) ;

					root.SmartSize               = cfg.ReadInteger( "Area.SmartSize",
																	root.SmartSize
																  ) ;

					// An existing smart-size field supplies its name as the fallback; without one,
					// the fallback is the empty string.
					if ( FSmartSizeField != null )
						field = cfg.ReadString( "Area.FSmartSizeField.Field",
							                    FSmartSizeField.Field
						                      ) ;
					else
						field = cfg.ReadString( "Area.FSmartSizeField.Field",
							                    ""
						                      ) ;
					// The old binding is always freed; a new one is built only when the configured
					// name is non-empty, so an empty name leaves FSmartSizeField null.
					object d = FSmartSizeField ; LorlaRel.RTL.__Global.FreeObject( ref d ) ; FSmartSizeField = ( DRAROVEL_ParamsField )d ;
					if ( !LorlaRel.RTL.__Global.IsStringEmpty( field ) )
					{
                        // The binding is built as non-scalable with factor 1, the same shape
                        // SaveToConfig checks for before it writes the name back.
                        FSmartSizeField          = new DRAROVEL_ParamsField( this ) ;
                        FSmartSizeField.Field    = field                          ;
                        FSmartSizeField.Scalable = false                          ;
                        FSmartSizeField.Factor   = 1                              ;
					}

					root.ShowLegend              = cfg.ReadBoolean( "Area.ShowLegend",
																	root.ShowLegend
																  ) ;
				}

				// When JVl holds, the text forms are read instead, so each value goes through its
				// AsText setter and is parsed, with expressions kept as text.
				if( __Global.JVl( _cfg ) )
				{
					root.ColorAsText             = cfg.ReadString ( "Area.Color",
																	root.ColorAsText
																  ) ;

					__Global.cVC( _cfg, hdl_Area_Bitmap,
									   "Area.Bitmap",
									   root.Bitmap ) ;

					root.PatternAsText           = cfg.ReadString ( "Area.Pattern",
																	root.PatternAsText
																  ) ;

					root.Symbol                  = cfg.ReadSymbol ( "Area.Symbol",
																	root.Symbol
																  ) ;

					// Keys such as "Area.SymbolSize" are shared with the typed branch; here their
					// value is read as a string and parsed by SymbolSizeAsText.
					root.SymbolSizeAsText        = cfg.ReadString ( "Area.SymbolSize",
																	root.SymbolSizeAsText
																  ) ;

					root.SymbolGapAsText         = cfg.ReadString ( "Area.SymbolGap",
																	root.SymbolGapAsText
																  ) ;

					root.SymbolRotateAsText      = cfg.ReadString ( "Area.SymbolRotate",
																	root.SymbolRotateAsText
																  ) ;

					// Parsing the outline style text can resolve a symbol or field through
					// oCfgBkp, which is still set at this point.
					root.OutlineStyleAsText      = cfg.ReadString ( "Area.OutlineStyle",
																	root.OutlineStyleAsText
																  ) ;

					root.OutlineWidthAsText      = cfg.ReadString ( "Area.OutlineWidth",
																	root.OutlineWidthAsText
																  ) ;

					root.OffsetXAsText           = cfg.ReadString ( "Area.OffsetX",
																	root.OffsetXAsText
																 ) ;

					root.OffsetYAsText           = cfg.ReadString ( "Area.OffsetY",
																	root.OffsetYAsText
																 ) ;

					root.OffsetPosition          = cfg.ReadOffsetPosition( "Area.OffsetPosition",
																		 root.OffsetPosition
																	   ) ;

					root.OutlineColorAsText      = cfg.ReadString ( "Area.OutlineColor",
																	root.OutlineColorAsText
																  ) ;

					__Global.cVC( _cfg, hdl_Area_OutlineBitmap,
									   "Area.OutlineBitmap",
									   root.OutlineBitmap ) ;

					root.OutlinePatternAsText    = cfg.ReadString ( "Area.OutlinePattern",
																	root.OutlinePatternAsText
																  ) ;

					// OutlineSymbol is read after OutlinePatternAsText; the outline pattern setter
					// does not touch the symbol, so the order between them does not overwrite
					// either.
					root.OutlineSymbol           = cfg.ReadSymbol( "Area.OutlineSymbol",
																	root.OutlineSymbol
																  ) ;

					root.OutlineSymbolGapAsText    = cfg.ReadString ( "Area.OutlineGap",
																	root.OutlineSymbolGapAsText
																  ) ;

					root.OutlineSymbolRotateAsText = cfg.ReadString ( "Area.OutlineRotate",
																	root.OutlineSymbolRotateAsText
																  ) ;

					root.SmartSizeAsText         = cfg.ReadString ( "Area.SmartSize",
																	root.SmartSizeAsText
																  ) ;

					root.ShowLegend              = cfg.ReadBoolean ( "Area.ShowLegend",
																	root.ShowLegend
																  ) ;
				}

					oCfgBkp = null ;
			}

			/// <inheritdoc />
			public override void SaveToConfig(
				 DRAROVEL_ConfigAbstract _cfg
			)
			{
				DRAROVEL_ParamsArea root = this ;
				 DRAROVEL_ParamsArea def ;

				// When this object is the root section's Area, it is compared against a fresh
				// default instance; otherwise each value is compared against the section's Area.
				// For example, a feature area with the same colour as the layer area passes that
				// colour as both value and default.
				if( ((DRAROVEL_ParamsSectionVector)root.GetRoot()).Area == this )
					def = new DRAROVEL_ParamsArea() ;
				else
					def = ((DRAROVEL_ParamsSectionVector)root.GetRoot()).Area ;

			try
			{
				DRAROVEL_Config cfg = _cfg as DRAROVEL_Config ;
				// The typed branch mirrors the typed keys in LoadFromConfig, with each binding
				// written under its "Ex" key next to its value.
				if( __Global.kVx( _cfg ) )
				{
					cfg.WriteColor ( "Area.Color",
									 root.Color,
									 def.Color
								   ) ;

					// Field bindings are written without a default, unlike the plain values above
					// and below them.
					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.ColorEx", FColorField ) ;

					cfg.WriteBitmap( "Area.Bitmap",
									 root.Bitmap,
									 def.Bitmap
								   ) ;

					cfg.WritePattern( "Area.Pattern",
									 root.Pattern,
									 def.Pattern
								   ) ;

					cfg.WriteSymbol( "Area.Symbol",
									 root.Symbol,
									 def.Symbol
								   ) ;

					// VarToInt32 converts the property value before it is written with the
					// default's integer.
					cfg.WriteInteger( "Area.SymbolSize",
									 LorlaRel.RTL.__Global.VarToInt32( root.SymbolSize ),
									 def.SymbolSize
								   ) ;

					cfg.WriteInteger( "Area.SymbolGap",
									 LorlaRel.RTL.__Global.VarToInt32( root.SymbolGap ),
									 def.SymbolGap
								   ) ;

					cfg.WriteFloat ( "Area.SymbolRotate",
									 root.SymbolRotate,
									 def.SymbolRotate
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.SymbolRotateEx", symbolRotateEx ) ;

					cfg.WritePen ( "Area.OutlineStyle",
									 root.OutlineStyle,
									 def.OutlineStyle
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.OutlineStyleEx", FOutlineStyleField ) ;

					cfg.WriteInteger ( "Area.OutlineWidth",
									 LorlaRel.RTL.__Global.VarToInt32( root.OutlineWidth ),
									 def.OutlineWidth
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.OutlineWidthEx", FOutlineWidthField ) ;

					cfg.WriteInteger ( "Area.OffsetX",
									 LorlaRel.RTL.__Global.VarToInt32( root.OffsetX ),
									 def.OffsetX
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.OffsetXEx", FOffsetXField ) ;

					cfg.WriteInteger ( "Area.OffsetY",
									 LorlaRel.RTL.__Global.VarToInt32( root.OffsetY ),
									 def.OffsetY
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.OffsetYEx", FOffsetYField ) ;

					cfg.WriteOffsetPosition ( "Area.OffsetPosition",
									 root.OffsetPosition,
									 def.OffsetPosition
								   ) ;

					cfg.WriteColor ( "Area.OutlineColor",
									 root.OutlineColor,
									 def.OutlineColor
								   ) ;

					DRAROVEL_ParamsField.writeToConfig( _cfg, "Area.OutlineColorEx", FOutlineColorField ) ;

					cfg.WriteBitmap( "Area.OutlineBitmap",
									 root.OutlineBitmap,
									 def.OutlineBitmap
								   ) ;

					cfg.WritePattern( "Area.OutlinePattern",
									 root.OutlinePattern,
									 def.OutlinePattern
								   ) ;

					cfg.WriteSymbol( "Area.OutlineSymbol",
									 root.OutlineSymbol,
									 def.OutlineSymbol
								   ) ;

					cfg.WriteInteger( "Area.OutlineGap",
									 LorlaRel.RTL.__Global.VarToInt32( root.OutlineSymbolGap ),
									 def.OutlineSymbolGap
								   ) ;

					cfg.WriteFloat ( "Area.OutlineRotate",
									 root.OutlineSymbolRotate,
									 def.OutlineSymbolRotate
								   ) ;

					cfg.WriteInteger ( "Area.SmartSize",
									 LorlaRel.RTL.__Global.VarToInt32( root.SmartSize ),
									 def.SmartSize
								   ) ;

					// The field name is written only for a binding with Scalable false and Factor
					// 1, the form LoadFromConfig creates; any other smart-size binding is not
					// stored under this key.
					if(
						( ( FSmartSizeField != null ) && ( FSmartSizeField.Scalable == false ) ) &&
						( FSmartSizeField.Factor == 1                                      )
					)
						cfg.WriteString( "Area.FSmartSizeField.Field",
							             FSmartSizeField.Field,
							             ""
							           ) ;

					cfg.WriteBoolean ( "Area.ShowLegend",
									 root.ShowLegend,
									 def.ShowLegend
								   ) ;
				}

				// The text branch writes the AsText forms so that expressions survive a save and a
				// later load by the text branch of LoadFromConfig.
				if( __Global.JVl( _cfg ) )
				{
					cfg.WriteString ( "Area.Color",
									 root.ColorAsText,
									 def.ColorAsText
								   ) ;

					// Pattern, outline style and outline pattern text go through WriteStyle, while
					// the other text values use WriteString.
					cfg.WriteStyle ( "Area.Pattern",
									 root.PatternAsText,
									 def.PatternAsText
								   ) ;

					cfg.WriteString ( "Area.SymbolSize",
									 root.SymbolSizeAsText,
									 def.SymbolSizeAsText
								   ) ;

					cfg.WriteString ( "Area.SymbolGap",
									 root.SymbolGapAsText,
									 def.SymbolGapAsText
								   ) ;

					cfg.WriteString ( "Area.SymbolRotate",
									 root.SymbolRotateAsText,
									 def.SymbolRotateAsText
								   ) ;

					cfg.WriteStyle ( "Area.OutlineStyle",
									 root.OutlineStyleAsText,
									 def.OutlineStyleAsText
								   ) ;

					cfg.WriteString ( "Area.OutlineWidth",
									 root.OutlineWidthAsText,
									 def.OutlineWidthAsText
								   ) ;

					cfg.WriteString ( "Area.OffsetX",
									 root.OffsetXAsText,
									 def.OffsetXAsText
								   ) ;

					cfg.WriteString ( "Area.OffsetY",
									 root.OffsetYAsText,
									 def.OffsetYAsText
								   ) ;

					cfg.WriteOffsetPosition ( "Area.OffsetPosition",
									 root.OffsetPosition,
									 def.OffsetPosition
								   ) ;

					cfg.WriteString ( "Area.OutlineColor",
									 root.OutlineColorAsText,
									 def.OutlineColorAsText
								   ) ;

					cfg.WriteStyle ( "Area.OutlinePattern",
									 root.OutlinePatternAsText,
									 def.OutlinePatternAsText
								   ) ;

					cfg.WriteString ( "Area.OutlineGap",
									 root.OutlineSymbolGapAsText,
									 def.OutlineSymbolGapAsText
								   ) ;

					cfg.WriteString ( "Area.OutlineRotate",
									 root.OutlineSymbolRotateAsText,
									 def.OutlineSymbolRotateAsText
								   ) ;

					cfg.WriteString ( "Area.SmartSize",
									 root.SmartSizeAsText,
									 def.SmartSizeAsText
								   ) ;

					cfg.WriteBoolean ( "Area.ShowLegend",
									 root.ShowLegend,
									 def.ShowLegend
								   ) ;
				}
			}
			finally
			{
				// The test is repeated here so that only the instance created for the comparison
				// is freed; the section's own Area must stay alive.
				if( ( (DRAROVEL_ParamsSectionVector)root.GetRoot()).Area == this )
				{
					object d = def ; LorlaRel.RTL.__Global.FreeObject( ref d ) ; def = ( DRAROVEL_ParamsArea )d;
				}
			}
			}

			/// <inheritdoc />
			public DRAROVEL_SymbolAbstract Symbol
			{
				get
				{
						return symbol ;
				}
				// The setter writes through CreateNew while the getter reads this object, so
				// during a lock a value just set is held by the locked copy, not returned here.
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetSymbol( value ) ;
				}
			}

			/// <inheritdoc />
			public int SymbolSize
			{
				get
				{
						return symbolSize ;
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetSymbolSize( value ) ;
				}
			}

			/// <inheritdoc />
			public int SymbolGap
			{
				get
				{
						return symbolGap ;
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetSymbolGap( value ) ;
				}
			}

			/// <inheritdoc />
			public double SymbolRotate
			{
				// Unlike the other getters, this one does not return the field directly; it
				// resolves through pgetSymbolRotate and may follow the symbolRotateEx binding.
				get
				{
						DRAROVEL_ParamsArea self = this ;

						return self.pgetSymbolRotate();
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetSymbolRotate( value ) ;
				}
			}

			/// <inheritdoc />
			 public DRAROVEL_SymbolAbstract OutlineSymbol
			{
				get
				{
					 return outlineSymbol ;
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetOutlineSymbol( value ) ;
				}
			}

			/// <inheritdoc />
			public int OutlineSymbolGap
			{
				get
				{
						return outlineSymbolGap ;
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetOutlineSymbolGap( value ) ;
				}
			}

			/// <inheritdoc />
			public double OutlineSymbolRotate
			{
				get
				{
						return outlineSymbolRotate ;
				}
				set
				{
						DRAROVEL_ParamsArea self = this ;

						self.psetOutlineSymbolRotate( value ) ;
				}
			}
		
			/// <inheritdoc />
			public override DRAROVEL_ParamsAbstract.MetaClass GetMetaClass()
			{
				// Returns the shared singleton, so type queries on any area object get the same
				// MetaClass instance.
				return DRAROVEL_ParamsArea.MetaClass.Instance;
      }

			#endregion~Properties

			#region Object

      /// <summary>
      /// Object MetaClass
      /// </summary>
			public new class MetaClass : DRAROVEL_ParamsFeature.MetaClass {
				/// <summary>
				/// A Singleton instance of the MetaClass
				/// that represents the actual object
				/// </summary>
				public static readonly new DRAROVEL_ParamsArea.MetaClass Instance ;

				/// <summary>
				/// Creates the MetaClass
				/// </summary>
				protected internal MetaClass(
				)
				{
				}

        static MetaClass(
        )
        {
        	// The static constructor creates the only instance before first use of Instance.
        	DRAROVEL_ParamsArea.MetaClass.Instance = new DRAROVEL_ParamsArea.MetaClass() ;
        }
				/// <inheritdoc />
				public override System.Type ActualType() {
					return typeof( DRAROVEL_ParamsArea ) ;
				}
				/// <inheritdoc />
				public override object @new() {
					// Creates an instance with the constructor defaults, the same state
					// AssignInternal uses for a null source.
					return new DRAROVEL_ParamsArea() ;
				}
			}
			#endregion // ~Object

		}
	}
