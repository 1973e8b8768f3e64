using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Text;

namespace C1.TalreNex
{
    /// <exclude/>
    /// <summary>
    /// A length given by an expression of other lengths, such as "parent.width/2+1mm" or
    /// "max(2cm,prev.height)". The expression is kept in postfix order: operands (numbers as double,
    /// lengths as <see cref="LengthBase"/>) followed by their operator, which is one of the shared
    /// operator instances below or an <see cref="OpFunction"/>.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal class LengthExp : LengthBase
    {
        /// <exclude/>
        /// <summary>An operator or function of an expression; compared by reference.</summary>
        public sealed class Operator
        {
            /// <summary>
            /// Sub and UnMinus both print "-", just as Add and UnPlus both print "+". Only the
            /// instance tells them apart, so elements must hold the shared instances below, never a
            /// new Operator.
            /// </summary>
            private readonly string _text;
            internal Operator(string text) { _text = text; }
            public override string ToString() { return _text; }
        }

        /// <exclude/>
        /// <summary>A call of a function (Min or Max) on the given number of operands.</summary>
        public sealed class OpFunction
        {
            private readonly Operator _functionAlg;
            private readonly int _operandCount;

            public OpFunction(Operator functionAlg, int operandCount)
            {
                _functionAlg = functionAlg;
                _operandCount = operandCount;
            }

            public Operator FunctionAlg { get { return _functionAlg; } }
            public int OperandCount { get { return _operandCount; } }

            public override bool Equals(object obj)
            {
                OpFunction f = obj as OpFunction;
                // Functions compare by operator instance and operand count, so min of 2 operands
                // differs from min of 3.
                return f != null && f._functionAlg == _functionAlg && f._operandCount == _operandCount;
            }

            public override int GetHashCode()
            {
                return _functionAlg.GetHashCode() ^ _operandCount;
            }
        }

        public static readonly Operator Add = new Operator("+");
        public static readonly Operator Sub = new Operator("-");
        public static readonly Operator Mul = new Operator("*");
        public static readonly Operator Div = new Operator("/");
        /// <summary>a % b: a percent of b.</summary>
        public static readonly Operator Percent = new Operator("%");
        public static readonly Operator UnMinus = new Operator("-");
        public static readonly Operator UnPlus = new Operator("+");
        /// <summary>Marks a parenthesized part.</summary>
        public static readonly Operator Bracket = new Operator("()");
        /// <summary>Marks a missing argument.</summary>
        public static readonly Operator EmptyArg = new Operator("");
        public static readonly Operator Min = new Operator("min");
        public static readonly Operator Max = new Operator("max");

        private readonly object[] _elements;

        /// <exclude/>
        public LengthExp(params object[] elements)
        {
            _elements = elements;
        }

        /// <exclude/>
        public object[] Elements { get { return _elements; } }

        /// <exclude/>
        internal bool Equals(object[] elements)
        {
            // Elements compare one by one: numbers by value, lengths by their own Equals, and
            // operators by reference.
            if (elements == null || elements.Length != _elements.Length) return false;
            for (int i = 0; i < _elements.Length; i++)
            {
                if (!object.Equals(_elements[i], elements[i])) return false;
            }
            return true;
        }

        /// <exclude/>
        public override bool Equals(object obj)
        {
            LengthExp l = obj as LengthExp;
            if (l == null) return base.Equals(obj);
            return Equals(l._elements);
        }

        /// <exclude/>
        public override int GetHashCode()
        {
            // Order counts, as it does in Equals: for [a, b] the hash is (2*31 + h(a))*31 + h(b).
            int hash = _elements.Length;
            foreach (object e in _elements)
                hash = hash * 31 + (e == null ? 0 : e.GetHashCode());
            return hash;
        }

        /// <exclude/>
        /// <summary>Writes the expression back in infix form, parenthesized where needed.</summary>
        public override string ToString()
        {
            // Parentheses are written only where a Bracket element stands, and Compile emits one
            // for each "(...)" in the text. Elements [1, 2, Add, 3, Mul] print as "1+2*3".
            Stack<string> stack = new Stack<string>();
            foreach (object e in _elements)
            {
                OpFunction f = e as OpFunction;
                if (f != null)
                {
                    string[] args = new string[f.OperandCount];
                    // Operands come off the stack last first, so filling the array from the end
                    // keeps them in source order.
                    for (int i = args.Length - 1; i >= 0; i--) args[i] = stack.Pop();
                    stack.Push(f.FunctionAlg + "(" + string.Join(",", args) + ")");
                }
                else if (e == UnMinus || e == UnPlus)
                    stack.Push(e + stack.Pop());
                else if (e == Bracket)
                    stack.Push("(" + stack.Pop() + ")");
                else if (e == EmptyArg)
                    stack.Push(string.Empty);
                else if (e is Operator)
                {
                    string b = stack.Pop(), a = stack.Pop();
                    stack.Push(a + e + b);
                }
                else if (e is double)
                    stack.Push(((double)e).ToString(CultureInfo.InvariantCulture));
                else
                    stack.Push(Convert.ToString(e, CultureInfo.InvariantCulture));
            }
            // Leftover operands, such as [1, 2], give an empty string. Too few operands for an
            // operator throw from Pop.
            return stack.Count == 1 ? stack.Pop() : string.Empty;
        }

        /// <exclude/>
        public sealed class Predefined
        {
            /// <summary>
            /// 50 % parent width is 50 percent of it, which is half.
            /// </summary>
            static private LengthExp s_HorzCenter = new LengthExp(50.0, LengthRef.Predefined.ParentWidth, Percent);
            static private LengthExp s_VertCenter = new LengthExp(50.0, LengthRef.Predefined.ParentHeight, Percent);
            static private LengthExp[] s_Values = new LengthExp[] { s_HorzCenter, s_VertCenter };
            /// <summary>Half the parent's width.</summary>
            static public LengthExp HorzCenter { get { return s_HorzCenter; } }
            /// <summary>Half the parent's height.</summary>
            static public LengthExp VertCenter { get { return s_VertCenter; } }
            static public LengthExp[] Values { get { return s_Values; } }
        }

        /// <exclude/>
        /// <summary>
        /// Compiles the text of an expression into postfix elements. Operands are numbers, lengths
        /// ("1mm") and references ("parent.width"); operators are + - * / % (a % b is a percent of b)
        /// with the usual precedence, unary + and -, parentheses and min(...), max(...).
        /// </summary>
        public static class Compiler
        {
            /// <summary>
            /// These characters also end an operand, so "1e-3" is read as "1e", then '-', then "3".
            /// </summary>
            public const string OperatorChars = "+-*/%";

            private sealed class Call
            {
                public Operator Function;
                /// <summary>
                /// A call starts with one argument and each comma adds one. An empty list such as
                /// "min()" is rejected as an invalid operand.
                /// </summary>
                public int Count = 1;
            }

            /// <summary>
            /// Unary operators bind tightest. With the "&gt;=" below, equal priorities pop first,
            /// so "8/2/2" compiles to 8 2 / 2 / and equals 2.
            /// </summary>
            private static int Priority(Operator op)
            {
                if (op == UnMinus || op == UnPlus) return 3;
                if (op == Mul || op == Div || op == Percent) return 2;
                return 1;
            }

            public static bool Compile(string s, out object[] elements, out string info)
            {
                // On failure elements is null and info says why; on success info is null. s must
                // not be null.
                elements = null;
                info = null;
                List<object> output = new List<object>();
                Stack<object> ops = new Stack<object>();   // Operator, "(" or Call
                bool expectOperand = true;
                int i = 0;
                while (i < s.Length)
                {
                    char c = s[i];
                    if (char.IsWhiteSpace(c)) { i++; continue; }
                    // A sign where an operand is due is unary, so "2--3" is 2 minus -3.
                    if (expectOperand && (c == '-' || c == '+'))
                    {
                        ops.Push(c == '-' ? UnMinus : UnPlus);
                        i++;
                        continue;
                    }
                    if (expectOperand && c == '(')
                    {
                        ops.Push("(");
                        i++;
                        continue;
                    }
                    // Only an operator, ")" or "," can follow an operand. A "(" there, as in
                    // "2(3)", ends at "Operator expected".
                    if (!expectOperand && OperatorChars.IndexOf(c) >= 0)
                    {
                        Operator op = c == '+' ? Add : c == '-' ? Sub : c == '*' ? Mul : c == '/' ? Div : Percent;
                        while (ops.Count > 0 && ops.Peek() is Operator && Priority((Operator)ops.Peek()) >= Priority(op))
                            output.Add(ops.Pop());
                        ops.Push(op);
                        expectOperand = true;
                        i++;
                        continue;
                    }
                    if (!expectOperand && (c == ')' || c == ','))
                    {
                        while (ops.Count > 0 && ops.Peek() is Operator)
                            output.Add(ops.Pop());
                        // Nothing is open below the operators, as with a stray ")" in "1)".
                        if (ops.Count == 0)
                        {
                            info = string.Format("Unexpected '{0}' at {1}.", c, i);
                            return false;
                        }
                        // A comma is valid only directly inside min or max, so "(1,2)" is
                        // rejected.
                        if (c == ',')
                        {
                            Call call = ops.Peek() as Call;
                            if (call == null)
                            {
                                info = string.Format("Unexpected ',' at {0}.", i);
                                return false;
                            }
                            call.Count++;
                            expectOperand = true;
                        }
                        else
                        {
                            object open = ops.Pop();
                            Call call = open as Call;
                            // "max(2cm,prev.height)" ends as 2cm, prev.height, OpFunction(Max, 2).
                            // A plain pair of parentheses leaves a Bracket for ToString.
                            output.Add(call != null ? (object)new OpFunction(call.Function, call.Count) : Bracket);
                        }
                        i++;
                        continue;
                    }
                    if (!expectOperand)
                    {
                        info = string.Format("Operator expected at {0}.", i);
                        return false;
                    }
                    // an operand: everything up to the next operator, parenthesis, comma or blank
                    int start = i;
                    while (i < s.Length && OperatorChars.IndexOf(s[i]) < 0 && s[i] != '(' && s[i] != ')' && s[i] != ',' && !char.IsWhiteSpace(s[i]))
                        i++;
                    string word = s.Substring(start, i - start);
                    // Only a name directly before "(" starts a call, so "min (1,2)" is not taken
                    // as one.
                    if (i < s.Length && s[i] == '(')
                    {
                        string name = word.ToLowerInvariant();
                        if (name != "min" && name != "max")
                        {
                            info = string.Format("Unknown function '{0}'.", word);
                            return false;
                        }
                        ops.Push(new Call { Function = name == "min" ? Min : Max });
                        i++;
                        continue;
                    }
                    double number;
                    // Plain numbers are tried first, so "2" stays a number rather than a length.
                    if (double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out number))
                        output.Add(number);
                    else
                    {
                        LengthBase length = LengthBase.Parse(word, false);
                        // An empty word, as in "1+)", is reported here, so Compile never emits
                        // EmptyArg.
                        if (length == null || word.Length == 0)
                        {
                            info = string.Format("Invalid operand '{0}'.", word);
                            return false;
                        }
                        output.Add(length);
                    }
                    expectOperand = false;
                }
                // Empty or blank text, or a trailing operator as in "1+", fails here.
                if (expectOperand)
                {
                    info = "Operand expected at the end.";
                    return false;
                }
                while (ops.Count > 0)
                {
                    object op = ops.Pop();
                    if (!(op is Operator))
                    {
                        info = "Missing ')'.";
                        return false;
                    }
                    output.Add(op);
                }
                elements = output.ToArray();
                return true;
            }
        }
    }
}
