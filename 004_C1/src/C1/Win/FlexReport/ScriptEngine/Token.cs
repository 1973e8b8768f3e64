/*
 * Defines the token value used by a VB-style expression and script language, along with two static
 * tables that map source text to prototype tokens. The static constructor fills SymbolTbl with
 * punctuation and operator symbols. It fills KeywordTbl with logical operators, literal constants,
 * built-in functions with their argument-count limits, and statement words. Both tables are keyed
 * case-insensitively. Because Token is a struct, a token fetched from either table is a copy, so
 * changing it leaves the table entry untouched.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace C1.Win.FlexReport.ScriptEngine
{
	/// <summary>
	/// Represents a token or lexeme from the source expression.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct Token
	{
		// symbol table for quick lookup by text value
		public static readonly Dictionary<string, Token> SymbolTbl;
		/// <summary>
		/// Holds every word-like entry: the word operators, the literals, the built-in functions
		/// and the statement words. Each is keyed by its name.
		/// </summary>
		public static readonly Dictionary<string, Token> KeywordTbl;

		internal TKID Id;
		internal TKTYPE Category;
		/// <summary>
		/// For symbols, keywords and functions this is the source text itself. For literals it is
		/// the literal's value instead, such as -1 for True or null for Null.
		/// </summary>
		internal object Value;
		/// <summary>
		/// Tokens that are not built-in functions keep both limits at 0.
		/// </summary>
		internal int MinArgs, MaxArgs; // argument count limits for built-in functions
		/// <summary>
		/// Runs once, before Token is first used. Dictionary.Add throws on a duplicate key, and
		/// keys here ignore case, so adding "AND" after "And" would throw. An exception from a
		/// static constructor surfaces as TypeInitializationException and leaves the whole type
		/// unusable.
		/// </summary>
		static Token()
		{
			// load symbol table (remember: table is case-insensitive)
			SymbolTbl = new Dictionary<string, Token>(StringComparer.OrdinalIgnoreCase);
			// OrdinalIgnoreCase compares raw character values without case and without culture
			// rules, so "mod", "MOD" and "Mod" all find the same entry.
			KeywordTbl = new Dictionary<string, Token>(StringComparer.OrdinalIgnoreCase);
			// symbols
			AddSymbol(new Token("+", TKID.ADD, TKTYPE.ADDSUB));
			AddSymbol(new Token("-", TKID.SUBTRACT, TKTYPE.ADDSUB));
			// The concatenation operator shares the ADDSUB category with "+" and "-". Any code
			// that branches on Category therefore handles all three alike.
			AddSymbol(new Token("&", TKID.CONCAT, TKTYPE.ADDSUB));
			AddSymbol(new Token("(", TKID.OPEN, TKTYPE.GROUP));
			AddSymbol(new Token(")", TKID.CLOSE, TKTYPE.GROUP));
			AddSymbol(new Token("*", TKID.MUL, TKTYPE.MULDIV));
			AddSymbol(new Token(",", TKID.COMMA, TKTYPE.GROUP));
			AddSymbol(new Token("/", TKID.DIV, TKTYPE.MULDIV));
			// The backslash is escaped in the C# literal, so the key is the single character "\".
			AddSymbol(new Token("\\", TKID.DIVINT, TKTYPE.MULDIV));
			AddSymbol(new Token("=", TKID.EQ, TKTYPE.COMPARE));
			AddSymbol(new Token(">", TKID.GT, TKTYPE.COMPARE));
			AddSymbol(new Token("<", TKID.LT, TKTYPE.COMPARE));
			AddSymbol(new Token("^", TKID.POW, TKTYPE.POWER));
			AddSymbol(new Token(".", TKID.MEMBER, TKTYPE.MEMBER));
			// These two entries sit in the symbol table but carry the STATEMENT category rather
			// than an operator category.
			AddSymbol(new Token("_", TKID.LINECONT, TKTYPE.STATEMENT));
			AddSymbol(new Token(":", TKID.STMTSEP, TKTYPE.STATEMENT));
			// multi-character symbols
			AddSymbol(new Token("<>", TKID.NE, TKTYPE.COMPARE));
			AddSymbol(new Token(">=", TKID.GE, TKTYPE.COMPARE));
			AddSymbol(new Token("<=", TKID.LE, TKTYPE.COMPARE));
			// VBA keywords
			AddKeyword(new Token("And", TKID.AND, TKTYPE.LOGICAL));
			AddKeyword(new Token("Or", TKID.OR, TKTYPE.LOGICAL));
			AddKeyword(new Token("Not", TKID.NOT, TKTYPE.LOGICAL));
			// Mod is a word, so it lives in KeywordTbl. Its MULDIV category groups it with "*",
			// "/" and "\".
			AddKeyword(new Token("Mod", TKID.MOD, TKTYPE.MULDIV));
			// VBA literals
			AddLiteral("True", new Token(-1, TKID.BOOL));
			AddLiteral("False", new Token(0, TKID.BOOL));
			// "Nothing" and "Null" are separate keys that yield identical tokens: id NULL with a
			// null Value.
			AddLiteral("Nothing", new Token(null, TKID.NULL));
			AddLiteral("Null", new Token(null, TKID.NULL));

			// VB functions (name, id, type, argument count)
			AddKeyword(new Token("Abs", TKID.ABS, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Acos", TKID.ACOS, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Asc", TKID.ASC, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Asin", TKID.ASIN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Atn", TKID.ATN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CBool", TKID.CBOOL, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CByte", TKID.CBYTE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CCur", TKID.CCUR, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CDate", TKID.CDATE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CDbl", TKID.CDBL, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Chr", TKID.CHR, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CInt", TKID.CINT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CLng", TKID.CLNG, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Cos", TKID.COS, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CSng", TKID.CSNG, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CStr", TKID.CSTR, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Date", TKID.DATE, TKTYPE.BUILTIN, 0));
			AddKeyword(new Token("DateAdd", TKID.DATEADD, TKTYPE.BUILTIN, 3));
			// The five-argument constructor sets a range instead. DateDiff gets MinArgs 3 and
			// MaxArgs 5, and Rnd further down gets 0 to 1.
			AddKeyword(new Token("DateDiff", TKID.DATEDIFF, TKTYPE.BUILTIN, 3, 5));
			AddKeyword(new Token("DatePart", TKID.DATEPART, TKTYPE.BUILTIN, 2, 4));
			AddKeyword(new Token("DateSerial", TKID.DATESERIAL, TKTYPE.BUILTIN, 3));
			AddKeyword(new Token("DateValue", TKID.DATEVALUE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Day", TKID.DAY, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Exp", TKID.EXP, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Fix", TKID.FIX, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Format", TKID.FORMAT, TKTYPE.BUILTIN, 1, 4));
			AddKeyword(new Token("FormatCurrency", TKID.FORMATCURRENCY, TKTYPE.BUILTIN, 1, 5));
			AddKeyword(new Token("FormatDateTime", TKID.FORMATDATETIME, TKTYPE.BUILTIN, 1, 2));
			AddKeyword(new Token("FormatNumber", TKID.FORMATNUMBER, TKTYPE.BUILTIN, 1, 5));
			AddKeyword(new Token("FormatPercent", TKID.FORMATPERCENT, TKTYPE.BUILTIN, 1, 5));
			AddKeyword(new Token("Hex", TKID.HEX, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Hour", TKID.HOUR, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Iif", TKID.IIF, TKTYPE.BUILTIN, 3));
			AddKeyword(new Token("InputBox", TKID.INPUTBOX, TKTYPE.BUILTIN, 1, 5));
			AddKeyword(new Token("InStr", TKID.INSTR, TKTYPE.BUILTIN, 2, 4));
			AddKeyword(new Token("InStrRev", TKID.INSTRREV, TKTYPE.BUILTIN, 2, 4));
			AddKeyword(new Token("Int", TKID.INT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("IsDate", TKID.ISDATE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("IsEmpty", TKID.ISEMPTY, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("IsNull", TKID.ISNULL, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("IsNumeric", TKID.ISNUMERIC, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("IsObject", TKID.ISOBJECT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("LCase", TKID.LCASE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Left", TKID.LEFT, TKTYPE.BUILTIN, 2));
			AddKeyword(new Token("Len", TKID.LEN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Log", TKID.LOG, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("LTrim", TKID.LTRIM, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Mid", TKID.MID, TKTYPE.BUILTIN, 2, 3));
			AddKeyword(new Token("Minute", TKID.MINUTE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Month", TKID.MONTH, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("MonthName", TKID.MONTHNAME, TKTYPE.BUILTIN, 1, 2));
			AddKeyword(new Token("MsgBox", TKID.MSGBOX, TKTYPE.BUILTIN, 1, 3));
			AddKeyword(new Token("Now", TKID.NOW, TKTYPE.BUILTIN, 0));
			AddKeyword(new Token("Oct", TKID.OCT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Pi", TKID.PI, TKTYPE.BUILTIN, 0));
			AddKeyword(new Token("Replace", TKID.REPLACE, TKTYPE.BUILTIN, 3, 6));
			AddKeyword(new Token("RGB", TKID.RGB, TKTYPE.BUILTIN, 3));
			AddKeyword(new Token("ARGB", TKID.ARGB, TKTYPE.BUILTIN, 1, 4));
			AddKeyword(new Token("Right", TKID.RIGHT, TKTYPE.BUILTIN, 2));
			AddKeyword(new Token("Rnd", TKID.RND, TKTYPE.BUILTIN, 0, 1));
			AddKeyword(new Token("Round", TKID.ROUND, TKTYPE.BUILTIN, 1, 2));
			AddKeyword(new Token("RTrim", TKID.RTRIM, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Second", TKID.SECOND, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Sgn", TKID.SGN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Sin", TKID.SIN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Sign", TKID.SIGN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Space", TKID.SPACE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Sqr", TKID.SQR, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("StrComp", TKID.STRCOMP, TKTYPE.BUILTIN, 2, 3));
			AddKeyword(new Token("String", TKID.STRING, TKTYPE.BUILTIN, 2));
			AddKeyword(new Token("Tan", TKID.TAN, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Time", TKID.TIME, TKTYPE.BUILTIN, 0));
			AddKeyword(new Token("Timer", TKID.TIMER, TKTYPE.BUILTIN, 0));
			AddKeyword(new Token("TimeSerial", TKID.TIMESERIAL, TKTYPE.BUILTIN, 3));
			AddKeyword(new Token("TimeValue", TKID.TIMEVALUE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Trim", TKID.TRIM, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("TypeName", TKID.TYPENAME, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("UCase", TKID.UCASE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("VarType", TKID.VARTYPE, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("WeekDay", TKID.WEEKDAY, TKTYPE.BUILTIN, 1, 2));
			AddKeyword(new Token("WeekDayName", TKID.WEEKDAYNAME, TKTYPE.BUILTIN, 1, 3));
			AddKeyword(new Token("Year", TKID.YEAR, TKTYPE.BUILTIN, 1));

			// VB.NET functions
			AddKeyword(new Token("CBoolInvariant", TKID.CBOOLINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CByteInvariant", TKID.CBYTEINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CCurInvariant", TKID.CCURINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CDateInvariant", TKID.CDATEINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CDblInvariant", TKID.CDBLINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CIntInvariant", TKID.CINTINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CLngInvariant", TKID.CLNGINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CSngInvariant", TKID.CSNGINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("CStrInvariant", TKID.CSTRINVARIANT, TKTYPE.BUILTIN, 1));
			AddKeyword(new Token("Like", TKID.LIKE, TKTYPE.BUILTIN, 2));
			// In is given MinArgs 2 and MaxArgs -1. It is the only entry in the table with a
			// negative limit.
			AddKeyword(new Token("In", TKID.IN, TKTYPE.BUILTIN, 2, -1));
			AddKeyword(new Token("DateFromTicks", TKID.DATEFROMTICKS, TKTYPE.BUILTIN, 1));
			// VBA/VB.NET statements
			AddKeyword(new Token("If", TKID.IF, TKTYPE.STATEMENT));
			AddKeyword(new Token("Then", TKID.THEN, TKTYPE.STATEMENT));
			AddKeyword(new Token("Else", TKID.ELSE, TKTYPE.STATEMENT));
			AddKeyword(new Token("ElseIf", TKID.ELSEIF, TKTYPE.STATEMENT));
			AddKeyword(new Token("Endif", TKID.ENDIF, TKTYPE.STATEMENT));
			AddKeyword(new Token("For", TKID.FOR, TKTYPE.STATEMENT));
			AddKeyword(new Token("To", TKID.TO, TKTYPE.STATEMENT));
			AddKeyword(new Token("Next", TKID.NEXT, TKTYPE.STATEMENT));
			AddKeyword(new Token("Step", TKID.STEP, TKTYPE.STATEMENT));
			AddKeyword(new Token("While", TKID.WHILE, TKTYPE.STATEMENT));
			AddKeyword(new Token("Wend", TKID.WEND, TKTYPE.STATEMENT));
			AddKeyword(new Token("Const", TKID.CONST, TKTYPE.STATEMENT));
			AddKeyword(new Token("Dim", TKID.DIM, TKTYPE.STATEMENT));
			AddKeyword(new Token("Redim", TKID.REDIM, TKTYPE.STATEMENT));
			AddKeyword(new Token("Sub", TKID.SUB, TKTYPE.STATEMENT));
			// These two keys contain a single embedded space. A lookup on the word "End" alone
			// finds neither entry; the text looked up must be exactly the two words separated by
			// one space, in any case.
			AddKeyword(new Token("End Sub", TKID.ENDSUB, TKTYPE.STATEMENT));
			AddKeyword(new Token("Function", TKID.FUNCTION, TKTYPE.STATEMENT));
			AddKeyword(new Token("End Function", TKID.ENDFUNCTION, TKTYPE.STATEMENT));
			AddKeyword(new Token("As", TKID.AS, TKTYPE.STATEMENT));
			AddKeyword(new Token("Call", TKID.CALL, TKTYPE.STATEMENT));
			AddKeyword(new Token("ByRef", TKID.BYREF, TKTYPE.STATEMENT));
			AddKeyword(new Token("ByVal", TKID.BYVAL, TKTYPE.STATEMENT));
		}
		/// <summary>
		/// Here Value becomes a boxed char rather than a string. The Add helpers cast Value to
		/// string, so a token built by this constructor cannot be registered through AddSymbol or
		/// AddKeyword without an InvalidCastException.
		/// </summary>
		internal Token(char value, TKID id, TKTYPE category)
		{
			Id = id;
			Category = category;
			Value = value;
			this.MinArgs = this.MaxArgs = 0;
		}
		internal Token(string value, TKID id, TKTYPE category)
		{
			Id = id;
			Category = category;
			Value = value;
			this.MinArgs = this.MaxArgs = 0;
		}
		/// <summary>
		/// Used for functions with a fixed argument count; both limits take the same value.
		/// </summary>
		internal Token(string value, TKID id, TKTYPE category, int argCount)
		{
			Id = id;
			Category = category;
			Value = value;
			this.MinArgs = this.MaxArgs = argCount;
		}
		/// <summary>
		/// Used for functions with optional arguments; the two limits are stored as given.
		/// </summary>
		internal Token(string value, TKID id, TKTYPE category, int minArgs, int maxArgs)
		{
			Id = id;
			Category = category;
			Value = value;
			this.MinArgs = minArgs;
			this.MaxArgs = maxArgs;
		}
		/// <summary>
		/// Every token built here is a LIT with no argument limits. The id, such as BOOL or NULL,
		/// tells the literal kinds apart.
		/// </summary>
		internal Token(object value, TKID id)
		{
			Id = id;
			Category = TKTYPE.LIT;
			Value = value;
			this.MinArgs = this.MaxArgs = 0;
		}
		static private void AddSymbol(Token c)
		{
			// The key is the token's own text, so each symbol's Value and its key are the same
			// string.
			SymbolTbl.Add((string)c.Value, c);
		}
		static private void AddKeyword(Token c)
		{
			// Keywords go through AddLiteral with their own text as the key. Keywords and literals
			// therefore share one table and one key space, and a literal named like a keyword
			// would be rejected as a duplicate.
			AddLiteral((string)c.Value, c);
		}

		/// <summary>
		/// This is the only method that writes to KeywordTbl, and the only place where a key can
		/// differ from the token's Value.
		/// </summary>
		static private void AddLiteral(string name, Token value)
		{
			KeywordTbl.Add(name, value);
		}

		public override string ToString()
		{
			// Produces the category and id joined by a dot. For example, the "+" token gives
			// "ADDSUB.ADD".
			string t = this.Category.ToString() + "." + this.Id.ToString();
			// Only literal and user tokens append their value in parentheses. The True token, for
			// example, gives "LIT.BOOL (-1)".
			if (this.Category == TKTYPE.LIT || this.Category == TKTYPE.USER)
			{
				t += " (" + this.Value.ToString() + ")";
			}
			return t;
		}
	}
}
