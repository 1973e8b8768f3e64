using DRAROVEL_Object = LorlaRel.RTL.DRAROVEL_Object;
namespace LorlaRel.RENNORIX
{


    public class DRAROVEL_Tokenizer
        : DRAROVEL_Object
    {
        internal LorlaRel.RTL.TStrings
            /// <summary>
            /// Tokens found in string.
            /// </summary>
            tokens ;

        /// <summary>
        /// Find X.
        /// </summary>
        internal string
            findText
         ;

        /// <summary>
        /// Replace X.
        /// </summary>
        internal string
            replaceText
         ;

        /// <summary>
        /// Results index.
        /// </summary>
        internal int
            tokenIndex
         ;




        /// <summary>
        /// Strip quotes.
        /// </summary>
        /// <param name="_str">
        /// input string
        /// </param>
        /// <returns>
        /// fixed string
        /// </returns>
        internal string stripQuotes(

           string _str
        )
        {

            // Surrounding whitespace is trimmed before the quote checks, so " 'a' " is also
            // unquoted.
            int mode ;
            string res = LorlaRel.RTL.__Global.Trim( _str );


            // An empty string returns early, which keeps the res[0] access below valid.
            if ( LorlaRel.RTL.__Global.IsStringEmpty( res ) )
                return res;

            mode = 1 ;

            // When ExecuteEx has set replaceText, doubled quotes are only collapsed and no outer
            // quotes are removed, because ExecuteEx already excluded them.
            if ( !LorlaRel.RTL.__Global.IsStringEmpty( replaceText ) )
               res = LorlaRel.RTL.__Global.StringReplace( res,
                                           findText,
                                           replaceText,
                                           mode
                                         );
            else
                if ( res[0] == res[LorlaRel.RTL.__Global.StringLast( res )] )
                {
                    if ( res[0] == '\'' )
                    {
                        res = LorlaRel.RTL.__Global.Copy( res,
                                   1,
                                   LorlaRel.RTL.__Global.StringLast( res ) - 1
                            );

                               res = LorlaRel.RTL.__Global.StringReplace( res,
                                                           "''",
                                                           LorlaRel.RTL.__Global.StringOfChar( '\'', 1 ),
                                                           mode
                                                         );
    
                    }   
    
                else
                    if ( res[0]=='"' )
                    {
                        res = LorlaRel.RTL.__Global.Copy( res,
                                   1,
                                   LorlaRel.RTL.__Global.StringLast( res ) - 1
                            );

                               res = LorlaRel.RTL.__Global.StringReplace( res,
                                                           "\"\"",
                                                           LorlaRel.RTL.__Global.StringOfChar( '"', 1 ),
                                                           mode
                                                         );
    
                    }   
                }   

           return res;
}


        /// <summary>
        /// Move to first token.
        /// </summary>
        public void MoveFirst(
        )
        {

            tokenIndex = 0 ;
        }


        /// <summary>
        /// Check if end of results.
        /// </summary>
        /// <returns>
        /// true if eof; otherwise false;
        /// </returns>
        public bool Eof(
        )
        {

            // This is true for an empty list and for any index past the end. MoveNext never checks
            // the bound.
            bool result = tokenIndex >= tokens.Count ;
           return result;
        }


        /// <summary>
        /// Move to next token.
        /// </summary>
        public void MoveNext(
        )
        {

            tokenIndex ++;
        }


        /// <summary>
        /// Current token.
        /// </summary>
        /// <returns>
        /// token as string
        /// </returns>
        public string CurrentToken(
        )
        {

            string result ;


            // An index that is out of range, including a negative one set through CurrentIndex,
            // gives "" instead of throwing.
            if ( ( tokenIndex >= 0 ) && ( tokenIndex < tokens.Count ) )
               result = tokens[tokenIndex];
            else
               result = "";

           return result;
        }


       /// <summary>
       /// Current index of token.
       /// </summary>
       public int CurrentIndex{
          get{

             return tokenIndex ;
            }
          set{

             tokenIndex = value ;
            }
       }


       /// <summary>
       /// Tokens results.
       /// </summary>
       public LorlaRel.RTL.TStrings Result{
          get{

             return tokens ;
            }
       }



        /// <summary>
        /// doDestroy
        /// </summary>
        protected internal override void doDestroy(

        )
        {


            // FreeObject takes a ref and writes the cleared reference back into tokens.
            object al = tokens;
            LorlaRel.RTL.__Global.FreeObject( ref al );
            tokens = (LorlaRel.RTL.TStrings)(al);

            base.doDestroy();
}


        public DRAROVEL_Tokenizer()
        {
            // The list exists from construction, so Eof and CurrentToken work before any Execute.
            tokens = new LorlaRel.RTL.TStringList(
                                             );
            tokenIndex = 0;

        }

        
        /// <summary>
        /// Tokenize string.
        /// </summary>
        /// <param name="_str">
        /// string to tokenize
        /// </param>
        /// <param name="_delims">
        /// list of delimiters (chars or bytes.)
        /// </param>
        public void  Execute( string   _str,
                                  params char[] _delims
                                  )
        {DRAROVEL_Tokenizer _0=this;

           _0.Execute(
                      _str,
                      _delims,
                      false
                  );
}

        /// <summary>
        /// Tokenize string.
        /// </summary>
        /// <param name="_str">
        /// string to tokenize
        /// </param>
        /// <param name="_delims">
        /// list of delimiters (chars or bytes.)
        /// </param>
        /// <param name="_quotes">
        /// if true, quoted tokens can contain delimiters
        /// </param>
        public void  Execute( string   _str,
                                  char[] _delims,
                                  bool   _quotes
                                  )
        {

            bool mergeDelims = true;

               DRAROVEL_Tokenizer p = this;
               int            i ;          // scanning index
               int            j ;          // pattern starting location
               int            k ;          // starting token position
               int            l ;          // length

               bool         q ;          // true if delimiter found
               bool         m ;          // true if quoted argument
               bool         f ;

               char         ch ;


         
            // Clearing here lets the same tokenizer be reused. It also resets the cursor to the
            // first token.
            tokens.Clear(
                     );
            tokenIndex = 0;
         
            // With replaceText empty, stripQuotes removes one pair of outer quotes and undoubles
            // inner quotes instead of doing a plain find and replace.
            replaceText = "" ;
            findText =  "" ;
         
            k = 0 ;
            l = 0 ;

            m = false ;
            q = false ;


            string str  = LorlaRel.RTL.__Global.Trim(_str);
            for( i =  0 ;  i <= LorlaRel.RTL.__Global.StringLast(str) ;  ++i)
            {
                ch=str[i];
                // With _quotes set, each double quote toggles the quoted state, so a delimiter
                // between a pair of quotes stays inside the token.
                if (_quotes && (ch=='\"'))
                   m = !m ;
                  

                // q holds true only right after a delimiter, so the skip runs only between tokens.
                // Spaces and tabs inside a token are kept.
                if (q == mergeDelims)
                {
                   f = false ;
                   if (_delims != null)
                   {
                      for (j = 0; j < _delims.Length; j++)
                      {
                         // Space and tab are treated as merged separators only after a delimiter.
                         // A string with no delimiter list is never split.
                         if (ch==' ' || ch == '\t' || ch == _delims[j])
                         {
                            f = true;
                            break;
                         }
                      }
                   }
                  
                   if (f)
                      continue;
                }


                q=false;

                if (_delims != null)
                {
                   for (j = 0; j < _delims.Length; j++)
                   {
                      if(  ch  == _delims[j])
                      {
                         // Inside quotes the match is dropped, leaving q false, so the character
                         // is counted into the current token.
                         if (_quotes && m)
                            break ;
                         
                         q = true;
                         break;
                      }
                   }
                }
                  
                if (q)
                {
                   // l is zero after consecutive delimiters, so nothing is added for them.
                   if (l > 0)
                      tokens.Add(p.  stripQuotes(LorlaRel.RTL.__Global.Copy(
                              str, k, l ))  );

                   l = 0 ;
                }
                else
                {
                   if (l == 0)
                      k = i ;

                   ++l;
                }
            }
            // The last token has no closing delimiter and has to be flushed after the loop.
            if (l > 0)
               tokens.Add(p.  stripQuotes(LorlaRel.RTL.__Global.Copy(str, k, l ))  );
        }


        public void ExecuteEx( string   _str
        )
        {DRAROVEL_Tokenizer _0=this;

           _0.ExecuteEx(
                      _str,
                      ',',
                      '"'
                  );
}

        public void ExecuteEx( string   _str,
                                   char   _delim
        )
        {DRAROVEL_Tokenizer _0=this;

           _0.ExecuteEx(
                      _str,
                      _delim,
                      '"'
                  );
}

        /// <summary>
        /// Pick out tokens from _str and return them in the Result list.
        /// Tokens are spearated by the delimiter character in the _delim.
        /// Example is a first row from a CSV file:
        ///    "abc","""def""",100,,#
        ///    Returns following tokens:
        ///    abc
        ///   "def"
        ///    100
        ///    
        ///    #
        ///    Empty tokens are allowed when _str[i]=_str[i+1]. If the _str[0]==_str[Length-1],
        ///    initial and final delimiter is ignored (not recognized as producing an empty token).
        ///    
        ///    Strictly speaking:
        ///    
        ///    A token may be quoted, with the token surrounded by quotes.
        ///    A token may contain a delimiter if quoted.
        ///    A token may not contain a _quote.
        ///    If a token contains a _quote it must be quoted with double _quote, which is replaced
        ///    by single _quote. For example:
        ///    
        ///    abc  -> abc
        ///    "abc" -> abc
        ///    abcd,"aaa,bbb" -> abcd aaa,bbb
        ///    "ab,""cde""" -> "ab makes "cde"
        ///    abc "def -> error
        ///    "abc" def -> error
        ///    "ab"c"de" -> "ab cde
        /// </summary>
        /// <param name="_str">
        /// string to be parsed
        ///</param>
        /// <param name="_delim">
        /// delimiter (one character)
        ///</param>
        /// <param name="_quote">
        /// quote
        ///</param>
        public void  ExecuteEx( string   _str,
                                    char _delim,
                                    char _quote
                                ) {DRAROVEL_Tokenizer g = this;

            Data g1 ;

            int i ;
            string token ;


            g1 = new Data( ) ;


            g1._delim = _delim ;
            g1._str = _str;
            
            tokens.Clear(
                           ) ;
            tokenIndex = 0 ;

            // These let stripQuotes turn every doubled _quote back into one. For example, ab""c
            // becomes ab"c.
            replaceText = new string(_quote, 1)  ;                              /* _quote */
            findText = new string(_quote, 1) + new string(_quote,1) ;  /* _quote + _quote */
            
            /* preparation */
            g1.i = 0;
            g1.last = LorlaRel.RTL.__Global.StringLast( g1._str ) ;


            // Leading whitespace is skipped before the first token, and again before every
            // following token.
            skipWhite( ref g1 );

            while ( g1.i <= g1.last )
            {
                // A quoted token runs to the first _quote that is not doubled. Its delimiters and
                // whitespace are kept as they are.
                if (g1._str[g1.i] == _quote)
                {
                    ++(g1.i);
                    i = g1.i ;
                    bool gotQuoted = false ;
                        while ( g1.i <= g1.last )
                        {
                            if (g1._str[g1.i] != _quote)
                            {
                                ++(g1.i);
                                continue;
                            }
                            else if (g1.i < g1.last && g1._str[g1.i+1] == _quote )
                            {
                                g1.i += 2 ;
                                gotQuoted = true ;
                                continue;
                            }
                            else
                                break ;
                        }
                        // stripQuotes is applied only when a doubled quote was seen. A plain "abc"
                        // is copied as it stands, without being trimmed.
                        if (gotQuoted)
                            token = g.stripQuotes( LorlaRel.RTL.__Global.Copy( g1._str, i, (g1.i - i )) );
                        else
                            token = LorlaRel.RTL.__Global.Copy( g1._str, i, (g1.i - i ));
                        // This steps past the closing quote. If the string ended inside the
                        // quotes, the index already lies past the end.
                        ++(g1.i);
                      
                                   
                }
                else
                {
                    // An unquoted token runs to the next delimiter. Trailing whitespace is then
                    // cut off, but leading whitespace was skipped earlier.
                    i = g1.i ;
                    
                    while ( ( g1.i <= g1.last ) && ( g1._str[g1.i] != g1._delim ) )
                       ++(g1.i); 


                    // If the delimiter follows at once, this gives an empty token, which is how
                    // ",," yields "".
                    token = LorlaRel.RTL.__Global.Copy( g1._str,  i, cbTrimmedTokenEnd(ref g1, i) - i ) ;
                }

                tokens.Add( token ) ;

                skipWhite( ref g1 );
              
                // After a token, only a delimiter or the end of the string may follow.
                if (g1.i <= g1.last)
                {
                    if(g1._str[g1.i] == _delim)
                    {
                        i =  g1.i;
                        ++i;

                        // A delimiter as the last character still stands for one more, empty,
                        // field. For example, "a," gives a and "".
                        if(i > g1.last)
                           tokens.Add( "" ) ;

                        nextToken(ref g1);
                    }
                    else if(g1._delim != ' '){
                       tokens.Clear();
                       return;
                    }
                }
            }
}

        /// <summary>
        /// Scan state shared by the helpers, passed by ref so they can advance i. last is the index
        /// of the final character.
        /// </summary>
        internal struct Data
        {
            public char _delim ;
            public int  i;
            public int  last;
            public string _str;
        }
          
        /// <summary>
        /// Advances i past control and space characters. Characters 0 and above 127 always stop it.
        /// </summary>
        internal static  void skipWhite( ref Data g)
        {
            char ch;
            int i = g.i;
            // When tab is the delimiter, tab (9) is not treated as whitespace, so empty
            // tab-separated fields survive.
            if (g._delim!='\t')
            {
               while (true)
               {
                  if (i > g.last)
                     break;
                 
                  ch = g._str[i] ;
                  if (ch > 127)
                     break;
                 
                  if (ch < 1 || ch > 32)
                     break;
                 
                  ++i;
               }
            }
            else
            {
               while (true)
               {
                  if (i > g.last)
                     break;
                 
                  ch = g._str[i] ;
                 
                  if (ch > 127)
                     break;
                 
                  if (!((ch >= 1 && ch <= 8) || (ch >= 10 && ch <= 32)))
                     break;
                 
                  ++i;
               }
            }
           
            g.i = i;
        }

        /// <summary>
        /// The pre-increment steps over the delimiter itself, and the loop then skips the
        /// whitespace that follows it.
        /// </summary>
        internal static  void nextToken( ref Data g)
        {
            char ch;
            int i = g.i;
            if (g._delim != '\t')
            {
               while (true)
               {
                  ++i;
                  if (i > g.last)
                     break;

                  ch = g._str[i];

                  if (ch > 126)
                     break;

                  if (ch < 1 || ch > 32)
                     break;
               }
            }
            else
            {
               while (true)
               {
                  ++i;
                  if (i > g.last)
                     break;
                 
                  ch = g._str[i] ;
                 
                  if (ch > 127)
                     break;
                 
                  if (!((ch >= 1 && ch <= 8) || ( ch >= 10 && ch <= 32)))
                     break;
               }
            }
           
            g.i = i;
        }

        /// <summary>
        /// Returns the exclusive end of the token after walking back over trailing whitespace,
        /// never going below B. For example, "ab  " starting at B gives B+2. Tab (9) is never
        /// trimmed here.
        /// </summary>
        internal static  int cbTrimmedTokenEnd( ref Data g , int  B)
        {
            char ch;
            int  i = g.i;
            
            while (true)
            {
               if (i <= B)
                  break;
            
               ch = g._str[i-1];
               if (ch > 127)
                  break;
               else if (!((ch >= 1 && ch <= 8) || (ch >= 10 && ch <= 32)))
                  break;
               --i;
            }
            
            return i;
        }
    }


    public class DRAROVEL_PointList
        : LorlaRel.RTL.TObjectList<object> 
        
        {



        protected internal DRAROVEL_Point fget_Item(int _index)
        {

            DRAROVEL_Point result = (base[_index] as Internal.CLJ).i5Nu;
        

           return result ;
        }
    

        protected internal void fset_Item(int _index,  DRAROVEL_Point _val)
        {

            (base[_index] as Internal.CLJ).i5Nu =  _val ;
        }   

        /// <summary>
        /// Unconditionally empty and free all allocated space in the internal TList and
        /// all owned objects.
        /// </summary>
        protected internal override void Dispose(

        )
        {
            DRAROVEL_PointList p = this ;

        
            p. Clear() ;

       
            base.Dispose();
        }


        /// <summary>
        /// Add new element to collection.
        /// </summary>
        /// <param name="_val">
        /// value to add
        /// </param>
        /// <returns>
        /// index of the new element in the collection
        /// </returns>
        public int Add(

           DRAROVEL_Point _val
        )
        {

            int result = Add( new Internal.CLJ( _val ) );
           return result;
        }


        /// <summary>
        /// Insert an element into a specific position in the TList. Following items are
        /// bumped back one position.
        /// </summary>
        /// <param name="_index">
        /// position within the list (0 based)
        ///</param>
        /// <param name="_val">
        /// the value to insert
        /// </param>
        public void Insert(

           int    _index,
           DRAROVEL_Point _val
        )
        {

            Insert( _index,
                    new Internal.CLJ( _val )
                  );
        }   

        /// <summary>
        /// Access to item at specified coordinates. Index must be in a range [0 .. count-1].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_Point this[int _index]{
            get{
                DRAROVEL_PointList p = this ;


                return p. fget_Item(_index);
            }
            set{
                DRAROVEL_PointList p = this ;


                p. fset_Item( _index,  value ) ;
            }
        }

        public DRAROVEL_PointList() 
        {

        }

        public DRAROVEL_PointList(      bool _ownsobjects
                             ) : base(_ownsobjects) {

        }

 } 



    public class DRAROVEL_Point3DList
        : LorlaRel.RTL.TObjectList<object> 
        
        {



        protected internal DRAROVEL_Point3D fget_Item(int _index)
        {

            DRAROVEL_Point3D result = (base[_index] as Internal.Point3DListItem).o5NJ;
        

           return result ;
        }
    

        protected internal void fset_Item(int _index,  DRAROVEL_Point3D _val)
        {

            (base[_index] as Internal.Point3DListItem).o5NJ =  _val ;
        }   

        /// <summary>
        /// Unconditionally empty and free all allocated space in the internal TList and
        /// all owned objects.
        /// </summary>
        protected internal override void Dispose(

        )
        {
            DRAROVEL_Point3DList p = this ;

        
            p. Clear() ;

       
            base.Dispose();
        }


        /// <summary>
        /// Add new element to collection.
        /// </summary>
        /// <param name="_val">
        /// value to add
        /// </param>
        /// <returns>
        /// index of the new element in the collection
        /// </returns>
        public int Add(

           DRAROVEL_Point3D _val
        )
        {

            int result = Add( new Internal.Point3DListItem( _val ) );
           return result;
        }


        /// <summary>
        /// Insert an element into a specific position in the TList. Following items are
        /// bumped back one position.
        /// </summary>
        /// <param name="_index">
        /// position within the list (0 based)
        ///</param>
        /// <param name="_val">
        /// the value to insert
        /// </param>
        public void Insert(

           int    _index,
           DRAROVEL_Point3D _val
        )
        {

            Insert( _index,
                    new Internal.Point3DListItem( _val )
                  );
        }   

        /// <summary>
        /// Access to item at specified coordinates. Index must be in a range [0 .. count-1].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public DRAROVEL_Point3D this[int _index]{
            get{
                DRAROVEL_Point3DList p = this ;


                return p. fget_Item(_index);
            }
            set{
                DRAROVEL_Point3DList p = this ;


                p. fset_Item( _index,  value ) ;
            }
        }

        public DRAROVEL_Point3DList() 
        {

        }

        public DRAROVEL_Point3DList(      bool _ownsobjects
                             ) : base(_ownsobjects) {

        }

 } 



    public class DRAROVEL_VariantList
        : LorlaRel.RTL.TObjectList<object> 
        
        {



        protected internal object fget_Item(int _index)
        {

            object result = (base[_index] as Internal.VariantListItem).g5Nd;
        

           return result ;
        }
    

        protected internal void fset_Item(int _index,  object _val)
        {

            (base[_index] as Internal.VariantListItem).g5Nd =  _val ;
        }   

        /// <summary>
        /// Unconditionally empty and free all allocated space in the internal TList and
        /// all owned objects.
        /// </summary>
        protected internal override void Dispose(

        )
        {
            DRAROVEL_VariantList p = this ;

        
            p. Clear() ;

       
            base.Dispose();
        }


        /// <summary>
        /// Add new element to collection.
        /// </summary>
        /// <param name="_val">
        /// value to add
        /// </param>
        /// <returns>
        /// index of the new element in the collection
        /// </returns>
        public int Add(

           object _val
        )
        {

            int result = base.Add( new Internal.VariantListItem( _val ) );
           return result;
        }


        /// <summary>
        /// Insert an element into a specific position in the TList. Following items are
        /// bumped back one position.
        /// </summary>
        /// <param name="_index">
        /// position within the list (0 based)
        ///</param>
        /// <param name="_val">
        /// the value to insert
        /// </param>
        public void Insert(

           int    _index,
           object _val
        )
        {

            base.Insert( _index,
                    new Internal.VariantListItem( _val )
                  );
        }   

        /// <summary>
        /// SortArray collection.
        /// </summary>
        public void Sort() { 
            Sort( new LorlaRel.RTL.TListSortCompare (__Global.CompareByValue) );
        }

        /// <summary>
        /// Access to item at specified coordinates. Index must be in a range [0 .. count-1].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public object this[int _index]{
            get{
                DRAROVEL_VariantList p = this ;


                return p. fget_Item(_index);
            }
            set{
                DRAROVEL_VariantList p = this ;


                p. fset_Item( _index,  value ) ;
            }
        }

        public DRAROVEL_VariantList() 
        {

        }

        public DRAROVEL_VariantList(      bool _ownsobjects
                             ) : base(_ownsobjects) {

        }

 } 



    public class DRAROVEL_FieldList
        : LorlaRel.RTL.TObjectList<object> 
        
        {



        /// <summary>
        /// A missing field reads as Unassigned rather than raising, so callers cannot tell it apart
        /// from an unset value.
        /// </summary>
        protected internal object fget_Item(int _field)
        {DRAROVEL_FieldList _0=this;

            int i=0;

            object result;


            if (_0.  find(_field, ref i))
                result = (base[i] as Internal.FieldListItem).M5NG;
            else
                result = LorlaRel.RTL.__Global.Unassigned()  ;
        

           return result ;
        }
    

        protected internal void fset_Item(int _field,  object _val)
        {DRAROVEL_FieldList _0=this;

            int i=0;


            // A match updates the value in place. A missing field is inserted at the position find
            // returned, which keeps the list sorted by field id.
            if (_0.  find(_field, ref i))
                (base[i] as Internal.FieldListItem).M5NG = _val;
            else
            {
                // Setting an empty value on a missing field does not add an entry.
                if (LorlaRel.RTL.__Global.VarIsEmpty(_val))
                    return;
                
                Insert(i, new Internal.FieldListItem ( _field, _val ));
            }
        }   

        /// <summary>
        /// Binary search for an FID.
        /// </summary>
        /// <param name="_field">
        /// field identifier to search for
        /// </param>
        /// <param name="_index">
        /// found index
        /// </param>
        /// <returns>
        /// True if found, _index woll contain the FID index
        ///    False otherwise, _index will contain a place to insert
        /// </returns>
        protected internal bool find(         int _field,
                                       ref int _index
                                     )
        {DRAROVEL_FieldList _0=this;

           int lo;
           int hi;

           int i ;
           bool result ;
           

           result = false ;
           lo = 0;
           hi = _0. Count -1 ;
         
           while (lo <= hi)
           {
               i = ( lo + hi) >> 1;

               if ((base[i] as Internal.FieldListItem).c5Ny < _field)
                   lo = i + 1 ;
               else
               {
                   // On a match the search keeps going left, so it returns the first of any
                   // duplicate ids.
                   hi = i - 1 ;
                   if ((base[i] as Internal.FieldListItem).c5Ny == _field)
                   {
                       result = true ;
                       lo = i ;
                   }
               }
           }
           // When nothing is found, lo is the insertion point. For ids 2, 5, 9 and a search for 6,
           // it gives 2.
           _index = lo;

         
          return result;
        }
        


        /// <summary>
        /// Unconditionally empty and free all allocated space in the internal TList and
        /// all owned objects.
        /// </summary>
        protected internal override void Dispose(

        )
        {
            DRAROVEL_FieldList p = this ;

        
            p. Clear() ;

       
            base.Dispose();
        }


        /// <summary>
        /// Add new element to collection.
        /// </summary>
        /// <param name="_val">
        /// value to add
        /// </param>
        /// <returns>
        /// index of the new element in the collection
        /// </returns>
        public int Add(

           int    _field, 
           object _val
        )
        {

            int result = Add( new Internal.FieldListItem( _field, _val ) );
           return result;
        }


        /// <summary>
        /// Insert an element into a specific position in the TList. Following items are
        /// bumped back one position.
        /// </summary>
        /// <param name="_index">
        /// position within the list (0 based)
        ///</param>
        /// <param name="_val">
        /// the value to insert
        /// </param>
        public void Insert(

           int    _index,
           int    _field,
           object _val
        )
        {

            Insert( _index,
                    new Internal.FieldListItem( _field, _val )
                  );
        }   

        /// <summary>
        /// SortArray collection.
        /// </summary>
        public void Sort() { 
              Sort( new LorlaRel.RTL.TListSortCompare (__Global.CompareItems) );
        }

        /// <summary>
        /// Check if field exists.
        /// </summary>
        /// <param name="_field">
        /// field identifier
        /// </param>
        /// <returns>
        /// True if found
        /// </returns>
        public bool Exists(
           int _field
        )
        {DRAROVEL_FieldList _0=this;

            int idx=0;

            bool result = _0. find( _field, ref idx );


           return result ;
        }
   

        /// <summary>
        /// Copy all values from a list into current(clear the existing one first).
        /// </summary>
        /// <param name="_list">
        /// list to copy values from
        /// </param>
        public void CopyTo( DRAROVEL_FieldList _list)
        {DRAROVEL_FieldList _0=this;

            int i;


            // The target is cleared first and then filled in this list's order, so its sort order
            // is preserved.
            _list.Clear();
            
            for (i = 0; i < _0.Count; i++)
                _list.Add((base[i] as Internal.FieldListItem).c5Ny, (base[i] as Internal.FieldListItem).M5NG);
        }


        /// <summary>
        /// Access to item at specified coordinates. Index must be in a range [0 .. count-1].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public object this[int _field]{
            get{
                DRAROVEL_FieldList p = this ;


                return p. fget_Item(_field);
            }
            set{
                DRAROVEL_FieldList p = this ;


                p. fset_Item( _field,  value ) ;
            }
        }

        public DRAROVEL_FieldList() 
        {

        }

        public DRAROVEL_FieldList(      bool _ownsobjects
                             ) : base(_ownsobjects) {

        }

 } 



    public class DRAROVEL_Stack<T> : LorlaRel.RTL.TStack<T> {
        /// <summary>
        /// Assign contents from another stack.
        /// </summary>
        /// <param name="_source">
        /// Stack to copy
        /// </param>
        public void Assign( DRAROVEL_Stack<T> _source)
        {DRAROVEL_Stack<T> _0=this;

            T v ;


            _0.Clear() ;

            // ToArray lists the top element first. Reversing it makes the pushes rebuild the same
            // order, with the same top.
            T[] array = _source.ToArray(); 
            System.Array.Reverse(array);
            foreach ( T item in array)
            {
                v =  item ;
                _0.Push( v ); 
            };
        }

        /// <summary>
        /// Returns the top (last) element enqueued 
        /// </summary>
        /// <returns>
        /// top element or null if empty (and does not dequeue it)
        /// </returns>
        public T Top()
        {DRAROVEL_Stack<T> _0=this;


            T result ;
            
            // An empty stack gives default(T) here instead of throwing, as Peek would.
            if (_0. IsEmpty())
              result =  default(T) ;
            else
              result = Peek();
            

           return result ;
        }

        /// <summary>
        /// Dequeue the top (last) element
        /// </summary>
        /// <returns>
        /// top element or null if empty 
        /// </returns>
        public T Pop()
        {DRAROVEL_Stack<T> _0=this;

            T result ;
            
            // An empty stack gives default(T) instead of throwing, so a stored null or default
            // value cannot be told apart from an empty stack.
            if (_0. IsEmpty())
              result =  default(T) ;
            else
              result =  base.Pop();
            

           return result ;
        }

        /// <summary>
        /// Adds parameter to the beginning of the queue.
        /// </summary>
        /// <param name="_item">
        /// parameter to add
        /// </param>
        public void Push( T _item )
        {

          base.Push(  _item );
        }
              
        /// <summary>
        /// Check if collection is empty
        /// </summary>
        /// <returns>
        /// True if is empty.
        /// </returns>
        public bool IsEmpty()
        {
          
        bool result = Count == 0;
           return result;
        }

        /// <summary>
        /// Initializes a new instance of the DRAROVEL_Stack class.
        /// </summary>
         
        public DRAROVEL_Stack(System.Collections.Generic.IEnumerable<T> collection ) : base(collection) {

        }

        /// <summary>
        /// Initializes a new instance of the DRAROVEL_Stack class.
        /// </summary>
         
        public DRAROVEL_Stack(int capacity ) : base(capacity ) {

        }

        /// <summary>
        /// Initializes a new instance of the DRAROVEL_Stack class.
        /// </summary>
         
        public DRAROVEL_Stack( ) {

        }

    }


    /// <summary>
    /// Pairs keep their insertion order, and keys are not checked, so duplicates are allowed.
    /// </summary>
    public class DRAROVEL_KeyValueList<T, U> : System.Collections.Generic.List<System.Collections.Generic.KeyValuePair<T, U>>
        {
        internal System.Collections.Generic.KeyValuePair<T, U>
        getItem( int _index
        )
        {

            System.Collections.Generic.KeyValuePair<T, U> result = base[_index];
        

           return result ;
        }
    

        internal void setItem( int _index,
                            System.Collections.Generic.KeyValuePair<T, U> _val
        )
        {

            base[_index] =  _val ;
        }   
        

        /// <summary>
        /// Add new element to collection.
        /// </summary>
        /// <param name="_key">
        /// key to add
        /// </param>
        /// <param name="_value">
        /// value to add
        /// </param>
        public void Add(
           T _key,  U _value
        )
        {

            base.Add( 
                      new System.Collections.Generic.KeyValuePair<T, U> (
                          _key, _value
                                                 )
                    );
        }   

        public void Delete(
           int _index
        )
        {
            RemoveAt(_index);
        }   

        /// <summary>
        /// Access to item at specified coordinates. Index must be in a range [0 .. count-1].
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public new System.Collections.Generic.KeyValuePair<T, U> this[int _index]{
            get{
                DRAROVEL_KeyValueList<T, U> p = this ;


                return p. getItem(_index);
            }
            set{
                DRAROVEL_KeyValueList<T, U> p = this ;


                p. setItem( _index,  value ) ;
            }
        }

        public DRAROVEL_KeyValueList(System.Collections.Generic.IEnumerable<System.Collections.Generic.KeyValuePair<T, U>> collection
                     ) : base(collection ) {

        }

        public DRAROVEL_KeyValueList(int capacity
                             ) : base(capacity ) {

        }

        public DRAROVEL_KeyValueList( 
                             ) {

        }

    }


    public class DRAROVEL_PaintExceptionEventArgs
       : System.EventArgs
       {
          internal EGIS_PaintException
            exception;

          public DRAROVEL_PaintExceptionEventArgs( EGIS_PaintException _exception) 
          {

              exception = _exception;
          }

          public EGIS_PaintException Exception{
                get{
                   return exception;
                }
            }

       }


    /// <summary>
    /// Class containing information about shapefile field definition.
    /// </summary>
    public class DRAROVEL_FieldInfo
        : DRAROVEL_Object
    {
        /// <summary>
        /// Bits of flags, recomputed by checkFlags from the boolean state.
        /// </summary>
        private const int FLAG_WRITABLE = 1 ;
        private const int FLAG_SAVED    = 2 ;
        private const int FLAG_READONLY = 4 ;
        private const int FLAG_SAVEABLE = 8 ;

        internal bool
            deleted,
            saved
         ;

        /// <summary>
        /// Field type.
        /// </summary>
        internal DRAROVEL_FieldType
            fieldType
         ;

        /// <summary>
        /// Field name.
        /// </summary>
        internal string
            name
         ;

        /// <summary>
        /// Field width.
        /// </summary>
        internal int
            width
         ;

        /// <summary>
        /// Field decimal part.
        /// </summary>
        internal int
            decimalPart
         ;

        /// <summary>
        /// New field name.
        /// </summary>
        internal string
            newName
         ;

        /// <summary>
        /// New field width.
        /// </summary>
        internal int
            newWidth
         ;

        /// <summary>
        /// New field decimal part.
        /// </summary>
        internal int
            newDecimal
         ;

        /// <summary>
        /// New field binary file offset.
        /// </summary>
        internal int
            binary
         ;
        /// <summary>
        /// Field name as exported.
        /// </summary>
        internal string exportName;

        internal bool
        hidden,
        readOnly,
        fileFormat,
        temporary,
        isUID ;

        internal int
            flags
         ;

        internal object
           rules
         ;

        /// <summary>
        /// This must run after every state change to keep flags consistent. isUID never affects any
        /// bit. For example, a field that is only readOnly gets WRITABLE, READONLY and SAVEABLE
        /// (13).
        /// </summary>
        protected internal void checkFlags()
        {
            if(!temporary && !deleted && !fileFormat)
                flags |= FLAG_WRITABLE;
            else
                flags &= ~FLAG_WRITABLE;

            // SAVED additionally requires saved, on top of the conditions for WRITABLE.
            if (!temporary && !deleted && !fileFormat && saved)
                flags |= FLAG_SAVED;
            else
                flags &= ~FLAG_SAVED;
                
            // A file-format field is always read-only, whatever readOnly holds.
            if (readOnly || fileFormat)
                flags |= FLAG_READONLY;
            else
                flags &= ~FLAG_READONLY;
            
            if (!deleted && !hidden && !fileFormat)
                flags |= FLAG_SAVEABLE;
            else
                flags &= ~FLAG_SAVEABLE;

        }

        protected internal void fset_Deleted(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.deleted = _value ;
           p.checkFlags();
        }

        protected internal void fset_Saved(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.saved = _value ;
           p.checkFlags();
        }

        protected internal void fset_Hidden(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.hidden = _value ;
           p.checkFlags();
        }

        protected internal void fset_ReadOnly(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.readOnly = _value ;
           p.checkFlags();
        }
            

        protected internal void fset_FileFormat(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.fileFormat = _value ;
           p.checkFlags();
        }
            

        protected internal void fset_Temporary(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.temporary = _value ;
           p.checkFlags();
        }

        protected internal void fset_IsUID(bool _value              )
        {

           DRAROVEL_FieldInfo p=this;
            this.isUID = _value ;
           p.checkFlags();
        }


        protected internal override void doDestroy(        )
        {


            // rules is owned by this field and is freed with it.
            if (rules!= null)
            {
                object al3 = rules;
                LorlaRel.RTL.__Global.FreeObject( ref al3 );
                rules = (object)(al3);
            }

            base.doDestroy();
}

        public DRAROVEL_FieldInfo(
        )
        {
            // flags starts as 0 and stays so until a setter calls checkFlags, even though the
            // all-false state would give WRITABLE and SAVEABLE.
            flags =  0 ;
            rules = null;
        }

        /// <summary>
        /// If this field is loaded from physical binary storage, this value will be set to
        /// True if the field is marked as deleted.
        /// Can be read and written
        /// </summary>
        public bool Deleted{
            get{
                return deleted ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                p. fset_Deleted(  value );
            }
        }
            
        /// <summary>
        /// If this field is loaded from physical binary storage, this value will be set to
        /// True if the field is saved to the physical storage.
        /// Can be read and written
        /// </summary>
        public bool Saved{
            get{
                return saved ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                p. fset_Saved(  value );
            }
        }
            
        /// <summary>
        /// Field type.
        /// </summary>
        public DRAROVEL_FieldType FieldType{
                get {
                   return fieldType;
                }
                set {
                    fieldType =  value ;
                }
            }

        /// <summary>
        /// Field name.
        /// </summary>
        public string Name{
                get {
                   return name;
                }
                set {
                    name =  value ;
                }
            }

        /// <summary>
        /// Field width.
        /// </summary>
        public int Width{
                get {
                   return width;
                }
                set {
                    width =  value ;
                }
            }

        /// <summary>
        /// Field decimal part.
        /// </summary>
        public int Decimal{
                get {
                   return decimalPart;
                }
                set {
                    decimalPart =  value ;
                }
            }

        /// <summary>
        /// New field name.
        /// </summary>
        public string NewName{
                get {
                   return newName;
                }
                set {
                    newName =  value ;
                }
            }

        /// <summary>
        /// New field width.
        /// </summary>
        public int NewWidth{
                get {
                   return newWidth;
                }
                set {
                    newWidth =  value ;
                }
            }

        /// <summary>
        /// New field decimal part.
        /// </summary>
        public int NewDecimal{
                get {
                   return newDecimal;
                }
                set {
                    newDecimal =  value ;
                }
            }

        /// <summary>
        /// New field binary file offset.
        /// </summary>
        public int Binary{
                get {
                   return binary;
                }
                set {
                    binary =  value ;
                }
            }

        /// <summary>
        /// Field name as exported.
        /// </summary>
        public string ExportName{
                get {
                    return exportName;
                }
                set {
                    exportName =  value ;
                }
            }


        /// <summary>
        /// If True, field will be not visible but concrete layer driver can decide.
        /// Can be read and written
        /// </summary>
        public bool Hidden{
            get{
                return hidden ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                hidden = value ;
                p. checkFlags();
            }
        }

        /// <summary>
        /// If True, the field cannot be modified. HoverChild DRAROVEL_FieldInfo.Saved property
        /// as it will affect physical saving of the field.
        /// Can be read and written
        /// </summary>
        public bool ReadOnly{
            get{
                return readOnly ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                readOnly = value ;
                p.checkFlags();
            }
        }
            
        /// <summary>
        /// If True, this fields is a special file format defined field. Such fields cannot be
        /// deleted nor renamed. Additionally, they are marked as read-only.
        /// Can be read and written
        /// </summary>
        public bool FileFormat{
            get{
                return fileFormat ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                fileFormat = value ;
                p.checkFlags();
            }
        }
            
        /// <summary>
        /// If True this field is temporary. Such field is designed to store some temporary data in the
        /// layer and its demise with the layer. Cannot be changed or saved.
        /// Can be read and written
        /// </summary>
        public bool Temporary{
            get{
                return temporary ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                temporary = value ;
                p.checkFlags();
            }
        }
            
        /// <summary>
        /// True if this field is internal ID field. For shapefiles it would a RecordID.
        /// </summary>
        public bool IsUID{
            get{
                return isUID ;
            }
            set{
                DRAROVEL_FieldInfo p=this;


                isUID = value ;
                p.checkFlags();
            }
        }

        /// <summary>
        /// Flags of the field - informations such as readonly, saveable, writeable.
        /// </summary>
        public int Flags{
                get {
                   return flags;
                }
            }

        /// <summary>
        /// Field rules.
        /// </summary>
        public object Rules{
                get {
                   return rules;
                }
                set {
                    rules = value  ;
                }
            }
    }





    /// <summary>
    /// Texture coordinates for a set of DRAROVEL_Materials.
    /// </summary>
    public class DRAROVEL_Textures
        {
        /// <summary>
        /// partOffsets counts whole texture coordinates per part. coords holds
        /// numTextures*dimension floats.
        /// </summary>
        internal int numTextures;
        internal int numParts;
        internal int dimension;
        internal int[] partOffsets;
        internal float[] coords;
        internal int numCoords ;
        /// <summary>
        /// Assign.
        /// </summary>
        /// <param name="_textures">
        /// source
        /// </param>
        public void Assign( DRAROVEL_Textures _textures)
        {


            // The arrays are shared, not copied, so later writes through either object affect
            // both.
            this.numTextures = _textures.numTextures ;
            this.numParts = _textures.numParts ;
            this.dimension = _textures.dimension ;
            this.partOffsets = _textures.partOffsets ;
            this.coords = _textures.coords ;
            this.numCoords = _textures.numCoords ;
        }

        /// <summary>
        /// Resize texture coordinate arrays.
        /// </summary>
        /// <param name="_numParts">
        /// number of parts
        /// </param>
        /// <param name="_numTextures">
        /// total number of texture coordinates
        /// </param>
        /// <param name="_numDimension">
        /// texture coordinate dimension
        /// </param>
        public void  Resize  ( int _numParts,
                                   int _numTextures,
                                   int _numDimension
                                 ) 
        {
                this.numTextures = _numTextures;
                this.dimension = _numDimension;
                this.numParts = _numParts;
                
                // For example, 4 texture coordinates of dimension 2 give 8 floats.
                this.numCoords = _numTextures * _numDimension;
                
                // Array.Resize keeps existing values up to the new length and zero-fills the rest.
                System.Array.Resize<int> (ref this.partOffsets, _numParts ); 
                System.Array.Resize<float> (ref this.coords, this.numCoords ); 
            }
            
        /// <summary>
        /// Get part size of texture coordinates.
        /// </summary>
        /// <param name="_part">
        /// part index
        /// </param>
        /// <returns>
        /// part size
        /// </returns>
        public int GetPartSize( int  _part ) 
        {
                    int result = 0;
                          
                    if (_part >=0) 
                    {
                    // A part's size is the gap to the next offset. For the last part it is the gap
                    // to numTextures. For example, offsets 0,3 with numTextures 5 give sizes 3 and
                    // 2. Out-of-range parts give 0.
                    if ( ( _part < this.numParts - 1))
                    result = this.partOffsets[_part + 1] - this.partOffsets[_part];
                    else if (_part == this.numParts - 1)
                    result = this.numTextures - this.partOffsets[_part];
                    }
                    
                return result;
            }
            
        /// <summary>
        /// Set part texture coordinates offset.
        /// </summary>
        /// <param name="_part">
        /// part index
        /// </param>
        /// <param name="_offset">
        /// offset
        /// </param>
        public void  SetPartOffset  ( int _part,
                                          int _offset
                                        ) 
        {
                    if (_part >= 0 && _part < this.numParts)
                    this.partOffsets[_part] = _offset;
            }
            
        /// <summary>
        /// Get texture coordinate.
        /// </summary>
        /// <param name="_part">
        /// part index
        /// </param>
        /// <param name="_index">
        /// texture coord index
        /// </param>
        /// <returns>
        /// texture coordinate
        /// </returns>
        public float GetTextureCoord(
                                      int _part,
                                      int _index
                                     ) 
        {
                    int offset;
                    float result;
                    
                    if (_index >= 0 && _index < this.numCoords && _part >=0 && _part < this.numParts) 
                    {
                    // The part offset is scaled by dimension to reach floats. For example, offset
                    // 3 with dimension 2 and _index 1 reads coords[7]. _index is a float index
                    // within the part.
                    offset = this.partOffsets[_part] * this.dimension + _index;
                    if (offset < this.numCoords)
                    result = this.coords[offset];
                    else
                    result = 0f;
                    }
                    else
                    result = 0f;
            

                return result;
            }
            
        /// <summary>
        /// Set texture coordinate.
        /// </summary>
        /// <param name="_index">
        /// index
        /// </param>
        /// <param name="_texture">
        /// texture coordinate
        /// </param>
        public void  SetTextureCoord(
                                         int _index,
                                         float _texture
                                        ) 
        {
                    // _index is an absolute float index into coords, not relative to a part.
                    // Out-of-range writes are ignored.
                    if (_index >= 0 && _index < this.numCoords)
                    this.coords[_index] = _texture;
            }
            
        /// <summary>
        /// Read-only. Texture coordinate dimension.
        /// </summary>
        public int TextureDimension {
            get {
                   return this.dimension;
            }
        }

        /// <summary>
        /// Read-only. Number of parts.
        /// </summary>
        public int NumParts {
            get {
                   return this.numParts;
            }
        }


        public DRAROVEL_Textures()
        {

        }

    }

    /// <summary>
    /// Materials for a single shape.
    /// </summary>
    public class DRAROVEL_Materials
        {
        internal int numMaterials;
        internal DRAROVEL_CompressionType compressionType;
        internal DRAROVEL_Material[] materials  ;

        protected internal void fset_Material( int _index,  DRAROVEL_Material _material
                                         )
        {

            // Out-of-range writes are silently ignored.
            if (_index >= 0 && _index < this.numMaterials)
                this.materials[_index] = _material;
        }

        protected internal DRAROVEL_Material fget_Material( int _index
                                     )
        {

            DRAROVEL_Material result = default (DRAROVEL_Material);
            
            // An out-of-range index gives the default material instead of throwing.
            if (_index >= 0 && _index < this.numMaterials)
                result = this.materials[_index];
            

           return result;
        }

        /// <summary>
        /// Assign.
        /// </summary>
        /// <param name="_materials">
        /// source
        /// </param>
        public void Assign( DRAROVEL_Materials _materials)
        {


            this.numMaterials = _materials.numMaterials ;
            this.compressionType = _materials.compressionType ;
            // The array is shared with the source, not copied.
            this.materials = _materials.materials ;
        }

        /// <summary>
        /// Resize material arrays.
        /// </summary>
        /// <param name="_numMaterials">
        /// number of materials
        /// </param>
        public void  Resize( int _numMaterials
                                )
        {

                // Existing materials are kept up to the new size.
                System.Array.Resize<DRAROVEL_Material> (ref this.materials, _numMaterials ); 
                this.numMaterials = _numMaterials;
            }
            
        /// <summary>
        /// The number of materials contain in the model
        /// </summary>
        public int NumMaterials{
                get {
                   return this.numMaterials;
                }
            }
            
            
        /// <summary>
        /// Access material by index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Material")]
        public DRAROVEL_Material this[int _index]{
            get{
                DRAROVEL_Materials p = this ;


                return p. fget_Material(_index);
            }
            set{
                DRAROVEL_Materials p = this ;


                p. fset_Material(
                _index,
                value
              );
            }
        }

        /// <summary>
        /// Compression type.
        /// </summary>
        public DRAROVEL_CompressionType CompressionType {
            get {
                   return this.compressionType;
                }
                set {
                    this.compressionType =  value ;
                }
            }

        public DRAROVEL_Materials()
        {

        }

    }

    /// <summary>
    /// Normals for a single shape
    /// </summary>
    public class DRAROVEL_Normals
        {
        internal DRAROVEL_SingleVector[] normals;
        internal int numNormals;
        protected internal DRAROVEL_SingleVector  fget_Normal(int _index
                                      )
        {

            DRAROVEL_SingleVector result ;
            
            // An out-of-range index gives the unit vector (0,0,1) instead of throwing.
            if (_index >= 0 && _index < this.numNormals)
                result = this.normals[_index];
            else
                result = __Global.GisSingleVector(
               
              0f,
               
              0f,
               
              1f
              
                      );
            

           return result;
        }

        protected internal void fset_Normal( int _index,  DRAROVEL_SingleVector _normal
                                      )
        {

            // Out-of-range writes are silently ignored.
            if (_index >= 0 && _index < this.numNormals)
                this.normals[_index] = _normal;
        }

        /// <summary>
        /// Assign.
        /// </summary>
        /// <param name="_normals">
        /// source
        /// </param>
        public void Assign( DRAROVEL_Normals _normals)
        {


            this.numNormals = _normals.numNormals ;
            // The array is shared with the source, not copied.
            this.normals = _normals.normals ;
        }

        /// <summary>
        /// Resize normal arrays.
        /// </summary>
        /// <param name="_size">
        /// size of array
        /// </param>
        public void  Resize( int _size
                               )
        {

                // Existing normals are kept. New slots are zero vectors, not (0,0,1).
                System.Array.Resize<DRAROVEL_SingleVector> (ref this.normals, _size ); 
                this.numNormals = _size;
            }

        /// <summary>
        /// Number of normals.
        /// </summary>
        public int NumNormals {
            get {
                   return this.numNormals;
                }
        }


        /// <summary>
        /// Access normal by index.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Normal")]
        public DRAROVEL_SingleVector this[int _index]{
            get{
                DRAROVEL_Normals p = this ;


                return p. fget_Normal(_index);
            }
            set{
                DRAROVEL_Normals p = this ;


                p. fset_Normal(
                _index,
                value
              );
            }
        }

        public DRAROVEL_Normals()
        {

        }
    }
}
