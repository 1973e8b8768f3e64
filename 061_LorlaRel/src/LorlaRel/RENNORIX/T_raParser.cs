/*
 * Turns an assignment expression into a reverse Polish list of items and evaluates that list as
 * single-precision floats. Parse reads the expression one character at a time through a small
 * state machine. It reads a target layer reference before '=', then operands, operators, brackets,
 * functions and statistic calls, using a shunting-yard operator stack whose precedence and
 * associativity come from the static helpers. Each layer reference becomes an index into Variables
 * and each statistic call an index into Statistics. A successful Parse sizes Values and fills
 * StatValues through prepStats. Evaluate then walks oRPN with a fresh operand stack, reading
 * operand values from Values at each variable's index, and returns NaN until a Parse has
 * succeeded.
 */
using LorlaRel.RTL;
using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Text;

namespace LorlaRel.RENNORIX {
//
// Represents a parser for the expression engine.
//
public class T_raParser : DRAROVEL_Object {
    #region declarations...

    /// <summary>
    /// Output of Parse: operands, function items and operators in reverse Polish order, read front
    /// to back by Evaluate. Operand items hold either a number or an index into Variables or
    /// Statistics.
    /// </summary>
    internal TList<T_raItem> /*oRPN*/ oRPN;
    /// <summary>
    /// Created in the constructor and released in doDestroy together with the other lists the
    /// parser owns.
    /// </summary>
    internal DRAROVEL_Stack<T_raItem> /*oOperators*/ oOperators;
    /// <summary>
    /// Layers the expression may name, supplied by the caller; findLayer searches it by position,
    /// paired with oAliases.
    /// </summary>
    internal TList<DRAROVEL_Layer> /*oLayers*/ oLayers;
    /// <summary>
    /// Aliases parallel to oLayers: entry i names layer i whenever bAliases is set.
    /// </summary>
    internal TList<string> /*oAliases*/ oAliases;
    /// <summary>
    /// True when at least one alias is non-empty; findLayer then compares only against aliases and
    /// no longer against layer names.
    /// </summary>
    internal bool /*bAliases*/ bAliases;
    /// <summary>
    /// Cleared at the start of each Parse and set only at its end after every check passed;
    /// Evaluate returns NaN while it is false.
    /// </summary>
    internal bool /*bReady*/ bReady;
    /// <summary>
    /// Operand stack for Evaluate and Pop; it is created at the start of each Evaluate and freed
    /// when Evaluate ends, so Pop works only while an evaluation is running.
    /// </summary>
    internal DRAROVEL_Stack<T_raItem> /*oStack*/ oStack;

    /// <summary>
    ///   Variables used by the expression.
    /// </summary>
    public TList<T_raVariable> Variables;
    /// <summary>
    ///   Statistics used by the expression.
    /// </summary>
    public TList<T_raStatistic> Statistics;
    /// <summary>
    ///   Current values of the variables.
    /// </summary>
    public float[] Values;
    /// <summary>
    ///   Calculated values of the statistics.
    /// </summary>
    public float[] StatValues;

    #endregion //declarations...

    #region private...

    /// <summary>
    /// Returns the first layer whose alias, when aliases are in use, or whose name compares equal
    /// to _name by CompareText, or null when none matches. With aliases in use the loop indexes
    /// oAliases by layer position, so it relies on an alias entry existing for every layer.
    /// </summary>
    internal DRAROVEL_Layer findLayer( String _name ) {
        DRAROVEL_Layer result;
        int i;
        String name;

        result = null;
        for (i = 0; i <= oLayers.Count - 1; i++) {
            if (bAliases) {
                name = oAliases[i];
            }
            else {
                name = oLayers[i].Name;
            }

            if (LorlaRel.RTL.__Global.CompareText(name, _name) == 0) {
                result = oLayers[i];
                break;
            }
        }
        return result;
    }
   #endregion //priv.
    #region protected...

    /// <summary>
    /// Computes the value of every statistic the last Parse found and stores it in StatValues at
    /// that statistic's index. It first registers each statistic with its layer's Statistics
    /// object, listing each distinct layer once in a.llst. It then calls Calculate once per listed
    /// layer and only afterwards reads each result back with Get. For example, AVG and MAX on the
    /// same layer put that layer in llst once and trigger a single Calculate.
    /// </summary>
    internal void prepStats()
    {                                                                                  
        DRAROVEL_RaParserArgs a;
        DRAROVEL_StatisticsLayerResult res;
        object objectLlst;

        a = default(DRAROVEL_RaParserArgs);

        // With no statistics nothing is computed, and StatValues keeps whatever it held before.
        if (Statistics.Count == 0) return;

        // Array.Resize keeps existing elements and zero-fills new ones, so StatValues has one slot
        // per statistic, indexed like Statistics.
        System.Array.Resize<float>(ref this.StatValues, Statistics.Count);

        // Temporary list of layers already seen; the finally block frees it whether or not
        // registration or Calculate throws.
        a.llst = new TList<DRAROVEL_Layer>();
        try
        {
            for (int i = 0; i <= Statistics.Count - 1; i++)
            {
                a.stat = Statistics[i];

                if (a.stat.IsVector)
                {
                    // findVector matches by layer name, so a layer enters llst only the first time
                    // a statistic refers to it; the raster branch below works the same way.
                    if (!findVector(ref a, a.stat.Vector))
                        a.llst.Add(a.stat.Vector);
                }
                else
                {
                    if (!findVector(ref a, a.stat.Pixel))
                        a.llst.Add(a.stat.Pixel);
                }
                // Every statistic is registered, even when its layer is already listed, because
                // each asks for its own field or band and function.
                addStats(ref a, a.stat);
            }

            // Calculate must stay after the registration loop so each layer computes all of its
            // requested statistics in one run.
            for (int i = 0; i <= a.llst.Count - 1; i++)
            {
                a.llst[i].Statistics.Calculate();
            }
        }
        finally
        {
            // FreeObject takes the list through an object local by reference, and the result is
            // written back into a.llst.
            objectLlst = a.llst; LorlaRel.RTL.__Global.FreeObject(ref objectLlst); a.llst = (TList<DRAROVEL_Layer>)objectLlst;
        }

        // Results are read only after Calculate has run for every layer.
        for (int i = 0; i <= Statistics.Count - 1; i++)
        {
            a.stat = Statistics[i];
            
            if (a.stat.IsVector)
            {
                // A vector statistic is keyed by its field name.
                res = a.stat.Vector.Statistics.Get(a.stat.Field);
            }
            else
            {
                // A raster statistic is keyed by the band key from getIndex, the same key addStats
                // used to register it, so both calls must keep using getIndex.
                res = a.stat.Pixel.Statistics.Get(getIndex(ref a, a.stat.Band, a.stat.Pixel.IsGrid()));
            }

            // Each function reads its own member of the result. Counts are multiplied by 1.0
            // before the float cast, while Majority and Minority go through VarToSingle instead of
            // a direct cast.
            switch (a.stat.Func)
            {
               case DRAROVEL_StatisticalFunction.Average :
                 this.StatValues[i] = (float)res.Average.Value ;
                 break;
               case DRAROVEL_StatisticalFunction.Count :
                 this.StatValues[i] = (float)(1.0 * res.Count.Value) ;
                 break;
               case DRAROVEL_StatisticalFunction.CountMissings :
                 this.StatValues[i] = (float)(1.0 * res.CountMissings.Value) ;
                 break;
               case DRAROVEL_StatisticalFunction.Max :
                 this.StatValues[i] = (float)res.Max.Value ;
                 break;
               case DRAROVEL_StatisticalFunction.Majority :
                  this.StatValues[i] = LorlaRel.RTL.__Global.VarToSingle( res.Majority.Value ) ;
                 break;
               case DRAROVEL_StatisticalFunction.Median :
                 this.StatValues[i] = (float)res.Median.Value ;
                 break;
               case DRAROVEL_StatisticalFunction.Min :
                 this.StatValues[i] = (float)res.Min.Value ;
                 break;
               case DRAROVEL_StatisticalFunction.Minority :
                 this.StatValues[i] = LorlaRel.RTL.__Global.VarToSingle( res.Minority.Value );
                 break;
               case DRAROVEL_StatisticalFunction.Range :
                 this.StatValues[i] = (float)res.Range.Value;
                 break;
               case DRAROVEL_StatisticalFunction.StandardDeviation :
                 this.StatValues[i] = (float)res.StandardDeviation.Value ;
                 break;
               case DRAROVEL_StatisticalFunction.Sum :
                 this.StatValues[i] = (float)res.Sum.Value;
                 break;
               case DRAROVEL_StatisticalFunction.Variance :  
                 this.StatValues[i] = (float)res.Variance.Value;
                 break;
               case DRAROVEL_StatisticalFunction.Variety :
                 this.StatValues[i] = (float)(1.0 * res.Variety.Value) ;
                 break;
               // A function not listed here leaves StatValues[i] unchanged, which is zero for a
               // slot that is new to the array.
               default : break;
            }
        }
    }

    #endregion //protected

    #region public...

        /// <summary>
        ///   DRAROVEL_RaParser
        /// </summary>
        /// <param name="_layers">
        ///  list of layers
        /// </param>
        /// <param name="_aliases">
        ///  list of aliases for layers
        /// </param>
        public T_raParser( TList<DRAROVEL_Layer> _layers, TList<String> _aliases )
        {
            // Stores references to the caller's lists; the parser uses them for its whole life and
            // does not free them in doDestroy.
            this.oLayers = _layers ;
            this.oAliases = _aliases ;

            this.bAliases = false;
            // A single non-empty alias is enough to switch matching to aliases for every layer.
            for (int i = 0; i <= oAliases.Count - 1; i++)
            {
                if (LorlaRel.RTL.__Global.IsStringEmpty(oAliases[i])) continue;
                bAliases = true;
                break;
            }

            // Values and StatValues stay null until a successful Parse resizes them.
            oRPN = new TList<T_raItem>();
            oOperators = new DRAROVEL_Stack<T_raItem>();
            Variables = new TList<T_raVariable>();
            Statistics = new TList<T_raStatistic>();

            bReady = false;
        }

        /// <inheritdoc/>
        protected override internal void doDestroy()
        {
            // Frees the lists the parser created. oLayers and oAliases came from the caller and
            // are left alone.
            object objectValue;

            // Each FreeObject call takes the field through an object local by reference and writes
            // the result back into the typed field.
            objectValue = oRPN; LorlaRel.RTL.__Global.FreeObject(ref objectValue); oRPN = (TList<T_raItem>)objectValue;
            objectValue = oOperators; LorlaRel.RTL.__Global.FreeObject(ref objectValue); oOperators = (DRAROVEL_Stack<T_raItem>)objectValue;
            objectValue = Variables; LorlaRel.RTL.__Global.FreeObject(ref objectValue); Variables = (TList<T_raVariable>)objectValue;
            objectValue = Statistics; LorlaRel.RTL.__Global.FreeObject(ref objectValue); Statistics = (TList<T_raStatistic>)objectValue;

            // Base cleanup runs last, after the owned lists are released.
            base.doDestroy();
        }

        /// <summary>
        ///  Parse an expression.
        /// </summary>
        /// <param name="_expression">
        ///  numerical expression based on selected layers and their operators
        /// </param>
        /// <returns>
        ///  index of place where error occured or -1 if OK
        /// </returns>
        public int Parse( string _expression ) {
            // Builds oRPN and Variables from _expression. The states are: 0 skips leading white
            // space and starts the target name, 1 reads that name, 2 reads the part after its dot,
            // 3 waits for '=', 4 expects an operand or operator, 5 collects a word or number, and
            // 6 collects the argument of a statistic call. Returns -1 on success. Otherwise it
            // returns the index where scanning stopped, which equals len when the error shows only
            // after the whole string was read.
            T_raParserArgs a;
            int i, len, pos ;
            string sleft ;
            string sright;
            T_raOperatorType opr1;
            int tmp;
            bool bCient;
            bool failed;
            object objectValue;

            // a carries the scanner state shared with the static helpers; they take it by ref, so
            // their changes to state, last, opr1, sb and the stack reach this loop.
            a = default(T_raParserArgs);
            a.parser = this;
            sleft = null ;
            pos = -1;
            // Each parse starts from an empty output list and no variables, and is not ready until
            // every check below passes.
            this.oRPN.Clear();
            this.Variables.Clear();
            this.bReady = false;
            i = 0 ;
            tmp = 0;
            a.state = 0;
            bCient = false;
            failed = false;
            // sb collects the current word or number, and stack is the shunting-yard operator
            // stack; both are freed in the finally block.
            a.sb = new System.Text.StringBuilder() ;
            a.stack = new DRAROVEL_Stack<T_raItem>();
            
            // The loop reads _expression at every index below len.
            len = LorlaRel.RTL.__Global.StringLast(_expression) + 1;
            a.opr1 = T_raOperatorType.raNULL;
            // Starting with last set to raOperator lets the first operand pass the checks that
            // require an operator before an operand, and makes an expression with no operand fail
            // at the end.
            a.last = T_raItemType.raOperator; // no prev state
            a.skip = false;
            try {
            // i starts at -1 because the loop increments it first, so the first pass reads index
            // 0.
            i = -1;
            while ( i < len ) {
               i++;
               // The extra pass at i == len feeds a space, which ends any word or number still
               // being collected, just as white space would.
               if (i < len)
                 a.c = _expression[i];
               else
                 a.c = ' ';
 
               // A function item pushed by checkFunc must be followed at once by its opening
               // bracket.
               if (a.last == T_raItemType.raFunction && a.c != '(') {
                 failed = true;
                 break;
               }

               // State 0: leading white space is skipped, and the target must start with an ASCII
               // letter or digit.
               if (a.state == 0) {
                  if (isWhite(ref a))
                    continue;
                  if (!isIdChar(ref a)) {
                    failed = true;
                    break;
                  }
                  a.sb.Append(a.c);
                  a.state = 1;
               }
               //loading layer identificator
               else if (a.state == 1) {
                  // State 1 reads the target layer name. White space ends it and expects '=' next
                  // (state 3), '.' moves on to a band or field (state 2), and '=' ends it and goes
                  // straight to the right side (state 4).
                  if (isWhite(ref a))
                  {
                      sright = a.sb.ToString();
                      a.sb.Clear();
                      // findVariable looks up the target layer. Because state is still below 4, a
                      // raster target gets a slot in Variables but no RPN item.
                      if (!findVariable(ref a, sright, "")) {
                        failed = true;
                        break;
                      }
                      a.state = 3;
                  }
                  else if (a.c == '.')
                  {
                      // The layer part is kept in sleft while the band or field after the dot is
                      // collected.
                      sleft = a.sb.ToString() ;
                      a.sb.Clear();
                      a.state = 2;
                  }
                  else if (a.c == '=')
                  {
                      // A name followed directly by '=', as in "OUT=", ends the target without
                      // white space.
                      sright = a.sb.ToString() ;
                      a.sb.Clear();
                      if (!findVariable(ref a, sright, "")) {
                        failed = true;
                        break;
                      }
                      a.state = 4;
                  }
                  else
                  {
                      if (!isIdChar(ref a)) {
                        failed = true;
                        break;
                      }
                      a.sb.Append(a.c);
                  }
               }
               //loading layer identificator, position 2
               else if (a.state == 2) {
                  // State 2 works like state 1 but passes the collected text as the band or field,
                  // so "OUT.2 = ..." looks up layer OUT with band 2.
                  if (isWhite(ref a))
                  {
                     sright = a.sb.ToString();
                     a.sb.Clear();
                     if (!findVariable(ref a, sleft, sright)) {
                       failed = true;
                       break;
                     }
                     a.state = 3;
                  }
                  else if (a.c == '=')
                  {
                     sright = a.sb.ToString();
                     a.sb.Clear();
                     if (!findVariable(ref a, sleft, sright)) {
                       failed = true;
                       break;
                     }
                     a.state = 4;
                  }
                  else
                  {
                     if (!isIdChar(ref a)) {
                       failed = true;
                       break;
                     }
                     a.sb.Append(a.c) ; 
                  }
               }
               //second white
               else if (a.state == 3) {
                  // State 3: after a target that ended on white space, only more white space or
                  // '=' may follow.
                  if (isWhite(ref a))
                    continue;
                  if (!isOperator1(ref a)) {
                    failed = true;
                    break;
                  }
                  a.state = 4;
                  // Marking the last item as an operator lets the first operand of the right side
                  // be accepted.
                  a.last = T_raItemType.raOperator;
               }
               //left argument
               else if (a.state == 4) {
                 // State 4 sits between tokens: white space is skipped, operator characters are
                 // handled here, and any other character starts a word or number in state 5.
                 if (isWhite(ref a))
                   continue;

                 // getOperator returns raNULL for a character that is not an operator, raNotNULL
                 // for the first half of a comparison, and raError for an invalid pair; so
                 // equality on the right side must be written "==".
                 opr1  = getOperator(ref a);
                 if (opr1 == T_raOperatorType.raError) {
                   failed = true;
                   break;
                 }
                 // raNotNULL means a comparison character now waits in a.opr1 and the next
                 // character decides the operator. A comparison may not follow another operator or
                 // open the right side.
                 if (opr1 == T_raOperatorType.raNotNULL) {
                   if (a.last == T_raItemType.raOperator) {
                     failed = true;
                     break;
                   }
                   continue;
                 }

                 if (opr1 != T_raOperatorType.raNULL)
                 {
                    // A '+' or '-' where an operand is expected becomes a sign: "OUT = -A" yields
                    // RPN -1, A, Sign, which Evaluate turns into -1 * A.
                    if (checkUnar(ref a, opr1))
                      continue;
                    // Any other operator goes through the precedence rules; a binary operator
                    // right after another operator fails there.
                    if (!checkOperator(ref a, opr1)) {
                      failed = true;
                      break;
                    }
                    // the character after '<' or '>' has to be read again
                    if ( opr1 == T_raOperatorType.raLess ||
                      opr1 == T_raOperatorType.raGreater )
                      i--;
                 }
                 else
                 {
                    // The character starts a word or number, which is collected in a.sb.
                    a.sb.Append(a.c);
                    a.state = 5;
                 }
               }
               else if (a.state == 5) {
                 // State 5 collects a word or number until white space or an operator character
                 // ends it. The operator is examined first, so a comparison character already sets
                 // a.opr1 here.
                 opr1 = getOperator(ref a);
                 if ( checkUnar(ref a, opr1) )
                   continue;

                 if (isWhite(ref a) || opr1 != T_raOperatorType.raNULL)
                 {
                   // After a dot, sleft holds the part before it and sb the part after. "3.25"
                   // becomes makeNumber("3", "25") and "L.R" becomes makeNumber("L", "R"), a band
                   // reference.
                   if ( bCient )
                   {
                     sright = a.sb.ToString() ;
                     if ( !makeNumber(ref a, sleft, sright) ) {
                       failed = true;
                       break;
                     }
                   }
                   else
                   {
                     // Without a dot the whole token is the word, and the second part is empty.
                     sleft = a.sb.ToString() ;
                     if (!makeNumber(ref a, sleft, "")) {
                       failed = true;
                       break;
                     }
                   }

                   // The buffer and the dot flag are reset so the next token starts clean.
                   a.sb.Clear();
                   bCient = false ;

                   // makeNumber sets state 6 when the word is a statistic name such as AVG, and
                   // the character ending it must then be '('.
                   if (a.state == 6)
                   {
                     if (opr1 != T_raOperatorType.raLBracket) {
                       failed = true;
                       break;
                     }
                     // tmp is the index just before the name, which assumes no gap between name
                     // and bracket. With '(' at index 10 after "AVG", tmp is 10 - 3 - 1 = 6, so a
                     // later restart re-reads the name from index 7.
                     tmp = i - sleft.Length - 1;
                     continue;
                   }

                   // The token is done; the character that ended it, if it is an operator, is
                   // handled now in the same pass.
                   a.state = 4;

                   // raNotNULL is skipped here because its second character still has to be read;
                   // raNULL means the token ended on white space.
                   if (opr1 != T_raOperatorType.raNotNULL && opr1 != T_raOperatorType.raNULL)
                   {
                     if (!checkOperator(ref a, opr1)) {
                       failed = true;
                       break;
                     }
                   }
                 }
                 else if ( a.c == '.' )
                 {
                   // A second dot in one token is an error.
                   if ( bCient ) {
                     failed = true;
                     break;
                   }

                   // Text before the dot is kept in sleft, and collection continues with the part
                   // after it.
                   sleft = a.sb.ToString() ;
                   a.sb.Clear();
                   bCient = true ;
                 }
                 else
                   a.sb.Append(a.c) ;
               }
               else if (a.state == 6) {
                 // State 6 collects the statistic argument up to ')', and a dot splits the layer
                 // from the field or band. A comma means the name is treated as a call of a
                 // registered function instead of a statistic.
                 if (a.c == ',')
                 {
                   a.sb.Clear();
                   bCient = false;
                   a.state = 4;
                   a.skip = true;
                   // Scanning resumes at the first letter of the name, because the loop increments
                   // i first. Setting skip makes makeNumber bypass the statistic names this once.
                   i = tmp;
                 }
                 else if (a.c == '.')
                 {
                   // Every character after '(' is collected, so white space before the layer name
                   // is trimmed off.
                   sleft = LorlaRel.RTL.__Global.TrimLeft(a.sb.ToString()) ;
                   a.sb.Clear();
                   bCient = true;
                 }
                 else if (a.c == ')')
                 {
                   // The trimmed parts and the function from getFunc make one statistic item, so
                   // AVG(L.R) gives makeFunc("L", "R", Average).
                   if (bCient)
                   {
                     sright = LorlaRel.RTL.__Global.TrimRight(a.sb.ToString());
                     if (!makeFunc(ref a, sleft, sright, a.sfunc)) {
                       failed = true;
                       break;
                     }
                   }
                   else
                   {
                     sleft = LorlaRel.RTL.__Global.Trim(a.sb.ToString());
                     if (!makeFunc(ref a, sleft, "", a.sfunc)) {
                       failed = true;
                       break;
                     }
                   }
                   a.sb.Clear();
                   bCient = false;
                   // Back to state 4, with last now raStatistic, so an operator must follow.
                   a.state = 4;
                 }
                 else
                   a.sb.Append(a.c);
               }
            }

            // Ending on an operator means an operand is missing, as in "OUT = A +".
            if (!failed && a.last == T_raItemType.raOperator)
              failed = true;
                
            // Remaining operators are moved to oRPN; an open bracket still on the stack means a
            // ')' is missing.
            while ( !failed && !a.stack.IsEmpty() ) {
               if ( ( a.stack.Top().Type == T_raItemType.raOperator ) && 
                 ( (T_raOperatorType) a.stack.Top().Value == T_raOperatorType.raLBracket ) )
                 failed = true;
               else
                 popOperator(ref a);
            }

            // A state below 4 means '=' was never reached, and an empty oRPN means the right side
            // produced nothing to compute.
            if (!failed && ((a.state < 4) || (oRPN.Count == 0)))
              failed = true;

            if (!failed)
              this.bReady = true ;
            } finally {
              // pos stays -1 on success and otherwise records where scanning stopped. This runs in
              // finally, so it is set even when a helper throws, although the exception still
              // propagates.
              if (!this.bReady) pos = i;
              objectValue = a.stack; LorlaRel.RTL.__Global.FreeObject(ref objectValue); a.stack = (DRAROVEL_Stack<T_raItem>)objectValue;
              objectValue = a.sb; LorlaRel.RTL.__Global.FreeObject(ref objectValue); a.sb = (System.Text.StringBuilder)objectValue;
            }

            if (!this.bReady)
              return pos;

            // Values gets one slot per variable, the target included, indexed like Variables;
            // Array.Resize keeps existing values.
            i = this.Variables.Count;
            System.Array.Resize<float>(ref this.Values, i);
            // Statistics are computed once here at parse time, so Evaluate only reads StatValues.
            prepStats();

            return pos;
        }

        /// <summary>
        ///   Pop an expression element
        /// </summary>
        /// <return>
        ///   expression value
        /// </return>
        public float Pop()
        {
            // Removes the top operand from oStack and turns it into a float. Numbers are converted
            // directly, vector and raster items read Values at their index, and statistics read
            // StatValues. Any other item type gives 0. It relies on oStack, which exists only
            // while Evaluate runs.
            T_raItem itm;
            float result = default(float);

            itm = oStack.Pop();
            switch (itm.Type)
            {
                case T_raItemType.raNumber     : result = LorlaRel.RTL.__Global.VarToSingle(itm.Value); break;
                case T_raItemType.raVector     :
                case T_raItemType.raPixel      : result = Values[ LorlaRel.RTL.__Global.VarToInt32(itm.Value) ]; break;
                case T_raItemType.raStatistic  : result = StatValues[LorlaRel.RTL.__Global.VarToInt32(itm.Value)]; break;
                default                        : break;
            }

            return result;
        }


        /// <summary>
        ///   Evaluates parsed expression.
        /// </summary>
        /// <return>
        ///   value
        /// </return>
        public float Evaluate()
        {
            // Runs oRPN as a stack machine. Operands are pushed unchanged; each operator pops its
            // operands, computes a number and pushes it back as raNumber. Missing data is NaN.
            // Most operators pass NaN on, but '+' and the right side of '-' treat it as absent,
            // the logical words treat it as 0, and '?' picks its right operand when the left one
            // is NaN. The last item left on the stack is the result.
            float result;
            T_raParserEvalArgs args;
            float[] res;
            float v1f, v2f;
            object objectValue;

            args = default(T_raParserEvalArgs);
            args.parser = this;
            res = null;

            // Without a successful Parse there is no valid oRPN to run.
            if ( !this.bReady ) 
                return float.NaN ;

            result = float.NaN;
            v2f = 0;
            System.Array.Resize<float>(ref res, 4);

            // A fresh operand stack for each call, freed in the finally block, so separate calls
            // never share operands.
            oStack = new DRAROVEL_Stack<T_raItem>();
            try
            {
                for (int rix = 0; rix <= oRPN.Count - 1; rix++)
                {
                    args.itm = oRPN[rix];
                    switch (args.itm.Type)
                    {
                        case T_raItemType.raNumber:
                        case T_raItemType.raVector:
                        case T_raItemType.raPixel:
                        // Operands keep their item form until an operator pops them, so Pop reads
                        // Values and StatValues only at that moment.
                        case T_raItemType.raStatistic: oStack.Push(args.itm); break;
                        case T_raItemType.raOperator:
                            {
                                // The right operand is popped first because it was pushed last.
                                // NOT is the only unary operator and pops a single value.
                                if ((T_raOperatorType)args.itm.Value != T_raOperatorType.raNOT)
                                    v2f = Pop();

                                v1f = Pop();
                                switch ((T_raOperatorType)args.itm.Value)
                                {
                                    case T_raOperatorType.raAdd:
                                        {
                                            // NaN counts as a missing addend: NaN + 5 gives 5, and
                                            // only two NaN operands give NaN.
                                            if (LorlaRel.RTL.__Global.IsNan(v1f))
                                                args.val.Value = v2f;
                                            else
                                                if (LorlaRel.RTL.__Global.IsNan(v2f))
                                                    args.val.Value = v1f;
                                                else
                                                    args.val.Value = v1f + v2f;
                                            break;
                                        }
                                    case T_raOperatorType.raSubtract:
                                        {
                                            // A missing left side gives NaN, while a missing right
                                            // side leaves the left side, so 7 - NaN gives 7.
                                            if (LorlaRel.RTL.__Global.IsNan(v1f))
                                                args.val.Value = double.NaN;
                                            else
                                                if (LorlaRel.RTL.__Global.IsNan(v2f))
                                                    args.val.Value = v1f;
                                                else
                                                    args.val.Value = v1f - v2f;
                                            break;
                                        }
                                    case T_raOperatorType.raMultiply:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                args.val.Value = v1f * v2f;
                                            break;
                                        }
                                    case T_raOperatorType.raDivide:
                                        {
                                            // Division by zero gives NaN rather than an infinity.
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v2f == 0)
                                                    args.val.Value = double.NaN;
                                                else
                                                    args.val.Value = v1f / v2f;
                                            break;
                                        }
                                    case T_raOperatorType.raDivInt:
                                        {
                                            // DIV divides and applies TruncS to the quotient, with
                                            // NaN for NaN operands or a zero divisor.
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v2f == 0)
                                                    args.val.Value = double.NaN;
                                                else
                                                    args.val.Value = (1.0) * LorlaRel.RTL.__Global.TruncS(v1f / v2f);
                                            break;
                                        }
                                    case T_raOperatorType.raModulo:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                            {
                                                if (v2f == 0)
                                                    args.val.Value = double.NaN;
                                                else
                                                {
                                                    // The remainder is formed as v1f minus v2f times the
                                                    // TruncS quotient stored in the step just before.
                                                    args.val.Value = (1.0) * LorlaRel.RTL.__Global.TruncS(v1f / v2f);
                                                    args.val.Value = v1f - (v2f * LorlaRel.RTL.__Global.VarToSingle(args.val.Value));
                                                }
                                            }
                                            break;
                                        }
                                    case T_raOperatorType.raPower:
                                        {
                                            // Zero raised to a negative power gives NaN; every
                                            // other pair goes to Power.
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if ((v1f == 0) && (v2f < 0))
                                                    args.val.Value = double.NaN;
                                                else
                                                    args.val.Value = LorlaRel.RTL.__Global.Power(v1f, v2f);
                                            break;
                                        }
                                    case T_raOperatorType.raNOT:
                                        {
                                            // NOT maps 0 to 1 and any other number to 0, keeping
                                            // NaN.
                                            if (LorlaRel.RTL.__Global.IsNan(v1f))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f == 0)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raAND:
                                        {
                                            byte i1;
                                            byte i2;

                                            // The logical words treat NaN as false and reduce each
                                            // side to 0 or 1 before the bitwise operation, so 5
                                            // AND 2 gives 1 and NaN OR 3 gives 1.
                                            if (LorlaRel.RTL.__Global.IsNan(v1f)) v1f = 0;
                                            if (LorlaRel.RTL.__Global.IsNan(v2f)) v2f = 0;

                                            if (v1f == 0)
                                                i1 = 0;
                                            else
                                                i1 = 1;
                                            if (v2f == 0)
                                                i2 = 0;
                                            else
                                                i2 = 1;
                                            args.val.Value = i1 & i2;
                                            break;
                                        }
                                    case T_raOperatorType.raOR:
                                        {
                                            byte i1;
                                            byte i2;

                                            if (LorlaRel.RTL.__Global.IsNan(v1f)) v1f = 0;
                                            if (LorlaRel.RTL.__Global.IsNan(v2f)) v2f = 0;

                                            if (v1f == 0)
                                                i1 = 0;
                                            else
                                                i1 = 1;
                                            if (v2f == 0)
                                                i2 = 0;
                                            else
                                                i2 = 1;
                                            args.val.Value = i1 | i2;
                                            break;
                                        }
                                    case T_raOperatorType.raXOR:
                                        {
                                            byte i1;
                                            byte i2;

                                            if (LorlaRel.RTL.__Global.IsNan(v1f)) v1f = 0;
                                            if (LorlaRel.RTL.__Global.IsNan(v2f)) v2f = 0;

                                            if (v1f == 0)
                                                i1 = 0;
                                            else
                                                i1 = 1;
                                            if (v2f == 0)
                                                i2 = 0;
                                            else
                                                i2 = 1;
                                            args.val.Value = i1 ^ i2;
                                            break;
                                        }
                                    case T_raOperatorType.raLess:
                                        {
                                            // Comparisons give 1 or 0, or NaN when either side is
                                            // missing.
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f < v2f)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raLessEqual:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f <= v2f)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raEqual:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f == v2f)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raGreaterEqual:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f >= v2f)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raGreater:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f > v2f)
                                                    args.val.Value = 1;
                                                else
                                                    args.val.Value = 0;
                                            break;
                                        }
                                    case T_raOperatorType.raNotEqual:
                                        {
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                if (v1f == v2f)
                                                    args.val.Value = 0;
                                                else
                                                    args.val.Value = 1;
                                            break;
                                        }
                                    case T_raOperatorType.raNoData:
                                        {
                                            // '?' gives the left operand unless it is NaN, and
                                            // then the right one, so NaN ? 0 yields 0.
                                            if (LorlaRel.RTL.__Global.IsNan(v1f))
                                                args.val.Value = v2f;
                                            else
                                                args.val.Value = v1f;
                                            break;
                                        }
                                    case T_raOperatorType.raSign:
                                        {
                                            // Sign multiplies the +1 or -1 that checkUnar emitted
                                            // by its operand.
                                            if ((LorlaRel.RTL.__Global.IsNan(v1f)) || (LorlaRel.RTL.__Global.IsNan(v2f)))
                                                args.val.Value = double.NaN;
                                            else
                                                args.val.Value = v1f * v2f;
                                            break;
                                        }
                                    default: break;
                                }

                                // Every operator result is pushed back as a plain number for the
                                // next operator.
                                args.val.Type = T_raItemType.raNumber;
                                oStack.Push(args.val);
                                break;
                            }
                        // Function items go to evaluateFunction, which pushes the function's value
                        // onto oStack.
                        case T_raItemType.raFunction: evaluateFunction(ref args); break;
                        default : break;
                    }
                }

                // A valid parse leaves one item here, converted the same way Pop converts
                // operands.
                args.itm = oStack.Pop();
                switch (args.itm.Type)
                {
                    case T_raItemType.raNumber    : result = LorlaRel.RTL.__Global.VarToSingle(args.itm.Value); break;
                    case T_raItemType.raVector    :
                    case T_raItemType.raPixel     : result = Values[LorlaRel.RTL.__Global.VarToInt32(args.itm.Value)]; break;
                    case T_raItemType.raStatistic : result = StatValues[LorlaRel.RTL.__Global.VarToInt32(args.itm.Value)]; break;
                    default                       : break;
                }
            } finally {
                // oStack is freed even when an operator throws, so it cannot be used after
                // Evaluate returns.
                objectValue = oStack; LorlaRel.RTL.__Global.FreeObject(ref objectValue); oStack = (DRAROVEL_Stack<T_raItem>)objectValue;
            }
            return result;
        }

        #endregion //public

        #region static

        /// <summary>
        ///  Find layer.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_l"></param>
        /// <returns>
        ///  true if layer was found
        /// </returns>
        public static bool findVector(ref DRAROVEL_RaParserArgs a, DRAROVEL_Layer _l )
        {
            // Reports whether llst already holds a layer with the same name as _l, compared by
            // CompareText; prepStats uses it to list each layer once.
            bool result = false;
            if (a.llst.Count == 0) return result;

            for (int i = 0; i <= a.llst.Count - 1; i++) {
                if (LorlaRel.RTL.__Global.CompareText(_l.Name, a.llst[i].Name) == 0) {
                    result = true;
                    break;
                }
            }
            return result;
        }

        /// <summary>
        ///  Get raster index.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <param name="_i">index</param>
        /// <param name="_b">true if grid</param>
        /// <returns>
        ///  string
        /// </returns>
        public static string getIndex(ref DRAROVEL_RaParserArgs a, int _i, bool _b)
        {
            // Builds the key under which a raster statistic is registered and read. A grid uses
            // the band number as text. Other raster layers use R, G, B or A for bands 1 to 4 and
            // the number otherwise, so band 2 gives "G" and band 7 gives "7".
            string result;
            if (_b)
                result = LorlaRel.RTL.__Global.IntToStr(_i);
            else
            {
                switch (_i)
                {
                    case 1:  result = "R"; break;
                    case 2:  result = "G"; break;
                    case 3:  result = "B"; break;
                    case 4:  result = "A"; break;
                    default: result = LorlaRel.RTL.__Global.IntToStr(_i); break;
                }
            }

            return result;
        }

        /// <summary>
        ///  Add statistics.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <param name="_s">statistics</param>
        public static void addStats(ref DRAROVEL_RaParserArgs a, T_raStatistic _s)
        {
            // Every statistic is added with an empty parameter list.
            object[] params_ = null;
            System.Array.Resize<object>(ref params_, 0);

            // Vector fields use NaN as their no-data marker, and raster bands use the layer's
            // NoDataValue.
            if (_s.IsVector)
                _s.Vector.Statistics.Add(_s.Field, _s.Func, params_, double.NaN);
            else
                _s.Pixel.Statistics.Add(getIndex(ref a, _s.Band, a.stat.Pixel.IsGrid()), _s.Func, params_, a.stat.Pixel.NoDataValue);
        }

        //check if is whitespace
        /// <summary>
        ///  Is whitespace?
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  true if whitespace
        /// </returns>
        public static bool isWhite(ref T_raParserArgs a)
        {
            // Accepts the characters from tab through carriage return, which includes line feed,
            // vertical tab and form feed, as well as the space.
            bool result;
            if (((a.c >= '\t') && (a.c <= '\r')) || (a.c == ' '))
                result = true;
            else
                result = false;

            return result;
        }

        /// <summary>
        ///  Is char valid?
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  true if char valid
        /// </returns>
        public static bool isIdChar(ref T_raParserArgs a)
        {
            // Only ASCII letters and digits count, so an underscore or accented letter in the
            // target name stops Parse.
            bool result;
            if ((((a.c >= '0') && (a.c <= '9')) || ((a.c >= 'A') && (a.c <= 'Z'))) || ((a.c >= 'a') && (a.c <= 'z')))
                result = true;
            else
                result = false;

            return result;
        }

        /// <summary>
        ///  Is operator?
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  true if operator
        /// </returns>
        public static bool isOperator1(ref T_raParserArgs a)
        {
            // Only '=' may separate the target from the right side.
            bool result;
            if (a.c == '=')
                result = true;
            else
                result = false;

            return result;
        }

        /// <summary>
        ///  Get operator.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  T_raOperatorType operator
        /// </returns>
        public static T_raOperatorType getOperator(ref T_raParserArgs a)
        {
            // Maps the current character to an operator. '<', '=', '>' and '!' need a second
            // character: the first call stores them in a.opr1 and returns raNotNULL, and the next
            // call combines. '<' then '=' gives less-or-equal, '<' then '>' and '!' then '=' give
            // not-equal, and '=' then '=' gives equality.
            T_raOperatorType result = T_raOperatorType.raNULL;

            if (a.opr1 == T_raOperatorType.raNULL)
            {
                switch (a.c)
                {
                    case '+': result = T_raOperatorType.raAdd; break;
                    case '-': result = T_raOperatorType.raSubtract; break;
                    case '*': result = T_raOperatorType.raMultiply; break;
                    case '/': result = T_raOperatorType.raDivide; break;
                    case '%': result = T_raOperatorType.raModulo; break;
                    case '^': result = T_raOperatorType.raPower; break;
                    case '?': result = T_raOperatorType.raNoData; break;
                    case '(': result = T_raOperatorType.raLBracket; break;
                    case ')': result = T_raOperatorType.raRBracket; break;
                    case ',': result = T_raOperatorType.raComma; break;
                    case '<': result = T_raOperatorType.raNotNULL; a.opr1 = T_raOperatorType.raLess; break;
                    case '=': result = T_raOperatorType.raNotNULL; a.opr1 = T_raOperatorType.raEqual; break;
                    case '>': result = T_raOperatorType.raNotNULL; a.opr1 = T_raOperatorType.raGreater; break;
                    case '!': result = T_raOperatorType.raNotNULL; a.opr1 = T_raOperatorType.raNotEqual; break;
                    default: break;
                }
            }
            else
            {
                // The pending comparison character is completed by '='.
                if (a.c == '=')
                {
                    switch (a.opr1)
                    {
                        case T_raOperatorType.raLess: result = T_raOperatorType.raLessEqual; break;
                        case T_raOperatorType.raEqual: result = T_raOperatorType.raEqual; break;
                        case T_raOperatorType.raGreater: result = T_raOperatorType.raGreaterEqual; break;
                        case T_raOperatorType.raNotEqual: result = T_raOperatorType.raNotEqual; break;
                        default: break;
                    }
                }
                else
                    if (a.c == '>')
                    {
                        // "<>" is a second spelling of not-equal, while '>' after '=', '>' or '!'
                        // is invalid.
                        switch (a.opr1)
                        {
                            case T_raOperatorType.raLess: result = T_raOperatorType.raNotEqual; break;
                            case T_raOperatorType.raEqual: result = T_raOperatorType.raError; break;
                            case T_raOperatorType.raGreater: result = T_raOperatorType.raError; break;
                            case T_raOperatorType.raNotEqual: result = T_raOperatorType.raError; break;
                            default: break;
                        }
                    }
                    else
                        switch (a.opr1)
                        {
                            // The second character is not part of the operator here, so a lone '<'
                            // or '>' stands alone and Parse steps back to read that character
                            // again; a lone '=' or '!' is an error.
                            case T_raOperatorType.raLess: result = T_raOperatorType.raLess; break;
                            case T_raOperatorType.raEqual: result = T_raOperatorType.raError; break;
                            case T_raOperatorType.raGreater: result = T_raOperatorType.raGreater; break;
                            case T_raOperatorType.raNotEqual: result = T_raOperatorType.raError; break;
                            default: break;
                        }
                // The pending character is used up in every case, so the next call starts fresh.
                a.opr1 = T_raOperatorType.raNULL;
            }

            return result;
        }

        /// <summary>
        ///  Read operator from stack.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  T_raOperatorType operator
        /// </returns>
        public static T_raOperatorType readOperator(ref T_raParserArgs a)
        {
            // Reads the top of the operator stack without removing it and casts its value to an
            // operator type; the stack must not be empty.
            T_raOperatorType result = T_raOperatorType.raError;
            result = (T_raOperatorType)a.stack.Top().Value;
            return result;
        }
    
        /// <summary>
        ///  Get operator precedence.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_t"></param>
        /// <returns>
        ///  integer value of precedence
        /// </returns>
        public static int getOperatorPrecedence(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Higher numbers bind tighter: comparisons are 1, '+' and '-' are 2, the
            // multiplicative and logical operators are 3, '^' is 4, '?' is 5 and sign is 9. Items
            // without a rank get -1.
            int result = -1;

            switch (_t)
            {
                case T_raOperatorType.raComma: break;
                case T_raOperatorType.raLess: result = 1; break;
                case T_raOperatorType.raLessEqual: result = 1; break;
                case T_raOperatorType.raEqual: result = 1; break;
                case T_raOperatorType.raGreaterEqual: result = 1; break;
                case T_raOperatorType.raGreater: result = 1; break;
                case T_raOperatorType.raNotEqual: result = 1; break;
                case T_raOperatorType.raAdd: result = 2; break;
                case T_raOperatorType.raSubtract: result = 2; break;
                case T_raOperatorType.raMultiply: result = 3; break;
                case T_raOperatorType.raDivide: result = 3; break;
                case T_raOperatorType.raDivInt: result = 3; break;
                case T_raOperatorType.raModulo: result = 3; break;
                case T_raOperatorType.raPower: result = 4; break;
                case T_raOperatorType.raNOT: result = 3; break;
                case T_raOperatorType.raAND: result = 3; break;
                case T_raOperatorType.raOR: result = 3; break;
                case T_raOperatorType.raXOR: result = 3; break;
                case T_raOperatorType.raNoData: result = 5; break;
                // '(' ranks below every operator, so the popping loop in checkOperator always
                // stops at it.
                case T_raOperatorType.raLBracket: result = 0; break;
                case T_raOperatorType.raSign: result = 9; break;
                case T_raOperatorType.raNULL: break;
                case T_raOperatorType.raRBracket: break;
                case T_raOperatorType.raError: break;
                case T_raOperatorType.raNotNULL: break;
            }

            return result;
        }
        
        /// <summary>
        ///  Get operator associativity.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name="_t"></param>
        /// <returns>
        ///  associativity type
        /// </returns>
        /// <remarks>
        ///  <para>
        ///    0 - associative,<br />
        ///    1 - left associative,<br />
        ///    2 - right associative,<br />
        ///    3- not associative<br />
        ///  </para>
        /// </remarks>
        public static T_raOperatorAssociativity getOperatorAssociativity(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Associativity settles ties in checkOperator, and any operator not listed counts as
            // associative.
            T_raOperatorAssociativity result;

            switch (_t)
            {
                case T_raOperatorType.raAdd: result = T_raOperatorAssociativity.raAssociative; break;
                case T_raOperatorType.raSubtract: result = T_raOperatorAssociativity.raLeftAssociative; break;
                case T_raOperatorType.raMultiply: result = T_raOperatorAssociativity.raAssociative; break;
                case T_raOperatorType.raDivide: result = T_raOperatorAssociativity.raLeftAssociative; break;
                case T_raOperatorType.raDivInt: result = T_raOperatorAssociativity.raLeftAssociative; break;
                case T_raOperatorType.raModulo: result = T_raOperatorAssociativity.raLeftAssociative; break;
                case T_raOperatorType.raPower: result = T_raOperatorAssociativity.raRightAssociative; break;
                case T_raOperatorType.raNOT: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raAND: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raOR: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raXOR: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raNoData: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raLBracket: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raLess: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raLessEqual: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raEqual: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raGreaterEqual: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raGreater: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raNotEqual: result = T_raOperatorAssociativity.raNotAssociative; break;
                case T_raOperatorType.raSign: result = T_raOperatorAssociativity.raAssociative; break;
                default: result = T_raOperatorAssociativity.raAssociative; break;
            }
            return result;
        }


        /// <summary>
        ///  Pop operator from stack.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <returns>
        ///  true if successful
        /// </returns>
        public static bool popOperator(ref T_raParserArgs a)
        {
            // Moves the top stack item to oRPN, except an open bracket, which is dropped. Returns
            // false only when the stack is already empty.
            T_raItem itm;

            bool result = false;

            if (a.stack.IsEmpty()) return result;

            itm = a.stack.Pop();
            if ((itm.Type == T_raItemType.raOperator) && ((T_raOperatorType)itm.Value == T_raOperatorType.raLBracket)) {}
            else
                a.parser.oRPN.Add(itm);

            result = true;
            return result;
        }

        //test if has left associativity
        //returns TRUE when op1 is associative or left associative
        /// <summary>
        ///  Is left associative?
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_t"></param>
        /// <returns>
        ///  true if left associativity
        /// </returns>
        public static bool isLeftAssociative(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Associative operators count as left associative here, so equal precedence pops the
            // earlier operator and "A - B + C" becomes A B - C +.
            T_raOperatorAssociativity tmp;

            tmp = getOperatorAssociativity(ref a, _t);
            if (tmp == T_raOperatorAssociativity.raAssociative || tmp == T_raOperatorAssociativity.raLeftAssociative)
                return true;
            return false;
        }

        /// <summary>
        ///  Is right associative?
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_t"></param>
        /// <returns>
        ///  true if right associativity
        /// </returns>
        public static bool isRightAssociative(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Associative operators pass this test too, so '+' and '*' count as both left and
            // right associative.
            T_raOperatorAssociativity tmp;

            tmp = getOperatorAssociativity(ref a, _t);
            if (tmp == T_raOperatorAssociativity.raAssociative || tmp == T_raOperatorAssociativity.raRightAssociative)
                return true;
            return false;
        }

        //unar op without considering case
        /// <summary>
        ///  Check for unar.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_t"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool checkUnar(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Turns '+' or '-' into a sign when an operand is expected and no word is being
            // collected. It appends +1 or -1 to oRPN and pushes raSign, which applies once the
            // operand has been read. last stays an operator, so the operand is still accepted.
            float v;
            T_raItem itm;
            bool r;

            bool result = false;
            v = 0;
            if (a.last != T_raItemType.raOperator) return result;
            // Inside a word, such as after the dot of a number, the character is not treated as a
            // sign.
            if (a.sb.Length > 0) return result;

            if (_t == T_raOperatorType.raAdd)
            {
                v = 1;
                r = true;
            }
            else
                if (_t == T_raOperatorType.raSubtract)
                {
                    v = -1;
                    r = true;
                }
                else
                    r = false;
            if (!r) return result;

            // itm is filled twice: the factor goes straight to the output and the sign operator
            // onto the stack.
            itm.Type = T_raItemType.raNumber;
            itm.Value = v;
            a.parser.oRPN.Add(itm);
            // Sign has rank 9, so in "-A ^ 2" the '^' pops it first and the expression means
            // (-A)^2.
            itm.Type = T_raItemType.raOperator;
            itm.Value = T_raOperatorType.raSign;
            a.stack.Push(itm);

            result = true;
            return result;
        }

        //checkOperator
        /// <summary>
        ///  Check an operator.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_t"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool checkOperator(ref T_raParserArgs a, T_raOperatorType _t)
        {
            // Applies one operator to the shunting-yard stack and sets a.last. It fails when a
            // binary operator follows another operator, or when ')' or ',' finds no matching '('.
            T_raItem itmo;

            bool isAssociativeLeft;
            bool isAssociativeRight;
            int tmp1;
            int tmp2;
            T_raItem itm;

            bool result = false;
            // NOT and '(' may follow an operator because they begin an operand; every other
            // operator needs an operand before it.
            if ((a.last == T_raItemType.raOperator) && (_t != T_raOperatorType.raNOT) && (_t != T_raOperatorType.raLBracket)) return result;
            itmo.Type = T_raItemType.raOperator;
            itmo.Value = _t;

            switch (_t)
            {
                // '(' is pushed as a barrier that later operators do not pop past.
                case T_raOperatorType.raLBracket: a.stack.Push(itmo); break;
                // ')' pops operators to oRPN down to the matching '(', removes that bracket, then
                // pops a function item lying under it, so a function follows its arguments in
                // oRPN.
                case T_raOperatorType.raRBracket:
                    {
                        if ( a.stack.IsEmpty() ) return result ;

                        while ( readOperator( ref a ) != T_raOperatorType.raLBracket ) 
                        {
                           // Running out of stack before reaching '(' means this ')' has no
                           // partner.
                           if (!popOperator(ref a) || a.stack.IsEmpty()) return result;
                        }

                        popOperator( ref a );
                        if ( !a.stack.IsEmpty() )
                        {
                           itm = a.stack.Top();
                           if ( ( itm.Type == T_raItemType.raFunction ))
                              popOperator( ref a );
                        }
                    } break;
                case T_raOperatorType.raComma:
                    {
                        // ',' is technically a separator but in case of words like
                        // 'DIV' it might be needed to count it as a right bracket

                        // this part is copied from code above
                        if (a.stack.IsEmpty()) return result;
                        // Operators since the last '(' are output but the bracket stays, so the
                        // next argument is collected inside the same call.
                        while (readOperator(ref a) != T_raOperatorType.raLBracket)
                        {
                           if (!popOperator(ref a) || a.stack.IsEmpty()) return result;
                        }
                    } break;
                default:
                    {
                        // A left or associative operator first pops stacked operators of equal or
                        // higher rank; the others pop only strictly higher ones, and NOT pops
                        // nothing. "A + B * 2" pushes '*' over '+' and ends as A B 2 * +, while "A
                        // ^ B ^ C" gives A B C ^ ^.
                        isAssociativeLeft = isLeftAssociative(ref a, _t);
                        isAssociativeRight = isRightAssociative(ref a, _t);
                        tmp1 = getOperatorPrecedence(ref a, _t);
                        while (!a.stack.IsEmpty())
                        {
                           tmp2 = getOperatorPrecedence(ref a, readOperator(ref a));
                           if (isAssociativeLeft && (tmp1 <= tmp2))
                              popOperator(ref a);
                           else if ((!isAssociativeLeft && (_t != T_raOperatorType.raNOT) && (tmp1 < tmp2)))
                              popOperator(ref a);
                           else
                              break ;
                        }
                        // The new operator waits on the stack until a lower-ranked operator, a
                        // bracket or the end of input pops it.
                        a.stack.Push(itmo);
                        break ;
                    }
            }

            // A closed bracket acts as an operand for what follows, so the next token must be an
            // operator.
            if (_t == T_raOperatorType.raRBracket)
               a.last = T_raItemType.raNumber;
            else
               a.last = T_raItemType.raOperator;

            result = true;
            return result;
        }

        /// <summary>
        ///  Check layer index.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_f"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool checkFunc(ref T_raParserArgs a, int _f)
        {
            // Handles a registered function name. With '(' right after the name it pushes a
            // function item, which is output at the matching ')'. Without the bracket, a function
            // flagged NoData adds a NaN number in its place, and any other function fails.
            T_raFunction f;
            T_raItem r;

            bool result = false;
            // A function name stands as an operand, so an operator or the start must come before
            // it.
            if (a.last != T_raItemType.raOperator) return result;

            if (a.c != '(')
            {
                f = __Global.oraFunctions[_f];
                if (f.NoData)
                {
                    r.Type = T_raItemType.raNumber;
                    r.Value = double.NaN;
                    a.parser.oRPN.Add(r);
                    a.last = T_raItemType.raNumber;

                    result = true;
                }
            }
            else
            {
                r.Type = T_raItemType.raFunction;
                r.Value = _f;
                a.stack.Push(r);
                a.last = T_raItemType.raFunction;
                result = true;
            }

            return result;
        }

        /// <summary>
        ///  Add a number to the expression.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_v"></param>
        public static void checkNumber(ref T_raParserArgs a, float _v)
        {
            // Appends a numeric constant to oRPN and marks the last item as a number; when the
            // previous item was not an operator it returns without adding anything.
            T_raItem itm;

            if (a.last != T_raItemType.raOperator) return;

            itm.Type = T_raItemType.raNumber;
            itm.Value = _v;
            a.parser.oRPN.Add(itm);
            a.last = T_raItemType.raNumber;
        }

        /// <summary>
        ///  Find variable.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_v"></param>
        /// <returns>
        ///  layer index
        /// </returns>
        public static int findVariable(ref T_raParserArgs a, T_raVariable _v)
        {
            // Looks for an already registered variable of the same kind. Vector variables match on
            // layer name and field, and raster ones on layer name and band. Returns its index in
            // Variables, or -1.
            int result = -1;
            T_raVariable v;
            int i;

            if (_v.IsVector)
            {
                for (i = 0; i <= a.parser.Variables.Count - 1; i++)
                {
                    v = a.parser.Variables[i];
                    if (!v.IsVector) continue;

                    if ((LorlaRel.RTL.__Global.CompareText(_v.Vector.Name, v.Vector.Name) == 0) && (LorlaRel.RTL.__Global.CompareText(_v.Field, v.Field) == 0))
                    {
                        result = i;
                        break;
                    }
                }
            }
            else
            {
                for (i = 0; i <= a.parser.Variables.Count - 1; i++)
                {
                    v = a.parser.Variables[i];
                    if (v.IsVector) continue;

                    if ((LorlaRel.RTL.__Global.CompareText(_v.Pixel.Name, v.Pixel.Name) == 0) && (_v.Band == v.Band))
                    {
                        result = i;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        ///  Convert string to index.
        /// </summary>
        /// <param name="a">arguments</param>
        /// <param name="_s">input string</param>
        /// <param name="_b">true if grid</param>
        /// <returns>
        ///  integer index
        /// </returns>
        public static int strToIndex(ref T_raParserArgs a, String _s, bool _b)
        {
            // Turns the text after a layer's dot into a band number, with -int.MaxValue marking
            // invalid text. Empty text gives 0, meaning no band was given. A grid accepts only a
            // whole number of 1 or more. For other raster layers R, G, B and A give 1 to 4, H, SL,
            // SV, L and V give -1 to -5, and anything else must be a whole number of 1 or more.
            int result = 0;

            String sa = _s;
            int sal;
            if (sa != null) sal = sa.Length; else sal = 0;
            if (sal > 0)
            {
                if (_b)
                {
                    if (!LorlaRel.RTL.__Global.TryStrToInt(_s, out result))
                        result = -int.MaxValue;
                    else
                        if (result < 1) result = -int.MaxValue;
                }
                else
                {
                    // Only the first character, or the first two after S, is examined, so "Red"
                    // also gives 1.
                    switch (_s[0])
                    {
                        case 'H': result = -1; break;
                        case 'S':
                            {
                                String sb = _s;
                                int sbl;
                                if (sb != null) sbl = sb.Length; else sbl = 0;
                                if (sbl < 2)
                                    result = -int.MaxValue;
                                else
                                {
                                    switch ((_s)[1])
                                    {
                                        case 'L': result = -2; break;
                                        case 'V': result = -3; break;
                                    }
                                }
                                break;
                            }
                        case 'L': result = -4; break;
                        case 'V': result = -5; break;
                        case 'R': result = 1; break;
                        case 'G': result = 2; break;
                        case 'B': result = 3; break;
                        case 'A': result = 4; break;
                        default:
                            {
                                if (!LorlaRel.RTL.__Global.TryStrToInt(_s, out result))
                                    result = -int.MaxValue;
                                else
                                    if (result < 1) result = -int.MaxValue;
                                break;
                            }
                    }
                }
            }
            else
                result = 0;
            return result;
        }

        /// <summary>
        ///  Find variable defined by layer name and field or band.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_l"></param>
        ///<param name= "_r"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool findVariable(ref T_raParserArgs a, String _l, String _r )
        {
            // Resolves a layer reference such as L, L.R or L.field to a variable and registers it;
            // on the right side it also appends an operand item to oRPN. Vector layers need a
            // numeric field of type Float or Number. Raster layers need a band that strToIndex
            // accepts and that is not above BandsCount. It fails on an unknown layer or when an
            // operand is not expected.
            T_raVariable var = default(T_raVariable);
            T_raItem itm;
            DRAROVEL_Layer l;
            DRAROVEL_LayerVector lv;
            DRAROVEL_LayerPixel lb;
            DRAROVEL_FieldInfo fi;
            int i;

            bool result = false;
            if (a.last != T_raItemType.raOperator) return result;

            l = a.parser.findLayer(_l);
            if (l == null) return result;

            if (l.IsVector())
            {
                if (a.parser.Variables.Count == 0) return result;

                lv = l as DRAROVEL_LayerVector;
                
                if ( LorlaRel.RTL.__Global.IsStringEmpty( _r ) ) return result;

                i = lv.FindField(_r);
                if (i < 0) return result;

                fi = lv.FieldInfo(i);
                // Only Float and Number fields can feed the float arithmetic; other field types
                // fail.
                if ((fi.FieldType != DRAROVEL_FieldType.Float) && (fi.FieldType != DRAROVEL_FieldType.Number)) return result;

                var.IsVector = true;
                var.Vector = lv;
                var.Pixel = null;
                var.Field = _r;

                i = findVariable(ref a, var);
                if (i < 0)
                {
                    i = a.parser.Variables.Count;
                }
                a.parser.Variables.Add(var);
                // The item carries the variable's index, which Pop uses to read Values.
                itm.Type = T_raItemType.raVector;
                itm.Value = i;
                a.parser.oRPN.Add(itm);
                a.last = T_raItemType.raVector;
            }
            else
            {
                lb = l as DRAROVEL_LayerPixel;

                i = strToIndex(ref a, _r, l.IsGrid());
                if (i == -int.MaxValue) return result;

                // Grids accept only positive band numbers; the negative letter codes apply to
                // other raster layers.
                if (lb.IsGrid() && (i < 0)) return result;

                // A band above the band count fails, such as A, which is band 4, on a layer with
                // three bands.
                if (i > lb.BandsCount) return result;

                var.IsVector = false;
                var.Pixel = lb;
                var.Vector = null;
                // With no band given, a grid uses band 1 and other raster layers use band 0.
                if (i == 0)
                {
                    if (lb.IsGrid())
                        var.Band = 1;
                    else
                        var.Band = 0;
                }
                else
                    var.Band = i;

                // Each layer and band pair gets one slot, so "OUT = A + A" registers A once at
                // index 1, after OUT at 0, and emits two raster items with index 1.
                i = findVariable(ref a, var);
                if (i < 0)
                {
                    i = a.parser.Variables.Count;
                    a.parser.Variables.Add(var);
                }

                // The first raster variable is the target and is not added to the RPN list; those
                // read after '=' are added.
                if (a.state > 3)
                {
                    itm.Type = T_raItemType.raPixel;
                    itm.Value = i;
                    a.parser.oRPN.Add(itm);
                    a.last = T_raItemType.raPixel;
                }
            }

            result = true;
            return result;
        }

        //statistics	
        /// <summary>
        ///  Find statistics defined by user.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_v"></param>
        /// <returns>
        ///  statistic index
        /// </returns>
        public static int findVariable(ref T_raParserArgs a, T_raStatistic _v)
        {
            // Finds a statistic with the same layer, the same field or band, and the same
            // function; returns its index in Statistics, or -1.
            int result = -1;
            T_raStatistic v;
            int i;

            if ( _v.IsVector ) 
            {
				for ( i= 0; i <= a.parser.Statistics.Count -1 ; i++) 
                {
                    v = a.parser.Statistics[i];
                    if (!v.IsVector) continue;

                    if ((LorlaRel.RTL.__Global.CompareText(_v.Vector.Name, v.Vector.Name) == 0) && (LorlaRel.RTL.__Global.CompareText(_v.Field, v.Field) == 0) && (_v.Func == v.Func))
                    {
                        result = i;
                        break;
                    }
                }
            }
            else
            {
                for (i = 0; i <= a.parser.Statistics.Count - 1; i++)
                {
                    v = a.parser.Statistics[i];
                    if (v.IsVector) continue;

                    if ((LorlaRel.RTL.__Global.CompareText(_v.Pixel.Name, v.Pixel.Name) == 0) && (_v.Band == v.Band) && (_v.Func == v.Func))
                    {
                        result = i;
                        break;
                    }
                }
            }

            return result;
        }

        /// <summary>
        ///  Get statistical function.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_s"></param>
        ///<param name= "_f"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool getFunc(ref T_raParserArgs a, String _s, out DRAROVEL_StatisticalFunction _f)
        {
            // Maps a statistic name such as AVG, STDEV or COUNTNULL to its function by
            // CompareText; for any other word it sets _f to the default value and returns false.
            bool result = true;

            if (LorlaRel.RTL.__Global.CompareText(_s, "AVG") == 0)
                _f = DRAROVEL_StatisticalFunction.Average;
            else
                if (LorlaRel.RTL.__Global.CompareText(_s, "COUNT") == 0)
                    _f = DRAROVEL_StatisticalFunction.Count;
                else
                    if (LorlaRel.RTL.__Global.CompareText(_s, "COUNTNULL") == 0)
                        _f = DRAROVEL_StatisticalFunction.CountMissings;
                    else
                        if (LorlaRel.RTL.__Global.CompareText(_s, "MAX") == 0)
                            _f = DRAROVEL_StatisticalFunction.Max;
                        else
                            if (LorlaRel.RTL.__Global.CompareText(_s, "MAJORITY") == 0)
                                _f = DRAROVEL_StatisticalFunction.Majority;
                            else
                                if (LorlaRel.RTL.__Global.CompareText(_s, "MEDIAN") == 0)
                                    _f = DRAROVEL_StatisticalFunction.Median;
                                else
                                    if (LorlaRel.RTL.__Global.CompareText(_s, "MIN") == 0)
                                        _f = DRAROVEL_StatisticalFunction.Min;
                                    else
                                        if (LorlaRel.RTL.__Global.CompareText(_s, "MINORITY") == 0)
                                            _f = DRAROVEL_StatisticalFunction.Minority;
                                        else
                                            if (LorlaRel.RTL.__Global.CompareText(_s, "RANGE") == 0)
                                                _f = DRAROVEL_StatisticalFunction.Range;
                                            else
                                                if (LorlaRel.RTL.__Global.CompareText(_s, "STDEV") == 0)
                                                    _f = DRAROVEL_StatisticalFunction.StandardDeviation;
                                                else
                                                    if (LorlaRel.RTL.__Global.CompareText(_s, "SUM") == 0)
                                                        _f = DRAROVEL_StatisticalFunction.Sum;
                                                    else
                                                        if (LorlaRel.RTL.__Global.CompareText(_s, "VARIANCE") == 0)
                                                            _f = DRAROVEL_StatisticalFunction.Variance;
                                                        else
                                                            if (LorlaRel.RTL.__Global.CompareText(_s, "VARIETY") == 0)
                                                                _f = DRAROVEL_StatisticalFunction.Variety;
                                                            else
                                                            {
                                                                _f = default(DRAROVEL_StatisticalFunction);
                                                                result = false;
                                                            }

            return result;
        }

        /// <summary>
        ///  Get statistical function.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_l"></param>
        ///<param name= "_r"></param>
        ///<param name= "_f"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool makeFunc(ref T_raParserArgs a, String _l, String _r, DRAROVEL_StatisticalFunction _f)
        {
            // Builds a statistic item from the layer part, the field or band part and the function
            // of a statistic call, and appends it to oRPN. Layers are checked as in findVariable,
            // except that a raster layer that is not a grid needs an explicit band.
            T_raStatistic stat = default(T_raStatistic);
            T_raItem itm;
            DRAROVEL_Layer l;
            DRAROVEL_LayerVector lv;
            DRAROVEL_LayerPixel lb;
            DRAROVEL_FieldInfo fi;
            int i;

            bool result = false;
            if (a.last != T_raItemType.raOperator) return result;

            l = a.parser.findLayer(_l);
            if (l == null) return result;

            if (l.IsVector())
            {
                lv = l as DRAROVEL_LayerVector;

                if ( LorlaRel.RTL.__Global.IsStringEmpty( _r ) ) return result;

                i = lv.FindField(_r);
                if (i < 0) return result;

                fi = lv.FieldInfo(i);
                if ((fi.FieldType != DRAROVEL_FieldType.Float) && (fi.FieldType != DRAROVEL_FieldType.Number)) return result;

                stat.IsVector = true;
                stat.Vector = lv;
                stat.Field = _r;
                stat.Func = _f;

                i = findVariable(ref a, stat);
                if (i < 0)
                {
                    i = a.parser.Statistics.Count;
                }
                a.parser.Statistics.Add(stat);
                itm.Type = T_raItemType.raStatistic;
                itm.Value = i;
                a.parser.oRPN.Add(itm);
                a.last = T_raItemType.raStatistic;
            }
            else
            {
                lb = l as DRAROVEL_LayerPixel;

                i = strToIndex(ref a, _r, l.IsGrid());
                if (i == -int.MaxValue) return result;

                if (lb.IsGrid() && (i < 0)) return result;

                if (i > lb.BandsCount) return result;

                stat.IsVector = false;
                stat.Pixel = lb;
                stat.Func = _f;
                // With no band, a grid uses band 1, while any other raster layer fails instead of
                // using band 0.
                if (i == 0)
                {
                    if (lb.IsGrid())
                        stat.Band = 1;
                    else
                        return result;
                }
                else
                    stat.Band = i;

                i = findVariable(ref a, stat);
                if (i < 0)
                {
                    i = a.parser.Statistics.Count;
                }
                a.parser.Statistics.Add(stat);
                itm.Type = T_raItemType.raStatistic;
                itm.Value = i;
                a.parser.oRPN.Add(itm);
                a.last = T_raItemType.raStatistic;
            }

            result = true;
            return result;
        }

        /// <summary>
        ///  Convert expression.
        /// </summary>
        /// <param name="a">arguments</param>
        ///<param name= "_l"></param>
        ///<param name= "_r"></param>
        /// <returns>
        ///  true if OK
        /// </returns>
        public static bool makeNumber(ref T_raParserArgs a, String _l, String _r)
        {
            // Classifies a finished word in this order: a whole number or a number with fraction,
            // the constants PI and E, the words DIV, MOD, NOT, AND, OR and XOR, a statistic name,
            // a registered function, and finally a layer reference. A layer whose name matches an
            // earlier word, such as E or AND, is never read as a layer. Returns false when a
            // fraction part is not a whole number, a function check fails or no layer matches.
            float f;
            int i;
            bool b;

            bool result = true;
            // TryStrToInt decides whether the word is a number; the fraction part is joined back
            // with a dot for DotStrToFloat, so "3" and "25" give 3.25.
            if (LorlaRel.RTL.__Global.TryStrToInt(_l, out i))
            {
                String sa = _r;
                int sal;
                if (sa != null) sal = sa.Length; else sal = 0;
                if (sal == 0)
                {
                    f = (float)LorlaRel.RTL.__Global.DotStrToFloat(_l);
                    checkNumber(ref a, f);
                    return result;
                }
                else
                {
                    // A fraction part must itself be a whole number, so "3.R" is rejected here
                    // rather than read as a band.
                    if (LorlaRel.RTL.__Global.TryStrToInt(_r, out i))
                    {
                        f = (float)LorlaRel.RTL.__Global.DotStrToFloat(_l + "." + _r);
                        checkNumber(ref a, f);
                        return result;
                    }
                    else
                    {
                        result = false;
                        return result;
                    }
                }
            }

            b = true;
            // PI is a fixed float and E comes from Exp(1); the operator words go through
            // checkOperator as if they were symbols.
            if (LorlaRel.RTL.__Global.CompareText(_l, "PI") == 0)
                checkNumber(ref a, 3.1415927f);
            else
                if (LorlaRel.RTL.__Global.CompareText(_l, "E") == 0)
                    checkNumber(ref a, (float)LorlaRel.RTL.__Global.Exp(1));
                else
                    if (LorlaRel.RTL.__Global.CompareText(_l, "DIV") == 0)
                        checkOperator(ref a, T_raOperatorType.raDivInt);
                    else
                        if (LorlaRel.RTL.__Global.CompareText(_l, "MOD") == 0)
                            checkOperator(ref a, T_raOperatorType.raModulo);
                        else
                            if (LorlaRel.RTL.__Global.CompareText(_l, "NOT") == 0)
                                checkOperator(ref a, T_raOperatorType.raNOT);
                            else
                                if (LorlaRel.RTL.__Global.CompareText(_l, "AND") == 0)
                                    checkOperator(ref a, T_raOperatorType.raAND);
                                else
                                    if (LorlaRel.RTL.__Global.CompareText(_l, "OR") == 0)
                                        checkOperator(ref a, T_raOperatorType.raOR);
                                    else
                                        if (LorlaRel.RTL.__Global.CompareText(_l, "XOR") == 0)
                                            checkOperator(ref a, T_raOperatorType.raXOR);
                                        else
                                        {
                                            // After a comma restart, skip makes the name bypass
                                            // the statistic lookup once so it is looked up among
                                            // registered functions; the flag is cleared at the
                                            // same time.
                                            if (a.skip)
                                                a.skip = false;
                                            else
                                                if (getFunc(ref a, _l, out a.sfunc))
                                                {
                                                    // Returning with state 6 tells Parse that a
                                                    // statistic argument follows; Parse itself checks
                                                    // for the '('.
                                                    a.state = 6;
                                                    return result;
                                                }

                                            // An index of 0 or more means a registered function,
                                            // which checkFunc turns into a function item or a
                                            // NoData constant.
                                            i = __Global.raFunctions().Find(_l);
                                            if (i >= 0)
                                            {
                                                if (!checkFunc(ref a, i))
                                                {
                                                    result = false;
                                                    return result;
                                                }
                                            }
                                            else
                                                b = false;
                                        }

            if (b)
                return result;

            // No other meaning fit, so the word, together with any part after its dot in _r, is
            // taken as a layer reference.
            if (!findVariable(ref a, _l, _r))
                result = false;

            return result;
        }
        
        /// <summary>
        ///  Evaluate function.
        /// </summary>
        /// <param name="a">arguments</param>
        public static void evaluateFunction(ref T_raParserEvalArgs a)
        {
            // Looks up the function by the index stored in its item, computes it with the parser
            // as argument, and pushes the result as a number onto oStack.
            T_raFunction fnc;

            fnc = __Global.oraFunctions[LorlaRel.RTL.__Global.VarToInt32(a.itm.Value)];
            a.val.Type = T_raItemType.raNumber;
            a.val.Value = fnc.Evaluate(a.parser);
            a.parser.oStack.Push(a.val);
        }

        #endregion // static

        #region Nested declarations
        /// <summary>
        ///  Parser item struct.
        /// </summary>
        public struct DRAROVEL_RaParserArgs
        {
            #region properties
            ///<summary>
            ///</summary>
            ///<param name= "llst"></param>
            public TList<DRAROVEL_Layer> llst; //list of already used layers
            ///<summary>
            ///</summary>
            ///<param name= "stat"></param>
            public T_raStatistic  stat; //same as above for statistic
            #endregion
        }

        /// <summary>
        ///  Parser item struct.
        /// </summary>
        public struct T_raParserArgs
        {
            #region properties
            ///<summary>
            ///  Character.
            ///</summary>
            public char c;
            ///<summary>
            ///  Operator.
            ///</summary>
            public T_raOperatorType opr1;
            ///<summary>
            ///  Stack.
            ///</summary>
            public DRAROVEL_Stack<T_raItem> stack;
            ///<summary>
            ///  Instance of parser.
            ///</summary>
            public T_raParser parser;
            ///<summary>
            ///  Item type.
            ///</summary>
            public T_raItemType last;
            ///<summary>
            ///  String builder.
            ///</summary>
            public System.Text.StringBuilder sb;
            ///<summary>
            ///  Skip flag.
            ///</summary>
            public bool skip;
            ///<summary>
            ///  Statistical function
            ///</summary>
            public DRAROVEL_StatisticalFunction sfunc;
            ///<summary>
            ///  Work state.
            ///</summary>
            public int state;
            #endregion
        }

        /// <summary>
        ///  Evaluation arguments.
        /// </summary>
        public struct T_raParserEvalArgs
        {
            #region properties
            ///<summary>
            ///  Item.
            ///</summary>
            public T_raItem itm;
            ///<summary>
            ///  Value.
            ///</summary>
            public T_raItem val;
            ///<summary>
            ///  Instance of parser.
            ///</summary>
            public T_raParser parser;
            #endregion
        }
        #endregion // Nested declarations
    }
}
