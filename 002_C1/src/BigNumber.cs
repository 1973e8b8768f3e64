/*
 * Arbitrary-precision signed integers kept as a sign plus a list of base-10000 groups, least
 * significant group first, with arithmetic, comparison and conversion operators. Each string and
 * long operand is first turned into a new BigNumber by the constructors, so every operator ends up
 * in its BigNumber overload. Sign handling lives in the operators, while AddMagnitudes,
 * SubtractMagnitudes and Compare with checkSign false work on magnitudes only. Division repeatedly
 * estimates a partial quotient, multiplies it back and subtracts. Conversion to long checks each
 * step for overflow and reports it through the nested NumericException, whose message comes from
 * the nested ErrorTable.
 */
using System;
using System.Runtime.Serialization;
using System.Collections.Generic;
using System.Globalization;

internal class BigNumber
{
    /// <summary>
    /// Each list element holds four decimal digits, 0 to 9999; ToString, ParseDigits and the carry
    /// steps all assume this base even where they write 10000 literally.
    /// </summary>
    protected const int ChunkBase = 10000;		// 1要素の基数 (10^4)
    protected bool isNegative = false;						// 符号（false=+/true=-)
    /// <summary>
    /// Index 0 is the least significant group. Arithmetic results have their high zero groups
    /// trimmed, and an empty list prints as 0.
    /// </summary>
    protected List<int> groups=new List<int>();	        // 大整数値

    #region ベース クラス メソッド

    // 初期化
    public BigNumber()
    {
    }

    /// <summary>
    /// Parsing goes through ParseDigits, so its digit grouping and non-digit rules apply here.
    /// </summary>
    public BigNumber(string value)
    {
        ParseDigits(value);
    }

    /// <summary>
    /// Convert long value to BigInteger. but, value is not converted within the 10000 digits.
    /// </summary>
    /// <param name="value"></param>
    public BigNumber(long value)
    {
        groups.Clear();

        // The sign is stored apart and the magnitude is split by repeated division by 10000;
        // 123456789 yields groups 6789, 2345, 1.
        isNegative = (value < 0);
        if (isNegative)
        {
            value = -value;
        }

        // The do-while makes zero produce one group, [0], rather than an empty list.
        do
        {
            groups.Add((int)(value % 10000L));		// １要素の単位は10000です
            value /= 10000L;
        }
        while(value != 0);
    }

    /// <summary>
    /// クローン (Value copy)
    /// </summary>
    /// <returns>オブジェクト</returns>
    public virtual object Clone()
    {
        // The group list is copied, so SubtractMagnitudes and DivideOrRemainder can change the
        // clone's groups without touching the source.
        return new BigNumber
        {
            isNegative = this.isNegative,
            groups = new List<int>(this.groups)               // シャローコピーのため、値コピーする。                
        };
    }

    /// <summary>
    /// 文字列表現
    /// </summary>
    /// <returns>文字列</returns>
    public override string ToString()
    {
        string s = "";

        if(groups.Count == 0)
        {
            s = "0";
        }
        else
        {
            int i;
            // Lower groups are taken from index 0 upward and prepended, each zero-padded to four
            // digits, while the top group is left unpadded; groups [5, 12] give "12" + "0005" =
            // "120005".
            for(i = 0;i < groups.Count - 1;i++)
            {
                s = groups[i].ToString("d4", CultureInfo.CurrentCulture) + s;
            }
            s = groups[i].ToString(CultureInfo.CurrentCulture) + s;
        }
        if(isNegative)
        {
            s = '-' + s;
        }

        return s;
    }

    #endregion

    #region 演算子オーバーロード(overload)

    public static BigNumber operator +(BigNumber a, string b)
    {
        return a + new BigNumber(b);
    }
    public static BigNumber operator +(BigNumber a, long b)
    {
        return a + new BigNumber(b);
    }
    /// <summary>
    /// Mixed signs reduce to subtracting the smaller magnitude from the larger and taking the sign
    /// of the larger; for 5 + (-8) the magnitudes give 8 − 5 = 3, marked negative. Equal signs add
    /// magnitudes and keep a's sign.
    /// </summary>
    public static BigNumber operator +(BigNumber a, BigNumber b)
    {
        if (!a.isNegative && b.isNegative)
        {
            // a+-b　→　a-b
            if (Compare(a, b, false) >= 0)
            {
                return SubtractMagnitudes(a, b);
            }

            BigNumber c = SubtractMagnitudes(b, a);
            c.isNegative = true;

            return c;
        }
        else if (a.isNegative && !b.isNegative)
        {
            // -a+b　→　-(a-b)　もしくは　b-a
            if (Compare(a, b, false) <= 0)
            {
                return SubtractMagnitudes(b, a);
            }

            BigNumber c = SubtractMagnitudes(a, b);
            c.isNegative = true;

            return c;
        }

        BigNumber c2 = AddMagnitudes(a, b);
        c2.isNegative = a.isNegative;

        return c2;
    }
    /// <summary>
    /// Returns a new object instead of changing a; the ++ operator then assigns it to the variable.
    /// </summary>
    public static BigNumber operator ++(BigNumber a)
    {
        return a + new BigNumber(1L);
    }

    public static BigNumber operator -(BigNumber a, string b)
    {
        return a - new BigNumber(b);
    }
    public static BigNumber operator -(BigNumber a, long b)
    {
        return a - new BigNumber(b);
    }
    /// <summary>
    /// Opposite signs become a magnitude sum with a's sign, and equal signs subtract the smaller
    /// magnitude from the larger. For 3 − 7 the magnitudes compare as less, so 7 − 3 = 4 gets the
    /// sign opposite to a, giving −4.
    /// </summary>
    public static BigNumber operator -(BigNumber a, BigNumber b)
    {
        if (a.isNegative && !b.isNegative)
        {
            // -a-b　→　-(a+b)
            BigNumber c = AddMagnitudes(a, b);
            c.isNegative = true;
            return c;
        }

        if (!a.isNegative && b.isNegative)
        {
            // a-(-b)　→　a+b
            return AddMagnitudes(a, b);
        }

        int n = Compare(a, b, false);
        if (n == 0)
        {
            // Equal values return a fresh non-negative zero, so x − x never carries a minus sign.
            return new BigNumber(0L);
        }
        if (n < 0)
        {
            BigNumber c = SubtractMagnitudes(b, a);
            c.isNegative = !a.isNegative;
            return c;
        }

        BigNumber c2 = SubtractMagnitudes(a, b);
        c2.isNegative = a.isNegative;
        return c2;
    }
    public static BigNumber operator --(BigNumber a)
    {
        return a - new BigNumber(1L);
    }

    public static BigNumber operator *(BigNumber a, string b)
    {
        return a * new BigNumber(b);
    }
    public static BigNumber operator *(BigNumber a, long b)
    {
        return a * new BigNumber(b);
    }
    public static BigNumber operator *(BigNumber a, BigNumber b)
    {
        // 掛ける方・掛けられる方　は意味ないし区別もつけない

        int na = a.groups.Count;
        int nb = b.groups.Count;
        // Schoolbook multiplication into na + nb zeroed groups, enough room for any product. One
        // group product is at most 9999 × 9999 = 99980001, which fits an int and is split into a
        // carry one place higher plus the rest; 9999 × 9999 leaves groups [1, 9998], printed
        // 99980001.
        int nn = na + nb;
        BigNumber c = new BigNumber();
        c.groups = new List<int>(new int[nn]);

        for (int j = 0;j < nb;j++)
        {
            for (int k = 0;k < na;k++)
            {
                int n = b.groups[j] * a.groups[k];
                if (n < 10000)
                {
                    c.groups[j + k] = c.groups[j + k] + n;
                }
                else
                {
                    c.groups[j + k + 1] = c.groups[j + k + 1] + (n / 10000);
                    c.groups[j + k] = c.groups[j + k] + (n % 10000);
                }
            }
        }

        // Positions may have collected sums of several partial products at or above 10000, so this
        // pass carries upward from low to high, and each carry is normalised when its own position
        // is visited.
        for (int j = 0;j < nn;j++)
        {
            if (c.groups[j] >= 10000)
            {
                c.groups[j + 1] = c.groups[j + 1] + (c.groups[j] / 10000);
                c.groups[j] = c.groups[j] % 10000;
            }
        }

        // Trimming leading zero groups keeps Compare's count-first rule valid; a zero product ends
        // with an empty list.
        int i = nn - 1;								// 最上位の０は要らないので削る
        for (;i >= 0 && c.groups[i] == 0; i--)
        {
            nn--;
        }
        if (c.groups.Count != nn)
        {
            c.groups.RemoveRange(nn,c.groups.Count - nn);
        }

        // The product is negative exactly when the operand signs differ.
        c.isNegative = !(a.isNegative == b.isNegative);

        return c;
    }

    public static BigNumber operator /(BigNumber a, string b)
    {
        return a / new BigNumber(b);
    }
    public static BigNumber operator /(BigNumber a, long b)
    {
        return a / new BigNumber(b);
    }
    /// <summary>
    /// Both / and % go through DivideOrRemainder, and the flag selects which result comes back.
    /// </summary>
    public static BigNumber operator /(BigNumber a, BigNumber b)
    {
        return DivideOrRemainder(a, b, true);
    }

    public static BigNumber operator %(BigNumber a, string b)
    {
        return a % new BigNumber(b);
    }
    public static BigNumber operator %(BigNumber a, long b)
    {
        return a % new BigNumber(b);
    }
    public static BigNumber operator %(BigNumber a, BigNumber b)
    {
        return DivideOrRemainder(a, b, false);
    }

    public static bool operator !=(BigNumber a, string b)
    {
        return a != new BigNumber(b);
    }
    public static bool operator !=(BigNumber a, long b)
    {
        return a != new BigNumber(b);
    }
    /// <summary>
    /// The comparison operators compare signed values through Compare with checkSign true; none of
    /// them uses Equals.
    /// </summary>
    public static bool operator !=(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) != 0;
    }

    public static bool operator ==(BigNumber a, string b)
    {
        return a == new BigNumber(b);
    }
    public static bool operator ==(BigNumber a, long b)
    {
        return a == new BigNumber(b);
    }
    public static bool operator ==(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) == 0;
    }

    public static bool operator >=(BigNumber a, string b)
    {
        return a >= new BigNumber(b);
    }
    public static bool operator >=(BigNumber a, long b)
    {
        return a >= new BigNumber(b);
    }
    public static bool operator >=(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) >= 0;
    }

    public static bool operator <=(BigNumber a, string b)
    {
        return a <= new BigNumber(b);
    }
    public static bool operator <=(BigNumber a, long b)
    {
        return a <= new BigNumber(b);
    }
    public static bool operator <=(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) <= 0;
    }

    public static bool operator >(BigNumber a, string b)
    {
        return a > new BigNumber(b);
    }
    public static bool operator >(BigNumber a, long b)
    {
        return a > new BigNumber(b);
    }
    public static bool operator >(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) > 0;
    }

    public static bool operator <(BigNumber a, string b)
    {
        return a < new BigNumber(b);
    }
    public static bool operator <(BigNumber a, long b)
    {
        return a < new BigNumber(b);
    }
    public static bool operator <(BigNumber a, BigNumber b)
    {
        return Compare(a, b, true) < 0;
    }

    /// <summary>
    /// These implicit conversions let long and string values be used wherever a BigNumber is
    /// expected, and a BigNumber wherever a string is.
    /// </summary>
    public static implicit operator BigNumber(long val)
    {
        return new BigNumber(val);
    }

    public static implicit operator BigNumber(string val)
    {
        return new BigNumber(val);
    }

    public static implicit operator string(BigNumber val)
    {
        return val.ToString();
    }

    /// <summary>
    /// 大整数値から数値への明示的な型変換(explicit)、
    /// </summary>
    /// <param name="val">大整数値クラス</param>
    /// <returns>数値</returns>
    public static explicit operator long(BigNumber val)
    {
        // Groups are folded in from the most significant one, multiplying by 10000 each time.
        // Dividing back detects a multiply that wrapped, and a negative sum detects an addition
        // past long.MaxValue.
        long n = 0;

        for(var i = val.groups.Count - 1;i >= 0;i--)
        {
            long nOld = n;
            n = n * 10000L;
            if (nOld != n / 10000L)
            {
                throw new NumericException(NumericError.Overflow);
            }

            n += val.groups[i];
            if (n < 0)
            {
                throw new NumericException(NumericError.Overflow);
            }
        }

        // Negation comes only after the magnitude is built, so the magnitude itself must fit in a
        // positive long.
        if (val.isNegative)
        {
            n = -n;
        }

        return n;
    }

    /// <summary>
    /// Base object is hashed, so we should implement hashing algolythm.
    /// </summary>
    /// <param name="a"></param>
    /// <returns></returns>
    public override bool Equals(Object a)
    {
        // Equals and GetHashCode keep the reference-based behaviour of object, so two equal values
        // compare true with == but not with Equals.
        return base.Equals(a);
    }

    /// <summary>
    /// Base object is hashed, so we should implement hashing algolythm.
    /// </summary>
    /// <returns></returns>
    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    #endregion

    #region 内部

    /// <summary>
    /// Only a leading '-' is read as a sign, and leading zeros after it are skipped. Digits are
    /// then read right to left, four per group: w is 1000, so once keta passes it the group is
    /// full, and "123456789" yields groups 6789, 2345, 1.
    /// </summary>
    protected void ParseDigits(string text)
    {
        groups.Clear();

        int n = text.Length;
        int w = 10000 / 10;			// 単位 10000 / 10 = 10^3

        // An empty string adds no groups and so prints as 0; "000" skips every digit and yields
        // the single group 0.
        if (n > 0)
        {
            int i = 0;
            if (text[i] == '-')			// 符号は-のみ認識
            {
                isNegative = true;
                i++;
            }
            while (i < n && text[i] == '0')	// 先'0'の連続は削る
            {
                i++;
            }

            int k = text.Length - 1;
            int sum = 0;
            int keta = 1;
            for (;k >= i; k--)				// 文字列を下位から調査
            {
                char c = text[k];

                if (c >= '0' && c <= '9')
                {								// 数値の場合
                    if (keta > w)
                    {							// 10000目に来たら、要素分け
                        groups.Add(sum);
                        keta = 1;
                        sum = 0;
                    }

                    sum += (c - '0') * keta;
                    keta *= 10;
                }
                else
                {
                    // A non-digit discards everything read so far to its right and restarts the
                    // place value, so "12a34" parses as 12 and "+5" as 0.
                    groups.Clear();
                    keta = 1;
                    sum = 0;
                }
            }
            // The last partial group is always added, so any non-empty input yields at least one
            // group.
            groups.Add(sum);
        }
    }

    /// <summary>
    /// 比較。
    /// </summary>
    /// <param name="a">比較される値</param>
    /// <param name="b">比較する値</param>
    /// <param name="checkSign"></param>
    /// <returns>a＜bならば−１, a＞ｂならば１ 、a＝ｂならば０</returns>
    protected static int Compare(BigNumber a, BigNumber b, bool checkSign)
    {
        // ac flips the result for two negative numbers, where the larger magnitude is the smaller
        // value; with checkSign false it stays false and only magnitudes count.
        bool ac = false;
        if (checkSign)
        {
            ac = a.isNegative;

            if (a.isNegative && !b.isNegative)
            {
                return -1;
            }

            if (!a.isNegative && b.isNegative)
            {
                return 1;
            }
            // 符号が一致したら、以降は絶対値の大きさで比較
        }

        int na = a.groups.Count;
        int nb = b.groups.Count;

        // The group count decides first, which relies on there being no leading zero groups. Equal
        // counts are then compared from the most significant group down.
        if (na > nb)
        {
            return ac ? -1 : 1;
        }

        if (na < nb)
        {
            return ac ? 1 : -1;
        }

        for (int i = na - 1;i >= 0;i--)
        {
            if (a.groups[i] > b.groups[i])
            {
                return ac ? -1 : 1;
            }

            if (a.groups[i] < b.groups[i])
            {
                return ac ? 1 : -1;
            }
        }

        return 0;				// 比較した結果、同じ値
    }

    /// <summary>
    /// 足し算
    /// </summary>
    /// <param name="a">被加数</param>
    /// <param name="b">加数</param>
    /// <returns>和</returns>
    protected static BigNumber AddMagnitudes(BigNumber a, BigNumber b)
    {
        int na = a.groups.Count;
        int nb = b.groups.Count;

        int x0 = 0;
        BigNumber retVal = new BigNumber();

        int i;
        // The loop runs past both inputs while a carry remains. 9999 + 1 gives 10000 in group 0,
        // stored as 0 with carry 1, then a new group 1. The result is always non-negative, and
        // callers set the sign.
        for (i = 0;i < na || i < nb || x0 != 0;i++)
        {
            int x1 = x0;
            x0 = 0;

            if (i < na)
            {
                x1 += a.groups[i];
            }

            if (i < nb)
            {
                x1 += b.groups[i];
            }

            if (x1 >= 10000)
            {
                x0 = x1 / 10000;
                x1 %= 10000;
            }

            retVal.groups.Add(x1);
        }

        return retVal;
    }

    /// <summary>
    /// 引き算　（|a| ≥ |b| を前提とするので、呼出し側に注意)
    /// </summary>
    /// <param name="a">被減数</param>
    /// <param name="b">減数</param>
    /// <returns>差</returns>
    private static BigNumber SubtractMagnitudes(BigNumber a, BigNumber b)
    {
        // Works on a clone, so the result carries a's sign and a itself is left unchanged.
        var clone = (BigNumber)a.Clone();
        int na = a.groups.Count;
        int nb = b.groups.Count;

        int i;
        for (i = 0;i < na || i < nb;i++)
        {
            // A borrow is taken by decrementing the next group directly. A group driven below zero
            // past b's length becomes 9999 and passes the borrow on. For 30000 − 29995 (groups
            // [0,3] and [9995,2]), group 0 borrows to give 10000 − 9995 = 5, and group 1 becomes 2
            // − 2 = 0, which trimming removes.
            if (clone.groups[i] < 0)
            {
                clone.groups[i] = 9999;
                clone.groups[i + 1] = clone.groups[i + 1] - 1;
            }

            if (i < nb)
            {
                if (clone.groups[i] < b.groups[i])
                {
                    clone.groups[i + 1] = clone.groups[i + 1] - 1;
                    clone.groups[i] = clone.groups[i] + 10000;
                }

                clone.groups[i] = clone.groups[i] - b.groups[i];
            }
        }

        i = na - 1;				// 最上位の０は要らないので削る
        for (;i >= 0 && clone.groups[i] == 0;i--)
        {
            na--;
        }

        if (clone.groups.Count != na)
        {
            clone.groups.RemoveRange(na,clone.groups.Count - na);
        }

        return clone;
    }

    /// <summary>
    /// Long division by estimation. bhead holds b's top one or two groups. Each round takes just
    /// enough of the remainder's top groups to reach bhead, divides to guess a partial quotient,
    /// shifts it by mpos − bpos groups, lowers it until its product with b fits, then subtracts.
    /// For 100000 / 7: 10/7 = 1 shifted one group gives 10000, leaving 30000; then 30000/7 = 4285
    /// leaves 5; quotient 14285, remainder 5.
    /// </summary>
    private static BigNumber DivideOrRemainder(BigNumber a, BigNumber b, bool quotient)
    {
        // 返却値
        BigNumber retVal = new BigNumber(0L);

        // 左辺のクローン
        BigNumber clone = (BigNumber)a.Clone();

        int nt = b.groups.Count;
        int i = nt - 1;
        int t = 0;

        // 右辺の上位２要素の値
        long bhead = 0;
        // bhead uses at most two groups of b, and bpos ends as the index of the lowest group used;
        // for a single-group b, bpos is 0.
        while (i >= 0 && t < 2)
        {
            bhead = (bhead * 10000) + b.groups[i--];
            t++;
        }

        // 右辺の位置
        int bpos = i + 1;

        // 左辺が右辺未満になるまで繰り返す
        while (Compare(b, clone, false) <= 0)
        {
            int md = clone.groups.Count;		// 左辺の要素数
            int j = md - 1;			// 上位から取得
            t = 0;
            long mhead = 0;
            while (j >= 0 && mhead < bhead)
            {
                mhead = (mhead * 10000) + clone.groups[j--];
                t++;
            }

            // 右辺２桁と同じ桁迄取るために+1
            int mpos = j + 1;

            // 割る値の目安
            mhead /= bhead;
            BigNumber z;

            // 左辺と右辺の位置が違っていたら、取る桁によって--の数を変える(効率化の為の処理)
            if (mpos > bpos)
            {
                // Appending four zeros per group of offset multiplies the estimate by 10000 per
                // group, placing it at the right position.
                z = new BigNumber(mhead.ToString() + new string('0', ((mpos - bpos) * 4)));
            }
            else
            {
                z = new BigNumber(mhead);
            }

            // 積が左辺以下になるまで繰り返す
            BigNumber product;
            // An estimate taken from truncated leading groups can be too large, so it is lowered
            // one unit at a time until z × b no longer exceeds the remainder.
            while (Compare(clone, product = z * b, false) < 0)
            {
                z--;
            }

            // 左辺を上に求めた値で演算
            clone = SubtractMagnitudes(clone, product);

            // 対象值計算
            retVal = AddMagnitudes(retVal, z);
        }

        // Only magnitudes are used inside the loop. The chosen result then becomes negative
        // whenever the operand signs differ, for the remainder as well as the quotient.
        BigNumber c3 = quotient ? retVal : clone;
        c3.isNegative = !(a.isNegative == b.isNegative);
        return c3;
    }

    #endregion

    #region Exception

    /// <summary>
    /// メッセージ
    /// </summary>
    public class ErrorTable
    {
        /// <summary>
        /// アサートメッセージ
        /// </summary>
        public static ErrorMessage[] ErrorMessages = new ErrorMessage[]
        {
            new ErrorMessage(NumericError.Overflow, "Overflow")
        };

        /// <summary>
        /// アサート
        /// </summary>
        public class ErrorMessage
        {
            internal NumericError Error;
            internal string Message2;
            internal ErrorMessage(NumericError error, string message)
            {
                this.Error = error;
                this.Message2 = message;
            }
        }
    }

    /// <summary>
    /// 大数計算の例外クラス
    /// </summary>
    [Serializable]
    public class NumericException : ApplicationException
    {
        internal string message;
        /// <summary>
        /// 初期化
        /// </summary>
        public NumericException()
            : base()
        { }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        public NumericException(string message)
            : base(message)
        { }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="message">例外メッセージ</param>
        /// <param name="innerException">内部例外</param>
        public NumericException(string message, Exception innerException)
        {
        }

        protected NumericException(SerializationInfo info, StreamingContext context)
        {
        }

        /// <summary>
        /// 初期化
        /// </summary>
        /// <param name="error">エラー番号</param>
        public NumericException(NumericError error)
        {
            // Looks the code up in ErrorTable by a linear scan; a code with no entry falls back to
            // "Error = " followed by the enum name.
            int i;

            for (i = 0;i < ErrorTable.ErrorMessages.Length;i++)
            {
                if (ErrorTable.ErrorMessages[i].Error == error)
                {
                    break;
                }
            }

            if (i < ErrorTable.ErrorMessages.Length)
            {
                this.message = ErrorTable.ErrorMessages[i].Message2;
            }
            else
            {
                this.message = "Error = " + error;
            }
        }

        /// <summary>
        /// Returns the field set by the NumericError constructor instead of the base exception's
        /// message.
        /// </summary>
        public override string Message
        {
            get
            {
                return this.message;
            }
        }
    }

    /// <summary>
    /// エラー定義
    /// </summary>
    public enum NumericError
    {
        /// <summary>オーバーフロー</summary>
        Overflow = 1,
    }
    #endregion
}
