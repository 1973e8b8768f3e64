using System;
using System.Collections.Generic;
using System.Text;

namespace C1.Win.FlexReport
{
	public partial class ScriptStringValue
	{
		/// <summary>
		/// Gets or sets the expression that makes the text when <see cref="IsExpression"/> is set.
		/// </summary>
		public string Expression { get; set; }

		public bool IsExpression { get; set; }

		public static implicit operator ScriptStringValue(string value)
		{
			return new ScriptStringValue { Value = value };
		}

		public static implicit operator string(ScriptStringValue value)
		{
			if (value == null)
				return null;
			return value.IsExpression ? value.Expression : value.Value;
		}

		/// <summary>
		/// Gets the text for a data row: the <see cref="Value"/>, or the <see cref="Expression"/>
		/// evaluated. The engine evaluates concatenations (<c>&amp;</c>) of quoted strings (a doubled
		/// quote stands for one) and bracketed column names of the row; anything else throws.
		/// </summary>
		internal string GetText(string[] columns, object[] row)
		{
			if (!IsExpression)
				return Value;
			if (string.IsNullOrWhiteSpace(Expression))
				return null;
			var text = new StringBuilder();
			foreach (string part in SplitConcatenation(Expression))
			{
				string term = part.Trim();
				if (term.Length >= 2 && term[0] == '"' && term[term.Length - 1] == '"')
					text.Append(term.Substring(1, term.Length - 2).Replace("\"\"", "\""));
				else if (term.Length >= 2 && term[0] == '[' && term[term.Length - 1] == ']')
				{
					int i = Array.IndexOf(columns, term.Substring(1, term.Length - 2));
					if (i < 0 || row == null)
						throw new ArgumentException(string.Format("{0}: {1}", Expression, term));
					text.Append(Convert.ToString(row[i]));
				}
				else
					throw new NotSupportedException(string.Format("The report engine evaluates no such expression: {0}", term));
			}
			return text.ToString();
		}

		static IEnumerable<string> SplitConcatenation(string expression)
		{
			int start = 0;
			bool quoted = false, bracketed = false;
			for (int i = 0; i < expression.Length; i++)
			{
				char c = expression[i];
				if (c == '"' && !bracketed)
					quoted = !quoted;
				else if (c == '[' && !quoted)
					bracketed = true;
				else if (c == ']' && !quoted)
					bracketed = false;
				else if (c == '&' && !quoted && !bracketed)
				{
					yield return expression.Substring(start, i - start);
					start = i + 1;
				}
			}
			yield return expression.Substring(start);
		}
	}
}
