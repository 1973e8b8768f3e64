/*
 * Parses an assignment of the form target = expression, where names refer to layers in the
 * supplied list, and then evaluates the right-hand side as a float. seT scans the text one
 * character at a time through a small state machine and turns it into a postfix list with an
 * operator stack. Along the way it records each layer variable in hea and each statistic call in
 * Qe7. When a parse succeeds, seT sizes ieD to hold one value per hea entry and fills ee2 once by
 * asking each layer for its statistics. Te1 then runs the postfix list against ieD and ee2, and
 * returns NaN until a parse has succeeded.
 */
using System;

using LorlaRel.RTL ;
using LorlaRel.RENNORIX ;
using __Global = LorlaRel.RTL.__Global ;

namespace Internal
{
    /// <summary>
    /// State is kept between calls: after a successful seT, postfix, hea, Qe7 and ee2 describe the
    /// last parsed expression, and each Te1 call reads them without reparsing.
    /// </summary>
    internal class Q8g : DRAROVEL_Object
    {
		/// <summary>
		/// Expression in postfix order. Each m8M is either an operand (KONST, LINK, VARIABLE or
		/// STATIST, where lim holds a constant or an index) or an operator or function (DUMMY or
		/// FUNCT, where lim holds the code).
		/// </summary>
		private TList< m8M > postfix ;
		private DRAROVEL_Stack< m8M > operators ;
		/// <summary>
		/// Layers that names can resolve to. The constructor stores the caller's list as is, and
		/// doDestroy does not free it.
		/// </summary>
		private TList<DRAROVEL_Layer> layerList ;
		/// <summary>
		/// Alternative names, read by the same index as layerList.
		/// </summary>
		private TList<string>     aliasList ;  
		/// <summary>
		/// Set once by the constructor when at least one alias is non-empty. From then on,
		/// findLayer matches names only against aliasList.
		/// </summary>
		private bool         useAliases ;  
        /// <summary>
        /// Set to true only at the end of a successful seT. Te1 returns NaN while it is false.
        /// </summary>
        private bool		 parsed ;
		/// <summary>
		/// Operand stack that Te1 creates for each evaluation and frees in its finally block.
		/// </summary>
		private DRAROVEL_Stack<  m8M > evalStack ;
		  /// <summary>
		  /// Variables of the expression. LINK and VARIABLE items in postfix hold indexes into this
		  /// list. For a pixel-layer target, the target is entry 0, because it is added while the
		  /// list is still empty.
		  /// </summary>
		  public TList< L8B > hea ;
		  /// <summary>
		  /// Statistic calls of the expression. STATIST items in postfix hold indexes into this
		  /// list.
		  /// </summary>
		  public TList< K8e > Qe7 ;
		  /// <summary>
		  /// Values of the variables, one slot per hea entry. seT resizes it after a successful
		  /// parse, and Te1 reads it by index.
		  /// </summary>
		  public float[]     ieD ;
		  /// <summary>
		  /// Statistic results, one slot per Qe7 entry, filled by calculateStatistics.
		  /// </summary>
		  public float[]     ee2 ;
		/// <summary>
		/// Linear search that returns the first layer whose name, or alias when useAliases is set,
		/// matches _name by CompareText. Returns null when nothing matches. When aliases are in
		/// use, aliasList needs at least as many entries as layerList, because it is indexed by the
		/// layer position.
		/// </summary>
		internal DRAROVEL_Layer findLayer( string _name )
		{		
			DRAROVEL_Layer res = null ;		
			string     lname ; 		
			 int       i ; 		
			for( i = 0 ; i <= layerList.Count - 1 ; i++ )
			{
				if( useAliases )
				  lname = aliasList[ i ] ;
				else
				  lname = layerList[ i ].Name ;
				if( LorlaRel.RTL.__Global.CompareText( lname , 
					_name ) == 0 )
				{
					res = layerList[ i ] ; 					
					break ;
				}
			}
			return res; 
		}
		/// <summary>
		/// Registers every Qe7 entry with the statistics of its layer and runs Calculate once for
		/// each distinct layer. It then copies the requested figure of each entry into ee2[i], so
		/// ee2 keeps the Qe7 order.
		/// </summary>
		internal void calculateStatistics(  )
		{		
			StatState st = new StatState(  ) ;		
			 DRAROVEL_StatisticsLayerResult res ; 		
			 int i ; 		
			// With no statistics, ee2 is left as it is and no layer is touched.
			if( Qe7.Count  == 0 )
				return ; 
			System.Array.Resize<float>( ref ee2, Qe7.Count ) ;
			st.llst = new TList<DRAROVEL_Layer>(  ) ; 						
			try
			{
				// First pass: collects each layer once, compared by name through hasLayer, and
				// registers each statistic before any calculation runs.
				for( i = 0 ; i <= Qe7.Count - 1 ; i++ )
				{
					st.stat = Qe7[ i ] ; 
					if( st.stat.xiK )
					{
						if( !hasLayer( ref st, 
							st.stat.diz ) )
							st.llst.Add( st.stat.diz ) ;
					}
					else
					{
						if( !hasLayer( ref st, 
							st.stat.oe5 ) )
							st.llst.Add( st.stat.oe5 ) ;
					}
					// registerStatistic reads st.stat for image layers, so st.stat has to be set
					// to the current entry before this call.
					registerStatistic( ref st, st.stat ) ; 
				}
				// Calculate runs once per distinct layer, even when several statistics share that
				// layer.
				for( i = 0 ; i <= st.llst.Count - 1 ; i++ )
				{
					st.llst[ i ].Statistics.Calculate(  ) ;
				}
			}
			finally
            {
                // FreeObject takes an object by ref, so the list goes through a temporary and the
                // result is written back.
                object tempObject = st.llst ;
                __Global.FreeObject( ref tempObject ) ;
                st.llst = (TList<DRAROVEL_Layer>)tempObject ;
            }					
			// Second pass: fetches each result by the same key that registerStatistic used (the
			// field name for vector layers, bandName for image layers), then stores the figure
			// chosen by teV.
			for( i = 0 ; i <= Qe7.Count - 1 ; i++ )
			{
				st.stat = Qe7[ i ] ; 
				if( st.stat.xiK )
				{
					res = st.stat.diz.Statistics.Get( st.stat.Seb ) ;
				}
				else
				{
					res = st.stat.oe5.Statistics.Get( bandName( ref st, 
						st.stat.xep ,
						st.stat.oe5.IsGrid(  ) ) ) ;
				}
				switch( st.stat.teV )
				{
				  case  DRAROVEL_StatisticalFunction.Average :
					ee2[ i ] = ( float )res.Average.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Count :
					ee2[ i ] = ( float )( 1 *res.Count.Value ) ;
					break ;
				  case  DRAROVEL_StatisticalFunction.CountMissings :
					ee2[ i ] = ( float )( 1 *res.CountMissings.Value ) ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Max :
					ee2[ i ] = ( float )res.Max.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Majority :
					// Majority and Minority values are converted with VarToSingle rather than a
					// direct float cast.
					ee2[ i ] = LorlaRel.RTL.__Global.VarToSingle( res.Majority.Value ) ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Median :
					ee2[ i ] = ( float )res.Median.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Min :
					ee2[ i ] = ( float )res.Min.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Minority :
					ee2[ i ] = LorlaRel.RTL.__Global.VarToSingle( res.Minority.Value ) ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Range :
					ee2[ i ] = ( float )res.Range.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.StandardDeviation :
					ee2[ i ] = ( float )res.StandardDeviation.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Sum :
					ee2[ i ] = ( float )res.Sum.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Variance :
					ee2[ i ] = ( float )res.Variance.Value ;
					break ;
				  case  DRAROVEL_StatisticalFunction.Variety :
					ee2[ i ] = ( float )( 1 *res.Variety.Value ) ;
					break ;
				}
			}
		}
		/// <summary>
		/// Takes the layer list and the alias list without copying them. useAliases becomes true as
		/// soon as one alias is non-empty; for example, aliases "", "b" turn aliases on for every
		/// layer. evalStack, ieD and ee2 are not created here.
		/// </summary>
		public Q8g( TList<DRAROVEL_Layer> _layers , 
			TList<string> _aliases )
		{
			avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi(  ) ;
			cc6.VTki(  ) ;
			layerList = _layers ; 
			aliasList = _aliases ; 
			useAliases = false ; 
			for( int i = 0 ; i <= aliasList.Count - 1 ; i++ )
			{
				if( LorlaRel.RTL.__Global.IsStringEmpty( aliasList[ i ] ) )
					continue ;
				useAliases = true ; 
				break ;
			}
			postfix = new TList< m8M >(  ) ; 			
			operators = new DRAROVEL_Stack< m8M >(  ) ; 			
			hea = new TList< L8B >(  ) ; 			
			Qe7 = new TList< K8e >(  ) ; 
			parsed = false ; 
		}
		/// <summary>
		/// Frees the lists this object created. layerList and aliasList are not freed here.
		/// </summary>
		protected internal override void doDestroy(  )
		{
			object tempObject;
            tempObject = postfix;
            __Global.FreeObject( ref tempObject ); postfix = (TList<m8M>)tempObject;
            tempObject = operators;
            __Global.FreeObject( ref tempObject ); operators = (DRAROVEL_Stack<m8M>)tempObject;
            tempObject = hea;
            __Global.FreeObject( ref tempObject ); hea = (TList<L8B>)tempObject;
            tempObject = Qe7;
            __Global.FreeObject( ref tempObject ); Qe7 = (TList<K8e>)tempObject;
			base.doDestroy(  ) ;
		}
		/// <summary>
		/// Parses _expression and returns -1 on success, or otherwise the character position where
		/// parsing stopped. Every call resets postfix, hea and parsed first. On failure the method
		/// returns from inside the try block, so ieD and ee2 are not resized or recalculated.
		/// States: 0 expects the target, 1 reads the target name, 2 reads the target band after
		/// '.', 3 waits for '=', 4 expects an operand or operator, 5 reads an operand token, and 6
		/// reads the arguments of a statistic function.
		/// </summary>
		public  int seT( string _expression )
		{
			ParseState ps = new ParseState(  ) ; 
			string lname = null, fname ; 
			D8c opr ; 
			bool dotted ;
			int len , pos , 
				restart , 
				result = -1 ; 
			ps.fs = this ;
			postfix.Clear(  ) ; 
			hea.Clear(  ) ; 
			parsed = false ; 
			pos = 0 ;
			restart = 0 ; 
			ps.state = 0 ; 
			dotted = false ; 			
			ps.sb = new System.Text.StringBuilder(  ) ; 			
			ps.stack = new DRAROVEL_Stack< m8M >(  ) ; 			
			// len is one past the index returned by StringLast, and the loop below walks positions
			// 0 through len.
			len = LorlaRel.RTL.__Global.StringLast( _expression ) + 1 ; 			
			ps.opr1 = D8c.DUMMY ;	
			ps.last = y8s.DUMMY ;
			ps.skip = false ;
			ps.quot1 = false ;
			ps.quot2 = false; 			
			try
			{ 				
				// pos starts at -1 because each iteration increments it before reading a
				// character.
				pos = - 1 ; 				
				while( pos < len )
				{					
					pos ++ ; 					
					// The extra step at pos == len feeds a space, which flushes a token still in
					// sb the same way real whitespace does.
					if( pos < len )
						ps.c = _expression[ pos ] ; 
					else
						ps.c = ' ' ; 					
					// A token that leaves last as FUNCT has to be followed directly by '('; any
					// other character ends the parse with an error at this position.
					if( ( ps.last == y8s.FUNCT ) && 
						( ps.c != '(' ) )
							return pos ; 
					switch( ps.state )
					{
					  // Target start: whitespace is skipped. An opening quote begins a quoted
					  // name. Otherwise the name has to start with an ASCII letter or digit.
					  case 
					  0 :
                        if ( isSpace( ref ps ) ) continue;
                        if ( toggleQuote( ref ps ) )
                        {
							ps.state = 1 ; 
                        }
						else if( isAlphaNum( ref ps ) )
						{
							ps.sb.Append( ps.c ) ; 							
							ps.state = 1 ; 
						}
						else
							return pos ; 
						break ; 
					  // Reading the target name. Inside quotes every character except the closing
					  // quote is kept. Unquoted names take only ASCII letters and digits, so a
					  // name with other characters needs quotes.
					  case 
					  1 :
                        if ( inQuotes( ref ps ) )
                        {
							if( !toggleQuote( ref ps ) )
								ps.sb.Append( ps.c ) ; 
						}
                        else if ( isSpace( ref ps ) )
                        {
							// Whitespace ends a target without a band. addVariable runs while
							// state is still below 4, so the target goes into hea but not into
							// postfix.
							fname = ps.sb.ToString(  ) ; 
							ps.sb.Clear(  ) ; 
							if( !addVariable( ref ps, 
								fname, 
								"" ) )
								return pos ; 
							ps.state = 3 ; 
						}
						else
						{
							switch( ps.c )
							{
							  // A '.' splits the target into a layer name (kept in lname) and a
							  // band that is read in state 2.
							  case '.' :
								lname = ps.sb.ToString(  ) ; 
								ps.sb.Clear(  ) ; 
								ps.state = 2 ; 
								break ;
							  // '=' right after the name both ends the target and moves on to the
							  // expression.
							  case '=' :
								fname = ps.sb.ToString(  ) ; 
								ps.sb.Clear(  ) ; 
								if( !addVariable( ref ps, 
									fname, 
									"" ) )
									return pos ; 
								ps.state = 4 ; 
								break ;
							  default :
								if( isAlphaNum( ref ps ) )
								{
									ps.sb.Append( ps.c ) ; 
								}
								else
									return pos ; 
								break ;
							}
						}
						break ;
					  // Reading the band after the dot. The band ends at whitespace or at '=', and
					  // then addVariable receives both parts.
					  case 
					  2 :
						if( isSpace( ref ps ) )
						{
							fname = ps.sb.ToString(  ) ; 
							ps.sb.Clear(  ) ; 
							if( !addVariable( ref ps, 
								lname , 
								fname ) )
								return pos ; 
							ps.state = 3 ; 
						}
                        else if ( ps.c == '=' )
                        {
							fname = ps.sb.ToString(  ) ; 
							ps.sb.Clear(  ) ; 
							if( !addVariable( ref ps, 
								lname, 
								fname ) )
								return pos ; 
							ps.state = 4 ;
                        }
                        else if ( isAlphaNum( ref ps ) )
                        {
							ps.sb.Append( ps.c ) ; 
						}
						else
							return pos ; 
						break ; 
					  // Only whitespace or '=' may follow the target. last is cleared so that the
					  // first token after '=' counts as an operand.
					  case 
					  3 :
						if( isSpace( ref ps ) )
                        {						
							break ; 
						}
						if( !isAssign( ref ps ) )
							return pos ; 					
						ps.state = 4 ; 
						ps.last = y8s.DUMMY ; 
						break ; 
					  // Expecting an operand, a unary sign, '(' or an operator. A quoted operand
					  // is collected whole here and then handed to state 5.
					  case 
					  4 :
                        if ( inQuotes( ref ps ) )
                        {
							if( !toggleQuote( ref ps ) )
								ps.sb.Append( ps.c) ; 
							else
								ps.state = 5 ; 
						}
						else
						{
							// An opening quote only switches quote mode on. The following
							// characters land in the in-quotes branch above.
							if( toggleQuote( ref ps ) )
								break ; 
                            if ( isSpace( ref ps ) ) continue;
                            // readOperator returns NEXT for the first character of a two-character
                            // comparison, and ERROR when the pair is invalid.
                            opr = readOperator( ref ps ) ; 
							if( opr == D8c.ERROR )
								return pos ; 
							if( opr == D8c.NEXT )
							{
								// A comparison cannot start an operand, so NEXT with no preceding
								// operand is an error.
								if( ps.last == y8s.DUMMY )
									return pos ; 
                                continue;
                            }
                            if (opr != D8c.DUMMY)
                            {
                                // '+' or '-' where an operand is expected becomes a sign. For
                                // example, in "A*-B" the '-' arrives with last DUMMY and an empty
                                // buffer.
                                if (pushSign(ref ps, opr)) continue;
                                if (!pushOperator(ref ps, opr))
                                    return pos;
                                switch (opr)
                                {
                                    case D8c.LT:
                                    case D8c.GT:
                                        // LT and GT are only known once the following character
                                        // turns out not to be '=' or '>'. That character is not
                                        // part of the operator, so pos is stepped back to read it
                                        // again. For "a<b", the 'b' decides LT and is then parsed
                                        // as an operand.
                                        pos--;
                                        break;
                                }
                            }
                            else
                            {
                                // Any character that is not an operator starts an operand token,
                                // even one that is not alphanumeric.
                                ps.sb.Append(ps.c);
                                ps.state = 5;
                            }			
						}
						break ; 
					  // Reading an operand token. The token ends at whitespace or at an operator
					  // character, and then parseToken resolves it as a number, keyword,
					  // statistic, function or variable.
					  case 
					  5 :	
						opr = readOperator( ref ps ) ;  
						// sb normally holds the pending operand here, so pushSign declines and '+'
						// or '-' stays binary. In "2-3" the buffer holds "2" when '-' arrives.
						if( pushSign( ref ps, opr) )
							break ;						
                        if ( isSpace( ref ps ) || ( opr != D8c.DUMMY ) )
                        {
							// A dotted token is passed as layer plus field. The same split turns
							// "1.5" into "1" and "5", which parseToken joins back into a number.
							if( dotted )
							{
								fname = ps.sb.ToString(  ) ; 
								if( !parseToken( ref ps , lname , fname ) )
									return pos ; 
							}
							else
							{
								lname = ps.sb.ToString(  ) ; 
								if( !parseToken( ref ps , lname , "" ) )
									return pos ; 
							}	
							ps.sb.Clear(  ) ; 
							dotted = false ; 
							// parseToken switches to state 6 when the token names a statistic
							// function. That name has to be followed directly by '(', which is
							// consumed here and never pushed as an operator.
							if( ps.state == 6 )
							{
								if( opr != D8c.OPRB )
									return pos ; 
								// restart lies four characters before the '('. For "MAX(" at
								// position p, a later ',' resumes reading at p-3, the 'M', because
								// the loop increments pos first.
								restart = pos - 4 ; 
							}
							else
							{
								// After an operand the parser expects an operator again. A pending
								// comparison (NEXT) waits for its next character, and any other
								// operator is pushed now.
								ps.state = 4 ; 
                                if ( opr == D8c.NEXT ) continue;
                                if (opr != D8c.DUMMY)
                                {
                                    if (!pushOperator(ref ps, opr)) return pos;
                                }
                            }
						}
						else if( ps.c == '.' )
						{
							// A second '.' in one operand is an error.
							if( dotted )
								return pos ; 
							lname = ps.sb.ToString(  ) ; 
							ps.sb.Clear(  ) ; 
							dotted = true ; 
						}
						else
						{
							ps.sb.Append( ps.c ) ; 
						}
						break ; 
					  // Inside a statistic call: the text up to ')' is collected as layer or
					  // layer.field, trimmed, and registered through addStatistic.
					  case 
					  6 :
						switch( ps.c )
						{
						  // ',' rewinds to restart and sets skip, so parseToken treats the re-read
						  // name as something other than a statistic on the second pass.
						  case ',' :
							ps.sb.Clear(  ) ; 
							dotted = false ; 
							ps.state = 4 ; 
							ps.skip = true ; 
							pos = restart ; 
							// A '.' takes the left-trimmed text so far as the layer name. The rest
							// becomes the field or band.
							break ; 						  case '.' :
							lname = LorlaRel.RTL.__Global.TrimLeft( ps.sb.ToString(  ) ) ; 
							ps.sb.Clear(  ) ; 
							dotted = true ; 
							// ')' ends the call. addStatistic emits one STATIST operand and sets
							// last, so the call acts as a single value in the expression.
							break ; 						  case ')' :
							if( dotted )
							{
								fname = LorlaRel.RTL.__Global.TrimRight( ps.sb.ToString(  ) ) ; 
								if( !addStatistic( ref ps , 
									lname , 
									fname ,
									ps.sfunc ) )
									return pos ; 
							}
							else
							{
								lname = LorlaRel.RTL.__Global.Trim( ps.sb.ToString(  ) ) ; 
								if( !addStatistic( ref ps , 
									lname , 
									"" ,
									ps.sfunc ) )
									return pos ; 
							}	
							ps.sb.Clear(  ) ; 
							dotted = false ; 
							ps.state = 4 ; 
							break ; 						  default :
							ps.sb.Append( ps.c ) ; 
							break ; 
						}
						break ; 
					}
				}
				// Ending on an operator, or with nothing after '=', leaves last as DUMMY and
				// counts as an error.
				if( ps.last == y8s.DUMMY )
					return pos ; 
				// Remaining operators are moved to postfix. An open parenthesis still on the stack
				// means a '(' was never closed.
				while( !ps.stack.IsEmpty(  ) )
				{					
					if( ( ps.stack.Top(  ).Xi3 == 
						y8s.DUMMY ) && 
						( ( D8c ) ps.stack.Top(  ).lim 
						== D8c.OPRB ) )
						return pos ;
					popOperator( ref ps ) ;
				}
				// state below 4 means '=' was never reached. An empty postfix means no expression
				// was produced.
				if ( ( ps.state < 4 ) ||
					( postfix.Count == 0 ) )
					return pos ; 
				parsed = true ; 
			}
			finally
            {
                object tempObject = ps.stack ;
                __Global.FreeObject( ref tempObject ) ;
                ps.stack = (DRAROVEL_Stack<m8M>)tempObject ;
                tempObject = ps.sb ;
                __Global.FreeObject( ref tempObject ) ;
                ps.sb = (System.Text.StringBuilder)tempObject ;
            }
			int count ; 			
			count = hea.Count ; 			
			// Each hea entry gets one slot in ieD. With duplicates and the target included, ieD
			// can be longer than the number of distinct names.
			System.Array.Resize<float>( ref ieD , count ) ; 
			// Statistics are computed here, once per successful parse. Te1 only reads ee2
			// afterwards.
			calculateStatistics(  ) ; 
			return result ; 
		}
		/// <summary>
		/// Pops one operand from evalStack and resolves it to a float. KONST converts lim, LINK and
		/// VARIABLE read ieD, and STATIST reads ee2 at the index in lim. Any other kind yields 0.
		/// </summary>
		public  float rec( )
		{
			m8M itm ; 
			float res ;
			res = 0 ;
			itm = evalStack.Pop(  ) ; 
			switch( itm.Xi3 )
			{
			  case 
			  y8s.KONST :
				res = LorlaRel.RTL.__Global.VarToSingle( itm.lim ) ; 
				break ; 			  case 
			  y8s.LINK :
			  case 
			  y8s.VARIABLE :
				res = ieD[ LorlaRel.RTL.__Global.VarToInt32(itm.lim) ] ; 
				break ; 			  case 
			  y8s.STATIST :
				res = ee2[ LorlaRel.RTL.__Global.VarToInt32(itm.lim) ] ; 
				break ; 
			}
			return res ; 
		}
		/// <summary>
		/// Evaluates the last parsed expression with a fresh evalStack and returns NaN when seT has
		/// not succeeded. Operands are pushed. Each operator pops its operands through rec and
		/// pushes its result as a KONST. After the last item, the remaining top of the stack is the
		/// result.
		/// </summary>
		public  float Te1(  )
		{
			EvalState es = new EvalState(  ) ; 
			float v1 , v2 = default(float ),
				res = float.NaN ;
			int i; 
			es.ft = this ;
			if( !parsed )
				return float.NaN ;
			// v2 keeps this value for NOT, which pops only one operand.
			v2 = 0 ; 
			evalStack = new DRAROVEL_Stack< m8M >(  ) ; 			
			try
			{ 				
				for( i = 0 ; i <= postfix.Count - 1 ; i++ )
				{					
					// Items are processed strictly in postfix order. A function item is evaluated
					// by callFunction, which hands over this instance.
					es.itm = postfix[ i ] ; 					
					switch( es.itm.Xi3 )
					{
					  case 
					  y8s.KONST :
					  case 
					  y8s.VARIABLE :
					  case 
					  y8s.STATIST :
					  case 
					  y8s.LINK :
						evalStack.Push( es.itm ) ; 
						// Binary operators pop the right operand first (v2) and then the left
						// (v1). NOT is unary and pops only v1.
						break ; 					  case 
					  y8s.DUMMY :
						if( ( D8c ) es.itm.lim 
							!= D8c.NOT )
							v2 = rec(  ) ; 
						v1 = rec(  ) ; 						
						switch( ( D8c ) es.itm.lim )
						{
							
						  // NaN sorts below every number here: NaN < 5 gives 1, 5 < NaN gives 0,
						  // and NaN < NaN gives NaN.
						  case  D8c.LT  :					  
							if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								if( LorlaRel.RTL.__Global.IsNan( v1 ) )
									es.val.lim = float.NaN ; 
								else
									es.val.lim = 0 ; 
							else
								if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) ||
								( v1 < v2 ) )
								es.val.lim = 1 ; 
							else
								es.val.lim = 0 ; 
							// Same NaN ordering as LT: NaN <= 5 gives 1, 5 <= NaN gives 0, and NaN
							// <= NaN gives NaN.
							break ; 					  case  D8c.LEQ  :				  
							if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								if( LorlaRel.RTL.__Global.IsNan( v1 ) )
									es.val.lim = float.NaN ; 
								else
									es.val.lim = 0 ; 
							else
								if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) ||
								( v1 <= v2 ) )
								es.val.lim = 1 ; 
							else
								es.val.lim = 0 ; 
							// Two NaNs give NaN. A single NaN fails the float comparison, so 5 ==
							// NaN gives 0.
							break ; 					  case  D8c.EQ  :
							if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) && ( LorlaRel.RTL.__Global.IsNan( v2 ) ) )
								es.val.lim = float.NaN ; 
							else if ( v1 == v2 )
								es.val.lim = 1 ; 
						else es.val.lim = 0 ; 
							// Mirror of LEQ with NaN as the lowest value: 5 >= NaN gives 1, NaN >=
							// 5 gives 0.
							break ; 					  case  D8c.GEQ  :
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								if( LorlaRel.RTL.__Global.IsNan( v2 ) )
									es.val.lim = float.NaN ; 
								else
									es.val.lim = 0 ; 
							else
								if( ( LorlaRel.RTL.__Global.IsNan( v2 ) ) ||
								( v1 >= v2 ) )
								es.val.lim = 1 ; 
							else
								es.val.lim = 0 ; 
							// Mirror of LT: 5 > NaN gives 1, NaN > 5 gives 0, and NaN > NaN gives
							// NaN.
							break ; 					  case  D8c.GT  :									
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )	
								if( LorlaRel.RTL.__Global.IsNan( v2 ) )
									es.val.lim = float.NaN ; 
								else
									es.val.lim = 0 ; 
							else
								if( ( LorlaRel.RTL.__Global.IsNan( v2 ) ) ||
								( v1 > v2 ) )
								es.val.lim = 1 ; 
							else
								es.val.lim = 0 ; 
							// Two NaNs give NaN. Exactly one NaN counts as different, so 5 != NaN
							// gives 1.
							break ; 					  case  D8c.NEQ  :									
							if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) && ( LorlaRel.RTL.__Global.IsNan( v2 ) ) )
								es.val.lim = float.NaN ; 
							else if ( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) || ( LorlaRel.RTL.__Global.IsNan( v2 ) ) )
								es.val.lim = 1 ; 
							else if ( v1 == v2 )
								es.val.lim = 0 ; 
						else es.val.lim = 1 ; 
							// A NaN operand is skipped rather than spread: NaN + 4 gives 4, and
							// NaN + NaN gives NaN.
							break ; 					  case  D8c.PLUS  :					  
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								es.val.lim = v2 ; 
							else if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								es.val.lim = v1 ;
							else
								es.val.lim = v1 + v2 ;
							break ;
					  // Only the left side spreads NaN: NaN - 4 gives NaN, while 7 - NaN gives 7.
					  case  D8c.MIN  :
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								es.val.lim = float.NaN ; 
							else
								if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								es.val.lim = v1 ; 
							else
								es.val.lim = v1 - v2 ;
							// Any NaN gives NaN, as in DIV, DIVT and MOD.
							break ; 					  case  D8c.MUL  :
							if( ( LorlaRel.RTL.__Global.IsNan( v1 )) || ( LorlaRel.RTL.__Global.IsNan( v2 )) )
								es.val.lim = float.NaN ; 
							else
								es.val.lim = v1 * v2 ;
							// Division by zero gives NaN instead of an infinity.
							break ; 					  case  D8c.DIV  :				  
							if( ( LorlaRel.RTL.__Global.IsNan( v1 )) || ( LorlaRel.RTL.__Global.IsNan( v2 )) )
								es.val.lim = float.NaN ; 
							else if ( v2 == 0 )
								es.val.lim = float.NaN ; 
						else es.val.lim = v1 / v2 ; 
							// Integer division truncates toward zero: 7 DIV 2 gives 3, and -7 DIV
							// 2 gives -3.
							break ; 					  case  D8c.DIVT  :                            
							if ((LorlaRel.RTL.__Global.IsNan(v1)) || (LorlaRel.RTL.__Global.IsNan(v2)))
								es.val.lim = float.NaN;
							else if (v2 == 0)
								es.val.lim = float.NaN;
							else 
								es.val.lim = ( int ) ( v1 / v2 ) ;
							break ;
					  // The remainder is v1 - v2 * trunc(v1 / v2), so it takes the sign of v1: 7 %
					  // 3 gives 1, and -7 % 3 gives -7 - 3 * (-2) = -1.
					  case  D8c.MOD  :
							if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) || ( LorlaRel.RTL.__Global.IsNan( v2 ) ) )
								es.val.lim = float.NaN ; 
							else if ( v2 == 0 )
								es.val.lim = float.NaN ; 
						else
						{
								// lim first holds the truncated quotient, and the next line reuses
								// it to form the remainder.
								es.val.lim = ( int ) ( v1 / v2 ) ;
								es.val.lim = v1 - v2 * LorlaRel.RTL.__Global.VarToSingle( es.val.lim ) ; 
							} 
							// A zero base with a negative exponent gives NaN. Other cases use
							// Math.Pow, so 2 ^ 0.5 gives about 1.414.
							break ; 					  case  D8c.EXP  :
							if( ( LorlaRel.RTL.__Global.IsNan( v1 ) ) || ( LorlaRel.RTL.__Global.IsNan( v2 ) ) )
								es.val.lim = float.NaN ; 
							else if ( ( v1 == 0 ) && ( v2 < 0 ) )
								es.val.lim = float.NaN ; 
						else es.val.lim = Math.Pow( v1, v2 ) ; 
							// NaN stays NaN, 0 becomes 1, and any other value becomes 0.
							break ; 					  case  D8c.NOT  :
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								es.val.lim = float.NaN ; 
							else
								if( v1 == 0 )
								es.val.lim = 1 ; 
							else
								es.val.lim = 0 ; 
							// For AND, OR and XOR, NaN counts as 0 and every non-zero value counts
							// as 1 before the bitwise step. So 2 AND NaN gives 0, and 2 AND -3
							// gives 1.
							break ; 					  case  D8c.AND  :					  
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								v1 = 0 ; 							
							if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								v2 = 0 ; 							
							// fles and flgr are declared in this case but stay in scope for the OR
							// and XOR cases below.
							byte fles ;							
							if( v1 == 0 )
								fles = 0 ; 
							else
								fles = 1 ;							
							byte flgr ;							
							if( v2 == 0 )
								flgr = 0 ; 
							else
								flgr = 1 ;							
							es.val.lim = ( byte ) ( fles & flgr ) ; 
							break ; 					  case  D8c.OR  :					  
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								v1 = 0 ; 							
							if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								v2 = 0 ; 							
							if( v1 == 0 )
								fles = 0 ; 
							else
								fles = 1 ;							
							if( v2 == 0 )
								flgr = 0 ; 
							else
								flgr = 1 ;							
							es.val.lim = ( byte ) ( fles | flgr ) ; 
							break ; 					  case  D8c.XOR  :							
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								v1 = 0 ; 							
							if( LorlaRel.RTL.__Global.IsNan( v2 ) )
								v2 = 0 ; 							
							if( v1 == 0 )
								fles = 0 ; 
							else
								fles = 1 ;							
							if( v2 == 0 )
								flgr = 0 ; 
							else
								flgr = 1 ;							
							es.val.lim = ( byte ) ( fles ^ flgr ) ; 
							// '?' picks the left value unless it is NaN: NaN ? 3 gives 3, and 2 ?
							// 3 gives 2.
							break ; 					  case  D8c.NOTNULL  :
							if( LorlaRel.RTL.__Global.IsNan( v1 ) )
								es.val.lim = v2 ; 
							else
								es.val.lim = v1 ;
							// Applies a unary sign. pushSign stored +1 or -1 as v1, so -x is
							// evaluated as -1 * x.
							break ; 					  case  D8c.PLUSMINUS  :
							if( ( LorlaRel.RTL.__Global.IsNan( v1 )) || ( LorlaRel.RTL.__Global.IsNan( v2 )) )
								es.val.lim = float.NaN ; 
							else
								es.val.lim = v1 * v2 ;
							break ; 
						}
						// Every operator result goes back on the stack as a KONST, so later
						// operators and the final pop treat it like a literal.
						es.val.Xi3 = y8s.KONST ;
						evalStack.Push( es.val ) ; 
						break ; 					  case  y8s.FUNCT :
						callFunction( ref es ) ; 
						break ; 
					}
				}
				// The top of the stack after the last item is the result, resolved the same way as
				// in rec.
				es.itm = evalStack.Pop(  ) ; 
				switch( es.itm.Xi3 )
				{
				  case
				  y8s.KONST :
					res = LorlaRel.RTL.__Global.VarToSingle( es.itm.lim ) ; 
					break ; 				  case
				  y8s.LINK :
				  case
				  y8s.VARIABLE :
					res = ieD[ LorlaRel.RTL.__Global.VarToInt32(es.itm.lim) ] ; 
					break ; 				  case
				  y8s.STATIST :
					res = ee2[ LorlaRel.RTL.__Global.VarToInt32(es.itm.lim) ] ; 
					break ; 
				}
			}
			finally
            {
                object tempObject = evalStack ;
                __Global.FreeObject( ref tempObject ) ;
                evalStack = (DRAROVEL_Stack<m8M>)tempObject ;
            }
			return res ; 
		}
		/// <summary>
		/// Returns true when a layer with the same name, compared by CompareText, is already in
		/// _st.llst. An empty list gives false.
		/// </summary>
		internal static  bool hasLayer( ref StatState _st 
			, DRAROVEL_Layer _layer
			)
		{			
			 int     i ; 			
			 bool    res =  false ; 			
			if( _st.llst.Count  == 0 )
				return res ; 
			for( i = 0 ; i <= _st.llst.Count - 1 ; i++ )
			{
				if( LorlaRel.RTL.__Global.CompareText( _layer.Name , 
					_st.llst[ i ].Name ) == 0 )
				{
					res = true ; 
					break ; 
				}
			}
			return res ; 
		}
		/// <summary>
		/// Builds the band key used for statistics. Grid layers use the band number as text. Other
		/// layers map 1 to 4 to "R", "G", "B", "A", and any other band, negative ones included,
		/// becomes its number as text.
		/// </summary>
		internal static  string bandName( ref StatState _st 
			, int _band
			, bool _grid )
		{
			string res ; 
			if( _grid )
				res = LorlaRel.RTL.__Global.IntToStr( _band ) ; 
			else
			{
				switch( _band )
				{
				  case 1 :
					res = new string('R', 1) ; 
					break ; 
				  case 2 :
					res = new string('G', 1) ; 
					break ; 
				  case 3 :
					res = new string('B', 1) ; 
					break ; 
				  case 4 :
					res = new string('A', 1) ; 
					break ; 
				  default :
					res = LorlaRel.RTL.__Global.IntToStr( _band ) ; 
					break ; 
				}
			}
			return res ; 
		}
		/// <summary>
		/// Adds one statistic request to the layer of _stat. Vector layers are keyed by field name
		/// with NaN as the missing value. Image layers are keyed by bandName and use the layer's
		/// NoDataValue.
		/// </summary>
		internal static  void registerStatistic( ref StatState _st 
			, K8e _stat
			)
		{
			object[] params_ = null ; 
			// The request takes an empty parameter array.
			System.Array.Resize<object>( ref params_, 0 ) ; 
			// The image branch reads IsGrid and NoDataValue from _st.stat, which the caller has
			// set to the same entry as _stat.
			if( _stat.xiK )
				_stat.diz.Statistics.Add( _stat.Seb 
					, _stat.teV 
					, params_ 
					, double.NaN) ; 
			else
				_stat.oe5.Statistics.Add( bandName( ref _st 
						, _stat.xep 
						, _st.stat.oe5.IsGrid(  ) )
						, _stat.teV 
						, params_ 
						, _st.stat.oe5.NoDataValue ) ; 
		}
		/// <summary>
		/// Horizontal tab through carriage return (codes 9 to 13) and the space character count as
		/// whitespace.
		/// </summary>
		internal static  bool isSpace( ref ParseState _ps )
		{
			bool res ; 
			if( ( ( ( _ps.c >= 9 ) && !( _ps.c > 13 ) )) ||
				( _ps.c == ' ' ) )
				res = true ; 
			else
				res = false ; 
			return res ; 
		}
		/// <summary>
		/// True while either kind of quote is open.
		/// </summary>
		internal static  bool inQuotes( ref ParseState _ps )
		{
			bool    res = _ps.quot1 || _ps.quot2 ; 
			return res ; 
		}
		/// <summary>
		/// Flips the matching quote flag and reports whether the character was a quote. A quote of
		/// the other kind is ignored while one is open, so in "it's" the apostrophe is kept as
		/// text.
		/// </summary>
		internal static  bool toggleQuote( ref ParseState _ps )
		{
			bool res ; 
			if( ( _ps.c == '\'' ) && 
				!_ps.quot2 )
			{
				_ps.quot1 = !_ps.quot1 ; 
				res = true ; 
			}
			else if( ( _ps.c == '\"' ) && 
				!_ps.quot1 )
			{
				_ps.quot2 = !_ps.quot2 ; 
				res = true ; 
			}
			else
				res = false ; 
			return res ; 
		}
		/// <summary>
		/// Only ASCII digits and letters count. Other letters and '_' fail this test.
		/// </summary>
		internal static  bool isAlphaNum( ref ParseState _ps )
		{
			bool res ; 
			if( ( ( _ps.c >= 48 ) && ( _ps.c <= 57 ) ) ||
				( ( _ps.c >= 65 ) && ( _ps.c <= 90 ) ) ||
				( ( _ps.c >= 97 ) && ( _ps.c <= 122 ) ) )
				res = true ; 
			else
				res = false ; 
			return res ; 
		}
		internal static  bool isAssign( ref ParseState _ps )
		{
			bool res ; 
			if( _ps.c == '=' )
				res = true ; 
			else
				res = false ; 
			return res ; 
		}
		/// <summary>
		/// Maps one character to an operator. The comparisons take two steps: '&lt;', '=', '&gt;'
		/// and '!' return NEXT and leave the first half in opr1, and the next character completes
		/// the pair. Valid pairs: "&lt;=" LEQ, "==" EQ, "&gt;=" GEQ, "!=" and "&lt;&gt;" NEQ. A
		/// '&lt;' or '&gt;' followed by another character gives LT or GT. A lone '=' or '!', and
		/// pairs such as "=&gt;", give ERROR. Characters that are not operators give DUMMY.
		/// </summary>
		internal static  D8c readOperator( ref ParseState _ps )
		{
			D8c res = D8c.DUMMY ; 
			if( _ps.opr1  == D8c.DUMMY )
			{
				switch( _ps.c )
				{
				  case '+' :
					res = D8c.PLUS ; 
					break ; 				  case '-' :
					res = D8c.MIN ; 
					break ; 				 
				  case '*' :
					res = D8c.MUL ; 
					break ; 				  case '/' :
					res = D8c.DIV ; 
					break ; 				  case '%' :
					res = D8c.MOD ; 
					break ; 				  case '^' :
					res = D8c.EXP ; 
					break ; 				  case '?' :
					res = D8c.NOTNULL ; 
					break ; 				  case '(' :
					res = D8c.OPRB ; 
					break ; 				  case ')' :
					res = D8c.OPRE ; 
					break ; 				  case ',' :
					res = D8c.DEL ; 
					break ; 				  case '<' :
					res = D8c.NEXT ; 
					// A '<' with the next character still unknown. opr1 remembers it until the
					// next call.
					_ps.opr1  = D8c.LT ; 
					break ; 				  case '=' :
					res = D8c.NEXT ; 
					_ps.opr1  = D8c.EQ ; 
					break ; 				  case '>' :
					res = D8c.NEXT ; 
					_ps.opr1  = D8c.GT ; 
					break ; 				  case '!' :
					res = D8c.NEXT ; 
					_ps.opr1  = D8c.NEQ ; 
					break ; 
				}
			}
			else
			{				
				switch( _ps.c )
				{
					// A second character '=' completes "<=", "==", ">=" or "!=".
					case '=' :
						switch ( _ps.opr1 )
                        {
							case D8c.LT : res = D8c.LEQ ; break ; 							case D8c.EQ : res = D8c.EQ ; break ; 							case D8c.GT : res = D8c.GEQ ; break ; 							case D8c.NEQ : res = D8c.NEQ ; break ; 
						}
						break ; 
					// "<>" is the only valid pair ending in '>'.
					case '>' :
						switch ( _ps.opr1 )
                        {
							case D8c.LT : res = D8c.NEQ ; break ; 							case D8c.EQ :
							case D8c.GT :
							case D8c.NEQ :
                                res = D8c.ERROR;
                                break;
                        }
                        break ; 
					// Any other second character: '<' and '>' stand alone, while '=' and '!' alone
					// are invalid.
					default :
						switch ( _ps.opr1 )
                        {
							case D8c.LT : res = D8c.LT ; break ; 							case D8c.EQ : res = D8c.ERROR ; break ; 							case D8c.GT : res = D8c.GT ; break ; 							case D8c.NEQ : res = D8c.ERROR ; break ; 
						}
						break ; 
				}
				// The pending half is always cleared once a second character has been read.
				_ps.opr1  = D8c.DUMMY ; 
			}
			return res ; 
		}
		/// <summary>
		/// Returns the operator code of the stack top. The caller has to make sure the stack is not
		/// empty.
		/// </summary>
		internal static  D8c topOperator( ref ParseState _ps )
		{
			 D8c res = (D8c)_ps.stack.Top(  ).lim ; 
			return res ; 
		}
		/// <summary>
		/// Binding strength from low to high: comparisons 1; '+' and '-' 2; '*', '/', DIV, MOD,
		/// NOT, AND, OR and XOR 3; '^' 4; '?' 5; unary sign 9.
		/// </summary>
		internal static  int priority( ref ParseState _ps 
			, D8c _opr )
		{
			int    res; 			 
			switch( _opr )
			{
			  case D8c.LT :
			  case D8c.LEQ :
			  case D8c.EQ :
			  case D8c.GEQ :
			  case D8c.GT :
			  case D8c.NEQ :
				res = 1 ; 
				break ; 
			  case D8c.PLUS :
			  case D8c.MIN :
				res = 2 ; 
				break ;             
			 case D8c.MUL :
			  case D8c.DIV :
			  case D8c.DIVT :
			  case D8c.MOD :
				res = 3 ; 
				break ; 
			  case D8c.EXP :
				res = 4 ; 
				break ; 
			  // Logical operators share level 3 with multiplication, so "a AND b + c" groups as "a
			  // AND (b + c)".
			  case D8c.NOT :
			  case D8c.AND :
			  case D8c.OR :
			  case D8c.XOR :
				res = 3 ; 
				break ; 
			  case D8c.NOTNULL :
				res = 5 ; 
				break ; 
			  // The open parenthesis ranks below every operator, so the popping loop in
			  // pushOperator stops at it.
			  case D8c.OPRB :
				res = 0 ;
				break;
			  // ')' and ',' are handled by their own branches in pushOperator and never enter the
			  // priority comparison.
			  case D8c.OPRE :
			  case D8c.DEL :
				res = -1 ; 
				break ; 
			  case D8c.PLUSMINUS :
				res = 9 ; 
				break ; 
			  default :
				res = -1 ; 
				break ;
			}
			return res; 
		}
		/// <summary>
		/// Tells pushOperator how operators of equal priority group. BOTH and LEFT pop an
		/// equal-priority operator first, RIGHT and NONE leave it on the stack.
		/// </summary>
		internal static  u84 associativity( 
			ref ParseState _ps 
			, D8c _opr
			)
		{
			u84 res ;
			switch( _opr )
			{
			  case D8c.PLUS :
			  case D8c.MUL :
			  case D8c.PLUSMINUS :
				res = u84.BOTH ; 
				break ; 
			  case D8c.MIN :
			  case D8c.DIV :
			  case D8c.DIVT :
			  case D8c.MOD :
				res = u84.LEFT ; 
				break ; 
			  case D8c.EXP :
				res = u84.RIGHT ; 
				break ; 
			  case D8c.LT :
			  case D8c.LEQ :
			  case D8c.EQ :
			  case D8c.GEQ :
			  case D8c.GT :
			  case D8c.NEQ :
			  case D8c.NOT :
			  case D8c.AND :
			  case D8c.OR :
			  case D8c.XOR :
			  case D8c.NOTNULL :
			  // Comparisons get NONE, so "a<b<c" keeps both LT on the stack and becomes a b c LT
			  // LT, which is a < (b < c).
			  case D8c.OPRB :
				res = u84.NONE ; 
				break ; 
			  default :
				res = u84.BOTH ; 
				break ;
			}
			return res; 
		}
		/// <summary>
		/// Moves the stack top to postfix and returns false only when the stack is empty. An open
		/// parenthesis is removed without being emitted.
		/// </summary>
		internal static  bool popOperator( ref ParseState _ps
			)
		{
			m8M    itm ; 
			bool   res =  false ; 
			if( _ps.stack.IsEmpty(  ) )
				return  res ; 
			itm = _ps.stack.Pop(  ) ; 
			if( !( ( itm.Xi3 == y8s.DUMMY ) &&
				( ( D8c )itm.lim == D8c.OPRB ) ) )
				_ps.fs.postfix.Add( itm ) ; 
			res = true ; 
			return  res; 
		}
		/// <summary>
		/// True for BOTH and LEFT.
		/// </summary>
		internal static  bool isLeftAssoc( ref ParseState _ps
			, D8c _opr
			)
		{
			u84  assoc = associativity( ref _ps , _opr) ; 
			bool res ;
			if( ( assoc == u84.BOTH ) ||
				( assoc == u84.LEFT ) )
				res = true ; 
			else
				res = false ; 
			return res ; 
		}
		/// <summary>
		/// True for BOTH and RIGHT.
		/// </summary>
		internal static  bool isRightAssoc( ref ParseState _ps
			, D8c _opr
			)
		{
			u84  assoc = associativity( ref _ps , _opr) ; 
			bool res ;
			if( ( assoc == u84.BOTH ) ||
				( assoc == u84.RIGHT ) )
				res = true ; 
			else
				res = false ; 
			return res ; 
		}
		/// <summary>
		/// Handles '+' or '-' where an operand is expected and nothing is buffered. It emits the
		/// constant +1 or -1 and pushes a PLUSMINUS operator. Because PLUSMINUS has priority 9,
		/// "-3^2" becomes -1 3 PLUSMINUS 2 EXP and gives (-3)^2 = 9.
		/// </summary>
		internal static  bool pushSign( ref ParseState _ps
			, D8c _opr
			)
		{
		  // After an operand, or with a token still in sb, the sign is binary and this returns
		  // false.
		  if ( ( _ps.last != y8s.DUMMY )
			   || ( _ps.sb.Length > 0 ) ) return false;
      
	  float  sign; 			
			m8M    itm = new m8M() ; 			
			bool   found;
			sign = 0 ; 
			if( _opr == D8c.PLUS )
            {
				sign = 1 ; 
				found = true ; 
			}
			else if( _opr == D8c.MIN )
            {
				sign = -1 ; 
				found = true ; 
			}
			else
				found = false ; 
			if( !found )
				return false ; 
			// itm is a struct, so changing it after Add leaves the constant already stored in
			// postfix unchanged.
			itm.Xi3 = y8s.KONST ; 
			itm.lim = sign ; 
			_ps.fs.postfix.Add( itm ) ; 
			itm.Xi3 = y8s.DUMMY ; 
			itm.lim = D8c.PLUSMINUS ; 
			_ps.stack.Push( itm ) ; 
			return true ; 
		}
		/// <summary>
		/// Shunting-yard step for one operator. It returns false on an operator with no left
		/// operand, an unmatched ')', or a ',' outside parentheses. Afterwards last is KONST for
		/// ')' and DUMMY for everything else, so a closing parenthesis counts as a finished
		/// operand.
		/// </summary>
		internal static  bool pushOperator( ref ParseState _ps
			, D8c _opr
			)
		{
			// Only NOT and '(' may come where an operand is expected. This also rejects "()",
			// because ')' arrives with last DUMMY.
			if ((_ps.last == y8s.DUMMY) && (_opr != D8c.NOT) && (_opr != D8c.OPRB))
				return false;

			bool left, right;
			int prior, top;
			var itm = new m8M();
			
			itm.Xi3 = y8s.DUMMY;
			itm.lim = _opr;
			switch ( _opr)
			{
			  case D8c.OPRB :
					_ps.stack.Push( itm ) ; 
				break ; 
			  // Pops to postfix down to the matching '(' and discards it. When a function sits
			  // directly below it, the function is emitted too, so "f(a)" yields a f.
			  case D8c.OPRE :
				if( _ps.stack.IsEmpty(  ) )
					return false ; 
				while( topOperator( ref _ps ) != D8c.OPRB )
					if( !popOperator( ref _ps ) || _ps.stack.IsEmpty(  ) )
						return false ; 
				popOperator( ref _ps ) ; 
				if( ( !_ps.stack.IsEmpty(  ) ) && 
					( _ps.stack.Top(  ).Xi3 == 
					y8s.FUNCT ))
				{
					popOperator( ref _ps );
				}
				break ; 
			  // ',' between arguments empties the stack down to '(' and keeps the '(' for the
			  // remaining arguments.
			  case D8c.DEL :
				if( _ps.stack.IsEmpty(  ) )
					return false ; 
				while( topOperator( ref _ps ) != D8c.OPRB )
					if( !popOperator( ref _ps ) || _ps.stack.IsEmpty(  ) )
						return false ; 
				break ; 
			  // Operators of higher priority are popped first. Equal priority is also popped when
			  // the new operator groups left, so "a-b-c" gives (a-b)-c while "a^b^c" gives
			  // a^(b^c). NOT never pops anything.
			  default :
				left = isLeftAssoc( ref _ps, _opr );
				right = isRightAssoc( ref _ps, _opr );
				prior = priority( ref _ps, _opr );
				while ( !_ps.stack.IsEmpty() )
				{
					top = priority( ref _ps, topOperator( ref _ps ) ) ;
					if ( left && prior <= top)
						popOperator( ref _ps ) ;
					else if ( !left && ( _opr != D8c.NOT ) && prior < top ) 
						popOperator( ref _ps ) ;
				    else break;
				}
				_ps.stack.Push( itm ) ; 
				break ; 
			}
			if( _opr == D8c.OPRE )
				_ps.last = y8s.KONST ; 
			else
				_ps.last = y8s.DUMMY ; 
			return true ; 
		}
		/// <summary>
		/// Pushes function _idx when the next character is '('. Without '(' the name is accepted
		/// only when fnc.Yev() is true, and then a NaN constant takes its place. Returns false
		/// after an operand or when the name is rejected.
		/// </summary>
		internal static  bool pushFunction( ref ParseState _ps
			, int _idx
			)
		{
			k8W    fnc ; 			
			m8M    itm ; 			
			bool   res =  false ; 
			if( _ps.last != y8s.DUMMY )
				return  res ; 
			if( _ps.c != '(' )
			{
				fnc = LorlaRel.RENNORIX.__Global.fO5[ _idx ] ; 
				if( fnc.Yev(  ) )
				{					
					itm.Xi3 = y8s.KONST; 					
					itm.lim = double.NaN ;
					_ps.fs.postfix.Add( itm ) ; 
					_ps.last = y8s.KONST; 
					res = true ; 
					return  res; 
				}
				return  res; 
			}			
			itm.Xi3 = y8s.FUNCT ; 			
			itm.lim = _idx ; 
			_ps.stack.Push( itm ) ; 
			_ps.last = y8s.FUNCT; 
			res = true ; 
			return  res; 
		}
		/// <summary>
		/// Emits a literal when an operand is expected and marks that an operand was seen.
		/// </summary>
		internal static  void pushConstant( ref ParseState _ps
			, float _val
			)
		{
			m8M    itm ; 
			if( _ps.last != y8s.DUMMY )
				return ; 
			itm.Xi3 = y8s.KONST ; 
			itm.lim = _val ; 
			_ps.fs.postfix.Add( itm ) ; 
			_ps.last = y8s.KONST ; 
		}
		/// <summary>
		/// Returns the index of the first hea entry that matches _var, or -1 when none does. Vector
		/// entries match on layer name and field, image entries on layer name and band.
		/// </summary>
		internal static  int findVariable( ref ParseState _ps
					 , L8B _var
					 )
		{
			 int res;
			L8B    itm; 			 int    i
				, found =  - 1 ; 			
			if( _var.yi8 )
			{
				for( i = 0 ; i <= _ps.fs.hea.Count - 1 ; i++ )
				{
					itm = _ps.fs.hea[ i ] ; 
					if( !itm.yi8 )
						continue ; 
					if( ( LorlaRel.RTL.__Global.CompareText( _var.iiB.Name , 
							itm.iiB.Name ) == 0 ) &&
						( LorlaRel.RTL.__Global.CompareText( _var.rii , 
							itm.rii ) == 0 ) )
				{
						found = i; 
						break ; 
					}
				}
			}
			else
			{
				for( i = 0 ; i <= _ps.fs.hea.Count - 1 ; i++ )
				{					
					itm = _ps.fs.hea[ i ] ; 					
					if( itm.yi8 )
						continue ; 					
					if( ( LorlaRel.RTL.__Global.CompareText( _var.Xie.Name , 
							itm.Xie.Name ) == 0 ) &&
						( _var.yiQ == itm.yiQ ) )
					{
						found = i ;  
						break ; 
					}
				}
			}			
			res = found ; 			
			return res ; 		
			}
		/// <summary>
		/// Converts band text to a number. Empty or null text gives 0, meaning no band. A grid
		/// layer needs an integer of 1 or more. For other layers the first letter decides: H is -1,
		/// SL -2, SV -3, L -4, V -5, and R, G, B, A are 1 to 4; anything else must be an integer of
		/// 1 or more. Invalid text gives -2147483647.
		/// </summary>
		internal static  int parseBand( ref ParseState _ps
			, string _band
			, bool _grid
			)
		{
			int  band = 0 ; 
			string str = _band ;
            int len = (str != null) ? str.Length : 0;
			char chr;
			if ( len > 0)
            {
				if( _grid )
				{ 					
					if( LorlaRel.RTL.__Global.TryStrToInt( _band, out band ) )
					{						
						if( band < 1 )
							band = -2147483647; 					
					}
					else
						band = -2147483647; 
				}
				else
				{
					// Only the first character (and the second after 'S') is examined, and the
					// match is case-sensitive, so "Red" gives 1 and "red" goes to the integer
					// parse and fails.
					chr = _band[ 0 ] ; 
					switch( chr )
					{
					    case 'H' :
							band = -1 ; 
							break ; 
						case 'S' :
							if( ( ( _band != null)?_band.Length : 0 ) < 2 )
								band = -2147483647 ; 
							else
							{
								chr = _band[ 1 ];
								switch ( chr )
								{
								    case 'L' :
										band = -2 ; 
										break; 
								    case 'V' :
										band = -3 ; 
										break; 
								}
                            }
                            break ;
						case 'L' :
							band = -4 ; 						
							break ; 						
						case 'V' :
							band = -5 ; 
							break ;
						case 'R' :
							band = 1 ; 
							break ; 						
						case 'G' :
							band = 2 ; 
							break ; 						
						case 'B' :
							band = 3 ; 
							break ; 						
						case 'A' :
							band = 4 ; 
							break ; 						
						default :
						  if( LorlaRel.RTL.__Global.TryStrToInt( _band, out band ) )
						  {							
							if( band < 1 )
								band = -2147483647; 						
						   }
						   else
							band = -2147483647; 
						    break; 
				        }
				}
			}
			else
                band = 0 ; 
			int res;
			res = band ;
			return  res; 
		}
		/// <summary>
		/// Resolves layer and field to a variable and records it in hea. Returns false when an
		/// operand was not expected, the layer is unknown, or the field or band is invalid. Vector
		/// layers need an existing field of type Number or Float.
		/// </summary>
		internal static  bool addVariable( ref ParseState _ps
			, string _layer
			, string _field
			)
		{
			L8B    var = default(L8B );
			m8M    itm ; 			
			DRAROVEL_Layer    lay ; 			
			DRAROVEL_LayerVector    lv ; 			
			DRAROVEL_LayerPixel    lp ; 			
			DRAROVEL_FieldInfo    fld ; 			
			int    idx ;
			bool   res =  false ;
			if( _ps.last != y8s.DUMMY )
				return  false ; 			
			lay = _ps.fs.findLayer( _layer ) ; 			
			if( lay == null )
				return  res ; 
			if( lay.IsVector(  ) )
			{				
				// Vector variables are refused while hea is empty, so the target before '=' cannot
				// be a vector layer.
				if( _ps.fs.hea.Count == 0 )
					return res ; 				
				lv = lay as DRAROVEL_LayerVector ; 
				if( LorlaRel.RTL.__Global.IsStringEmpty( _field ) )
					return res ; 				idx = lv.FindField( _field ) ;
				if( idx < 0 )
					return res ; 				
				fld = lv.FieldInfo( idx ) ; 				
				if( !( ( fld.FieldType == DRAROVEL_FieldType.Number ) ||
					( fld.FieldType == DRAROVEL_FieldType.Float ) ) )
					return  false ; 				
				var.yi8 = true ; 				
				var.iiB = lv ; 				
				var.Xie = null ; 				
				var.rii = _field ; 				
				// The LINK item refers to the first matching hea entry, so repeated names share
				// one index and one ieD slot.
				idx = findVariable( ref _ps, var ) ;
				if( idx < 0 )
					idx = _ps.fs.hea.Count ; 				
				_ps.fs.hea.Add( var ) ; 				
				itm.Xi3 = y8s.LINK ; 				
				itm.lim = idx; 				
				_ps.fs.postfix.Add( itm ) ; 				
				_ps.last = y8s.LINK;
			}
			else
			{				
				lp = lay as DRAROVEL_LayerPixel; 				
				idx = parseBand( ref _ps, _field, lay.IsGrid(  ) ) ;
                // Bands above BandsCount are refused. Named negative bands are refused for grids,
                // and invalid band text is refused for every layer.
                if (idx == -2147483647)
					return  false; 				
				if( ( lp.IsGrid(  ) ) &&
					( idx < 0 ) )
					return  false; 				
				if( idx > lp.BandsCount )
					return  false; 				
				var.yi8 = false ; 				
				var.Xie = lp ; 				
				var.iiB = null ; 				
				// With no band given, a grid uses band 1 and another image layer is stored as band
				// 0.
				if( idx == 0 )
				{					
					if( lp.IsGrid(  ) )
						var.yiQ = 1 ; 
					else
						var.yiQ = 0 ; 
				}
				else
					var.yiQ = idx ; 				
				idx = findVariable( ref _ps, var ) ;
				if( idx < 0 )
				{
					idx = _ps.fs.hea.Count; 					
					_ps.fs.hea.Add( var ) ; 
				}
				// The first pixel variable is the assignment target. It is recorded in hea but not
				// emitted into postfix. Variables read after '=' are emitted as operands.
				if( _ps.state > 3 )
				{
					itm.Xi3 = y8s.VARIABLE ; 					
					itm.lim = idx ; 					
					_ps.fs.postfix.Add( itm ) ; 					
					_ps.last = y8s.VARIABLE ; 
				}
			}
			res = true ; 			
			return res ; 
		}
		/// <summary>
		/// Returns the index of the first Qe7 entry with the same layer, the same field or band,
		/// and the same function, or -1 when there is none.
		/// </summary>
		internal static  int findStatistic( ref ParseState _ps
			, K8e _stat
			)
		{			
			K8e    itm ; 			 int    i
				, found =  - 1 ; 			
			if( _stat.xiK )
			{
				for( i = 0 ; i <= _ps.fs.Qe7.Count - 1 ; i++ )
				{					
					itm = _ps.fs.Qe7[ i ] ; 					
					if( !itm.xiK )
						continue ; 					
					if( ( LorlaRel.RTL.__Global.CompareText( _stat.diz.Name , 
							itm.diz.Name ) == 0 ) &&
						( LorlaRel.RTL.__Global.CompareText( _stat.Seb , 
							itm.Seb ) == 0 ) &&
						( _stat.teV == itm.teV ) )
					{
						found = i ; 
						break ; 
					}
				}
			}
			else
			{
				for( i = 0 ; i <= _ps.fs.Qe7.Count - 1 ; i++ )
				{					
					itm = _ps.fs.Qe7[ i ] ; 					
					if( itm.xiK )
						continue ; 					
					if( ( LorlaRel.RTL.__Global.CompareText( _stat.oe5.Name , 
							itm.oe5.Name ) == 0 ) &&
						( _stat.xep == itm.xep ) &&
						( _stat.teV == itm.teV ) )
					{
						found = i; 
						break ; 
					}
				}
			}
			int res ; 
			res = found ; 
			return  res; 
		}
		/// <summary>
		/// Maps a name, matched with CompareText, to a statistic function and returns false for an
		/// unknown name. On failure _func holds the enum default.
		/// </summary>
		internal static  bool parseStatFunction( ref ParseState _ps
			, string _name
			, out DRAROVEL_StatisticalFunction _func 
			)
		{			
			bool res =  true ; 			
			_func = default( DRAROVEL_StatisticalFunction ) ;
			if( LorlaRel.RTL.__Global.CompareText( _name , "AVG" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Average ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "COUNT" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Count ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "COUNTNULL" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.CountMissings ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "MAX" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Max ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "MAJORITY" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Majority ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "MEDIAN" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Median ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "MIN" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Min ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "MINORITY" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Minority ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "RANGE" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Range ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "STDEV" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.StandardDeviation ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "SUM" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Sum ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "VARIANCE" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Variance ; 			
			else if( LorlaRel.RTL.__Global.CompareText( _name , "VARIETY" ) == 0 )
				_func = DRAROVEL_StatisticalFunction.Variety ; 
			else
				res = false ; 
			return  res; 
		}
		/// <summary>
		/// Records a statistic call in Qe7 and emits one STATIST operand. The checks follow
		/// addVariable: a vector field must exist and be numeric, and an image band must parse and
		/// lie within BandsCount.
		/// </summary>
		internal static  bool addStatistic( ref ParseState _ps
			, string _layer
			, string _field
			, DRAROVEL_StatisticalFunction _func
			)
		{
			K8e    stat = default(K8e );
			m8M    itm ; 			
			DRAROVEL_Layer    lay ; 			
			DRAROVEL_LayerVector    lv ; 			
			DRAROVEL_LayerPixel    lp ; 			
			DRAROVEL_FieldInfo    fld ; 			
			int    idx ;
			bool   res =  false ;
			if( _ps.last != y8s.DUMMY )
				return  false ; 			
			lay = _ps.fs.findLayer( _layer ) ; 			
			if( lay == null )
				return  res; 
			if( lay.IsVector(  ) )
			{				
				lv = lay as DRAROVEL_LayerVector ;
				if( LorlaRel.RTL.__Global.IsStringEmpty( _field ) )
					return res ; 				
				idx = lv.FindField( _field ) ; 
				if( idx < 0 )
					return res; 				
				fld = lv.FieldInfo( idx ) ; 				
				if( !( ( fld.FieldType == DRAROVEL_FieldType.Number ) ||
					( fld.FieldType == DRAROVEL_FieldType.Float ) ) )
					return false; 				
				stat.xiK = true ; 				
				stat.diz = lv ; 				
				stat.Seb = _field ; 				
				stat.teV = _func ; 				
				idx = findStatistic( ref _ps, stat ) ; 
				if( idx < 0 )
					idx = _ps.fs.Qe7.Count ; 				
				_ps.fs.Qe7.Add( stat ) ; 				
				itm.Xi3 = y8s.STATIST; 				
				itm.lim = idx ; 				
				_ps.fs.postfix.Add( itm ) ; 				
				_ps.last = y8s.STATIST ; 
			}
			else
			{				
				lp = lay as DRAROVEL_LayerPixel ; 				
				idx = parseBand( ref _ps, _field, lay.IsGrid(  ) ) ; 
				if( idx == -2147483647 )
					return  false ; 				
				if( ( lp.IsGrid(  ) ) && ( idx < 0 ) )
					return false;				
				if( idx > lp.BandsCount )
					return  false ; 				
				stat.xiK = false ; 				
				stat.oe5 = lp ; 				
				stat.teV = _func ; 				
				// Unlike addVariable, a non-grid image layer needs an explicit band here, and band
				// 0 is refused.
				if( idx == 0 )
					if( lp.IsGrid(  ) )
						stat.xep = 1 ; 
					else
						return  res ; 
				else
					stat.xep = idx ; 				
				// The STATIST item uses the index of the first matching entry, so the same call
				// written twice shares one ee2 slot.
				idx= findStatistic( ref _ps, stat ) ; 
				if( idx < 0 )
					idx = _ps.fs.Qe7.Count ; 				
				_ps.fs.Qe7.Add( stat ) ; 				
				itm.Xi3 = y8s.STATIST ; 				
				itm.lim = idx ; 				
				_ps.fs.postfix.Add( itm ) ; 				
				_ps.last = y8s.STATIST ; 
			}
			res = true ; 
			return  res; 
		}
		/// <summary>
		/// Resolves one operand token in a fixed order: a number (an integer, or "int.int" as a
		/// decimal), then the keywords PI, E, DIV, MOD, NOT, AND, OR and XOR, then a statistic
		/// function, then a registered function, and last a layer variable. Because keywords are
		/// checked first, a layer with one of those names cannot be used as an operand.
		/// </summary>
		internal static  bool parseToken( ref ParseState _ps
        	, string _name
        	, string _field
        	)
		{            
			int idx ;             
			float val ;             
			int num ; 			
			bool    known = true ; 			
			bool    res =  true; 			
			if( LorlaRel.RTL.__Global.TryStrToInt( _name, out num ) )
			{				
				// The whole token goes to DotStrToFloat, so "12" becomes the constant 12.
				if( ( ( _field != null)?_field.Length : 0 ) == 0 )
                {
                    val = (float) LorlaRel.RTL.__Global.DotStrToFloat( _name );
					pushConstant( ref _ps, val ) ; 
					return  res; 
				}				
				// The parts are joined with a dot, so "1" and "5" give 1.5. A non-numeric field
				// after a number is an error.
				if( LorlaRel.RTL.__Global.TryStrToInt( _field, out num ) )
				{					
					val = (float)LorlaRel.RTL.__Global.DotStrToFloat( _name + "." + _field) ;
					pushConstant( ref _ps, val ) ; 
					return  res; 
				}				
				res = false ; 				
				return  res; 
			}	
            // The keywords are compared by CompareText and either push a constant or act as
            // operators.
            if ( LorlaRel.RTL.__Global.CompareText( _name , "PI" ) == 0 )
            {
                pushConstant( ref _ps, (float) Math.PI );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , new string('E', 1) ) == 0 )
            {
                pushConstant( ref _ps, (float) Math.Exp( 1 ) );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "DIV" ) == 0 )
            {
                pushOperator( ref _ps, D8c.DIVT );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "MOD" ) == 0 )
            {
                pushOperator( ref _ps, D8c.MOD );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "NOT" ) == 0 )
            {
                pushOperator( ref _ps, D8c.NOT );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "AND" ) == 0 )
            {
                pushOperator( ref _ps, D8c.AND );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "OR" ) == 0 )
            {
                pushOperator( ref _ps, D8c.OR );
            }
            else if ( LorlaRel.RTL.__Global.CompareText( _name , "XOR" ) == 0 )
            {
                pushOperator( ref _ps, D8c.XOR );
            }
            else
            {				
				// skip lasts for one token. It is set when a ',' rewinds inside a statistic call,
				// so the re-read name bypasses the statistic check.
				if( _ps.skip )
					_ps.skip = false; 				
				else
				{
					// A statistic name switches the parser to state 6 and stores the function in
					// sfunc. The caller then requires '(' at once.
					if( parseStatFunction( ref _ps, 
						_name, 
						out _ps.sfunc ) )
					{
						_ps.state = 6 ; 
						return  res ; 
					}
				}				
				// A registry index of 0 or more makes the token a function call, and pushFunction
				// decides whether it is valid at this point.
				idx = LorlaRel.RENNORIX.__Global.uTf( ).Vem( _name ) ; 
				if( idx >= 0 )
                {
					if( !pushFunction( ref _ps, idx ) )
                    {
						res = false ; 
						return  res; 
					}
				}
				else
				{
					known = false ; 
				}
			}
			if( known )
				return  res; 
			// Anything not recognized above is treated as a layer reference.
			if( !addVariable( ref _ps, _name, _field ) )
				res = false ; 
			return  res; 
		}
		/// <summary>
		/// Looks up the function stored in the item and calls it with this instance. The float it
		/// returns goes on evalStack as a KONST.
		/// </summary>
		internal static  void callFunction( ref EvalState _es
			)
		{
			k8W    fnc ; 
			fnc = LorlaRel.RENNORIX.__Global.fO5[ LorlaRel.RTL.__Global.VarToInt32(_es.itm.lim) ] ; 
			_es.val.Xi3 = y8s.KONST ; 
			_es.val.lim = fnc.gK2j( _es.ft ) ; 
			_es.ft.evalStack.Push( _es.val ) ; 
		}
		/// <summary>
		/// Scratch values for Te1 and callFunction: the current postfix item, the result being
		/// built, and the owning instance.
		/// </summary>
		internal struct EvalState
        {
			public m8M itm ;
			public m8M val ;
			public Q8g ft ;
		}
		/// <summary>
		/// Shared between calculateStatistics and its helpers: the distinct layers gathered so far
		/// and the statistic being handled.
		/// </summary>
		internal struct StatState
        {
			public TList<DRAROVEL_Layer> llst ; 			public K8e stat ;
		}
		/// <summary>
		/// All scanning state of one seT call. It is passed by ref so that the static helpers can
		/// update it in place.
		/// </summary>
		internal struct ParseState
        {
			/// <summary>
			/// Current character; at the end position it is a space.
			/// </summary>
			public char c ; 
			/// <summary>
			/// Single-quote section open.
			/// </summary>
			public bool quot1 ; 
			/// <summary>
			/// Double-quote section open.
			/// </summary>
			public bool quot2 ; 
			/// <summary>
			/// First half of a two-character comparison, or DUMMY when none is pending.
			/// </summary>
			public D8c opr1 ; 
			/// <summary>
			/// Operator stack for the shunting-yard conversion, owned and freed by seT.
			/// </summary>
			public DRAROVEL_Stack<m8M> stack ; 
			public Q8g fs ; 
			/// <summary>
			/// Kind of the last emitted token. DUMMY means an operand is expected, and the other
			/// values mean an operand (or a closing parenthesis) was just completed.
			/// </summary>
			public y8s last ; 
			/// <summary>
			/// Characters of the token being read.
			/// </summary>
			public System.Text.StringBuilder sb ; 
			/// <summary>
			/// One-shot flag that stops parseToken from treating the next name as a statistic
			/// function.
			/// </summary>
			public bool skip ; 
			/// <summary>
			/// Statistic function found by parseToken, used when state 6 reaches ')'.
			/// </summary>
			public DRAROVEL_StatisticalFunction sfunc; 
			/// <summary>
			/// Current scanner state, from 0 to 6.
			/// </summary>
			public int state;
		}
	}
}
