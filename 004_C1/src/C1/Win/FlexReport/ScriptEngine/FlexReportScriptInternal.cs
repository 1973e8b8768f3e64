/*
 * Declares the internal enumerations the script engine uses to identify tokens and token
 * categories, plus the contract for script values that can be assigned. TKID names operators,
 * punctuation, literals, built-in functions and statement keywords; TKTYPE names operator classes
 * and the other token kinds.
 */
#pragma warning disable 1591

namespace C1.Win.FlexReport.ScriptEngine
{
	using System.Drawing.Design;
	using System.Drawing.Imaging;
	using System.Resources;
	using System.Windows.Forms;
	using System.Data.OleDb;
	using System.Data.Odbc;
	using System.Data.SqlClient;
	using System.Xml.Serialization;
	using C1.Win;
	using C1.Win.FlexReport;
	using C1.Win.FlexReport.Chart;
	using C1.Win.FlexReport.ScriptEngine;

	internal enum TKID
	{
		/// <summary>
		/// Values are implicit, starting at AND = 0 in declaration order, so inserting a member
		/// renumbers every later one through USER.
		/// </summary>
		AND,
		OR,
		NOT,
		GT,
		LT,
		GE,
		LE,
		EQ,
		NE,
		ADD,
		SUBTRACT,
		CONCAT,
		MUL,
		DIV,
		DIVINT,
		MOD,
		POW,
		MEMBER,
		OPEN,
		CLOSE,
		END,
		COMMA,
		NUMBER,
		STRING,
		DATE,
		BOOL,
		NULL,
		ABS,
		ASC,
		ATN,
		ASIN,
		ACOS,
		CBOOL,
		CBYTE,
		CCUR,
		CDATE,
		CDBL,
		CHR,
		CINT,
		CLNG,
		COS,
		CSNG,
		CSTR,
		DATEADD,
		DATEDIFF,
		DATEPART,
		DATESERIAL,
		DATEVALUE,
		DAY,
		EXP,
		FIX,
		FORMAT,
		FORMATCURRENCY,
		FORMATDATETIME,
		FORMATNUMBER,
		FORMATPERCENT,
		HEX,
		HOUR,
		IIF,
		INPUTBOX,
		INSTR,
		INSTRREV,
		INT,
		ISDATE,
		ISEMPTY,
		ISNULL,
		ISNUMERIC,
		ISOBJECT,
		LCASE,
		LEFT,
		LEN,
		LOG,
		LTRIM,
		MID,
		MINUTE,
		MONTH,
		MONTHNAME,
		MSGBOX,
		NOW,
		OCT,
		PI,
		REPLACE,
		RGB,
		ARGB,
		RIGHT,
		RND,
		ROUND,
		RTRIM,
		SECOND,
		SGN,
		SIN,
		SIGN,
		SPACE,
		SQR,
		STRCOMP,
		TAN,
		TIME,
		TIMER,
		TIMESERIAL,
		TIMEVALUE,
		TRIM,
		TYPENAME,
		UCASE,
		VARTYPE,
		WEEKDAY,
		WEEKDAYNAME,
		YEAR,
		CBOOLINVARIANT,
		CBYTEINVARIANT,
		CCURINVARIANT,
		CDATEINVARIANT,
		CDBLINVARIANT,
		CINTINVARIANT,
		CLNGINVARIANT,
		CSTRINVARIANT,
		CSNGINVARIANT,
		LIKE,
		IN,
		DATEFROMTICKS,
		IF,
		THEN,
		ELSE,
		ELSEIF,
		ENDIF,
		FOR,
		TO,
		STEP,
		NEXT,
		WHILE,
		WEND,
		DIM,
		REDIM,
		CONST,
		LINECONT,
		STMTSEP,
		SUB,
		ENDSUB,
		FUNCTION,
		ENDFUNCTION,
		AS,
		CALL,
		BYREF,
		BYVAL,
		USER,
	}

	internal enum TKTYPE
	{
		LOGICAL,
		COMPARE,
		ADDSUB,
		MULDIV,
		POWER,
		MEMBER,
		GROUP,
		LIT,
		BUILTIN,
		STATEMENT,
		USER,
	}

	/// <summary>
	/// Having no access modifier, this interface is internal; it adds SetValue, which receives the
	/// ScriptEngine along with the new value, to the members of IValueProvider.
	/// </summary>
	interface IScriptValue : IValueProvider
	{
		void SetValue(object value, ScriptEngine scriptEngine);
	}

}

#pragma warning restore 1591
