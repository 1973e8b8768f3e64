/*
 * Holds the helpers for evaluating SQL-like query expressions: a bit-parallel matcher for LIKE
 * patterns, a wrapper around an external function delegate, a tagged operand record, an operand
 * stack, and name-indexed lists of members and functions. A LIKE matcher is built once from a
 * pattern with h5K0 and then tested against many values with z5K3. SqlLikePatternList creates such
 * matchers from upper-cased patterns and hands out their indices. SqlOperand instances are pushed
 * onto SqlOperandStack and stored as per-name slots in SqlMemberList and SqlFunctionList. In those
 * lists each new name starts with an IntValue of -1, and the slot is later updated by index.
 */
using LorlaRel.RENNORIX.Internal;
namespace Internal
{
    using system = global::System;
    using diag = global::System.Diagnostics;
    using io = global::System.IO;
    using sd = global::System.Drawing;
    using cs = global::System.ComponentModel;
    using stc = global::System.Runtime.CompilerServices;
    using RTL = global::LorlaRel.RTL;
    using RENNORIX = global::LorlaRel.RENNORIX;
    using LorlaRel.RENNORIX;
    using LorlaRel.RTL;

    /// <summary>
    ///   Internal class.
    ///   Used for processing strings like &apos;xxx_xxx_xxx%&apos;.
    /// </summary>
    internal class iA0
    {
        #region 705623041=0
        /// <summary>
        /// One inverted mask per UTF-16 code unit. A cleared bit means the character is accepted at
        /// that pattern position. Position p uses bit 31 - p, so position 0 is the top bit.
        /// </summary>
        private uint[] fCharMasks;
        /// <summary>
        /// Set of active positions during a match, also inverted: a 0 bit marks a reachable pattern
        /// position. It is instance state and is reset at the start of every z5K3 call.
        /// </summary>
        private uint fState;
        /// <summary>
        /// Cleared bits mark the positions directly before a '%' in the pattern. An active position
        /// there stays active on the next character, which lets '%' absorb any run of characters,
        /// including none.
        /// </summary>
        private uint fWildcardMask;
        /// <summary>
        /// Only the bit of the last pattern position is set, so (fState &amp; fFinalMask) == 0
        /// means the whole pattern has been consumed.
        /// </summary>
        private uint fFinalMask;
        /// <summary>
        ///   Prepare for locating strings like &apos;xxx_xxxx_xxx%&apos;.
        /// </summary>
        /// <param name="p">
        ///   search pattern
        /// </param>
        public void h5K0(string p)
        {
            int i, k;
            uint m0;
            // Start with every character rejected at every position. All 65536 entries are reset,
            // so a second h5K0 call on the same instance keeps no bits from an earlier pattern.
            for (i = 0; i <= 65535; i++)
            {
                fCharMasks[i] = uint.MaxValue;
            }
            // m0 collects the '_' positions and is applied to every character after the loop.
            m0 = uint.MaxValue;
            fWildcardMask = uint.MaxValue;
            fCharMasks[95] = fCharMasks[95] | ~Bit_set(0);
            // k is the next pattern position to assign. Position 0 is the start state, so the
            // first literal or '_' takes position 1, and '%' takes no position.
            k = 1;
            i = -1;
            // StringLast is used as the last valid index, so the pre-increment below walks i from
            // 0 up to that index.
            while (i < global::LorlaRel.RTL.__Global.StringLast(p))
            {
                i++;
                char value_0 = p[i];
                if (value_0 == '_')
                {
                    /* '_' is matching ANY character */
                    m0 &= Bit_set(k);
                }
                else if (value_0 == '%')
                {
                    // Marks the position reached so far, k - 1, as self-looping. For example '%AB'
                    // marks position 0, and 'AB%' marks position 2, which is also the final
                    // position.
                    fWildcardMask &= Bit_set(k - 1);
                    continue;
                }
                else
                {
                    /* only the corresponding bit in the inv. mask is set to 0 */
                    fCharMasks[(int)p[i]] = fCharMasks[(int)p[i]] & Bit_set(k);
                }
                k++;
            }
            // Example: pattern 'A_C' assigns positions 1, 2 and 3, k ends at 4, and fFinalMask
            // keeps only bit 28, the bit of position 3.
            fFinalMask = ~Bit_set(k - 1);
            /* apply the '_' positions to every character */
            if (m0 != uint.MaxValue)
            {
                // Clearing the '_' bits in every entry makes any character acceptable at those
                // positions.
                for (i = 0; i <= 65535; i++)
                {
                    fCharMasks[i] = fCharMasks[i] & m0;
                }
            }
        }
        /// <summary>
        /// result matching for the searched element
        /// </summary>
        /// <param name="s">the element to find out</param>
        /// <returns>true if matches, false no</returns>
        public bool z5K3(object s)
        {
            int i;
            int last;
            uint res1, res2;
            string tmp;
            int value_9;
            uint res0;
            bool result_5 = false;
            // A null value returns false before any matching, whatever the pattern.
            if (RTL.__Global.VarIsNull(s))
            {
                return result_5;
            }
            // The value is converted to text and upper-cased. SqlLikePatternList upper-cases its
            // patterns too, so matching through it compares letters as far as UpperCase folds
            // them.
            tmp = global::LorlaRel.RTL.__Global.UpperCase(global::LorlaRel.RTL.__Global.VarToString(s));
            // 0x7FFFFFFF clears only bit 31, so only position 0, before the first pattern
            // character, is active.
            fState = 2147483647;
            last = global::LorlaRel.RTL.__Global.StringLast(tmp);
            // When last is below 0 the loop does not run and the result stays false.
            for (i = 0; i <= last; i++)
            {
                value_9 = tmp[i];
                if (value_9 >= 0)
                {
                    res0 = fCharMasks[value_9];
                }
                else
                {
                    res0 = uint.MaxValue;
                }
                // Shifting right moves every active position p to p + 1. OR with the character
                // mask keeps the move only where this character is accepted. The shift fills bit
                // 31 with 0, but every mask entry has bit 31 set, so position 0 is never
                // re-entered and the match stays anchored at the start unless the pattern begins
                // with '%'.
                res1 = (fState >> 1) | res0;
                // res2 carries the current active bits only at '%'-marked positions, and all its
                // other bits are 1. ANDing it with res1 keeps those positions active without
                // consuming pattern characters.
                res2 = fState | fWildcardMask;
                fState = res1 & res2;
                // No position is active any more, so nothing later can match and the scan stops
                // early.
                if (fState == uint.MaxValue)
                {
                    return result_5;
                }
                // Acceptance is tested only at the last character, so pattern 'AB' does not match
                // 'ABC'. Worked example: pattern 'A_C' against 'ABC' moves from position 0 to 1 on
                // 'A', to 2 on 'B' through the '_' mask, and to 3 on 'C'. Bit 28 is then cleared,
                // so the call returns true.
                if ((fState & fFinalMask) == 0 && i == global::LorlaRel.RTL.__Global.StringLast(tmp))
                {
                    result_5 = true;
                    return result_5;
                }
            }
            return result_5;
        }

        /// <summary>
        ///   Helper for obtaining the right bit.
        /// </summary>
        /// <param name="p">
        ///   Position.
        /// </param>
        /// <returns>
        ///   Masked bit.
        /// </returns>
        internal static uint Bit_set(int p)
        {
            uint result_3;
            // Returns all ones except bit 31 - p. For example, p = 0 gives 0x7FFFFFFF and p = 3
            // gives 0xEFFFFFFF.
            result_3 = ~(0x80000000 >> p);
            return result_3;
        }
        public iA0()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            // The table has one entry per char value, so h5K0 and z5K3 index it directly with a
            // character code. h5K0 fills it and z5K3 reads it.
            fCharMasks = new uint[65536];
        }
        #endregion //705623041


    }

    /// <summary>
    ///   Internal class.
    ///   Used for calling user&apos;s external functions.
    /// </summary>
    internal class SqlExternalFunction
    {
        private string fName;
        /// <summary>
        /// Delegate invoked by Call. It stays null until SetFunction assigns it.
        /// </summary>
        private SqlExternalFunctionHandler fFunction;
        #region 705608231=1

        /// <summary>
        ///   Assign external function handler to object.
        /// </summary>
        /// <param name="name">
        ///   function name
        /// </param>
        /// <param name="fun">
        ///   external function address
        /// </param>
        public void SetFunction(string name, SqlExternalFunctionHandler fun)
        {
            fName = name;
            fFunction = fun;
        }
        #endregion

        #region 705608202=2

        /// <summary>
        ///   Call for external function
        /// </summary>
        /// <param name="args">
        ///   function arguments
        /// </param>
        /// <param name="cursor">
        ///   cursor
        /// </param>
        /// <returns>
        ///   result of the function
        /// </returns>
        public object Call(object[] args, int cursor)
        {
            // Only the first argument is checked. When it is null the delegate is not called and
            // NaN is returned. args must have at least one element, because args[0] is read.
            if (!global::LorlaRel.RTL.__Global.VarIsNull(args[0]))
            {
                // The whole argument array and the cursor are forwarded unchanged.
                return fFunction(args, cursor);
            }
            else
            {
                return (double.NaN);
            }
        }
        #endregion //705608202

        public SqlExternalFunction()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }
    }

    #region 705619118=3
    /// <summary>
    /// Holder for one operand or list entry: a SqlOperandTag tag, a data value and an integer slot. Default
    /// instances start with tag 0, an Unassigned value and 0.
    /// </summary>
    internal class SqlOperand
    {
        public SqlOperandTag Tag;
        public object Value;
        /// <summary>
        /// Integer slot. The member and function lists store -1 here for each newly added name,
        /// through SqlOperand(int).
        /// </summary>
        public int IntValue;
        public SqlOperand()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            Tag = (SqlOperandTag)0;
            Value = global::LorlaRel.RTL.__Global.Unassigned();
            IntValue = 0;
        }
        public SqlOperand(SqlOperand _val)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            Tag = _val.Tag;
            // The Value reference is copied, so both operands refer to the same object.
            Value = _val.Value;
            IntValue = _val.IntValue;
        }
        public SqlOperand(SqlOperandTag _typ, object _data)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            Tag = _typ;
            Value = _data;
            IntValue = 0;
        }
        public SqlOperand(int _i)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            Tag = (SqlOperandTag)0;
            Value = global::LorlaRel.RTL.__Global.Unassigned();
            IntValue = _i;
        }
        public SqlOperand(SqlParameterCode _c)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            // Entries built from SqlParameterCode get tag 7 and a value converted by kNq. IntValue keeps its
            // default of 0.
            Tag = (SqlOperandTag)7;
            Value = (object)global::LorlaRel.RENNORIX.__Global.kNq(_c);
        }
    }
    #endregion //705619118

    /// <summary>
    /// Stack of SqlOperand entries. The top of the stack is the last list item.
    /// </summary>
    internal class SqlOperandStack : DRAROVEL_Object
    {
        private TList<SqlOperand> fItems;
        internal SqlOperand GetItem(int _index)
        {
            SqlOperand result_5;
            // No bounds check is done here; an index outside 0..Count-1 is left to the list.
            result_5 = fItems[_index];
            return result_5;
        }
        internal int GetCount()
        {
            int result_4;
            result_4 = fItems.Count;
            return result_4;
        }
        protected internal override void doDestroy()
        {
            object obj_705631419;
            // The entries are cleared before the list is freed. The SqlOperand objects are not freed
            // individually.
            Clear();
            obj_705631419 = (object)fItems;
            // FreeObject takes the field's reference by ref, and whatever it leaves there is
            // written back to the field.
            RTL.__Global.FreeObject(ref obj_705631419);
            fItems = (global::LorlaRel.RTL.TList<Internal.SqlOperand>)obj_705631419;
            base.doDestroy();
        }
        #region 705628713=4
        public SqlOperandStack()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            fItems = new global::LorlaRel.RTL.TList<SqlOperand>();
        }

        public void Clear()
        {
            fItems.Clear();
        }
        #endregion //705628713

        #region 705628889=5
        public bool IsEmpty()
        {
            bool value_8;
            value_8 = (this.Count <= 0);
            return value_8;
        }
        #endregion

        public void Push(SqlOperand _entry)
        {
            // The same object is stored, not a copy, and it becomes the new top.
            fItems.Add(_entry);
        }
        #region 705629698=6
        public void PushParameter(SqlParameterCode _c)
        {
            fItems.Add(new SqlOperand(_c));
        }
        #endregion

        #region 705629805=7
        /// <summary>
        /// Peek. It reads index Count - 1, so on an empty stack this goes out of range; the same
        /// applies to Pop.
        /// </summary>
        public SqlOperand Peek()
        {
            SqlOperand value_10;
            value_10 = this[this.Count - 1];
            return value_10;
        }

        public void Pop()
        {
            // Discards the top without returning it, so read it with Peek first.
            fItems.RemoveAt(this.Count - 1);
        }

        /// <summary>
        ///     Return entry by index.
        /// </summary>
        [stc::IndexerNameAttribute("Items")]
        public SqlOperand this[int _index]
        {
            get
            {
                return GetItem(_index);
            }
        }

        /// <summary>
        ///     Current structure depth.
        /// </summary>
        public int Count
        {
            get
            {
                return GetCount();
            }
        }
        #endregion //705629805
    }

    /// <summary>
    /// class holding members list
    /// </summary>
    internal class SqlMemberList : DRAROVEL_Object
    {
        /// <summary>
        /// Names and values are parallel lists: the name at index i belongs to the operand at index
        /// i, and Add grows both together.
        /// </summary>
        private TStringList fNames;
        private TList<SqlOperand> fValues;
        internal SqlOperand GetItem(int _index)
        {
            SqlOperand result_foo_1;
            result_foo_1 = fValues[_index];
            return result_foo_1;
        }
        internal string GetName(int _index)
        {
            string result_bar_1;
            result_bar_1 = fNames[_index];
            return result_bar_1;
        }
        internal int GetCount()
        {
            int result_foo_3;
            result_foo_3 = fValues.Count;
            return result_foo_3;
        }
        internal void SetIntValue(int _index, int _val)
        {
            // Changes the stored operand in place, so every holder of the same SqlOperand sees the
            // new value.
            fValues[_index].IntValue = _val;
        }
        internal void SetValue(int _index, object _val)
        {
            fValues[_index].Value = _val;
        }
        #region 705630255=8
        public SqlMemberList()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            fNames = new TStringList();
            fValues = new TList<SqlOperand>();
        }

        protected internal override void doDestroy()
        {
            // Each list is released through FreeObject by reference, and the resulting reference
            // is stored back before the base destroy runs.
            object obj_705631413;
            obj_705631413 = (object)fNames;
            RTL.__Global.FreeObject(ref obj_705631413);
            fNames = (global::LorlaRel.RTL.TStringList)obj_705631413;
            obj_705631413 = (object)fValues;
            RTL.__Global.FreeObject(ref obj_705631413);
            fValues = (global::LorlaRel.RTL.TList<Internal.SqlOperand>)obj_705631413;
            base.doDestroy();
        }

        /// <summary>
        /// reset all data in the list
        /// </summary>
        public void Clear()
        {
            fNames.Clear();
            fValues.Clear();
        }
        #endregion //705630255

        #region 705630554=9
        /// <summary>
        /// adds information about callback function
        /// </summary>
        /// <param name="_name">callback function name</param>
        /// <param name="code">bind function in user mode</param>
        /// <returns>index token in the list</returns>
        public int Add(string _name, RENNORIX.DRAROVEL_SqlQueryBindFun code)
        {
            int result_3;
            // A name that is already present returns its index with no change, so adding a name
            // twice yields the same index.
            result_3 = fNames.IndexOf(_name);
            if (result_3 < 0)
            {
                result_3 = fNames.Add(_name);
                // A new slot gets tag 0, an Unassigned value and IntValue -1.
                fValues.Add(new SqlOperand(-1));
            }

            return result_3;
        }
        #endregion

        #region 705631005=10
        /// <summary>
        ///   Values read-get indexer declaration.
        /// </summary>
        [stc::IndexerNameAttribute("Items")]
        public SqlOperand this[int _index]
        {
            get
            {
                return GetItem(_index);
            }
        }

        public string NameOf(int _index)
        {
            return GetName(_index);
        }

        public void AssignIntValue(int _index, int _val)
        {
            SetIntValue(_index, _val);
        }

        public void AssignValue(int _index, object _val)
        {
            SetValue(_index, _val);
        }

        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        #endregion //705631005
    }

    /// <summary>
    /// class holding function list
    /// </summary>
    internal class SqlFunctionList : DRAROVEL_Object
    {
        /// <summary>
        /// Three parallel lists indexed alike: name, syntax text and operand.
        /// </summary>
        private TStringList fNames;
        private TStringList fSyntaxes;
        private TList<SqlOperand> fValues;
        internal SqlOperand GetItem(int _index)
        {
            SqlOperand result_foo_0;
            result_foo_0 = fValues[_index];
            return result_foo_0;
        }
        internal string GetName(int _index)
        {
            string result_bar_4;
            result_bar_4 = fNames[_index];
            return result_bar_4;
        }
        internal string GetSyntax(int _index)
        {
            string result_bar_5;
            result_bar_5 = fSyntaxes[_index];
            return result_bar_5;
        }
        internal int GetCount()
        {
            int result_bar_6;
            result_bar_6 = fValues.Count;
            return result_bar_6;
        }
        internal void SetValue(int _index, object _val)
        {
            // Updates the stored operand in place, like SqlMemberList.SetValue.
            fValues[_index].Value = _val;
        }
        #region 705631823=11
        public SqlFunctionList()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
            fNames = new TStringList();
            fSyntaxes = new TStringList();
            fValues = new TList<SqlOperand>();
        }

        protected internal override void doDestroy()
        {
            object obj_705633103;
            obj_705633103 = (object)fNames;
            RTL.__Global.FreeObject(ref obj_705633103);
            fNames = (global::LorlaRel.RTL.TStringList)obj_705633103;
            obj_705633103 = (object)fSyntaxes;
            RTL.__Global.FreeObject(ref obj_705633103);
            fSyntaxes = (global::LorlaRel.RTL.TStringList)obj_705633103;
            obj_705633103 = (object)fValues;
            RTL.__Global.FreeObject(ref obj_705633103);
            fValues = (global::LorlaRel.RTL.TList<Internal.SqlOperand>)obj_705633103;
            base.doDestroy();
        }
        public void Clear()
        {
            fNames.Clear();
            fSyntaxes.Clear();
            fValues.Clear();
        }
        #endregion 705631823

        public int Add(string _name, string _syntax)
        {
            int result_8;
            // For a duplicate name the stored syntax is kept and the new one is not recorded.
            result_8 = fNames.IndexOf(_name);
            if (result_8 < 0)
            {
                result_8 = fNames.Add(_name);
                // The index from fSyntaxes.Add replaces the one from fNames.Add. Both are the same
                // position as long as the two lists grow in step.
                result_8 = fSyntaxes.Add(_syntax);
                fValues.Add(new SqlOperand(-1));
            }

            return result_8;
        }
        #region 705633102=14
        /// <summary>
        ///   Values read-get indexer declaration.
        /// </summary>
        [stc::IndexerNameAttribute("Items")]
        public SqlOperand this[int _index]
        {
            get
            {
                return GetItem(_index);
            }
        }

        public string NameOf(int _index)
        {
            return GetName(_index);
        }

        public string SyntaxOf(int _index)
        {
            return GetSyntax(_index);
        }

        public void AssignValue(int _index, object _val)
        {
            SetValue(_index, _val);
        }

        public int Count
        {
            get
            {
                return GetCount();
            }
        }

        #endregion //705633102
    }

    internal class SqlLikePatternList : global::LorlaRel.RTL.TObjectList<object>
    {
        internal iA0 GetItem(int _index)
        {
            iA0 result_foo_6;
            // The as cast yields null for an entry that is not an iA0 matcher.
            result_foo_6 = base[_index] as iA0;
            return result_foo_6;
        }
        #region 705634184=13
        public int AddPattern(string s)
        {
            // Each call builds a new matcher, even for a pattern already in the list.
            iA0 r = new iA0();
            // The pattern is upper-cased here to pair with the upper-casing of values in z5K3.
            r.h5K0(global::LorlaRel.RTL.__Global.UpperCase(s));
            int result_13;
            // Returns the index from the base list's Add, which the indexer below accepts.
            result_13 = Add(r);
            return result_13;
        }
        /// <summary>
        /// returns pattern object
        /// </summary>
        [stc::IndexerNameAttribute("Items")]
        public new iA0 this[int _index]
        {
            get
            {
                return GetItem(_index);
            }
        }
        #endregion

        #region 705634208=14
        public SqlLikePatternList() : base()
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }

        public SqlLikePatternList(bool owner) : base(owner)
        {
            avEuQsNX65nYF5N6Zc.gYLhPW0fJ2M3j1Vv8G.FACGm7FmnHB0Yv6ymi();
            cc6.VTki();
        }
        #endregion //705634208
    }
}
