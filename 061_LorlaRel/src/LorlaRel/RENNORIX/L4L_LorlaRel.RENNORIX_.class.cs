using System;
using System.Collections.Generic;
using LorlaRel.RTL;
using LorlaRel.RENNORIX;
using static LorlaRel.RTL.__Global;

namespace LorlaRel.RENNORIX
{
	/// <summary>
	///  Definition of a value alias.
	/// </summary>
	public class DRAROVEL_FieldValueAlias
	{
      #region Fields
        /// <summary>
        /// Both strings are kept exactly as passed, null included; nothing trims or validates them.
        /// </summary>
        internal string FAlias;
        internal string FValue;
      #endregion Fields

	   #region Constructors

	   /// <summary>
	   ///    Constructor. Creates an instance of value alias object.
	   /// </summary>
	   /// <param name="_alias">
	   ///     original alias - should be a primary key in ValueAliases
	   /// </param>
	   /// <param name="_value">
	   ///     substitute value - alias for original alias
	   /// </param>
	   public DRAROVEL_FieldValueAlias( string    _alias ,
                                    string    _value
	                              )
	   {
		  FAlias        = _alias ;
		   FValue       = _value ;
		  }

	   #endregion Constructors

	   #region Properties

	   /// <summary>
	   ///    Original alias.
	   /// </summary>
	   public string Alias
	   {
		   get
		   {
			   return FAlias ;
		   }
      }
		 
	  /// <summary>
	  ///    Substitute value.
	  /// </summary>

      public string Value
      {
         get
         {
            return FValue;
		   }
      }

	   #endregion Properties
	}

	/// <summary>
	///  Value alias collection.
	/// </summary>
	public class DRAROVEL_FieldValueAliases
	{
      #region Fields
        /// <summary>
        /// Created in the constructor and never reassigned here, so the null checks in the
        /// resolvers only matter if a caller clears it.
        /// </summary>
        internal TObjectList<DRAROVEL_FieldValueAlias> FAliases;
      #endregion Fields

	   #region Constructors

	   /// <summary>
	   ///    Constructor. Creates an empty instance of value aliases object.
	   /// </summary>
	   public DRAROVEL_FieldValueAliases()
	   {
		   // The true flag is passed to the list on creation, so it may own and release the pair
		   // objects it holds.
		   FAliases = new TObjectList<DRAROVEL_FieldValueAlias>( true );
	   }

	   #endregion Constructors

	   #region Public

	   /// <summary>
	   ///    Translates an alias to the value.
	   /// </summary>
	   /// <param name="_value">
	   ///     alias
	   /// </param>
	   /// <returns>corresponding value</returns>
	   public string ResolveGet( string _value
	                            )
	   {
	      // Lookup compares the shown value with each pair's Value and returns that pair's Alias.
	      // Example: with pair ("1", "Yes"), input "Yes" gives "1".
	      int             i ;
	      DRAROVEL_FieldValueAlias fva;

	      string          result ;

	      // If no pair matches, the input is returned unchanged. The caller detects a hit by
	      // comparing the result with the input.
	      result = _value ;

	      if ( FAliases != null )
	         for (i = 0; i <= FAliases.Count - 1; i++ )
            {
	            fva = FAliases[i] as DRAROVEL_FieldValueAlias ;
	            // Ordinal string equality is used, so "yes" does not match "Yes".
	            if ( fva.Value == _value )
               {
	               result = fva.Alias ;
	               break ;
	            }
            }

	      return result ;
	   }

	   /// <summary>
	   ///    Translates a value to the alias.
	   /// </summary>
	   /// <param name="_value">
	   ///   value
	   /// </param>
	   /// <returns>corresponding alias</returns>
	   public object ResolveSet( object _value
	                            )
	   {
	      // This is the reverse of ResolveGet: the input is compared with each Alias and that
	      // pair's Value is returned.
	      int             i ;
	      object          result ;
	      DRAROVEL_FieldValueAlias fva;

	      // An unmatched input, including null, comes back as the same object, not converted to a
	      // string.
	      result = _value ;

	      if ( FAliases != null )
	         for ( i = 0; i <= FAliases.Count - 1; i++ )
            {
	            fva = FAliases[i] as DRAROVEL_FieldValueAlias ;
	            // object.Equals on a string Alias matches only a string input of equal content. A
	            // boxed number 1 never equals the alias "1".
	            if ( object.Equals( fva.Alias, _value ) )
               {
	               result = fva.Value ;
	               break ;
	            }
            }

	      return result ;
      }
	   #endregion Public

	   #region Properties

	   /// <summary>
	   ///    Collection of alias/value pairs.
	   /// </summary>

	   public TObjectList<DRAROVEL_FieldValueAlias> Aliases
	   {
		   get
		   {
            return FAliases;
		   }
      }
	   #endregion Properties
	}

	/// <summary>
	///  Value check.
	/// </summary>
	/// <example>
	///  layer.FieldRule["NAME"].ValueChecks.Checks.Add(
   ///      new DRAROVEL_FieldValueCheck(
   ///          DRAROVEL_FieldValueCheckMode.Both,
   ///          DRAROVEL_FieldValueCheckFormula.MatchCase,
   ///          "^[0-9]{1,5}[a-zA-Z]?(\/[0-9]{1,5}[a-zA-Z]?)?$",
   ///          "Improper house number"
   ///          )
   ///      );
	/// </example>
	public class DRAROVEL_FieldValueCheck
	{
	   #region Fields
        /// <summary>
        /// The mode says in which editing mode this check runs. Check also runs it whenever the
        /// caller passes Both.
        /// </summary>
        internal DRAROVEL_FieldValueCheckMode FMode;
        internal DRAROVEL_FieldValueCheckFormula FFormula ;
        internal string FContent ;
        internal string FMessage;
        internal DRAROVEL_FieldValueCheckEvent FCallback;
	   #endregion Fields

	   #region Constructors

	   /// <summary>
	   ///    Constructor. Creates a new instance of value check object
	   /// </summary>
	   /// <param name="_mode">
	   ///    check mode; see <see cref="DRAROVEL_FieldValueCheck"/>
	   /// </param>
	   /// <param name="_formula">
	   ///    check formula; see <see cref="DRAROVEL_FieldValueCheckFormula"/>
	   /// </param>
	   /// <param name="_content">
	   ///    additional check content depending on used formula
	   /// </param>
	   /// <param name="_message">
	   ///    message to be issued in case of check failure
	   /// </param>
	   public DRAROVEL_FieldValueCheck( DRAROVEL_FieldValueCheckMode    _mode    ,
                                    DRAROVEL_FieldValueCheckFormula _formula  ,
                                    string                      _content  ,
                                    string                      _message
	                               )
      {
         FMode         = _mode ;
         FFormula        = _formula ;
         FContent     = _content ;
         FMessage    = _message;
         // Text-based formulas use FContent. FCallback stays null, so MatchFunction on this
         // instance always passes.
         FCallback     = null ;
      }

	   /// <summary>
	   ///    Constructor. Creates a new instance of value check object
	   /// </summary>
	   /// <param name="_mode">
	   ///    check mode; see <see cref="DRAROVEL_FieldValueCheck"/>
	   /// </param>
	   /// <param name="_formula">
	   ///    check formula; see <see cref="DRAROVEL_FieldValueCheckFormula"/>
	   /// </param>
	   /// <param name="_callback">
	   ///    method to be executed
	   /// </param>
	   /// <param name="_message">
	   ///    message to be issued in case of check failure
	   /// </param>
      public DRAROVEL_FieldValueCheck( DRAROVEL_FieldValueCheckMode    _mode    ,
                                   DRAROVEL_FieldValueCheckFormula _formula  ,
                                   DRAROVEL_FieldValueCheckEvent   _callback,
                                   string                      _message
	                              )
	   {
         FMode         = _mode ;
         FFormula        = _formula ;
		   FCallback      = _callback ;
         FMessage    = _message;
         // FContent is set to empty so the text and numeric formulas never compare against null
         // when built with this constructor.
         FContent     = "";
	   }

	   #endregion Constructors

	   #region Public

	   /// <summary>
	   ///  Execute check formula.
	   /// </summary>
	   /// <param name="_value">
	   ///   value to be tested
	   /// </param>
	   /// <param name="_mode">
	   ///   edition mode
	   /// </param>
	   /// <param name="_msg">
	   ///   message in case of error
	   /// </param>
	   /// <returns>True if test succeeded</returns>
	   public bool Check( object                  _value ,
	                      DRAROVEL_FieldValueCheckMode _mode  ,
                          out string               _msg
	                     )
	   {
          System.Text.RegularExpressions.Regex r ;
          double dist1, dist2 ;
          string str;
          bool result = true;
	      // Null and empty variants are treated as an empty string. They therefore fail Required
	      // and skip every other formula.
	      if ( ( VarIsEmpty(_value) || VarIsNull(_value) ) )
            str = "" ;
          else
            str = VarToString(_value);

          // The check runs only when the requested mode equals the check's own mode or the request
          // is Both. Otherwise result stays true and the value passes.
          if ( _mode == FMode ||
              _mode == DRAROVEL_FieldValueCheckMode.Both
	          )
          {
             // Required is the only formula that judges an empty value. The non-empty test below
             // keeps all other formulas from failing on blank input.
             if ( FFormula == DRAROVEL_FieldValueCheckFormula.Required )
                result = ( str != "" ) ? true : false ;
             else
             if ( !IsStringEmpty(str) )
	          switch ( FFormula )
             {
                  case DRAROVEL_FieldValueCheckFormula.Regex:
                     {
			                  // The content is wrapped in ^ and $, so the pattern must match the
			                  // whole text. The regex is built on every call. An invalid pattern
			                  // throws here, since this case has no try.
			                  r = new System.Text.RegularExpressions.Regex("^" + FContent + "$");
                           result = r.IsMatch(str);
                  }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.Expression:
                  {
                     // With no callback, the check passes.
                     if ( FCallback != null )
                          result = FCallback(str);
                  }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringEQ :
                    // Text comparisons are ordinal, by character code. Example: "Z" sorts before
                    // "a".
                    result = ( string.CompareOrdinal( str, FContent ) == 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringNE :
                    result = ( string.CompareOrdinal( str, FContent ) != 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringLT :
                    result = ( string.CompareOrdinal( str, FContent ) < 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringLE :
                    result = ( string.CompareOrdinal( str, FContent ) <= 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringGT :
                    result = ( string.CompareOrdinal( str, FContent) > 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.StringGE :
                    result = ( string.CompareOrdinal( str, FContent ) >= 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextEQ :
                    // These cases use CompareText for the case-insensitive forms of the same six
                    // relations.
                    result = ( CompareText( str, FContent ) == 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextNE :
                    result = ( CompareText( str, FContent ) != 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextLT :
                    result = ( CompareText( str, FContent ) < 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextLE :
                    result = ( CompareText( str, FContent ) <= 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextGT :
                    result = ( CompareText( str, FContent ) > 0 ) ? true : false ;
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.TextGE :
                    result = ( CompareText( str, FContent ) >= 0 ) ? true : false ;
                  break ;
                  // This case only tests that StrToFloat accepts the text; the parsed number is
                  // discarded.
                  case DRAROVEL_FieldValueCheckFormula.NumberRequired :
                     try
                     {
                        StrToFloat( str );
                     }
                     catch ( Exception )
                     {
                        result = false ;
                     }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberEQ :
                    // Any parse failure of either the value or FContent makes the numeric check
                    // fail rather than throw.
                    try
                    {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        // Exact double equality is used. Example: "0.1" against "0.10" passes,
                        // because both parse to the same double.
                        result = ( dist1 == dist2 ) ? true : false ;
                    }
                    catch ( Exception )
                    {
                        result = false ;
                    }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberNE :
                     try
                     {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        result  = ( dist1 != dist2 ) ? true : false ;
                     }
                     catch ( Exception )
                     {
                        result = false ;
                     }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberLT :
                     try
                     {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        result = ( dist1 < dist2 ) ? true : false ;
                     }
                     catch ( Exception )
                     {
                        result = false ;
                     }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberLE :
                     try
                     {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        result = ( dist1 <= dist2 ) ? true : false ;
                     }
                     catch ( Exception )
                     {
                        result = false ;
                     }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberGT :
                    
                    try
                    {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        result = ( dist1 > dist2 ) ? true : false ;
                    }
                    catch ( Exception )
                    {
                        result = false ;
                    }
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.NumberGE :
                     try
                     {
                        dist1   = StrToFloat( str );
                        dist2   = StrToFloat( FContent );
                        result  = ( dist1 >= dist2 ) ? true : false ;
                     }
                     catch ( Exception )
                     {
                        result = false ;
                     }	                         
                  break ;
                  // The date formulas have empty cases, and the list formulas and DateRequired none, so they always
                  // pass here.
                  case DRAROVEL_FieldValueCheckFormula.DateEQ :
                     // do nothing
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.DateNE :
                     // do nothing
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.DateLT :
                     // do nothing
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.DateLE :
                     // do nothing
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.DateGT :
                     // do nothing
                  break ;
                  case DRAROVEL_FieldValueCheckFormula.DateGE :
                     // do nothing
                  break ;
             }
          }

	      // On success the message is cleared; on failure the check's own message is handed back.
	      if ( result == true )
            _msg = "" ;
	      else
            _msg = FMessage ;
         return result ;
	   }

	   #endregion Public

	   #region Properties

	   /// <summary>
	   ///   Check mode; see <see cref="DRAROVEL_FieldValueCheck"/>.
	   /// </summary>

	   public DRAROVEL_FieldValueCheckMode Mode
	   {
		   get
		   {
		      return FMode ;
		   }
	   }

	   /// <summary>
	   ///   Check formula; see <see cref="DRAROVEL_FieldValueCheckFormula"/>.
	   /// </summary>

	   public DRAROVEL_FieldValueCheckFormula Formula
	   {
		   get
		   {
		      return FFormula ;
		   }
	   }

	   /// <summary>
	   ///   Content for check formula.
	   /// </summary>

	   public string Content
	   {
		   get
		   {
		      return FContent ;
		   }
	   }

	   /// <summary>
	   ///    Message in case of check failure.
	   /// </summary>

      public string Message
      {
         get
         {
            return FMessage;
		   }
	   }
      #endregion Properties
	}

	/// <summary>
	///      Check collection.
	/// </summary>
	public class DRAROVEL_FieldValueChecks
	{
      #region Fields
        internal TObjectList<DRAROVEL_FieldValueCheck> FChecks;
      #endregion Fields

	   #region Constructors

	   /// <summary>
	   ///    Constructor. Creates a new instance of value checks object
	   /// </summary>
	   public DRAROVEL_FieldValueChecks()
	   {
		   // The true flag is passed to the list, so it may own and release the check objects.
		   FChecks = new TObjectList<DRAROVEL_FieldValueCheck>( true );
	   }

	   #endregion Constructors

	   #region Public methods

	   /// <summary>
	   ///  Check a value for given mode and formula.
	   /// </summary>
	   /// <param name="_value">
	   ///   value in raw mode (without alias translation)
	   /// </param>
	   /// <param name="_mode">
	   ///   value check mode
	   /// </param>
	   /// <param name="_msg">
	   ///   returned error message
	   /// </param>
	   /// <returns>
	   ///   true - no errors; false - check failed
	   /// </returns>
	   /// <remarks>
	   ///   The values are checkedin the order they were added.
	   ///   The method breaks as soon as a check fails.
	   /// </remarks>
	   public bool Check( object                  _value ,
	                      DRAROVEL_FieldValueCheckMode _mode  ,
                          out string               _msg
	                    )
	   {
		   // With no checks the value passes and the message stays empty.
		   bool result = true ;
		   _msg = "" ;

	      if ( FChecks != null )
	         for ( int i = 0; i <= FChecks.Count - 1; i++ )
            {
		         // The out message from each check overwrites the previous one. On failure the
		         // loop stops, so the message belongs to the first failing check in insertion
		         // order.
		         if ( !FChecks[i].Check( _value, _mode, out _msg ) )
               {
			         result = false ;
			         break ;
		         }
            }

	      return result ;
	   }
	   #endregion Public methods

	   #region Properties

	   /// <summary>
	   ///    Check collection.
	   /// </summary>

	   public TObjectList<DRAROVEL_FieldValueCheck> Checks
	   {
		   get
		   {
		      return FChecks ;
		   }
	   }

	   #endregion Properties
	}

	/// <summary>
	///    Field value definition.
	/// </summary>
	public class DRAROVEL_FieldValues
	{
      #region Fields
        /// <summary>
        /// Mode, item list and default value are only stored here; nothing in this class enforces
        /// that a value belongs to Items.
        /// </summary>
        internal DRAROVEL_FieldValuesMode FMode ;
        internal TList<string> FItems;
        internal object FDefaultValue ;
      #endregion Fields

	   #region Internal class (re)definition

      #region internal

      #region Mode
      internal void SetMode ( DRAROVEL_FieldValuesMode value )
      {
         FMode = value ;
      }
      #endregion Mode

      #region DefaultValue
      internal void SetDefaultValue ( object value )
      {
         FDefaultValue = value ;
      }
      #endregion DefaultValue

      #endregion internal

	   #endregion Internal class (re)definition

	   #region Constructors

	   /// <summary>
	   ///    Constructor. Creates a new instance of value field value object.
	   /// </summary>
	   /// <param name="_mode">
	   ///     indicator for enclosing list of possible field values
	   /// </param>
	   /// <param name="_defaultvalue">
	   ///    initial value displayed for new shape
	   /// </param>
      public DRAROVEL_FieldValues( DRAROVEL_FieldValuesMode _mode ,
                               string _defaultvalue       
	                          )
      {
         FItems       = new TList<string>() ;
         FMode   = _mode ;
         // An empty or null default becomes Unassigned rather than an empty string, so callers can
         // tell "no default" apart from a blank text.
         if ( !IsStringEmpty( _defaultvalue ) )
            FDefaultValue = _defaultvalue ;
         else
            FDefaultValue = Unassigned() ;
      }

	   #endregion Constructors

	   #region Properties

	   /// <summary>
	   ///    Indicator for enclosing list of possible values.
	   /// </summary>

	   public DRAROVEL_FieldValuesMode Mode
	   {
		   get
		   {
		      return FMode ;
		   }
		   set
		   {
		      SetMode( value )  ;
		   }
	   }

	   /// <summary>
	   ///    List of possible field values.
	   /// </summary>

	   public TList<string> Items
	   {
		   get
		   {
		      return FItems ;
		   }
	   }

	   /// <summary>
	   ///    Initial value displayed for new shape.
	   /// </summary>

	   public object DefaultValue
	   {
		   get
		   {
		      return FDefaultValue ;
		   }
		   // The setter accepts any object with no conversion or check, unlike the constructor,
		   // which maps empty text to Unassigned.
		   set
		   {
		      SetDefaultValue( value );
		   }
	   }

      #endregion Properties;
	}

	/// <summary>
	///    Field definition.
	/// </summary>
	public class DRAROVEL_FieldRule
	{
      #region Fields
        internal string  FCaption ;
        internal string FLongName;
        internal DRAROVEL_FieldValueChecks FValueChecks;
        internal DRAROVEL_FieldValueAliases FValueAliases;
        internal DRAROVEL_FieldValues FValues;
        internal string FValueFormat;
        internal bool FModified;
      #endregion Fields

	   #region Constructors

	   /// <summary>
         /// Constructor. Creates a new instance of value field object.
	   /// </summary>
	   public DRAROVEL_FieldRule()
	   {
		   // All parts are created up front, so ValueChecks, ValueAliases and Values are never
		   // null on a new rule.
		   FCaption     = "" ;
         FLongName = "";
		   FValueChecks = new DRAROVEL_FieldValueChecks() ;
		   FValueAliases = new DRAROVEL_FieldValueAliases() ;
         // A new rule starts in Edit mode with no default value.
         FValues = new DRAROVEL_FieldValues( DRAROVEL_FieldValuesMode.Edit, "" );
		   FValueFormat = "" ;
		   FModified = false ;
	   }

	   #endregion Constructors

	   #region Public

	   /// <summary>
	   ///    Translates a raw value (with field format definition) into the possible result value.
	   /// </summary>
	   /// <param name="_value">
	   ///   value to be parsed using this FieldInfo definition
	   /// </param>
	   /// <param name="_fld">FieldInfo</param>
	   /// <returns>
	   ///   correctly type converted value
	   /// </returns>
	   public object ResolveGet( object _value ,
	                             object _fld
	                            )
	   {
	      // Converts a stored raw value to what is shown. The alias lookup runs first, then
	      // conversion to the field's type.
	      string    str ;
	      string    s ;

	      double    tmpD ;
	      char      chandle ;
	      DRAROVEL_FieldInfo fld ;

	      object    result;

          result = null;

	      // Null and empty pass through unchanged and are not turned into a typed default.
	      if ( VarIsNull(_value) || VarIsEmpty(_value) )
         {
	         result = _value ;
	         return result ;
	      }

	      str   = VarToString( _value ) ;
	      s     = this.ValueAliases.ResolveGet( str ) ;

	      // A matched alias is returned as its string and skips type conversion entirely. An
	      // unmatched value returns the same string, which leads on to the type switch.
	      if ( s != str )
         {
	         result = s ;
	         return result ;
	      }

	      // If _fld is not a DRAROVEL_FieldInfo, result stays null and null is returned, even for a
	      // non-empty value.
	      fld = _fld as DRAROVEL_FieldInfo;
	      // Any exception thrown in the switch, whether from parsing, Abort or the variant cast,
	      // is replaced by an EGIS_Exception that carries the offending text.
	      try
         {
	         if ( fld != null )
            {
	            switch ( fld.FieldType )
               {
	               case DRAROVEL_FieldType.String :
	                    result = str ;
	               break ;
	               case DRAROVEL_FieldType.Number :
                   {
	                     // Empty text counts as zero for numeric types, so a blank value yields 0
	                     // and not an error.
	                     if ( IsStringEmpty( str ) )
                            str = new string( '0', 1 ) ;
	                     // The value is parsed with a dot as separator. With Decimal 2, the text
	                     // "3.14159" gives RoundTo(3.14159, -2) = 3.14. With Decimal 0 it goes to
	                     // RoundS instead.
	                     tmpD = DotStrToFloat( str ) ;
	                     if ( fld.Decimal == 0)
	                        result = RoundS( tmpD ) ;
	                     else
	                         result = RoundTo( tmpD, -fld.Decimal );  
                   }
	               break ;
	               case DRAROVEL_FieldType.Float :
                     {
	                     if ( IsStringEmpty( str ) )
                            str = new string( '0', 1 ) ;
	                         result = DotStrToFloat( str ) ;
                     }
	               break ;
	               case DRAROVEL_FieldType.Boolean :
                     {
	                     // An empty boolean value becomes false.
	                     if ( IsStringEmpty( str ) )
                            result = false ;
	                     else
                         {
                            // Only the first character decides, in upper case. "yes" and "1abc"
                            // give true; "no" and "0" give false. Any other first character goes
                            // to Abort.
                            chandle = UpCase( str[0] );
	                        if      ( chandle == 'T' )
                               result = true ;
	                        else if ( chandle == '1' )
                               result = true ;
	                        else if ( chandle == 'Y' )
                               result = true ;
	                        else if ( chandle == 'F' )
                               result = false ;
	                        else if ( chandle == '0' )
                               result = false ;
                            else
                               if ( chandle == 'N' )
                                  result = false ;
                            else
                                  Abort();
                              
                         }
                     }
	               break ;
	               case DRAROVEL_FieldType.Date :
                     {
	                     // An empty date becomes the current time rather than staying empty. Types
	                     // not listed in the switch leave result null.
	                     if ( IsStringEmpty( str ) )
	                         result = Now( ) ;
	                     else
	                          result = VarAsType( str,
                                           7
                                          );
                     }
	               break ;
               }
            }
         }
	      catch
         {
	         throw new EGIS_Exception( __Global._rsrc ( __Global.GIS_RS_ERR_WRONGVALUE ), str, 0 ) ;
	      }

	      return result ;
	   }

	   /// <summary>
	   ///    Translates an aliased value (with default string format) into the possible raw result.
	   /// </summary>
	   /// <param name="_setvalue">
	   ///    value set by the user code
	   /// </param>
	   /// <param name="_retvalue">
	   ///    translation result
	   /// </param>
	   /// <param name="_msg">
	   ///    error message
	   /// </param>
	   /// <returns>
	   ///    true - value correct; false - value not correct
	   /// </returns>
	   public bool ResolveSet( object _setvalue  ,
	                           ref object _retvalue,
                              ref string _msg
	                         )
	   {
	     // Converts a user-set value to what is stored. Checks run on the shown value before the
	     // alias is mapped back.
	     bool result;
	      object    val ;

	      // _retvalue is first set to the input, so on a failed check the caller gets the input
	      // unchanged.
	      _retvalue = _setvalue ;

	      // Null and empty are checked as "". The alias lookup below still gets the original
	      // object.
	      if ( VarIsNull(_setvalue) || VarIsEmpty(_setvalue) )
	          val = "";
	      else
              val = _setvalue;

	      // Both is passed, so every check runs whatever mode it was registered for.
	      result = this.ValueChecks.Check( val,
	                                      DRAROVEL_FieldValueCheckMode.Both,
                                          out _msg);

	      if (!result )
	         return result ;

	      // This runs only after all checks pass. Unmatched values are returned as the same
	      // object.
	      _retvalue = this.ValueAliases.ResolveSet(_setvalue);

	      return result;
	   }

	   /// <summary>
	   ///  Check a value for given mode and formula.
	   /// </summary>
	   /// <param name="_setvalue">
	   ///   value to check
	   /// </param>
	   /// <param name="_mode">
	   ///   method mode
	   /// </param>
	   /// <param name="_msg">
	   ///   optional error message
	   /// </param>
	   /// <returns>
	   ///   true - no errors; false - check failed
	   /// </returns>
	   /// <remarks>
	   ///   The values are checkedin the order they were added.
	   ///   The method breaks as soon as a check fails.
	   /// </remarks>
	   public bool Check( object                  _setvalue ,
	                      DRAROVEL_FieldValueCheckMode _mode,
                          ref string               _msg
	                    )
	   {
          // The ref message is overwritten by the out value from the checks and is empty when all
          // pass.
          return  this.ValueChecks.Check( _setvalue, _mode, out _msg );
	   }
	   #endregion Public

	   #region Properties

	   /// <summary>
	   ///    Name to be displayed in a edition form.
	   /// </summary>

	   public string Caption
	   {
		   get
		   {
		      return FCaption ;
		   }
		   set
		   {
              FCaption = value;
               
		   }
	   }

      /// <summary>
      /// This property has no setter and the class never changes it, so it keeps the empty string
      /// set in the constructor.
      /// </summary>
      public string LongName
      {
	      get
	      {
            return FLongName;
	      }
      }

	   /// <summary>
	   ///    Check collection.
	   /// </summary>

      public DRAROVEL_FieldValueChecks ValueChecks
      {
         get
         {
            return FValueChecks;
         }
      }
      /// <summary>
      ///    Alias collection.
      /// </summary>   

      public DRAROVEL_FieldValueAliases ValueAliases
	   {
		   get
		   {
		      return FValueAliases ;
		   }
      }

	   /// <summary>
	   ///    Value definition.
	   /// </summary>

	   public DRAROVEL_FieldValues Values 
	   {
		   get
		   {
		      return FValues ;
		   }
	   }

	   /// <summary>
	   ///    Default format of date field. Ignored for other field types.
	   /// </summary>
	   public string ValueFormat
	   {
		   get
		   {
		      return FValueFormat ;
		   }
		   set
		   {
              FValueFormat = value ;
		   }
	   }

	   /// <summary>
	   ///    If True value modification on the form update Layer layer.
	   /// </summary>

	   public bool Modified
	   {
		   get
		   {
		      return FModified ;
		   }
		   // This flag is only stored here; nothing in this class sets or reads it.
		   set
		   {
		      FModified = value ;
		   }
	   }

	   #endregion Properties

	}
 }
