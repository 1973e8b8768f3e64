/*
 * Maps SQL-style scalar function names to static evaluator methods, and keeps a list of
 * T_FunctionParser objects with one entry per function added. The constructor fills a
 * case-insensitive name table once. Add looks a name up in that table and prepares a new parser
 * with the matching delegate, or with funcUNKNOWN when the name is absent, then appends the parser
 * and returns its index. Each evaluator takes an argument array plus a count, converts the values
 * it needs through the RTL conversion helpers, and returns Unassigned when given too few
 * arguments. Multi-argument evaluators read the last argument from index 0 and earlier arguments
 * from higher indices.
 */
using System;

using LorlaRel.RTL;

#pragma warning disable 1591

namespace LorlaRel.RENNORIX
{
    internal class T_FunctionList : TObjectList<Object>
    {
        /// <summary>
        /// Name-to-evaluator table shared by Add and IsFunction. It is filled in the constructor,
        /// and both of those methods see whatever names it holds.
        /// </summary>
        internal TDictionary<string, T_FunctionDelegate> oFuncNames;

        /// <summary>
        /// The as cast yields null rather than an exception if the item at that index is not a
        /// T_FunctionParser. The new modifier hides any base member of the same name.
        /// </summary>
        internal new T_FunctionParser fget_Item(int _index) { return base[_index] as T_FunctionParser; }

        public T_FunctionList()
            : base()
        {
            // Set before any parser is added, so every parser appended by Add falls under the
            // ownership handling the base list applies when OwnsObjects is true.
            this.OwnsObjects = true;

            // OrdinalIgnoreCase makes lookups case-insensitive, so "abs", "Abs" and "ABS" all find
            // funcABS. Characters are compared ordinally, not by culture.
            oFuncNames = new TDictionary<string, T_FunctionDelegate>(StringComparer.OrdinalIgnoreCase);
            T_FunctionDelegate del;

            // Registered names need not match method names: ASIN, ACOS and ATAN go to the ARC
            // methods, and STRPOS goes to funcPOS. Only the keys added here count as known to
            // IsFunction.
            del = new T_FunctionDelegate(funcABS);
            oFuncNames.Add("ABS", del);
            del = new T_FunctionDelegate(funcARCSIN);
            oFuncNames.Add("ASIN", del);
            del = new T_FunctionDelegate(funcARCCOS);
            oFuncNames.Add("ACOS", del);
            del = new T_FunctionDelegate(funcARCTAN);
            oFuncNames.Add("ATAN", del);
            del = new T_FunctionDelegate(funcCEIL);
            oFuncNames.Add("CEIL", del);
            del = new T_FunctionDelegate(funcCOS);
            oFuncNames.Add("COS", del);
            del = new T_FunctionDelegate(funcDEGREES);
            oFuncNames.Add("DEGREES", del);
            del = new T_FunctionDelegate(funcEXP);
            oFuncNames.Add("EXP", del);
            del = new T_FunctionDelegate(funcFLOOR);
            oFuncNames.Add("FLOOR", del);
            del = new T_FunctionDelegate(funcLN);
            oFuncNames.Add("LN", del);

            del = new T_FunctionDelegate(funcLOG);
            oFuncNames.Add("LOG", del);

            del = new T_FunctionDelegate(funcLOG10);
            oFuncNames.Add("LOG10", del);
            del = new T_FunctionDelegate(funcPI);
            oFuncNames.Add("PI", del);
            del = new T_FunctionDelegate(funcPOWER);
            oFuncNames.Add("POWER", del);
            del = new T_FunctionDelegate(funcRADIANS);
            oFuncNames.Add("RADIANS", del);
            del = new T_FunctionDelegate(funcROUND);
            oFuncNames.Add("ROUND", del);

            del = new T_FunctionDelegate(funcSIN);
            oFuncNames.Add("SIN", del);
            del = new T_FunctionDelegate(funcSQRT);
            oFuncNames.Add("SQRT", del);
            del = new T_FunctionDelegate(funcTAN);
            oFuncNames.Add("TAN", del);
            del = new T_FunctionDelegate(funcTRUNC);
            oFuncNames.Add("TRUNC", del);

            // String functions follow. The entries above are numeric and convert their inputs with
            // VarToDouble.
            del = new T_FunctionDelegate(funcLENGTH);
            oFuncNames.Add("LENGTH", del);
            del = new T_FunctionDelegate(funcUPPER);
            oFuncNames.Add("UPPER", del);
            del = new T_FunctionDelegate(funcLOWER);
            oFuncNames.Add("LOWER", del);
            del = new T_FunctionDelegate(funcPOS);
            oFuncNames.Add("STRPOS", del);
            del = new T_FunctionDelegate(funcSUBSTR);
            oFuncNames.Add("SUBSTR", del);
            del = new T_FunctionDelegate(funcLEFT);
            oFuncNames.Add("LEFT", del);
            del = new T_FunctionDelegate(funcRIGHT);
            oFuncNames.Add("RIGHT", del);
            del = new T_FunctionDelegate(funcTRIM);
            oFuncNames.Add("TRIM", del);
        }

        /// <summary>
        /// An unknown name does not fail. It still gets a parser, bound to funcUNKNOWN, so that
        /// call evaluates to Unassigned. The lookup uses the table's case-insensitive comparer, and
        /// Prepare receives the caller's spelling of the name, not the registered key.
        /// </summary>
        public int Add(string _name)
        {
            int result;
            T_FunctionParser parser;
            T_FunctionDelegate del;

            parser = new T_FunctionParser();

            if (oFuncNames.TryGetValue(_name, out del))
                parser.Prepare(_name, del);
            else
            {
                del = new T_FunctionDelegate(funcUNKNOWN);
                parser.Prepare(_name, del);
            }

            // Returns the index the base list assigns to the new parser, which can later be passed
            // to the indexer.
            result = base.Add(parser);

            return result;
        }

        /// <summary>
        /// Uses the same case-insensitive table as Add, so any name for which this returns false
        /// would be bound to funcUNKNOWN by Add.
        /// </summary>
        public bool IsFunction(string _name)
        {
            return oFuncNames.ContainsKey(_name);
        }

        /// <summary>
        /// IndexerName gives the indexer the metadata name Items. The getter goes through
        /// fget_Item, so it returns null for an item that is not a parser.
        /// </summary>
        [System.Runtime.CompilerServices.IndexerName("Items")]
        public T_FunctionParser this[int _index]
        {
            get { return fget_Item(_index); }
        }

        /// <summary>
        /// Pattern shared by the one-argument numeric evaluators: a _count of zero gives
        /// Unassigned; otherwise only _arg[0] is converted with VarToDouble and passed to the RTL
        /// routine. Extra arguments are ignored.
        /// </summary>
        static internal Object funcABS(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Abs(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcARCSIN(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.ArcSin(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcARCCOS(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.ArcCos(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcARCTAN(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.ArcTan(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcCEIL(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Ceil(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcCOS(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Cos(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcDEGREES(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.RadToDeg(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcEXP(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Exp(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcFLOOR(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.FloorS(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcLN(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Ln(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Needs at least two arguments. _arg[1] is passed as LogN's first parameter and _arg[0] as
        /// its second, so _arg[1]=2 and _arg[0]=8 call LogN(2, 8). With only one argument the
        /// result is Unassigned even though _arg[0] exists.
        /// </summary>
        static internal Object funcLOG(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 1)
                result = LorlaRel.RTL.__Global.LogN(LorlaRel.RTL.__Global.VarToDouble(_arg[1]), LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcLOG10(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Log10(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Ignores _arg and _count entirely and returns Math.PI boxed as a double, so PI yields the
        /// same value whatever arguments it is given.
        /// </summary>
        static internal Object funcPI(Object[] _arg, int _count)
        {
            return Math.PI;
        }

        /// <summary>
        /// Uses the same argument order as funcLOG: _arg[1]=2 and _arg[0]=10 call Power(2, 10).
        /// Fewer than two arguments give Unassigned.
        /// </summary>
        static internal Object funcPOWER(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 1)
                result = LorlaRel.RTL.__Global.Power(LorlaRel.RTL.__Global.VarToDouble(_arg[1]), LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcRADIANS(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.DegToRad(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// One argument rounds _arg[0] with RoundS. Two or more take the value from _arg[1] and the
        /// digit count from _arg[0], which is negated before RoundTo: _arg[1]=3.14159 and _arg[0]=2
        /// call RoundTo(3.14159, -2). Zero arguments give Unassigned.
        /// </summary>
        static internal Object funcROUND(Object[] _arg, int _count)
        {
            Object result;
            if (_count == 1)
                result = LorlaRel.RTL.__Global.RoundS(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else if (_count > 1)
                result = LorlaRel.RTL.__Global.RoundTo(LorlaRel.RTL.__Global.VarToDouble(_arg[1]), -LorlaRel.RTL.__Global.VarToInt32(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcSIN(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Sin(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcSQRT(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Sqrt(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcTAN(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Tan(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcTRUNC(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.TruncS(LorlaRel.RTL.__Global.VarToDouble(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// A null string from VarToString counts as length 0 rather than throwing. The length is
        /// returned boxed as an int.
        /// </summary>
        static internal Object funcLENGTH(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
            {
                string str = LorlaRel.RTL.__Global.VarToString(_arg[0]);
                result = (str != null) ? str.Length : 0;
            }
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcUPPER(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.UpperCase(LorlaRel.RTL.__Global.VarToString(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcLOWER(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.LowerCase(LorlaRel.RTL.__Global.VarToString(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Passes _arg[0] as Pos's first parameter and _arg[1] as its second, and needs at least
        /// two arguments.
        /// </summary>
        static internal Object funcPOS(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 1)
                result = LorlaRel.RTL.__Global.Pos(LorlaRel.RTL.__Global.VarToString(_arg[0]), LorlaRel.RTL.__Global.VarToString(_arg[1]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Needs three arguments: _arg[2] is the string, _arg[1] the start and _arg[0] the length
        /// handed to Copy. For example, _arg[2]="database", _arg[1]=4 and _arg[0]=4 call
        /// Copy("database", 4, 4). Fewer than three give Unassigned.
        /// </summary>
        static internal Object funcSUBSTR(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 2)
                result = LorlaRel.RTL.__Global.Copy(LorlaRel.RTL.__Global.VarToString(_arg[2]), LorlaRel.RTL.__Global.VarToInt32(_arg[1]), LorlaRel.RTL.__Global.VarToInt32(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// The string comes from _arg[1] and the count from _arg[0]. The copy starts at 0.
        /// </summary>
        static internal Object funcLEFT(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 1)
                result = LorlaRel.RTL.__Global.Copy(LorlaRel.RTL.__Global.VarToString(_arg[1]), 0, LorlaRel.RTL.__Global.VarToInt32(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// The start is the string length minus the requested count, so "abcdef" with _arg[0]=2
        /// calls Copy("abcdef", 4, 2). A null string is treated as length 0.
        /// </summary>
        static internal Object funcRIGHT(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 1)
            {
                string str = LorlaRel.RTL.__Global.VarToString(_arg[1]);
                int len = (str != null) ? str.Length : 0;
                result = LorlaRel.RTL.__Global.Copy(str, len - LorlaRel.RTL.__Global.VarToInt32(_arg[0]) + 0, LorlaRel.RTL.__Global.VarToInt32(_arg[0]));
            }
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        static internal Object funcTRIM(Object[] _arg, int _count)
        {
            Object result;
            if (_count > 0)
                result = LorlaRel.RTL.__Global.Trim(LorlaRel.RTL.__Global.VarToString(_arg[0]));
            else
                result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }

        /// <summary>
        /// Add binds this to every name missing from the table. It ignores its arguments and always
        /// returns Unassigned.
        /// </summary>
        static internal Object funcUNKNOWN(Object[] _arg, int _count)
        {
            Object result;
            result = LorlaRel.RTL.__Global.Unassigned();
            return result;
        }
    }
}
